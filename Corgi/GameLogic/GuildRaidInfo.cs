/*
 * Holds the client-side state of one guild raid: its identity, timestamps, spec limits, members,
 * monster HP and pending raid events. Load fills it from a full JSON snapshot that has a raid
 * object and a status object. It looks up the dungeon spec by raidDungeonCode and then runs
 * UpdateState. LoadStage builds the battle stage, and OnRaidAction later updates that stage's
 * monsters. OnRaidAction applies incremental updates: flags, members merged by userId, monster HP
 * matched by monsterId, and new events past a timestamp watermark. The member list is re-sorted by
 * descending damage after each Load or OnRaidAction that carries member data.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	[Serializable]
	public class GuildRaidInfo : GameObject<Spec.SpecGuildRaidDungeon>
	{
		private string m_guildRaidId;
		private string m_guildId;
		private long m_raidGroupCode = 0;
		private long m_raidDungeonCode = 0;
		private string m_clearState;
		private long m_declareTimestamp = 0;
		private long m_endTimestamp = 0;
		private long m_resetTimestamp = 0;
		private long m_doneTimestamp = 0;
		private DateTime m_ct;
        private string m_shard;
		/// <summary>
		/// Taken from the joinCount of the member whose userId equals the local player's Id during
		/// Load; OnRaidAction leaves it unchanged.
		/// </summary>
		private int m_myBattleCount = 0;
		/// <summary>
		/// Null until LoadStage succeeds; OnRaidAction reads its monsters by index.
		/// </summary>
		private GuildRaidStage m_stage = null;
        /// <summary>
        /// Load sets it to the server's lastTimestamp minus 1000, while OnRaidAction stores the raw
        /// value.
        /// </summary>
        long m_lastTimestamp = 0;
        /// <summary>
        /// Highest eventTimestamp accepted so far; OnRaidAction drops queue events at or below it,
        /// so each event is handed out once.
        /// </summary>
        private long m_processedRaidEventTimestamp = 0;
        private bool m_isDone = false;
        private bool m_isGiveUp = false;
        private bool m_isFail = false;
        /// <summary>
        /// Load replaces this list wholesale, while OnRaidAction merges into it.
        /// </summary>
        private List<RaidMember> m_memberList = new List<RaidMember>();                

		private List<RaidEvent> _eventList = new List<RaidEvent>();

		public enum eState
		{
			eUnknown,
			eProgress,
			eKillMonster,
			eFail,
			eReset,
			eCompleteEnd
		};

		/// <summary>
		/// Starts as eProgress; Load maps the server state string onto it and UpdateState advances
		/// it by time.
		/// </summary>
		private eState m_eState = eState.eProgress;

		public string guildRaidId
		{
			get { return m_guildRaidId; }
		}
		public string guildId
		{
			get { return m_guildId; }
		}
		public long raidGroupCode
		{
			get { return m_raidGroupCode; }
		}
		public long raidDungeonCode
		{
			get { return m_raidDungeonCode; }
		}
		public long declareTimestamp
		{
			get { return m_declareTimestamp; }
		}
		public long endTimestamp
		{
			get { return m_endTimestamp; }
		}
		public long resetTimestamp
		{
			get { return m_resetTimestamp; }
		}
		public long doneTimestamp
		{
			get { return m_doneTimestamp; }
		}
		public DateTime CreatedTime
		{
			get { return m_ct; }
		}
        public string Shard
        {
            get { return m_shard; }
        }

		public List<RaidMember> memberList
		{
			get { return m_memberList; }
		}
		public int memberCount
		{
			get { return m_memberList.Count; }
		}
		/// <summary>
		/// The spec-backed getters need _spec, which only a Load with a raid object sets.
		/// </summary>
		public int maxMemberCount
		{
			get { return _spec.maxUserCount; }
		}
		public int maxPersonnel
		{
			get { return _spec.maxPersonnel; }
		}
		public int reqCS
		{
			get { return _spec.reqCS; }
		}
		public int reqMainPersonnel
		{
			// Fixed at 4, so reqSubPersonnel is the rest of the spec's maxPersonnel; for example,
			// maxPersonnel 6 gives 2.
			get { return 4; }
		}
		public int reqSubPersonnel
		{
			get { return _spec.maxPersonnel - reqMainPersonnel; }
		}
		public int myBattleCount
		{
			get { return m_myBattleCount; }
		}
		public int maxBattleCount
		{
			get { return _spec.battleCount; }
		}

		public int RewardDamagePercent
		{
			get { return _spec.rewardDamagePercent; }
		}
	
		public long LastEventTimestamp
		{
			get { return m_lastTimestamp; } 
		}

        public List<RaidEvent> EventList
		{
			get { return _eventList; }
		}

		public eState state
		{
			get { return m_eState; }
		}

        public bool isDone
        {
            get { return m_isDone; }
        }

        public bool isGiveUp
        {
            get { return m_isGiveUp; }
        }

        public bool isFail
        {
            get { return m_isFail; }
        }

        public void SetProgressState()
        {
            m_eState = eState.eProgress;
        }

        public void SetFailState()
        {
            m_eState = eState.eFail;
        }

        public void SetSucceedState()
        {
            m_eState = eState.eCompleteEnd;
        }

        public override bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Monsters from the last Load's status, cleared on every Load with a status object; they
        /// feed only the HP totals and are separate from m_stage's monsters.
        /// </summary>
        List<RaidMonster> m_listUIRaidMonster = new List<RaidMonster>();
		public override bool Load(JSONObject json)
		{
			// Each field is overwritten only when its key is present and valid, so a partial raid
			// object keeps earlier values.
			if (CorgiJson.IsValid(json, "raid"))
			{
				JSONObject raid = json.GetField("raid");
				if (CorgiJson.IsValidString(raid, "id"))
				{
					_id = CorgiJson.ParseString(raid, "id");
				}
				if (CorgiJson.IsValidString(raid, "guildRaidId"))
				{
					m_guildRaidId = CorgiJson.ParseString(raid, "guildRaidId");
				}
				if (CorgiJson.IsValidString(raid, "guildId"))
				{
					m_guildId = CorgiJson.ParseString(raid, "guildId");
				}
				if (CorgiJson.IsValidInt(raid, "raidGroupCode"))
				{
					m_raidGroupCode = CorgiJson.ParseLong(raid, "raidGroupCode");
				}
				if (CorgiJson.IsValidInt(raid, "raidDungeonCode"))
				{
					m_raidDungeonCode = CorgiJson.ParseLong(raid, "raidDungeonCode");
				}
				if (CorgiJson.IsValidString(raid, "clearState"))
				{
					m_clearState= CorgiJson.ParseString(raid, "clearState");
				}
				if (CorgiJson.IsValidString(raid, "state"))
				{
					string state = CorgiJson.ParseString(raid, "state");
					// Maps server strings to the enum: failed and giveUp become eFail, trying
					// becomes eProgress, success becomes eKillMonster and none becomes eReset.
					// Anything else becomes eUnknown, which UpdateState turns into eProgress.
					if (state.Equals("failed") || state.Equals("giveUp"))
					{
						m_eState = eState.eFail;
					}
					else if (state.Equals("trying"))
					{
						m_eState = eState.eProgress;
					}
					else if (state.Equals("success"))
					{
						m_eState = eState.eKillMonster;
					}
					else if (state.Equals("none"))
					{
						m_eState = eState.eReset;
					}
					else
					{
						m_eState = eState.eUnknown;
					}
				}
				if (CorgiJson.IsValidLong(raid, "declareTimestamp"))
				{
					m_declareTimestamp = CorgiJson.ParseLong(raid, "declareTimestamp");
				}
				if (CorgiJson.IsValidLong(raid, "endTimestamp"))
				{
					m_endTimestamp = CorgiJson.ParseLong(raid, "endTimestamp");
				}
				if (CorgiJson.IsValidLong(raid, "resetTimestamp"))
				{
					m_resetTimestamp = CorgiJson.ParseLong(raid, "resetTimestamp");
				}
				if (CorgiJson.IsValidLong(raid, "doneTimestamp"))
				{
					m_doneTimestamp= CorgiJson.ParseLong(raid, "doneTimestamp");
				}

				// ct and shard come from the top-level object but are only read when a raid object
				// exists; DateTime.Parse throws FormatException on an unparseable string.
				if (CorgiJson.IsValid(json, "ct"))
				{
					string ct = CorgiJson.ParseString(json, "ct");
					m_ct = DateTime.Parse(ct);
				}
                if (CorgiJson.IsValid(json, "shard"))
                {
                    m_shard = CorgiJson.ParseString(json, "shard");
                }

                if (CorgiJson.IsValidLong(raid, "lastTimestamp"))
                {
                    m_lastTimestamp = CorgiJson.ParseLong(raid, "lastTimestamp");
                }
                // Runs on every Load with a raid object, even when lastTimestamp is absent; for
                // example, a server value of 50000 is stored as 49000.
                m_lastTimestamp -= 1000L;

				// The spec is stored even when the lookup yields null.
				Spec.SpecGuildRaidDungeon info = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_RAID_DUNGEON, m_raidDungeonCode) as Spec.SpecGuildRaidDungeon;
				_spec = info;
			}
			if (CorgiJson.IsValid(json, "status"))
			{
				JSONObject status = json.GetField("status");
                if (CorgiJson.IsValid(status, "memberDamage"))
                {
                }
                if (CorgiJson.IsValid(status, "memberStatus"))
                {
					List<JSONObject> array = CorgiJson.ParseArray(status, "memberStatus");
					m_memberList.Clear();
					foreach (var obj in array)
					{
						RaidMember raidMember = new RaidMember();
						raidMember.OnUpdate(obj);

                        if (raidMember.userId == Singleton<Player>.Instance.Id)
                        {
                            m_myBattleCount = raidMember.joinCount;
                        }

                        m_memberList.Add(raidMember);
					}
					// Sorts by descending damage: for damages 300 and 500, CompareRaidMember
					// returns 1, so the 500 member comes first.
					m_memberList.Sort((x1, x2) => CompareRaidMember(x1, x2));
                }

                m_listUIRaidMonster.Clear();
                if (CorgiJson.IsValid(status, "monsters"))
                {
                    List<JSONObject> array = CorgiJson.ParseArray(status, "monsters");
                    foreach (var obj in array)
                    {
                        RaidMonster raidMonster = new RaidMonster();
                        raidMonster.Load(obj);
                        m_listUIRaidMonster.Add(raidMonster);
                    }
                }
                else
                {
                    // A status without monsters forces eReset, and UpdateState never leaves
                    // eReset.
                    m_eState = eState.eReset;
                }

                if (CorgiJson.IsValid(status, "monsterHp"))
                {
                }

                // Runs after the snapshot's state and timestamps are in place, so time checks use
                // fresh end and reset times.
                UpdateState();
			}

			return true;
		}

		/// <summary>
		/// Always returns true; m_stage is replaced only when InitObject on the status succeeds,
		/// and otherwise the previous stage stays.
		/// </summary>
		public bool LoadStage(JSONObject json)
		{
			if (CorgiJson.IsValid(json, "status"))
			{
				JSONObject status = json.GetField("status");
				if (CorgiJson.IsValid(status, "monsters"))
				{
					GuildRaidStage newData = new GuildRaidStage();
					if (newData.InitObject(status))
					{
						m_stage = newData;
					}
				}
			}
			return true;
		}

		public IDungeonStage GetCurStage()
		{
			return m_stage;
		}

		public RaidMember FindMemberByUserId(string userId)
		{			
			foreach (var member in m_memberList)
			{
				if (member.userId == userId)
				{
					return member;
				}
			}
			return null;
		}

		/// <summary>
		/// Sums current hp over the monsters from the last Load, skipping nulls; an empty list
		/// gives 0.
		/// </summary>
		public int GetCurRaidMonsterHp()
		{
			int hp = 0;
			foreach (var monster in m_listUIRaidMonster)
			{
				if (monster == null)
				{
					continue;
				}
				hp += monster.hp;
			}
			return hp;
		}
		public int GetMaxRaidMonsterHP()
		{
			int hp = 0;
			foreach (var monster in m_listUIRaidMonster)
			{
				if (monster == null)
				{
					continue;
				}
				hp += monster.maxHp;
			}
			return hp;
		}
		/// <summary>
		/// Puts higher damage first; equal damage returns 0, so tied members may land in any order
		/// under List.Sort.
		/// </summary>
		private int CompareRaidMember(RaidMember x1, RaidMember x2)
		{
			if (x1.damage < x2.damage)
			{
				return 1;
			}
			else if (x1.damage > x2.damage)
			{
				return -1;
			}
			return 0;
		}

        /// <summary>
        /// Reads the state once per call and compares the offset UTC milliseconds with the
        /// deadlines. In eProgress and eKillMonster the reset check runs last, so it wins when both
        /// deadlines have passed; for example, a time past both endTimestamp and resetTimestamp
        /// turns eProgress into eReset, not eFail. eUnknown only becomes eProgress, and its time
        /// checks wait for the next call.
        /// </summary>
        public void UpdateState()
        {
            switch (state)
            {
                case eState.eUnknown:
                    m_eState = eState.eProgress;
                    break;
                case eState.eProgress:
                    if (CorgiTime.GetUtcNowMillisOffset() > m_endTimestamp)
                    {
                        m_eState = eState.eFail;
                    }
                    
                    if (CorgiTime.GetUtcNowMillisOffset() > m_resetTimestamp)
                    {
                        m_eState = eState.eReset;
                    }

                    break;
                case eState.eKillMonster:
                    if (endTimestamp < CorgiTime.GetUtcNowMillisOffset())
                    {
                        m_eState = eState.eCompleteEnd;
                    }

                    if (CorgiTime.GetUtcNowMillisOffset() > m_resetTimestamp)
                    {
                        m_eState = eState.eReset;
                    }
                    break;
                case eState.eFail:
                    if (CorgiTime.GetUtcNowMillisOffset() > m_resetTimestamp)
                    {
                        m_eState = eState.eReset;
                    }
                    break;
                case eState.eReset:
                    break;
            }
        }

        /// <summary>
        /// Flags and lastTimestamp change only when present. Members, monsters and events follow in
        /// that order, and a missing memberStatus or monsters array returns before the later parts,
        /// leaving the previous event list in place.
        /// </summary>
        public void OnRaidAction(JSONObject json)
        {
            if (CorgiJson.IsValidBool(json, "isDone"))
            {
                m_isDone = CorgiJson.ParseBool(json, "isDone");
            }

            if (CorgiJson.IsValidBool(json, "isGiveUp"))
            {
                m_isGiveUp = CorgiJson.ParseBool(json, "isGiveUp");
            }

            if (CorgiJson.IsValidBool(json, "isFail"))
            {
                m_isFail = CorgiJson.ParseBool(json, "isFail");
            }
            
            if (CorgiJson.IsValidLong(json, "lastTimestamp"))
            {
                m_lastTimestamp = CorgiJson.ParseLong(json, "lastTimestamp");
            }

            JSONObject status = json.GetField("status");
            //member
            if (!CorgiJson.IsValid(status, "memberStatus"))
            {
                return;
            }
            List<JSONObject> array = CorgiJson.ParseArray(status, "memberStatus");
            foreach (JSONObject obj in array)
            {
                bool isFind = false;
                // Matches members by userId: a match is updated in place, an unknown userId is
                // appended, and the list is re-sorted afterwards.
                for (int i = 0; i < m_memberList.Count; i++)
                {
                    RaidMember raidMember = m_memberList[i];
                    if (string.Compare(raidMember.userId, CorgiJson.ParseString(obj, "userId")) == 0)
                    {
                        raidMember.OnUpdate(obj);
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    RaidMember newRaidMember = new RaidMember();
                    newRaidMember.OnUpdate(obj);
                    m_memberList.Add(newRaidMember);
                }
            }
            m_memberList.Sort((x1, x2) => CompareRaidMember(x1, x2));
            //monster
            if (!CorgiJson.IsValid(status, "monsters"))
            {
                return;
            }
            List<JSONObject> monsterArray = CorgiJson.ParseArray(status, "monsters");
            // Needs m_stage set by LoadStage. Each monsterId is matched against the stage's
            // monsters, the first match has its HP reset, and ids with no match are ignored.
            foreach (JSONObject obj in monsterArray)
            {
                for (int i = 0; i < m_stage.MonsterCount; i++)
                {
                    Monster monster = m_stage.GetMonster(i);
                    if (string.Compare(monster.Id, CorgiJson.ParseString(obj, "monsterId")) == 0)
                    {
                        int hp = CorgiJson.ParseInt(obj, "hp");
                        monster.ResetHP(hp);                        
                        break;
                    }
                }                
            }
            //event
            _eventList.Clear();
            // Keeps only raidQueue entries that have data and an eventTimestamp above the
            // watermark, and the watermark moves to each kept event. For example, watermark 100
            // with queue 90, 120, 110, 130 keeps 120 and 130; 110 falls below 120 once 120 is
            // accepted.
            List<JSONObject> eventList = CorgiJson.ParseArray(json, "raidQueue");
            for (int i = 0; i < eventList.Count; i++)
            {
                JSONObject obj = eventList[i]; 
                if (!CorgiJson.IsValid(obj, "data"))
                {
                    continue;
                }
                RaidEvent newEvent = new RaidEvent();
                newEvent.Load(obj);
                bool isOld = false;
                if (m_processedRaidEventTimestamp >= newEvent.eventTimestamp)
                {
                    isOld = true;
                }
                if (isOld)
                {
                    continue;
                }
                m_processedRaidEventTimestamp = newEvent.eventTimestamp;
                _eventList.Add(newEvent);
            }
        }
    }
}
