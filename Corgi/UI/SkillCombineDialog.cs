/*
 * Two-step skill-book combine dialog that switches between SkillCombineStep1, where a grade and
 * skill type are chosen, and SkillCombineStep2, where the material skills are picked and combined.
 * Step1's next callback hides Step1 and initialises Step2 with the chosen grade and type, plus
 * callbacks back to this dialog. Going back or confirming re-shows Step1 and hides Step2, and
 * confirming also clears Step1's selection.
 */
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;


namespace Corgi.UI
{
        public class SkillCombineDialog : DialogBase
        {
                public SkillCombineStep1 SkillCombineStep1;
                public SkillCombineStep2 SkillCombineStep2;

                #region 인터페이스

                protected override void Awake()
                {
                        CorgiWidgetType = UIWidgetType.SkillCombineDialog;
                        base.Awake();
                }

                protected override void Start()
                {
                        base.Start();
                        // Step1 gets its next-step callback once, here; Open later only
                        // re-activates Step1 and keeps that callback.
                        SkillCombineStep1.Show(true, OnClickNextButton);
                }

                /// <summary>
                /// dialog 열기
                /// </summary>
                public override void Open()
                {        
                        // Every open starts on Step1 with all toggles, materials and selections
                        // cleared.
                        OnClickPrevButton();
                        SkillCombineStep1.ResetAll();
                        base.Open();
                }

                /// <summary>
                /// ESC키를 통해 창을 끌 때의 함수
                /// </summary>
                public override void OnClickEscape()
                {
                        // Escape while Step2 is visible steps back to Step1 instead of closing the
                        // dialog.
                        if(SkillCombineStep2.gameObject.activeInHierarchy)
                        {
                                OnClickPrevButton();
                        }
                        else
                        {
                                base.OnClickEscape();
                        }
                }

                public void OnClickNextButton(int selectGrade, SkillType selectType)
                {
                        SkillCombineStep1.gameObject.SetActive(false);
                        SkillCombineStep2.Init(selectGrade, selectType, OnClickPrevButton, OnClickConfirmButton);
                        SkillCombineStep2.Show(true);
                }

                public void OnClickPrevButton()
                {
                        SkillCombineStep1.gameObject.SetActive(true);
                        SkillCombineStep2.Show(false);
                }

                public void OnClickConfirmButton()
                {
                        // Reached from the result tooltip after a successful combine, returning
                        // the player to a fresh Step1.
                        OnClickPrevButton();
                        SkillCombineStep1.ResetAll();
                }

                /// <summary>
                /// dialog 닫기
                /// </summary>
                public override void Close()
                {
                        base.Close();
                }

                /// <summary>
                /// 닫기 버튼 콜백
                /// </summary>
                public void OnClickClose()
                {
                        Close();
                }

                #endregion
        }
}
