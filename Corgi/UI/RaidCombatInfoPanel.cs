using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// Raid and guild raid HUD in combat: the boss's remaining hp and the party count, and the
    /// popup that ends the raid (cleared, defeated, failed or given up) with the button back to
    /// the main scene.
    /// </summary>
    public class RaidCombatInfoPanel : MonoBehaviour
    {
        public UILabel labelBossHp;
        public UISprite spriteBossHpBar;
        public UILabel labelMemberCount;

        public GameObject popupRaidDone;
        public UILabel labelPopupTitle;
        public UILabel labelPopupDesc;

        void Awake()
        {
            if (popupRaidDone != null)
                popupRaidDone.SetActive(false);
        }

        public void Open()
        {
            gameObject.SetActive(true);

            if (popupRaidDone != null)
                popupRaidDone.SetActive(false);
        }

        public void UpdateRaidInfo(RaidInfo raidInfo)
        {
            if (raidInfo == null)
                return;

            SetBossHp(raidInfo.GetCurStage(), raidInfo.GetTotalRaidMonsterHP());
            SetMemberCount(raidInfo.MemberCount, raidInfo.MaxMemberCount);
        }

        public void UpdateRaidInfo(GuildRaidInfo guildRaidInfo)
        {
            if (guildRaidInfo == null)
                return;

            SetBossHp(guildRaidInfo.GetCurStage(), guildRaidInfo.GetMaxRaidMonsterHP());
            SetMemberCount(guildRaidInfo.memberCount, guildRaidInfo.maxMemberCount);
        }

        /// <summary>
        /// isDead: the party fell (or gave up); otherwise the boss fell.
        /// </summary>
        public void ShowPopupRaidDone(bool isDead)
        {
            ShowPopup(isDead ? "RaidDoneDead" : "RaidDoneClear");
        }

        public void ShowPopupGuildRaidDone()
        {
            ShowPopup("GuildRaidDone");
        }

        public void ShowPopupGuildRaidFail()
        {
            ShowPopup("GuildRaidFail");
        }

        public void ShowPopupGuildRaidGiveup()
        {
            ShowPopup("GuildRaidGiveup");
        }

        /// <summary>
        /// The popup's OK button.
        /// </summary>
        public void OnClickRaidDoneButton()
        {
            if (popupRaidDone != null)
                popupRaidDone.SetActive(false);

            CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager<CombatSceneManager>();
            if (combatScene != null)
                combatScene.BackToMainScene();
        }

        void ShowPopup(string descKey)
        {
            if (labelPopupTitle != null)
                labelPopupTitle.text = GameDataString.GetString("DialogNotice");

            if (labelPopupDesc != null)
                labelPopupDesc.text = GameDataString.GetString(descKey);

            if (popupRaidDone != null)
                popupRaidDone.SetActive(true);
        }

        /// <summary>
        /// The hp the raid's monsters have now (the stage fought, as the server's last answer set
        /// it) out of their full hp.
        /// </summary>
        void SetBossHp(IDungeonStage stage, int maxHp)
        {
            int curHp = 0;
            for (int i = 0; stage != null && i < stage.MonsterCount; i++)
                curHp += Mathf.Max(0, stage.GetMonster(i).CurHP);

            if (labelBossHp != null)
                labelBossHp.text = CorgiString.Format("{0}/{1}", curHp, maxHp);

            if (spriteBossHpBar != null)
                spriteBossHpBar.fillAmount = maxHp > 0 ? Mathf.Clamp01((float)curHp / maxHp) : 0f;
        }

        void SetMemberCount(int count, int maxCount)
        {
            if (labelMemberCount != null)
                labelMemberCount.text = CorgiString.Format("{0}/{1}", count, maxCount);
        }
    }
}
