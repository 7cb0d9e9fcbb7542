/*
 * Sets the tutorial manager's flag that pauses scene changes; TutorialResumeSceneChange clears it.
 */
namespace Corgi.UI
{
    public class TutorialPauseSceneChange : TutorialCommand
    {
        public TutorialPauseSceneChange() { }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialManager.Instance.PauseSceneChange = true;
        }
    }
}
