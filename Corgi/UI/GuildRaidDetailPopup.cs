/*
 * Fills a popup with one guild raid sector's details: monster HP as text and bar, a portrait, the
 * sector-numbered dungeon name and a localized status, followed by one history row per raid
 * member. SetDetailInfo shows the popup and drives the private helpers. The member grid is emptied
 * and rebuilt on every call, and closing only hides the popup.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class GuildRaidDetailPopup : MonoBehaviour
    {
        public UISprite Portrait;
        public UILabel Name;
        public UISprite HpSprite;
        public UILabel HpLabel;
        public UILabel Status;

        public GameObject memberHistoryPrefab;
        public GameObject gridRoot;

        public void SetDetailInfo(GuildRaidInfo raidInfo, SpecGuildRaidDungeon dungeonInfo, int index)
        {
            this.gameObject.SetActive(true);

            SetHp(raidInfo);

            Singleton<UIAtlasManager>.Instance.SetUISprite(Portrait, CorgiConst.UNIT_PORTRAIT, dungeonInfo.raidIcon);
            var sector = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "sector");
            var sectorIndex = CorgiString.Format(sector, index.ToString());
            // The dungeon name key joins a fixed prefix with the dungeon code; for example, code 3
            // gives "guildRaidDungeon_name_3".
            var raidName = CorgiString.Format("{0}_name_{1}", "guildRaidDungeon", dungeonInfo.code);
            var dungeonName = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, raidName);

            Name.text = CorgiString.Format("{0} - {1}", sectorIndex, dungeonName);

            // The killed-monster and complete-end states share the complete text. A state other
            // than the four checked leaves Status as it was.
            if (raidInfo.state == GuildRaidInfo.eState.eKillMonster || raidInfo.state == GuildRaidInfo.eState.eCompleteEnd)
                Status.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "RaidDetailComplete");
            else if (raidInfo.state == GuildRaidInfo.eState.eProgress)
                Status.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "RaidDetailProgressing");
            else if (raidInfo.state == GuildRaidInfo.eState.eFail)
                Status.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "RaidDetailFailed");

            SetMemberList(raidInfo);
        }

        void SetHp(GuildRaidInfo raidInfo)
        {
            if (raidInfo == null)
            {
                HpLabel.text = string.Empty;
                return;
            }

            float currHp = raidInfo.GetCurRaidMonsterHp();
            float maxHp = raidInfo.GetMaxRaidMonsterHP();

            // A zero max HP returns before the division, leaving the label and bar as they were.
            if (maxHp == 0)
                return;

            if (HpLabel != null)
            {
                // For example, 2500 of 10000 HP gives a fill of 0.25, which is printed through the
                // p1 percent format with one decimal and sets the bar to a quarter.
                float hpFillRate = currHp / maxHp;
                HpLabel.text = CorgiString.Format("{0:d}/{1:d} ({2:p1})", (long)currHp, (long)maxHp, hpFillRate);
                HpSprite.fillAmount = hpFillRate;
            }
        }

        void SetMemberList(GuildRaidInfo raidInfo)
        {
            ResetRoot();

            // The grid is cleared first, so an empty member list leaves it empty.
            if (raidInfo.memberList.Count == 0)
                return;

            int order = 1;
            GuildRaidMemberHistory obj = null;

            foreach (RaidMember raidMember in raidInfo.memberList)
            {
                obj = NGUITools.AddChild(gridRoot, memberHistoryPrefab).GetComponent<GuildRaidMemberHistory>();
                obj.gameObject.SetActive(true);

                GuildRaidMemberHistory tileSource = obj.GetComponent<GuildRaidMemberHistory>();
                // Rows are numbered from 1 in list order. Each row receives the first listed
                // member's damage and the monster's max HP along with its own entry.
                tileSource.SetRaidMemeberInfo(order++, raidInfo.memberList[0].damage, raidInfo.GetMaxRaidMonsterHP(), 3, raidMember);
            }

            // repositionNow asks the UIGrid to lay out the new rows on its next update.
            gridRoot.GetComponent<UIGrid>().repositionNow = true;
        }

        void ResetRoot()
        {
            Transform temp = null;

            // Always removes child 0. NGUITools.Destroy detaches it during play, so childCount
            // shrinks and the loop ends.
            for (int i = 0; i < gridRoot.transform.childCount;)
            {
                temp = gridRoot.transform.GetChild(0);

                if (temp == null)
                    continue;

                if (temp.gameObject == null)
                    continue;

                NGUITools.Destroy(temp.gameObject);

                temp = null;
            }
        }

        #region Event

        public void OnClickClose()
        {
            // Only hides the popup; the rows stay until the next SetMemberList clears them.
            this.gameObject.SetActive(false);
        }

        #endregion
    }
}
