/*
 * Fills one guild row in the recommended or search result lists from a GuildInfo, and opens that
 * guild's detail dialog on request. Each label is written only when it is assigned, using captions
 * from the guild string table. The stored guild id links the request sent by OnClickDetailButton
 * to its callback.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildSearchPrefab : MonoBehaviour
    {
        public UISprite GuildMarkSprite;
        public UILabel GuildLvName;
        public UILabel GuildMaster;
        public UILabel GuildPolicy;
        public UILabel GuildMemberNumber;
        public UILabel RankPoint;
        public UISprite TopRankSprite;
        string _guildId;

        public void SetGuildInfo(GuildInfo info)
        {
            _guildId = info.guildId;
            if (GuildMarkSprite != null)
                OnSetIcon(info.iconCode, GuildMarkSprite);

            if (GuildLvName != null)
                GuildLvName.text = CorgiString.Format("{0}{1} {2}", "Lv", info.level, info.name);

            var guildPolicyLabel = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "GuildPolicy");
            var CaptainLabel = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Captain");
            var MemberLabel = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "Member");
            var maxCount = info.memberMaxCount;
            var nowCount = info.memberCount;

            if (GuildMaster != null)
                GuildMaster.text = CorgiString.Format("{0} - {1}", CaptainLabel, info.captain);

            if (GuildPolicy != null)
            {
                // The policy label is set only when a spec exists for the guild's language code;
                // otherwise it keeps its previous text.
                var lang = GuildManager.Instance.GetSpecGuildLanguage(info.lang);
                if(lang != null)
                    GuildPolicy.text = CorgiString.Format("{0} - {1}", guildPolicyLabel, lang.name);
            }

            if (GuildMemberNumber != null)
                GuildMemberNumber.text = CorgiString.Format("{0} - {1}/{2}", MemberLabel,  nowCount, maxCount);

            if (RankPoint != null)
                RankPoint.text = CorgiString.Format("RP {0}", info.rankingPoint.ToString());

            if (TopRankSprite != null)
                TopRankSprite.spriteName = "icon_guild_rank" + info.guildRank;
        }

        void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            var guildMarkName = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
            UIAtlasManager.Instance.SetUISprite(
                sprite, CorgiConst.UI_GUILD_MARK, guildMarkName, false);
        }

        public void OnClickDetailButton()
        {
            GuildManager.Instance.RequestGuildInfoOther(_guildId, OnCallbackGuildInfoOther);
        }

        private void OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement)
        {
            // Ignores a reply whose guild id differs from the one this row shows.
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
    }
}
