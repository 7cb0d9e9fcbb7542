/*
 * Shows a tab as selected or unselected by swapping its sprite name and label color. When a
 * UIButton is on the same object, its normalSprite is changed; otherwise
 * backgroundSprite.spriteName is set directly. nameLabel has to be assigned in either case.
 */
namespace Corgi.UI
{
	using Corgi;
	using UnityEngine;

	public class UITabButton : MonoBehaviour
	{
		public UISprite backgroundSprite;
		public UILabel nameLabel;
		public string selectSpriteName;
		public string unSelectSpriteName;
		public Color selectColor = Color.white;
		public Color unSelectColor = Color.gray;

		void Awake()
		{
   
		}

		public void SetTabButton(bool isSelected)
		{
			if (isSelected)
			{
				if (this.GetComponent<UIButton>() != null)
				{
					this.GetComponent<UIButton>().normalSprite = selectSpriteName;
				}
				else
				{
					backgroundSprite.spriteName = selectSpriteName;
				}
				nameLabel.color = selectColor;
			}
			else
			{
				if (this.GetComponent<UIButton>() != null)
				{
					this.GetComponent<UIButton>().normalSprite = unSelectSpriteName;
				}
				else
				{
					backgroundSprite.spriteName = unSelectSpriteName;
				}
				nameLabel.color = unSelectColor;
			}
		}
	}
}
