/*
 * Fills one ranking row, or the player's own row, from a GuildRankingInfo, and opens the detail
 * dialog for the shown guild on request. SetGuildRankInfo writes each optional label or sprite
 * only when it is assigned, and it stores the guild id. OnClickDetailButton sends that id to
 * GuildManager, and the callback opens the shared guild info dialog in its other-guild-by-search
 * mode. SetMyGuild swaps between the filled row and a no-guild message.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class GuildRankPrefab : MonoBehaviour
    {
        public GameObject NoGuildTextObj;
        public GameObject YesGuildObj;
        public UISprite GuildMark;
        public UILabel GuildLevel;
        public UILabel GuildName;
        public UILabel GuildRank;
        public UISprite TopGuildRankSprite;
        string _guildId;

        void OnDestroy()
        {
            // Unregisters this row from GuildManager when it is destroyed, as happens whenever the
            // dialog clears its rank list.
            GuildManager.Instance.RemoveListener(this);
        }

        public void SetGuildRankInfo(GuildRankingInfo rankInfo)
        {
            if (GuildMark != null)
                OnSetIcon(rankInfo.iconCode, GuildMark);

            if (GuildLevel != null)
                GuildLevel.text = CorgiString.Format("Lv{0}", rankInfo.level);

            if (GuildName != null)
                GuildName.text = rankInfo.name.ToString();

            var rankText = rankInfo.rank.ToString();
            // A negative rank is shown as a dash instead of the number.
            if (rankInfo.rank < 0)
            {
                rankText = "-";
            }

            var myRankInfo = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "rankInfo");
            if (GuildRank != null)
                GuildRank.text = CorgiString.Format(myRankInfo, rankText, CorgiColor.BBC_COLOR_YELLOW + rankInfo.rankingPoint);

            if (TopGuildRankSprite != null)
                TopGuildRankSprite.spriteName = "icon_guild_rank" + rankInfo.rank;

            //길드 자세히 보기
            _guildId = rankInfo.guildId;
        }
        public void SetMyGuild(GuildRankingInfo myInfo)
        {
            if (GuildManager.Instance.HasGuild)
            {
                NoGuildTextObj.SetActive(false);
                YesGuildObj.SetActive(true);
                SetGuildRankInfo(myInfo);
            }
            else
            {
                NoGuildTextObj.SetActive(true);
                YesGuildObj.SetActive(false);
            }
        }

        public void OnClickDetailButton()
        {
            GuildManager.Instance.RequestGuildInfoOther(_guildId, OnCallbackGuildInfoOther);
        }

        private void OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement)
        {
            // Drops a reply whose guild id differs from the one this row shows.
            if (info.guildId != _guildId)
                return;

            var dialog = GamePhaseManager.Instance.GetGuildInfoDialog();
            if (dialog == null)
                return;

            dialog.Active = true;
            dialog.Open();
            dialog.ButtonType = InfoButtonType.OTHERBYSEARCH;
            dialog.SetOtherInfo(info, members, achievement);
        }

        void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            var guildMarkName = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
            UIAtlasManager.Instance.SetUISprite(
                sprite, CorgiConst.UI_GUILD_MARK, guildMarkName, false);
        }
    }
}
