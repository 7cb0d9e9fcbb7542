/*
 * Switches a tab button between its selected and unselected looks, and turns its click handling on
 * or off. SetTabButton swaps the background sprite, the label colour and, when a UIButton
 * component exists, that button's normal sprite, all as one set.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class SocialTabButton : MonoBehaviour {

		public UISprite backgroundSprite;
		public UILabel nameLabel;
		public string selectSpriteName;
		public string unSelectSpriteName;
		public Color selectColor = Color.white;
		public Color unSelectColor = Color.gray;

		void Awake() {
		}

		/// <summary>
		/// The UIButton is looked up on each call, so a tab without one still gets its sprite and
		/// label changed; SetEnabled does nothing in that case.
		/// </summary>
		public void SetTabButton(bool isSelected) {
			UIButton button = this.GetComponent<UIButton>();
			if(isSelected) {
				this.backgroundSprite.spriteName = this.selectSpriteName;
                if (button != null)
                {
                    button.normalSprite = this.selectSpriteName;
                }
				this.nameLabel.color = this.selectColor;
			}
			else {
				this.backgroundSprite.spriteName = this.unSelectSpriteName;
                if (button != null)
                {
                    button.normalSprite = this.unSelectSpriteName;
                }
                this.nameLabel.color = this.unSelectColor;
			}
		}

		public void SetEnabled(bool enabled) {
			UIButton button = this.GetComponent<UIButton>();
            if (button != null)
                button.isEnabled = enabled;
		}
	}
}
