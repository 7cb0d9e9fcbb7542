/*
 * Fills one raid chat row in a scroll list from a RaidTalkScrollUnitInfo. The nickname and text
 * are wrapped in color tags chosen by who sent them, and the timestamp becomes a relative "time
 * ago" string. Set applies the colors and converts the timestamp, truncated to whole seconds, and
 * UpdateTimeSpan then builds the text from the gap to the current time. The age text is computed
 * only when Set or SetTimeStamp runs, so it does not advance on its own.
 */
using Corgi.GameLogic;
using System;
using UnityEngine;

namespace Corgi.UI
{
    public class RaidTalkScrollItem: ScrollUnit
    {
        public UILabel nickNameLabel;
        public UILabel talkMessageLabel;
        public UILabel talkTimeStampLable;

        /// <summary>
        /// The raw timestamp as received; only Set writes it.
        /// </summary>
        private long _messageTimestamp;
        /// <summary>
        /// The message time with milliseconds dropped; UpdateTimeSpan measures the age from it.
        /// </summary>
        private DateTime _dtTimestamp;

        public string NickName
        {
            set
            {
                if (nickNameLabel != null) {
                    nickNameLabel.text = value;
                }
            }
        }

        public string Message
        {
            set
            {
                if (talkMessageLabel != null) {
                    talkMessageLabel.text = value;
                }
            }
        }

        public string TimeStamp
        {
            set
            {
                if (talkTimeStampLable != null) {
                    talkTimeStampLable.text = value;
                }
            }
        }
        /// <summary>
        /// Clears all three labels; each setter skips a label that is not assigned.
        /// </summary>
        public override void Init()
        {
            NickName = null;
            Message = null;
            TimeStamp = null;
        }

        public override void Set(ScrollUnitInfo info)
        {
            RaidTalkScrollUnitInfo raidTalkInfo = info as RaidTalkScrollUnitInfo;
            if (raidTalkInfo == null)
                return;

            // The sender counts as the owner when the nickname equals the player's own. Owner is
            // checked before friend, so the player's own message is yellow even if the name is
            // also on the friend list.
            bool isOwner = Player.Instance.Nickname == raidTalkInfo.NickName;
            bool isFriend = FriendManager.Instance.HasFriend(raidTalkInfo.NickName);

            // Color setting
            string nicknameColorBbcode;
            string messageColorBbcode;

            if (isOwner) //Owner 
            {
                nicknameColorBbcode = CorgiColor.BBC_COLOR_YELLOW;
                messageColorBbcode = CorgiColor.BBC_COLOR_YELLOW;
            }
            else if (isFriend)  //Friend
            {
                nicknameColorBbcode = CorgiColor.BBC_COLOR_WHITE;
                messageColorBbcode = CorgiColor.BBC_COLOR_WHITE;
            }
            else    //Other
            {
                // Other senders get a grey nickname but the same white message text that friends
                // get.
                nicknameColorBbcode = CorgiColor.BBC_COLOR_LIGHT_GREY;
                messageColorBbcode = CorgiColor.BBC_COLOR_WHITE;
            }

            // Setting
            NickName = CorgiString.Format("{0}{1}[-]", nicknameColorBbcode, raidTalkInfo.NickName);
            Message = CorgiString.Format("{0}{1}[-]", messageColorBbcode, raidTalkInfo.Text);

            _messageTimestamp = raidTalkInfo.TimeStamp;
            _dtTimestamp = CorgiTime.ConvertToDatetime(raidTalkInfo.TimeStamp);
            // millisecond : reset
            _dtTimestamp = new DateTime(_dtTimestamp.Year, _dtTimestamp.Month, _dtTimestamp.Day, _dtTimestamp.Hour, _dtTimestamp.Minute, _dtTimestamp.Second, 0);
            // timestamp setting
            UpdateTimeSpan();
        }

        /// <summary>
        /// Replaces only the displayed time; _messageTimestamp keeps the value from Set.
        /// </summary>
        protected void SetTimeStamp(long timeStamp)
        {
            _dtTimestamp = CorgiTime.ConvertToDatetime(timeStamp);
            // millisecond : reset
            _dtTimestamp = new DateTime(_dtTimestamp.Year, _dtTimestamp.Month, _dtTimestamp.Day, _dtTimestamp.Hour, _dtTimestamp.Minute, _dtTimestamp.Second, 0);

            UpdateTimeSpan();
        }

        /// <summary>
        /// The age is the current time from CorgiTime minus the stored message time, and only the
        /// largest units are shown. For example, 2 days 5 hours gives the days text with 2. One
        /// hour 0 minutes 30 seconds gives the hours-only text, since Minutes is 0. One hour 15
        /// minutes gives hours and minutes, and anything under a minute gives the seconds text.
        /// </summary>
        private void UpdateTimeSpan()
        {
            TimeSpan diffSpan = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset()) - (_dtTimestamp);
            string timeStampString = null;

            // A message time in the future makes every component zero or negative, so it falls
            // through to the seconds text.
            if (diffSpan.Days > 0)
            {
                //{0} days ago
                timeStampString = CorgiString.Format(GameDataString.GetString("RaidTalkDaysAgo"), diffSpan.Days);
            }
            else
            {
                if (diffSpan.Hours > 0)
                {
                    if (diffSpan.Minutes > 0)
                    {
                        //{0}:{1} hours and minutes ago
                        timeStampString = CorgiString.Format(GameDataString.GetString("RaidTalkHoursMinutesAgo"), diffSpan.Hours, diffSpan.Minutes);
                    }
                    else
                    {
                        //{0} hours ago
                        timeStampString = CorgiString.Format(GameDataString.GetString("RaidTalkHoursAgo"), diffSpan.Hours);
                    }
                }
                else
                {
                    if (diffSpan.Minutes > 0)
                    {
                        //{0} minutes ago
                        timeStampString = CorgiString.Format(GameDataString.GetString("RaidTalkMinutesAgo"), diffSpan.Minutes);
                    }
                    else
                    {
                        //seconds ago
                        timeStampString = GameDataString.GetString("RaidTalkSecondsAgo");
                    }
                }
            }

            TimeStamp = timeStampString;
        }

        public override void UpdateUnit()
        {
            base.UpdateUnit();

            // For UIScrollView Update
            if (nickNameLabel != null) {
                // For a row that is active, switching each present label's GameObject off and back
                // on makes Unity run that label's disable and enable handlers within this call.
                nickNameLabel.gameObject.SetActive(false);
                nickNameLabel.gameObject.SetActive(true);
            }
            if (talkMessageLabel != null) {
                talkMessageLabel.gameObject.SetActive(false);
                talkMessageLabel.gameObject.SetActive(true);
            }
            if (talkTimeStampLable != null) {
                talkTimeStampLable.gameObject.SetActive(false);
                talkTimeStampLable.gameObject.SetActive(true);
            }
        }
    }
}
