/*
 * Shows the smelt screen for one equipment item and sends the smelt request to the server.
 * SetEquipItem caches the item and works out the dust and gold needed, then fills the labels, cost
 * button and re-smelt lock. The smelt button then checks gold, checks dust and shows a yes/no
 * confirmation listing the materials. A Yes answer sends the request. The server reply may play an
 * effect sequence, then animates the bar of the sub-stat that changed. Finally it calls
 * SetEquipItem again with the returned item, so the cached item, cost and labels are refreshed for
 * the next smelt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class EquipSmeltDialogUI : DialogBase
    {
        public InventorySlot srcEquipSlot;
        public UILabel srcEquipNameLabel;
        public UILabel srcEquipOption;
        public List<MaterialDustItem> dustSlotList;

        /// <summary>
        /// Indexed by sub-stat position; SetEquipItem fills entries 0 to 2 from the item's matching
        /// SubStat entries and skips unassigned ones.
        /// </summary>
        public UILabel[] LabelOptionDescList = new UILabel[3];
        public UILabel[] LabelOptionValueList = new UILabel[3];

        public GameObject smeltDiscountTagGO;
        public UILabel smeltDiscountLabel;

        public GameObject prefabFxEnhanceProcess;
        public GameObject prefabFxEnhanceOk;

        public GameObject groupVipTag;
        public UISprite spriteVIPTag;
        public UILabel labelVipBonus;
        public UIAnchor anchorVipButtons;

        public UIButton reSmeltButton;
        public GameObject reSmeltLockObj;
        public ResourceButton buttonSmelt;

        /// <summary>
        /// One bar per sub-stat; the bar at index i always shows SubStat[i] of the cached item, so
        /// the item needs at least as many sub-stats as this array has bars.
        /// </summary>
        public EquipSmeltBar[] SmeltBarOptionList = new EquipSmeltBar[3];

        private CharacterItem         cachedCharItem;
        private EquipItem             cachedEquipItem;
        /// <summary>
        /// Discounted gold cost computed by the last SetEquipItem call. ConfirmEquipEnhance checks
        /// it against the player's gold and puts it in the confirmation text.
        /// </summary>
        private int                   cachedGoldCost;
        
        private long                  _boostItemCode                                  = -1;
        private bool                  _useVipBoost                                    = false;
        private bool                  _useBoostItem                                   = false;

        public UILabel LabelSmeltCount;
        private int _smeltCount;

        /// <summary>
        /// The setter also redraws the counter label as "[count/max]", so assigning this is how the
        /// label stays in sync with the item.
        /// </summary>
        public int SmeltCount
        {
            get
            {
                return _smeltCount;
            }
            set
            {
                _smeltCount = value;

                if (LabelSmeltCount != null)
                {
                    LabelSmeltCount.text = CorgiString.Format("[{0}/{1}]", value, CorgiConst.MAX_SMELT_COUNT);
                }
            }
        }

		/// <summary>
		/// Drops the cached item references when the dialog object is destroyed.
		/// </summary>
		void OnDestroy()
		{
            cachedCharItem = null;
            cachedEquipItem     = null;
		}

        /// <summary>
        /// Set to true on every Open and to false after the first effect sequence, so the
        /// full-screen effect plays only on the first successful smelt after each opening.
        /// </summary>
        private bool isEffect = true;
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.EquipSmeltDialog;
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void Open()
        {
            isEffect = true;
            
            base.Open();
        }

        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            SetEquipSmeltBar();
        }

        public override void Close()
        {
            ResetAllEffect();

            base.Close();
        }

        /// <summary>
        /// Calls EffectReset on every bar so no earlier highlight stays visible. It runs on Close
        /// and before a newly gained level is animated.
        /// </summary>
        void ResetAllEffect()
        {
            for (int i = 0; i < SmeltBarOptionList.Length; i++)
            {
                SmeltBarOptionList[i].EffectReset();
            }
        }

        /// <summary>
        /// Rebuilds every bar from the cached item's stored value history. It does nothing until
        /// SetEquipItem has cached an item, and it runs when the open animation completes.
        /// </summary>
        void SetEquipSmeltBar()
        {
            if (cachedEquipItem == null)
                return;

            for (int i = 0; i < SmeltBarOptionList.Length; i++)
            {
                if (SmeltBarOptionList[i] != null)
                {
                    SmeltBarOptionList[i].Reset();
                    SmeltBarOptionList[i].EffectReset();
                    SmeltBarOptionList[i].SetLevel(cachedEquipItem.SubStat[i].statValueList);
                }
            }
        }

        /// <summary>
        /// Caches both items before the spec lookups. If the grade or smelt-level spec is missing,
        /// the cache is updated but every label and the cost stay as they were.
        /// </summary>
        public void SetEquipItem(CharacterItem charInst, EquipItem equipItem)
        {
            if (equipItem == null)
                return;

            cachedEquipItem = equipItem;
            cachedCharItem = charInst;

            // 필요한 차감 자원 수량 (gold, etc.)
            SpecEquipGradeInfo gradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(equipItem.EquipGrade);
            if (gradeInfo == null)
                return;

            SpecSmeltStatInfo statInfo = CorgiStaticData.Instance.GetSmeltStatInfo(equipItem.EquipLevel);
            if (statInfo == null)
                return;

            // 장비 아이템
            srcEquipSlot.SetItem(equipItem);
            // 장비 이름
            srcEquipNameLabel.text = equipItem.GetTooltipTitle();
            // Reads sub-stats 0, 1 and 2 directly, so the item must have at least three sub-stats.
            srcEquipOption.text = CorgiString.Format("{0} +{1}\n{2} +{3}\n{4} +{5}",
                equipItem.GetTooltipSubStatDesc(0), equipItem.SubStat[0].StatValue, equipItem.GetTooltipSubStatDesc(1), equipItem.SubStat[1].StatValue, equipItem.GetTooltipSubStatDesc(2), equipItem.SubStat[2].StatValue);
            SmeltCount = equipItem.SmeltCount;

            for (int i = 0; i < LabelOptionDescList.Length; i++)
            {
                if (LabelOptionDescList[i] != null)
                {
                    LabelOptionDescList[i].text = equipItem.GetTooltipSubStatDesc(i, true);
                }

                if (LabelOptionValueList[i] != null)
                {
                    LabelOptionValueList[i].text = CorgiString.Format("+{0}", equipItem.SubStat[i].StatValue);
                }
            }

            // 재료 드랍 테이블
            if (gradeInfo != null)
            {
                foreach (MaterialDustItem dustItem in dustSlotList)
                {
                    // Base dust count for this grade. Outside max count it is scaled for the next
                    // smelt as ceil(level/10) * dustCountModifier / 20, then rounded up. For
                    // example, level 25 with modifier 40 gives 3 * 40 / 20 = 6, so a base of 5
                    // becomes 30. If the next smelt spec is missing, the unscaled base is shown.
                    int needDust = gradeInfo.GetEnhanceDustRequireCount(dustItem.DustItemCode);

                    // 재련 횟수에 따라서 재료 요구 증가
                    //SmeltCount맥스 -> 필요수 0으로
                    if (equipItem.SmeltCount != CorgiConst.MAX_SMELT_COUNT)
                    {
                        SpecSmeltInfo nextStatInfo = CorgiStaticData.Instance.GetSmeltInfo(equipItem.SmeltCount + 1);
                        if (nextStatInfo != null)
                        {
                            float modifier = (float)Math.Ceiling(equipItem.EquipLevel/10f) * nextStatInfo.dustCountModifier / 20f;
                            needDust = (int)(Math.Ceiling(needDust * modifier));
                        }
                    }
                    else
                        needDust = 0;

                    dustItem.SetDustItem(needDust);
                }
            }

            // Gold grows linearly with smelts already done: for example, 2 smelts with an increase
            // of 100 and a base of 500 cost 700 before discounts.
            int needGold = ((equipItem.SmeltCount) * statInfo.smeltGoldCostIncrease + statInfo.smeltGoldCost);

            int eventAmount = 0;
            // The discount event is looked up by equipment grade. Its modifier is read only inside
            // the tag branch below, so eventAmount stays 0 when either tag object is unassigned.
            IOperationEvent eventDiscountSmeltCost = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.EquipSmeltDiscount, (int)cachedEquipItem.EquipGrade);
            if (smeltDiscountTagGO != null && smeltDiscountLabel != null)
            {
                if (eventDiscountSmeltCost == null)
                {
                    smeltDiscountTagGO.SetActive(false);
                }
                else
                {
                    smeltDiscountTagGO.SetActive(true);
                    eventAmount = eventDiscountSmeltCost.Modifier;
                    smeltDiscountLabel.text = CorgiString.Format(GameDataString.GetString("eventSmeltCostDiscount"), eventAmount);
                }
            }

            SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
            int vipAmount = vipBonusInfo != null ? vipBonusInfo.equipSmeltCostDiscount : 0;
            
            int sum = vipAmount + eventAmount;
            // The VIP and event percentages are applied one after the other, not added. For
            // example, 10% and 20% give 0.9 * 0.8 = 0.72, so 700 gold becomes ceil(504) = 504, not
            // 490.
            float vipModifier = (100 - vipAmount) / 100.0f;
            float eventModifier = (100 - eventAmount) / 100.0f;
            float totalModifier = vipModifier * eventModifier;

            if (groupVipTag != null)
                groupVipTag.SetActive(false);

            if (vipAmount > 0)
            {
                groupVipTag.SetActive(true);
                if (labelVipBonus != null && spriteVIPTag != null)
                {
                    labelVipBonus.fontSize = 24;
                    labelVipBonus.text = CorgiString.Format("[c5b58b]{0}\n-{1}%[-]", GameDataString.GetLabelString("labelString_scene0_main_5"), vipAmount);
                    spriteVIPTag.spriteName = "premium_tag";
                }
            }

            // With no discount at all the integer cost is used as is. Otherwise the discounted
            // value is rounded up, so fractions always favor the higher cost.
            int cost = sum == 0 ? needGold : (int)Math.Ceiling(totalModifier * needGold);

            if (buttonSmelt != null)
            {
                buttonSmelt.FormerText = GameDataString.GetShortTooltipButtonName(UIShortTopltipButtonType.EquipSmelt);
                buttonSmelt.RequiredResource = cost;
                buttonSmelt.LatterText = cost.ToString();
                // At max smelt count the smelt button's extra condition is false.
                buttonSmelt.ExternalCondition = equipItem.SmeltCount == CorgiConst.MAX_SMELT_COUNT ? false : true;
            }

            // Re-smelting is unlocked only at max smelt count, the same point at which smelting is
            // blocked.
            if (equipItem.SmeltCount != CorgiConst.MAX_SMELT_COUNT)
            {
                reSmeltButton.isEnabled = false;
                reSmeltLockObj.SetActive(true);
            }
            else
            {
                reSmeltButton.isEnabled = true;
                reSmeltLockObj.SetActive(false);
            }

            cachedGoldCost = cost;
        }


        /// <summary>
        /// Repeats the scaled dust formula from SetEquipItem for the next smelt count and compares
        /// each amount with the inventory, stopping at the first shortfall. It returns false when
        /// no spec exists for the next count. It returns true when the grade spec is missing,
        /// because no dust is then checked.
        /// </summary>
        bool CheckEnoughDust()
        {
            // 각각의 드랍 테이블에 대해 보유량 확인

            bool  result = true;

            SpecSmeltInfo statInfo = CorgiStaticData.Instance.GetSmeltInfo(cachedEquipItem.SmeltCount + 1);
            if (statInfo == null)
                return false;

            SpecEquipGradeInfo gradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(cachedEquipItem.EquipGrade);
            if (gradeInfo != null)
            {
                foreach (MaterialDustItem dustItem in dustSlotList)
                {
                    int needDust = gradeInfo.GetEnhanceDustRequireCount(dustItem.DustItemCode);
                    float modifier = (float)Math.Ceiling(cachedEquipItem.EquipLevel/10f) * statInfo.dustCountModifier / 20f;
                    needDust = (int)(Math.Ceiling(needDust * modifier));

                    int   curDust  = Player.Instance.GetInventoryItemStack(dustItem.DustItemCode);
                    if (curDust < needDust)
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false when no item has been cached.
        /// </summary>
        public bool IsMaxSmelt()
        {
            if (cachedEquipItem == null)
                return false;
            else
                return (cachedEquipItem.SmeltCount == CorgiConst.MAX_SMELT_COUNT) ? true : false;           
        }

        /// <summary>
        /// Hands the same cached character and item to the re-smelt dialog, opens it and closes
        /// this one, so only one of the two dialogs is shown.
        /// </summary>
        public void OnClickReSmeltButton()
        {
            EquipReSmeltDialog dialog = GamePhaseManager.Instance.GetEquipReSmeltDialog();
            if (dialog == null)
                return;

            dialog.SetEquipItem(cachedCharItem, cachedEquipItem);
            dialog.Open();

            Close();
        }

        public void OnClickSmeltButton()
        {
            ConfirmEquipEnhance();
        }

        /// <summary>
        /// Gold is checked before dust, so a player short on both sees only the gold message. Both
        /// checks run on the client before any request is sent.
        /// </summary>
        private void ConfirmEquipEnhance()
        {
            if (Player.Instance.Gold < cachedGoldCost)
            {
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughGoldEquipEnhance"), DialogType.OKOnly, null, true);
                return;
            }

            // 보유한 재료가 충분한지 검사
            if (CheckEnoughDust() == false)
            {
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughDustEquipEnhance"), DialogType.OKOnly, null, true);
                return;
            }

            Dialog dig = GamePhaseManager.Instance.GetDialogUI();
            if (dig != null)
            {
                dig.SetSubPage(DialogSubType.ItemList);

                DialogSubPageSet dialogSubPage = dig.CurDialogSubPage;
                // Builds the confirmation's item list with the same scaled formula, leaving out
                // materials whose scaled need is zero. Each entry is a new DustItem whose stack is
                // the required amount, not the amount owned.
                if (dialogSubPage)
                {
                    // 필요한 재료 목록
                    List<IInventoryItem> needs = new List<IInventoryItem>();

                    SpecSmeltInfo statInfo = CorgiStaticData.Instance.GetSmeltInfo(cachedEquipItem.SmeltCount + 1);
                    if (statInfo == null)
                        return;

                    SpecEquipGradeInfo gradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(cachedEquipItem.EquipGrade);
                    if (gradeInfo != null)
                    {
                        foreach (MaterialDustItem dustItem in dustSlotList)
                        {
                            int needDust = gradeInfo.GetEnhanceDustRequireCount(dustItem.DustItemCode);
                            float modifier = (float)Math.Ceiling(cachedEquipItem.EquipLevel / 10f) * statInfo.dustCountModifier / 20f;
                            needDust = (int)(Math.Ceiling(needDust * modifier));

                            if (needDust > 0)
                            {
                                DustItem newItem = new DustItem();
                                newItem.Load(dustItem.DustItemCode);
                                newItem.CurStack = needDust;

                                needs.Add(newItem);
                            }
                        }
                    }
                    
                    dialogSubPage.SetItemList(needs);
                    string message = GameDataString.GetString("ConfirmTextEquipSmelt");
                    string confirmMessage   = CorgiString.Format(message,cachedGoldCost);
                    // Moves the shared dialog to the global UI layer before showing it; the Yes
                    // answer goes to ConfirmEquipSmeltHandler and on to EquipSmelt.
                    dig.Layer = CorgiLayer.GlobalUILayer;
                    dig.ShowDialog(confirmMessage, DialogType.YesNo, ConfirmEquipSmeltHandler);
                }
            }
        }
        private void ConfirmEquipSmeltHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.Yes)
            {
                EquipSmelt();
            }
        }

        /// <summary>
        /// Sends the cached item to the server; the result arrives in OnEquipSmeltCallback.
        /// </summary>
        private void EquipSmelt()
        {
            // 서버에 강화재련
            CorgiClient.Instance.Request(new EquipSmelt(cachedEquipItem, OnEquipSmeltCallback));
        }

        /// <summary>
        /// A failed request returns without any local change, so the cached item and cost are left
        /// as they were.
        /// </summary>
        void OnEquipSmeltCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
                return;
            
            StartCoroutine(SmeltComplete(req));
        }

        /// <summary>
        /// Runs as a coroutine so the effect sequence can finish before the result is shown.
        /// </summary>
        IEnumerator SmeltComplete(CorgiRequest req)
        {
            EquipSmelt res = req as EquipSmelt;

            if (res == null)
                yield break;

            EquipItem resEquip = new EquipItem();
            resEquip.Load(res.equipJson);

            if(isEffect)
            {
                yield return StartCoroutine(ShowEffectEquipSmelt());
                isEffect = false;
            }

            // Must run while cachedEquipItem still holds the pre-smelt item, because it compares
            // old and new smelt counts. SetEquipItem below then replaces the cache with the
            // returned item.
            CheckNewSmelt(resEquip);

            ApiPostProcessor.UpdateItemChanges(res.itemChanges);
            ApiPostProcessor.UpdateConsumeResult(res.consumeResult);
            SetEquipItem(cachedCharItem, resEquip);

            // Marks character info, inventory and resources as changed after the server's item and
            // consume results have been applied.
            GamePhaseManager.Instance.InvalidateCharacterInfo = true;
            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateResource = true;

            GamePhaseManager.Instance.CheckAndShowAccomplishAchievement ();
            GamePhaseManager.Instance.CheckAndShowAccomplishFeats ();
        }

        /// <summary>
        /// Finds the sub-stat whose smelt count differs between the old and new item; if several
        /// differ, the last index wins. It adds that sub-stat's newest stored value to its bar and
        /// plays the smelt sound. It returns early when the overall smelt count did not change.
        /// </summary>
        void CheckNewSmelt(EquipItem resEquip)
        {
            if (cachedEquipItem.SmeltCount == resEquip.SmeltCount)
                return;

            int index = -1;

            for (int i = 0; i < cachedEquipItem.SubStat.Count; i++)
            {
                if (cachedEquipItem.SubStat[i].smeltCount != resEquip.SubStat[i].smeltCount)
                {
                    index = i;
                }
            }

            ResetAllEffect();
            int curLevelCount = 0;

            curLevelCount = resEquip.SubStat[index].statValueList.Count;
            SmeltBarOptionList[index].AddLevel(resEquip.SubStat[index].statValueList[curLevelCount - 1]);

            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_smelt");
        }

        /// <summary>
        /// Waits until the global cover is closed, then shows the effect cover for the whole
        /// sequence. Measured from the first spawn: the process effect appears at 0 s, the OK
        /// effect at 3.8 s, the process effect hides at 4.3 s and the OK effect hides at 6.8 s,
        /// when the cover is removed. Each effect object is destroyed 7 s after it is created.
        /// </summary>
        private IEnumerator ShowEffectEquipSmelt()
        {
            GlobalCover globalCover = MonoSingleton<GlobalUI>.instance.uiGlobalCover;
            if (globalCover != null)
            {
                while (globalCover.IsOpen)
                {
                    yield return 0;
                }
            }
            GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance");

            GameObject effectGo = (GameObject)Instantiate(prefabFxEnhanceProcess);
            Destroy(effectGo, 7f);
            yield return new WaitForSeconds(3.8f);

            GameObject effectOkGo = Instantiate(prefabFxEnhanceOk) as GameObject;
            Destroy(effectOkGo, 7f);
            yield return new WaitForSeconds(0.5f);

            effectGo.SetActive(false);
            yield return new WaitForSeconds(2.5f);
            effectOkGo.SetActive(false);

            GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
        }

    }
}
