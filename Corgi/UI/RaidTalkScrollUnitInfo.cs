/*
 * Holds the data for one raid chat row. The message text goes to the ScrollUnitInfo base with 0 as
 * its first argument, and the sender nickname and raw timestamp are kept here for
 * RaidTalkScrollItem.Set to color and age.
 */
namespace Corgi.UI
{
    public class RaidTalkScrollUnitInfo : ScrollUnitInfo
    {
        protected string _nickName;
        protected long _timeStamp;

        public RaidTalkScrollUnitInfo(string nickName, string text, long timeStamp) : base(0, text)
        {
            NickName = nickName;
            TimeStamp = timeStamp;
        }

        public string NickName
        {
            get
            {
                return _nickName;
            }

            set
            {
                _nickName = value;
            }
        }

        public long TimeStamp
        {
            get
            {
                return _timeStamp;
            }

            set
            {
                _timeStamp = value;
            }
        }
    }
}
