/*
 * Switches the left and right navigation arrows between the character page and the inventory page,
 * and plays press feedback on the matching side. Character page actions drive the right-side tween
 * object and inventory actions drive the left one. A press enables both TweenAlpha and
 * TweenPosition, and a release disables them and puts alpha back to 1 and the position back to
 * zero, so the next press starts from rest.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterSlideNavigation : MonoBehaviour
	{
		public UISprite spriteLeftArrow;
		public UISprite spriteRightArrow;

		public GameObject tweenLeft;
		public GameObject tweenRight;

		void Awake()
		{
			// Tweens start disabled so nothing animates until a press.
			tweenLeft.GetComponent<TweenAlpha>().enabled = false;
			tweenLeft.GetComponent<TweenPosition>().enabled = false;
			tweenRight.GetComponent<TweenAlpha>().enabled = false;
			tweenRight.GetComponent<TweenPosition>().enabled = false;
		}

		void Start()
		{
			// Same arrow state as ActiveCharacterPage.
			spriteLeftArrow.enabled = false;
			spriteRightArrow.enabled = true;
		}

		public void ActiveCharacterPage()
		{
			spriteLeftArrow.enabled = false;
			spriteRightArrow.enabled = true;
		}

		public void ActiveInventoryPage()
		{
			spriteLeftArrow.enabled = true;
			spriteRightArrow.enabled = false;
		}

		public void OnPressCharacterPage()
		{
			tweenRight.GetComponent<TweenAlpha>().enabled = true;
			tweenRight.GetComponent<TweenPosition>().enabled = true;
		}

		public void OnReleaseCharacterPage()
		{
			tweenRight.GetComponent<TweenAlpha>().enabled = false;
			tweenRight.GetComponent<TweenPosition>().enabled = false;

			// Disabling a tween leaves its last values, so alpha and position are reset by hand.
			tweenRight.GetComponent<UIWidget>().alpha = 1;
			tweenRight.transform.localPosition = Vector3.zero;
		}

		public void OnPressInventoryPage()
		{
			tweenLeft.GetComponent<TweenAlpha>().enabled = true;
			tweenLeft.GetComponent<TweenPosition>().enabled = true;
		}

		public void OnReleaseInventoryPage()
		{
			tweenLeft.GetComponent<TweenAlpha>().enabled = false;
			tweenLeft.GetComponent<TweenPosition>().enabled = false;

			tweenLeft.GetComponent<UIWidget>().alpha = 1;
			tweenLeft.transform.localPosition = Vector3.zero;
		}
	}
}
