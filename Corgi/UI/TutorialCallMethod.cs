/*
 * A tutorial command that reads a method name from param0 and, when executed, hands itself to the
 * popup manager for the given popup type, which performs the call.
 */
namespace Corgi.UI
{
    // Call Method using string
    public class TutorialCallMethod : TutorialCommand
    {
        private string _methodName;
        public string MethodName { get { return _methodName; } }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (result == false)
            {
                return false;
            }

            // 1st Param : Method Name
            if (!string.IsNullOrEmpty(_spec.param0))
            {
                _methodName = _spec.param0;
            }
            else
            {
                // An empty or missing name fails the load, so every loaded command has a non-empty
                // MethodName.
                return false;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null)
            {
                tutorialPopupManager.ExecuteCallMethod(this);
            }
        }
    }
}
