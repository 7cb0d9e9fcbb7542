/*
 * Teaches a long press on a unit. Init shows the touch button and two animations; pressing hides
 * the touch hint, and releasing, clicking or moving out brings it back. OnPressingUnit completes
 * the step by hiding everything, passing the button id to the combat scene manager and then
 * advancing the tutorial. Every handler checks _done and phase 0, so nothing reacts before Init or
 * after completion.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialAssetLongTouch : TutorialAsset
    {
        private int _phase = -1;
        [SerializeField] private UIButtonIDEx longTouchButton;
        [SerializeField] private Animator longTouchAnimation;
        [SerializeField] private Animator longKeyAnimation;
        
        /// <summary>
        /// Keeps the widgets hidden until Init. If Init already ran, Awake returns early so it does
        /// not hide what Init showed.
        /// </summary>
        protected override void Awake()
        {
            if (_init == true)
            {
                return;
            }
            base.Awake();

            if (longTouchButton != null)
            {
                longTouchButton.gameObject.SetActive(false);
            }

            if (longTouchAnimation != null)
            {
                longTouchAnimation.gameObject.SetActive(false);
            }

            if (longKeyAnimation != null)
            {
                longKeyAnimation.gameObject.SetActive(false);
            }

        }

        public override void Init(TutorialPopupType tutorialPopupType)
        {
            if (_init == true)
            {
                return;
            }

            base.Init(tutorialPopupType);

            _phase = 0;
            if (longTouchButton != null)
            {
                longTouchButton.gameObject.SetActive(true);
            }
            if (longTouchAnimation != null)
            {
                longTouchAnimation.gameObject.SetActive(true);
            }
            if (longKeyAnimation != null)
            {
                longKeyAnimation.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only the hint animation toggles with the press; the button and the key animation stay
        /// visible.
        /// </summary>
        public void OnPress()
        {
            if (_done == true || _phase != 0)
            {
                return;
            }

            if (longTouchAnimation != null)
            {
                longTouchAnimation.gameObject.SetActive(false);
            }
        }

        public void OnRelease()
        {
            if (_done == true || _phase != 0)
            {
                return;
            }

            if (longTouchAnimation != null)
            {
                longTouchAnimation.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Clicking and moving out both count as a release, so the hint comes back whenever the
        /// press ends.
        /// </summary>
        public void OnClick()
        {
            OnRelease();
        }

        public void OnMouseOut()
        {
            OnRelease();
        }

        public void OnPressingUnit(int buttonId)
        {
            if (_done == true || _phase != 0)
            {
                return;
            }

            // Setting these first makes completion run once; any later press returns at the guard
            // and is no longer forwarded from here.
            _phase = 1;
            _done = true;

            if (longTouchButton != null)
            {
                longTouchButton.gameObject.SetActive(false);
            }

            if (longTouchAnimation != null)
            {
                longTouchAnimation.enabled = false;
                longTouchAnimation.gameObject.SetActive(false);
            }

            if (longKeyAnimation != null)
            {
                longKeyAnimation.enabled = false;
                longKeyAnimation.gameObject.SetActive(false);
            }

            if (base.gameObject != null)
            {
                CorgiArtTools.SetLayer(base.gameObject, CorgiLayer.UILayer, true);
                CorgiArtTools.SetActiveAllChildren(base.gameObject, false);
            }

            CombatSceneManager CSM = Singleton<GamePhaseManager>.Instance.GetSceneManager<CombatSceneManager>();
            if (CSM != null)
            {
                // The press is forwarded to the combat scene after the tutorial visuals are hidden
                // and before the tutorial advances.
                CSM.OnPressingUnit(buttonId);
            }

            NextTutorial();
        }
    }
}
