/*
 * Shows a skill book's current grade beside a preview of its next grade, along with the enhancer
 * items and gold the grade-up needs, and sends the grade-up request when the player confirms.
 * SetGradeUpSkillbook fills every widget and stores the book in cachedSkillbook.
 * OnSkillGradeUpButton later reads that field, so SetGradeUpSkillbook must run before the button
 * can do anything. The button checks level, gold and materials in that order, then sends a
 * SkillBookGradeUp request. Its callback hides the dialog, plays the effect coroutine, marks
 * inventory, character info and resources for refresh, shows the resulting book's tooltip and
 * closes the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class SkillGradeUpDialog : DialogBase
    {
        public SkillBookSlot skillbookSlot;
        public UILabel srcNameLabel;
        public UILabel srcGradeLabel;
        public UISprite srcExpBar;
        public UILabel srcExpLabel;
        public SkillTurnCostInfo srcSkillTurnCostInfo;
        public SkillBookSlot previewSkillbookSlot;
        public UILabel prevNameLabel;
        public UILabel prevGradeLabel;
        public UISprite prevExpBar;
        public UILabel prevExpLabel;
        public UILabel prevDescLabel;
        public SkillTurnCostInfo prevSkillTurnCostInfo;
        public List<InventorySlot> materialSlotList = new List<InventorySlot>();
        public ResourceButton goldCostButton;
        /// <summary>
        /// Book last passed to SetGradeUpSkillbook. The grade-up button does nothing while it is
        /// null, and OnDestroy drops it.
        /// </summary>
        private SkillBook cachedSkillbook;

        void OnDestroy()
        {
            cachedSkillbook = null;
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SkillGradeUpDialog;
            base.Awake();

        }

        protected override void Start()
        {
            base.Start();
            return;
        }

        /// <summary>
        /// A null book returns before anything is touched, so the dialog keeps whatever it showed
        /// last. All material slots are cleared first, so any slot the spec table does not fill
        /// stays empty.
        /// </summary>
        public void SetGradeUpSkillbook(SkillBook skillbook)
        {
            if(skillbook == null)
            {
                return;
            }
            cachedSkillbook = skillbook;

            // clear material slot
            foreach(InventorySlot slot in materialSlotList)
            {
                slot.Clear();
            }

            // set source skill bookinfo
            skillbookSlot.SetItem(skillbook);
            srcNameLabel.text = skillbook.Name;
            string strMaxExp = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "maxSkillExpText");
            string gradeName = CorgiString.Format("{0} ({1} {2})" , skillbook.GradeName, strMaxExp, skillbook.MaxLevel);
            srcGradeLabel.text = GameDataString.GetNameByGrade((int)skillbook.SkillGrade, gradeName);
            // Fill ratio of the current exp: CurExp 30 of MaxExp 120 gives 0.25. The float casts
            // avoid integer division, which would give 0 here.
            srcExpBar.fillAmount = (float)skillbook.CurExp/(float)skillbook.MaxExp;
            // The source side counts as full when either exp or level is at its max. In that case
            // the bar is forced to 1 and the max text replaces the numbers.
            if(skillbook.IsExpMax || skillbook.IsLevelMax)
            {
                srcExpLabel.text = strMaxExp;
                srcExpBar.fillAmount = 1.0f;
            }
            else
            {
                srcExpLabel.text = CorgiString.Format ("{0}/{1}", skillbook.CurExp, skillbook.MaxExp);
            }

            if(srcSkillTurnCostInfo != null)
            {
                srcSkillTurnCostInfo.SetSkillInfo(skillbook.CoolTime, skillbook.PowerCost, skillbook.ActionWaste);
            }

            // get grade up item info
            SpecSkillScrollInfo skillScrollGradeUpInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(skillbook.Code);
            // Without a grade-up spec the method stops here, after the source side is set. The
            // preview side and gold button keep their previous contents, and the material slots
            // stay cleared.
            if(skillScrollGradeUpInfo == null)
            {
                return;
            }

            // set preview skillbookinfo
            SkillBook previewSkillbook = new SkillBook();
            // The preview book is built locally from the source code plus 100, at level 1, with 0
            // as the third argument, which is where SkillLearnDialog passes a premium value. It
            // only feeds the preview widgets and is dropped below.
            previewSkillbook.Load(skillbook.Code + 100, 1, 0);
            previewSkillbookSlot.SetItem(previewSkillbook);
            prevNameLabel.text = previewSkillbook.Name;
            gradeName = CorgiString.Format("{0} ({1} {2})", previewSkillbook.GradeName, strMaxExp, previewSkillbook.MaxLevel);
            prevGradeLabel.text = GameDataString.GetNameByGrade((int)previewSkillbook.SkillGrade, gradeName);
            prevExpBar.fillAmount = (float)previewSkillbook.CurExp/(float)previewSkillbook.MaxExp;
            // Unlike the source side, only IsExpMax switches the preview to the max text;
            // IsLevelMax is not checked here.
            if(previewSkillbook.IsExpMax)
            {
                prevExpLabel.text = strMaxExp;
                prevExpBar.fillAmount = 1.0f;
            }
            else
            {
                prevExpLabel.text = CorgiString.Format ("{0}/{1}", previewSkillbook.CurExp, previewSkillbook.MaxExp);
            }
            prevDescLabel.text = previewSkillbook.GetTooltipDesc();

            if(prevSkillTurnCostInfo != null)
            {
                prevSkillTurnCostInfo.SetSkillInfo(previewSkillbook.CoolTime, previewSkillbook.PowerCost, previewSkillbook.ActionWaste);
            }
            previewSkillbook = null;

            // set material slot item
            int slotIdx = 0;
            // enhancerCodes and enhancerCount are read as parallel lists by index, so count i is
            // the amount needed of code i. slotIdx advances only for items that load, so a failed
            // load leaves no gap. With codes A, B, C where B fails, A fills slot 0, C fills slot
            // 1, and slot 2 stays cleared.
            for(int i=0; i<skillScrollGradeUpInfo.enhancerCodes.Count; i++)
            {
                long enhancerCode = skillScrollGradeUpInfo.enhancerCodes[i];
                int needCnt = skillScrollGradeUpInfo.enhancerCount[i];

                EnhancerItem item = new EnhancerItem();
                if (!item.Load(enhancerCode))
                {
                    Debug.LogError("item == null : " + enhancerCode.ToString());
                    continue;
                }
                // The item's stack is set to the required amount for the slot icon. The slot's
                // count label is then rewritten below as owned/needed.
                item.CurStack = needCnt;

                materialSlotList[slotIdx].Clear();
                materialSlotList[slotIdx].SetItem(item);

                int currentCount = Singleton<Player>.Instance.GetInventoryItemStack(enhancerCode);
                // Owning enough, e.g. 5 of 3, shows plain text and hides the disable cover. Owning
                // too few, e.g. 2 of 3, wraps the owned count in NGUI color markup and shows the
                // cover at full alpha.
                if(currentCount >= needCnt)
                {
                    materialSlotList[slotIdx].StackCount.text = CorgiString.Format("{0}/{1}", currentCount, needCnt);
                    materialSlotList[slotIdx].DisableCoverSprite.alpha = 0.0f;
                }
                else
                {
                    materialSlotList[slotIdx].StackCount.text = CorgiString.Format("[D94F35]{0}[-]/{1}", currentCount, needCnt);
                    materialSlotList[slotIdx].DisableCoverSprite.alpha = 1.0f;
                }
                ++slotIdx;
                item = null;
            }

            // set gold button
            if(goldCostButton != null)
            {
                // The button shows the localized GradeUp text followed by the gold cost.
                // RequiredResource holds the same cost as a number.
                goldCostButton.FormerText = GameDataString.GetString("GradeUp");
                goldCostButton.LatterText = skillScrollGradeUpInfo.enhanceCost.ToString();
                goldCostButton.RequiredResource = skillScrollGradeUpInfo.enhanceCost;
            }
            return;
        }

        /// <summary>
        /// Each failed check shows its own localized message, if the dialog UI exists, and returns
        /// without sending a request. The level check comes first, then gold against enhanceCost,
        /// then Player.CheckSkillGradeUp for the materials.
        /// </summary>
        public void OnSkillGradeUpButton()
        {
            if(cachedSkillbook == null)
            {
                return;
            }
            SpecSkillScrollInfo skillScrollGradeUpInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(cachedSkillbook.Code);
            if(skillScrollGradeUpInfo == null)
            {
                return;
            }

            // Grade-up is only allowed once the book has reached its max level.
            if(!cachedSkillbook.IsLevelMax)
            {
                // dialog : Max Level 에 도달하지 않았습니다.
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if(dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextSkillGradeUpNotMaxLevel"));
                }
                return;
            }

            if(Singleton<Player>.Instance.Gold < skillScrollGradeUpInfo.enhanceCost)
            {
                // dialog : 재화가 부족합니다.
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if(dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextSkillGradeUpNotEnoughGold"));
                }
                return;
            }
            if(!Singleton<Player>.Instance.CheckSkillGradeUp(cachedSkillbook.Code))
            {
                // dialog : 재료가 부족합니다.
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if(dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextSkillGradeUpNotEnoughEnhancer"));
                }
                return;
            }
            // The request carries the id of the character CharacterSceneManager currently has
            // selected and the id of the cached book. SkillGradeUpCallback receives the answer.
            string characterId = CharacterSceneManager.SelectedCharacter.Id;
            CorgiRequestCallback callback = SkillGradeUpCallback;
            Singleton<CorgiClient>.Instance.Request( new SkillBookGradeUp(characterId, cachedSkillbook.Id , callback) );
            return;
        }

        /// <summary>
        /// A failed request returns at once, so the dialog stays open and visible for another try.
        /// </summary>
        private void SkillGradeUpCallback(CorgiRequest req)
        {
            if (!req.IsOk)
            {
                return;
            }
            // The dialog is hidden by alpha rather than closed while the coroutine runs. Close is
            // called only at the coroutine's end.
            Alpha = 0.0f;
            // The coroutine is started by its method name, so renaming ShowEffectGradeUp means
            // changing this string too.
            StartCoroutine("ShowEffectGradeUp", req);
        }

        /// <summary>
        /// The GNB effect cover is on while the effect plays and is turned off only after the
        /// result tooltip opens. The achievement and feat checks and Close come last.
        /// </summary>
        private IEnumerator ShowEffectGradeUp(CorgiRequest req)
        {
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);
            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup", false , 0.0f);

            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_LEARN_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            if(resStack != null)
            {
                // ## set order
                while(!resStack.IsDone)
                {
                    // Polls once per frame until the pooled resource reports it has finished
                    // loading.
                    yield return 0;
                }
                GameObject effectGO = resStack.Alloc();
                // The effect object stays active for 4.2 seconds, then is deactivated and handed
                // back to the pool.
                yield return new WaitForSeconds(4.2f);
                if(effectGO != null)
                {
                    effectGO.SetActive(false);
                }
                if( resStack != null) { resStack.Release( effectGO ); }
            }
            // ##==========

            SoundHelper.PlayUISound("sound_ui_skill_gradeup_result");
            // Marks inventory, character info and resources for refresh in GamePhaseManager, since
            // the grade-up spends gold and enhancers and changes the book.
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
            // OnSkillGradeUpButton passes this callback only with a SkillBookGradeUp request,
            // which is why the cast is made without a check.
            SkillBookGradeUp skillGradeUp = req as SkillBookGradeUp;
            SkillBook resultSkillbook = skillGradeUp.Skillbook;
            // The tooltip is shown only when the server returned a book; otherwise the coroutine
            // goes straight to cleanup.
            if(resultSkillbook != null)
            {
                ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
                tooltip.Clear();
                tooltip.SetTooltip(resultSkillbook);
                tooltip.Open();
            }
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
            Close();
        }
    }
}
