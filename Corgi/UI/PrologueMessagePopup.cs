using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    /// <summary>
    /// The prologue's text over the world map. ShowMessage adds a line to the current page; a line
    /// marked as the page end makes the next ShowMessage start a new page. The prologue effects
    /// are made by the world map from the prefabs held here.
    /// </summary>
    public class PrologueMessagePopup : DialogBase
    {
        public GameObject prefabPrologueFx;
        public GameObject prefabPrologueFx2;

        [HideInInspector]
        public ParticleSystem prologueFxGo;
        [HideInInspector]
        public ParticleSystem prologueFxGo2;

        public UILabel labelMessage;
        public UISprite spriteCover;

        public float messageFadeTime = 0.5f;

        private bool _pageEnded = true;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ProlgoueMessagePopup;
            base.Awake();
        }

        public override void Open()
        {
            base.Open();

            _pageEnded = true;

            if (labelMessage != null)
                labelMessage.text = string.Empty;

            if (spriteCover != null)
                spriteCover.alpha = 0f;
        }

        public void ShowMessage(string message, bool isPageEnd)
        {
            if (labelMessage == null)
                return;

            if (_pageEnded || string.IsNullOrEmpty(labelMessage.text))
            {
                labelMessage.text = message;
                labelMessage.alpha = 0f;
                TweenAlpha.Begin(labelMessage.gameObject, messageFadeTime, 1f);
            }
            else
            {
                labelMessage.text = labelMessage.text + "\n" + message;
            }

            _pageEnded = isPageEnd;
        }

        /// <summary>
        /// Started by name from the world map: darkens the cover over the given seconds.
        /// </summary>
        IEnumerator CoverFadeIn(float duration)
        {
            if (spriteCover == null)
                yield break;

            TweenAlpha.Begin(spriteCover.gameObject, duration, 1f);
            yield return new WaitForSeconds(duration);
        }
    }
}
