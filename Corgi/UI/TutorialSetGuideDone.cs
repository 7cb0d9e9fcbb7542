/*
 * Marks a guide done or not done through GuideManager, using a guide code from param0 and a flag
 * from param1. An empty param0 leaves the code at -1, which makes Execute skip the call; an empty
 * param1 leaves the flag true. A value that is present but cannot be parsed as a long or a bool
 * fails the load.
 */
using System;

namespace Corgi.UI
{
    public class TutorialSetGuideDone : TutorialCommand
    {
        private long _guideCode = -1;
        private bool _guideDone = true;

        public TutorialSetGuideDone() { }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            if (!String.IsNullOrEmpty(_spec.param0) && 
                !long.TryParse(_spec.param0, out _guideCode)) {
                return false;
            }

            if (!String.IsNullOrEmpty(_spec.param1) && !bool.TryParse(_spec.param1, out _guideDone)) {
                return false;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            if (_guideCode != -1) {
                GuideManager.Instance.SetGuideDone(_guideCode, _guideDone);
            }
        }
    }
}
