using System.Globalization;
using UnityEngine;

namespace Corgi.UI
{
    // 2단계 튜토리얼 이후 다음으로 이동하게 하는 서브 커맨드
    public class TutorialNextTutorial : TutorialCommand
    {
        private float _delay;
        public float Delay { get { return _delay; } }

        /// <summary>
        /// Reads an optional delay in seconds from param0, parsed in the invariant culture's number
        /// format.
        /// </summary>
        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (result == false)
            {
                return false;
            }

            // 1st Param : Delay Time
            if (!string.IsNullOrEmpty(_spec.param0))
            {
                try
                {
                    _delay = float.Parse(_spec.param0, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Unparsable text falls back to 0. An empty param0 leaves the delay unchanged.
                    _delay = 0f;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Passes the delay to the popup manager that matches the given popup type.
        /// </summary>
        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null)
            {
                tutorialPopupManager.ExecuteNextTutorial(_delay);
            }
        }
    }
}
