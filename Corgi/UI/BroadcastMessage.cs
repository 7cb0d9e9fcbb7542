/*
 * Holds one broadcast notice's settings and display state. Set loads the content and clears the
 * flags, CanShow decides display from the done flag and the repeat gap, and SetDone and
 * SetRepeatDelay change that state afterwards. The fields are plain storage, and the class
 * advances no timer itself.
 */
namespace Corgi.UI
{
    public class BroadcastMessage
    {
        private BroadcastType _type;    // 공지 타입

        private string _bcId;           // 공지아아아디
        private string _text;           // 텍스트
        private float _duration;        // 유지시간
        private bool _repeat;           // 반복 여부
        private float _repeatTimeGap;

        private bool _isDone;           // 완료되었는지 여부. 무조건 한 번 실행해야 한다는 보장은 없다.
        private bool _isExpired;        // 유지시간 초과했는지 여부.

        private float _repeatTime;      // 반복횟수

        public BroadcastType BroadcastType { get { return _type; } }
        public string BcId { get { return _bcId; } }
        public string Text { get { return _text; } }
        public float Duration { get { return _duration; } }
        public bool Repeat { get { return _repeat; } }
        public float RepeateTimeGap { get { return _repeatTimeGap; } set { _repeatTimeGap = value; } }

        /// <summary>
        /// 실행되었는지 여부
        /// </summary>
        public bool IsDone { get { return _isDone; } set { _isDone = value; } }

        /// <summary>
        /// 유지시간이 만료되었는지 여부
        /// </summary>
        public bool IsExpired { get { return _isExpired; } set { _isExpired = value; } }

        public float RepeatTime { get { return _repeatTime; } set { _repeatTime = value;} }

        /// <summary>
        /// Resets every field, so a reused instance starts not done, not expired and with a zero
        /// gap; repeatTime is 0 when omitted.
        /// </summary>
        public void Set(BroadcastType type, string bcId, string text, float duration, bool repeat, float repeatTime = 0)
        {
            _type = type;
            _bcId = bcId;
            _text = text;
            _duration = duration;
            _repeat = repeat;
            _repeatTimeGap = 0;
            _isDone = false;
            _isExpired = false;

            RepeatTime = repeatTime;
        }

        /// <summary>
        /// 화면에 표시될 수 있는지 여부
        /// </summary>
        public bool CanShow()
        {
            // Example: after SetRepeatDelay(3) this returns false until the gap is set back to
            // zero or below. Once SetDone is called it stays false until Set runs again.
            return !_isDone && _repeatTimeGap <= 0;
        }

        public void SetDone() { _isDone = true; }

        public void SetRepeatDelay(float repeatDelay)
        {
            _repeatTimeGap = repeatDelay;
        }
    }
}
