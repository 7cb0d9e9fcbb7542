/*
 * Portrait widget: a sprite loaded by name from the portrait atlas, plus unit-type, flagship, role
 * and stamina indicators shown or hidden through alpha. Assigning PortraitName reloads the sprite
 * only when the name changes. Clear sets a placeholder sprite and hides the indicators.
 */
namespace Corgi.UI
{
using UnityEngine;
using Corgi.GameLogic;

public class UnitPortraitSprite : MonoBehaviour
{
	public UISprite portraitSprite;
	public UISprite unitTypeSprite;
	public UISprite flagshipSprite;
	public UISprite characterRoleTypeSprite;
	public UISprite staminaBar;
	public UISprite staminaBarBG;

	protected string _portraitName;
	
	public string PortraitName {
		get { return _portraitName; }
		
		set {
			// Setting the same name does nothing, so no atlas lookup happens.
			if (_portraitName != value) {
				_portraitName = value;
				SetPortrait();
			}
		}
	}

	private void Start()
	{
		SetUnitTypeSprite(UnitType.None);
	}

	public virtual void Clear()
	{
		// Uses a placeholder sprite name instead of null.
		PortraitName = CorgiConst.NULL_SPRITE;
		SetUnitTypeSprite(UnitType.None);
		SetFlagship(false);
		SetStaminaVisible(false);
	}

	public void SetPortrait()
	{
		if (portraitSprite != null) {
			Singleton<UIAtlasManager>.Instance.SetUISprite(portraitSprite, CorgiConst.UNIT_PORTRAIT, _portraitName);
		}
	}

	public void SetFlagship(bool isFlagship)
	{
		if (flagshipSprite != null) {
			flagshipSprite.alpha = isFlagship? 1 : 0;
		}
	}

	public void SetStamina(int currentStamina, int maxStamina)
	{
		if (staminaBar != null)
		{
			// The x scale is the fraction: 30 of 120 gives 0.25, and a max of zero gives an empty
			// bar.
			float percent =  (maxStamina != 0) ? (float)currentStamina / (float)maxStamina : 0;
			staminaBar.transform.localScale = new Vector3(percent, 1.0f, 1.0f);
			// Setting stamina always shows the bar; SetStaminaVisible(false) must come after this
			// call to hide it.
			SetStaminaVisible(true);
		}
	}
	
	public void SetStaminaVisible(bool visible)
	{
		// Unity's object test is false for null or destroyed sprites.
		if (staminaBar)
			staminaBar.alpha = visible ? 1 : 0;
			
		if (staminaBarBG)
			staminaBarBG.alpha = visible ? 1 : 0;
	}
	
	public virtual void SetUnitTypeSprite(UnitType unitType)
	{
		if (unitTypeSprite != null) {
			switch (unitType) {
			// Only monsters show the marker.
			case UnitType.Monster:
				unitTypeSprite.alpha = 1;
				break;
			case UnitType.None:
			case UnitType.Character:
			default:
				unitTypeSprite.alpha = 0;
				break;
			}
		}
	}

	public void SetCharacterRoleType(CharRoleType charRoleType, CharacterGrade charGrade)
	{
		if (characterRoleTypeSprite != null) {
			characterRoleTypeSprite.spriteName = SpriteNameStringHelper.CharacterRoleType(charRoleType, charGrade);
		}
	}
}
}
