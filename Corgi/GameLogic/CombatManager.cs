/*
 * Runs one dungeon fight as a state machine over DungeonState. An Enter/Open method first requires
 * State None and numbers the party. The matching On* handler then builds the dungeon, characters
 * and blessing passives from a JSON response and sets Enter. EnterStage, EnterTurn, DoPreAction,
 * the Do*Action methods, FinishTurn and FinishStage then move the state on until Finish, GameOver
 * or Destroy. Characters use unit indices 0 to 3 and monsters 4 and up, and the front of
 * _turnList, ordered by OnUpdateInitiative, is the unit that acts next. Along the way each step
 * appends log nodes to DungeonResult, character inputs to DungeonReplay and counters to _liver.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	/// <summary>
	/// Marked serializable. After the fields are restored, OnDeserialized near the end of the class
	/// rebinds each character to its item data, and CanSave reports whether the current state
	/// allows saving at all.
	/// </summary>
	[System.Serializable]
	public class CombatManager
	{
		//저장용 데이터 처리!
		JSONObject _saveData;
		/// <summary>
		/// Assigned only after the dungeon object's InitObject succeeds inside an On* handler. It
		/// is null before entry and is set to null again by OnDestroy.
		/// </summary>
		protected IDungeon _dungeon;
		/// <summary>
		/// Characters that are currently fighting. GetUnit searches this list by UnitIndex for
		/// indices 0 to 3, and SwitchCombatCharacter replaces an entry in place when a reserve
		/// comes in.
		/// </summary>
		protected List<Character> _charList = new List<Character> ();
		protected List<Monster> _monsterList = new List<Monster> ();
		/// <summary>
		/// Action order for the current stage; index 0 is the unit that acts next. EnterStage
		/// rebuilds it, OnDead and OnDeadSalvation remove from it, OnRevive and ContinueDungeon add
		/// to it, and OnUpdateInitiative reorders it.
		/// </summary>
		protected List<IUnit> _turnList = new List<IUnit> ();
		/// <summary>
		/// Reserve characters filled only by OnOpenGuildRaid. SwitchCombatCharacter picks the
		/// incoming character from here by position.
		/// </summary>
		protected List<Character> _subCharList = new List<Character> ();
		/// <summary>
		/// Every character added at entry. SwitchCombatCharacter replaces entries only in
		/// _charList, so the characters that started the fight stay listed here.
		/// </summary>
		protected List<Character> _originCharList = new List<Character> ();
		protected DungeonResult _dungeonResult;
		/// <summary>
		/// Records inputs so the fight can be replayed. Character actions, stage clears, guild raid
		/// joins, switches and raid queue data are all appended to it.
		/// </summary>
		protected DungeonReplay _dungeonReplay = new DungeonReplay ();
		/// <summary>
		/// Set to 0 by the entry handlers. It is raised by one in EnterStage and again in
		/// OnFinishTurn, so turn numbers keep counting upward across stages.
		/// </summary>
		protected int _curTurn;
		/// <summary>
		/// Statistics collector that receives counters and values per common field, character,
		/// stage and unit. GetCombatLog writes it out under "liver".
		/// </summary>
		protected LiverInfo _liver = new LiverInfo ();
        protected CorgiCombatRandom _random = new CorgiCombatRandom(); // 전투 랜덤크래스

		/// <summary>
		/// Holds the UnitIndex of the last monster passed to OnDead. OnEnterDungeon and
		/// OnEnterDungeonForStoryMode reset it to -1.
		/// </summary>
		protected int _lastMonsterIndex = -1;
		/// <summary>
		/// Holds the _curTurn value at the last non-test relic action taken through
		/// DoPlayerRelicAction.
		/// </summary>
		protected int _lastRelicUseTurn;

		/// <summary>
		/// Taken from CorgiTime.lastRequestTimestamp when a guild raid is opened. OnGuildRaidAction
		/// ignores queue events older than this.
		/// </summary>
		protected long _lastRaidJoinTimeStamp;
		/// <summary>
		/// Holds the timestamp of the final queue entry read by the previous OnGuildRaidAction.
		/// Later events at or before it are skipped.
		/// </summary>
		protected long _lastRaidActionEventTimeStamp;

		#region PROPERTY
		public JSONObject SaveData {
			get {
				return _saveData;
			}
		}

		/// <summary>
		/// Starts as None, which is the only state in which the Enter/Open methods accept a call.
		/// </summary>
		public DungeonState State{ get; set;} = DungeonState.None;

		public List<Character> CharList {
			get {
				return _charList;
			}
		}

		public List<Character> SubCharList {
			get {
				return _subCharList;
			}
		}

		public List<Character> OriginCharList {
			get {
				return _originCharList;
			}
		}

		public List<Monster> MonsterList{
			get {
				return _monsterList;
			}
		}

		public List<IUnit> TurnList{
			get {
				return _turnList;
			}
		}

		public DungeonResult DungeonResult{
			get {
				return _dungeonResult;
			}
		}

		public DungeonReplay DungeonReplay {
			get {
				return _dungeonReplay;
			}
		}

		public CorgiCombatRandom CombatRandom
		{
			get
			{
				return _random;
			}
		}

		public int CurTurn{
			get {
				return _curTurn;
			}
		}

		/// <summary>
		/// Both stage properties return -1 while no dungeon is loaded.
		/// </summary>
		public int CurStage{
			get {
				return (_dungeon == null ? -1 : _dungeon.CurStage);
			}
		}
		public int MaxStage{
			get {
				return (_dungeon == null ? -1 : _dungeon.StageSize);
			}
		}
		public int LastMonsterIndex{
			get {
				return _lastMonsterIndex;
			}
		}
		public int LastRelicUseTurn{
			get {
				return _lastRelicUseTurn;
			}
		}

		public int ContinueCount {
			get;
			set;
		}

		/// <summary>
		/// Can be overridden. When it returns true, CanSave refuses and DoPlayerRelicAction leaves
		/// _lastRelicUseTurn unchanged.
		/// </summary>
		public virtual bool IsTest {
			get {
				return false;
			}
		}

		#endregion

		#region
		/// <summary>
		/// Returns false without a dungeon or a current stage, and also in test mode. Otherwise
		/// saving is allowed in every state except None and Destroy. Destroy counts only when
		/// DungeonManager reports game over.
		/// </summary>
		public bool CanSave()
		{
			if (_dungeon == null || _dungeon.GetCurStage() == null || IsTest == true)
				return false;
			
			if (State != DungeonState.None && State != DungeonState.Destroy)
				return true;
			
			if (State == DungeonState.Destroy && DungeonManager.Instance.IsGameOver == true)
				return true;

			return false;
		}

		/// <summary>
		/// Sums the drops of stages already passed. With CurStage = 2, the gold and item drops of
		/// StageList[0] and StageList[1] are added and the current stage is left out.
		/// </summary>
		public Drop GetCurDrop ()
		{
			Drop drop = new Drop ();
			if (_dungeon.StageList != null)
			{
			    for (int i = 0; i < _dungeon.StageList.Count; ++i)
			    {
			        DungeonStage stage = _dungeon.StageList[i];
			        if (stage != null && i < _dungeon.CurStage && stage.DropInfo != null)
			        {
			            drop.Add (stage.DropInfo.GoldDrop);
			            drop.Add (stage.DropInfo.ItemDrops);
			        }
			    }
			}
			return drop;
		}

		public IDungeon GetCurDungeon()
		{
			return _dungeon;
		}

		/// <summary>
		/// Returns null when there is no dungeon or no current stage, and so does the colour getter
		/// below.
		/// </summary>
		public string GetCurDungeonStageBG()
		{
			if(_dungeon == null || _dungeon.GetCurStage() == null )
				return null;
			return _dungeon.GetCurStage().Background;
		}

		public List<int> GetCurDungeonStageEnvironmentColor()
		{
			if(_dungeon == null || _dungeon.GetCurStage() == null )
				return null;
			return _dungeon.GetCurStage().EnvironmentColor;
		}

		public JSONObject GetCombatRaidLog()
		{
			JSONObject log = DungeonResult.GetCombatRaidLog();
			return log;
		}

		/// <summary>
		/// Builds the log from separate optional sections. Each section sits in its own empty
		/// catch, so a failure while reading one value drops only that field and the rest of the
		/// log is still returned.
		/// </summary>
		public JSONObject GetCombatLog()
		{
			JSONObject log = new JSONObject ();

			try
			{
				log.AddField ("bad", CorgiUserInfo.Instance.isBad);
			}
			catch
			{
				
			}

			if (_liver != null)
			{
				try
				{
					log.AddField ("liver", _liver.GetJsonData ());
				}
				catch
				{
					
				}
			}

			// 1. 서버에서 Sync 가 되지 않았을 때
			// 2. 리플레이가 꺼져 있을 때
			// 3. 이미 메시지가 전송된 리플레이를 보냈을 때
			try
			{
				// The replay is attached only when sending is enabled globally and the replay's
				// stage is not over. Each dungeon type string then has its own switch that can
				// turn it off.
				if (_dungeonReplay != null && DungeonReplay.enableSendLog == true && _dungeonReplay.IsStageOver == false)
				{
					bool isEnable = true;

					if ( DungeonReplay.enableSendLogDungeon == false && _dungeon.DungeonTypeString.Equals("dungeon") == true )
					{
						isEnable = false;
					}

					if ( DungeonReplay.enableSendLogTermDungeon == false && _dungeon.DungeonTypeString.Equals("termDungeon") == true )
					{
						isEnable = false;
					}

					if ( DungeonReplay.enableSendLogPeriodicDungeon == false && _dungeon.DungeonTypeString.Equals("periodicDungeon") == true )
					{
						isEnable = false;
					}

					if ( DungeonReplay.enableSendLogRaid == false && _dungeon.DungeonTypeString.Equals("raidDungeon") == true )
					{
						isEnable = false;
					}

					if ( DungeonReplay.enableSendLogGuildRaid == false && _dungeon.DungeonTypeString.Equals("guildRaidDungeon") == true )
					{
						isEnable = false;
					}

					if ( DungeonReplay.enableSendLogAbyss == false && _dungeon.DungeonTypeString.Equals("abyssDungeon") == true )
					{
						isEnable = false;
					}

					// A subStoryDungeon never gets a replay attached, whatever the flags say.
					if (_dungeon.DungeonTypeString.Equals("subStoryDungeon") == true )
					{
						isEnable = false;
					}

					if (isEnable == true)
					{
						JSONObject replayLog = _dungeonReplay.GetCombatLog (this);
						// The replay JSON is printed to text and compressed, so the "replay" field
						// holds a compressed string rather than a nested object.
						string compressedReplayLog = Zipper.CompressString (replayLog.print());
						log.AddField ("replay", compressedReplayLog);
					}
				}
			}
			catch
			{
				
			}
			return log;
		}

		/// <summary>
		/// Returns null when no dungeon result exists yet.
		/// </summary>
		public CombatLogNode GetLastCombatLog()
		{
			if (_dungeonResult != null)
				return _dungeonResult.LastLog;
			return null;
		}
		#endregion

		/// <summary>
		/// Numbers characters by their position in the id list, so an id with no matching character
		/// still uses up an index. For ids [A, B, C], A gets 0, B gets 1 and C gets 2. Null entries
		/// are then removed from the caller's own list, which is the list the replay records next.
		/// </summary>
		protected void SetCharacterUnitIndex(List<string> charList)
		{
			//Turn에 대한 초기화
			int index = 0;

			//캐릭터 설정.
			foreach(var id in charList)
			{
				var charItem = Player.Instance.GetCharacter(id);
				if(charItem != null) 
					charItem.UnitIndex = index;

				++index;
			}

			// Walks backwards so that RemoveAt does not shift entries that have not been checked
			// yet.
			for(int i = charList.Count - 1;i >= 0;--i)
			{
				if(charList[i] == null)
					charList.RemoveAt(i);
			}
		}

		//테스트용
		public bool EnterDungeonForDummy(List<CharacterItem> charItemList)
		{
			//Turn에 대한 초기화
			int index = 0;

			//캐릭터 설정.
			foreach(var charItem in charItemList)
			{
				if(charItem != null) charItem.UnitIndex = index;
				++index;
			}

			// No dungeon object is created and State is not checked here. Characters come straight
			// from the given items, each gets OnUpdateStat and OnEnterDungeon with no log node,
			// and OnEnterStage then runs at once.
			_curTurn = 0;
			_charList.Clear ();
			int count = 0;


			foreach (var charItem in charItemList) {
				//캐릭터 리스트를 만든다.
				CharacterItem item = charItem;

				Character c = null;
				c = new Character (item);
				c.InitObject (item.Code);
				c.UnitIndex = item.UnitIndex;
				c.InitState();

				_charList.Add (c);
				_originCharList.Add (c);
				++count;
			}

			//스킬 등 생성
			foreach (var c in _charList) {
				c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, null);
			}


			OnEnterStage ();

			return true;
		}

		public virtual bool EnterDungeonForStoryMode(long dungeonCode, List<CharacterItem> charItemList)
		{
			// Like the other Enter/Open methods, this refuses unless no fight is in progress. It
			// asserts and returns false when State is not None.
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			//Turn에 대한 초기화
			int index = 0;

			//캐릭터 설정.
			foreach(var charItem in charItemList)
			{
				if(charItem != null) charItem.UnitIndex = index;
				++index;
			}

            // Seeds the shared combat random from the replay's seed, so the sequence drawn in this
            // fight starts from the value the replay carries.
            DungeonManager.Instance.CombatRandom.SetSeed(_dungeonReplay.Seed);

			return true;
		}

		/// <summary>
		/// First half of normal entry: it checks the state, numbers the characters and records the
		/// list in the replay. The dungeon and units are built later by OnEnterDungeon from the
		/// response.
		/// </summary>
		public virtual bool EnterDungeon(long dungeonCode, List<string> charList)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			SetCharacterUnitIndex (charList);

			if (_dungeonReplay != null)
			{
				_dungeonReplay.SetEnterDungeonCharacterList (charList);
			}

			return true;
		}

		/// <summary>
		/// Same as the overload above, but the partner is also passed to the replay's character
		/// list.
		/// </summary>
		public virtual bool EnterDungeon(long dungeonCode, List<string> charList, Partner partner)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			SetCharacterUnitIndex (charList);

			if (_dungeonReplay != null)
			{
				_dungeonReplay.SetEnterDungeonCharacterList (charList, partner);
			}

			return true;
		}

		/// <summary>
		/// OpenRaid, OpenGuildRaid and EnterAbyss perform the same pre-check and numbering.
		/// OnOpenRaid, OnOpenGuildRaid and OnEnterAbyss complete the entry.
		/// </summary>
		public bool OpenRaid(List<string> charList)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			SetCharacterUnitIndex (charList);

			if (_dungeonReplay != null)
			{
				_dungeonReplay.SetEnterDungeonCharacterList (charList);
			}

			return true;
		}

		public bool OpenGuildRaid(List<string> charList)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			SetCharacterUnitIndex (charList);

			if (_dungeonReplay != null)
			{
				_dungeonReplay.SetEnterDungeonCharacterList (charList);
			}

			return true;
		}

		public bool EnterAbyss(List<string> charList)
		{
			if (State != DungeonState.None)
			{
				DebugUtils.Assert (false);
				return false;
			}

			SetCharacterUnitIndex (charList);

			if (_dungeonReplay != null)
			{
				_dungeonReplay.SetEnterDungeonCharacterList (charList);
			}

			return true;
		}

		/// <summary>
		/// Completes abyss entry from the response. Unlike the raid handlers, a null response or a
		/// failed dungeon init puts State back to None.
		/// </summary>
		public void OnEnterAbyss(JSONObject response)
		{
			if (response == null)
			{
				DebugUtils.Assert (false);
				State = DungeonState.None;
				return;
			}

			//Save Data 처리를 위한 데이터 저장.
			_saveData = response;
			// Every entry handler uses the response's "timestamp" as the reference time for
			// blessings. When the field is absent, the current UTC offset time is written into
			// _saveData, so later reads such as OnRevive find the same value.
			long timestamp = 0;
			if (CorgiJson.IsValidLong (_saveData, "timestamp") == false)
			{
			    timestamp = CorgiTime.GetUtcNowMillisOffset();
				_saveData.AddField ("timestamp", timestamp);
			}
			else
			{
			    timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
			}

			//던전 정보 얻기
			Abyss dungeon = new Abyss ();
			if (dungeon.InitObject (response) == false)
			{
				DebugUtils.Assert (false);
				State = DungeonState.None;
				return;
			}
			_dungeon = dungeon;
			_dungeonResult = new DungeonResult ();
			// This node is the parent for every character's OnEnterDungeon event below.
			DungeonLogNode logNode = new DungeonLogNode (DungeonLogType.EnterDungeon, _dungeon );

			_curTurn = 0;
			_charList.Clear ();
			
			//캐릭터 리스트를 만든다.
			int index = 0;

			//캐릭터 생성.
			foreach (var id in CorgiJson.ParseArrayString(response, "charList")) {

				CharacterItem item = null;
				Character c = null;
				// A null id leaves c null, and the entry is skipped by the check below. UnitIndex
				// is copied from the CharacterItem, which SetCharacterUnitIndex numbered earlier.
				if (id != null)
				{
					item = Player.Instance.GetCharacter(id);
					c = new Character (item);
					c.InitObject (item.Code);
					c.UnitIndex = item.UnitIndex;
					c.InitState ();

				}
				++index;
				if (c == null) continue;
				_charList.Add (c);
				_originCharList.Add (c);
			}

			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (response, timestamp);

			//스킬 등 생성
			foreach (var c in _charList) {
				//블레싱에 의한 스킬 생성이 이뤄져야 한다.
				if (blessingSkillList != null && blessingSkillList.Count > 0) {
					// Blessing passives are added before OnUpdateStat, so the stat recalculation
					// and the OnEnterDungeon event already include them. A code that SkillFactory
					// does not turn into a SkillPassive is skipped.
					foreach (var blessingSkillCode in blessingSkillList) {
						SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, c) as SkillPassive;
						if (skillPassive == null) 
							continue;
						c.AddSkillPassive (skillPassive);
					}
				}
				c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
			}


			List<long> blessingList = this.GetActiveBlessingList (response, timestamp);

			if (blessingList.Count > 0)
			{
				// All active blessings become children of one EnterDungeon node, and that node
				// becomes LastLog. Nothing is logged when no blessing is active.
				CombatLogNode allLogNode = new CombatLogNode (DungeonLogType.EnterDungeon);
				foreach (var blessingCode in blessingList)
				{
					BlessingLogNode blessLogNode = new BlessingLogNode(DungeonLogType.Blessing, blessingCode);
					
					allLogNode.AddResult(blessLogNode);
				}	
				
				DungeonResult.LastLog = allLogNode;
				DungeonResult.AddNode(allLogNode);
			}

			State = DungeonState.Enter;
		}

		/// <summary>
		/// Completes guild raid entry. It splits "characters" into fighters and reserves using
		/// aSubCharId, numbers every accepted character in order, and applies blessings to the
		/// fighters only. A failure here returns without changing State.
		/// </summary>
		public void OnOpenGuildRaid(JSONObject response, string[] aMainCharId, string[] aSubCharId)
		{
			if (response == null)
			{
				DebugUtils.Assert (false);
				return;
			}

			//Save Data 처리를 위한 데이터 저장.
			_saveData = response;
			long timestamp = 0;
			if (CorgiJson.IsValidLong (_saveData, "timestamp") == false)
			{
			    timestamp = CorgiTime.GetUtcNowMillisOffset();
				_saveData.AddField ("timestamp", timestamp);
			}
			else
			{
			    timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
			}

			//던전 정보 얻기
			GuildRaid dungeon = new GuildRaid ();
			if (dungeon.InitObject (response) == false)
			{
				DebugUtils.Assert (false);
				return;
			}

			// 길드레이드 정보에 대한 처리
			if (dungeon.GuildRaidInfo != null)
			{
				// Guild raid stage data is read from the same response. The dungeon is not adopted
				// if loading fails.
				if (dungeon.GuildRaidInfo.LoadStage(response) == false)
				{
					DebugUtils.Assert (false);
					return;
				}
			}

			_dungeon = dungeon;
			// Marks the join moment. OnGuildRaidAction drops queue events older than this, so
			// events from before this client joined are not replayed locally.
			_lastRaidJoinTimeStamp = (long)CorgiTime.lastRequestTimestamp;

			_dungeonResult = new DungeonResult ();
			DungeonLogNode logNode = new DungeonLogNode (DungeonLogType.EnterDungeon, _dungeon );

			_curTurn = 0;
			_charList.Clear ();
			// All three character lists are cleared here, unlike the other handlers, because this
			// handler fills the reserve list as well.
			_subCharList.Clear ();
			_originCharList.Clear ();

			//캐릭터 생성.
			int index = 0;

			foreach (var id in CorgiJson.ParseArrayString(response, "characters")) {
				// Entries are skipped when the id is empty, unknown to Player, or when InitObject
				// fails. Skipped entries do not use up an index.
				if (String.IsNullOrEmpty(id))
				{
					continue;
				}

				CharacterItem item = null;
				Character c = null;

                item = Player.Instance.GetCharacter(id);
				if (item == null)
				{
					continue;
				}

				c = new Character (item);
				if (c.InitObject (item.Code) == false)
				{
					continue;
				}

				// Indices count only accepted characters across both groups. With characters [A,
				// B, C, D] and sub ids [C], A, B and D fight as 0, 1 and 3, while C waits in
				// _subCharList with index 2.
				item.UnitIndex = index;
				c.UnitIndex = item.UnitIndex;
				c.InitState ();
				++index;

                bool isMainCharacterIdList = true;

                // A character counts as a reserve only when its id equals a non-empty entry of
                // aSubCharId. Any other character fights.
                foreach (var subId in aSubCharId)
                {
                    if (String.IsNullOrEmpty(subId))
                    {
                        continue;
                    }

                    if (id == subId)
                    {
                        isMainCharacterIdList = false;
                        break;
                    }
                }

                if (isMainCharacterIdList == true)
                {
                    _charList.Add(c);
                    _originCharList.Add(c);
                }
                else
                {
                    _subCharList.Add(c);
                }
			}

			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (response, timestamp);
			
			//스킬 등 생성
			foreach (var c in _charList) {
				//블레싱에 의한 스킬 생성이 이뤄져야 한다.
				if (blessingSkillList != null && blessingSkillList.Count > 0) {
					foreach (var blessingSkillCode in blessingSkillList) {
						SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, c) as SkillPassive;
						if (skillPassive == null) 
							continue;
						c.AddSkillPassive (skillPassive);
					}
				}
				c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
			}
			
			
			List<long> blessingList = this.GetActiveBlessingList (response, timestamp);
			
			if (blessingList.Count > 0)
			{
				CombatLogNode allLogNode = new CombatLogNode (DungeonLogType.EnterDungeon);
				foreach (var blessingCode in blessingList)
				{
					BlessingLogNode blessLogNode = new BlessingLogNode(DungeonLogType.Blessing, blessingCode);
					
					allLogNode.AddResult(blessLogNode);
				}	
				
				DungeonResult.LastLog = allLogNode;
				DungeonResult.AddNode(allLogNode);
			}
			
			State = DungeonState.Enter;
		}

		/// <summary>
		/// Completes raid entry. Characters come from "staminaResult" when it is present, otherwise
		/// from "characters". A null response or failed init returns without changing State.
		/// </summary>
		public void OnOpenRaid(JSONObject response)
		{
			if (response == null)
			{
				DebugUtils.Assert (false);
				return;
			}

			//Save Data 처리를 위한 데이터 저장.
			_saveData = response;
			long timestamp = 0;
			if (CorgiJson.IsValidLong (_saveData, "timestamp") == false)
			{
			    timestamp = CorgiTime.GetUtcNowMillisOffset();
				_saveData.AddField ("timestamp", timestamp);
			}
			else
			{
			    timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
			}

			//던전 정보 얻기
			Raid dungeon = new Raid ();
			if (dungeon.InitObject (response) == false)
			{
				DebugUtils.Assert (false);
				return;
			}
			_dungeon = dungeon;
			_dungeonResult = new DungeonResult ();
			DungeonLogNode logNode = new DungeonLogNode (DungeonLogType.EnterDungeon, _dungeon );

			_curTurn = 0;
			_charList.Clear ();
			
			//캐릭터 리스트를 만든다.
			int index = 0;

			//캐릭터 생성.
			if (CorgiJson.IsValid (response, "staminaResult")) {
				foreach (var charResult in CorgiJson.ParseArray(response, "staminaResult")) {
					CharacterItem charItem = null;
					Character c = null;

					if(charResult != null && charResult.type != JSONObject.Type.NULL)
					{
						var charId = CorgiJson.ParseString (charResult, "characterId");
						charItem = Player.Instance.GetCharacter (charId);
						var currentStamina = CorgiJson.ParseInt(charResult, "currentStamina");
						// Stamina bookkeeping from the response is copied onto the player's
						// CharacterItem before the combat Character is built from it.
						charItem.LastStamina = CorgiJson.ParseInt(charResult, "lastStamina");
						charItem.LastConsumeTimestamp = CorgiJson.ParseLong(charResult, "lastConsumeTimestamp");
						
						c = new Character (charItem);
						c.InitObject (charItem.Code);
						c.UnitIndex = charItem.UnitIndex;
						c.InitState ();
					}
					++index;
					if (c == null) continue;
					_charList.Add (c);
					_originCharList.Add (c);
				}

			} else if (CorgiJson.IsValid (response, "characters")) {
				//clientCharList
				foreach (var charResult in CorgiJson.ParseArray(response, "characters")) {
					
					var charId = CorgiJson.ParseString (charResult, "characterId");
					var charItem = Player.Instance.GetCharacter (charId);
					
					var c = new Character (charItem);
					c.InitObject (charItem.Code);
					c.UnitIndex = charItem.UnitIndex;
					c.InitState ();
					
					_charList.Add (c);
					_originCharList.Add (c);
					
					++index;
				}
			}

			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (response, timestamp);

			//스킬 등 생성
			if (blessingSkillList != null) {
				foreach (var c in _charList) {
					//블레싱에 의한 스킬 생성이 이뤄져야 한다.
					if (blessingSkillList != null && blessingSkillList.Count > 0) {
						foreach (var blessingSkillCode in blessingSkillList) {
							SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, c) as SkillPassive;
							if (skillPassive == null) 
								continue;
							c.AddSkillPassive (skillPassive);
						}
					}

					c.OnUpdateStat ();
					c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
				}
			}

			List<long> blessingList = this.GetActiveBlessingList (response, timestamp);

			if (blessingList != null && blessingList.Count > 0)
			{
				CombatLogNode allLogNode = new CombatLogNode (DungeonLogType.EnterDungeon);
				foreach (var blessingCode in blessingList)
				{
					BlessingLogNode blessLogNode = new BlessingLogNode(DungeonLogType.Blessing, blessingCode);

					allLogNode.AddResult(blessLogNode);
				}	

				DungeonResult.LastLog = allLogNode;
				DungeonResult.AddNode(allLogNode);
			}
			
			State = DungeonState.Enter;
		}

		/// <summary>
		/// Applies a raid server update. Raid.OnRaidAction consumes the response, and any visible
		/// monster that it leaves dead is then processed as a death.
		/// </summary>
		public void OnRaidAction(JSONObject response)
		{
			if (_dungeon == null || (_dungeon is Raid) == false )
			{
				DebugUtils.Assert (false);
				return;
			}

			Raid raidDungeon = (Raid)_dungeon;

			if (raidDungeon != null )
			{
				raidDungeon.OnRaidAction(response);
			}

			// Hidden monsters are skipped. For each dead monster, CONTRIBUTE_ON_ACTIVE is raised
			// before DungeonManager.OnDead, so contributions are recorded ahead of the death
			// handling.
			foreach (var monster in _monsterList)
			{
				//사망 사태 대처.
				if( monster.CheckUnitState(UnitState.HIDDEN) == true)
					continue;

				if( monster.IsAlive() == false)
				{
					DieLogNode logNode = new DieLogNode(DungeonLogType.Die, monster);
					monster.OnEvent(CombatEventType.CONTRIBUTE_ON_ACTIVE, new EventParamUnit(monster), logNode);
					DungeonManager.Instance.OnDead(monster, logNode);
				}
			}
			
			// The queue data goes into the replay only when one of the two queue fields is
			// present.
			if (CorgiJson.IsValid (response, "raidQueue") == true || CorgiJson.IsValid (response, "bossRaidQueue") == true)
			{
				_dungeonReplay.OnAddInputByRaidAction(response);
			}
		}

		/// <summary>
		/// Applies a guild raid update: dead-monster processing as in OnRaidAction, then join
		/// events from the queue, then State taken from the raid's done, give-up and fail flags.
		/// </summary>
		public void OnGuildRaidAction(JSONObject response)
		{
			if (_dungeon == null || (_dungeon is GuildRaid) == false )
			{
				DebugUtils.Assert (false);
				return;
			}

			GuildRaid guildRaidDungeon = (GuildRaid)_dungeon;
			
			if (guildRaidDungeon != null )
			{
				guildRaidDungeon.OnRaidAction(response);
			}
			
			foreach (var monster in _monsterList)
			{
				//사망 사태 대처.
				if( monster.CheckUnitState(UnitState.HIDDEN) == true)
					continue;
				
				if( monster.IsAlive() == false)
				{
					DieLogNode logNode = new DieLogNode(DungeonLogType.Die, monster);
					monster.OnEvent(CombatEventType.CONTRIBUTE_ON_ACTIVE, new EventParamUnit(monster), logNode);
					DungeonManager.Instance.OnDead(monster, logNode);
				}
			}

			if (CorgiJson.IsValid (response, "raidQueue") == true || CorgiJson.IsValid (response, "bossRaidQueue") == true )
			{
				//길드레이드 던전에 대한 이벤트 큐에서 join 타입에 대해서 별도의 정보를 뽑는다.
				List<RaidJoinEventInfo> eventInfos = new List<RaidJoinEventInfo>();
				
				List<JSONObject> eventData = null;
				// When both queues are present, "bossRaidQueue" is used and "raidQueue" is
				// ignored.
				if (CorgiJson.IsValid (response, "bossRaidQueue") == true )
				{
					eventData = CorgiJson.ParseArray (response, "bossRaidQueue");
				}
				else if (CorgiJson.IsValid (response, "raidQueue") == true)
				{
					eventData = CorgiJson.ParseArray (response, "raidQueue");
				}
				
				if (eventData == null)
					return;

				long eventTimestamp = 0;
				for (int i = 0; i < eventData.Count; ++i)
				{
					JSONObject evt = eventData[i];

					eventTimestamp = CorgiJson.ParseLong(evt, "eventTimestamp");

					// Skips events up to the last processed queue entry or older than this
					// client's join time, so entries already handled in an earlier reply are not
					// applied again.
					if( eventTimestamp <= _lastRaidActionEventTimeStamp || eventTimestamp < _lastRaidJoinTimeStamp)
						continue;

					string eventType = CorgiJson.ParseString(evt, "eventType");
					// Only "join" events that carry data and come from another user are collected.
					// The local player's own join is not applied a second time.
					if (eventType == "join")
					{
						JSONObject data = evt.GetField ("data");
						if (data == null)
							continue;

						RaidJoinEventInfo raidJoinInfo = new RaidJoinEventInfo();
						raidJoinInfo.Parse(data);

						if (raidJoinInfo.userId == Player.Instance.Id)
							continue;

						eventInfos.Add(raidJoinInfo);
					}
				}

				// The marker becomes the timestamp read from the final entry in the array, whether
				// or not that entry was used.
				_lastRaidActionEventTimeStamp = eventTimestamp;

				// 길드레이드 던전에 대한 이벤트 큐에서 join 타입에 대해서 DummyAI를 적용한다.
				if ( eventInfos.Count > 0)
				{
					RaidJoinCharacterLogNode allLogNode = null;
					RaidJoinCharacterLogNode targetLogNode = null;
					int loop = 0;
					// Tracks the role types already applied in this batch. OnGuildRaidJoin runs
					// once per distinct type, but every joiner still gets a log node.
					List<CharRoleType> listCharType = new List<CharRoleType>();

					foreach (var raidJoinInfo in eventInfos)
					{
						int characterCode = raidJoinInfo.characterCode;
						string userId = raidJoinInfo.userId;
						string nickname = raidJoinInfo.nickname;

						SpecCharacterInfo specCharacterInfo = CorgiStaticData.Instance.GetData("characterInfo", characterCode) as SpecCharacterInfo;
						if (specCharacterInfo == null)
							continue;

						int actionIndex = DungeonReplay.GUILD_RAID_JOIN_INDEX;

						ActionInput actionInput = new ActionInput(actionIndex, characterCode, -1);
						RaidJoinCharacterLogNode logNode = new RaidJoinCharacterLogNode(DungeonLogType.RaidJoin, characterCode, userId, nickname);
						// For example, two joiners of one type and one of another give two
						// OnGuildRaidJoin calls and three log nodes.
						if (listCharType.Contains(specCharacterInfo.type) == false)
						{
							OnGuildRaidJoin(actionInput, logNode);
							listCharType.Add(specCharacterInfo.type);
						}

						// The first join node is added to the result and becomes LastLog. Each
						// later node is attached as a result of the previous one, which forms a
						// chain rather than siblings.
						if (allLogNode == null)
						{
							allLogNode = logNode;
							targetLogNode = logNode;
							DungeonResult.LastLog = allLogNode;
							DungeonResult.AddNode(logNode);
						}
						else
						{
							DungeonResult.LastLog = allLogNode;
							targetLogNode.AddResult(logNode);
							targetLogNode = logNode;
						}

						++loop;
					}
				}
				
				_dungeonReplay.OnAddInputByRaidAction(response);
			}

			// Done takes priority. Giving up and failing both end the fight as GameOver.
			if ( guildRaidDungeon.GuildRaidInfo.isDone == true)
			{
				State = DungeonState.Finish;
			}
			else if ( guildRaidDungeon.GuildRaidInfo.isGiveUp == true)
			{
				State = DungeonState.GameOver;
			}
			else if ( guildRaidDungeon.GuildRaidInfo.isFail == true)
			{
				State = DungeonState.GameOver;
			}
		}

		public void OnRaidDead(JSONObject req)
		{
		}
		
		/// <summary>
		/// Story-mode counterpart of OnEnterDungeon. Characters come from the given items instead
		/// of the response, and each is flagged IsSubStoryMode before InitState.
		/// </summary>
		public virtual void OnEnterDungeonForStoryMode(JSONObject response, List<CharacterItem> charItemList)
		{
			if (response == null)
			{
				DebugUtils.Assert (false);
				return;
			}

			//Save Data 처리를 위한 데이터 저장.
			_saveData = response;
			long timestamp = 0;
			if (CorgiJson.IsValidLong (_saveData, "timestamp") == false)
			{
			    timestamp = CorgiTime.GetUtcNowMillisOffset();
				_saveData.AddField ("timestamp", timestamp);
			}
			else
			{
			    timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
			}

			//던전 정보 얻기
			Dungeon dungeon = new Dungeon ();
			if (dungeon.InitObject (response) == false)
			{
				DebugUtils.Assert (false);
				return;
			}
			_dungeon = dungeon;
			_dungeonResult = new DungeonResult ();
			DungeonLogNode logNode = new DungeonLogNode (DungeonLogType.EnterDungeon, _dungeon );

			_curTurn = 0;
			_charList.Clear ();
			
			//캐릭터 생성.
			int index = 0;

			foreach (var charItem in charItemList) {

				//캐릭터 리스트를 만든다.
				CharacterItem item = charItem;
				
				Character c = null;
				c = new Character (item);
				c.InitObject (item.Code);
				c.UnitIndex = item.UnitIndex;
                c.IsSubStoryMode = true;
				c.InitState ();

				++index;
				
				_charList.Add (c);
				_originCharList.Add (c);
			}

			// Characters receive OnUpdateStat and OnEnterDungeon here before blessings are read.
			// They receive both again in the blessing loop below, after the passives have been
			// added.
			foreach (var c in _charList) {
				c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
			}

			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (response, timestamp);
			
			//스킬 등 생성
			foreach (var c in _charList) {
				//블레싱에 의한 스킬 생성이 이뤄져야 한다.
				if (blessingSkillList != null && blessingSkillList.Count > 0) {
					foreach (var blessingSkillCode in blessingSkillList) {
						SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, c) as SkillPassive;
						if (skillPassive == null) 
							continue;
						c.AddSkillPassive (skillPassive);
					}
				}
				c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
			}

			List<long> blessingList = this.GetActiveBlessingList (response, timestamp);

			if (blessingList.Count > 0)
			{
				CombatLogNode allLogNode = new CombatLogNode (DungeonLogType.EnterDungeon);
				foreach (var blessingCode in blessingList)
				{
					BlessingLogNode blessLogNode = new BlessingLogNode(DungeonLogType.Blessing, blessingCode);
					
					allLogNode.AddResult(blessLogNode);
				}	
				
				DungeonResult.LastLog = allLogNode;
				DungeonResult.AddNode(allLogNode);
			}
			
			State = DungeonState.Enter;
			// Clearing the last monster index marks that no monster has died in this fight yet.
			_lastMonsterIndex = -1;
		}

		//Response에서 캐릭터 생성에 대한것.
		public virtual void OnEnterDungeon(JSONObject response, CharacterItem charItem)
		{
			if (response == null)
			{
				DebugUtils.Assert (false);
				return;
			}
			//Save Data 처리를 위한 데이터 저장.
			_saveData = response;
            long timestamp = 0;
            if (CorgiJson.IsValidLong (_saveData, "timestamp") == false)
            {
                timestamp = CorgiTime.GetUtcNowMillisOffset();
				_saveData.AddField ("timestamp", timestamp);
            }
            else
            {
                timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
            }

			//던전 정보 얻기
			Dungeon dungeon = new Dungeon ();
			if (dungeon.InitObject (response) == false)
			{
				DebugUtils.Assert (false);
				return;
			}
            _dungeon = dungeon;
            _dungeonResult = new DungeonResult ();
			DungeonLogNode logNode = new DungeonLogNode (DungeonLogType.EnterDungeon, _dungeon );

            _curTurn = 0;
			_charList.Clear ();

			//캐릭터 리스트를 만든다.
			int index = 0;

			//캐릭터 생성.
			foreach (var charResult in CorgiJson.ParseArray(response, "staminaResult")) {
				CharacterItem item = null;
				Character c = null;

				// Null and JSON-null entries produce no character and are skipped below.
				if(charResult != null && charResult.type != JSONObject.Type.NULL)
				{
					var charId = CorgiJson.ParseString (charResult, "characterId");
					item = Player.Instance.GetCharacter (charId);
					var currentStamina = CorgiJson.ParseInt(charResult, "currentStamina");
					item.LastStamina = CorgiJson.ParseInt(charResult, "lastStamina");
					item.LastConsumeTimestamp = CorgiJson.ParseLong(charResult, "lastConsumeTimestamp");

					c = new Character (item);
					c.InitObject (item.Code);
					c.UnitIndex = item.UnitIndex;
                    c.InitState ();
				}
				if (c == null) continue;
				_charList.Add (c);
				_originCharList.Add (c);

				//Log
				{
					// Each character adds 1 to the character count and records its code, level and
					// score under its id.
					_liver.AddCommonInfo (LiverType.HAS_CHARACTER_COUNT, 1);
					_liver.SetCharacterInfo (item.Id, LiverType.CHARACTER_CODE, (int)item.Code);
					_liver.SetCharacterInfo (item.Id, LiverType.CHARACTER_LEVEL, item.Level);
					_liver.SetCharacterInfo (item.Id, LiverType.CHARACTER_POWER, item.CharacterScore);
				}
				++index;
			}
				
            if ( charItem != null)
            {
                var c = new Character (charItem);
                c.InitObject (charItem.Code);
                // The extra character is placed in slot 3, the last character index, regardless of
                // how many stamina entries were read.
                c.UnitIndex = 3;
                c.InitState ();
                _charList.Add (c);
                _originCharList.Add (c);

                //Log
                {
                    _liver.AddCommonInfo (LiverType.HAS_CHARACTER_COUNT, 1);
                    _liver.SetCharacterInfo (charItem.Id, LiverType.CHARACTER_CODE, (int)charItem.Code);
                    _liver.SetCharacterInfo (charItem.Id, LiverType.CHARACTER_LEVEL, charItem.Level);
                    _liver.SetCharacterInfo (charItem.Id, LiverType.CHARACTER_POWER, charItem.CharacterScore);
                }
            }


			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (response, timestamp);
			
			//스킬 등 생성
            foreach (var c in _charList) {
				//블레싱에 의한 스킬 생성이 이뤄져야 한다.
				if (blessingSkillList != null && blessingSkillList.Count > 0) {
					foreach (var blessingSkillCode in blessingSkillList) {
                        SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, c) as SkillPassive;
						if (skillPassive == null) 
							continue;
                        c.AddSkillPassive (skillPassive);
						
					}
				}

                c.OnUpdateStat ();
				c.OnEvent (CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
            }
			
			List<long> blessingList = this.GetActiveBlessingList (response, timestamp);
			
			if (blessingList.Count > 0)
			{
				CombatLogNode allLogNode = new CombatLogNode (DungeonLogType.EnterDungeon);
				foreach (var blessingCode in blessingList)
				{
					BlessingLogNode blessLogNode = new BlessingLogNode(DungeonLogType.Blessing, blessingCode);
					allLogNode.AddResult(blessLogNode);
				}	
				DungeonResult.LastLog = allLogNode;
				DungeonResult.AddNode(allLogNode);
			}
			
			// Clears temporary unit state left over from the entry events before the first stage
			// begins.
			ResetTemp ();

			State = DungeonState.Enter;
			_lastMonsterIndex = -1;
		}

		/// <summary>
		/// Starts the current stage of the dungeon. It requires State Enter, which the entry
		/// handlers and FinishStage set.
		/// </summary>
		public virtual bool EnterStage ()
		{
            if(State != DungeonState.Enter)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // Entering a stage also raises the turn counter, so the first stage of a fight runs as
            // turn 1.
            _curTurn++;

			_liver.SetCommonInfo (LiverType.DUNGEON_CODE, _dungeon.Code);
            _liver.AddCommonInfo (LiverType.STAGE_COUNT, 1);
			// This seed comes from a fresh System.Random rather than _random, so recording it does
			// not advance the combat random sequence.
			_liver.SetCommonInfo (LiverType.SUPPORTER_SEED, (new System.Random()).Next(0, 10000));

			_monsterList.Clear ();
			IDungeonStage stage = _dungeon.GetCurStage ();
			_liver.AddCommonInfo (LiverType.MONSTER_GROUP_COUNT, 1);
			_liver.SetStageInfo (stage.Code, LiverType.MONSTER_GROUP_CODE, stage.Code);
			for (int i = 0; i < stage.MonsterCount; ++i)
			{
				Monster monster = stage.GetMonster (i);
                // A raid stage keeps the monster's own index and shifts it by 4, so a boss
                // arriving as 2 becomes 6. A normal stage numbers monsters by position, so its
                // third monster (i = 2) also becomes 6.
                if ( stage is RaidStage)
                {
                    // 보스는 각각 0,1,2,3 으로 오기 때문에 캐릭터와 마찬가지로 4번부터 시작하도록 한다.
                    monster.UnitIndex = monster.UnitIndex + 4;
                }
                else
                {
				    monster.UnitIndex = i + 4;
                }

				_monsterList.Add (monster);
				_liver.AddCommonInfo (LiverType.MONSTER_COUNT, 1);
				_liver.AddStageInfo (stage.Code, LiverType.MONSTER_CODE_COUNT, 1);
			}

			_turnList.Clear ();
			
			for (int i = 0; i < _charList.Count; ++i)
			{
				if(_charList[i] != null) 
					_turnList.Add (_charList[i]);
			}

            _turnList.AddRange(_monsterList.ConvertAll<IUnit>(m => { return m; }));

			// Units that are neither alive nor available are dropped. A unit that is only one of
			// the two stays in the order.
			for (int i = _turnList.Count - 1; i >= 0; --i)
			{
				IUnit unit = (IUnit)_turnList [i];
				if (unit.IsAlive () == false && unit.IsAvailable () == false) {
					_turnList.RemoveAt (i);
				}
			}
			
			// A stage that starts with no available monster, or with no available character,
			// switches State away from Enter. OnEnterStage then does not run.
			CheckOver ();

			if (State == DungeonState.Enter) {
				OnEnterStage ();
			}
			return true;
		}

		/// <summary>
		/// Broadcasts OnEnterStage to every character and monster. After that, only living units
		/// get OnPassive and OnEnterCombat, characters first in both rounds. Then comes a full
		/// initiative sort, and State becomes EnterStage.
		/// </summary>
		public virtual void OnEnterStage ()
		{
			StageLogNode stageNode = null;
			// Without a dungeon result no stage node is created, and the events receive a null log
			// node.
			if (_dungeonResult != null)
				stageNode = new StageLogNode (DungeonLogType.EnterStage, _dungeon.GetCurStage ());
			foreach (var unit in _charList)
				unit.OnEvent (CombatEventType.OnEnterStage, EventParamNone.Instance, stageNode);
			foreach (var unit in _monsterList)
				unit.OnEvent (CombatEventType.OnEnterStage, EventParamNone.Instance, stageNode);
			foreach (var unit in _charList)
			{
                if (unit.IsAlive() == false)
                    continue;

				unit.OnEvent (CombatEventType.OnPassive, EventParamNone.Instance, stageNode);

				unit.OnEvent (CombatEventType.OnEnterCombat, EventParamNone.Instance, stageNode);
			}
			foreach (var unit in _monsterList)
			{
                if (unit.IsAlive() == false)
                    continue;

				unit.OnEvent (CombatEventType.OnPassive, EventParamNone.Instance, stageNode);

				unit.OnEvent (CombatEventType.OnEnterCombat, EventParamNone.Instance, stageNode);
			}
			ResetTemp ();
			
			OnUpdateInitiative (true);

			if (_dungeonResult != null) {
				DungeonResult.LastLog = stageNode;
				DungeonResult.AddNode (stageNode);
			}

			State = DungeonState.EnterStage;
		}

		/// <summary>
		/// Starts a turn. The order is fully re-sorted, a turn node is added, and State goes to
		/// PreAction. It does nothing unless State is EnterStage.
		/// </summary>
		public bool EnterTurn ()
		{
			if (State != DungeonState.EnterStage)
				return false;

			OnUpdateInitiative (true);
			TurnLogNode turnLog = new TurnLogNode (DungeonLogType.EnterTurn, CurTurn);
			DungeonResult.AddNode (turnLog);

            State = DungeonState.PreAction;

			// The stage counter in _liver is raised again for each turn, on top of the raise made
			// in EnterStage.
			_liver.AddCommonInfo (LiverType.STAGE_COUNT, 1);
			_liver.AddStageInfo (_dungeon.GetCurStage().Code, LiverType.TURN_STAGE_COUNT, 1);
			return true;
		}

		/// <summary>
		/// Calls ResetTemp on every non-null character and monster. The manager calls this after
		/// each pre-action, action, switch and stage entry.
		/// </summary>
		public void ResetTemp()
		{
			if(_charList != null)
			{
				for(int i = 0;i < _charList.Count;++i)
				{
					IUnit unit = _charList[i];
					if(unit != null)  
						unit.ResetTemp();
				}
			}
			if(_monsterList != null)
			{
				for(int i = 0;i < _monsterList.Count;++i)
				{
					IUnit unit = _monsterList[i];
					if(unit != null)  
						unit.ResetTemp();
				}
			}
		}

		/// <summary>
		/// Runs the front unit's pre-action step and chooses what follows. The result is Doing when
		/// the unit must now act, Over when it is done for now or the stage has emptied, and Error
		/// otherwise.
		/// </summary>
		public ActionProgress DoPreAction ()
		{
            if (State != DungeonState.PreAction)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }

            IUnit unit = GetCurUnit ();
			//Log 
			if (unit.IsAvailable () == false)
				return ActionProgress.Error;
			ActionOrderLogNode logNode = new ActionOrderLogNode (DungeonLogType.ActionOrder, unit);
			ActionProgress progress = unit.DoPreAction (logNode);
			ResetTemp ();

			//Log
			DungeonResult.AddNode (logNode);
            // Every pre-action node goes into the result, but it becomes LastLog only when it
            // reports itself valid.
            if (logNode.IsValid())
            {
                DungeonManager.Instance.DungeonResult.LastLog = logNode;
            }

            // If the pre-action ended the game, Doing is returned and OnAction is skipped, so
            // State stays GameOver.
            if (State == DungeonState.GameOver)
            {
                // 턴 종료 단계의 이벤트 처리 등을 하기 위해 DUNGEON_FINISH 상태여야만 한다.
                return ActionProgress.Doing;
            }

			// Pre-action effects can kill the last monster. OnAction then moves the fight to
			// FinishStage even though the unit never acted.
			if (IsStageOver ()) { //턴 시작에서 이벤트 처리가 일어났고, 스테이지에서 몬스터가 다 죽었을 경우 아이템 줍기 단계 진행해야함.
                OnAction();
				return ActionProgress.Over;
			}

			if (progress == ActionProgress.Error) {
				return progress;
			}
			// On Doing, State becomes PlayerAction or MonsterAction depending on the front unit.
			// On Over, the order is re-sorted and OnAction picks the next state.
			if (progress == ActionProgress.Doing) {
                SetCurTurn();
			} else if (progress == ActionProgress.Over) {
				OnUpdateInitiative (true);
				OnAction ();
			}

			_liver.AddCommonInfo (LiverType.TURN_ACTION_COUNT, 1);
			_liver.SetCommonInfo (LiverType.PRE_ACTION_SEED, (new System.Random()).Next(0, 10000));
			return progress;
		}

		/// <summary>
		/// Lets the front monster choose its own action (index -1) and runs it through DoAction. It
		/// refuses unless State is MonsterAction.
		/// </summary>
		public ActionProgress DoMonsterAction ()
		{
			if (State != DungeonState.MonsterAction)
				return ActionProgress.Error;

			Monster monster = ((Monster)GetCurUnit ());
			if (monster == null) {
				DebugUtils.Assert (false);
				return ActionProgress.Error;
			}
			ActionInput ai = monster.GetNextActionInput (-1);

			_liver.AddCommonInfo (LiverType.MONSTER_ACTION_COUNT, 1);
			_liver.SetCommonInfo (LiverType.CURRENT_ACTION_SEED, (new System.Random()).Next(0, 10000));
			return DoAction (monster, ai);
		}

		/// <summary>
		/// Same as the overload above, but the monster is told which action index to use instead of
		/// choosing.
		/// </summary>
		public ActionProgress DoMonsterAction(int actionIndex)
		{
			if (State != DungeonState.MonsterAction)
				return ActionProgress.Error;

			Monster monster = ((Monster)GetCurUnit ());
			if (monster == null) {
				DebugUtils.Assert (false);
				return ActionProgress.Error;
			}

			ActionInput ai = monster.GetNextActionInput (actionIndex);
			_liver.AddCommonInfo (LiverType.MONSTER_ACTION_COUNT, 1);

			return DoAction (monster, ai);
		}

		/// <summary>
		/// A hidden front unit returns Over without calling DoAction, so neither the turn order nor
		/// State changes here.
		/// </summary>
		public ActionProgress DoPlayerAction (ActionInput actionInput)
		{
			if (State != DungeonState.PlayerAction)
				return ActionProgress.Error;
			IUnit unit = GetCurUnit ();
			if (unit == null)
				return ActionProgress.Error;

			if (unit.CheckUnitState (UnitState.HIDDEN)) {
				return ActionProgress.Over;
			}

			_liver.AddCommonInfo (LiverType.PLAYER_ACTION_COUNT, 1);
			return DoAction (unit, actionInput);
		}

		//Relic을 사용한 유저 액션을 받아들임. 해당 로그를 쌓아야 한다.
		public ActionProgress DoPlayerRelicAction(ActionInput actionInput)
		{
			//actionInput만 사용하고, Action은 상관없음.
			if (State != DungeonState.PlayerAction)
				return ActionProgress.Error;
			// The actor is taken from the input rather than from the front of _turnList, so a
			// relic can be used by a unit other than the one whose turn it is.
			IUnit unit = actionInput.Actor;
			if (unit == null)
				return ActionProgress.Error;

			// 릭을 사용하기 전, 히드런상태라면 릭사용을 차단한다.
			if (unit.CheckUnitState (UnitState.HIDDEN)) {
				return ActionProgress.Over;
			}

			// _lastRelicUseTurn 에 턴을 기록해 시전가능 여부에 대한 결과 값으로 사용한다.							
			if ( IsTest == false )
			{
				_lastRelicUseTurn = _curTurn;
			}

			var res = DoAction (unit, actionInput);

			return res;
		}
		/// <summary>
		/// Runs one action for a unit, then either re-sorts the order and lets OnAction pick the
		/// next state, or keeps the actor at the front when the action continues.
		/// </summary>
		public ActionProgress DoAction (IUnit unit, ActionInput actionInput)
		{
			// Only character inputs are appended to the replay. Monster actions are logged to
			// _liver alone.
			if (unit.UnitType == UnitType.Character)
			{
				_dungeonReplay.AddInput(actionInput);
				
				Character tempChar = unit as Character;
				
				_liver.AddCharacterInfo (tempChar.CharacterItem.Id, LiverType.STAGE_PLAY_COUNT, 1);
				_liver.AddUnitInfoInStage (_dungeon.GetCurStage().Code, tempChar.CharacterItem.Id, LiverType.UNIT_PLAY_COUNT, 1);
				_liver.AddUnitInfoInStage (_dungeon.GetCurStage().Code, tempChar.CharacterItem.Id, LiverType.CHARACTER_CODE, tempChar.Code);
			}
			else
			{
				Monster tempMonster = unit as Monster;

				_liver.AddUnitInfoInStage (_dungeon.GetCurStage().Code, tempMonster.Id, LiverType.MONSTER_PLAY_COUNT, 1);
				_liver.AddUnitInfoInStage (_dungeon.GetCurStage().Code, tempMonster.Id, LiverType.CHARACTER_CODE, tempMonster.Code);
			}

			// The action's log entries are attached under the result's current node.
			CombatLogNode node = DungeonResult.CurNode;
			ActionProgress progress = ActionProgress.Over;
            progress = unit.DoAction (actionInput, node);

			ResetTemp ();
			int initiative = unit.Initiative;
			// On Over, Error or STAGE_OVER, a lucky unit stays at the front through the partial
			// re-sort, and a normal one triggers a full re-sort. OnAction then runs. Any other
			// progress value keeps the actor at the front without changing State.
			if (progress == ActionProgress.Over || progress == ActionProgress.Error || progress == ActionProgress.STAGE_OVER ) {
				if (unit.WasLucky ()) {
					OnUpdateInitiative (false);

					if (unit.UnitType == UnitType.Character)
					{
						Character character = unit as Character;
						
						_liver.AddCharacterInfo (character.CharacterItem.Id, LiverType.REMAIN_TURN_COUNT, 1);
					}
				} else {
					OnUpdateInitiative (true);
				}
				OnAction ();
			} else
				OnUpdateInitiative (false);
			return progress;
		}

		//액션이 취해진 직후 판정되어야 할 것들을 진행한다.
		public void OnAction ()
		{
            // GameOver is final here. Otherwise the stage ends when no monster is available, the
            // turn ends when the front unit's turn count has passed _curTurn, and the next
            // pre-action starts in every other case.
            if (State == DungeonState.GameOver)
            {
                return;
            }

			if (IsStageOver ())
            {
                State = DungeonState.FinishStage;
            }
			else if(GetCurUnit().CurTurn > _curTurn)
			{
                State = DungeonState.FinishTurn;
			}
			else 
			{
                State = DungeonState.PreAction;
			}
		}

		/// <summary>
		/// Ends a turn through OnFinishTurn. It requires State FinishTurn and asserts otherwise.
		/// </summary>
		public bool FinishTurn ()
		{
            if (State != DungeonState.FinishTurn)
            {
                DebugUtils.Assert(false);
                return false;
            }

            OnFinishTurn ();
            
			return true;
		}
		
		/// <summary>
		/// Closes a cleared stage and moves on. It requires State FinishStage, records a clear
		/// input in the replay, raises OnFinishStage, saves per-character totals to _liver, and
		/// empties the monster and turn lists.
		/// </summary>
		public bool FinishStage ()
		{
			if(State != DungeonState.FinishStage)
			{
				DebugUtils.Assert(false);
				return false;
			}

            StageLogNode logNode = null;
			// If the stage node cannot be built, the stage events and log nodes are skipped, but
			// the stage still finishes.
			try	{
				logNode = new StageLogNode (DungeonLogType.FinishStage, _dungeon.GetCurStage ());
			} 
			catch (Exception) {
			}
			// 몬스터를 모두 잡았을 때 입력값
			ActionInput actionInput = new ActionInput(DungeonReplay.DUNGEON_STAGE_CLEAR_INDEX, -1, -1);
			_dungeonReplay.AddInput (actionInput);

			foreach (var unit in _charList)
            {
				if (unit == null)
					continue;
            
                if (logNode != null)
                    unit.OnEvent(CombatEventType.OnFinishStage, EventParamNone.Instance, logNode);
                
                Character c = unit as Character;
                if ( _liver != null && c != null )
                {
                    _liver.SetCharacterInfo (c.CharacterItem.Id, LiverType.ACCUMLATION_DAMAGE, unit.AccDamage);
                    _liver.SetCharacterInfo (c.CharacterItem.Id, LiverType.ACCUMLATION_HEAL, unit.AccHeal);
                    _liver.SetCharacterInfo (c.CharacterItem.Id, LiverType.CARRY_OUT_DAMAGE, unit.HighDamage);
                    _liver.SetCharacterInfo (c.CharacterItem.Id, LiverType.CARRY_OUT_HIT_DAMAGE, unit.HitDamage);
                    _liver.SetCharacterInfo (c.CharacterItem.Id, LiverType.DIE_COUNT, unit.DeathCount);
                    _liver.SetCommonInfo (LiverType.ITEM_SEED, (new System.Random()).Next(0, 10000));
                }    
            }
            
			OnUpdateInitiative (true);
			
			if (logNode != null) {
				DungeonResult.LastLog = logNode;
				DungeonResult.AddNode (logNode);
			}
			
			_monsterList.Clear ();
			_turnList.Clear ();

            // A second FinishStage node is added as a child before FinishNode closes the current
            // result node.
            if(logNode != null)
            {
                StageLogNode logNode2 = new StageLogNode(DungeonLogType.FinishStage, _dungeon.GetCurStage());
                DungeonResult.AddChild (logNode2);
                DungeonResult.FinishNode ();
            }

            // If another stage follows, State returns to Enter so that EnterStage can run again.
            // Otherwise the dungeon is finished.
            if (_dungeon.DoNextStage ())
			{
				State = DungeonState.Enter;
			}
            else
			{
				State = DungeonState.Finish;
			}
			return true;
		}

		//지하 던전의 몬스터들이 전부 죽었을 때. finish_dungeon으로 넘어감.
		public bool FinishDungeon()
		{
			if( State != DungeonState.Finish)
			{
				DebugUtils.Assert(false);
				return false;
			}

			// State moves to Reward before OnFinishDungeon raises the final events, so handlers of
			// those events see Reward.
			State = DungeonState.Reward;
			OnFinishDungeon();
            return true;
		}

		public void OnFinishDungeon()
		{
			//결과 기록.
			CombatLogNode node = this._dungeonResult.CurNode;
            // Every character and every remaining monster receives OnFinishDungeon under the
            // current node. For characters, equipment and skills are also summarised into _liver.
            foreach (var unit in _charList)
            {
                unit.OnEvent (CombatEventType.OnFinishDungeon, EventParamNone.Instance, node);

                Character character = unit as Character;
                if (character != null)
                {
                    foreach (var eq in character.CharacterItem.EquipList)
                    {
                        if (eq == null || eq.EquipItem == null)
                            continue;

                        // Counts equipped items that carry a jewel, meaning a JewelCode above 0.
                        // Empty slots are skipped.
                        if (eq.EquipItem.JewelCode > 0)
                            _liver.AddCharacterInfo (character.CharacterItem.Id, LiverType.JEWEL_COUNT, 1);
                    }

                    foreach (var sk in character.CharacterItem.Skills)
                    {
                        if (sk == null)
                            continue;

                        // Adds the grades of all skills together. Skills of grade 3, 2 and 5 add
                        // 10 to TOTAL_SKILL_LEVEL.
                        _liver.AddCharacterInfo (character.CharacterItem.Id, LiverType.TOTAL_SKILL_LEVEL, sk.SkillGrade);
                    }

                    if (character.CharacterItem.Skill0 != null)
                        _liver.SetCharacterInfo (character.CharacterItem.Id, LiverType.SKILL_GROUP1, (int)character.CharacterItem.Skill0.Code);
                    if (character.CharacterItem.Skill1 != null)
                        _liver.SetCharacterInfo (character.CharacterItem.Id, LiverType.SKILL_GROUP2, (int)character.CharacterItem.Skill1.Code);
                    if (character.CharacterItem.Skill2 != null)
                        _liver.SetCharacterInfo (character.CharacterItem.Id, LiverType.SKILL_GROUP3, (int)character.CharacterItem.Skill2.Code);
                }
            }

            foreach (var monster in _monsterList)
            {
                monster.OnEvent (CombatEventType.OnFinishDungeon, EventParamNone.Instance, node);
            }
		}

		/// <summary>
		/// No state check is made here. RewardDungeon moves straight to FinishReward.
		/// </summary>
		public bool RewardDungeon ()
		{
            State = DungeonState.FinishReward;
            return true;
		}

        public bool FinishRewardDungeon()
        {
            // 레이드는 게임오버되어도 나가지 않는다.
            if ((_dungeon is Raid) == false)
            {
                State = DungeonState.Destroy;
            }
            return true;
        }

		//죽어서 나가게 되었을 때
        public bool GameOverDungeon()
        {
            // Leaves after a defeat. It requires State GameOver and, like FinishRewardDungeon,
            // leaves a raid in place.
            if( State != DungeonState.GameOver)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // 레이드는 게임오버되어도 나가지 않는다.
            if ((_dungeon is Raid) == false)
            {
                State = DungeonState.Destroy;
            }
            return true;
        }

		public bool GiveupDungeon()
		{
			// Giving up ends any dungeon type without checking the current state.
			State = DungeonState.Destroy;
            return true;
        }

		//길드레이드에서 캐릭터 강제 스위칭에 대한 처리
        public void OnGuildRaidSwitchCharacter(IUnit unit, CombatLogNode logNode, bool isExitCharacter)
        {
            // When a character leaves, available monsters only recompute aggro. When one enters,
            // it is registered with each available monster first, so it can be targeted.
            if (unit.UnitType == UnitType.Character)
            {
                foreach (var monster in _monsterList)
                {
                    if (monster.IsAvailable() == false)
                        continue;

                    if ( isExitCharacter == true)
                    {
                        monster.OnUpdateAggro(logNode);
                    }
                    else
                    {
                        monster.RegisterAggro(unit);
                        monster.OnUpdateAggro(logNode);
                    }
                }
            }
        }

		//길드레이드에서 가입형 캐릭터 추가
        public void OnGuildRaidJoin(ActionInput actionInput, CombatLogNode logNode)
        {
			// Adds a joining player's guild buff to the fight. The input is recorded in the replay
			// before anything else, and it is recorded even when the character spec is missing.
			_dungeonReplay.AddInput (actionInput);
			
			// 해당 캐릭터는 길드버프용 패시브 스킬을 보유한 캐릭터이므로, 캐릭터에 해당 스킬을 추가해줘야 한다.
			int characterCode = actionInput.TargetIndex;
			// The character code travels in the input's TargetIndex, as built in OnGuildRaidAction
			// with ActionInput(actionIndex, characterCode, -1).
			SpecCharacterInfo specCharacterInfo = (SpecCharacterInfo)(CorgiStaticData.Instance.GetData ("characterInfo", characterCode));
			if (specCharacterInfo == null)
				return;
			
			List<long> skillCodeList = specCharacterInfo.characterGuildBuff;

			if (skillCodeList != null && skillCodeList.Count > 0)
			{
				foreach (var skillCode in skillCodeList)
				{
					foreach (var c in _charList)
					{
						SkillPassive skillPassive = SkillFactory.Create (skillCode, c) as SkillPassive;
						if (skillPassive == null) 
							continue;
						c.AddSkillPassive (skillPassive);
						// The stage is already running, so each new passive is initialised and
						// given OnPassive at once instead of waiting for the next stage entry.
						skillPassive.InitState();
						skillPassive.OnEvent (CombatEventType.OnPassive, EventParamNone.Instance, logNode);
			        }
				}
			}
        }

        //캐릭터 혹은 몬스터가 죽었을 때.
        public void OnDead(IUnit unit, CombatLogNode logNode)
        {
			// Drops every unavailable unit from the order, not only the one that died, before
			// death events are raised.
			for (int i = _turnList.Count - 1; i >= 0; --i)
			{
				var u = (IUnit)_turnList [i];
				if (u.IsAvailable () == false) 
				{
					_turnList.RemoveAt (i);
				}
			}
			
			// A dead character triggers OnOtherDead and an aggro update on available monsters, and
			// OnFriendDead plus OnOtherDead on the other available characters.
			if (unit.UnitType == UnitType.Character)
            {
                foreach (var monster in _monsterList)
                {
                    if(monster.IsAvailable() == false)
                        continue;

                    monster.OnEvent (CombatEventType.OnOtherDead, new EventParamUnit(unit), logNode);

                    monster.OnUpdateAggro(logNode);
                }
					
				foreach(var character in _charList)
				{
					if(character.IsAvailable() == false)
						continue;
					
					if( unit.UnitIndex != character.UnitIndex )
					{
						character.OnEvent(CombatEventType.OnFriendDead, new EventParamUnit(unit), logNode);
						character.OnEvent (CombatEventType.OnOtherDead, new EventParamUnit(unit), logNode);
					}
				}
            }
            else
            {
				Monster monsterUnit = unit as Monster;
				if (monsterUnit == null)
					return;
				
				foreach (var c in _charList)
				{
					if( c.IsAvailable() == false)
						continue;

					c.OnEvent(CombatEventType.OnOtherDead, new EventParamUnit(unit), logNode);
				}

				foreach (var m in _monsterList)
                {
					if( m.IsAvailable() == false)
						continue;

					if( unit.UnitIndex != m.UnitIndex )
					{
						m.OnEvent(CombatEventType.OnFriendDead, new EventParamUnit(unit), logNode);
						m.OnEvent (CombatEventType.OnOtherDead, new EventParamUnit(unit), logNode);
					}
					
                    // Besides the friend and other-death events, monsters linked to the dead
                    // monster's code also receive OnLinkedDead.
                    if( m.IsLinked(monsterUnit.Code) == true )
						m.OnEvent( CombatEventType.OnLinkedDead, new EventParamUnit(unit), logNode);
                }
				
				_lastMonsterIndex = unit.UnitIndex;

				_liver.AddStageInfo (_dungeon.GetCurStage().Code, LiverType.MONSTER_DIE_COUNT, 1);
            }

			if (unit.UnitType == UnitType.Character)
			{
				Character tempChar = unit as Character;

                if ( tempChar != null && tempChar.CharacterItem != null)
				    _liver.AddUnitInfoInStage ((int)_dungeon.GetCurStage().Code, tempChar.CharacterItem.Id, LiverType.UNIT_DIE_COUNT, 1);
			}

            // The stage can end here. If both sides are empty, FinishStage wins because monsters
            // are checked first in CheckOver.
            CheckOver ();
        }
		
		//캐릭터 살신성인.
		public void OnDeadSalvation(IUnit unit, CombatLogNode logNode)
		{
			//캐릭터를 제거...
			for (int i = _turnList.Count - 1; i >= 0; --i)
			{
				var u = (IUnit)_turnList [i];
				// Removes the unit from the order by UnitIndex, whether or not it is still
				// available, and leaves the death event broadcasts of OnDead out.
				if (u.UnitIndex == unit.UnitIndex) 
				{
					_turnList.RemoveAt (i);
				}
			}
			CheckOver ();
		}


        /// <summary>
        /// Sets FinishStage when no monster is available, unless this is a load from a save while
        /// State is Enter. Otherwise it sets GameOver when no character is available, and leaves
        /// State unchanged in every other case.
        /// </summary>
        public void CheckOver (bool startFromSaveFile = false)
        {
            //몬스터 모두 살아있는지 체크.
            bool haveMonster = false;
            foreach (var monster in _monsterList)
            {
                //사망 사태 대처.
                if(monster.IsAvailable() == false)
                    continue;

                {
                    haveMonster = true;
                    break;
                }
            }

            //캐릭터 살아있는 것이 한 명도 없을 때
            bool haveCharacter = false;
            foreach (var character in _charList)
            {
                if (character.IsAvailable() == false)
                    continue;

                {
                    haveCharacter = true;
                    break;
                }
            }

            // 세이브에서 시작했고, 전투중인경우
            bool isLoadSaveDungeon = ( startFromSaveFile == true && this.State == DungeonState.Enter );

            if (haveMonster == false && isLoadSaveDungeon == false)
            {
                State = DungeonState.FinishStage; // 몬스터 모두 죽었을 때. 스테이지를 클리어했을 때.
            }                
            else if (haveCharacter == false)
            {
                State = DungeonState.GameOver;
            }
        }

		//캐릭터가 부활한 경우.
		public void OnRevive (IUnit unit)
		{
			// The revived unit is appended and the order is re-sorted with the current front unit
			// kept first, so the unit takes its sorted place behind it.
			_turnList.Add (unit);
			OnUpdateInitiative (false);

			if (unit.UnitType == UnitType.Character) {
				foreach (var monster in _monsterList) {
					if (monster == null) {
						continue;
					}

					if (monster.IsAlive () == false) {
						continue;
					}

					monster.RegisterAggro (unit);
				}
			}

			long timestamp = 0;
			// With no stored timestamp the reference time is 0. Then every blessing entry with a
			// timestamp of 0 or more counts as active.
			if (CorgiJson.IsValidLong(_saveData, "timestamp") == true)
			{
			    timestamp = CorgiJson.ParseLong(_saveData, "timestamp");
			}

			// 블레싱 스킬 부여
			List<long> blessingSkillList = this.GetActiveBlessingSkillList (_saveData, timestamp);
			

			// Blessing passives are added again for a revived character, from the response saved
			// at entry.
			if (unit.UnitType == UnitType.Character)
			{
				Character character = unit as Character;
				
				//블레싱에 의한 스킬 생성이 이뤄져야 한다.
				if (blessingSkillList != null && blessingSkillList.Count > 0) {
					foreach (var blessingSkillCode in blessingSkillList) {
						SkillPassive skillPassive = SkillFactory.Create (blessingSkillCode, character) as SkillPassive;
						if (skillPassive == null) 
							continue;
						character.AddSkillPassive (skillPassive);
					}
				}

				if (character != null && character.CharacterItem != null)
				    _liver.AddUnitInfoInStage ((int)_dungeon.GetCurStage().Code, character.CharacterItem.Id, LiverType.UNIT_REVIVE_COUNT, 1);
			}
		}

		public void OnTurn()
		{
		}

		//페이즈 변화시 체크
		public void OnPhaseSwitch(CombatLogNode logNode)
		{
			// Every monster receives OnPhaseSwitch, including dead ones. OnFinishTurn calls this
			// once per turn.
			foreach (var unit in _monsterList)
				unit.OnEvent (CombatEventType.OnPhaseSwitch, EventParamNone.Instance, logNode);
		}

		/// <summary>
		/// Recomputes aggro for living monsters only.
		/// </summary>
		public void OnUpdateAggro(CombatLogNode logNode)
		{
            foreach (var m in _monsterList)
            {
                if (m.IsAlive() == false)
                    continue;

                m.OnUpdateAggro(logNode);
            }
		}

		/// <summary>
		/// Raises OnFinishTurn on every character and monster, checks phase switches, closes the
		/// turn's log node and raises the turn counter. State then returns to EnterStage for the
		/// next EnterTurn, unless the game is over.
		/// </summary>
		public void OnFinishTurn()
		{
			CombatLogNode curNode = DungeonResult.CurNode;

			// 턴의 시간.
			foreach (var char_ in _charList)
			{
				char_.OnEvent (CombatEventType.OnFinishTurn,EventParamNone.Instance, curNode);
			}

			foreach (var monster in _monsterList)
			{
				monster.OnEvent (CombatEventType.OnFinishTurn, EventParamNone.Instance, curNode);
			}

			//페이즈 전환 체크
			OnPhaseSwitch (curNode);
			TurnLogNode turnLog = new TurnLogNode (DungeonLogType.FinishTurn, CurTurn);
			DungeonResult.AddChild (turnLog);
			DungeonResult.FinishNode ();

			//턴 증가.
			_curTurn++;

			if (State == DungeonState.GameOver)
			{
			    return;
			}
			State = DungeonState.EnterStage;
		}

		//유닛 인덱스
		public IUnit GetUnit(int index)
		{
			// Indices above 3 select a monster by its position in _monsterList. GetUnit(6) returns
			// _monsterList[2]. Indices 0 to 3 search the characters by UnitIndex and give null
			// when none matches.
			int i = index;
			if(i > 3) // 몬스터 인덱스
			{
                i -= 4;
				return _monsterList[i];
			}
			else
			{
                for (int j = 0; j < _charList.Count; ++j)
                {
                    if(_charList[j].UnitIndex == i)
                    {
                        return _charList[j];
                    }
                }
			}
            
			return null;
		}

		//최우선 유닛 불러오기.
		public IUnit GetCurUnit()
		{
			// The unit at the front of the order acts next. The method returns null once the order
			// is empty.
			if (_turnList.Count == 0)
				return null;
			return _turnList [0];
		}

		//최우선 유닛 타입 불러오기.
		public UnitType GetCurUnitType()
		{
			if (_turnList.Count == 0)
				return UnitType.None;
			var unit = _turnList [0];
			return unit.UnitType;
		}

		public void SetCurTurn()
		{
			// An empty order reports UnitType.None, which also leads to MonsterAction.
			if (GetCurUnitType() == UnitType.Character)
				State = DungeonState.PlayerAction;
			else
				State = DungeonState.MonsterAction;
		}

		/// <summary>
		/// Orders _turnList for action. With isReset false, the current front unit is pulled out
		/// and put back first. Units with an INSTANT_ACTION passive whose CurTurn equals CurTurn
		/// are also moved to the front, ahead of the sorted rest.
		/// </summary>
		public void OnUpdateInitiative (bool isReset)
		{
			List<IUnit> actionUnits = new List<IUnit> ();
			if (!isReset) {
				actionUnits.Add(_turnList[0]);
				_turnList.RemoveAt(0);
			}
			for (int i = _turnList.Count - 1; i >= 0; --i) {
				IUnit unit = _turnList [i];
				// The scan runs backwards. Instant units found later in the list therefore end up
				// ahead of earlier ones in the block placed at the front.
				if (unit.GetPassiveComp (SkillContinuousType.ADD_STATE, PassiveEffectType.INSTANT_ACTION, null) && unit.CurTurn == CurTurn) {
					actionUnits.Add (unit);
					_turnList.RemoveAt (i);
				}
			}
			//계산 시간이 긴 부분.
			_turnList.Sort (delegate (IUnit unit0, IUnit unit1) {
				// A lower CurTurn goes first. At equal turns, units that are not holding come
				// before units that are holding.
				if(unit0.CurTurn > unit1.CurTurn) return 1;
				else if (unit0.CurTurn < unit1.CurTurn) return -1;
				if(!unit0.IsHold && unit1.IsHold)
					return -1;
				if(unit0.IsHold && !unit1.IsHold)
					return 1;
				// Only the instant-action passive flag and Initiative are compared below. The
				// direction of both comparisons flips between non-holding and holding units.
				bool unitOr0 = false;
				bool unitOr1 = false;
				unitOr0 = unit0.GetPassiveComp(SkillContinuousType.ADD_STATE, PassiveEffectType.INSTANT_ACTION, null);
				unitOr1 = unit1.GetPassiveComp(SkillContinuousType.ADD_STATE, PassiveEffectType.INSTANT_ACTION, null);
				if(!unit0.IsHold && !unit1.IsHold) {
					if(!unitOr0) {
						if(unitOr1)
							return 1;
					}
					if(unitOr0 && !unitOr1)
						return -1;
					// For units not holding, an instant-action unit goes first, then the higher
					// Initiative. Initiatives of 120 and 90 put the 120 unit ahead.
					if(unit0.Initiative < unit1.Initiative) return 1;
					else if(unit1.Initiative < unit0.Initiative) return -1;
				}
				else if(unit0.IsHold && unit1.IsHold) {
					if(!unitOr0) {
						if(unitOr1)
							return -1;
					}
					if(unitOr0 && !unitOr1)
						return 1;
					// For units holding, a unit without the instant-action passive goes first,
					// then the lower Initiative. Initiatives of 120 and 90 put the 90 unit ahead.
					if(unit0.Initiative < unit1.Initiative) return -1;
					else if(unit1.Initiative < unit0.Initiative) return 1;
				}
				
				// All remaining ties fall to the lower UnitIndex, so characters (0 to 3) come
				// before monsters (4 and up).
				if(unit0.UnitIndex < unit1.UnitIndex)
					return -1;
				return 1;
			});
			if ( actionUnits.Count >= 0)
				_turnList.InsertRange (0, actionUnits);
		}

		/// <summary>
		/// Restarts the current stage after the party fell. Every character's state is
		/// re-initialised and added to the order, OnContinue is raised, the stage is re-entered,
		/// and State ends at EnterStage.
		/// </summary>
		public void ContinueDungeon()
		{
			//fields reset
			foreach( var c in _charList)
			{
				// A character that is still available triggers the assertion, but it is
				// re-initialised and added to the order just like the others.
				if (c.IsAvailable ()) 
				{
					DebugUtils.Assert(false);
					// 시간형 던전이 아닐 경우 로그를 컬렉트하기 위한 목적으로 남겨둠
				}
				c.InitState ();
				_turnList.Add (c);
			}
			
			ContinueLogNode continueNode = new ContinueLogNode (DungeonLogType.Continue);
			foreach (var unit in _charList)
				unit.OnEvent (CombatEventType.OnContinue, EventParamNone.Instance, continueNode);
			foreach (var unit in _monsterList)
			{
				if (unit.IsAvailable ())
					unit.OnEvent (CombatEventType.OnContinue, EventParamNone.Instance, continueNode);
			}
			
			OnUpdateInitiative (true);
			// OnEnterStage already raises OnPassive and sets EnterStage. The loops below raise
			// OnPassive on every unit once more, dead monsters included, before the final sort.
			OnEnterStage ();
			
			foreach (var unit in _charList) {
				unit.OnEvent (CombatEventType.OnPassive, EventParamNone.Instance, continueNode); //스테이지 시작할 때마다 상태이상.
			}
			foreach (var unit in _monsterList) {
				unit.OnEvent (CombatEventType.OnPassive, EventParamNone.Instance, continueNode); //스테이지 시작할 때마다 상태이상.
			}
			ResetTemp ();
			
			OnUpdateInitiative (true);
			
			DungeonResult.LastLog = continueNode;
			DungeonResult.AddNode (continueNode);
			

			State = DungeonState.EnterStage;
		}

		/// <summary>
		/// Returns true when no monster is available, including when the monster list is empty.
		/// </summary>
		public bool IsStageOver ()
		{
			foreach (var m in _monsterList) {
				if (m.IsAvailable () == true)
				{
					return false;
				}
			}
			return true;
		}

		#region SWITCH HERO LOG
		//캐릭터 스위칭.
		public bool SwitchCombatCharacter(ActionInput actionInput)
		{
			Character currentCharacter = null;
			Character changeCharacter = null;

			// OnReplayAction 처리에 대한 처리
			{
				// The input is recorded before the index is validated, so a switch that is
				// rejected still appears in the replay.
				_dungeonReplay.AddInput(actionInput);
			}

			// The reserve is chosen by offset from CHARACTER_SWITCH_INDEX. An ActionIndex of
			// CHARACTER_SWITCH_INDEX + 1 picks _subCharList[1]. An offset outside the reserve list
			// returns false.
			int index = actionInput.ActionIndex - DungeonReplay.CHARACTER_SWITCH_INDEX;
			if(index >= 0 && index < _subCharList.Count)
			{
				changeCharacter = _subCharList[index];
			}
			else
			{
				return false;
			}
			
			// 전투에 등장하는 캐릭터에 대한 처리
			for(int i = 0; i < _charList.Count; ++i)
			{
				Character character = _charList[i];
				// The outgoing character is the one whose UnitIndex equals the input's
				// TargetIndex. The incoming one takes over that index and that list slot, and
				// _subCharList itself is left unchanged.
				if(character.UnitIndex == actionInput.TargetIndex)
				{
					currentCharacter = character;
					changeCharacter.UnitIndex = currentCharacter.UnitIndex;
					_charList[i] = changeCharacter;
					break;
				}
			}
			
			// Each available monster registers the newcomer for aggro. The aggro of the outgoing
			// character is not removed here.
			foreach(var m in _monsterList)
			{
				if( m.IsAvailable() == false)
					continue;
				
				m.RegisterAggro(changeCharacter);
			}
			
			SwitchCharacterLogNode logNode = new SwitchCharacterLogNode(DungeonLogType.SwitchCharacter, currentCharacter, changeCharacter);

			// changeCharacter 이벤트 처리 
			// 랜턴 등에서 생긴 배리어는 초기화 하지 않는다.
			changeCharacter.OnEvent(CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
			// Enter and switch-in events are raised on the incoming character before the outgoing
			// one receives OnSwitchExit, and both are logged under the same switch node.
			changeCharacter.OnEvent (CombatEventType.OnEnterStage, EventParamNone.Instance, logNode);
			changeCharacter.OnEvent(CombatEventType.OnSwitchEnter, new EventParamUnit(changeCharacter), logNode);
			DungeonResult.AddNode(logNode);
			
			// currentCharacter 이벤트 처리
			currentCharacter.OnEvent(CombatEventType.OnSwitchExit, new EventParamUnit(currentCharacter), logNode);
			
			// The newcomer's turn count is set to CurTurn, so it is ordered as a unit still due to
			// act in this turn.
			changeCharacter.ChangeTurn(CurTurn);
			
			// The outgoing unit leaves the order and the newcomer is appended. The re-sort then
			// keeps the current front unit first.
			_turnList.Remove(currentCharacter);
			_turnList.Add(changeCharacter);
			
			ResetTemp ();
			OnUpdateInitiative(false);
			
			return true;
		}
		#endregion
		#region TEST
		/// <summary>
		/// Each of these test hooks returns false here. A subclass that overrides them can change
		/// the dungeon, units, skills or continuous effects.
		/// </summary>
		public virtual bool ChangeDungeon(long code)
		{
			return false;
		}
		public virtual bool ChangeStage(long code)
		{
			return false;
		}
		//몬스터를 모델을 교체할 경우 필요함. 테스트 프레임워크에서만 사용함.
		public virtual bool ChangeMonsterModel(int unitIndex, long code)
		{
			return false;
		}
		//캐릭터를 모델을 교체할 경우 필요함. 테스트 프레임워크에서만 사용함.
		public virtual bool ChangeCharacter(int unitIndex, long charCode)
		{
			return false;
		}
		//스킬을 모델을 교체할 경우 필요함. 테스트 프레임워크에서만 사용함.
		//targetIndex는 몬스터에 해당함.
		public virtual bool ChangeSkill(int targetIndex, int index, long code)
		{
			return false;
		}
		
		//릭을 변경할 경우 필요함. Code로만 비교.
		public virtual bool ChangeRelic(int index, long code)
		{
			return false;
		}
		//몬스터의 페이즈를 변경할 경우 필요함. 테스트 프레임워크에서만 사용함.
		public virtual bool ChangeMonsterPhase(int index)
		{
			return false;
		}
		
		//버프를 끄거나 켜거나 할 때 필요함.
		public virtual bool AddContinuous(int targetIndex, long code)
		{
			return false;
		}
		public virtual bool RemoveContinuous(int targetIndex, long code)
		{
			return false;
		}

		#endregion

		// 스킬 발동이 완료된 직후 호출됩니다.
		public virtual void OnSkillActionOver(IUnit unit, IAction action)
		{
            // Counts which kind of action a character just finished. Characters with a null
            // CharacterItem, and actions that are not a Skill, are ignored.
            Character character = unit as Character;
            Skill skill = action as Skill;
            if (character == null || skill == null || character.CharacterItem == null)
                return;

            // Skill slots 2 to 4 are matched by reference and checked before the Attack, Hold and
            // Skip types, so the first match decides which single counter is raised.
            if (ReferenceEquals(character.Skills[2], skill) == true)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.SKILL_3_PLAY_COUNT, 1);
            }
            else if (ReferenceEquals(character.Skills[3], skill) == true)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.SKILL_4_PLAY_COUNT, 1);
            }
            else if (ReferenceEquals(character.Skills[4], skill) == true)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.SKILL_5_PLAY_COUNT, 1);
            }
            else if (action is Attack)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.ATTACK_PLAY_COUNT , 1);
            }
            else if (action is Hold)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.HOLD_PLAY_COUNT, 1);
            }
            else if (action is Skip)
            {
                _liver.AddCharacterInfo(character.CharacterItem.Id, LiverType.SKIP_PLAY_COUNT, 1);
            }
		}

        /// <summary>
        /// Returns the codes of blessings still active at currentTimestamp. User blessings need a
        /// known spec that is not of TITLE type. Guild blessings count only inside a GuildRaid
        /// dungeon and are not looked up.
        /// </summary>
        private List<long> GetActiveBlessingList(JSONObject response, long currentTimestamp)
        {
            if (response == null)
                return null;

            var aBlessId = new List<long>();
            
            if ( CorgiJson.IsValid (response, "userBless") == true)
            {
                foreach (var userBlessInfo in CorgiJson.ParseArray(response, "userBless"))
                {
                    long timestamp = CorgiJson.ParseLong(userBlessInfo, "timestamp");
                    
                    // Entries whose timestamp is earlier than the reference are dropped, and an
                    // equal one is kept. With a reference of 1000, entries stamped 900 and 1500
                    // leave only 1500.
                    if ( timestamp < currentTimestamp)
                        continue;
                    
                    long blessCode = CorgiJson.ParseLong(userBlessInfo, "code");
                    
                    SpecBlessingInfo blessInfo = CorgiLogicHelper.GetBlessingInfo(blessCode);
                    if ( blessInfo == null)
                        continue;
                    
                    if ( blessInfo.blessingType == BlessingType.TITLE )
                        continue;
                    
                    aBlessId.Add(blessCode);
                }
            }

            // Guild blessing codes are added without a spec lookup, so an unknown code still
            // appears in the blessing log.
            if ( this._dungeon is GuildRaid && CorgiJson.IsValid( response, "guildBless") == true)
            {
                foreach ( var guildBlessInfo in CorgiJson.ParseArray(response, "guildBless"))
                {
                    long timestamp = CorgiJson.ParseLong(guildBlessInfo, "timestamp");
                    
                    if ( timestamp < currentTimestamp)
                        continue;
                    
                    long blessCode = CorgiJson.ParseLong(guildBlessInfo, "code");
                    aBlessId.Add(blessCode);
                }
            }

            return aBlessId;

        }

        /// <summary>
        /// Uses the same filters as GetActiveBlessingList but returns the skill codes the blessings
        /// contain. A guild blessing with no spec contributes nothing.
        /// </summary>
        private List<long> GetActiveBlessingSkillList(JSONObject response, long currentTimestamp)
        {
            if (response == null)
                return null;

            var aBlessSkillId = new List<long>();

            if (CorgiJson.IsValid(response, "userBless") == true)
            {
                foreach (var userBlessInfo in CorgiJson.ParseArray(response, "userBless"))
                {
                    long timestamp = CorgiJson.ParseLong(userBlessInfo, "timestamp");

                    if (timestamp < currentTimestamp)
                        continue;

                    long blessCode = CorgiJson.ParseLong(userBlessInfo, "code");

                    SpecBlessingInfo blessInfo = CorgiLogicHelper.GetBlessingInfo(blessCode);
                    if (blessInfo == null)
                        continue;

                    if (blessInfo.blessingType == BlessingType.TITLE)
                        continue;

                    List<long> skillList = blessInfo.containedSkill;
                    if (skillList != null)
                    {
                        foreach (var skillCode in skillList)
                        {
                            // Codes are appended without removing duplicates. If two blessings
                            // contain the same skill, the entry callers create a passive for each
                            // occurrence.
                            aBlessSkillId.Add(skillCode);
                        }

                    }
                }
            }

            if ( this._dungeon is GuildRaid && CorgiJson.IsValid( response, "guildBless") == true)
            {
                foreach ( var guildBlessInfo in CorgiJson.ParseArray(response, "guildBless"))
                {
                    long timestamp = CorgiJson.ParseLong(guildBlessInfo, "timestamp");
                    
                    if ( timestamp < currentTimestamp)
                        continue;
                    
                    long blessCode = CorgiJson.ParseLong(guildBlessInfo, "code");
                    SpecGuildBlessingInfo blessInfo = CorgiLogicHelper.GetGuildBlessingInfo (blessCode);

                    if (blessInfo != null && blessInfo.containedSkill != null)
                    {
                        foreach (var skillCode in blessInfo.containedSkill)
                        {
                            aBlessSkillId.Add(skillCode);
                        }
                    }
                }
            }

            return aBlessSkillId;
        }

		#region FOR SERIALIZATION METHOD

		/// <summary>
		/// Rebinds characters after deserialisation. In a subStoryDungeon, each preset character
		/// from the static data is matched by Code and bound to its preset item, and unmatched
		/// characters are left untouched. In every other dungeon, each character is rebound with
		/// null.
		/// </summary>
		public void OnDeserialized()
		{
            if (_dungeon.DungeonTypeString.Equals("subStoryDungeon") == true)
            {
                SpecSubStoryDungeonInfo subStoryInfo = CorgiStaticData.Instance.GetData("subStoryDungeonInfo", _dungeon.Code) as SpecSubStoryDungeonInfo;
                if (subStoryInfo != null)
                {
                    foreach (var presetCode in subStoryInfo.presetChar)
                    {
                        CharacterItem presetItem = CorgiLogicHelper.MakeCharacterItemByPresetCode(presetCode);
                        if (presetItem == null)
                            continue;

                        foreach (var c in _charList)
                        {
                            if (c == null)
                                continue;

                            // Only the first character with a matching code receives the preset
                            // item.
                            if (c.Code == presetItem.Code)
                            {
                                c.OnDeserialized(presetItem);
                                break;
                            }
                        }
                    }
                }
                return;
            }

            foreach (var c in _charList) 
            {
                if( c == null)
                    continue;
                
                c.OnDeserialized( null );
            }
		}
		
		/// <summary>
		/// Tears the fight down in order: the dungeon, then each character and monster, then all
		/// lists. The result and replay are dropped and the ObjectManager is destroyed.
		/// </summary>
		public void OnDestroy()
		{
			if (_dungeon != null)
				_dungeon.OnDestroy ();
			foreach (var c in _charList) 
			{
				if( c == null)
					continue;
				
				c.OnDestroy();
			}
			foreach (var m in _monsterList)
			{
				if( m == null)
					continue;
				
				m.OnDestroy();
			}

			_charList.Clear ();
			_subCharList.Clear ();
            _originCharList.Clear ();
			_monsterList.Clear ();
			_turnList.Clear ();
			_dungeon = null;
			if (_dungeonResult != null)
				_dungeonResult.OnDestroy ();


            _dungeonResult = null;
			_dungeonReplay = null;

			ObjectManager.Instance.OnDestroy ();
		}
		#endregion
	}

}
