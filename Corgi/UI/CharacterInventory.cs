/*
 * Connects a selection scroll and a character slide panel that share one character list, keeps
 * both on the same character, and passes the chosen item to the owning scene manager. Init wires
 * both views back to this object. SetOwner must be called before any selection, because
 * UpdateCharacterScene calls the owner without a null check. SetCharacterList fills both views and
 * picks the default slot one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.UI {
	public class CharacterInventory : MonoBehaviour {
		public CharacterSelectScrollS2 characterSelectScroll;
		public CharacterSlidePanelS2 characterSlide;
		private CharacterSceneManager _owner;
		private List<CharacterItem> _charList;

		public void SetCharacterList(List<CharacterItem> charList){
			_charList = charList;

			SetCharacterSelectScroll();

			characterSlide.SetCharacterList(_charList);

			StartCoroutine(SetDefaultSelectSlot());
		}

		/// <summary>
		/// Defers the default selection by one frame, until after SetCharacterList has filled both
		/// views.
		/// </summary>
		IEnumerator SetDefaultSelectSlot(){
			yield return null;
			characterSelectScroll.SetDefaultSelectSlot();
		}

		public void SetOwner(CharacterSceneManager owner) {
			_owner = owner;
		}

		public void Init() {
			if (characterSlide != null) {
				characterSlide.SetCharacterInven(this);
			}
			if (characterSelectScroll != null) {
				characterSelectScroll.SetCharacterInven(this);
				characterSelectScroll.Init();
			}
		}

		public void Hide(bool isTrue) {
			if(characterSelectScroll != null){
				characterSelectScroll.Hide(isTrue);
			}
		}

		public void SetCharacterSelectScroll() {
			characterSelectScroll.UpdateCharacterByCS(_charList);
		}

		void ResetCharacterSelectScroll() {
			characterSelectScroll.Reset();
			for (int i = 0; i < _charList.Count; i++) {
				characterSelectScroll.AddCharacterSlot(i, _charList[i]);
			}
		}

		/// <summary>
		/// Finds the first character with a matching Id. If none matches, the slide is left
		/// unchanged, but the scroll is rebuilt from _charList in either case.
		/// </summary>
		public void OnSetFlagshipCallback(string charId) {
			int index = -1;
			for(int i=0; i<_charList.Count; i++) {
				if(_charList[i].Id == charId) {
					index = i;
					break;
				}
			}
			if(index != -1) {
				characterSlide.SetFlagship(index);
			}
			ResetCharacterSelectScroll();
		}

		public void UpdateSlideModel() {
			characterSelectScroll.UpdateCharacterPortrait();
			characterSlide.SetModel();
		}

		public void OnClickSelectCallBack(int Index) {
			if (characterSlide != null) {
				characterSlide.OpenCharacterIndex(Index);
			}
			UpdateCharacterScene(Index);
		}

		public void OnSlideModelCallback() {
			if (characterSelectScroll != null) {
				characterSelectScroll.SelectSlot(characterSlide.CurrentIndex);
			}
			UpdateCharacterScene(characterSlide.CurrentIndex);
		}

		/// <summary>
		/// Index must be within _charList. A null entry is ignored instead of reaching the owner.
		/// </summary>
		public void UpdateCharacterScene(int index) {
			CharacterItem item = _charList[index];
			if(item == null) {
				return;
			}
			_owner.UpdateCharacterInfo(item);
		}

		public void UpdateCharacterList(string characterId) {
			characterSelectScroll.UpdateCharacterList();
			characterSelectScroll.SelectSlot(characterId);
		}
	}
}
