/*
 * Dialog for enhancing a soul stone by one level. SetSoulEnhance fills the labels from the item,
 * the boss raid level and the stack count spec for the current level. It then builds the sub-skill
 * rows and decides whether the enhance button may be pressed. The button sends an enhance request,
 * and its callback plays an effect for about 4.2 seconds behind an effect cover. The callback then
 * opens the item tooltip on the returned stone and calls SetSoulEnhance again, so the dialog shows
 * the new level.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class SoulStoneEnhanceDialog : DialogBase
    {
        public InventorySlot srcSoulStone;
        public UILabel srcSoulStoneName;
        public UILabel preLevel;
        public UILabel nextLevel;
        public UILabel bossLevel;
        public UILabel preMainSkill;
        public UILabel nextMainSkill;
        public UILabel materialStackLabel;
        public UILabel stateDescLabel;
        public ResourceButton enhanceButton;

        public UIGrid grid;
        
        public GameObject skillPrefab;

        // List
        List<int> levelList = new List<int>();
        /// <summary>
        /// Together with levelList, these are parallel lists taken from the item: entry i of
        /// levelList is the level at which skill i unlocks, and index 0 is the main skill.
        /// </summary>
        List<long> skillList = new List<long>();

        /// <summary>
        /// needStackValue and needCost come from the stack count spec of the stone's current level.
        /// </summary>
        private int needStackValue;
        private int needCost;
        /// <summary>
        /// This is the enhance cap from boss raid progress; a CurLevel at or above it disables the
        /// button.
        /// </summary>
        private int _bossLevel;
        /// <summary>
        /// This is set only after the list-length check in SetSoulEnhance passes;
        /// OnClickEnhanceButton does nothing while it is null.
        /// </summary>
        private SoulStoneItem _cachedSoulStone;

        public SoulStoneEnhanceDialog()
        {
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SoulStoneEnhanceDialog;

            // The template stays hidden, and SetSkillList activates each clone made from it.
            if (skillPrefab != null)
            {
                skillPrefab.SetActive(false);
            }

            base.Awake();
        }

        public void SetSoulEnhance(SoulStoneItem item)
        {
            // soul stone
            srcSoulStone.SetItem(item);
            srcSoulStoneName.text = item.Name;

            // level
            int maxLv = Singleton<CorgiStaticData>.Instance.GetConfig("soulStoneMaxLv");
            preLevel.text = "Lv. " + item.CurLevel;
            nextLevel.text = "Lv. " + (item.CurLevel + 1);
            // At max level the next-level label repeats the current one: with max 10 and CurLevel
            // 10, both labels show Lv. 10 instead of Lv. 11.
            if (item.CurLevel == maxLv)
            {
                nextLevel.text = "Lv. " + item.CurLevel;
            }

            // boss level
            BossRaidInfo bossRaidInfo = Singleton<RaidManager>.Instance.FindBossRaidInfo(item.Code);
            // With no raid info the cap is 0, which blocks enhancing. At max raid level the cap is
            // the max level, and otherwise it is one below the raid level. For example, raid level
            // 5 gives a cap of 4, so only stones at level 3 or lower can be enhanced.
            if (null == bossRaidInfo)
            {
                _bossLevel = 0;
            }
            else
            {
                if (bossRaidInfo.level == maxLv)
                {
                    _bossLevel = maxLv;
                }
                else
                {
                    _bossLevel = (int)(bossRaidInfo.level - 1);
                }
            }

            bossLevel.text = CorgiString.Format("Boss Lv. {0}", _bossLevel);

            // If the list lengths differ, the method stops here, after the level and boss labels
            // are set but before the cached stone, skill rows and button are updated.
            if (item.RequireLevelList.Count != item.RequireSkillList.Count)
            {
                return;
            }

            _cachedSoulStone = item;
            levelList = item.RequireLevelList;
            skillList = item.RequireSkillList;

            // main skill
            preMainSkill.text = item.GetTooltipDesc(0, item.CurLevel);
            nextMainSkill.text = string.Empty;
            if (item.CurLevel != maxLv)
            {
                nextMainSkill.text = item.GetTooltipDesc(0, item.CurLevel + 1);
            }

            // Cost and material count depend only on the current level; without a spec entry, the
            // button, rows and material label keep their previous values.
            SpecSoulStoneStackCountInfo stackCountInfo = CorgiLogicHelper.GetSoulStoneStackInfo(item.CurLevel);
            if (null == stackCountInfo)
            {
                return;
            }

            needStackValue = stackCountInfo.stackCount;
            needCost = stackCountInfo.cost;

            if (enhanceButton != null)
            {
                enhanceButton.FormerText = GameDataString.GetString("Enhance");
                enhanceButton.ResourceButtonLabel.ResourceType = ResourceType.Gold;
                enhanceButton.LatterText = needCost.ToString();
            }

            // SetSkillList needs the lists assigned above, and SetSoulPieceInfo needs needCost,
            // needStackValue and _bossLevel already set.
            SetSkillList(item.CurLevel);
            SetSoulPieceInfo();
        }

        /// <summary>
        /// Rebuilds the grid with one row per sub-skill, starting at index 1 because index 0 is the
        /// main skill. Skills with no spec entry get no row. Each row receives the skill text, the
        /// current level and its unlock level.
        /// </summary>
        private void SetSkillList(int curLevel)
        {
            ResetRoot();

            SoulStoneStatSlot skillSlot = null;

            // first skill is for main skill
            for (int i = 1; i < skillList.Count; i++)
            {
                long skillCode = skillList[i];

                SpecSkillInfo skillInfo = CorgiLogicHelper.GetSpecSkillInfo(skillCode);
                if (null == skillInfo)
                {
                    continue;
                }

                skillSlot = NGUITools.AddChild(grid.gameObject, skillPrefab).GetComponent<SoulStoneStatSlot>();
                skillSlot.gameObject.SetActive(true);

                skillSlot.SetSkillSlot(skillInfo.desc, curLevel, (int)levelList[i]);
            }

            grid.Reposition();
        }

        private void ResetRoot()
        {
            Transform child = null;

            // Walks from the last child to the first, destroying every child of the grid.
            for (int i = grid.transform.childCount - 1; i >= 0; --i)
            {
                child = grid.transform.GetChild(i);
                if (child == null)
                {
                    continue;
                }

                if (child.gameObject == null)
                {
                    continue;
                }

                NGUITools.Destroy(child.gameObject);
                child = null;
            }
        }

        /// <summary>
        /// The checks run in the order gold, soul pieces, boss raid level, max level. Each failing
        /// check disables the button and overwrites the guide text, so the last failure's message
        /// is shown. For example, a max-level stone with too little gold shows the max-level
        /// message.
        /// </summary>
        private void SetSoulPieceInfo()
        {
            stateDescLabel.text = GameDataString.GetString("soulStoneEnhanceGuide");

            // own stack
            int ownStack = Singleton<Player>.Instance.Inventory.GetInventoryItemCount(InventoryItemType.SoulPiece);
            // The button starts enabled, and only the checks below can disable it.
            enhanceButton.ExternalCondition = true;

            if (Singleton<Player>.Instance.Gold < needCost)
            {
                enhanceButton.ExternalCondition = false;
                stateDescLabel.text = GameDataString.GetString("soulStoneConditionGold");
            }

            // The owned count turns green when enough pieces are held and light red otherwise; for
            // example, 3 owned of 5 needed shows a red 3 and a white / 5.
            if (ownStack >= needStackValue)
            {
                materialStackLabel.text = CorgiString.Format("{0}{1} {2}/ {3}",
                                                                 CorgiColor.BBC_COLOR_GREEN, ownStack,
                                                                 CorgiColor.BBC_COLOR_WHITE, needStackValue);
            }
            else
            {
                materialStackLabel.text = CorgiString.Format("{0}{1} {2}/ {3}",
                                                                 CorgiColor.BBC_COLOR_LIGHT_RED, ownStack,
                                                                 CorgiColor.BBC_COLOR_WHITE, needStackValue);

                enhanceButton.ExternalCondition = false;
                stateDescLabel.text = GameDataString.GetString("soulStoneConditionSoulPiece");
            }

            if (_cachedSoulStone.CurLevel >= _bossLevel)
            {
                enhanceButton.ExternalCondition = false;
                stateDescLabel.text = GameDataString.GetString("soulStoneConditionBossRaidLv");
            }

            int maxLv = Singleton<CorgiStaticData>.Instance.GetConfig("soulStoneMaxLv");

            if (_cachedSoulStone.CurLevel >= maxLv)
            {
                enhanceButton.ExternalCondition = false;
                stateDescLabel.text = GameDataString.GetString("soulStoneConditionMaxLv");
            }
        }

        public void OnClickEnhanceButton()
        {
            if (_cachedSoulStone == null)
            {
                return;
            }

            // The request carries the stone's Id, and the callback receives the finished request.
            Singleton<CorgiClient>.Instance.Request(new SoulStone_Enhance(_cachedSoulStone.Id, SoulStoneEnhanceCallBack));
        }

        void SoulStoneEnhanceCallBack(CorgiRequest req)
        {

            StartCoroutine(ShowEffectSoulStoneEnhance(req));
        }

        /// <summary>
        /// Covers the screen and plays the grade-up sound and effect. It waits for the effect to
        /// load and then 4.2 seconds more, returns the effect to the pool, and only then reads the
        /// result.
        /// </summary>
        IEnumerator ShowEffectSoulStoneEnhance(CorgiRequest req)
        {
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);

            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup");

            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_LEARN_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            GameObject effectGO = null;
            // Without a resource stack there is no wait, and the result is shown at once.
            if (resStack != null)
            {
                while (!resStack.IsDone)
                {
                    yield return null;
                }

                effectGO = resStack.Alloc();
                yield return new WaitForSeconds(4.2F);
            }
            if (effectGO != null)
            {
                effectGO.SetActive(false);
            }
            if (resStack != null)
            {
                resStack.Release(effectGO);
            }

            // The result is used only if the request is a SoulStone_Enhance carrying a stone;
            // otherwise the coroutine just lifts the cover.
            SoulStone_Enhance soulStoneEnhanceReq = req as SoulStone_Enhance;

            SoulStoneItem resultItem = null;
            if (soulStoneEnhanceReq != null)
            {
                resultItem = soulStoneEnhanceReq.SoulStone;

                if (resultItem != null)
                {
                    ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();

                    tooltip.Active = true;
                    tooltip.Clear();
                    tooltip.SetTooltip(resultItem);
                    tooltip.Open();

                    // Refreshing with the returned stone updates _cachedSoulStone and all labels
                    // to the new level.
                    SetSoulEnhance(resultItem);
                }
            }

            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);
        }
    }
}
