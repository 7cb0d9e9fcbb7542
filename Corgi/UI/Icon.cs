/*
 * Base MonoBehaviour for a sprite icon with an optional background; it sets the sprite name
 * through the atlas manager and fades both sprites together.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class Icon : MonoBehaviour
    {
        public UISprite iconSprite;
        public UISprite iconBG;
        public bool ShowBG = true;

        public virtual void SetAlpha(float alpha)
        {
            if (iconSprite != null)
            {
                iconSprite.alpha = alpha;
            }
            if (iconBG != null)
            {
                iconBG.alpha = alpha;
            }
        }

        public void SetIcon(string iconName)
        {
            if (iconSprite != null)
            {
                iconSprite.enabled = true;
				UIAtlasManager.Instance.SetIconSprite (iconSprite, iconName);

                SetIconBG();
            }
        }

        public void SetIconBG()
        {
            if (iconBG != null)
            {
                // ShowBG only switches alpha between fully visible and hidden; SetIcon calls this
                // after each sprite change, so the background alpha is reapplied.
                iconBG.alpha = ShowBG ? 1.0f : 0.0f;
            }
        }
    }
}
