/*
 * Replaces the live combat flow with a sandbox. Entering always builds a DungeonTest and fills it
 * with CharacterTest units made from the player's owned characters. The override hooks then let a
 * caller swap the dungeon, stage, monster model, a character, a skill, a relic, a monster phase or
 * a continuous effect in the running battle. Most hooks succeed only when the current dungeon or
 * unit is one of the test types, and return false otherwise. _saveDungeon holds the DungeonTest
 * while an AbyssTest runs, so ChangeDungeon can go back to it. The server-response step only sets
 * the state to Enter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	[System.Serializable]
	public class CombatManagerTest : CombatManager
	{	
		/// <summary>
		/// Set only while an AbyssTest is the current dungeon. It holds the dungeon that the
		/// AbyssTest replaced, and ChangeDungeon clears it when it loads any other code.
		/// </summary>
		private IDungeon _saveDungeon = null;
		public CombatManagerTest()
		{
		}

		public override bool IsTest
		{
			get { return true; }
		}

		/// <summary>
		/// Forwards with no partner. The three-argument override below ignores both the partner and
		/// the dungeon code.
		/// </summary>
		public override bool EnterDungeon(long dungeonCode, List<string> charList)
		{
			return EnterDungeon(dungeonCode, charList, null);
		}

		/// <summary>
		/// Runs the current monster's turn with an input chosen by the caller instead of by the
		/// monster. The explicit cast throws if the current unit is not a Monster; a null unit
		/// asserts and returns Error.
		/// </summary>
		public ActionProgress DoMonsterAction(ActionInput actionInput)
		{
			if (State != DungeonState.MonsterAction)
				return ActionProgress.Error;
			Monster monster = (Monster)GetCurUnit();
			if (monster == null)
			{
				DebugUtils.Assert(false);
				return ActionProgress.Error;
			}

			return DoAction(monster, actionInput);
		}

		/// <summary>
		/// Refuses unless the manager is still in the None state. The dungeon is always a
		/// DungeonTest initialised with code 11, whatever dungeonCode was passed.
		/// </summary>
		public override bool EnterDungeon(long dungeonCode, List<string> charList, Partner partner)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert(false);
				return false;
			}

			DungeonTest dungeon = new DungeonTest();
			if (!dungeon.InitObject(11L))
			{
				DebugUtils.Assert(false);
				return false;
			}

			_dungeon = dungeon;

			_dungeonResult = new DungeonResult();
			// One log node is shared by every character's enter event. It is added to the result
			// only after all characters have handled that event.
			DungeonLogNode enterNode = new DungeonLogNode(DungeonLogType.EnterDungeon, _dungeon);

			_curTurn = 0;
			_charList.Clear();
			SetCharacterUnitIndex(charList);
			if (_dungeonReplay != null)
				_dungeonReplay.SetEnterDungeonCharacterList(charList);
			foreach (string charId in charList)
			{
				CharacterItem charItem = null;
				CharacterTest testCharacter = null;
				// SetCharacterUnitIndex has already removed the null ids from charList, so no slot here
				// is null; UnitIndex keeps each character's position in the list as it was passed.
				if (charId != null)
				{
					// Each test character is built from the player's owned CharacterItem and takes
					// that item's UnitIndex, which SetCharacterUnitIndex set above.
					charItem = Singleton<Player>.Instance.GetCharacter(charId);
					testCharacter = new CharacterTest(charItem);
					testCharacter.InitObject(charItem.Code);
					testCharacter.InitState();
					testCharacter.UnitIndex = charItem.UnitIndex;
				}
				_charList.Add(testCharacter);
			}

			// Stats are updated and the enter event fired in a second pass, so every character is
			// already in _charList before any of them reacts.
			foreach (Character character in _charList)
			{
				character.OnUpdateStat(true);
				character.OnEvent(CombatEventType.OnEnterDungeon, EventParamNone.Instance, enterNode);
			}

			_dungeonResult.AddNode(enterNode);

			return true;
		}

		/// <summary>
		/// No server data is read; the state moves straight to Enter.
		/// </summary>
		public override void OnEnterDungeon(JSONObject response, CharacterItem charItem)
		{
			State = DungeonState.Enter;
		}

		/// <summary>
		/// Code 800001 loads an AbyssTest and parks the current dungeon. Any other code first
		/// restores a parked dungeon and then reloads it, which works only if it is a DungeonTest.
		/// Example: from a DungeonTest, 800001 saves it; a second 800001 keeps that saved one; a
		/// later other code puts it back before LoadForPlayMode.
		/// </summary>
		public override bool ChangeDungeon(long code)
		{
			if (code == 800001L)
			{
				AbyssTest testAbyss = new AbyssTest();
				if (!testAbyss.Load(code))
					return false;

				if (_saveDungeon == null)
					_saveDungeon = _dungeon;
				_dungeon = testAbyss;
			}
			else
			{
				if (_saveDungeon != null)
				{	// 어비스 중간에 퀘스트 던전 등... 하고 다시 어비스로 옴
					_dungeon = _saveDungeon;
					_saveDungeon = null;
				}

				DungeonTest testDungeon = _dungeon as DungeonTest;
				if (testDungeon == null)
					return false;

				if (!testDungeon.LoadForPlayMode(code))
					return false;
			}

			// Both branches leave the manager in Enter, so the next stage entry starts from the
			// swapped dungeon.
			State = DungeonState.Enter;

			return true;
		}

		/// <summary>
		/// Fails while the current dungeon is not a DungeonTest.
		/// </summary>
		public override bool ChangeStage(long code)
		{
			DungeonTest testDungeon = _dungeon as DungeonTest;
			if (testDungeon == null)
				return false;

			if (!testDungeon.ChangeStage(code))
				return false;

			State = DungeonState.Enter;

			return true;
		}
		/// <summary>
		/// Unlike the dungeon and stage swaps, this leaves State unchanged.
		/// </summary>
		public override bool ChangeMonsterModel(int unitIndex, long code)
		{
			DungeonTest testDungeon = _dungeon as DungeonTest;
			if (testDungeon == null)
				return false;

			if (!testDungeon.ChangeMonsterModel(unitIndex, code))
				return false;

			return true;
		}
		/// <summary>
		/// Finds the first owned CharacterItem whose Code equals charCode and rebuilds the unit at
		/// unitIndex from it. Returns false if no item matches or no character has that index.
		/// </summary>
		public override bool ChangeCharacter(int unitIndex, long charCode)
		{
			CharacterItem fromCharItem = null;
			List<CharacterItem> charList = Singleton<Player>.Instance.CharList;
			foreach (CharacterItem tempCharItem in charList)
			{
				if (tempCharItem.Code == charCode)
				{
					fromCharItem = tempCharItem;
					break;
				}
			}

			if (fromCharItem == null)
				return false;

			for (int i = 0; i < _charList.Count; i++)
			{
				Character toCharacter = _charList[i];
				if (toCharacter.UnitIndex != unitIndex)
					continue;

				CharacterTest testCharacter = null;
				testCharacter = new CharacterTest(fromCharItem);
				testCharacter.InitObject(toCharacter.Code);
				testCharacter.InitState();
				testCharacter.UnitIndex = toCharacter.UnitIndex;
				// The new unit takes the old one's list slot and UnitIndex. It then gets a fresh
				// stat update plus the enter and turn events; their log node is never added to the
				// dungeon result.
				_charList[i] = testCharacter;

				testCharacter.OnUpdateStat(true);
				DungeonLogNode enterNode = new DungeonLogNode(DungeonLogType.EnterDungeon, _dungeon);
				testCharacter.OnEvent(CombatEventType.OnEnterDungeon, EventParamNone.Instance, enterNode);
				testCharacter.OnEvent(CombatEventType.OnTurn, EventParamNone.Instance, enterNode);

				return true;
			}

			return false;
		}
		/// <summary>
		/// The slot passed on is index + 2, so index 0 asks CharacterTest.ChangeSkill for slot 2.
		/// </summary>
		public override bool ChangeSkill(int targetIndex, int index, long code)
		{
			IUnit targetUnit = GetUnit(targetIndex);
			CharacterTest testCharacter = targetUnit as CharacterTest;
			if (testCharacter == null)
				return false;

			int i = index + 2;
			return testCharacter.ChangeSkill(i, code);
		}
		/// <summary>
		/// Works only on a CharacterTest that already has a relic skill.
		/// </summary>
		public override bool ChangeRelic(int index, long code)
		{
			CharacterTest testCharacter = GetUnit(index) as CharacterTest;
			if (testCharacter == null)
				return false;

			if (testCharacter.RelicSkill == null)
				return false;

			if (!testCharacter.ChangeRelic(code))
				return false;

			return true;
		}
		/// <summary>
		/// Acts on the unit whose turn it is, not on an index. The index is the phase passed to
		/// MonsterTest.ChangePhase.
		/// </summary>
		public override bool ChangeMonsterPhase(int index)
		{
			MonsterTest monster = GetCurUnit() as MonsterTest;
			if (monster == null)
				return false;

			return monster.ChangePhase(index);
		}

		/// <summary>
		/// Applies the effect as if cast by the first character with its first skill, so at least
		/// one character with a skill must be present. The effect's code goes to
		/// SkillInst.InitObject, and the log node is a dummy.
		/// </summary>
		public override bool AddContinuous(int targetIndex, long code)
		{
			IUnit targetUnit = GetUnit(targetIndex);
			if (targetUnit == null)
				return false;

			IUnit director = _charList[0];
			ISkillActor skillActor = director.Skills[0] as ISkillActor;
			ContinuousSkillComp skillComp = SkillCompFactory.CreateContinuousSkillComp(director, director, skillActor, 3L) as ContinuousSkillComp;
			SkillInst skillInst = new SkillInst(director, skillActor, skillComp, targetUnit);
			if (!skillInst.InitObject(code))
				return false;

			DummySkillCompLogNode logNode = new DummySkillCompLogNode(DungeonLogType.SkillCompProc);
			skillComp.ApplyContinuous(skillInst, targetUnit, null, logNode);

			return true;
		}

		/// <summary>
		/// The component is built from code only to learn whether the effect is a buff or a debuff,
		/// which picks the list to search. Every matching instance on that list loses one stack.
		/// OnUpdateContinuous then runs with a dummy log node.
		/// </summary>
		public override bool RemoveContinuous(int targetIndex, long code)
		{
			IUnit targetUnit = GetUnit(targetIndex);
			if (targetUnit == null)
				return false;

			IUnit director = _charList[0];
			ISkillActor skillActor = director.Skills[0] as ISkillActor;
			ContinuousSkillComp skillComp = SkillCompFactory.CreateContinuousSkillComp(director, director, skillActor, code) as ContinuousSkillComp;
			DummySkillCompLogNode logNode = new DummySkillCompLogNode(DungeonLogType.SkillCompProc);
			if (skillComp.BenefitType == SkillContinuousType.Buff)
			{
				foreach (SkillInst stackSkillinst in targetUnit.BuffList)
				{
					if (stackSkillinst != null && stackSkillinst.Code == code)
						stackSkillinst.DoStack(-1);
				}
			}
			else
			{
				foreach (SkillInst stackSkillinst in targetUnit.DebuffList)
				{
					if (stackSkillinst != null && stackSkillinst.Code == code)
						stackSkillinst.DoStack(-1);
				}
			}

			targetUnit.OnUpdateContinuous(logNode);

			return true;
		}
	}
}
