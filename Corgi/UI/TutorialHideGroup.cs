/*
 * A tutorial command that hands itself to the popup manager for the given popup type so that
 * manager can hide a group; it does nothing when no such manager exists.
 */
namespace Corgi.UI
{
    public class TutorialHideGroup : TutorialCommand
    {
        public TutorialHideGroup() { }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteHideGroup(this);
            }
        }
    }
}
