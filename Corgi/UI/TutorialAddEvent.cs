/*
 * A tutorial step that reuses TutorialHighlight's parameter loading and passes itself to the popup
 * manager's ExecuteAddEvent. When no manager exists for the popup type, Execute does nothing.
 */
namespace Corgi.UI
{
    /// <summary>
    /// 특정 오브젝트에 이벤트 리스너를 등록.  ex) AddEvent_ObjectTagName_HighlightTargetName_EventType_EventOwner_FunctioinName_param
    /// </summary>
    public class TutorialAddEvent : TutorialHighlight
    {
        public TutorialAddEvent()
        {
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (manager != null)
            {
                manager.ExecuteAddEvent(this);
            }
        }
    }
}
