/*
 * Shows one party slot: a portrait, level and name text, and up to three skill icons, filled from
 * either an owned character or a partner. Each Set overload activates the object, marks it enabled
 * and caches identity fields. It then updates every assigned widget and skips the ones left
 * unassigned. Clear resets the identity and hides the object. isEnabled drives a cover button that
 * is shown only while the slot is disabled.
 */
namespace Corgi.UI
{
using UnityEngine;
using Corgi.GameLogic;

public class PartyCharacterInfo : MonoBehaviour
{
	public UnitPortraitSprite unitPortrait = null;
	public UILabel infoText = null;
	public BaseSlot skillSlot0 = null;
	public BaseSlot skillSlot1 = null;
	public BaseSlot skillSlot2 = null;
	public UIButton coverButton = null;
	
	/// <summary>
	/// -1 and null mean no unit is bound; Clear restores this for the code, id and name.
	/// </summary>
	private long _unitCode = -1;
	private string _unitId = null;
	private string _unitName = null;
	private string _portraitName = null;
	private int _stamina = -1;
	/// <summary>
	/// Stamina stays -1 until a character is set; partners set both values to 0.
	/// </summary>
	private int _maxStamina = -1;
	
	private bool _isEnabled = false;

	private void Start()
	{

	}

	private void Update()
	{

	}

	public long UnitCode {
		get { return _unitCode; }
		set { _unitCode = value; }
	}

	public string UnitId {
		get { return _unitId; }
		set { _unitId = value; }
	}

	public string UnitName {
		get { return _unitName; }
		set { _unitName = value; }
	}

	public string PortraitName {
		get { return _portraitName; }
		set { _portraitName = value; }
	}

	public int Stamina {
		get { return _stamina; }
		set { _stamina = value; }
	}

	public int MaxStamina {
		get { return _maxStamina; }
		set { _maxStamina = value; }
	}

	public bool isEnabled {
		get { return _isEnabled; }
		
		// Every assignment refreshes the cover button, even when the value doesn't change.
		set {
			_isEnabled = value;
			SetEnable();
		}
	}

	/// <summary>
	/// Stamina, portrait name and isEnabled keep their values; only the identity fields and
	/// visibility are reset.
	/// </summary>
	public void Clear()
	{
		UnitCode = -1;
		UnitId = null;
		UnitName = null;

		gameObject.SetActive(false);
	}

	/// <summary>
	/// A null character leaves the slot as it was instead of clearing it.
	/// </summary>
	public void Set(CharacterItem characterInst)
	{
		if (null == characterInst)
			return;
		
		gameObject.SetActive(true);
		isEnabled = true;

		UnitCode = characterInst.Code;
		UnitId = characterInst.Id;
		UnitName = characterInst.Name;
		
		Stamina = characterInst.CurStamina;
		MaxStamina = characterInst.MaxStamina;
		
		// Read once to pick the level-specific icon for each skill.
		int characterLevel = characterInst.Level;

		// The portrait name and stamina are pushed only when a portrait widget is assigned.
		if (null != unitPortrait) {
			PortraitName = characterInst.PortraitName;
			unitPortrait.PortraitName = PortraitName;
			unitPortrait.SetStamina(Stamina, MaxStamina);
		}

		// Level 12 gives "Lv. 12" on the first line and the name on the second.
		string infoString = "Lv. " + characterInst.Level + "\n" + characterInst.Name;
		if (null != infoText)
			infoText.text = infoString;
		
		// Each slot shows its skill's icon for the current level, or is cleared when that skill is
		// null.
		if (null != skillSlot0) {
			if (null != characterInst.Skill0)
				skillSlot0.SetIcon(characterInst.Skill0.GetIconName(characterLevel));
			else
				skillSlot0.Clear();
		}
		
		if (null != skillSlot1) {
			if (null != characterInst.Skill1)
				skillSlot1.SetIcon(characterInst.Skill1.GetIconName(characterLevel));
			else
				skillSlot1.Clear();
		}
		
		if (null != skillSlot2) {
			if (null != characterInst.Skill2)
				skillSlot2.SetIcon(characterInst.Skill2.GetIconName(characterLevel));
			else
				skillSlot2.Clear();
		}
	}
	
	/// <summary>
	/// Partner version: stamina isn't shown, and skill icons come from the partner by slot number
	/// instead of from skill objects.
	/// </summary>
	public void Set(Partner friendInst)
	{
		if (null == friendInst)
			return;
		
		gameObject.SetActive(true);
		isEnabled = true;

		UnitCode = friendInst.Code;
		UnitId = friendInst.Id;
		UnitName = friendInst.Name;
		// Both values read 0 for partners, and the portrait hides its stamina bar.
		Stamina = MaxStamina = 0;

		// Needs both the portrait widget and the partner's character; otherwise PortraitName keeps
		// its previous value.
		if (null != unitPortrait && null != friendInst.Character) {
			PortraitName = friendInst.Character.PortraitName;
			unitPortrait.PortraitName = friendInst.Character.PortraitName;
			unitPortrait.SetStaminaVisible(false);
		}

		// Uses the same two-line layout as the character text, with a partner tag in front.
		string infoString = "[친구] Lv. " + friendInst.Level + "\n" + friendInst.Name;
		if (null != infoText)
			infoText.text = infoString;
		
		if (null != skillSlot0) {
			// GetSkillIcon is called twice per slot, once to test for null and once to set the
			// icon.
			if (friendInst.GetSkillIcon(0) != null)
				skillSlot0.SetIcon(friendInst.GetSkillIcon(0));
			else
				skillSlot0.Clear();
		}
		
		if (null != skillSlot1) {
			if (friendInst.GetSkillIcon(1) != null)
				skillSlot1.SetIcon(friendInst.GetSkillIcon(1));
			else
				skillSlot1.Clear();
		}
		
		if (null != skillSlot2) {
			if (friendInst.GetSkillIcon(2) != null)
				skillSlot2.SetIcon(friendInst.GetSkillIcon(2));
			else
				skillSlot2.Clear();
		}
	}

	private void SetEnable()
	{
		if (null != coverButton) {
			// The cover is visible exactly when the slot is disabled.
			coverButton.gameObject.SetActive(false == _isEnabled);
		}
	}
}
}
