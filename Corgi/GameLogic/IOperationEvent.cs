
namespace Corgi.GameLogic
{
        /// <summary>
        /// 운영툴 관련 이벤트 정보를 갖는 Interface
        /// </summary>
        public interface IOperationEvent
        {
            OperationEventType EventType { get; }
            int Modifier { get; }

            bool Load(JSONObject json);
            /// <summary>
            /// One overload checks against a filter code, the other takes none.
            /// </summary>
            bool IsAvailable(long filterCode);
            bool IsAvailable();
        }
}
