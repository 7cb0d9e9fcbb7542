/*
 * Animated shield widget with two forms, normal and heroic, that follow the active world map type.
 * Each enable re-runs InitState, which reads the map type from GamePhaseManager and fires the
 * matching init trigger. OnTransformNormal and OnTransformHeroic switch forms only when the
 * current form differs. A switch fires a transform trigger, shifts the widget's local X, plays a
 * sound and raises IsTransformAnimPlaying for one second.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GNBShield : GNBAnimationWidget
    {
        private bool _isTransformAnimPlaying = false;

        private bool _isNormal = true;

        public GNBShield()
        {
        }

        public bool IsNormal
        {
            get { return _isNormal; }
        }

        public bool IsTransformAnimPlaying
        {
            get { return _isTransformAnimPlaying; }
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GNBShield;
            base.Awake();
        }

        void OnEnable()
        {
            _isInit = false;
            InitState();
        }

        protected override void InitState()
        {
            base.InitState();

            // The form is set only when an Animator exists; otherwise _isNormal keeps its previous
            // value.
            if (_animator != null)
            {
                if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic)
                {
                    _isNormal = false;
                    _animator.SetTrigger("initHeroic");
                }
                else
                {
                    _isNormal = true;
                    _animator.SetTrigger("initNormal");
                }
            }
        }

        public void OnTransformNormal()
        {
            if (_isNormal == true)
            {
                return;
            }

            // The form flag flips even if no Animator was found, so the next call with the same
            // target returns early.
            TransformShield("transformNormal");
            _isNormal = true;
        }

        public void OnTransformHeroic()
        {
            if (_isNormal == false)
            {
                return;
            }

            TransformShield("transformHeroic");
            _isNormal = false;
        }

        private void TransformShield(string trigger)
        {
            if (_animator == null)
            {
                GetAnimator();
            }

            if (_animator != null)
            {
                _animator.SetTrigger(trigger);

                // The bool of the opposite transform is cleared on each switch. The normal form
                // sits at local X 0 and the heroic form 4 units to the left.
                if (trigger == "transformNormal")
                {
                    _animator.SetBool("transformHeroic", false);
                    transform.SetLocalPositionX(0);
                }
                else if (trigger == "transformHeroic")
                {
                    _animator.SetBool("transformNormal", false);
                    transform.SetLocalPositionX(-4);
                }

                _isTransformAnimPlaying = true;
                // Invoke calls OnFinishedTransform by name after a fixed one second, which clears
                // the playing flag; the timer is not tied to the clip's length.
                Invoke("OnFinishedTransform", 1.0f);
            }

            // The sound plays even when no Animator is found.
            SoundHelper.PlayUISound("sound_ui_worldmap_trans");
        }

        private void OnFinishedTransform()
        {
            _isTransformAnimPlaying = false;
        }
    }
}
