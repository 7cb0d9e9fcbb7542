/*
 * Drives the guild home screen, switching between a no-guild view, the player's own guild view and
 * a view of another guild. Awake subscribes to GuildRaidManager chat messages and, when the player
 * has a guild, chains a guild info request into a raid list request whose callback redraws through
 * SetMyGuild. SetMyGuild and SetOtherGuild both fill labels through SetGuildInfo, and
 * SetOtherGuild caches the viewed guild for the join and info buttons. The button handlers either
 * open a dialog from GamePhaseManager directly or first fetch server data and open it only when
 * the reply code is Ok.
 */
#region

using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

#endregion

namespace Corgi.UI
{
    public class GuildMainPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null whenever no panel is alive.
        /// </summary>
        public static GuildMainPanel instance;

        /// <summary>
        /// Shown only when the player has no guild; SetMyGuild and CallBackExit always toggle it
        /// opposite to GuildUserPopup.
        /// </summary>
        public GameObject NoGuildUserPopup;

        public GameObject GuildUserPopup;

        /// <summary>
        /// Container for viewing another guild; hidden by SetMyGuild and shown by SetOtherGuild.
        /// </summary>
        public GameObject OtherGuild;

        public GameObject OtherGuildJoinButton;

        public UISprite OtherGuildMark;

        public UISprite OtherTopRankSprite;

        public UILabel OtherGuildNameLabel;

        public UILabel OtherGuildLevelLabel;

        public UILabel OtherGuildRankLabel;

        public UILabel MyGuildNameLabel;

        public UILabel MyGuildRaidLabel;

        public UILabel MyGuildLevelLabel;

        public UILabel MyGuildRankLabel;
        public UILabel GuildCreateInfo;

        public UIButton GuildCreateButton;

        public UILabel GuildNotify;
        public GameObject GuildMissionNewIcon;
        public GameObject GuildGuerillaNewIcon;

        /// <summary>
        /// Written only by SetOtherGuild and read by the join confirmation and the other-guild info
        /// button, so those act on the last guild shown.
        /// </summary>
        private GuildInfo _cachedGuildInfo;
        private GuildMemberInfo _cachedGuildMember;
        private GuildAchievement _cachedGuildAchievement;

        /// <summary>
        /// realtimeSinceStartup value of the last guild mission request, used by OnEnable to
        /// throttle refreshes.
        /// </summary>
        private float m_secCheckGuildMission;

        /// <summary>
        /// The instance is set before anything else so other code can reach the panel during its
        /// first refresh.
        /// </summary>
        private void Awake()
        {
            instance = this;

            // Static event, so the handler must be removed in OnDestroy.
            GuildRaidManager.H_OnCallbackChatingSystemMessage += OnCallbackChatingSystemMessage;
            if (Singleton<GuildManager>.Instance.HasGuild)
            {
                // The callback chains to a raid list request, and that callback calls SetMyGuild
                // again once fresh data has arrived.
                Singleton<GuildManager>.Instance.RequestGuildInfo(OnCallbackGuildInfo);

                m_secCheckGuildMission = Time.realtimeSinceStartup;

                // Missions are prefetched with no callback and the refresh timestamp is reset.
                Singleton<GuildManager>.Instance.RequestGuildGetGuildMission(
                    Singleton<GuildManager>.Instance.MyGuildInfo.guildId, null);
            }
            // Draws immediately from whatever GuildManager already holds, before any request
            // returns.
            SetMyGuild();
        }

        /// <summary>
        /// Minimum seconds between mission and raid refreshes triggered by re-enabling the panel.
        /// </summary>
        private float SEC_UPDATE_GUILD_CONTENTS = 60.0f;

        /// <summary>
        /// Example: a request at 10s and re-enabling at 50s gives 40, not above 60, so nothing is
        /// sent; re-enabling at 75s gives 65, so missions and the guild raid list are requested and
        /// the timestamp moves to 75.
        /// </summary>
        private void OnEnable()
        {
            if (Singleton<GuildManager>.Instance.HasGuild && 
                Time.realtimeSinceStartup - m_secCheckGuildMission > SEC_UPDATE_GUILD_CONTENTS)
            {
                m_secCheckGuildMission = Time.realtimeSinceStartup;
                Singleton<GuildManager>.Instance.RequestGuildGetGuildMission(
                    Singleton<GuildManager>.Instance.MyGuildInfo.guildId, null);

                Singleton<CorgiClient>.Instance.Request(
                    new RaidGetList_Background("guild", null));
            }
        }

        /// <summary>
        /// Subscribed in Awake and removed in OnDestroy; the message type is switched on but no
        /// case changes the panel.
        /// </summary>
        void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
        {
            switch (i_csm.chatingSystemMessageType)
            {
                case eChatingSystemMessageType.GuildChatStartRaid:
                    break;
                case eChatingSystemMessageType.BOSS_ON_SPAWN:
                    break;
                case eChatingSystemMessageType.GuildChatEndRaid:
                    break;
                case eChatingSystemMessageType.BOSS_DEFEATED:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The result code and payload are ignored; this step only chains the raid list request.
        /// </summary>
        private void OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo members,
            GuildAchievement achievement, BlessingInfo blessing)
        {
            Singleton<GuildRaidManager>.Instance.RequestGuildRaidList(OnCallbackGuildRaidList);
        }

        /// <summary>
        /// Redraws after the raid list arrives so the raid label reflects the current raid state.
        /// </summary>
        private void OnCallbackGuildRaidList(CodeType resultCode, List<GuildRaidInfo> listRaid)
        {
            SetMyGuild();
        }

        private void OnDestroy()
        {
            instance = null;
            // Without this the static event would keep calling into a destroyed panel.
            GuildRaidManager.H_OnCallbackChatingSystemMessage -= OnCallbackChatingSystemMessage;
        }

        /// <summary>
        /// Restores the no-guild or own-guild popup and the chat object from HasGuild, then
        /// redraws, leaving the other-guild view.
        /// </summary>
        public void CallBackExit()
        {
            NoGuildUserPopup.SetActive(!Singleton<GuildManager>.Instance.HasGuild);
            GuildUserPopup.SetActive(Singleton<GuildManager>.Instance.HasGuild);

            SetChatObj(Singleton<GuildManager>.Instance.HasGuild);

            SetMyGuild();
        }

        /// <summary>
        /// Fills the notice, name, level, rank and raid labels from info; every label except
        /// MyGuildRaidLabel is null-checked first.
        /// </summary>
        public void SetGuildInfo(GuildInfo info)
        {
            if (GuildNotify != null)
            {
                string strGuildNotify = string.Empty;
                // The description is tried as Base64 first; if decoding throws, the raw desc is
                // shown instead.
                try
                {
                    strGuildNotify = Crypt.DecodeBase64(info.desc);
                    GuildNotify.text = strGuildNotify;
                }
                catch
                {
                    GuildNotify.text = info.desc;
                }
            }

            if (MyGuildNameLabel != null)
            {
                MyGuildNameLabel.text = info.name;
            }

            if (MyGuildLevelLabel != null)
            {
                MyGuildLevelLabel.text = "Lv. " + info.level;
            }

            if (MyGuildRankLabel != null)
            {
                string rankNum = info.guildRank.ToString();
                // A negative rank is shown as "-" instead of the number.
                if (info.guildRank < 0)
                    rankNum = "-";

                // The localized "ranking" string is used as a format template with the rank as its
                // argument.
                string rank = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                    "ranking");
                MyGuildRankLabel.text = CorgiString.Format(rank, rankNum);
            }
            // The raid label gets battles left and time left only while the current raid is in
            // progress; otherwise it shows just the localized raid title.
            var raidInfo = Singleton<GuildRaidManager>.Instance.GetCurrrentGuildRaidInfo();
            if (raidInfo != null)
            {
                if (raidInfo.state == GuildRaidInfo.eState.eProgress)
                {
                    string raid = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                        "GuildRaid");

                    // Shows battles left over the maximum, e.g. maxBattleCount 5 and myBattleCount
                    // 2 give "3/5".
                    string battleCount = CorgiString.Format("{0}/{1}",
                        raidInfo.maxBattleCount - raidInfo.myBattleCount,
                        raidInfo.maxBattleCount);

                    // Time left is the raid end minus the server-offset current time, formatted
                    // from the span's Hours and Minutes fields, e.g. 1h 7m gives "01:07".
                    var currentServerTime = CorgiTime.GetUtcNowMillisOffset();
                    var currDateTime = CorgiTime.ConvertToDatetime(currentServerTime);
                    var endDateTime = CorgiTime.ConvertToDatetime(raidInfo.endTimestamp);
                    TimeSpan duringTime = endDateTime - currDateTime;
                    string time_str = CorgiString.Format("{0:D2}:{1:D2}", duringTime.Hours, duringTime.Minutes);
                    MyGuildRaidLabel.text = raid + " " + battleCount + "\n" + time_str;
                }
                else
                    MyGuildRaidLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.guildSystem,
                        "GuildRaid");
            }
            else
                MyGuildRaidLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                    "GuildRaid");
        }
        /// <summary>
        /// Turns on the mission new icon when any personal mission is accomplished but not yet
        /// rewarded. Codes come from the spec and states from GuildManager's cached missions. If
        /// any code has no info, the icon is hidden and the remaining codes are not checked.
        /// </summary>
        public void CheckGuildMissionNewTag()
        {
            long[] missionCodes = Singleton<GuildManager>.Instance.GetSpecGuildPersonalMissionCodes();
            GuildMissions missions = Singleton<GuildManager>.Instance.GetGuildMissions;

            for (int i = 0; i < missionCodes.Length; i++)
            {
                GuildPersonalMissionInfo[] info = missions.GetGuildPersonalMissionInfo(missionCodes[i]);
                if (info == null)
                {
                    GuildMissionNewIcon.SetActive(false);
                    return;
                }

                for (int j = 0; j < info.Length; j++)
                {
                    var one = info[j];

                    if (!one.rewarded && one.accomplished)
                    {
                        GuildMissionNewIcon.SetActive(true);
                        return;
                    }
                }
            }

            GuildMissionNewIcon.SetActive(false);
        }
        /// <summary>
        /// Redraws the own-guild or no-guild state from GuildManager and hides the other-guild
        /// view, then updates the GNB title, the guerrilla raid new tag and the mission new icon.
        /// </summary>
        public void SetMyGuild()
        {
            OtherGuild.SetActive(false);
            OtherGuildJoinButton.SetActive(false);

            NoGuildUserPopup.SetActive(!Singleton<GuildManager>.Instance.HasGuild);
            GuildUserPopup.SetActive(Singleton<GuildManager>.Instance.HasGuild);

            SetChatObj(Singleton<GuildManager>.Instance.HasGuild);

            if (Singleton<GuildManager>.Instance.HasGuild)
                SetGuildInfo(Singleton<GuildManager>.Instance.MyGuildInfo);
            else
            {
                // The basic creation text is set first and is replaced with a light-red
                // requirement message while the founding dungeon is not cleared.
                GuildCreateInfo.text = Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.guildSystem,
                    "GuildCreateInfoBasic2");

                if (!Singleton<GuildManager>.Instance.IsClearGuildFoundConditionDungeon())
                {
                    string message = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.guildSystem,
                        "mustClearNormalDungeonForGuild");

                    string msg = CorgiString.Format(message,
                        Singleton<GuildManager>.Instance.GetClearGuildFoundConditionDungeonName());
                    GuildCreateInfo.text = CorgiString.Format("{0}{1}",
                        CorgiColor.BBC_COLOR_LIGHT_RED, msg);
                }


                // The create button is enabled only once the founding dungeon condition is met.
                SetCreateButton(Singleton<GuildManager>.Instance.IsClearGuildFoundConditionDungeon());
            }

            // The GNB title shows the guild page title while the main menu slide panel is on its
            // guild page, and the player's nickname otherwise.
            if (Singleton<GamePhaseManager>.Instance.GetGNB() != null)
            {
                var main = Singleton<GamePhaseManager>.Instance.GetSceneManager() as MainSceneManager;
                if (main != null)
                {
                    if (main.mainMenuSlidePanel.IsGuildPage)
                        Singleton<GamePhaseManager>.Instance.GetGNB().Title =
                            Singleton<CorgiStaticStringData>.Instance.GetGuildSystemString("guildShopTap3");
                    else
                        Singleton<GamePhaseManager>.Instance.GetGNB().Title = Singleton<Player>.Instance.Nickname;
                }
            }

            // Any entry in the guild raid playing list raises the guild guerrilla new tag; this
            // never clears it.
            if (Singleton<RaidManager>.Instance.GuildRaidPlayingList.Count > 0)
                Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.GuildGuerillaRaid);

            CheckGuildMissionNewTag();
        }

        /// <summary>
        /// Swaps the normal sprite along with isEnabled so a disabled button also looks disabled.
        /// </summary>
        private void SetCreateButton(bool isEnable)
        {
            if (!isEnable)
            {
                GuildCreateButton.normalSprite = "guild_menu_btn_disable";
            }
            else
            {
                GuildCreateButton.normalSprite = "guild_menu_btn2";
            }

            GuildCreateButton.isEnabled = isEnable;
        }

        /// <summary>
        /// Maps a guild icon code to a sprite name through GuildManager and applies it from the
        /// guild mark atlas.
        /// </summary>
        private void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            string iconName = Singleton<GuildManager>.Instance.GetGuildMarkIconName(i_iconCode);
            Singleton<UIAtlasManager>.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, iconName);
        }
        /// <summary>
        /// Shows another guild's details and caches info, member and achievement for the join and
        /// info buttons. Both own-guild popups are hidden, and the join button appears only when
        /// the player has no guild. The method ends by passing info to SetGuildInfo, which writes
        /// the notice and the My* labels from this guild as well.
        /// </summary>
        public void SetOtherGuild(GuildInfo info, GuildMemberInfo member, GuildAchievement achievement)
        {
            _cachedGuildInfo = info;
            _cachedGuildMember = member;
            _cachedGuildAchievement = achievement;

            NoGuildUserPopup.SetActive(false);
            GuildUserPopup.SetActive(false);

            OtherGuild.SetActive(true);

            OtherGuildJoinButton.SetActive(!Singleton<GuildManager>.Instance.HasGuild);

            if (OtherGuildNameLabel != null)
            {
                OtherGuildNameLabel.text = info.name;
            }

            if (OtherGuildLevelLabel != null)
            {
                OtherGuildLevelLabel.text = "Lv. " + info.level;
            }

            if (OtherGuildRankLabel != null)
            {
                string rankNum = info.guildRank.ToString();
                if (info.guildRank < 0)
                    rankNum = "-";

                string rank = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                    "ranking");
                OtherGuildRankLabel.text = CorgiString.Format(rank, rankNum);
            }

            if (OtherGuildMark != null)
            {
                OnSetIcon(info.iconCode, OtherGuildMark);
            }

            if (OtherTopRankSprite != null)
            {
                // The sprite name is built from the rank number, e.g. rank 2 gives
                // "icon_guild_rank2".
                OtherTopRankSprite.spriteName = "icon_guild_rank" + info.guildRank;
            }

            SetGuildInfo(info);
        }

        /// <summary>
        /// Asks for confirmation in a Yes/No dialog; the join request is sent only from
        /// ConfrimGuildJoinHandler when Yes is chosen.
        /// </summary>
        public void OnClickGuildJoinButton()
        {
            Dialog obj = Singleton<GamePhaseManager>.Instance.GetDialogUI();

            string msg = Singleton<CorgiStaticStringData>.Instance.GetString(
                LangStringType.guildSystem,
                "SendGuildAssignConfirm");

            if (obj != null)
            {
                obj.ShowDialog(msg,
                    DialogType.YesNo,
                    ConfrimGuildJoinHandler);
            }
        }

        /// <summary>
        /// Sends a join request for the cached guild with the fixed message "hi"; it relies on
        /// SetOtherGuild having set _cachedGuildInfo.
        /// </summary>
        private void ConfrimGuildJoinHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.Yes)
            {
                Singleton<GuildManager>.Instance.RequestGuildRequest(_cachedGuildInfo.guildId, "hi",
                    OnCallbackGuildRequest);
            }
        }

        /// <summary>
        /// resultCode is not read; the localized sent-request notice is shown in an OK-only dialog.
        /// </summary>
        private void OnCallbackGuildRequest(CodeType resultCode)
        {
            Dialog obj = Singleton<GamePhaseManager>.Instance.GetDialogUI();

            string msg = Singleton<CorgiStaticStringData>.Instance.GetString(
                LangStringType.guildSystem,
                "SendGuildAssignText");
            if (obj != null)
            {
                obj.ShowDialog(msg,
                    DialogType.OKOnly);
            }
        }

        /// <summary>
        /// Toggles the guild chat object on the GNB when a GNB exists; otherwise it does nothing.
        /// </summary>
        public void SetChatObj(bool isActive)
        {
            if (Singleton<GamePhaseManager>.Instance.GetGNB() != null)
            {
                Singleton<GamePhaseManager>.Instance.GetGNB().ActiveGuildChatObj(isActive);
            }
        }

        /// <summary>
        /// Each dialog opener returns quietly when GamePhaseManager has no such dialog. When the
        /// dialog exists, it is activated and opened before its mode and content are set.
        /// </summary>
        public void OnClickGuildInfoButton()
        {
            GuildInfoDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            dialog.ButtonType = InfoButtonType.MYHOME;
            dialog.SetInfo();
        }

        /// <summary>
        /// Opens the info dialog in other-guild mode using the data cached by SetOtherGuild.
        /// </summary>
        public void OnClickOtherGuildInfoButton()
        {
            GuildInfoDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            dialog.ButtonType = InfoButtonType.OTHERBYHOME;
            dialog.SetOtherInfo(_cachedGuildInfo, _cachedGuildMember, _cachedGuildAchievement);
        }

        public void OnClickCreateGuildButton()
        {
            GuildCreateDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildCreateDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            dialog.InitCreateGuild();
        }

        public void OnClickGuildRankButton()
        {
            GuildRankDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildRankDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            dialog.StartGuildRank();
        }

        public void OnClickGuildSearchButton()
        {
            GuildRankDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildRankDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            dialog.StartGuildSearch();
        }
        /// <summary>
        /// The dialog's Init coroutine runs on this panel, so it stops if the panel is destroyed or
        /// deactivated.
        /// </summary>
        public void OnClickGuildRaidButton()
        {
            GuildRaidDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildRaidDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();
            StartCoroutine(dialog.Init());
        }
        /// <summary>
        /// Fetches fresh missions for the player's guild, and the dialog opens only when the reply
        /// is Ok; this needs MyGuildInfo to be set.
        /// </summary>
        public void OnClickGuildMissionButton()
        {
            Singleton<GuildManager>.Instance.RequestGuildGetGuildMission(Singleton<GuildManager>.Instance.MyGuildInfo.guildId,
                OnCallbackGuildGetGuildMission);
        }

        void OnCallbackGuildGetGuildMission(CodeType resultCode, GuildMissions guildMissions)
        {
            if (resultCode != CodeType.Ok)
                return;

            ShowGuildMission(guildMissions);
        }

        void ShowGuildMission(GuildMissions guildMissions)
        {
            GuildMissionDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildMissionDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();

            dialog.SetMissionList(guildMissions);
        }

        /// <summary>
        /// Store info is fetched first, and the shop opens only when the reply is Ok.
        /// </summary>
        public void OnClickGuildShopButton()
        {
            Singleton<GuildManager>.Instance.RequestGuildGetGuildStoreInfo(OnCallbackGuildGetGuildStoreInfo);
        }

        void OnCallbackGuildGetGuildStoreInfo(CodeType resultCode, GuildStoreInfo store)
        {
            if (resultCode != CodeType.Ok)
                return;

            ShowGuildShop();
        }

        void ShowGuildShop()
        {
            GuildShopDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildShopDialog();
            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            dialog.Open();

            dialog.SetShopList();
        }

        /// <summary>
        /// Requests the guild raid list, and only on a successful reply is the guerrilla raid popup
        /// opened.
        /// </summary>
        public void OnClickRaidPopupButton()
        {
            Singleton<CorgiClient>.Instance.Request(
                new RaidGetList("guild", OnRaidGetListCallback));
        }

        private void OnRaidGetListCallback(CorgiRequest req)
        {
            if (!req.IsOk)
            {
                return;
            }

            GuildGuerillaRaidPopup dialog = Singleton<GamePhaseManager>.Instance.GetGuildGuerillaRaidDialog();

            if (dialog == null)
            {
                return;
            }

            dialog.Active = true;
            // Set before Open so the popup opens in guild guerrilla mode.
            dialog.isGuildGuerilla = true;
            dialog.Open();
        }
    }
}
