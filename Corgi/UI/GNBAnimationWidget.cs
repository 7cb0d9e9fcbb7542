/*
 * Base for animated navigation-bar widgets. It caches the Animator on the same object and fires a
 * "click" trigger when clicked. On open and close it moves the object between the UI layer and the
 * character layer. Every enable clears _isInit so that InitState runs again, and subclasses
 * override InitState to set their starting animation.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GNBAnimationWidget : UIWidgetRegister
    {
        protected Animator _animator;

        protected bool _isInit;

        public GNBAnimationWidget()
        {
        }

        void OnEnable()
        {
            _isInit = false;
            InitState();
        }

        protected virtual void InitState()
        {
            if (_isInit == true)
            {
                return;
            }

            _isInit = true;

            if (_animator == null)
            {
                GetAnimator();
            }
        }

        public virtual void Open()
        {
            CorgiArtTools.SetLayer(gameObject, CorgiLayer.UILayer, true);
        }

        public virtual void Close()
        {
            CorgiArtTools.SetLayer(gameObject, CorgiLayer.CharacterLayer, true);
        }

        public virtual void OnClick()
        {
            // The lookup is retried here because InitState may have run before an Animator was
            // found.
            if (_animator == null)
            {
                GetAnimator();
            }

            if (_animator != null)
            {
                _animator.SetTrigger("click");
            }
        }

        protected bool GetAnimator()
        {
            _animator = GetComponent<Animator>();

            return (_animator != null);
        }
    }
}
