/*
 * Singleton front end for combat. Each entry call (dungeon, story mode, raids, abyss) drops the
 * previous CombatManager and creates a new one, and nearly every other member forwards to that
 * instance. Most entries are followed by a server round-trip: EnterX builds the fight, then
 * OnEnterX receives the response JSON and copies the manager's continue count. Members without a
 * null check assume an entry or SetManagerForLoad has run and OnDestroy has not; members with one
 * return false or null instead. Dungeon code 11 selects CombatManagerTest, which backs the Test
 * Apis region.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	public class DungeonManager : Singleton<DungeonManager>
	{
		/// <summary>
		/// The one live combat instance. It is replaced on each entry and by SetManagerForLoad, and
		/// cleared by OnDestroy.
		/// </summary>
		private CombatManager _manager;

		/// <summary>
		/// These flags are set by GiveupDungeon and GameOverDungeon. The dungeon, story and raid
		/// entries reset them, but EnterAbyss and EnterDungeonForDummy do not.
		/// </summary>
		private bool _isGiveUp = false;
		public bool IsGiveUpDungeon { get { return _isGiveUp; } }

		private bool _isGameOver = false;
		public bool IsGameOver { get { return _isGameOver; } }

		/// <summary>
		/// Set to true by SetManagerForLoad; only the public setter changes it otherwise.
		/// </summary>
		private bool _startFromSaveFile = false;

		/// <summary>
		/// Copy of the manager's ContinueCount. It is refreshed on each OnEnter response, on paid
		/// continues and on load, and keeps its value after OnDestroy.
		/// </summary>
		private int _continueCount = 0;

		#region Interface
		public DungeonState State
		{
			get { return _manager.State; }
			set { _manager.State = value; }
		}

		public bool StartFromSaveFile
		{
			get { return _startFromSaveFile; }
			set { _startFromSaveFile = value; }
		}
		public IUnit GetUnit(int index)
		{
			if (_manager == null)
				return null;
			return _manager.GetUnit(index);
		}

		/// <summary>
		/// Checks the manager's runtime type rather than its IsTest property.
		/// </summary>
		public bool IsTestDungeon
		{
			get { return _manager as CombatManagerTest != null; }
		}

		public List<Character> CharList
		{
			get { return _manager.CharList; }
		}
		public List<Character> SubCharList
		{
			get { return _manager.SubCharList; }
		}
		public List<Character> OriginCharList
		{
			get { return _manager.OriginCharList; }
		}

		public List<Monster> MonsterList
		{
			get { return _manager.MonsterList; }
		}

		public List<IUnit> TurnList
		{
			get { return _manager.TurnList; }
		}

		public DungeonResult DungeonResult
		{
			get { return _manager.DungeonResult; }
		}

		public DungeonReplay DungeonReplay
		{
			get { return _manager.DungeonReplay; }
		}
		public CorgiCombatRandom CombatRandom
		{
			get { return _manager.CombatRandom; }
		}

		public int CurTurn
		{
			get { return _manager.CurTurn; }
		}

		public int CurStage
		{
			get { return _manager.CurStage; }
		}

		public int MaxStage
		{
			get { return _manager.MaxStage; }
		}
		
		public int LastMonsterIndex
		{
			get { return _manager.LastMonsterIndex; }
		}

		public int LastRelicUseTurn
		{
			get { return _manager.LastRelicUseTurn; }
		}

		public int ContinueCount { get { return _continueCount; } }

		public IUnit GetCurUnit()
		{
			return _manager.GetCurUnit();
		}

		public IDungeon GetCurDungeon()
		{
			if (_manager == null)
				return null;
			return _manager.GetCurDungeon();
		}
		public string GetCurDungeonStageBG()
		{
			return _manager.GetCurDungeonStageBG();
		}

		public List<int> GetCurDungeonStageEnvironmentColor()
		{
			return _manager.GetCurDungeonStageEnvironmentColor();
		}

		public Drop GetCurDrop()
		{
			return _manager.GetCurDrop();
		}
		public CombatLogNode GetLastCombatLog()
		{
			return _manager.GetLastCombatLog();
		}
		public JSONObject GetCombatRaidLog()
		{
			return _manager.GetCombatRaidLog();
		}
		#endregion

		/// <summary>
		/// Unlike the other entries, this keeps an existing manager and does not reset the give-up
		/// and game-over flags.
		/// </summary>
		public bool EnterDungeonForDummy(List<CharacterItem> charItemList)
		{
			if (_manager == null)
				_manager = new CombatManager();
			return _manager.EnterDungeonForDummy(charItemList);
		}
		public bool EnterDungeonForStoryMode(long dungeonCode, List<CharacterItem> charItemList)
		{
			// Clearing and then testing for null always creates a new manager, so no state from
			// the previous fight carries over.
			_manager = null;
			_isGiveUp = false;
			_isGameOver = false;
			if (_manager == null)
			{
				_manager = new CombatManager();
			}

			return _manager.EnterDungeonForStoryMode(dungeonCode, charItemList);
		}
		public bool EnterDungeon(long dungeonCode, List<string> charList)
		{
			_manager = null;
			_isGiveUp = false;
			_isGameOver = false;
			if (_manager == null)
			{
				// Code 11 is the only value that selects the test manager, whose EnterDungeon then
				// loads its own test dungeon.
				if (dungeonCode == 11L)
				{
					_manager = new CombatManagerTest();
				}
				else
				{
					_manager = new CombatManager();
				}
			}
			
			return _manager.EnterDungeon(dungeonCode, charList);
		}
		public bool EnterDungeon(long dungeonCode, List<string> charList, Partner partner)
		{
			_manager = null;
			_isGiveUp = false;
			_isGameOver = false;
			if (_manager == null)
			{
				if (dungeonCode == 11L)
				{
					_manager = new CombatManagerTest();
				}
				else
				{
					_manager = new CombatManager();
				}
			}

			return _manager.EnterDungeon(dungeonCode, charList, partner);
		}
		public bool OpenRaid(List<string> charList)
		{
			_manager = null;
			_isGiveUp = false;
			_isGameOver = false;
			if (_manager == null)
			{
				_manager = new CombatManager();
			}

			return _manager.OpenRaid(charList);
		}
		public bool OpenGuildRaid(List<string> charList)
		{
			_manager = null;
			_isGiveUp = false;
			_isGameOver = false;
			if (_manager == null)
			{
				_manager = new CombatManager();
			}

			return _manager.OpenGuildRaid(charList);
		}
		/// <summary>
		/// Responses that arrive after OnDestroy, or before any entry, are dropped.
		/// </summary>
		public void OnOpenGuildRaid(JSONObject req, string[] aMainCharId, string[] aSubCharId)
		{
			if (_manager == null)
				return;

			_manager.OnOpenGuildRaid(req, aMainCharId, aSubCharId);
		}
		public void OnOpenRaid(JSONObject req)
		{
			if (_manager == null)
				return;
			_manager.OnOpenRaid(req);
		}

		/// <summary>
		/// A null request is ignored rather than forwarded.
		/// </summary>
		public void OnRaidAction(JSONObject req)
		{
			if (_manager == null)
				return;

			if (req != null)
				_manager.OnRaidAction(req);
		}
		public void OnGuildRaidAction(JSONObject req)
		{
			if (_manager == null)
				return;

			if (req != null)
				_manager.OnGuildRaidAction(req);
		}
		public void OnRaidDead(JSONObject req)
		{
		}

		/// <summary>
		/// The continue count is copied before the response is applied to the manager.
		/// </summary>
		public void OnEnterDungeonForStoryMode(JSONObject req, List<CharacterItem> charItemList)
		{
			_continueCount = _manager.ContinueCount;
			_manager.OnEnterDungeonForStoryMode(req, charItemList);
		}
		public void OnEnterDungeon(JSONObject req, CharacterItem charItem)
		{
			_continueCount = _manager.ContinueCount;
			_manager.OnEnterDungeon(req, charItem);
		}

		/// <summary>
		/// Creates a fresh manager like the other entries, but returns nothing and keeps the
		/// give-up and game-over flags.
		/// </summary>
		public void EnterAbyss(List<string> partyList)
		{
			_manager = null;
			if (_manager == null)
			{
				_manager = new CombatManager();
			}

			_manager.EnterAbyss(partyList);
		}

		public void OnEnterAbyss(JSONObject req)
		{
			_continueCount = _manager.ContinueCount;
			_manager.OnEnterAbyss(req);
		}

		public bool EnterStage()
		{
			if (_manager == null)
				return false;

			return _manager.EnterStage();
		}

		public void OnEnterStage()
		{
			_manager.OnEnterStage();
		}

		public bool EnterTurn()
		{
			return _manager.EnterTurn();
		}

		public ActionProgress DoPreAction()
		{
			return _manager.DoPreAction();
		}
		public ActionProgress DoMonsterAction()
		{
			return _manager.DoMonsterAction();
		}

		public ActionProgress DoMonsterAction(int actionIndex)
		{
			return _manager.DoMonsterAction(actionIndex);
		}

		public ActionProgress DoPlayerAction(ActionInput actionInput)
		{
			return _manager.DoPlayerAction(actionInput);
		}
		public ActionProgress DoPlayerRelicAction(ActionInput actionInput)
		{
			return _manager.DoPlayerRelicAction(actionInput);
		}
		public ActionProgress DoAction(IUnit unit, ActionInput actionInput)
		{
			return _manager.DoAction(unit, actionInput);
		}
		public void OnAction()
		{
			_manager.OnAction();
		}

		public bool FinishTurn()
		{
			if (_manager == null)
				return false;
			return _manager.FinishTurn();
		}

		public bool FinishStage()
		{
			if (_manager == null)
				return false;

			return _manager.FinishStage();
		}

		public bool FinishDungeon()
		{
			if (_manager == null)
				return false;

			return _manager.FinishDungeon();
		}

		public bool RewardDungeon()
		{
			return _manager.RewardDungeon();
		}
		
		public bool FinishRewardDungeon()
		{
			return _manager.FinishRewardDungeon();
		}

		/// <summary>
		/// Appends to the replay an input that carries the raid end action index, with no unit, no
		/// skill and -1 as its other index.
		/// </summary>
		public void MarkEndActionInput()
		{
			_manager.DungeonReplay.AddInput(new ActionInput((IUnit)null, DungeonReplay.RAID_END_ACTION_INDEX, -1, (ISkillActor)null));
		}

		/// <summary>
		/// The flag is set before the manager runs its game-over handling, so it stays true even if
		/// that call returns false.
		/// </summary>
		public bool GameOverDungeon()
		{
			_isGameOver = true;
			return _manager.GameOverDungeon();
		}

		public bool GiveupDungeon()
		{
			_isGiveUp = true;
			return _manager.GiveupDungeon();
		}

		public void OnGuildRaidSwitchCharacter(IUnit unit, CombatLogNode logNode, bool isExit)
		{
			_manager.OnGuildRaidSwitchCharacter(unit, logNode, isExit);
		}

		public void OnGuildRaidJoin(ActionInput actionInput, CombatLogNode logNode)
		{
			_manager.OnGuildRaidJoin(actionInput, logNode);
		}
		
		public void OnDead(IUnit unit, CombatLogNode logNode)
		{
			_manager.OnDead(unit, logNode);
		}
		
		public void OnDeadSalvation(IUnit unit, CombatLogNode logNode)
		{
			_manager.OnDeadSalvation(unit, logNode);
		}
		
		public void OnRevive(IUnit unit)
		{
			_manager.OnRevive(unit);
		}
		
		public void OnTurn()
		{
			_manager.OnTurn();
		}
		public void OnPhaseSwitch(CombatLogNode logNode)
		{
			_manager.OnPhaseSwitch(logNode);
		}
		public void OnUpdateAggro(CombatLogNode logNode)
		{
			_manager.OnUpdateAggro(logNode);
		}
		public void OnSkillActionOver(IUnit unit, IAction action)
		{
			_manager.OnSkillActionOver(unit, action);
		}

		public void OnFinishTurn()
		{
			_manager.OnFinishTurn();
		}

		/// <summary>
		/// Only a paid continue raises the count; a free resurrection continues without it.
		/// Example: count 2, paid continue → manager and copy both become 3; free → both stay 2.
		/// </summary>
		public void ContinueDungeon(bool freeResurrection)
		{
			if (!freeResurrection)
			{
				_manager.ContinueCount++;
				_continueCount = _manager.ContinueCount;
			}
			_manager.ContinueDungeon();
		}

		/// <summary>
		/// Forwards to the manager's SwitchCombatCharacter.
		/// </summary>
		public bool GuildRaidSwitchCombatCharacter(ActionInput actionInput)
		{
			return _manager.SwitchCombatCharacter(actionInput);
		}

		#region Test Apis
		public bool ChangeDungeon(long code)
		{
			return _manager.ChangeDungeon(code);
		}
		public bool ChangeStage(long code)
		{
			return _manager.ChangeStage(code);
		}
		public bool ChangeMonsterModel(int unitIndex, long code)
		{
			return _manager.ChangeMonsterModel(unitIndex, code);
		}
		public bool ChangeCharacter(int unitIndex, long code)
		{
			return _manager.ChangeCharacter(unitIndex, code);
		}
		/// <summary>
		/// The target is always the unit whose turn it is. index picks the skill slot, which
		/// CombatManagerTest shifts by two.
		/// </summary>
		public bool ChangeSkill(int index, long code)
		{
			IUnit curUnit = GetCurUnit();
			int targetIndex = curUnit.UnitIndex;
			return _manager.ChangeSkill((int)targetIndex, index, code);
		}
		public bool ChangeRelic(int index, long code)
		{
			return _manager.ChangeRelic(index, code);
		}
		public bool ChangeMonsterPhase(int index)
		{
			return _manager.ChangeMonsterPhase(index);
		}
		public bool AddContinuous(int targetIndex, long code)
		{
			return _manager.AddContinuous((int)targetIndex, code);
		}

		public bool RemoveContinuous(int targetIndex, long code)
		{
			return _manager.RemoveContinuous(targetIndex, code);
		}
		#endregion

		#region SaveLoad Apis
		/// <summary>
		/// Returns null when there is no fight or the manager reports it cannot be saved.
		/// </summary>
		public CombatManager GetManagerForSave()
		{
			if (_manager == null || !_manager.CanSave())
				return null;
			return _manager;
		}
		/// <summary>
		/// Installs a deserialised manager in place of any current one without resetting the
		/// give-up and game-over flags. It takes the manager's continue count before calling
		/// CheckOver(true) on it.
		/// </summary>
		public void SetManagerForLoad(CombatManager manager)
		{
			_manager = manager;
			_startFromSaveFile = true;
			_continueCount = _manager.ContinueCount;
			_manager.CheckOver(true);
		}
		#endregion

		/// <summary>
		/// Any exception while building the log is swallowed and reported as null, the same result
		/// as having no manager.
		/// </summary>
		public JSONObject GetCombatLog()
		{
			try
			{
				if (_manager != null)
					return _manager.GetCombatLog();
			}
			catch
			{
			}

			return null;
		}

		public CharacterItem GetFriend()
		{
			if(_manager == null) 
			{
				return null;
			}

			return null;
		}

		public void CheckOver()
		{
			if (_manager == null)
			{
				return;
			}
		}

		/// <summary>
		/// After this, the null-guarded members return false or null, and the rest throw until
		/// another entry runs.
		/// </summary>
		public void OnDestroy()
		{
			if (_manager == null)
				return;
			_manager.OnDestroy();
			_manager = null;
		}
	}
}
