/*
 * Highlight that Open shows by activating its object and pulsing its sprite's alpha up to 1 in a
 * ping-pong tween of 0.8 seconds. Close hides it by deactivating the object. The sprite is fetched
 * once in Awake.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GNBSelector : MonoBehaviour
    {
        private UISprite _selectedSprite;
        private UITweener _tween;

        public GNBSelector()
        {
        }

        void Awake()
        {
            _selectedSprite = GetComponent<UISprite>();
        }

        private void OnDestroy()
        {
            _tween = null;
        }

        public void Open()
        {
            gameObject.SetActive(true);

            if (_selectedSprite != null)
            {
                // Alpha is reset to 0.2 first, so each Open starts the pulse from the same low
                // value.
                _selectedSprite.alpha = 0.2f;
                _tween = TweenAlpha.Begin(_selectedSprite.gameObject, 0.8f, 1f);
                if (_tween != null)
                {
                    _tween.style = UITweener.Style.PingPong;
                    _tween.method = UITweener.Method.EaseIn;
                }
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
