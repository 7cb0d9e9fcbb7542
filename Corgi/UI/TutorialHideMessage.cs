/*
 * A tutorial command that hands itself to the popup manager for the given popup type to hide the
 * message, or does nothing without one.
 */
namespace Corgi.UI
{
    public class TutorialHideMessage : TutorialCommand
    {
        public TutorialHideMessage() { }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteHideMessage(this);
            }
        }
    }
}
