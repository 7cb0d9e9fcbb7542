/*
 * Builds a fixed party from a sub-story dungeon's preset characters and enters that dungeon with
 * it. Init keeps the dungeon spec and turns each preset code into a CharacterItem with skills,
 * equipment and stats taken from static data. Each character is then placed into a sub-character
 * slot and a party slot, with the add button disabled and a lock icon shown. Battle start hands
 * the same list to DungeonManager and then sends a DungeonEnter request. On success the reply
 * switches the game to combat; otherwise it hides the cover.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;


namespace Corgi.UI
{
	public class UISubStoryPartyPopup : DialogBase
	{
		public UnityEngine.GameObject[] LockIcon = new UnityEngine.GameObject[4];

		public NewWorldmapSceneManager worldSceneManager;

		public SlotItemPartyMember[] partySlotList = null;
		public SlotItemSubCharacter[] partySlotSubCharList = null;
		public UnityEngine.GameObject SubHeroPanel;

		SpecSubStoryDungeonInfo cachedDungeonInfo;
		/// <summary>
		/// Holds the characters built from presets, in preset order. The slots and both dungeon
		/// entry calls share this list.
		/// </summary>
		List<CharacterItem> subCharacterList = new List<CharacterItem>();

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.SubStoryPartyDialog;
			this.Reset();
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
		}

		public void Init(SpecSubStoryDungeonInfo dungeonInfo)
		{
			cachedDungeonInfo = dungeonInfo;
			SetPresetParty(dungeonInfo.presetChar);
		}

		private void Reset()
		{
			// Assumes four entries in each slot array and in LockIcon.
			for(int i = 0 ; i < 4 ; ++i)
			{
				partySlotSubCharList[i].gameObject.SetActive(false);
				partySlotList[i].DropCharacter();
				LockIcon[i].SetActive(false);
			}
		}

		public void SetPresetParty(List<int> presetList)
		{
			this.Reset();

			SpecPresetCharaInfo presetCharInfo = null;
			subCharacterList.Clear();
			for(int i = 0 ; i < presetList.Count ; ++i)
			{
				presetCharInfo = (SpecPresetCharaInfo)CorgiStaticData.Instance.GetData("presetCharaInfo", presetList[i]);
				SetCharacterItem(presetCharInfo);
			}

			// Slot i holds preset i, and only four slots exist.
			for(int i = 0 ; i < subCharacterList.Count ; ++i)
			{
				partySlotSubCharList[i].gameObject.SetActive(true);
				partySlotSubCharList[i].SetCharacterInfo(subCharacterList[i]);
				partySlotSubCharList[i].addPartyButton.isEnabled = false;
				partySlotList[i].AddCharacter(subCharacterList[i],false);
				LockIcon[i].SetActive(true);
			}

			// Turning the panel off and then on makes Unity run its components' OnDisable and
			// OnEnable again.
			this.SubHeroPanel.SetActive(false);
			this.SubHeroPanel.SetActive(true);
		}

		public void SetCharacterItem(SpecPresetCharaInfo presetCharInfo)
		{
			SpecCharacterInfo charInfo = (SpecCharacterInfo)CorgiStaticData.Instance.GetData("characterInfo", presetCharInfo.charCode);
			// sub 캐릭터 시리얼 없음
			var cachedCharacter = new CharacterItem(false);
			cachedCharacter.Load(presetCharInfo.charCode, presetCharInfo.charLevel);
			
			cachedCharacter.InitState();
			cachedCharacter.CharacterScore = presetCharInfo.CS;
			cachedCharacter.CharType = (CharacterType)((int)(presetCharInfo.charCode));
			// Experience comes from the level table named by charInfo.name, indexed by level minus
			// one, so level 10 reads entry 9.
			cachedCharacter.Exp = ((SpecCharacterLevelInfo)CorgiStaticData.Instance.GetData(charInfo.name, presetCharInfo.charLevel - 1)).exp;
			cachedCharacter.AdditionalLevel = presetCharInfo.additionalLevel;
			cachedCharacter.CharacterGrade = (CharacterGrade)presetCharInfo.charGrade;

			List<SkillBook> cachedSkills = new List<SkillBook>();
			for(int i = 0 ; i < presetCharInfo.skillSlots.Count ; ++i)
			{
				// Codes of zero or below mark empty skill slots. skillLevel is read at the same
				// index.
				if(presetCharInfo.skillSlots[i] > 0)
				{
					SkillBook slot = new SkillBook();
					slot.Load(presetCharInfo.skillSlots[i], presetCharInfo.skillLevel[i], 1);
					cachedSkills.Add(slot);
				}
			}
			cachedCharacter.Skills = cachedSkills;
		
			for(int i = 0 ; i < presetCharInfo.equipSlots.Count ; ++i)
			{
				if(presetCharInfo.equipSlots[i] > 0)
				{
					EquipItem itemEquip = new EquipItem();
					itemEquip.Load(presetCharInfo.equipSlots[i]);
					itemEquip.IntensionCount = presetCharInfo.equipEnhance[i];

					// The equip index selects the stat lists: 0 weapon, 1 armor, 2 cloak, 3
					// trinket. The trinket passes -1 for both jewel values, so no jewel is set on
					// it.
					if (i == 0) {
						SetStatValue(itemEquip,presetCharInfo.weaponStatNameList,presetCharInfo.weaponStatValueList,presetCharInfo.equipJewelCodeList[i],presetCharInfo.equipJewelConditionList[i]);

					} else if (i == 1 ) {
						SetStatValue(itemEquip,presetCharInfo.armorStatNameList,presetCharInfo.armorStatValueList,presetCharInfo.equipJewelCodeList[i],presetCharInfo.equipJewelConditionList[i]);

					} else if ( i == 2 ) {
						SetStatValue(itemEquip,presetCharInfo.cloakStatNameList,presetCharInfo.cloakStatValueList,presetCharInfo.equipJewelCodeList[i],presetCharInfo.equipJewelConditionList[i]);

					} else if ( i == 3 ) {
						SetStatValue(itemEquip,presetCharInfo.trinketStatNameList,presetCharInfo.trinketStatValueList,-1,-1);
					}
				
					Equip equip = new Equip(cachedCharacter, itemEquip);
					equip.Load(itemEquip.Code);

					// Each equip is stored at its preset index, so empty slots stay empty.
					cachedCharacter.EquipList[i] = equip;
					

				}
			}


			subCharacterList.Add(cachedCharacter);
		}


		private void SetStatValue(EquipItem item, List<string> statNamelist, List<int> statVallist , long jewelCode, long jewelSkillCode) {
			// Names and values are parallel lists, walked by the count of the name list.
			for (int i = 0, MaxCount = statNamelist.Count; i < MaxCount; ++i) {
				item.SetStatValue_ForSubStory (statNamelist [i], statVallist [i]);

			}
			// Jewel codes of zero or below leave the item's jewel fields untouched.
			if (jewelCode > 0) {
				item.JewelCode = jewelCode;
			}
			if (jewelSkillCode > 0) {
				item.JewelSkillCode = jewelSkillCode;
			}
		}

		public void OnClickBattleStartButton()
		{
			// The local party is registered before the request is sent, and the reply handler uses
			// the same list.
			Singleton<DungeonManager>.Instance.EnterDungeonForStoryMode(cachedDungeonInfo.Code, this.subCharacterList);
			CorgiClient.Instance.Request(new DungeonEnter(cachedDungeonInfo.Code, new CorgiRequestCallback(OnSubStoryEnterDungeon)));
		}

		public void OnSubStoryEnterDungeon(CorgiRequest req)
		{
			Debug.LogWarning ("OnSubStoryEnterDungeon");
			// On success the active dungeon code is set before the phase changes to combat.
			if(req.IsOk)
			{
				GamePhaseManager.Instance.ActiveDungeonCode = cachedDungeonInfo.Code;
				Singleton<DungeonManager>.Instance.OnEnterDungeonForStoryMode(req.Response["result"], this.subCharacterList);

				GamePhaseManager.Instance.GamePhase = EGamePhase.Combat;
			}
			else
			{
				GamePhaseManager.Instance.ShowCover(false);
			}
		}
	}
}
