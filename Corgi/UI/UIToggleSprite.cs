/*
 * Makes a UIButton act as a toggle by swapping its normalSprite between names read in Awake from
 * baseSprite and toggleSprite, with toggleSprite hidden at alpha 0. Components whose groupIndex
 * isn't -1 join a static list, and every toggle, on or off, resets the others that share its
 * groupIndex, giving radio-button behaviour.
 */
namespace Corgi.UI
{
	using UnityEngine;
	using System.Collections.Generic;

	public class UIToggleSprite : MonoBehaviour
	{
		public bool startToggled;
		public bool isSelectMode = false;
		public UISprite baseSprite;
		public UISprite toggleSprite;
		public int groupIndex = -1;

		string baseSpriteName;
		string toggleSpriteName;
		UIButton button;

		[HideInInspector]
		public bool isToggled;

		static List<UIToggleSprite> _list = new List<UIToggleSprite>();

		void Awake()
		{
			if (baseSprite != null)
			{
				baseSpriteName = baseSprite.spriteName;
				baseSprite.alpha = 1;

			}
			if (toggleSprite != null)
			{
				toggleSpriteName = toggleSprite.spriteName;
				toggleSprite.alpha = 0;
			}

			button = GetComponent<UIButton>();
			if (button != null)
			{
				button.onClick.Add(new EventDelegate(this, "OnClickButton"));
			}
			
			if(groupIndex != -1)
			{
				_list.Add(this);
			}
		}

		void Start()
		{
			if (startToggled)
			{
				OnToggle();
			}
		}
		void Reset()
		{
			// Clears the state and restores the base sprite without touching other group members.
			isToggled = false;
			if (button != null)
			{
				button.normalSprite = baseSpriteName;
			}
		}
		void OnToggle()
		{
			isToggled = !isToggled;
			if (isToggled)
			{
				if (button != null)
				{
					button.normalSprite = toggleSpriteName;
				}
			}
			else
			{
				if (button != null)
				{
					button.normalSprite = baseSpriteName;
				}
			}
			
			foreach(UIToggleSprite toggleSprite in _list)
			{
				if(toggleSprite.Equals(this))
					continue;

				if(toggleSprite.groupIndex == groupIndex)
				{
					toggleSprite.Reset();
				}
			}
		}

		void OnClickButton()
		{
			// In select mode a toggled button ignores clicks, so only a click on another member of
			// its group turns it off.
			if(isSelectMode && isToggled)
				return;

			OnToggle();
		}


	}
}
