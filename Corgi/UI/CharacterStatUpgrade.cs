/*
 * Lets the player enhance one stat of a character. Open stores the character and calls Invalidate,
 * which reads the enhancement cap, fills the portrait and the stat popup, and runs SelectStat.
 * SelectStat maps the chosen popup text to a stat and fills the before and after labels;
 * InvalidateCondition then sets the essence requirement, the status message and the gold button.
 * Both upgrade buttons send a CharacterEnhance request. On success the dialog plays an effect and
 * closes, or refreshes at once when it is inactive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class CharacterStatUpgrade : DialogBase
    {
        /// <summary>
        /// Code of the essence item an enhancement needs, used both for the held count and for the
        /// displayed requirement slot.
        /// </summary>
        private const int ITEM_CODE = 100;
        [SerializeField]
        UnitPortraitSprite m_uiPortrait = null;
        [SerializeField]
        UIPopupList m_popupListStats = null;
        [SerializeField]
        UILabel m_uiBeforeStatName = null;
        [SerializeField]
        UILabel m_uiAfterStatName = null;
        [SerializeField]
        UILabel m_uiBeforeStat = null;
        [SerializeField]
        InventorySlot m_ConditionItem = null;
        [SerializeField]
        UILabel m_uiCondition = null;
        [SerializeField]
        UILabel m_uiGoldUpgradeRange = null;
        [SerializeField]
        ResourceButton m_uiGoldBtn = null;

        CharacterItem m_cCharacterItem = null;
        /// <summary>
        /// Stat sent with the request; only SelectStat sets it, so it keeps its previous value when
        /// the selected type matches none of its cases.
        /// </summary>
        CharEnhanceStat m_eSelectStat = CharEnhanceStat.Hp;
        /// <summary>
        /// Index into the character's parallel lists enhanceableStatStr and enhanceableStat.
        /// </summary>
        int m_nSelectStatIndex = 0;
        /// <summary>
        /// Cap on one stat's added enhancement, read from config on every Invalidate.
        /// </summary>
        int _maxStatEnhanceCount = 0;

        void OnDestroy()
        {
            m_cCharacterItem = null;
        }

        // 현재 팝업 리스트에서 선택되어있는 Stat에 대한 한글, 어트리뷰트 타입을 계산한다.
        private string SelectStatTypeStr
        {
            // Both properties use the same index, so the two lists must list the stats in the same
            // order.
            get { return m_cCharacterItem.enhanceableStatStr[m_nSelectStatIndex]; }
        }
        private StatType SelectStatType
        {
            get { return m_cCharacterItem.enhanceableStat[m_nSelectStatIndex]; }
        }

        #region DialogBase
        /// <summary>
        /// Resetting the index before Invalidate makes the popup start on the first stat each time
        /// the dialog opens.
        /// </summary>
        public void Open(CharacterItem i_char)
        {
            m_nSelectStatIndex = 0;
            m_cCharacterItem = i_char;

            Invalidate();

            base.Open();
        }
        #endregion

        #region Private Methods.
        private void Invalidate()
        {
            // Read before the guards, so the cap updates even when the rest returns early.
            _maxStatEnhanceCount = Singleton<CorgiStaticData>.Instance.GetConfig("charStatEnhanceMaxValue");

            if (null == m_cCharacterItem)
            {
                return;
            }

            // Without these references the dialog keeps whatever it last showed.
            if (null == m_uiPortrait ||
                null == m_popupListStats ||
                null == m_ConditionItem ||
                null == m_uiGoldBtn)
            {
                return;
            }

            m_uiPortrait.PortraitName = m_cCharacterItem.PortraitName;
            m_uiPortrait.SetCharacterRoleType(m_cCharacterItem.CharRoleType, m_cCharacterItem.CharacterGrade);

            m_popupListStats.items = m_cCharacterItem.enhanceableStatStr;
            // Setting value to the stored index's text selects it, and SelectStat then derives the
            // index back from that text.
            m_popupListStats.value = SelectStatTypeStr;

            SelectStat();
        }

        private void InvalidateCondition()
        {
            // 오파츠 갯수.
            bool bCondition = HasItemCount() >= 1;

            // 골드 버튼 활성화 여부
            bool external = bCondition && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel() && CanUpgradeStat();

            // Condition 문자열.
            string conditionString = "charStatEnhanceEssenceRequirement";
            // Later checks overwrite earlier ones, so a missing essence wins over a maxed stat:
            // with 0 essences and a maxed stat, the shortage message shows.
            if (!CanUpgradeStat()) conditionString = "charStatEnhanceMaxEnhanced";
            if (!bCondition) conditionString = "charStatEnhanceEssenceShortage";

            // A fresh essence item is loaded only to draw the requirement icon; its count shows
            // held against the single one needed, for example "3/1".
            var item = new Corgi.GameLogic.EssenceItem();
            item.Load(ITEM_CODE);
            m_ConditionItem.SetItem(item);
            m_ConditionItem.StackCount.text = CorgiString.Format("{0}/1", HasItemCount());
            // Highlighted only when at least one essence is held.
            m_ConditionItem.IsSelected = bCondition;

            // 현재 스탯이 강화스탯종류 최대강화치 수치준비
            string strMsg1 = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, conditionString);
            // The cap text goes under the status message with a blank line between them.
            string strMsg2 = CorgiString.Format(GameDataString.GetString("maxCharacterStatEnhanceInfo"), new object[] { _maxStatEnhanceCount });
            m_uiCondition.text = CorgiString.Format("{0}\n\n{1}", strMsg1, strMsg2);

            if (null != m_uiGoldBtn)
            {
                // 골드 버튼을 누르는 조건.
                m_uiGoldBtn.ExternalCondition = external;
            }

            // 골드 업그레이드 수치.
            int nMin, nMax;
            // If config returns no range, the label keeps its previous text.
            if (this.GetEnhanceRange("charStatEnhanceValueGold", out nMin, out nMax))
            {
                // Config values 5, 10 and 20 give "+5~20".
                m_uiGoldUpgradeRange.text = CorgiString.Format("+{0}~{1}", nMin, nMax);
            }

            // 골드 버튼에 표시되는 강화 금액
            {
                int goldPrice = Singleton<CorgiStaticData>.Instance.GetConfig("charStatEnhancePriceGold");
                if (null != m_uiGoldBtn)
                {
                    m_uiGoldBtn.RequiredResource = goldPrice;
                    m_uiGoldBtn.LatterText = goldPrice.ToString();
                }
            }
        }

        // 현재 팝업 리스트에 있는 Stat으로 선택한다.
        public void SelectStat()
        {
            if (null == m_cCharacterItem)
            {
                return;
            }

            // Falls back to the first stat when the popup value matches no entry.
            m_nSelectStatIndex = 0;
            for (int i = 0; i < m_popupListStats.items.Count; ++i)
            {
                if (m_popupListStats.items[i] == m_popupListStats.value)
                {
                    m_nSelectStatIndex = i;
                    break;
                }
            }

            // For stat types outside the three cases these stay 0 and null.
            int nAddition = 0;
            int nBeforeStat = 0;
            string strStatTypeName = null;

            switch(SelectStatType)
            {
                case StatType.MaxHP:
                    nAddition = this.m_cCharacterItem.PlusHp;
                    nBeforeStat = this.m_cCharacterItem.MaxHP_S;
                    strStatTypeName = GameDataString.GetSystemString("HP");
                    m_eSelectStat = CharEnhanceStat.Hp;
                    break;

                case StatType.AttackPower:
                    nAddition = this.m_cCharacterItem.PlusAttackPower;
                    nBeforeStat = this.m_cCharacterItem.AttackPower_S;
                    strStatTypeName = GameDataString.GetSystemString("AttackPower");
                    m_eSelectStat = CharEnhanceStat.AttackPower;
                    break;

                case StatType.SpellPower:
                    nAddition = this.m_cCharacterItem.PlusSpellPower;
                    nBeforeStat = this.m_cCharacterItem.SpellPower_S;
                    strStatTypeName = GameDataString.GetSystemString("SpellPower");
                    m_eSelectStat = CharEnhanceStat.SpellPower;
                    break;
            }

            if (null != m_uiBeforeStat)
            {
                m_uiBeforeStat.text = nBeforeStat.ToString();
            }

            if(null != this.m_uiBeforeStatName)
            {
                // Shows the existing bonus in parentheses only when it is nonzero, for example
                // "HP(+12)"; otherwise just the name.
                this.m_uiBeforeStatName.text =
                    (nAddition != 0) 
                    ? CorgiString.Format("{0}(+{1})", strStatTypeName, nAddition)
                    : CorgiString.Format("{0}", strStatTypeName);
            }

            if(null != this.m_uiAfterStatName)
            {
                // The resulting amount is left as "+?"; the actual value is read later from the
                // response's EnhanceValue.
                this.m_uiAfterStatName.text = CorgiString.Format("{0}(+?)", strStatTypeName);
            }

            // Condition 셋업.
            InvalidateCondition();
        }

        /// <summary>
        /// Performs no condition check itself; the result arrives in UpgradeStatCallback.
        /// </summary>
        public void UpgradeStatByGold()
        {
            if (Singleton<CorgiClient>.Instance != null)
            {
                Singleton<CorgiClient>.Instance.Request(new CharacterEnhance(m_cCharacterItem.Id, PaymentType.Gold, m_eSelectStat, UpgradeStatCallback));
            }
        }

        /// <summary>
        /// Same request as UpgradeStatByGold, paid with the other payment type.
        /// </summary>
        public void UpgradeStatByRoby()
        {
            if (Singleton<CorgiClient>.Instance != null)
            {
                Singleton<CorgiClient>.Instance.Request(new CharacterEnhance(m_cCharacterItem.Id, PaymentType.ROBY, m_eSelectStat, UpgradeStatCallback));
            }
        }

        /// <summary>
        /// A failed request leaves the dialog unchanged.
        /// </summary>
        private void UpgradeStatCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
            {
                return;
            }

            // Unity cannot run a coroutine on an inactive object, so an inactive dialog skips the
            // effect and refreshes at once.
            if(this.gameObject.activeInHierarchy == true)
            {
                StartCoroutine(OnCrtUpgradeStatCallback(req));
            }
            else
            {
                CharacterInfoDialog cid = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialog();
                if (cid != null)
                    cid.Refresh();

                this.Invalidate();
            }            
        }

        IEnumerator OnCrtUpgradeStatCallback(CorgiRequest req)
        {
            // The effect cover stays up for the whole animation and is removed before the refresh.
            GlobalNavigationManager gnb = Singleton<GamePhaseManager>.Instance.GetGNB();
            if(gnb != null)
                gnb.ShowEffectCover(true);

            IResourcesStack stackEffectGO = ResourcePool.instance.GetResourcesStack(CorgiConst.CHARACTER_STAT_UPGRADE_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);

            if (stackEffectGO != null)
            {
                // Checks once per frame until the effect resource finishes loading.
                while (!stackEffectGO.IsDone)
                {
                    yield return 0;
                }
            }

            // When no effect instance is obtained, the 4.2 second wait is skipped and the results
            // show at once.
            GameObject effectGO = (stackEffectGO != null) ? stackEffectGO.Alloc() : null;

            if (effectGO != null)
            {
                // 실제 이펙트 재생되기전까지 대기
                yield return new WaitForSeconds(4.2f);
            }

            if (effectGO != null)
            {
                effectGO.SetActive(false);
            }

            // Hands the instance back to its resource stack.
            if (stackEffectGO != null)
                stackEffectGO.Release(effectGO);

            if (gnb != null)
                gnb.ShowEffectCover(false);

            CharacterInfoDialog cid = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialog();
            if (cid != null)
                cid.Refresh();

            // Redrawn before closing, so the dialog holds the new values.
            this.Invalidate();
            this.Close();

            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (dialog != null)
            {
                // The message takes the stat and the amount from the request itself, not from the
                // current selection.
                CharacterEnhance charEnchant = req as CharacterEnhance;
                string strMsg = CorgiString.Format(GameDataString.GetString("statEnhanceConfirm")
                    , this.getStatString(charEnchant.EnhanceStat)
                    , charEnchant.EnhanceValue);

                dialog.ShowDialog(strMsg, DialogType.OKOnly, null, true, 0f);
                dialog.Title = GameDataString.GetString("statEnhanceComplete");
            }           
        }

        public string getStatString(CharEnhanceStat SelectStatType)
        {
            switch (SelectStatType)
            {
                case CharEnhanceStat.Hp:
                    return GameDataString.GetSystemString("HP");

                case CharEnhanceStat.AttackPower:
                    return GameDataString.GetSystemString("AttackPower");

                case CharEnhanceStat.SpellPower:
                    return GameDataString.GetSystemString("SpellPower");
            }

            // Stats outside the three cases give an empty name.
            return String.Empty;
        }

        // 현재 강화하고자 하는 스탯이 강화를 할수 있는 상태인가?
        private bool CanUpgradeStat()
        {
            // Uses the popup's current stat rather than m_eSelectStat; true while the added bonus
            // is below the cap, for example a bonus of 9 with a cap of 10.
            return m_cCharacterItem.GetPlusStat(this.SelectStatType) < _maxStatEnhanceCount;
        }

        // 현재 보유한 강화 오파츠 갯수.
        private int HasItemCount()
        {
            return Singleton<Player>.Instance.Inventory.GetInventoryItemCount(InventoryItemType.Essence, ITEM_CODE);
        }

        // 해당 키를 가지고 있는 범위 얻기.
        private bool GetEnhanceRange(string i_strKey, out int o_nMin, out int o_nMax)
        {
            // Min starts at int.MaxValue and max at 0, so the first value replaces both.
            o_nMin = int.MaxValue;
            o_nMax = 0;

            var spec = Singleton<CorgiStaticData>.Instance.GetConfigCharEnhance(i_strKey);

            if (null == spec)
            {
                return false;
            }

            foreach (var value in spec)
            {
                // Each config entry is cast to int before it is compared.
                int nValue = (int)value;
                o_nMin = Mathf.Min(nValue, o_nMin);
                o_nMax = Mathf.Max(nValue, o_nMax);
            }

            return true;
        }

        #endregion

    }
}
