/*
 * Runs the first step of a skill-scroll combine panel: the player picks a grade, which loads
 * material requirements into each SkillCombineMaterial, then picks a type, and Next passes both to
 * a callback. Show must run before SelectGrade, because Show hands each material this component,
 * and the materials call back into ActiveNextButton and SelectType. ActiveNextButton also rewrites
 * the bottom text from the selected grade each time it runs. Selection highlights are shared:
 * SelectType clears every material's highlight before one is shown again.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.StaticTable;
using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.Spec;

public delegate void OnClickNextButton(int selectGrade, SkillType selectType);

public class SkillCombineStep1 : MonoBehaviour 
{
	public UIToggle[] Toggles;
	
	private SkillType SelectSkillType;
	private int SelectSkillGrade;
	/// <summary>
	/// Always one grade below SelectSkillGrade; the player's items of this grade are what get
	/// consumed.
	/// </summary>
	private int NeedSkillGrade;
	
	public UILabel TopText;
	public GameObject CoverObj;
	public UILabel BottomText;

	private OnClickNextButton NextFunction;

	public SkillCombineMaterial[] SkillCombineMaterials;

	public UIButton NextButton;

	private List<SpecScrollSynthesisInfo> specScrollList = new List<SpecScrollSynthesisInfo>();

	/// <summary>
	/// Puts the panel back to its no-grade state: toggles off, cover shown, materials back to "?",
	/// and no type highlighted.
	/// </summary>
	public void ResetAll()
	{
		for(int cnt = 0; cnt < Toggles.Length; cnt++)
		{
			Toggles[cnt].activeSprite.alpha = 0;
			Toggles[cnt].value = false;
		}
		
		CoverObj.SetActive(true);

		ActiveNextButton(false);

		ResetMaterialValue();
		ResetSelect();
		
		// Dashes fill the count and grade-name slots while no grade is chosen.
		BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2"),"-","-");
	}

	public void Show(bool isShow, OnClickNextButton nextfunction = null)
	{
		gameObject.SetActive(isShow);
		
		NextFunction = nextfunction;
		
		for(int cnt = 0; cnt < SkillCombineMaterials.Length; cnt++)
		{
			SkillCombineMaterials[cnt].Init(this);
		}
		
		BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2"),"-","-");
	}
	
	/// <summary>
	/// For example, grade 3 sets NeedSkillGrade to 2 and loads the grade-3 synthesis entries into
	/// each material widget.
	/// </summary>
	public void SelectGrade(int grade)
	{

		SelectSkillGrade = grade;

		NeedSkillGrade = SelectSkillGrade -1;

	 	specScrollList = CorgiLogicHelper.GetScrollSynthesisList(grade);
		for ( int i = 0; i < specScrollList.Count; i++ )
		{
			for(int cnt = 0; cnt < 4; cnt++)
			{
				// Spec entries are matched to widgets by comparing the widget's SkillType enum
				// name with the entry's type string.
				if(SkillCombineMaterials[cnt].SkillType.ToString() == specScrollList[i].type)
				{
					SkillCombineMaterials[cnt].Set(specScrollList[i].synthesisList);
				}
			}
		}
		CoverObj.SetActive(false);

		ActiveNextButton(false);

		// Clears any type highlight left from a previous grade, so the player must choose a type
		// again.
		ResetSelect();
	}
	
	public void SelectType(SkillType type)
	{
		ResetSelect();
		SelectSkillType = type;
	}

	public void ResetSelect()
	{
		for(int cnt = 0; cnt < SkillCombineMaterials.Length; cnt++)
		{
			SkillCombineMaterials[cnt].SelectSprite.SetActive(false);
		}
	}
	
	public void ResetMaterialValue()
	{
		for(int cnt = 0; cnt < SkillCombineMaterials.Length; cnt++)
		{
			SkillCombineMaterials[cnt].Reset();
		}
	}

	public void ActiveNextButton(bool IsActive)
	{
		int needScrollCount = CorgiLogicHelper.GetScrollSynthesisScrollCount(SelectSkillGrade);
		BottomText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo2"), needScrollCount, GetNameByGrade(NeedSkillGrade));

		// The caller's flag is overridden: Next stays disabled while the player owns fewer items
		// of the grade below than the selected grade requires.
		if(Singleton<Player>.Instance.GetSkillItemCountByGrade(NeedSkillGrade, true) < needScrollCount)
		{
			IsActive = false;
		}
		
		NextButton.isEnabled = IsActive;
	}
	
	public void OnClickNext()
	{
		NextFunction(SelectSkillGrade, SelectSkillType);
	}

	/// <summary>
	/// Grades other than 1 to 3 give an empty string; each name found is followed by the colour-end
	/// tag.
	/// </summary>
	public static string GetNameByGrade(int skillGrade)
	{
		string txt = string.Empty;

		if(skillGrade == 1)
		{
			txt = CorgiString.Format("{0}{1}", Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.SkillGradeText,"Apprentice"),CorgiColor.BBC_COLOR_END);	
		}
		else if(skillGrade == 2)
		{
			txt = CorgiString.Format("{0}{1}", Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.SkillGradeText,"Adept"),CorgiColor.BBC_COLOR_END);	
		}
		else if(skillGrade == 3)
		{
			txt = CorgiString.Format("{0}{1}", Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.SkillGradeText,"Expert"),CorgiColor.BBC_COLOR_END);	
		}

		return txt;
	}
}
