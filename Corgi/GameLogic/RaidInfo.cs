/*
 * Tracks one raid or boss raid on the client: Load builds it from a server snapshot, then
 * OnRaidAction and OnRaidMessageGet apply later updates in place. Load accepts three payload
 * shapes: a "raid" object, a "bossRaid" object, or flat old-style fields. It resolves the dungeon
 * spec by dungeon code, fills the member list sorted by damage, and for the two newer shapes
 * builds a RaidStage holding the live monsters. Updates merge members by userId, reset monster HP
 * on that stage, and append only events and messages whose timestamps pass the last processed one.
 * RaidMember, RaidEvent and RaidMessage are small records built from single JSON entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /// <summary>
    /// _spec holds the raid dungeon spec resolved in Load; getters such as MaxMemberCount, Stamina
    /// and BossIcon read it directly, so they need a Load that found the dungeon code.
    /// </summary>
    [System.Serializable]
    public class RaidInfo : GameObject< Corgi.Spec.SpecRaidDungeonInfo >
    {
        private string _raidId;
        private string _raidShard;
        private string _status;
        private string _hostUserId;
        private long _dungeonCode;
		private long _endTimestamp;
		private string _doneTime;
		private long _lastTimestamp;
		private long _lastMessageTimestamp;
		private System.DateTime _ct;
		private List<RaidMember> _memberList = new List<RaidMember>();
		private List<RaidEvent> _eventList = new List<RaidEvent>();
        private List<RaidMessage> _raidMessageList = new List<RaidMessage>();
        private RaidStage _stage;
		private long _stageCode;
		private Corgi.Spec.SpecStageInfo _stageInfo;
		/// <summary>
		/// Highest event timestamp accepted so far. It starts at 0, and OnRaidAction drops queue
		/// entries at or below it, so a resent queue adds nothing.
		/// </summary>
		private long processedRaidEventTimestamp;
		/// <summary>
		/// Same role as processedRaidEventTimestamp, but for chat messages in OnRaidMessageGet.
		/// </summary>
		private long processedRaidMessageTimestamp;
		private bool m_isBossRaid;
        /// <summary>
        /// Starts at 1. Load replaces it with the 0-based index of the stage code in the spec's
        /// list. For codes [A, B, C] and a stage coded B it becomes 1, while bossRaidLevel would
        /// report 2. It keeps 1 when no code matches.
        /// </summary>
        private int m_currentStage = 1;
		
		public string RaidId{
			get{ return _raidId ;}
			}
		
		public string RaidShard{
			get{ return _raidShard ;}
			}
		
		public long DungeonCode{
			get{ return _dungeonCode ;}
			}
		
		public string Status{
			get{ return _status ;}
			}
		public long EndTimestamp{
			get{ return _endTimestamp ;}
			}
		
		public System.DateTime CreatedTime{
			get{ return _ct ;}
			}
		
        public int CurStage {
            get { return m_currentStage; }
        }	

		public bool isBossRaid{
			get{return m_isBossRaid;}
		}
		
		public string hostUserId{
			get{return _hostUserId;}
		}
		
		/// <summary>
		/// Linear search of the members for the host; returns "N/A" when the host is not in the
		/// list.
		/// </summary>
		public string OwnerName{
			get{foreach(var r in _memberList)
				{
					if(r.userId == _hostUserId)
						return r.nickname;
				}
				return "N/A";
				}
			}
		
		public int MemberCount{
			get{ return _memberList.Count ;}
			}
		
		public int MaxMemberCount{
			get{ return _spec.maxUserCount ;}
			}
		
		public List<RaidMember> MemberList{
			get{ return _memberList  ;}
			}
		
		public List<RaidEvent> EventList{
			get{ return _eventList  ;}
			}

        public List<RaidMessage> RaidMessageList {
            get { return _raidMessageList; }
        }
		
		public long LastEventTimestamp{
			get{ return _lastTimestamp;}
			}
		
		public long LastMessageTimestamp{
			get{ return _lastMessageTimestamp;}
			}

		public int RewardDamagePercent{
			get{ return _spec.rewardDamagePercent;}
			}
		
		public int reqPersonnel{
			get{ return _spec.reqPersonnel;}
			}
		
		/// <summary>
		/// Boss raids prefer the live stage's value, then the stage spec found from stageCode, then
		/// the dungeon spec. Normal raids use the dungeon spec directly, and the result is 0 when
		/// no spec resolved.
		/// </summary>
		public int reqCS{
			get{ 
				if(isBossRaid)
				{
					if(_stage != null)
						return _stage.reqCS;
					if(_stageInfo !=null)
						return _stageInfo.reqCS;
				}
				return _spec!=null? _spec.reqCS : 0;
				}
			}
		
		/// <summary>
		/// Same fallback order as reqCS, applied to the level requirement.
		/// </summary>
		public int RequireLevel{
			get{ 
				if(isBossRaid)
				{
					if(_stage != null)
						return _stage.reqLevel;
					if(_stageInfo !=null)
						return _stageInfo.reqLevel;
				}
                return _spec != null ? _spec.reqLevel : 0;
			}
		}
		
		public int rankingPoint{
			get{return _spec.rankingPoint;}
		}
		/// <summary>
		/// 1-based position of _stageCode in the spec's stage list. For stageCode [x, y, z] and
		/// _stageCode y the result is 2. It is 0 when the code is absent or the spec is null.
		/// </summary>
		public int bossRaidLevel{
			get{
                if (_spec != null)
                {
                    for (int i = 0; i < _spec.stageCode.Count; i++)
                    {
                        long tss = _spec.stageCode[i];
                        if (tss == _stageCode)
                        {
                            return i + 1;
                        }
                    }
                }
                return 0;
			}
		}
		
		public int Stamina{
			get{return _spec.stamina;}
		}
		
		public int RequireEquipLevel{
			get{ return _spec.reqItemLevel;}
			}
		
		public string BossIcon{
			get{ return _spec.bossIcon;}
			}
		
		public int StageSize{
			get{ return 1 ;}
			}
		
		public List<DungeonStage> StageList{
			get{return null;}
		}

        public override bool Load(JSONObject json)
        {
			_lastTimestamp = CorgiJson.ParseLong( json, "lastTimestamp" );
			// The stored value sits 1000 below the server's lastTimestamp until OnRaidAction
			// overwrites it with the raw value.
			_lastTimestamp -= 1000;
			
			// Decides both where the status block is read and whether a RaidStage is built.
			bool old_protocol = false;
			
			if(CorgiJson.IsValid(json,"raid"))
			{
				JSONObject raidInfo = json.GetField("raid");
				_raidId = CorgiJson.ParseString( raidInfo , "raidId");
				_raidShard = CorgiJson.ParseString( raidInfo , "raidShard");
				_status = CorgiJson.ParseString( raidInfo , "status");
				_hostUserId = CorgiJson.ParseString( raidInfo, "hostUserId" );
				_dungeonCode = CorgiJson.ParseLong( raidInfo , "dungeonCode");
				_endTimestamp = CorgiJson.ParseLong( raidInfo, "endTimestamp" );
				_doneTime = CorgiJson.ParseString( raidInfo, "doneTime" );
				m_isBossRaid = false;
			}
			else if(CorgiJson.IsValid(json,"bossRaid"))
			{
				JSONObject bossInfo = json.GetField("bossRaid");		
				_raidId = CorgiJson.ParseString( bossInfo , "bossRaidId");
				_raidShard = CorgiJson.ParseString( bossInfo , "bossRaidShard");
				_status = CorgiJson.ParseString( bossInfo , "status");
				_hostUserId = CorgiJson.ParseString( bossInfo, "hostUserId" );
				_dungeonCode = CorgiJson.ParseLong( bossInfo , "dungeonCode");
				_endTimestamp = CorgiJson.ParseLong( bossInfo, "endTimestamp" );
				_doneTime = CorgiJson.ParseString( bossInfo, "doneTime" );	
				m_isBossRaid = true;
			}
			else
			{ //Old Style Protocol Support
				// Raid kind is chosen by which id key is present. If neither is present,
				// m_isBossRaid keeps its current value, which is false on a new object.
				old_protocol = true;
				if(CorgiJson.IsValidString(json,"raidId"))
				{
					_raidId = CorgiJson.ParseString( json , "raidId");
					m_isBossRaid = false;
				}
				else if(CorgiJson.IsValidString(json,"bossRaidId"))
				{
					_raidId = CorgiJson.ParseString( json , "bossRaidId");
					m_isBossRaid = true;
				}
				if(CorgiJson.IsValidString(json,"raidShard"))
				{
					_raidShard = CorgiJson.ParseString( json , "raidShard");
				}
				else if(CorgiJson.IsValidString(json,"bossRaidShard"))
				{
					_raidShard = CorgiJson.ParseString( json , "bossRaidShard");
				}
				_status = CorgiJson.ParseString( json , "status");
				_hostUserId = CorgiJson.ParseString( json, "hostUserId" );
				_dungeonCode = CorgiJson.ParseLong( json , "dungeonCode");
				_endTimestamp = CorgiJson.ParseLong( json, "endTimestamp" );
				_doneTime = CorgiJson.ParseString( json, "doneTime" );	
			}
			
			// DateTime.Parse throws on malformed text. A missing "ct" leaves CreatedTime at
			// default(DateTime).
			if(CorgiJson.IsValid(json,"ct"))
			{
				string temp = CorgiJson.ParseString(json, "ct");
				_ct = System.DateTime.Parse( temp );
			}
			
			// info can be null for an unknown dungeon code; reqCS and RequireLevel then return 0,
			// and bossRaidLevel also returns 0.
			Corgi.Spec.SpecRaidDungeonInfo info = CorgiLogicHelper.GetRaidDungeonInfo(_dungeonCode);
			_spec = info ;
			
			// Newer payloads carry raidStatus or bossRaidStatus; old ones carry raidInfo or
			// bossRaidInfo.
			JSONObject raidStatus = null;
			if(!old_protocol)
			{
				raidStatus = json.GetField("raidStatus");
				if(raidStatus ==null)
					raidStatus = json.GetField( "bossRaidStatus" );
			}
			else
			{
				raidStatus = json.GetField( "raidInfo" );
				if(raidStatus==null)
					raidStatus = json.GetField( "bossRaidInfo" );
			}
			
			// Without memberStatus the load fails. Members are appended to _memberList without
			// clearing it first.
			if(!CorgiJson.IsValid(raidStatus,"memberStatus"))			
				return false;
			List<JSONObject> members = CorgiJson.ParseArray( raidStatus, "memberStatus" );
			foreach( JSONObject member in members )
			{
				RaidMember m = new RaidMember();
				m.OnUpdate( member );
				_memberList.Add( m );
			}
			// Sorted by damage, highest first; see CompareRaidMember.
			_memberList.Sort(CompareRaidMember);
            // The stage spec is looked up in the raid stage sheet first, then in the boss raid
            // sheet.
            if (CorgiJson.IsValidLong(raidStatus, "stageCode"))
            {
                _stageCode = CorgiJson.ParseLong(raidStatus, "stageCode");
                _stageInfo = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", _stageCode);
                if (_stageInfo == null)
                    _stageInfo = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", _stageCode);
            }	
			// monsters must be present even for old payloads. Those payloads never build a stage,
			// so GetCurStage returns null and OnRaidAction skips monster HP updates.
			if(!CorgiJson.IsValid(raidStatus, "monsters"))
				return false;
			
			if(!old_protocol)
			{
				// If the stage fails to initialize, Load returns false and _stage stays unset.
				RaidStage ds = new RaidStage(m_isBossRaid);
				if(!ds.InitObject(raidStatus))
					return false;
				_stage  = ds;
				
				if(_spec!=null)
				{
					for(int i=0; i < _spec.stageCode.Count; ++i)
					{
						if(_stage.Code == _spec.stageCode[i])
						{
							m_currentStage = i;
							break;
						}
					}
				}
			}
			
            return true;
        }
		
		public override bool InitState()
        {
			return true;
        }
		
		public IDungeonStage GetCurStage()
		{
			return _stage;
		}
		
		public RaidMember FindMemberByUserId(string userId)
		{
			foreach(RaidMember member in _memberList)
			{
				if(member.userId == userId)
					return member;
			}
			return null;
		}
		
		/// <summary>
		/// Sums the current hp of the monsters RaidManager holds for this raid id. It returns 0
		/// when RaidManager has no list for the id.
		/// </summary>
		public int GetCurRaidMonsterHp()
		{
			int boss_max_hp = 0;
			List<RaidMonster> monster_list = Singleton<RaidManager>.Instance.FindRaidMonsterList(_raidId);
			if( monster_list == null)
				return boss_max_hp;
			foreach(RaidMonster bm in monster_list)
			{
				boss_max_hp += bm.hp;
			}
			return boss_max_hp;
		}
		
		/// <summary>
		/// Sums the spec hp of the stage's boss units and skips null entries. Units with hp 5000
		/// and 3000 give 8000; a null or empty list gives 0.
		/// </summary>
		public int GetTotalRaidMonsterHP()
		{
			List<Corgi.Spec.SpecUnitInfo> monsterInfo = Singleton<RaidManager>.Instance.GetRaidBossUnitInfoByStageCode(_stageCode);
			if(monsterInfo==null || monsterInfo.Count==0)
				return 0;

			int totalHP = 0;
			foreach(Corgi.Spec.SpecUnitInfo spec in monsterInfo)
			{
				if(spec!=null)
					totalHP+=spec.hp;
			}
			return totalHP;
		}
		
		/// <summary>
		/// Descending by damage: for 300 vs 500 it returns 1, so 500 sorts first. Ties return 0,
		/// and List.Sort is unstable, so tied members may swap order between sorts.
		/// </summary>
		private int CompareRaidMember(RaidMember x1, RaidMember x2)
		{
			if(x1.damage < x2.damage)
				return 1;
			else if(x1.damage > x2.damage)
				return -1;
			return 0;
		}
		
		public void OnRaidAction(JSONObject json)
		{
			// Overwritten only when present, and with the raw value, without the 1000 offset
			// applied in Load.
			if(CorgiJson.IsValidLong(json,"lastTimestamp"))
			{
				_lastTimestamp = CorgiJson.ParseLong(json, "lastTimestamp");
			}

			JSONObject raidStatus = json.GetField("raidStatus");
			if(raidStatus==null)
				raidStatus = json.GetField("bossRaidStatus");
			
			if(!CorgiJson.IsValid(raidStatus,"memberStatus"))			
				return;
			
			List<JSONObject> members = CorgiJson.ParseArray( raidStatus, "memberStatus" );
			// Entries are matched to existing members by userId and updated in place; unknown ids
			// are appended. Members missing from this payload stay in the list.
			foreach( JSONObject member in members )
			{
				bool found_existing_member = false;
				for(int i=0;i < _memberList.Count ; ++i)
				{
					RaidMember member_data = _memberList[i];
					if( String.Compare(member_data.userId, CorgiJson.ParseString(member,"userId")) == 0)
					{
						member_data.OnUpdate( member );
						found_existing_member = true;
						break;
					}
				}
				
				if(found_existing_member ==false)
				{
					RaidMember m = new RaidMember();
					m.OnUpdate( member );
					_memberList.Add( m );
				}
			}
			_memberList.Sort(CompareRaidMember);
			
			// Returning here also skips the event queue, so _eventList keeps its previous
			// contents.
			if(!CorgiJson.IsValid(raidStatus, "monsters"))
				return;
			
			List<JSONObject> monsterJson = CorgiJson.ParseArray( raidStatus, "monsters" );
			// Each JSON monster updates the stage monster with the same id; unmatched entries are
			// ignored. With no stage the inner loop does not run.
			foreach( JSONObject jm in monsterJson )
			{
				for(int i=0; _stage != null && i < _stage.MonsterCount ; ++i)
				{
					Monster monster = _stage.GetMonster(i);
					if(String.Compare(monster.Id, CorgiJson.ParseString(jm,"monsterId")) ==0 )
					{
						int hp = CorgiJson.ParseInt(jm,"hp");
						monster.ResetHP(hp);
						break;
					}
				}
			}
			
			// The list is rebuilt on each action, so it holds only the events newly accepted by
			// this call. bossRaidQueue wins over raidQueue when both are present.
			_eventList.Clear();
			List<JSONObject> raidEvents = null;
			
			if(CorgiJson.IsValid(json,"bossRaidQueue"))
			{
				raidEvents = CorgiJson.ParseArray( json, "bossRaidQueue" );
			}
			else if( CorgiJson.IsValid(json,"raidQueue") )
			{
				raidEvents = CorgiJson.ParseArray( json, "raidQueue" );
			}
			
			if(raidEvents== null)
				return;
			
			for(int i=0;i < raidEvents.Count; ++i)
			{
				JSONObject oneEvent = raidEvents[i];
				if(!CorgiJson.IsValid( oneEvent, "data" ))
					continue;
				RaidEvent re = new RaidEvent();
				re.Load( oneEvent );
				
				bool isExisted = false;
				// Acceptance assumes ascending timestamps within a batch. With processed 100 and a
				// queue of 90, 110, 105, only 110 is added, because 105 falls below the new mark.
				if(processedRaidEventTimestamp >= re.eventTimestamp)
				{
					isExisted = true;
				}
				if(isExisted) continue;
				
				processedRaidEventTimestamp = re.eventTimestamp;
				_eventList.Add(re);
			}
		}
		
		/// <summary>
		/// Both keys must be present or nothing changes. lastMessageTimestamp is stored before any
		/// filtering, and accepted messages accumulate in _raidMessageList.
		/// </summary>
		public void OnRaidMessageGet( JSONObject json )
        {
			if( CorgiJson.IsValid (json, "lastMessageTimestamp") && CorgiJson.IsValid (json, "messageQueue"))
			{
				_lastMessageTimestamp = CorgiJson.ParseLong(json, "lastMessageTimestamp");
				List<JSONObject> jsonArray = CorgiJson.ParseArray(json, "messageQueue");
				for(int i = 0; i < jsonArray.Count; ++i)
				{
					JSONObject eachData = jsonArray[i];
					
					if(eachData == null) continue;
                    if (!CorgiJson.IsValid(eachData, "eventType")) continue;
                    if (!CorgiJson.IsValid(eachData, "eventTimestamp")) continue;
                    if (!CorgiJson.IsValid(eachData, "data")) continue;
					
					string eventType = CorgiJson.ParseString(eachData, "eventType");
					long eventTimestamp = CorgiJson.ParseLong(eachData, "eventTimestamp");
					// Only "message" events are kept. Skipped entries do not advance
					// processedRaidMessageTimestamp.
					if(eventType.CompareTo("message")!=0) continue;
                    if (processedRaidMessageTimestamp >= eventTimestamp) continue;
					
					JSONObject data = eachData.GetField("data");
					if(data == null || CorgiJson.IsValid (data, "userId")==false || CorgiJson.IsValid (data, "message")==false)
						continue;
					string userId = CorgiJson.ParseString(data, "userId");
					string message = CorgiJson.ParseString(data, "message");

					// Only current members' messages are kept, shown under the member's nickname.
					// An unknown sender, an empty nickname or an empty text drops the entry.
					RaidMember sender = _memberList.Find(x => x.userId == userId);
					if(sender == null) continue;
					string userNick = sender.nickname;
					if(string.IsNullOrEmpty(userNick) || string.IsNullOrEmpty(message)) continue;
					
					//	new data save
					RaidMessage raidMessage = new RaidMessage(userNick, message, eventTimestamp);
					processedRaidMessageTimestamp = eventTimestamp;
					_raidMessageList.Add(raidMessage);
				}
			}
		}
		
		/// <summary>
		/// Returns null when neither stage sheet has _stageCode, and an empty list when no unit
		/// code resolves. It reads static data directly, unlike GetTotalRaidMonsterHP, which asks
		/// RaidManager.
		/// </summary>
		public List<Corgi.Spec.SpecUnitInfo> GetRaidBossUnitInfo()
		{
			List<Corgi.Spec.SpecUnitInfo> monsterInfo = new List<Corgi.Spec.SpecUnitInfo>();
			
			Corgi.Spec.SpecStageInfo info = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", _stageCode);
			if (info == null)
			    info = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", _stageCode);
			if(info==null)
				return null;
			for(int i=0; i < info.monsters.Count; ++i)
			{
				Corgi.Spec.SpecUnitInfo unit = (Corgi.Spec.SpecUnitInfo)Singleton<CorgiStaticData>.Instance.GetData("unitInfo", info.monsters[i]);
				if(unit==null)
					continue;
				monsterInfo.Add(unit);
			}
			return monsterInfo;
		}
    }
	
	[Serializable]
    public class RaidMember
    {
		public string userId;
		public string nickname;
		public int flagShipCharacterCode;
		public string liveState;
		public int joinCount;
		public int damage;
		
		/// <summary>
		/// Overwrites all five parsed fields on every call. flagShipCharacterCode is not set here.
		/// </summary>
		public void OnUpdate(JSONObject json)
		{
			userId = CorgiJson.ParseString( json, "userId" );
			nickname = CorgiJson.ParseString( json, "nickname" );
			liveState = CorgiJson.ParseString( json, "live" );
			joinCount = CorgiJson.ParseInt( json, "joinCount" );
			damage = CorgiJson.ParseInt( json, "damage" );
		}
	}
	
	[Serializable]
	public class RaidEvent
	{
		public string eventType;
		public long eventTimestamp;
		public JSONObject data;
		public bool isProcessed;
		public string strEventTimestamp;

		/// <summary>
		/// For "action" events, data is the first element of the "data" array and stays null when
		/// the array is empty. Other event types store the "data" object as-is.
		/// </summary>
		public void Load(JSONObject json)
		{
			eventType = CorgiJson.ParseString( json, "eventType" );
			eventTimestamp = CorgiJson.ParseLong( json, "eventTimestamp" );
			// Decimal string form of the same timestamp.
			strEventTimestamp = eventTimestamp.ToString();
			
			if( eventType == "action" )
			{
				List<JSONObject> jarray = CorgiJson.ParseArray( json, "data" );
				if(jarray.Count >0)
				{
					data = jarray[0];
				}
			}
            else
            {
                data = json.GetField("data");
            }
		}
	}

    [Serializable]
    public class RaidMessage
    {
        private string _userNick;
        private string _message;
        private long _eventTimestamp;
        private bool _isProcessed;

        public RaidMessage(string userNick, string message, long eventTimestamp)
        {
            _userNick = userNick;
            _message = message;
            _eventTimestamp = eventTimestamp;
            // New messages start unprocessed; consumers flip the flag through IsProcessed.
            _isProcessed = false;
        }

        public string UserNick
        {
            get { return _userNick; }
        }

        public string Message
        {
            get { return _message; }
        }

        public long EventTimestamp
        {
            get
            {
                return _eventTimestamp;
            }
        }

        public bool IsProcessed
        {
            get
            {
                return _isProcessed;
            }
            set
            {
                _isProcessed = value;
            }
        }
    }
	
	[Serializable]
    public class RaidStage : GameObject < Corgi.Spec.SpecStageInfo > , IDungeonStage
    {
		/// <summary>
		/// -1 until a caller assigns Index.
		/// </summary>
		int _index = -1;
		long _patternCode ;
        long _formationCode ;
        Corgi.Spec.SpecMonsterFormationInfo _formationInfo ;
        List< Monster > _monsters = new List< Monster >(); 

		private bool m_isBossRaid;		

        public RaidStage( bool isBossRaid )
        {
			m_isBossRaid = isBossRaid;
        }
        
		public long PatternCode{
			get{ return _patternCode ;}
			}

        public long FormationCode{
			get{ return _formationCode ;}
			}

        public Corgi.Spec.SpecMonsterFormationInfo FormationInfo{
			get{ return _formationInfo;}
			}

        public string Background{
			get{
				// Resolves the background through the stage spec's background code; null when the
				// sheet has no entry.
				Corgi.Spec.SpecDungeonBGInfo bgInfo = (Corgi.Spec.SpecDungeonBGInfo)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, _spec.dungeonBGInfoCode);
                return (bgInfo == null)? null : bgInfo.background;
				}
			}

        public List< int > EnvironmentColor{
			get{ return _spec.environmentColor;}
			}
		
		public int Index{
			get{ return _index;}
			set{_index = value;}
			}
		
		public bool isBossRaid{
			get{return m_isBossRaid;}
		}
		
		public int reqCS{
			get{ 
				return _spec!=null? _spec.reqCS : 0;
				}
		}
		
		public int reqLevel{
			get {
				return _spec!=null? _spec.reqLevel : 0;
			}
		}
		
		/// <summary>
		/// Fails for a non-positive stageCode or when the sheet chosen by the boss flag lacks the
		/// stage. _formationInfo may stay null for an unknown formation code.
		/// </summary>
		public override bool Load(JSONObject json)
        {
            long stageCode = CorgiJson.ParseLong( json, "stageCode" );
            if (stageCode <= 0)
                return false;
			
			Corgi.Spec.SpecStageInfo info = null;
			if(m_isBossRaid)
			{
				info = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", stageCode);
				if(info == null)
					return false;
			}
			else
			{
				info = (Corgi.Spec.SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", stageCode);
				if(info == null)
					return false;
			}
			_spec = info;
            
			_formationCode = CorgiJson.ParseLong( json, "formationCode" );	
            _formationInfo = (Corgi.Spec.SpecMonsterFormationInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", _formationCode);

            _patternCode = CorgiJson.ParseLong( json, "patternCode" );	
            
			List< JSONObject > mdata = CorgiJson.ParseArray( json, "monsters" );
            foreach( JSONObject mj in mdata )
            {
				if(mj==null)
					continue;
				
                Monster m = new Monster();
                // One failing monster aborts the load, and monsters added before it remain in
                // _monsters.
                if(!m.InitObject(mj))
					return false;
                _monsters.Add(m);
            }
            // Orders monsters by ascending UnitIndex.
            _monsters.Sort(delegate(Monster m1, Monster m2)
            {
                if (m1.UnitIndex >= m2.UnitIndex)
                    return 1;
                else
                    return -1;
            });
			
			return true;
        }

        public override bool InitState()
        {
			return true;
        }

        public int MonsterCount
        {
            get
            {
                return _monsters.Count;
            }
        }
		
		public Monster GetMonster(int index)
		{
			// Returns null for an index past the end.
			if(index >= MonsterCount)
				return null;
			return _monsters[index];
		}
		
    }
}
