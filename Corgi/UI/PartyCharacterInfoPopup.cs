/*
 * Popup that fills its title, three skill slots, experience and stamina bars and stat viewer from
 * one CharacterItem. It switches the character model on and off with the popup's open state. On
 * Awake, if a camera prefab is assigned, it clones it under the nearest UIRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class PartyCharacterInfoPopup : PopupBase
	{	
		public CharacterAnimationModel mainModel;
		public UILabel TitleLabel;
		public List<InventorySlot> skillSlotList;

		public CharacterStatViewer statusViewer;

		public UISprite ExpBarSprite;
		public UISprite StBarSprite;
		public UILabel StTextLabel;
		public UILabel ExpTextLabel;

		public Camera prefabTopUICamera;

		protected override void Awake()
		{
			base.Awake();

			if (prefabTopUICamera != null)
			{
				GameObject _instantiated = GameObject.Instantiate(prefabTopUICamera.gameObject
					, Vector3.zero, Quaternion.identity) as GameObject;
				// The copy sits under the enclosing UIRoot with unit scale and zero local
				// position, so it lands at the root's origin.
				_instantiated.transform.parent = NGUITools.FindInParents<UIRoot>(gameObject).transform;
				_instantiated.transform.localScale = Vector3.one;
				_instantiated.transform.localPosition = Vector3.zero;
			}
		}

		public void SetCharacterInfo(CharacterItem character)
		{
			TitleLabel.text 	= string.Empty;
			// Each part is wrapped in its own colour tag pair. For level 12 this gives a white
			// "Lv.", then a mustard "12 ", then the name in white.
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_WHITE;
			TitleLabel.text 	+= "Lv.";
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_END;
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_MUSTARD;
			TitleLabel.text 	+= character.Level.ToString() + " ";
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_END;
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_WHITE;
			TitleLabel.text 	+= character.Name;
			TitleLabel.text 	+= CorgiColor.BBC_COLOR_END;


			// 캐릭터 액티브 스킬 3개를 보여주는 뷰 초기화.
			skillSlotList[0].SetItem(character.Skill0);
			// skillSlotList must hold at least three entries, or this indexing throws.
			skillSlotList[1].SetItem(character.Skill1);
			skillSlotList[2].SetItem(character.Skill2);

			// With 30 of 120 exp the bar fills to 0.25 and the label shows 25 %. The int cast
			// truncates, so 99.9 percent shows as 99 %.
			float expPercent =  (float)character.Exp / (float)character.MaxExp;
			
			ExpBarSprite.fillAmount = expPercent;
			ExpTextLabel.text 		= CorgiString.Format("{0} %", (int)(expPercent*100));
			StBarSprite.fillAmount 	= (float)character.CurStamina / (float)character.MaxStamina;
			StTextLabel.text 		= CorgiString.Format("{0}/{1}", character.CurStamina, character.MaxStamina);
		
			statusViewer.Set (character);
		}
		
		public override void Open()
		{
			base.Open();
			// 중요! 액티브 상태로 하지 않으면 Start 호출이 되지 않아 문제가된다.
			mainModel.gameObject.SetActive(true);			
		}
		
		public override void Close()
		{
			base.Close();
			mainModel.gameObject.SetActive(false);
		}
	
		public void OnClickChargeStaminaButton() {
		}
	}
}
