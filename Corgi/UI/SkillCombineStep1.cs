/*
 * First combine step: the player picks a target grade, which loads that grade's scroll-synthesis
 * recipes into the material panels, then picks a skill type by clicking a panel. ActiveNextButton
 * is the single place that decides whether Next is enabled. It combines the caller's flag with a
 * check that the player owns enough skill items of the grade below. OnClickNext passes the chosen
 * grade and type to the callback given in Show.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
        public class SkillCombineStep1 : MonoBehaviour
        {
                #region 변수

                [SerializeField] public UIToggle[] Toggles;        //선택한 타입의 토글들
                [SerializeField] public UILabel TopText;           //재료선택 위의 설명란
                [SerializeField] public GameObject CoverObj;       //레벨을 선택하지 않은 상태일 경우 재료 선택 못하게 하는 막
                [SerializeField] public UILabel BottomText;        //해당 레벨, 타입 정보를 보여줌

                [SerializeField] public SkillCombineMaterial[] SkillCombineMaterials;  //재료 선택하는 스크립트를 담고 있는 오브젝트들

                [SerializeField] public UIButton NextButton;       //다음으로 버튼

                private SkillType SelectSkillType;
                private int SelectSkillGrade;   //현재 이 타입의 재료들을 선택했을 때 합성할 스킬의 레벨
                private int NeedSkillGrade;     //이 타입의 재료들을 필요로 하는 스킬의 레벨
                private List<SpecScrollSynthesisInfo> specScrollList = new List<SpecScrollSynthesisInfo>();
                private bool _initSkillCombineMaterialSprite;

                private OnClickNextButtonDelegate NextFunction;
                #endregion

                public void ResetAll()
                {
                        // Clears toggle highlights through the active sprite's alpha as well as
                        // the value, then covers the panels so no material can be picked before a
                        // grade is chosen.
                        for (int i = 0; i < Toggles.Length; ++i)
                        {
                                Toggles[i].activeSprite.alpha = 0f;
                                Toggles[i].value = false;
                        }

                        CoverObj.SetActive(true);
                        ActiveNextButton(false);
                        ResetMaterialValue();
                        ResetSelect();
                        BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2"), "-", "-");
                }

                public void Show(bool isShow, OnClickNextButtonDelegate nextfunction = null)
                {
	                // Icons are loaded on the first Show only.
	                InitSkillCombineMaterialSprite();
                        gameObject.SetActive(isShow);
                        NextFunction = nextfunction;

                        for (int i = 0; i < SkillCombineMaterials.Length; i++)
                        {
                                // Each Init also resets its panel, so showing Step1 clears the
                                // requirement counts and disables Next.
                                SkillCombineMaterials[i].Init(this);
                        }

                        BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2"), "-", "-");
                }

                private void InitSkillCombineMaterialSprite()
                {
                        if(_initSkillCombineMaterialSprite)
	                        return;
                        
                        _initSkillCombineMaterialSprite = true;
                        // Icons come from the grade-4 recipe list and use only the first item code
                        // of each entry, so they do not depend on the grade picked later.
                        specScrollList = CorgiLogicHelper.GetScrollSynthesisList(4);
                        
                        for (int i = 0; i < specScrollList.Count; i++)
                        {
	                        // Panels are matched to recipes by comparing the enum name with the
	                        // recipe's type string. Only the first four panels are checked, so the
	                        // array needs at least four entries.
	                        for (int j = 0; j < 4; j++)
	                        {
		                        if (SkillCombineMaterials[j].SkillType.ToString() == specScrollList[i].type)
		                        {
			                        SkillCombineMaterials[j].InitItemSprite(specScrollList[i].synthesisList);
		                        }
	                        }
                        }
                }

                public void SelectGrade(int grade)
                {
                        SelectSkillGrade = grade;
                        // The materials for grade g are skills of grade g - 1; choosing grade 3,
                        // for example, requires grade-2 skills.
                        NeedSkillGrade = SelectSkillGrade - 1;
                        specScrollList = CorgiLogicHelper.GetScrollSynthesisList(grade);

                        for (int i = 0; i < specScrollList.Count; i++)
                        {
                                for (int j = 0; j < 4; j++)
                                {
                                        if (SkillCombineMaterials[j].SkillType.ToString() == specScrollList[i].type)
                                        {
                                                // Set recounts the materials and calls
                                                // ActiveNextButton from each panel. The
                                                // ActiveNextButton(false) below overrides that, so
                                                // Next stays off until a type is clicked.
                                                SkillCombineMaterials[j].Set(specScrollList[i].synthesisList);
                                        }
                                }
                        }

                        CoverObj.SetActive(false);
                        ActiveNextButton(false);
                        ResetSelect();
                }

                public void SelectType(SkillType type)
                {
                        ResetSelect();
                        // Only the last clicked type is kept.
                        SelectSkillType = type;
                }

                public void ResetSelect()
                {
                        for (int i = 0; i < SkillCombineMaterials.Length; ++i)
                        {
                                SkillCombineMaterials[i].SelectSprite.SetActive(false);
                        }
                }

                public void ResetMaterialValue()
                {
                        for (int i = 0; i < SkillCombineMaterials.Length; ++i)
                        {
                                SkillCombineMaterials[i].Reset();
                        }
                }

                public void ActiveNextButton(bool IsActive)
                {
                        // This also runs before any grade is chosen, when SelectSkillGrade still
                        // holds its default 0.
                        int needCount = CorgiLogicHelper.GetScrollSynthesisScrollCount(SelectSkillGrade);

                        BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2")
                                                        , needCount, GetNameByGrade(NeedSkillGrade));

                        // Whatever the caller passes, Next is disabled when the player has fewer
                        // skills of the needed grade than the recipe count for the selected grade.
                        if (Player.Instance.GetSkillItemCountByGrade(NeedSkillGrade, true) < needCount)
                        {
                                IsActive = false;
                        }

                        NextButton.isEnabled = IsActive;
                }

                public void OnClickNext()
                {
                        // Invokes the delegate stored by the last Show call with the remembered
                        // grade and type.
                        NextFunction(SelectSkillGrade, SelectSkillType);
                }

                /// <summary>
                /// Maps grades 1 to 3 to localized labels followed by the color end code; any other
                /// grade, including 0 before a selection, returns an empty string.
                /// </summary>
                public static string GetNameByGrade(int skillGrade)
                {
                        string result = string.Empty;

                        if (skillGrade == 1)
                        {
                                result = CorgiString.Format("{0}{1}"
                                                , CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "Apprentice")
                                                , CorgiColor.BBC_COLOR_END);
                        }
                        else if (skillGrade == 2)
                        {
                                result = CorgiString.Format("{0}{1}"
                                                , CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "Adept")
                                                , CorgiColor.BBC_COLOR_END);
                        }
                        else if (skillGrade == 3)
                        {
                                result = CorgiString.Format("{0}{1}"
                                                , CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "Expert")
                                                , CorgiColor.BBC_COLOR_END);
                        }

                        return result;
                }
        }
}
