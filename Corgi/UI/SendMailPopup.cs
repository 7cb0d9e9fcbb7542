/*
 * Runs the send-mail popup, which sends either a plain mail or a guild invite to a user typed by
 * name. The send button checks that both inputs are filled, then asks the server to look up the
 * typed name. The search callback stores the returned id and, after a short delay, starts either
 * the mail request or the guild invite request, depending on the mode flag. The success callbacks
 * clear the inputs, close the popup and show a confirmation. Closing by hand while message text is
 * present asks for confirmation first.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class SendMailPopup : DialogBase
    {
        public UIInput userNameInput;
        public UIInput messageInput;
        public UILabel userNameLabel;
        public UILabel messageLabel;

        /// <summary>
        /// Id returned by the friend search and used by whichever delayed request runs next. A mail
        /// reply clears it; the guild invite path leaves it set.
        /// </summary>
        private string _serachedUserId;
        /// <summary>
        /// Chooses between the mail path and the guild invite path in OnSearchFriendCallback. Open
        /// resets it to false every time.
        /// </summary>
        private bool IsGuildInviteMail;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SendMailDialog;
            base.Awake();
        }

        public override void Open()
        {
            base.Open();
            // Open resets both the flag and the title, so SetGuildInviteMail must be called after
            // Open. Called before Open, the popup falls back to a plain mail.
            IsGuildInviteMail = false;
            Title = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "labelString_scene0_main_200");
        }

        public override void Close()
        {
            // Unsent message text turns closing into a Yes/No question, and an empty message
            // closes at once. If GetDialogUI returns null, the popup simply stays open.
            if (messageInput.value.Length > 0)
            {
                Dialog dlg = GamePhaseManager.Instance.GetDialogUI();
                if (dlg != null)
                    dlg.ShowDialog(GameDataString.GetString("DialogTextMailContentsExit"), DialogType.YesNo, OnDialogCallback_Close, true);
                return;
            }

            base.Close();
        }

        void OnDialogCallback_Close(DialogAnswerType answer)
        {
            // Calls base.Close directly, so the unsent-text check in Close is not run a second
            // time. Any other answer keeps the popup and its text.
            if (answer == DialogAnswerType.Yes)
                base.Close();
        }

        public void SetGuildInviteMail()
        {
            IsGuildInviteMail = true;
            Title = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "InviteGuild");
        }

        public void SetUserID(string userId)
        {
            // This value is what OnSendMailButton searches for; SlotItemFriend passes a friend's
            // display name here, not an id.
            userNameInput.value = userId;
        }

        public void OnSendMailButton()
        {
            // Each empty field gets its own OK-only message, and nothing is sent until both inputs
            // hold text.
            if (userNameInput.value.Length <= 0)
            {
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextMailEmptyUserName"), DialogType.OKOnly, null);
                return;
            }

            if (messageInput.value.Length <= 0)
            {
                GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextMailEmptyMessage"), DialogType.OKOnly, null);
                return;
            }

            // The typed name is first resolved to a user id on the server. The actual send starts
            // later, from OnSearchFriendCallback.
            CorgiClient.Instance.Request(new FriendSearch(userNameInput.value, OnSearchFriendCallback));
        }

        void OnSearchFriendCallback(CorgiRequest req)
        {
            FriendSearch request = req as FriendSearch;

            if (request != null && request._resultFriend != null)
            {
                string id = request._resultFriend.Id;
                // A found friend with an empty id ends the flow silently, without the not-found
                // dialog.
                if (string.IsNullOrEmpty(id))
                    return;

                _serachedUserId = id;

                // Invoke looks the method up by its string name after 0.1 s, so renaming
                // RequestSendGuildInvite or RequestSendMail would break these calls without a
                // compile error.
                if (IsGuildInviteMail)
                    Invoke("RequestSendGuildInvite", 0.1f);
                else
                    Invoke("RequestSendMail", 0.1f);
                return;
            }

            // Reached when the request is not a FriendSearch or when no friend came back.
            GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotFoundUser"), DialogType.OKOnly, null);
        }

        private void RequestSendMail()
        {
            if (messageInput != null)
            {
                // The message is Base64-encoded before it goes into MailSend.
                string text = Crypt.EncodeBase64(messageInput.value);
                CorgiClient.Instance.Request(new MailSend(_serachedUserId, text, OnSendMailCallback));
            }
        }

        private void RequestSendGuildInvite()
        {
            if (messageInput != null)
            {
                // Only the searched id and the literal "1" are passed; the typed message text is
                // not sent on this path.
                GuildManager.Instance.RequestGuildInvite(_serachedUserId, "1", OnCallbackGuildInvite);
            }
        }

        private void OnCallbackGuildInvite(CodeType resultCode)
        {
            // The popup may have been closed while the request was pending, and then nothing is
            // cleared or shown. resultCode is not checked, so the confirmation appears for any
            // result.
            if (false == this.IsOpen)
                return;

            userNameInput.value = string.Empty;
            messageInput.value = string.Empty;

            // Inputs are already empty here, and base.Close skips the unsent-text prompt in any
            // case.
            base.Close();

            GamePhaseManager.Instance.GetDialogUI().ShowDialog(
                GameDataString.GetString("SendGuildInviteText"),
                DialogType.OKOnly,
                null);
        }

        void OnSendMailCallback(CorgiRequest req)
        {
            // The id is cleared before the IsOk check, so a failed send also forgets it and a
            // retry runs the name search again. On failure the inputs stay filled and the popup
            // stays open.
            _serachedUserId = null;

            if (false == req.IsOk)
                return;

            userNameInput.value = string.Empty;
            messageInput.value = string.Empty;

            base.Close();

            GamePhaseManager.Instance.GetDialogUI().ShowDialog(
                GameDataString.GetString("DialogTextSendMailOk"),
                DialogType.OKOnly,
                null);
        }
    }
}
