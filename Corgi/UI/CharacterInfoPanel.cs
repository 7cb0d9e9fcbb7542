/*
 * Shows one character's level, name with score, experience, stamina, role and class marks,
 * flagship state and exploration state in a panel, and turns its button clicks into requests or
 * dialogs. SetCharacterInfo stores the item in cachedCharacterItem. Every click handler reads that
 * field and returns early while it is null. When the character detail dialog is already open,
 * SetCharacterInfo refreshes it as well. The flagship request covers the screen until
 * OnSetFlagshipCallback removes the cover, disables the button and forwards the request to the
 * owner object.
 */
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterInfoPanel : PanelBase
	{
		public UISprite spriteRoleType;
		public UISprite spriteExpBar;
		public UISprite spriteStaminaBar;

		public CharacterClassMark classMark;
		public UILabel labelCharLevel;
		public UILabel labelCharName;
		public UILabel labelExp;
		public UILabel labelStamina;
		public UIButton flagshipButton;
		public UISprite spriteExploreFlag;
		public UILabel labelExploreState;
		public GameObject groupExpBar;
		public AdditionalLevelExpBar groupALVExpBar;
		public GameObject NewSkinObj;
		public UIButton SkinButton;
		public GameObject SkinLabel;
		
		/// <summary>
		/// Last item passed to SetCharacterInfo. It is null before the first call and after
		/// OnDestroy, and while null the click handlers do nothing.
		/// </summary>
		private CharacterItem cachedCharacterItem = null;
		
		void OnDestroy()
		{
			cachedCharacterItem = null;
		}
		
		/// <summary>
		/// Write-only switch for the flagship button's enabled state. It does nothing when no
		/// button is assigned.
		/// </summary>
		bool ActiveFlagshipButton
		{
			set
			{
				if (flagshipButton != null)
				{
					flagshipButton.isEnabled = value;
				}
			}
		}
		
		/// <summary>
		/// Hides or shows the exploration flag and label through their alpha rather than by
		/// deactivating them, so their objects stay active.
		/// </summary>
		bool ActiveExploreState
		{
			set
			{
				if (spriteExploreFlag != null)
				{
					spriteExploreFlag.alpha = value ? 1 : 0;
				}
				if (labelExploreState != null)
				{
					labelExploreState.alpha = value ? 1 : 0;
				}
			}
		}

		// 캐릭터의 정보 표시
		public void SetCharacterInfo(CharacterItem characterItem)
		{
			// Cached first so that later clicks and the open-dialog refresh below use this item.
			cachedCharacterItem = characterItem;
			
			string lvText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "lvText");
			labelCharLevel.text = CorgiString.Format("{0}.{1}", lvText, characterItem.Level.ToString());
			labelCharName.text = CorgiString.Format("{0} ({1} {2})", characterItem.Name, GameDataString.GetString("characterScore"), characterItem.CharacterScore.ToString()); 

			// Experience fraction within the current level; at max level the bar is simply full.
			// Example: Exp 30 of MaxExp 120 gives 0.25, shown below as 25%.
			spriteExpBar.fillAmount = characterItem.Level != characterItem.MaxLevel ? ((float)characterItem.Exp/(float)characterItem.MaxExp) : 1f;
			// The int cast truncates, so a fill of 0.999 shows 99% rather than 100%.
			labelExp.text = CorgiString.Format("{0}%", (int)(spriteExpBar.fillAmount * 100f));

			// At max level with additional levels enabled, the normal bar is hidden and the
			// additional-level bar shows AdditionalLevel and AdditionalExp. Otherwise the normal
			// bar shows and the additional one is hidden.
			if(characterItem.Level == characterItem.MaxLevel && Singleton<CorgiStaticData>.Instance.UseAdditionalLevel())
			{
				if(groupExpBar != null) 
				{
					groupExpBar.SetActive(false);
				}
				if(groupALVExpBar != null)
				{
					groupALVExpBar.SetVisible(true);
					groupALVExpBar.Set(characterItem.AdditionalLevel, characterItem.AdditionalExp);
				}
			}
			else
			{
				if(groupExpBar != null) 
				{
					groupExpBar.SetActive(true);
				}
				if(groupALVExpBar != null)
				{
					groupALVExpBar.SetVisible(false);
				}
			}

			// Example: 45 of 60 stamina gives a 0.75 fill and the text 45/60.
			spriteStaminaBar.fillAmount = (float)characterItem.CurStamina / (float)characterItem.MaxStamina;
			labelStamina.text = CorgiString.Format("{0}/{1}", characterItem.CurStamina, characterItem.MaxStamina);
			
			spriteRoleType.spriteName = SpriteNameStringHelper.CharacterRoleType(characterItem.CharRoleType, characterItem.CharacterGrade, false);

			// 클래스 마크
			if (classMark != null)
			{
				classMark.SetClassMark(characterItem.Code, 4f);
			}
			
			// The button is disabled for the current flagship, so only a different character can
			// be made flagship.
			if (characterItem.IsFlagShip)
			{
				ActiveFlagshipButton = false;
			}
			else
			{
				ActiveFlagshipButton = true;
			}
			
			// Hidden first so that a character without an ExploreId does not keep a previous
			// character's exploration marks.
			ActiveExploreState = false;
			if (characterItem.ExploreId != null)
			{
				ActiveExploreState = true;
				if (labelExploreState != null)
				{
					// The [999999]...[-] wrapper is an NGUI colour tag around the localized text.
					labelExploreState.text = CorgiString.Format("[999999]{0}[-]", GameDataString.GetString("ExploreTitlePlay"));
				}

				if (spriteExploreFlag != null)
				{
					string flagName = SpriteNameStringHelper.CharacterFlag(characterItem.CharType);
					Singleton<UIAtlasManager>.Instance.SetUISprite(spriteExploreFlag, CorgiConst.UNIT_PORTRAIT, flagName);
				}
			}
			
			// 캐릭터 정보창이 띄어져 있다면 
			CharacterInfoDialog dlg = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialog();
			// Only a dialog that is already open is refreshed. Opening it is left to
			// OnClickCharacterDetailButton.
			if(dlg != null && dlg.IsOpen)
			{
				dlg.Active = true;
				dlg.SetCharacterInfo(this.cachedCharacterItem);
				dlg.Open();
			}

			CheckSkin(CorgiLogicHelper.CheckSkinAvailable(this.cachedCharacterItem.Code));
		}

		/// <summary>
		/// Shows either the new-skin marker or the plain skin label, and switches the skin button
		/// sprite to match.
		/// </summary>
		void CheckSkin(bool isNewSkin)
		{
			SkinLabel.SetActive(!isNewSkin);
			NewSkinObj.SetActive(isNewSkin);
			// The default sprite is set first so that an earlier new-skin state does not linger.
			SkinButton.normalSprite = "btn_flag_skin";
			if (isNewSkin)
			{
				SkinButton.normalSprite = "btn_flag_skin2";
			}
		}

		// flageShip 설정
		public void OnClickFlagshipButton()
		{
			if (this.cachedCharacterItem == null)
			{
				return;
			}
			
			CorgiClient client = Singleton<CorgiClient>.Instance;
			// The screen cover blocks input until OnSetFlagshipCallback clears it.
			client.Request(new CharacterSetFlagShip(this.cachedCharacterItem.Id, OnSetFlagshipCallback));
			Singleton<GamePhaseManager>.Instance.ShowCover(true);
		}
		
		/// <summary>
		/// Runs when the flagship request completes. It does not inspect req and passes it on to
		/// the owner through SendMessage, which tolerates a missing receiver.
		/// </summary>
		private void OnSetFlagshipCallback(CorgiRequest req) 
		{
			Singleton<GamePhaseManager>.Instance.ShowCover(false);
			ActiveFlagshipButton = false;
			
			if (owner != null)
			{
				owner.SendMessage("OnSetFlagshipCallback", req, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// 캐릭터 상세 정보 창을 띄운다.
		public void OnClickCharacterDetailButton()
		{
			if (this.cachedCharacterItem == null)
			{
				return;
			}
			
			CharacterInfoDialog dlg = Singleton<GamePhaseManager>.Instance.GetCharacterInfoDialog();
			if (dlg != null)
			{
				dlg.Active = true;
				dlg.SetCharacterInfo(this.cachedCharacterItem);
				dlg.Open();
			}
		}
		
		// 스테미너 충전
		public void OnClickStaminaChargeButton()
		{
			if (cachedCharacterItem == null)
			{
				return;
			}

			// With full stamina only a notice is shown, and the stamina use dialog is not opened.
			if (cachedCharacterItem.CurStamina >= cachedCharacterItem.MaxStamina)
			{
				Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (dlg != null)
				{
					dlg.ShowDialog(GameDataString.GetString("DialogTextStaminaFull"), DialogType.OKOnly, null);
				}

				return;
			}

			UIStaminaUseDialog staminaUser = Singleton<GamePhaseManager>.Instance.GetStaminaUseDialog();
			if (staminaUser != null)
			{
				staminaUser.SetCharagerId(cachedCharacterItem.Id);
				staminaUser.Open();
			}
		}

		// 의상 상점
		public void OnClickSkilShopButton()
		{
			if (this.cachedCharacterItem == null)
			{
				return;
			}

			var dlg = Singleton<GamePhaseManager>.Instance.GetSkinShopDialog();
			if (dlg != null)
			{
				dlg.Active = true;
				dlg.Open();
				// Called after Open, with the cached character's code.
				dlg.StartWithCharacterCode(this.cachedCharacterItem.Code);

			}
		}
	}
}
