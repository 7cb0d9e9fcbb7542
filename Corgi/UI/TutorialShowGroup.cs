/*
 * Uses the load of TutorialHideGroup but hands itself to the popup manager's show-group handler
 * instead of the hide handler.
 */
namespace Corgi.UI
{
    public class TutorialShowGroup : TutorialHideGroup
    {
        public TutorialShowGroup() { }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteShowGroup(this);
            }
        }
    }
}
