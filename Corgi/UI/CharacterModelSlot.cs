/*
 * Holds one character model in a slot. SetCharacter records the character's id and slot index,
 * loads the model by name and, when a class-mark sprite is assigned and model info exists for the
 * code, sets that mark. Reset clears the id and sets the index to -1.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterModelSlot : MonoBehaviour
	{
		public int index;
		public CharacterModelController _model;
		public UISprite classMarkBG;

		private string _characterId;
		private int _slotIndex;
		
		public int SlotIndex
		{
			get { return _slotIndex; }
		}
		
		public string CharacterId
		{
			get { return _characterId; }
		}
		
		public void Reset()
		{
			_slotIndex = -1;
			this._characterId = null;
		}
		
		public void SetCharacter(int index, CharacterItem charItem)
		{
			this._characterId = charItem.Id;
			this._slotIndex = index;
			
			// 모델링 갱신
			_model.ModelName = charItem.ModelName;

			// 클래스 마크
			if (classMarkBG != null && charItem != null)
			{
				SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(charItem.Code);
				if (modelInfo != null)
				{
					string markName = modelInfo.classMark;
					Singleton<UIAtlasManager>.Instance.SetUISprite(classMarkBG, CorgiConst.UI_CLASS_MARK, markName, true, 4f);
				}
			}
		}

		/// <summary>
		/// Turns on the model's special animation to mark the flagship.
		/// </summary>
		public void SetFlagship()
		{
			if (_model != null)
			{
				_model.SpecialAnimation = true;
			}
		}
	}
}
