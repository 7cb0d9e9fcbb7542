using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 에니메이션으로 Open 되는 배너. 
    /// 
    /// 애니메이션 종료시점에는 _animationFinished = true; 로 설정한다.
    /// </summary>
    public abstract class AnimationBanner : PopupBase
    {
        protected Animator _animator;
        protected bool _animationFinished; //animation done token
        public bool Finished { get => _animationFinished;
            set { _animationFinished = value; } }

        protected override void Awake()
        {
            base.Awake(); //누락 금지
            _animator = GetComponent<Animator>();
        }
        
        //Animator component 이용해서 show trigger 발생
        public void Show()
        {
            Open();
            if (_animator != null)
            {
                _animator.SetTrigger("show");
            }
        }

        public void Hide()
        {
            Close();
            if (_animator != null)
            {
                _animator.SetTrigger("hide");
            }

        }

        /// <summary>
        /// 애니메이션 요건에 이를 호출하기 바람.
        /// </summary>
        public void OnAnimationBannerFinished()
        {
            // Nothing here ever sets the flag back to false. After the first finish, Finished
            // stays true until the setter clears it.
            _animationFinished = true;
        }
    }
}
