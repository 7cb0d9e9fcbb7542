/*
 * Shows a page number, dims the back arrow on the first page and the forward arrow on the last,
 * and replays a scale tween whenever the page or the page count changes.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CharacterPageIndicator : MonoBehaviour
    {
        public UISprite[] SpriteArrowList;
        public UILabel LabelPageNum;
        public TweenScale tweenScale;
        private int _current = 1;
        private int _maxCount = 1;

        private void Start()
        {
            CurrentPage = 0;
        }
        /// <summary>
        /// The setter stores a zero-based value and the getter adds one, so assigning 2 displays 3.
        /// Start assigns 0, which differs from the initial 1 and so refreshes the display to page
        /// 1.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return _current + 1;
            }
            set
            {
                if (_current != value)
                {
                    _current = value;
                    SetIndicatorPage();
                }
            }
        }

        public int MaxPage
        {
            get
            {
                return _maxCount;
            }
            set
            {
                if (_maxCount != value)
                {
                    _maxCount = value;
                    SetIndicatorPage();
                }
            }
        }

        private void SetIndicatorPage()
        {
            if (LabelPageNum != null)
            {
                LabelPageNum.text = CorgiString.Format("{0}", CurrentPage);
            }

            foreach (UISprite spriteArrow in SpriteArrowList)
            {
                spriteArrow.alpha = 1f;
            }

            // SpriteArrowList needs at least two entries: index 0 is dimmed on page 1, and index 1
            // is dimmed when the displayed page reaches MaxPage.
            if (CurrentPage == 1)
            {
                if (SpriteArrowList[0] != null)
                {
                    SpriteArrowList[0].alpha = 0.45f;
                }
            }
            if (CurrentPage >= MaxPage)
            {
                if (SpriteArrowList[1] != null)
                {
                    SpriteArrowList[1].alpha = 0.45f;
                }
            }
            if (tweenScale != null)
            {
                tweenScale.ResetToBeginning();
                tweenScale.enabled = true;
            }
        }
    }
}
