/*
 * A tutorial command that keeps param0, when non-empty, as TagComment. Unlike the method-call
 * command, an empty param0 does not fail Load; it only leaves TagComment null.
 */
namespace Corgi.UI
{
    public class TutorialCommandTag : TutorialCommand
    {
        private string _tagComment;
        public string TagComment { get { return _tagComment; } }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (result == false)
            {
                return false;
            }

            // 1st Param : Tag Comment
            if (!string.IsNullOrEmpty(_spec.param0))
            {
                _tagComment = _spec.param0;
            }

            return true;
        }

        // 아무 기능도 수행하지 않음.
        public override void Execute(TutorialPopupType popupType)
        {
        }
    }
}
