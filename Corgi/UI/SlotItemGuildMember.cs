/*
 * Shows one guild member or join applicant in a slot, extending the friend slot with guild
 * actions. SetGuildMember fills the inherited friend fields and chooses between the accept/deny
 * button group and a single manage button. SetManageButton stores the manage button's action in
 * _tempType. Clicking the button shows a localized OK/Cancel dialog, and on OK the matching
 * GuildManager request is sent. Most server callbacks act only when the reported user id equals
 * this slot's friendId, then refresh the open guild setting or info dialog.
 */
using System.Text;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class SlotItemGuildMember : SlotItemFriend
    {
        // Auth is an instance variable of 'guildMember'.
        [HideInInspector]
        public GuildMember.eAuth Auth;

        // Reference Member
        public UILabel ManageButtonLabel;
        public GameObject ButtonGroup;
        public GameObject ManageButton;

        /// <summary>
        /// Action the manage button runs when clicked. Only SetManageButton writes it;
        /// OnClickManageButtonOfType reads it, and SetGuildMember passes it back into
        /// SetManageButton.
        /// </summary>
        private ManageType _tempType;

        public void OnClickDenyButton()
        {
            // Rejects the applicant shown in this slot; the result arrives in
            // OnCallbackGuildRequestDeny.
            Singleton<GuildManager>.Instance.RequestGuildRequestDeny(friendId, OnCallbackGuildRequestDeny);
        }

        private void OnCallbackGuildRequestDeny(CodeType resultCode, string userId)
        {
            // Unlike the other callbacks, this one tests resultCode instead of the returned user
            // id, and on success removes this slot's applicant from the setting dialog.
            if (resultCode == CodeType.Ok)
            {
                GuildSettingDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
                if (dialog != null)
                {
                    dialog.DeleteMember(friendId);
                }
            }
        }

        public void OnClickAcceptButton()
        {
            Singleton<GuildManager>.Instance.RequestGuildRequestAccept(friendId, OnCallbackGuildRequestAccept);
        }

        public void OnClickManageButtonOfType()
        {
            string strBeforeText = string.Empty;
            string strAfterText = string.Empty;

            // Every branch formats its confirmation text with the member's displayed name and
            // gives the dialog a different answer handler. A _tempType outside these four cases
            // shows no dialog.
            switch (_tempType)
            {
                case ManageType.Manage:
                    strBeforeText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildConfirmationMessage2");
                    strAfterText = CorgiString.Format(strBeforeText, FriendNameLabel.text);
                    Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strAfterText, DialogType.OKCancel, OnConfirmExileHandler);
                    break;
                case ManageType.Appoint:
                    strBeforeText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildConfirmationMessage3");
                    strAfterText = CorgiString.Format(strBeforeText, FriendNameLabel.text);
                    Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strAfterText, DialogType.OKCancel, OnConfirmAppointHandler);
                    break;
                case ManageType.Demotion:
                    strBeforeText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildConfirmationMessage4");
                    strAfterText = CorgiString.Format(strBeforeText, FriendNameLabel.text);
                    Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strAfterText, DialogType.OKCancel, OnConfirmDemotionHandler);
                    break;
                case ManageType.Authorize:
                    strBeforeText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildConfirmationMessage8");
                    strAfterText = CorgiString.Format(strBeforeText, FriendNameLabel.text);
                    Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strAfterText, DialogType.OKCancel, OnConfirmDelegate);
                    break;
            }
        }

        // Callback and Event
        private void OnCallbackGuildExile(CodeType resultCode, string userId)
        {
            // The dialog refresh depends only on the user id matching, not on resultCode.
            if (userId != friendId)
            {
                return;
            }

            // Refresh GuildSettingDialog
            GuildSettingDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
            if (dialog != null)
            {
                dialog.AuthChangeCallBack();
            }
        }

        private void OnConfirmExileHandler(DialogAnswerType dialogAnswer)
        {
            // The exile request goes out only on OK; any other answer sends nothing.
            if (dialogAnswer == DialogAnswerType.OK)
            {
                Singleton<GuildManager>.Instance.RequestGuildExile(friendId, OnCallbackGuildExile);
            }
        }

        /// <summary>
        /// Callback for both the appoint and the demotion request; both end in the same
        /// AuthChangeCallBack refresh of the setting dialog.
        /// </summary>
        private void OnCallbackGuildAppoint(CodeType resultCode, string userId)
        {
            if (userId != friendId)
            {
                return;
            }

            // Refresh GuildSettingDialog
            GuildSettingDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
            if (dialog != null)
            {
                dialog.AuthChangeCallBack();
            }
        }

        private void OnConfirmAppointHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.OK)
            {
                Singleton<GuildManager>.Instance.RequestGuildAppointOfficer(friendId, OnCallbackGuildAppoint);
            }
        }

        private void OnConfirmDemotionHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.OK)
            {
                // Demotion is sent as an appointment to plain member rank, and it reuses the
                // appoint callback.
                Singleton<GuildManager>.Instance.RequestGuildAppointMember(friendId, OnCallbackGuildAppoint);
            }
        }

        private void OnCallbackGuildDelegate(CodeType resultCode, string userId)
        {
            if (userId != friendId)
            {
                return;
            }

            // After leadership passes to this member, the setting dialog is refilled from
            // GuildManager's current guild info and then closed.
            GuildSettingDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
            if (dialog != null)
            {
                dialog.SetInfo(Singleton<GuildManager>.Instance.MyGuildInfo);
                dialog.Close();
            }
        }

        private void OnConfirmDelegate(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.OK)
            {
                Singleton<GuildManager>.Instance.RequestGuildDelegate(friendId, OnCallbackGuildDelegate);
            }
        }

        /// <summary>
        /// The accept/deny group and the manage button are mutually exclusive: exactly one of them
        /// is shown.
        /// </summary>
        public void SetButtons(bool isManage)
        {
            ButtonGroup.SetActive(!isManage);
            ManageButton.SetActive(isManage);
        }

        private void OnCallbackGuildRequestAccept(CodeType resultCode, string userId)
        {
            // The accepted applicant is removed from the setting dialog's list first. If no info
            // dialog is open, the method returns after that list update, without touching the
            // request count.
            if (friendId != userId)
            {
                return;
            }

            // refresh SlotInfo
            GuildSettingDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
            if (dialog != null)
            {
                dialog.DeleteMember(friendId);
            }

            // Update RequestCount
            GuildInfoDialog infoDialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (infoDialog == null)
            {
                return;
            }

            infoDialog.SetInfo();
        }

        /// <summary>
        /// Appoint and Demotion are handled as one request. The member's current Auth picks the
        /// label and action, so an Officer always gets Demotion and anyone else gets Appoint.
        /// </summary>
        public void SetManageButton(ManageType manageType)
        {
            string strText = string.Empty;

            switch (manageType)
            {
                // Exile leaves the button's enabled state as it was.
                case ManageType.Manage:
                    // 1. Exile Button
                    strText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Exile");
                    ManageButtonLabel.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_RED, strText);
                    _tempType = ManageType.Manage;
                    break;
                case ManageType.Appoint:
                case ManageType.Demotion:
                    if (Auth == GuildMember.eAuth.Officer)
                    {
                        // 2.Demotion Button
                        strText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Demotion");
                        ManageButtonLabel.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_RED, strText);
                        _tempType = ManageType.Demotion;
                        ManageButton.GetComponent<UIButton>().isEnabled = true;
                    }
                    else
                    {                       
                        strText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Appoint");
                        ManageButtonLabel.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_WHITE, strText);
                        _tempType = ManageType.Appoint;

                        int curLevel = Singleton<GuildManager>.Instance.MyGuildInfo.level;
                        int[] officerIndex = Singleton<GuildManager>.Instance.GetGuildOfficerIndex();

                        // Appoint stays clickable only while the guild has room for another
                        // officer. For example, a maximum of 3 at the current guild level with 3
                        // officer indices gives 3 <= 3, so the button is disabled; with 2 officer
                        // indices it is enabled.
                        if (Singleton<GuildManager>.Instance.GetMaxGuildOfficerCount(curLevel) <= officerIndex.Length)
                        {
                            ManageButton.GetComponent<UIButton>().isEnabled = false;
                        }
                        else
                        {
                            ManageButton.GetComponent<UIButton>().isEnabled = true;
                        }
                    }

                    break;
                case ManageType.Authorize:
                    // Like Exile, Authorize leaves the button's enabled state unchanged.
                    strText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "Authorize");
                    ManageButtonLabel.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_WHITE, strText);
                    _tempType = ManageType.Authorize;
                    break;
            }
        }

        /// <summary>
        /// Returns the localized rank name, looked up by the Auth enum name, behind a color tag.
        /// Captain is orange, Officer light purple and Member white; any other Auth gets no color
        /// prefix.
        /// </summary>
        private string SetColor()
        {
            string strText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, Auth.ToString());
            string strRet = string.Empty;

            switch (Auth)
            {
                case GuildMember.eAuth.Captain:
                    strRet = CorgiColor.BBC_COLOR_ORANGE;
                    break;
                case GuildMember.eAuth.Officer:
                    strRet = CorgiColor.BBC_COLOR_LIGHT_PURPLE;
                    break;
                case GuildMember.eAuth.Member:
                    strRet = CorgiColor.BBC_COLOR_WHITE;
                    break;
            }

            return CorgiString.Format("{0}{1}", strRet, strText);
        }

        public void SetGuildMember(GuildMember guildMember, bool isMemberManage)
        {
            // Null input logs an error and leaves every field of the slot as it was.
            if (guildMember == null)
            {
                Debug.LogError("guildMember is null in SetSlotFriend()");
                return;
            }

            // The friendId set here is the value every request and callback in this class compares
            // against.
            friendId = guildMember.Id;
            cachedFriend = guildMember;
            Auth = guildMember.Auth;

            if (FriendNameLabel != null)
            {
                FriendNameLabel.text = guildMember.Name;
            }

            SetButtons(isMemberManage);

            if (isMemberManage == true)
            {
                // Reapplies the slot's last action with the new Auth. If _tempType was Demotion
                // and this member is a Member, it becomes Appoint.
                SetManageButton(_tempType);

                string str = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, Auth.ToString());
                // In manage mode the title label shows the colored rank instead of the feat title.
                FriendTitleNameLabel.text = SetColor();
            }
            else
            {
                // Set Title Name
                StaticSpecData specFeatInfo = Singleton<CorgiStaticData>.Instance.GetData("featInfo", (long)guildMember.TitleCode);

                // A title code with no featInfo entry falls back to the default feat title. An
                // entry of another spec type leaves the label as it was.
                if (specFeatInfo != null)
                {
                    SpecFeatInfo featInfo = specFeatInfo as SpecFeatInfo;

                    if (featInfo != null && FriendTitleNameLabel != null)
                    {
                        FriendTitleNameLabel.text = featInfo.title;
                    }
                }
                else if (null != FriendTitleNameLabel)
                {
                    FriendTitleNameLabel.text = GameDataString.GetString("DefaultFeatTitle");
                }
            }
            
            // The inherited status label is always cleared for guild slots.
            FriendStatusMsgLabel.text = string.Empty;

            if (CharacterPortrait != null)
            {
                CharacterPortrait.SetCharacterInfo(guildMember.CharacterInfo, guildMember.Level, guildMember.characterGrade, guildMember.SkinCode);
            }
        }
    }
}
