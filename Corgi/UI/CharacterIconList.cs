/*
 * Shows a row of character-type icons under a UIGrid by cloning a hidden template sprite once per
 * type. Each SetCharacterIcon call first destroys the previous clones, skips types that are not
 * purchasable except the value 99, and sets each clone's portrait sprite. Hide and IsVisible work
 * through the clones' alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterIconList : MonoBehaviour {
		public UIGrid grid = null;
		public UISprite baseSprite = null;
		List<UISprite> spriteIconList = new List<UISprite>();
		/// <summary>
		/// The template stays inactive so that only its clones show in the grid.
		/// </summary>
		void Awake() {
			if (baseSprite != null) {
				baseSprite.gameObject.SetActive(false);
			}
		}
		public void Init() {

			if (baseSprite != null) {
				baseSprite.gameObject.SetActive(false);
			}
		}
		public void Hide(bool isHide) {
			foreach (UISprite sprite in spriteIconList) {
				if (isHide == true) {
					sprite.alpha = 0;
				} else {
					sprite.alpha = 1;
				}
			}
		}
		/// <summary>
		/// DestroyImmediate removes the clones in the same frame rather than at the end of the
		/// frame.
		/// </summary>
		public void Clear() {
			foreach (UISprite sprite in spriteIconList) {
				GameObject.DestroyImmediate(sprite.gameObject);
			}
			spriteIconList.Clear();
		}
		/// <summary>
		/// isShortTooltip shrinks each icon to 0.86 scale, and repositionNow asks the grid to lay
		/// out the new children.
		/// </summary>
		public void SetCharacterIcon(List<CharacterType> chrTypeList, bool isShortTooltip = false) {
			Clear();
			for (int i = 0; i < chrTypeList.Count; i += 1) {
				CharacterType chrType = chrTypeList[i];
				if ((int)chrType != 99)
				{
					if (!CorgiLogicHelper.IsPurchasableCharacter(chrType))
					{
						continue;
					}
				}
				GameObject go = GameObject.Instantiate(baseSprite.gameObject) as GameObject;
				go.transform.parent = grid.transform;
				go.transform.localPosition = Vector3.zero;
				if (isShortTooltip) {
					go.transform.localScale = new Vector3(0.86f, 0.86f, 1f);
				} else {
					go.transform.localScale = Vector3.one;                    
				}
				go.SetActive(true);
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null) {
					spriteIconList.Add(sprite);
					string spriteName = SpriteNameStringHelper.CharacterTypeIcon(chrType);
					Singleton<UIAtlasManager>.Instance.SetUISprite(sprite, CorgiConst.UNIT_PORTRAIT, spriteName);
				}
			}
			grid.repositionNow = true;
		}
		/// <summary>
		/// Single-type version: makes at most one icon, always at full scale, and does not set
		/// repositionNow on the grid.
		/// </summary>
		public void SetCharacterIcon(CharacterType chrType) {
			Clear();
			if ((int)chrType != 99)
			{
				if (!CorgiLogicHelper.IsPurchasableCharacter(chrType))
				{
					return;
				}
			}
			GameObject go = GameObject.Instantiate(baseSprite.gameObject) as GameObject;
			go.transform.parent = grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) {
				spriteIconList.Add(sprite);
				string spriteName = SpriteNameStringHelper.CharacterTypeIcon(chrType);
				Singleton<UIAtlasManager>.Instance.SetUISprite(sprite, CorgiConst.UNIT_PORTRAIT, spriteName);
			}
		}
		/// <summary>
		/// True if any icon has alpha above zero; false when there are no icons.
		/// </summary>
		public bool IsVisible {
			get {
				foreach (UISprite sprite in spriteIconList) {
					if (sprite.alpha > 0) {
						return true;
					}
				}
				return false;
			}
		}
	}	
}
