/*
 * Tutorial command that opens, rather than closes, the widget named by the _widgetType it inherits
 * from the close-widget command.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialCommandOpenWidget : TutorialCommandCloseWidget
    {
        public override void Execute(TutorialPopupType popupType)
        {
            Singleton<GamePhaseManager>.Instance.OpenWidget(_widgetType);
        }
    }
}
