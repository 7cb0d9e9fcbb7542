/*
 * Fills one guild member row with portrait, name, colored rank title, contribution level and bar,
 * and time since last connection. SetMember stores the member first because the helper methods all
 * read cachedMember. The row for the player's own nickname is highlighted in yellow and hides the
 * last connection time.
 */
using System;
using Corgi.GameLogic;
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
    public class GuildMemberContents : MonoBehaviour
    {
        public CharacterPortraitWidget characterPortrait;
        public UILabel name;
        public UILabel position;
        public UISprite contributeBar;
        public UILabel contributeLevel;
        public UILabel contributeText;
        public UILabel lastConnectTime;
        public GameObject myObject;

        private GuildMember.eAuth Auth;

        private GuildMember cachedMember;

        /// <summary>
        /// A null member leaves the row unchanged. Auth must be set before SetColor, and
        /// cachedMember before SetContribute, SetContributeBar and SetSignTime, which all read it.
        /// </summary>
        public void SetMember(GuildMember member)
        {
            if (member == null)
            {
                return;
            }

            Auth = member.Auth;

            characterPortrait.SetCharacterInfo(member.CharacterInfo, member.Level, member.characterGrade,
                member.SkinCode);

            name.text = member.Name;
            position.text = SetColor();

            cachedMember = member;

            contributeLevel.text = SetContribute();

            SetContributeBar();
            SetSignTime();

            if (myObject != null)
            {
                myObject.SetActive(false);

                // The player's own row is detected by comparing nicknames.
                if (Singleton<Player>.Instance.Nickname == member.Name)
                {
                    myObject.SetActive(true);

                    if (lastConnectTime != null)
                        lastConnectTime.gameObject.SetActive(false);

                    name.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_YELLOW, member.Name);
                    contributeLevel.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_YELLOW, SetContribute());
                }
            }
        }

        /// <summary>
        /// Requests the member's user info only when a friend info dialog exists; it logs an error
        /// if no member is cached.
        /// </summary>
        private void OnPressingCharacterCallback(int buttonId)
        {
            FriendInfoDialog dialog = Singleton<GamePhaseManager>.Instance.GetFriendInfoDialog();
            if (dialog != null)
            {
                if (cachedMember != null)
                {
                    Singleton<GamePhaseManager>.Instance.RequestUserInfo(cachedMember.Id);
                }
                else
                {
                    Debug.LogError("cachedFriend : " + cachedMember);
                }
            }
        }

        /// <summary>
        /// Picks the largest non-zero unit, e.g. 3 hours 20 minutes has Days 0 and Hours 3, so it
        /// shows hours ago with (int)TotalHours 3.
        /// </summary>
        void SetSignTime()
        {
            var signDate = CorgiTime.ConvertToDatetime(cachedMember.lastConnectCheckTimestamp);
            string timeStr = string.Empty;

            TimeSpan value = DateTime.Now - signDate;

            if (value.Days > 0)
            {
                timeStr = CorgiString.Format(GameDataString.GetString("RaidTalkDaysAgo"), (int) value.TotalDays);
            }
            else if (value.Hours > 0)
            {
                timeStr = CorgiString.Format(GameDataString.GetString("RaidTalkHoursAgo"), (int) value.TotalHours);
            }
            else
            {
                timeStr = CorgiString.Format(GameDataString.GetString("RaidTalkMinutesAgo"), (int) value.TotalMinutes);
            }

            if (lastConnectTime != null)
                lastConnectTime.text = CorgiString.Format("/ {0}", timeStr);
        }

        string SetContribute()
        {
            string str = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                "guildContributeExp");
            string content = CorgiString.Format("{0} Lv.{1}", str, cachedMember.contributeLevel);

            return content;
        }

        /// <summary>
        /// Fills the bar between the previous level's threshold and the current level's threshold.
        /// Level 0 leaves the bar untouched, and a missing spec for the level makes the upper
        /// threshold fall back to the lower one. Example: before 100, after 300 and exp 250 give
        /// 150/200, so 0.75 and "75%". An upper threshold of 0 shows a full bar and "MAX".
        /// </summary>
        void SetContributeBar()
        {
            var level = cachedMember.contributeLevel;
            var exp = cachedMember.contributePoint;

            if (level == 0)
                return;

            long before = (level == 1) ? 0 : Singleton<GuildManager>.Instance.GetSpecGuildContrbution(level - 1).contributePoint;
            long after = (Singleton<GuildManager>.Instance.GetSpecGuildContrbution(level) == null)
                ? before
                : Singleton<GuildManager>.Instance.GetSpecGuildContrbution(level).contributePoint;

            if (after == 0)
            {
                contributeBar.fillAmount = 1.0f;
                contributeText.text = "MAX";
            }
            else
            {
                var currExp = (exp - before);
                var reqCurrExp = (after - before);

                float percent = currExp != 0 ? (float) currExp / (float) reqCurrExp : 0f;
                contributeBar.fillAmount = percent;
                contributeText.text = ((int) (percent * 100)).ToString() + "%";
            }
        }

        /// <summary>
        /// The rank title is looked up by the enum name, and any rank outside the three listed gets
        /// no color prefix.
        /// </summary>
        string SetColor()
        {
            string memberClass = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem,
                Auth.ToString());
            string sColor = string.Empty;
            switch (Auth)
            {
                case GuildMember.eAuth.Captain:
                    sColor = CorgiColor.BBC_COLOR_ORANGE;
                    break;
                case GuildMember.eAuth.Officer:
                    sColor = CorgiColor.BBC_COLOR_LIGHT_PURPLE;
                    break;
                case GuildMember.eAuth.Member:
                    sColor = CorgiColor.BBC_COLOR_WHITE;
                    break;
                default:
                    break;
            }

            return CorgiString.Format("{0}{1}", sColor, memberClass);
        }
    }
}
