/*
 * Drives a two-page horizontal slide on the main menu: page 0 is the player's main page and page 1
 * is the guild page. Page changes arrive either from the centering component's callbacks or from
 * code that springs the scroll panel to a fixed offset; both paths update _isGuildPage and the dot
 * indicator, then call SetPage. SetPage fades the main backgrounds, swaps the arrows and sets the
 * navigation bar title. The component also listens to guild system chat messages for the local
 * player and, on exile, closes the chat popup and leaves the guild view once the dialog is
 * confirmed.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    using SC = CorgiStaticStringData;

    public class MainMenuSlidePanel : MonoBehaviour
    {
        public UIPanel scrollPanel;
        public UICenterOnChildEx centerOnChild;
        public GameObject NextArrow;
        public GameObject PreArrow;
        public DotIndicator dotIndicator;
        public Transform[] Pages;

        public GuildMainPanel guildMainPanel;

        public GameObject guildMainBG;
        public GameObject mainBG;
        public GameObject mainBGBlackBack;

        /// <summary>
        /// True while the guild page (index 1) is the one shown; SetPage reads it to choose
        /// backgrounds, arrows and title.
        /// </summary>
        private bool _isGuildPage;

        public bool IsGuildPage { get { return _isGuildPage; } }

        /// <summary>
        /// Starts on the main page: the indicator is at 0 of 2 and only the forward arrow is
        /// visible, which matches _isGuildPage being false.
        /// </summary>
        void Awake()
        {
            GuildManager.H_OnCallbackChatingSystemMessage += OnCallbackChatingSystemMessage;

            if (centerOnChild != null)
            {
                // All three page callbacks share one handler, which works out the page from the
                // centered object, so which direction caused the change doesn't matter.
                centerOnChild.onPrevPage = OnChangeGuildPage;
                centerOnChild.onNextPage = OnChangeGuildPage;
                centerOnChild.onChangePage = OnChangeGuildPage;
                centerOnChild.onFinished = OnFinishSlide;
            }

            if (dotIndicator != null)
            {
                dotIndicator.MaxCount = 2;
                dotIndicator.Current = 0;
            }
            
            _isGuildPage = false;

            if (NextArrow != null)
            {
                NextArrow.SetActive(true);
            }
            if (PreArrow != null)
            {
                PreArrow.SetActive(false);    
            }
            
        }

        /// <summary>
        /// The handler is attached to a static event, so it must be removed here or the event would
        /// keep calling into a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            GuildManager.H_OnCallbackChatingSystemMessage -= OnCallbackChatingSystemMessage;
        }

        /// <summary>
        /// Only messages whose toID is the local player's Id are handled; all others are dropped at
        /// once.
        /// </summary>
        private void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
        {
            if (i_csm.toID != Player.Instance.Id)
                return;

            switch (i_csm.chatingSystemMessageType)
            {
                // Appointment and captain-delegation messages fall through to break and do nothing
                // in this panel.
                case eChatingSystemMessageType.GuildChatAppointOfficer:
                case eChatingSystemMessageType.GuildChatAppointMember:
                case eChatingSystemMessageType.GuildChatDelegateCaptain:
                    break;
                case eChatingSystemMessageType.GuildChatExile:
                    {
                        // On exile the chat popup, if one exists, is cleared and closed before the
                        // OK-only dialog shows a text built from the sender and target names.
                        var popup = GamePhaseManager.Instance.GetChatingPopup();
                        if (null != popup)
                        {
                            popup.ClearChat();
                            popup.Close();
                        }
                        var resultString = CorgiString.Format(CorgiStaticStringData.Instance.GetGuildSystemString("guildChatExile"), i_csm.fromName, i_csm.toName);
                        GamePhaseManager.Instance.GetDialogUI().ShowDialog(resultString, DialogType.OKOnly, GuildExile);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on any answer to the exile dialog, since that dialog only offers OK, and hands the
        /// exit to the guild main panel.
        /// </summary>
        private void GuildExile(DialogAnswerType dialogAnswer)
        {
            guildMainPanel.CallBackExit();
        }

        /// <summary>
        /// Page identity comes from the UIDataString on the closest page: "main" means page 0 and
        /// also refreshes the guild panel with the player's own guild; any other value means page
        /// 1. The indicator and _isGuildPage change only when dotIndicator is assigned, but SetPage
        /// runs either way.
        /// </summary>
        private void OnChangeGuildPage(GameObject centeredObject, Transform closet)
        {
            GameObject go = closet.gameObject;
            string dataStr = go.GetComponent<UIDataString>().data;
            if (dotIndicator != null)
            {
                if (dataStr == "main")
                {
                    dotIndicator.Current = 0;

                    GuildMainPanel.instance.SetMyGuild();

                    _isGuildPage = false;
                }
                else
                {
                    dotIndicator.Current = 1;

                    _isGuildPage = true;
                }
            }

            SetPage();
        }

        /// <summary>
        /// Acts only when the indicator shows page 1; on page 0, or with no indicator, nothing
        /// happens.
        /// </summary>
        public void MoveToMainPage()
        {
            if (dotIndicator == null)
                return;

            if (0 != dotIndicator.Current)
            {
                if (1 == dotIndicator.Current)
                {
                    this.SetMainPageOffset(false);
                }
            }
        }

        /// <summary>
        /// On the guild page the title is a guild string and a click guide event is sent for the
        /// guild home popup widget; on the main page the title is the player's nickname.
        /// </summary>
        void SetPage()
        {
            if (null != guildMainBG && null != mainBG)
            {
                SwitchGuildMainBG(_isGuildPage);
            }

            if (NextArrow != null)
            {
                NextArrow.SetActive(!_isGuildPage);
            }
            if (PreArrow != null)
            {
                PreArrow.SetActive(_isGuildPage);
            }

            GlobalNavigationManager gnb = GamePhaseManager.Instance.GetGNB();
            if (null != gnb)
            {
                if (_isGuildPage)
                {
                    gnb.Title = CorgiStaticStringData.Instance.GetGuildSystemString("guildShopTap3");
                            
                    GuideManager.Instance.DispatchGuideEvent(GuideEventType.Click, new string[] { UIWidgetType.GuildHomePopup.ToString()});
                }
                else
                {
                    gnb.Title = Player.Instance.Nickname;
                }
            }
        }

        /// <summary>
        /// Springs the scroll panel to page 0 or page 1 and then sets the same state a user slide
        /// would, so arrows and title stay in step with the panel position.
        /// </summary>
        void SetMainPageOffset(bool isGuild)
        {
            if (dotIndicator == null)
                return;

            if(scrollPanel == null)
                return;

            int guild = isGuild ? 1 : 0;

            // One page step is 1080 + 60 + 60 = 1200 units, so the guild page sits at x = -1200
            // and the main page at x = 0 (posX times 0).
            float posX = -(1080f+60f+60f);
            Vector3 pos = new Vector3(posX * guild, 0, 0);
            SpringPanel spp = SpringPanel.Begin(scrollPanel.cachedGameObject, pos, 16);
            if (spp != null)
            {
                spp.onFinished = OnFinishSlide;
            }

            if (isGuild)
            {
                dotIndicator.Current = 1;
                _isGuildPage = true;
            }
            else
            {
                dotIndicator.Current = 0;
                _isGuildPage = false;
            }
            SetPage();
        }

        /// <summary>
        /// Slides to the guild page first, then picks what it shows: with a guild, a matching
        /// guildId shows the own guild and any other id shows that guild; without a guild, an empty
        /// guildId shows the own guild and a set one shows the given guild.
        /// </summary>
        public void SetGuildMainPage(GuildInfo info, GuildMemberInfo member, GuildAchievement achievement)
        {
            SetMainPageOffset(true);

            if (GuildManager.Instance.HasGuild)
            {
                if (info.guildId == GuildManager.Instance.MyGuildInfo.guildId)
                {
                    GuildMainPanel.instance.SetMyGuild();
                }
                else
                {
                    GuildMainPanel.instance.SetOtherGuild(info, member, achievement);
                }
            }
            else if (String.IsNullOrEmpty(info.guildId))
            {
                GuildMainPanel.instance.SetMyGuild();
            }
            else
            {
                GuildMainPanel.instance.SetOtherGuild(info, member, achievement);
            }
        }

        /// <summary>
        /// Fades mainBG, and mainBGBlackBack if assigned, to alpha 0 over 0.4 seconds when the
        /// guild page is shown and back to 1 otherwise.
        /// </summary>
        void SwitchGuildMainBG(bool isShow)
        {
            if (isShow)
            {
                if (null != mainBGBlackBack)
                {
                    TweenAlpha.Begin(mainBGBlackBack, 0.4f, 0);
                }
                TweenAlpha.Begin(mainBG, 0.4f, 0);
                    
            }
            else
            {
                if (null != mainBGBlackBack)
                {
                    TweenAlpha.Begin(mainBGBlackBack, 0.4f, 1);
                }
                TweenAlpha.Begin(mainBG, 0.4f, 1);
            }
        }

        /// <summary>
        /// Called when a slide or spring ends, so the centering component recenters on the page
        /// nearest to where the panel stopped.
        /// </summary>
        private void OnFinishSlide()
        {
            if (centerOnChild != null)
            {
                centerOnChild.Recenter();
            }
        }
    }
}
