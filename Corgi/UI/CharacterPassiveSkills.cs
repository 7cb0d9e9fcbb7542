/*
 * Fills a row of passive-skill slots for one character, one per passive-list entry, where slot
 * index doubles as the character grade that unlocks the skill. Set labels each slot with its
 * required level and a state (able, next grade with or without skills met, or locked), then
 * selects the current grade's slot. OnSelectSkill shows the chosen skill's name and a colored
 * promotion-condition line. It enables the upgrade button only for the slot right after the
 * current grade. The tooltip's next and previous buttons step the selection between slots 0 and 3
 * and reopen the tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterPassiveSkills : MonoBehaviour
	{
		[SerializeField]
		private UILabel m_uiSelectSkillName;
		[SerializeField]
		private UILabel m_uiSelectSkillCondition;
		[SerializeField]
		private UIButtonIDEx m_btnUpgrade;
		[SerializeField]
		private CharacterUpgrade m_uiCharUpgrade;
		[SerializeField]
		private SkillBookSlot[] m_aUiSkillBookSlots = new SkillBookSlot[4];

		private GameLogic.CharacterItem m_cCharacterItem;
		private CharacterUpgradeCondition m_cUpgradeCondition;
		private Spec.SpecSkillInfo m_cSpecPassiveSkillInfo;

		/// <summary>
		/// Takes effect at the next OnSelectSkill; the button is not refreshed here.
		/// </summary>
		public void SetUpgradeEnable(bool enabled)
		{
			_upgradeEnabled = enabled;
		}

		void Awake()
		{
			if (null != m_uiCharUpgrade)
				m_uiCharUpgrade.Close();

			// Each slot gets this object as owner; null entries are skipped.
			foreach (SkillBookSlot slotUI in m_aUiSkillBookSlots)
			{
				if (null == slotUI)
					continue;
				slotUI.SetOwner(gameObject);
			}
		}

		/// <summary>
		/// Must run before any selection, upgrade or tooltip call, since those read
		/// m_cCharacterItem and its PassiveList.
		/// </summary>
		public void Set(GameLogic.CharacterItem i_cChar)
		{
			m_cCharacterItem = i_cChar;
			m_cUpgradeCondition = i_cChar.GetCharacterUpgradeCondition();

			Spec.SpecCharacterInfo l_cSpecCharInfo = (Spec.SpecCharacterInfo)Singleton<CorgiStaticData>.Instance.GetData("characterInfo", m_cCharacterItem.Code);

			List<long> l_lstPassive = m_cCharacterItem.PassiveList;

			int l_nSlotIndex = 0;
			foreach (int l_nSkillID in l_lstPassive)
			{
				// The index is advanced before the skill lookup, so a skill with no spec still
				// uses up its slot.
				int l_nCharacterGrade = l_nSlotIndex++;
				SkillBookSlot l_UiSkillBookSlot = m_aUiSkillBookSlots[l_nCharacterGrade];
				UITabPassiveSkill l_UiTabPassiveSkill = l_UiSkillBookSlot.GetComponent<UITabPassiveSkill>();
				l_UiSkillBookSlot.SlotIndex = l_nCharacterGrade;
				// Clearing before adding keeps repeated Set calls from stacking click handlers.
				l_UiSkillBookSlot.onClickSlot = null;
				l_UiSkillBookSlot.onClickSlot += new SkillBookSlot.ClickSkillBookSlotCallback(ClickCallback);
				Spec.SpecSkillInfo l_cSpecSkillInfo = (Spec.SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", (long)l_nSkillID);
				if (null == l_cSpecSkillInfo)
					continue;

				l_UiSkillBookSlot.SetItem(l_cSpecSkillInfo);

				string l_strGrade = string.Empty;
				int l_nReqLv = l_cSpecCharInfo.gradeReqLevel[l_nCharacterGrade];
				int l_nCharLv = i_cChar.Level;

				// Example: at current grade 1 the next grade is 2. Slots 0 and 1 become able with
				// an empty label. Slot 2 gets a white level label and a pass state chosen by the
				// skill condition. Slot 3 gets a red label and is locked.
				CharacterGrade l_eNextCharGrade = (CharacterGrade)(((int)m_cCharacterItem.CharacterGrade) + 1);
				string l_strLv = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "lvText");
				if ((int)m_cCharacterItem.CharacterGrade >= l_nCharacterGrade)
				{
					l_UiTabPassiveSkill.SetState(UITabPassiveSkill.eState.E_ABLE);
				}

				if ((int)l_eNextCharGrade == l_nCharacterGrade)
				{
					CharacterUpgradeCondition l_cCheck = new CharacterUpgradeCondition(i_cChar, l_eNextCharGrade);

					l_strGrade = CorgiString.Format("{0}{1}.{2}", CorgiColor.BBC_COLOR_WHITE, l_strLv, l_nReqLv );

					if (l_cCheck.ConditionSkills.bIsCondition)
						l_UiTabPassiveSkill.SetState(UITabPassiveSkill.eState.E_PASS_LEVEL_SKILL);
					else
						l_UiTabPassiveSkill.SetState(UITabPassiveSkill.eState.E_PASS_LEVEL);
				}
				else if ((int)l_eNextCharGrade < l_nCharacterGrade)
				{
					l_strGrade = CorgiString.Format("{0}{1}.{2}", CorgiColor.BBC_COLOR_RED, l_strLv, l_nReqLv );
					l_UiTabPassiveSkill.SetState(UITabPassiveSkill.eState.E_LOCK);
				}

				l_UiSkillBookSlot.SkillLevelText.text = l_strGrade;
			}

			// Starts with the current grade's slot selected.
			OnSelectSkill((int)m_cCharacterItem.CharacterGrade);
		}

		private void OnSelectSkill(int i_nIndex)
		{
			selectedPassiveSlotIndex = i_nIndex;

			List<long> l_lstPassive = m_cCharacterItem.PassiveList;

			long l_nSkillID = l_lstPassive[i_nIndex];
			m_cSpecPassiveSkillInfo = (Spec.SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", l_nSkillID);
			if (null == m_cSpecPassiveSkillInfo)
				return;

			// The only slot whose upgrade button can be enabled: current grade plus one.
			int l_nCurSlotIndex = ((int)m_cCharacterItem.CharacterGrade) + 1;

			m_uiSelectSkillName.text = m_cSpecPassiveSkillInfo.name;

			string l_strToolTip_0 = m_cSpecPassiveSkillInfo.desc;
			string l_strToolTip_1 = Singleton<CorgiStaticStringData>.Instance.getDescPromoteStat(m_cCharacterItem.CharType, (CharacterGrade)i_nIndex);

			string l_strToolTip = null;
			if (!string.IsNullOrEmpty(l_strToolTip_0))
			{
				l_strToolTip = l_strToolTip_0.Trim();
				if (!string.IsNullOrEmpty(l_strToolTip_1))
				{
					l_strToolTip = l_strToolTip + "\n" + l_strToolTip_1.Trim();
				}
			}

			CharacterUpgradeCondition l_csUpgradeCondition = new CharacterUpgradeCondition(m_cCharacterItem, (CharacterGrade)i_nIndex);
			string l_strPromoteCondition = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "promoteCondition");
			
			string l_strColor = CorgiColor.BBC_COLOR_LIGHT_GREY;
			string l_strReqSkill = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, l_csUpgradeCondition.ConditionSkills.pRequireSkillGradeType.ToString());
			string l_strCondition = string.Empty;
			// Grades already reached show light grey with promoteConditionType_2. Otherwise yellow
			// with type_1 when both level and skill conditions hold, and red with type_0 when
			// either fails.
			if ((int)m_cCharacterItem.CharacterGrade >= i_nIndex)
			{
				l_strColor = CorgiColor.BBC_COLOR_LIGHT_GREY;
				l_strCondition = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "promoteConditionType_2");
			}
			else
			{
				if (l_csUpgradeCondition.ConditionLevel.bIsCondition && l_csUpgradeCondition.ConditionSkills.bIsCondition)
				{
					l_strColor = CorgiColor.BBC_COLOR_YELLOW;
					l_strCondition = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "promoteConditionType_1");
				}
				else
				{
					l_strColor = CorgiColor.BBC_COLOR_RED;
					l_strCondition = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "promoteConditionType_0");
				}
			}

			// The promotion template gets required level, required skill grade name, required
			// skill count and status text, prefixed with the color code.
			if (null != m_uiSelectSkillCondition)
				m_uiSelectSkillCondition.text = l_strColor + CorgiString.Format(l_strPromoteCondition, l_csUpgradeCondition.ConditionLevel.pRequireLevel, l_strReqSkill, l_csUpgradeCondition.ConditionSkills.pRequireSkillCount, l_strCondition);

			// Example: at grade 1, the button is on only while slot 2 is selected and upgrades are
			// allowed.
			m_btnUpgrade.IsEnabled = (l_nCurSlotIndex == i_nIndex) && _upgradeEnabled;

			for (int i = 0; i < m_aUiSkillBookSlots.Length; ++i)
			{
				var l_nUiSkillBookSlot = m_aUiSkillBookSlots[i];
				var l_nUiTabPassiveSkill = l_nUiSkillBookSlot.GetComponent<UITabPassiveSkill>();
				// Highlights only the selected slot and clears the rest.
				l_nUiTabPassiveSkill.Select(i == i_nIndex);
			}
		}

		/// <summary>
		/// 패시브 스킬 슬롯 
		/// </summary>
		public SkillBookSlot GetPassiveSkillSlot(int index)
		{
			// An out-of-range index returns null instead of throwing.
			if (index < 0 || index >= m_aUiSkillBookSlots.Length)
				return null;

			return m_aUiSkillBookSlots[index];
		}
		
		// EVENTS
		public void ClickCallback(SkillBookSlot slot)
		{
			OnSelectSkill(slot.SlotIndex);
		}

		public void OpenCharacterUpgrade()
		{
			if (m_uiCharUpgrade)
			{
				m_uiCharUpgrade.Active = true;
				// Passes the last selected passive spec together with the condition captured in
				// Set.
				m_uiCharUpgrade.Open(m_cCharacterItem, m_cSpecPassiveSkillInfo, m_cUpgradeCondition);
			}
		}

		public void OnClickDetailPassiveButton()
		{
			ItemTooltipDialog tooltipDialogObj = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
			if (tooltipDialogObj != null)
			{
				// The selected slot index is passed as the grade, matching the slot-to-grade
				// pairing in Set.
				var l_eCharacterGrade = (CharacterGrade)selectedPassiveSlotIndex;
				tooltipDialogObj.SetTooltipForPassiveCondition(m_cCharacterItem, m_cSpecPassiveSkillInfo, m_uiSelectSkillCondition.text, l_eCharacterGrade);
				// Handlers are assigned, not added, so reopening replaces them rather than
				// stacking.
				tooltipDialogObj.onClickPassiveInfoNext = OnNextPassiveInfo;
				tooltipDialogObj.onClickPassiveInfoPrev = OnPrevPassiveInfo;

				tooltipDialogObj.Open();
			}
		}

		private void OnNextPassiveInfo()
		{
			// 3 is the last of the four default slots, so at either end the call does nothing.
			if (selectedPassiveSlotIndex >= 3)
				return;

			int nextPassiveIndex = selectedPassiveSlotIndex + 1;
			OnSelectSkill(nextPassiveIndex);
			// Reopening after the selection changes refreshes the tooltip with the new slot's
			// condition text.
			OnClickDetailPassiveButton();
		}

		private void OnPrevPassiveInfo()
		{
			if (selectedPassiveSlotIndex <= 0)
				return;

			int prevPassiveIndex = selectedPassiveSlotIndex - 1;
			OnSelectSkill(prevPassiveIndex);
			OnClickDetailPassiveButton();
		}

		private bool _upgradeEnabled = true;

		private int selectedPassiveSlotIndex;
	}
}
