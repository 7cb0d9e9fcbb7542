/*
 * Shows one pending guild invite and handles its accept, reject and view-guild actions.
 * SetGuildInfo stores the guild id and fills the mark, name and captain labels; every later
 * request uses that stored id. Accepting or rejecting always reloads the popup's invite list. A
 * successful accept also shows a confirmation, then fetches the player's guild info, connects
 * guild chat and refreshes the guild panel. Viewing the guild asks for confirmation, opens that
 * guild's home and closes the social popup.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class SlotItemGuild : MonoBehaviour
    {
        public UISprite GuildMarkSprite;
        public UILabel GuildNameLabel;
        public UILabel GuildMasterLabel;
        public SocialPopupManager socialPopupManager;
        private string _cachedGuildId;

        void OnDestroy()
        {
            // Removes this slot from GuildManager's listeners when the object is destroyed.
            GuildManager.Instance.RemoveListener(this);
        }
        /// <summary>
        /// Must run before any button handler, because accept, reject and view all send
        /// _cachedGuildId.
        /// </summary>
        public void SetGuildInfo(GuildInviteInfo info)
        {
            _cachedGuildId = info.guildId;
            if (GuildMarkSprite != null)
                OnSetIcon(info.iconCode, GuildMarkSprite);
            if (GuildNameLabel != null)
                GuildNameLabel.text = info.guildName;
            if (GuildMasterLabel != null)
                GuildMasterLabel.text = info.captainNickname;
        }

        private void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            // Turns the icon code into a sprite name, then loads it from the guild mark atlas at
            // scale 1.
            string name = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
            UIAtlasManager.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, name, false, 1.0f);
        }

        public void OnClickAcceptButton()
        {
            GuildManager.Instance.RequestGuildInviteAccept(_cachedGuildId, OnCallbackGuildInviteAccept);
        }

        void OnCallbackGuildInviteAccept(CodeType resultCode)
        {
            // The list is reloaded before the result is checked, so a failed accept still
            // refreshes it.
            socialPopupManager.LoadGuildAcceptList();

            if (resultCode == CodeType.Ok)
            {
                string format = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "InviteAcceptComfirm");
                // The guild name is read from GuildManager.Instance.MyGuildInfo, not from the
                // invite this slot shows.
                string msg = CorgiString.Format(format, GuildManager.Instance.MyGuildInfo.name);
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(msg, DialogType.OKOnly, null);

                RequestGuildInfo();
            }
        }

        public void RequestGuildInfo()
        {
            GuildManager.Instance.RequestGuildInfo(OnCallbackGuildInfo);
        }

        private void OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement, BlessingInfo blessing)
        {
            // Chat connects and the main panel updates only when the fetch succeeded; without a
            // GuildMainPanel instance only the chat connects.
            if (resultCode == CodeType.Ok)
            {
                GuildManager.Instance.ConnectChaitng();
                if (GuildMainPanel.instance != null)
                {
                    GuildMainPanel.instance.SetMyGuild();
                }
            }
        }

        public void OnClickRejectButton()
        {
            GuildManager.Instance.RequestGuildInviteDeny(_cachedGuildId, OnCallbackGuildInviteDeny);
        }

        private void OnCallbackGuildInviteDeny(CodeType resultCode)
        {
            // Whatever the result, the invite list is reloaded so this row can disappear.
            socialPopupManager.LoadGuildAcceptList();
        }

        void OnPressingGuildInfo()
        {
            Dialog dlgDefault = GamePhaseManager.Instance.GetDialogUI();
            string strDialogMsg = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "goToGuildHomeQuestion");

            if (dlgDefault != null)
                dlgDefault.ShowDialog(
                    strDialogMsg,
                    DialogType.OKCancel,
                    RequestGuildInfoOther);
        }

        void RequestGuildInfoOther(DialogAnswerType type)
        {
            // Only OK sends the request; Cancel does nothing.
            if (type == DialogAnswerType.OK)
                GuildManager.Instance.RequestGuildInfoOther(_cachedGuildId, OnCallbackGuildInfoOther);
        }

        void OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement)
        {
            // On success, moves to the guild's home and closes the social popup; otherwise the
            // popup stays open and nothing is shown.
            if (resultCode == CodeType.Ok)
            {
                GamePhaseManager.Instance.GetGNB().GoToGuildHome(info, members, achievement);
                socialPopupManager.Close();
            }
        }
    }
}
