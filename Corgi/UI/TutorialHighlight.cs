using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 특정 오브젝트를 하이라이트 시킴 . ex) Highlight_ObjectTagName_HighlightTargetType
    /// </summary>
    public class TutorialHighlight : TutorialCommand
    {
		// HighlightTag에 지정해 놓은 문자열
		protected string _tutorialObjectTag;
		// 튜토리얼 하이라이트 오브젝트에 달려있는 컴포넌트 ex) TA_......
        protected TutorialHighlightTargetType _highlightTargetType;
        // 튜토리얼용 이벤트 트리거인지
        protected TutorialEventType _eventType;
        protected string _methodName;
        protected string _eventOwner;

        public TutorialHighlight()
        {
        }

        /// <summary>
        /// 튜토리얼 하이라이트 오브젝트가 가지고 있는 이름
        /// </summary>
        public string ObjectTagName
        {
            get { return _tutorialObjectTag; }
        }

        /// <summary>
        /// 튜토리얼 하이라이트 오브젝트에 달려있는 컴포넌트.
        /// </summary>
        public TutorialHighlightTargetType HighlightTargetType
        {
            get { return _highlightTargetType; }
        }

        /// <summary>
        /// 이벤트 트리거 타입. EventTrigger, TutorialEventTrigger 중 어떤 걸 사용하는지. 튜토리얼에서 별도로 생성하는 것만 TutorialEventTrigger
        /// </summary>
        public TutorialEventType EventType
        {
            get { return _eventType; }
        }

        /// <summary>
        /// 하이라이트 오브젝트에 달려 있는 이벤트 트리거에 등록할 메서드 이름
        /// </summary>
        public string EventMethodName
        {
            get { return _methodName; }
        }

        /// <summary>
        /// 이벤트 메서드를 구현한 컴포넌트의 이름(owner)
        /// </summary>
        public string EventOwner
        {
            get { return _eventOwner; }
        }

        /// <summary>
        /// param0 (object tag) and param1 (target type) are required. param2 is not read here;
        /// TutorialHighlightInventorySlot uses it. param3 (event owner) and param4 (event type) are
        /// optional.
        /// </summary>
        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param0))
            {
                _tutorialObjectTag = _spec.param0;
            }
            else
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param1))
            {
                _highlightTargetType = (TutorialHighlightTargetType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialHighlightTargetType), _spec.param1);
            }
            else
            {
                return false;
            }

            // Without an owner, EventOwner stays null.
            if(!string.IsNullOrEmpty(_spec.param3))
            {
                _eventOwner = _spec.param3;
            }

            // param5 is read only when an event type is present. Without param4, _eventType keeps
            // the enum's default value and EventMethodName stays null.
            if (!string.IsNullOrEmpty(_spec.param4))
            {
                _eventType = (TutorialEventType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialEventType), _spec.param4);
                _methodName = _spec.param5;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if(manager != null)
            {
                manager.ExecuteHighlight(this);
            }
        }

        /// <summary>
        /// Dispatched the same way as Execute, so it is skipped when no popup manager exists for
        /// popupType.
        /// </summary>
        public override void Rollback(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (manager != null)
            {
                manager.RollbackHighlight(this);
            }
        }
    }
}
