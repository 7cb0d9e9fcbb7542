/*
 * Fills one dialog with information on a combat unit, either a monster or a character, and sizes
 * the dialog to fit. Each SetInfo overload switches which info box is active, fills the portrait
 * and either the grade or the slots, and moves the dialog body. It then builds the list of ongoing
 * effects through SetContinousList and passes that list's entry count to SetHeight.
 * activeCharacterInst records whether a character is shown: SetHeight, Open, OnOpenComplete and
 * the skill-slot handler all read it, and Close and the monster overload set it to null. The prev
 * and next buttons page the effect list and resize the dialog again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CombatUnitInfoDialog : DialogBase
	{
		/// <summary>
		/// These are the heights before the effect list and paging buttons are added. SetHeight
		/// uses the character height whenever activeCharacterInst is set.
		/// </summary>
		private const int BASE_HEIGHT_MONSTER_DIALOG = 370;
		private const int BASE_HEIGHT_CHARACTER_DIALOG = 710;

		public GameObject MonsterInfoBox;
		public GameObject CharacterInfoBox;

		public UnitPortraitSprite unitPortrait;
		public UILabel unitDescription;
		public ContinousList unitContinousList;

		public MonsterGrade monsterGrade;
		public UILabel monsterGradeText;

		public CharacterStatViewer charStatInfo;
		public InventorySlot charRelicSlot;
		public InventorySlot[] charSkillSlots;
		public PassiveSlot[] charPassiveSlots;
		public Transform statBox;
		public UIPanel characterInfoTextPanel;
		public UIPanel characterPassiveTextPanel;

		public UIButton prevButton;
		public UIButton nextButton;

		private CharacterItem activeCharacterInst;

		/// <summary>
		/// Local positions for the effect list. It sits lower under the character box, which is
		/// taller than the monster box.
		/// </summary>
		private Vector3 POS_MONSTER_CONTINOUS_LIST = new Vector3( -268f, -386, 0f);
		private Vector3 POS_CHARACTER_CONTINOUS_LIST = new Vector3(-268f, -710, 0f);
		private Vector3 POS_STAT_BOX = new Vector3(0f, 0f, 0f);

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.CombatUnitInfoDialog;
			base.Awake();

			if (charRelicSlot != null) { 
				charRelicSlot.IsRelic = true;
			}
		}

		public override void Close()
		{
			base.Close();
			// Clearing it here keeps the next Open from reopening the stat viewer for a character
			// that is no longer shown.
			activeCharacterInst = null;
		}

		public override void Open ()
		{
			base.Open();

			// The stat viewer is opened, and later completed, together with the dialog only while
			// a character is shown.
			if (activeCharacterInst != null && charStatInfo != null) {
				charStatInfo.Open();
			}
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			if (activeCharacterInst != null && charStatInfo != null) {
				charStatInfo.OnOpenComplete();
			}
		}

		public void SetInfo(Corgi.GameLogic.Monster monster)
		{
			if (monster == null)
				return;

			// This must be cleared before SetHeight below, or SetHeight would pick the character
			// base height for a monster.
			activeCharacterInst = null;
			if (MonsterInfoBox != null) {
				MonsterInfoBox.SetActive(true);
			}
			if (CharacterInfoBox != null) {
				CharacterInfoBox.SetActive(false);
			}

			if (unitPortrait != null) {
				unitPortrait.PortraitName = monster.PortraitName;
				unitPortrait.SetCharacterRoleType(CharRoleType.None, CharacterGrade.C);
			}

			if (monsterGrade != null) {
				monsterGrade.Grade = monster.SpecUnitGrade;
			}
			if (monsterGradeText != null) {
				monsterGradeText.text = GameDataString.GetMonsterGrade(monster.SpecUnitGrade);
			}

			if (unitDescription != null) {
				unitDescription.text = monster.Desc;
			}

			if (dialogBody != null) { 
				dialogBody.SetLocalPositionY(520f);
			}

			int continousCount = SetContinousList(monster, POS_MONSTER_CONTINOUS_LIST);
			SetHeight(continousCount);
		}

		/// <summary>
		/// Adds 50 to the base height for the paging buttons when the list has several pages, and
		/// adds the list height plus 15 when it has any entries. Example: a monster with a
		/// multi-page list whose GetHeight is 120 gets 370 + 50 + 120 + 15 = 555. With no entries
		/// the buttons are hidden and the height stays 370. Nothing changes when no list is
		/// assigned.
		/// </summary>
		private void SetHeight(int continousCount)
		{
			if (unitContinousList != null) {
				int height = 0;

				if (continousCount == 0 || !unitContinousList.HasMultiPage()) {
					if (prevButton != null) {
						prevButton.gameObject.SetActive(false);
					}
					if (nextButton != null) { 
						nextButton.gameObject.SetActive(false);
					}
				} else {
					height += 50;

					if (prevButton != null) {
						prevButton.gameObject.SetActive(true);
						prevButton.isEnabled = unitContinousList.HasPrevPage();
					}

					if (nextButton != null) {
						nextButton.gameObject.SetActive(true);
						nextButton.isEnabled = unitContinousList.HasNextPage();
					}
				}

				if (continousCount > 0) {
					height += (int)unitContinousList.GetHeight() + 15;
				}

				int baseHeight = (activeCharacterInst != null) ? (BASE_HEIGHT_CHARACTER_DIALOG) : (BASE_HEIGHT_MONSTER_DIALOG);
				Height = baseHeight + height;
			}
		}

		public void SetInfo(Corgi.GameLogic.Character charInst)
		{
			if (charInst == null)
				return;

			if (MonsterInfoBox != null) {
				MonsterInfoBox.SetActive(false);
			}
			if (CharacterInfoBox != null) {
				CharacterInfoBox.SetActive(true);
			}

			var charData = charInst.CharacterItem;
			// This is set before the effect list and SetHeight run, so the character base height
			// applies and Open knows to open the stat viewer.
			activeCharacterInst = charData;

			if (unitPortrait != null) {
				unitPortrait.PortraitName = charData.PortraitName;
				unitPortrait.SetCharacterRoleType(charData.CharRoleType, charData.CharacterGrade);
			}

			// The slot is always cleared and refilled only when the character has a RelicSkill.
			if (charRelicSlot != null) {
				charRelicSlot.Clear();
				if (charInst.RelicSkill != null && charInst.RelicSkill.Relic != null) {
					charRelicSlot.SetItem(charInst.RelicSkill.Relic);
				}
			}

			// Slot i shows skill book i. Each slot is cleared first, so a missing book leaves it
			// blank instead of showing the previous character's item.
			for (int i = 0; i < charSkillSlots.Length; i++)
			{
				var charSkillSlot = charSkillSlots[i];
				if (charSkillSlot != null) {
					charSkillSlot.Clear();
					var skillBook = charData.GetSkillBook(i);
					if (skillBook != null) {
						charSkillSlot.SetItem(skillBook);
					}
				}
			}

			var passiveList = charData.PassiveList;
			// Passive slot i reads entry i of PassiveList. An id with no "skillInfo" spec leaves
			// its slot cleared.
			for (int i = 0; i < charPassiveSlots.Length; i++)
			{
				var passiveSlot = charPassiveSlots[i];
				if (passiveSlot != null) {
					passiveSlot.Clear();
					var passiveId = passiveList[i];
					var passiveSpec = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", passiveId);
					if (passiveSpec == null) {
						continue;
					}
					passiveSlot.SetItem(charData, passiveSpec);
				}
			}

			if (charStatInfo != null) {
				// The viewer is given both the item data and the combat instance, then opened
				// right away.
				charStatInfo.SetInCombat(charData, charInst);
				charStatInfo.Open();
			}

			if (dialogBody != null) {
				dialogBody.SetLocalPositionY(580f);
			}

			int continousCount = SetContinousList(charInst, POS_CHARACTER_CONTINOUS_LIST);
			SetHeight(continousCount);
		}

		/// <summary>
		/// Rebuilds the effect list from index 0 and returns how many entries it set. A casting
		/// entry and a channeling entry come first, each only when CurAction is present. Visible
		/// auras, deduplicated by SkillInst, are then merged with buffs and debuffs and sorted by
		/// ContinuousSortingManager. Invisible entries are skipped, so curIndex counts only the
		/// rows shown.
		/// </summary>
		private int SetContinousList(IUnit unit, Vector3 pos)
		{
			if (unitContinousList == null) {
				return 0;
			}

			var buffList = unit.BuffList;
			var debuffList = unit.DebuffList;
			var auraList = unit.AuraList;

			unitContinousList.Clear();
			unitContinousList.transform.localPosition = pos;

			int curIndex = 0;

			if (unit.IsCasting)
			{
				var action = unit.CurAction;
				if (action != null) {
					bool interruptible = action.CanInterrupt;
					// An uninterruptible action gets an extra phrase added to its description. The
					// interruptible flag is also passed to the list entry.
					string desc = CorgiString.Format("<{0}> {1}", action.Name, CorgiStaticStringData.Instance.GetString(LangStringType.skillInfo, "casting"));
					if (!interruptible) {
						desc = CorgiString.Format("{0}, {1}", desc, GameDataString.GetString("uninterruptibleCasting"));
					}
					unitContinousList.SetContinous(curIndex, "icon_casting", SkillContinuousType.Unknown, action.CastingTurn, 0, interruptible, desc);
					curIndex++;
				}
			}

			if (unit.IsChanneling)
			{
				var action = unit.CurAction;
				if (action != null) {
					bool interruptible = action.CanInterrupt;
					string desc = CorgiString.Format("<{0}> {1}", action.Name, CorgiStaticStringData.Instance.GetString(LangStringType.skillInfo, "channeling"));
					if (!interruptible) {
						desc = CorgiString.Format("{0}, {1}", desc, GameDataString.GetString("uninterruptibleCasting"));
					}
					unitContinousList.SetContinous(curIndex, "icon_channeling", SkillContinuousType.Unknown, action.CastingTurn, 0, interruptible, desc);
					curIndex++;
				}
			}

			// Auras are checked for null, visibility and duplicates before they are added. The
			// buff and debuff lists are appended as they are, and the loop below checks their
			// visibility.
			var totalList = new List<SkillInst>();
			for (int i = 0; i < auraList.Count; i++) {
				var skillInst = (auraList[i] != null) ? auraList[i].SkillInst : null;
				if (skillInst != null && skillInst.Visible && !totalList.Contains(skillInst)) {
					totalList.Add(skillInst);
				}
			}
			totalList.AddRange(buffList);
			totalList.AddRange(debuffList);

			ContinuousSortingManager.Instance.Sort(totalList);

			foreach (SkillInst inst in totalList)
			{
				if (inst.Visible) { 
					unitContinousList.SetContinous(curIndex, inst.IconName, inst.BenefitType, inst.Duration, inst.StackCount, inst.IsDispel, inst.Desc);
					curIndex++;
				}
			}

			unitContinousList.SetAlignment(0, curIndex);

			return curIndex;
		}

		public void OnClickCharacterSkillSlot(int slotIndex)
		{
			OnPressingCharacterSkillSlot(slotIndex);
		}

		/// <summary>
		/// Opens the shared item tooltip for a slot. Id 3 shows the relic item, and other ids index
		/// Skills. Ids at or past Skills.Count, blank skill books, or no shown character do
		/// nothing. The tooltip is left alone if it is already open.
		/// </summary>
		public void OnPressingCharacterSkillSlot(int skillButtonId)
		{
			if (skillButtonId == 3) { // relic
				if (activeCharacterInst == null || activeCharacterInst.RelicItem == null) 
					return;
				var itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
				if (itemTooltip != null && ! itemTooltip.IsOpen) {
					itemTooltip.Active = true;
					itemTooltip.Clear();
					itemTooltip.SetTooltip(activeCharacterInst.RelicItem);
					itemTooltip.Open();
				}
			} else {
				if (activeCharacterInst == null ||
				    skillButtonId >= activeCharacterInst.Skills.Count)
					return;

				var skillBook = activeCharacterInst.Skills[skillButtonId];
				if (skillBook != null && ! skillBook.IsBlank) {
					var itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
					if (itemTooltip != null && ! itemTooltip.IsOpen) {
						itemTooltip.Active = true;
						itemTooltip.Clear();
						itemTooltip.SetTooltip(skillBook);
						itemTooltip.Open();
					}
				}
			}
		}

		public void OnClickBGButton()
		{
		}

		public void OnClickPrevButton()
		{
			if (unitContinousList != null) {
				// SetPrevPage returns the entry count of the page now shown. Resizing with that
				// count also refreshes which paging buttons are enabled.
				int continousCount = unitContinousList.SetPrevPage();
				SetHeight(continousCount);
			}
		}

		public void OnClickNextButton()
		{
			if (unitContinousList != null) {
				int continousCount = unitContinousList.SetNextPage();
				SetHeight(continousCount);
			}
		}
	}
}//namespace UI
