/*
 * Clears the scene-change pause flag before notifying the popup manager for the given popup type,
 * so the flag already reads false while the manager handles the resume.
 */
namespace Corgi.UI
{
    public class TutorialResumeSceneChange : TutorialPauseSceneChange
    {
        public TutorialResumeSceneChange() { }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialManager.Instance.PauseSceneChange = false;

            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteResumeSceneChange(this);
            }
        }
    }
}
