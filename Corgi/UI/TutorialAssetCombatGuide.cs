/*
 * Shows a combat guide that closes on a click made at least one second after Init. Closing hides
 * its children, moves it to the UI layer and advances the tutorial. _phase and _done make closing
 * happen only once.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialAssetCombatGuide : TutorialAsset
    {
        private int _phase = -1;
        [SerializeField] private UILabel combatOrderLabel;
        [SerializeField] private UILabel defendLabel;
        [SerializeField] private UILabel skill0Label;
        [SerializeField] private UILabel skipLabel;
        [SerializeField] private UILabel aggroLabel;

        long startTimeStamp;
        long endTimeStamp;

        protected override void Awake()
        {
            if (_init == true)
            {
                return;
            }
            base.Awake();
        }


        public override void Init(TutorialPopupType tutorialPopupType)
        {
            if (_init == true)
            {
                return;
            }

            base.Init(tutorialPopupType);

            _phase = 0;
            startTimeStamp = endTimeStamp = CorgiTime.GetUtcNowMillisOffset();
        }

        public void OnClick()
        {
            if (_init == false)
            {
                return;
            }
            
            endTimeStamp   = CorgiTime.GetUtcNowMillisOffset();
            // A tap within the first second is ignored; for example, a click at 800 ms leaves the
            // guide open.
            if (endTimeStamp - startTimeStamp >= 1000L)
            {
                CloseCombatGuide();
            }
        }

        public void CloseCombatGuide()
        {
            // Called directly, this skips the one-second delay but still needs phase 0, so before
            // Init or after closing it does nothing.
            if (_done == true || _phase != 0)
            {
                return;
            }

            _phase  = 1;
            _done   = true;

            if (base.gameObject != null)
            {
                CorgiArtTools.SetLayer(base.gameObject, CorgiLayer.UILayer, true);
                CorgiArtTools.SetActiveAllChildren(base.gameObject, false);
            }

            NextTutorial();
        }
    }
}
