/*
 * Keeps the client's view of guild raids and the static spec tables that describe them. Request
 * methods store a single callback, send a protocol request through CorgiClient, and a matching
 * private handler updates m_listRaid from the response before passing the result code on. Guild
 * chat system messages and the per-frame Update also change raid states, and the Can… methods read
 * that same list to decide what the player may do. Load must run before the spec getters and
 * CanDeclareGuildRaid return data, since it fills the code-keyed dictionaries and sorted code
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	/// <summary>
	/// Lives as a singleton and is driven through ICorgiInit: Awake subscribes to chat, Update ages
	/// raid states, Load reads spec sheets, and Destroy unsubscribes.
	/// </summary>
	public class GuildRaidManager : Singleton<GuildRaidManager>, ICorgiInit
	{
		//
		// Callback Functions
		//

		public delegate void CB_OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm);
		/// <summary>
		/// Static, so every listener receives each non-history chat system message after this class
		/// has applied any raid state change it carries.
		/// </summary>
		public static event      CB_OnCallbackChatingSystemMessage H_OnCallbackChatingSystemMessage;

		public delegate void CB_OnCallbackGuildRaidAction(CodeType resultCode, JSONObject json);
		/// <summary>
		/// Each request method assigns this field with = rather than +=, so only the most recent
		/// caller of that request receives the result.
		/// </summary>
		public event CB_OnCallbackGuildRaidAction H_OnCallbackGuildRaidAction;

		public delegate void CB_OnCallbackGuildRaidDeclare(CodeType resultCode, GuildRaidInfo info);
		public event CB_OnCallbackGuildRaidDeclare H_OnCallbackGuildRaidDeclare;

		public delegate void CB_OnCallbackGuildRaidGiveup(CodeType resultCode, string removeGuildId);
		public event CB_OnCallbackGuildRaidGiveup H_OnCallbackGuildRaidGiveup;

		public delegate void CB_OnCallbackGuildRaidJoin(CodeType resultCode, long guildRaidDungeonCode, JSONObject json, string[] aMainCharId, string[] aSubCharId);
		public event CB_OnCallbackGuildRaidJoin H_OnCallbackGuildRaidJoin;

		public delegate void CB_OnCallbackGuildRaidList(CodeType resultCode, List<GuildRaidInfo> listRaid);
		public event CB_OnCallbackGuildRaidList H_OnCallbackGuildRaidList;

		//
		// Members
		//

		CorgiClient      m_Client;
		/// <summary>
		/// Dungeon code of the last declare request, used to find the raid when the server answers
		/// GuildRaidAlreadyDeclare.
		/// </summary>
		long             m_currentRaidDungeonCode;
		/// <summary>
		/// Character ids of the last join request, handed back to the join callback together with
		/// the server result.
		/// </summary>
		String[]          m_aMainCharId;
		String[]          m_aSubCharId;
		/// <summary>
		/// Raid id of the last giveup or join request, used to find the raid when the server
		/// answers with a state code instead of raid data.
		/// </summary>
		String            m_currentGuildRaidId;
		List<GuildRaidInfo> m_listRaid; // 진행중인 GuildRaid

		/// <summary>
		/// Group codes ordered by ascending priority; stays null until a load finds the sheet.
		/// </summary>
		long[] m_aSpecGuildRaidGroupCode;
		Dictionary<long, SpecGuildRaidGroup> m_dicSpecGuildRaidGroup;

		/// <summary>
		/// Holds every dungeon row, including any with a repeated code that the dictionary below
		/// skips.
		/// </summary>
		SpecGuildRaidDungeon[] m_aSpecGuildRaidDungeon;
		Dictionary<long, SpecGuildRaidDungeon> m_dicSpecGuildRaidDungeon;

		SpecGuildRaidStageInfo[] m_aSpecGuildRaidStageInfo;
		Dictionary<long, SpecGuildRaidStageInfo> m_dicSpecGuildRaidStageInfo;

		Dictionary<long, SpecGuildRaidRewardInfo> m_dicSpecGuildRaidRewardInfo;
		/// <summary>
		/// Reward codes in sheet order, repeats included, while the dictionary keeps only the first
		/// row per code.
		/// </summary>
		long[] m_aSpecGuildRaidRewardInfoCode;
		
		Dictionary<long, SpecGuildRankingRewardInfo> m_dicSpecGuildRankingRewardInfo;
		long[] m_aSpecGuildRankingRewardInfoCode;


		//
		// Constructor
		//

		public GuildRaidManager()
		{
			m_currentGuildRaidId = string.Empty;
			m_listRaid       = new List<GuildRaidInfo>();
			m_dicSpecGuildRaidGroup = new Dictionary<long, SpecGuildRaidGroup>();
			m_dicSpecGuildRaidDungeon = new Dictionary<long, SpecGuildRaidDungeon>();
			m_dicSpecGuildRaidStageInfo = new Dictionary<long, SpecGuildRaidStageInfo>();
			m_dicSpecGuildRaidRewardInfo = new Dictionary<long, SpecGuildRaidRewardInfo>();
			m_dicSpecGuildRankingRewardInfo = new Dictionary<long, SpecGuildRankingRewardInfo>();
			m_Client = Singleton<CorgiClient>.Instance;
		}


		//
		// Properties
		//

		private CorgiClient Client
		{
			get { return m_Client; }
		}

		
		
		//
		// ICorgiInit
		//
		
		public void Awake()
		{
			// ChatingManager's event is static and holds a reference to this instance, so Destroy
			// has to remove the handler again.
			ChatingManager.H_OnCallbackChatingSystemMessage += OnCallbackChatingSystemMessage;
		}

		public void Start()
		{

		}

		public void Update()
		{
			// Runs every frame so timed state changes in GuildRaidInfo.UpdateState are applied
			// without a server call.
			OnUpdateRaidInfo();
		}

		public void Destroy()
		{
			ChatingManager.H_OnCallbackChatingSystemMessage -= OnCallbackChatingSystemMessage;
		}

		public void Load(JSONObject i_json)
		{
			// The json argument is not read; all spec data comes from CorgiStaticData.
			OnLoadGuildRaidStaticData();
		}

		public void AddListener(object i_cObject)
		{

		}

		public void RemoveListener(object i_cObject)
		{

		}


		//
		// Chating Functions
		//

		void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
		{
			// Replayed history messages are skipped so old start, end or giveup notices do not
			// overwrite current raid states.
			if (i_csm.IsHistory == true)
				return;

			string userID = Singleton<Player>.Instance.Id;
			
			// 길드레이드
			switch (i_csm.chatingSystemMessageType)
			{
				case eChatingSystemMessageType.GuildChatStartRaid:
				{
					// Start and giveup notices look up the raid by toID, while end notices use
					// fromID; a raid not in the list is left alone.
					GuildRaidInfo info = GetGuildRaidInfo(i_csm.toID);
					if (info != null)
					{
						info.SetProgressState();
					}
				}
				break;

				case eChatingSystemMessageType.GuildChatEndRaid:
				{
					GuildRaidInfo info = GetGuildRaidInfo(i_csm.fromID);
					if (info != null)
					{
						info.SetFailState();
					}
				}
				break;

				case eChatingSystemMessageType.GuildChatGiveupRaid:
				{
					GuildRaidInfo info = GetGuildRaidInfo(i_csm.toID);
					if (info != null)
					{
						info.SetFailState();
					}
				}
				break;
			}

			// Raised for every live message, including types not handled by the switch above.
			if (H_OnCallbackChatingSystemMessage != null)
			{
				H_OnCallbackChatingSystemMessage(i_csm);
			}
		}
		

		//
		// GuildRaidAction
		//
		public bool RequestGuildRaidAction(string guildRaidId, long lastTimestamp, JSONObject raidLog, CB_OnCallbackGuildRaidAction cb)
		{
			H_OnCallbackGuildRaidAction = cb;
			// The handler below passes the result on only when req.IsOk is true, so the callback
			// is not invoked otherwise.
			return Client.Request ( new GuildRaidAction(guildRaidId, lastTimestamp, raidLog, OnCallbackGuildRaidAction) );
		}

		void OnCallbackGuildRaidAction(CorgiRequest req)
		{
            if (req.IsOk == false)
				return;

			// Only the "result" object is forwarded; the caller reads its contents.
			JSONObject json = req.Response["result"];

			OnCallbackGuildRaidAction(req.ResultCode, json);
		}

		void OnCallbackGuildRaidAction(CodeType resultCode, JSONObject json)
		{
			if (H_OnCallbackGuildRaidAction != null)
			{
				H_OnCallbackGuildRaidAction(resultCode, json);
			}
		}



		//
		// Declare
		//

		public void RequestGuildRaidDeclare(long raidGroupCode, long raidDungeonCode, CB_OnCallbackGuildRaidDeclare cb)
		{
			H_OnCallbackGuildRaidDeclare = cb;

			// Stored before sending because the handler needs it to mark the raid as in progress
			// on GuildRaidAlreadyDeclare.
			m_currentRaidDungeonCode = raidDungeonCode;

			Client.Request ( new GuildRaidDeclare(raidGroupCode, raidDungeonCode, OnCallbackGuildRaidDeclare) );
		}

		void OnCallbackGuildRaidDeclare(CorgiRequest req)
		{
			JSONObject json = req.Response["result"];
			// Created before the result check, so on failure the callback still receives an info
			// object, one never filled by InitObject.
			GuildRaidInfo info = new GuildRaidInfo();
			if (req.ResultCode == CodeType.Ok && json != null)
			{
				if (info.InitObject(json))
				{
					// An entry with the same guildRaidId is replaced rather than duplicated,
					// keeping one entry per raid id.
					GuildRaidInfo currentInfo = GetGuildRaidInfo(info.guildRaidId);
					if (currentInfo != null)
					{
						m_listRaid.Remove(currentInfo);
					}

					m_listRaid.Add(info);
				}
			}
			else if (req.ResultCode == CodeType.GuildRaidAlreadyDeclare)
			{
				// This looks the raid up by dungeon code, not raid id, because the declare request
				// only knows the dungeon.
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentRaidDungeonCode);
				if (currentInfo != null)
				{
					currentInfo.SetProgressState();
				}
			}

			OnCallbackGuildRaidDeclare(req.ResultCode, info);
		}

		void OnCallbackGuildRaidDeclare(CodeType resultCode, GuildRaidInfo info)
		{
			if (H_OnCallbackGuildRaidDeclare != null)
				H_OnCallbackGuildRaidDeclare(resultCode, info);
		}

		// 길드 레이드 선포 조건
		public bool CanDeclareGuildRaid(long nDungeonCode)
		{
			if (Singleton<GuildManager>.Instance.HasGuild == false)
				return false;

			SpecGuildRaidDungeon specRaidDungeon = GetSpecGuildRaidDungeon(nDungeonCode);
			if (specRaidDungeon == null)
				return false;

			// A nonzero sequence names the dungeon code that must be cleared first; sequence 0
			// means no prerequisite.
			if (specRaidDungeon.sequence == 0 || IsClearGuildRaid(specRaidDungeon.sequence) == true)
			{
				if (Singleton<GuildManager>.Instance.IsMyGuildAuth(GuildManager.eAuthType.eRaid) == true)
				{
					bool bProgress = false;
					// The scan covers all raids, so any raid still in progress or at the
					// kill-monster stage blocks a new declaration.
					foreach (GuildRaidInfo info in m_listRaid)
					{
						if (info.state == GuildRaidInfo.eState.eProgress
							|| info.state == GuildRaidInfo.eState.eKillMonster)
						{
							bProgress = true;
						}
					}

					if (bProgress == false)
					{
						if (IsClearGuildRaid(nDungeonCode) == false)
						{
							GuildRaidInfo info = GetGuildRaidInfo(nDungeonCode);
							// A dungeon can be declared again only if it has no entry or its last
							// attempt failed.
							if (info == null || info.state == GuildRaidInfo.eState.eFail)
							{
								// The latest raid must also have ended, either completed or
								// failed; an empty list gives null and passes.
								GuildRaidInfo currentInfo = GetCurrrentGuildRaidInfo();
								if (currentInfo == null || currentInfo.state == GuildRaidInfo.eState.eCompleteEnd || currentInfo.state == GuildRaidInfo.eState.eFail)
								{
									return true;
								}
							}
						}
					}					
				}
			}			
			
			return false;
		}


		//
		// Giveup
		//

		public void RequestGuildRaidGiveup(String guildRaidId, CB_OnCallbackGuildRaidGiveup cb)
		{
			H_OnCallbackGuildRaidGiveup = cb;
			Client.Request ( new GuildRaidGiveup(guildRaidId, OnCallbackGuildRaidGiveup) );
			// The handler reads this id for the failed, succeeded and not-started result codes,
			// which carry no raid data.
			m_currentGuildRaidId = guildRaidId;
		}

		void OnCallbackGuildRaidGiveup(CorgiRequest req)
		{
			JSONObject json = req.Response["result"];
			string removeGuildId = string.Empty;

			if (req.ResultCode == CodeType.Ok && json != null)
			{
				GuildRaidInfo info = new GuildRaidInfo();
				if (info.InitObject(json))
				{
					GuildRaidInfo currentInfo = GetGuildRaidInfo(info.guildRaidId);
                    // List.Remove returns false on a null or absent item, so a raid not in the
                    // list is simply not removed.
                    m_listRaid.Remove(currentInfo);
					// Stays empty for every non-Ok result, which tells the listener nothing was
					// removed.
					removeGuildId = info.guildRaidId;
				}
			}
			else if(req.ResultCode == CodeType.GuildRaidIsFailed)
			{
				// On these result codes the raid has already ended on the server, so the local
				// entry is moved to the matching state.
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetFailState();
				}
			}
			else if(req.ResultCode == CodeType.GuildRaidIsSuccess)
			{
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetSucceedState();
				}
			}
			else if(req.ResultCode == CodeType.ERROR_GUILD_RAID_NOT_START)
			{
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetFailState();
				}
			}

			OnCallbackGuildRaidGiveup(req.ResultCode, removeGuildId);
		}

		void OnCallbackGuildRaidGiveup(CodeType resultCode, String removeGuildId)
		{
			if (H_OnCallbackGuildRaidGiveup != null)
			{
				H_OnCallbackGuildRaidGiveup(resultCode, removeGuildId);
			}
		}

		//! 길드레이드 중단 조건
		public bool CanGiveupGuildRaid(long nDungeonCode)
		{
			if(Singleton<GuildManager>.Instance.HasGuild == false)
				return false;

			GuildRaidInfo info = GetGuildRaidInfo(nDungeonCode);
			if (info != null)
			{
				if (info.state == GuildRaidInfo.eState.eProgress)
				{
					//권한체크, 몬스터 HP체크
					if (Singleton<GuildManager>.Instance.IsMyGuildAuth(GuildManager.eAuthType.eRaid) == true && info.GetCurRaidMonsterHp() > 0)
					{
						return true;
					}
				}
			}
			return false;
		}


		//
		// Join
		//
		public void RequestGuildRaidJoin(String guildRaidId, List<String> mainCharList, List<String> subCharList, CB_OnCallbackGuildRaidJoin cb)
		{
			H_OnCallbackGuildRaidJoin = cb;
			Client.Request ( new GuildRaidJoin(guildRaidId, mainCharList, subCharList, OnCallbackGuildRaidJoin) );
			// Copied to arrays so they can be returned with the join result.
			m_aMainCharId = mainCharList.ToArray();
			m_aSubCharId = subCharList.ToArray();
			m_currentGuildRaidId = guildRaidId;
		}

		void OnCallbackGuildRaidJoin(CorgiRequest req)
		{
            if (req.IsOk == false)
				return;

			JSONObject json = req.Response["result"];
			// Stays 0 unless the response has raid.raidDungeonCode, so listeners see 0 on every
			// non-Ok result.
			long nGuildRaidDungeonCode = 0;

			if (req.ResultCode == CodeType.Ok && json != null)
			{
				if (CorgiJson.IsValid(json, "raid") == true)
				{
					JSONObject raidJson = json.GetField("raid");
					if (CorgiJson.IsValidInt(raidJson, "raidDungeonCode") == true)
					{
						nGuildRaidDungeonCode = CorgiJson.ParseLong(raidJson, "raidDungeonCode");
					}
				}
            }
            else if(req.ResultCode == CodeType.GuildRaidIsFailed)
            {
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetFailState();
				}
            }
            else if(req.ResultCode == CodeType.GuildRaidIsSuccess)
            {
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetSucceedState();
				}
            }
            else if(req.ResultCode == CodeType.ERROR_GUILD_RAID_NOT_START)
            {
				GuildRaidInfo currentInfo = GetGuildRaidInfo(m_currentGuildRaidId);
				if (currentInfo != null)
				{
					currentInfo.SetFailState();
				}
            }
            
			OnCallbackGuildRaidJoin(req.ResultCode, nGuildRaidDungeonCode, json, m_aMainCharId, m_aSubCharId);
		}

		void OnCallbackGuildRaidJoin(CodeType resultCode, long guildRaidDungeonCode, JSONObject json, string[] aMainCharId, string[] aSubCharId)
		{
			if (H_OnCallbackGuildRaidJoin != null)
			{
				H_OnCallbackGuildRaidJoin(resultCode, guildRaidDungeonCode, json, aMainCharId, aSubCharId);
			}
		}

		//! 길드레이드 출정 조건(새로고침ㅂ버튼이 없다)
		public bool CanJoinGuildRaid(long nDungeonCode)
		{
			//길드 가입여부
			if(Singleton<GuildManager>.Instance.HasGuild == false)
				return false;

			GuildRaidInfo info = GetGuildRaidInfo(nDungeonCode);
			if (info != null)
			{
				if (info.state == GuildRaidInfo.eState.eProgress)
				{
					//참여가능 길드원 있으면 or 내가 참여한 상태면
					if (info.memberCount < info.maxMemberCount || info.myBattleCount > 0)
					{
						//나의 출정 횟수 남아 있는지, 잔여 HP있는지 체크
						if (info.myBattleCount < info.maxBattleCount && info.GetCurRaidMonsterHp() > 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the live list, not a copy; callers that change it change this manager's state.
		/// </summary>
		public List<GuildRaidInfo> listRaid
		{
			get
			{
				return m_listRaid;
			}
		}

		public void RequestGuildRaidList(CB_OnCallbackGuildRaidList cb)
		{
			H_OnCallbackGuildRaidList = cb;
			Client.Request ( new GuildRaidList(OnCallbackGuildRaidList) );
		}
		
		void OnCallbackGuildRaidList(CorgiRequest req)
		{
			JSONObject json = req.Response["result"];
			if (req.ResultCode == CodeType.Ok && json != null)
			{
				// The list is cleared only when raidList parses, so a response without it keeps
				// the previous raids.
				List<JSONObject> raids = CorgiJson.ParseArray(json, "raidList");
                if (raids != null)
				{
					m_listRaid.Clear();
					foreach (JSONObject obj in raids)
					{
						var info = new GuildRaidInfo();
						if (info.InitObject(obj) == true)
						{
							// Raids already in reset state are dropped on arrival, as Update would
							// drop them anyway.
							if(info.state != GuildRaidInfo.eState.eReset)
								m_listRaid.Add(info);
						}
					}
				}
			}

			// Passes m_listRaid itself, so the listener sees later changes made by chat messages
			// or Update.
			OnCallbackGuildRaidList(req.ResultCode, m_listRaid);
		}

		void OnCallbackGuildRaidList(CodeType resultCode, List<GuildRaidInfo> listRaid)
		{
			if (H_OnCallbackGuildRaidList != null)
			{
				H_OnCallbackGuildRaidList(resultCode, listRaid);
			}
		}

        public bool IsClearGuildRaid(long nDungeonCode)
        {
            GuildRaidInfo info = GetGuildRaidInfo(nDungeonCode);
            // Only eCompleteEnd counts as cleared; a dungeon with no entry is not cleared.
            return info != null && GuildRaidInfo.eState.eCompleteEnd == info.state;
        }

		/// <summary>
		/// Returns the first match by dungeon code, or null; the string overload below matches by
		/// raid id instead.
		/// </summary>
		public GuildRaidInfo GetGuildRaidInfo(long nDungeonCode)
		{
            foreach (var info in m_listRaid)
            {
				if (nDungeonCode == info.raidDungeonCode)
				{
					return info;
				}
            }

			return null;
		}

		public GuildRaidInfo GetGuildRaidInfo(String guildRaidId)
		{
            foreach (var info in m_listRaid)
            {
				if(guildRaidId == info.guildRaidId)
				{
					return info;
				}
            }

			return null;
		}

		// 현재 진행중인 길드레이드 중에 최근 선포된 길드레이드 혹은 KillMonster 중인것
		public GuildRaidInfo GetCurrrentGuildRaidInfo()
		{
			// The first entry is taken whatever its state, and a progress or kill-monster raid
			// replaces it only if declared later.
			GuildRaidInfo currentInfo = null;

			foreach (var info in m_listRaid)
			{
				if(currentInfo == null)
				{
					currentInfo = info;
				}

				switch(info.state)
				{
					case GuildRaidInfo.eState.eProgress:
						// E.g. first entry failed at timestamp 100 and a progress raid at 200
						// gives the progress raid; with the failed one at 300, the failed one
						// stays; an empty list gives null.
						if(currentInfo.declareTimestamp < info.declareTimestamp)
							currentInfo = info;
						break;
					case GuildRaidInfo.eState.eKillMonster:
						if(currentInfo.declareTimestamp < info.declareTimestamp)
							currentInfo = info;
						break;

				}
			}

			return currentInfo;
		}

		void OnUpdateRaidInfo()
		{
			foreach(var info in m_listRaid)
			{
				info.UpdateState();

				// Removing changes the list being enumerated, so the loop must stop at once or the
				// next step throws; at most one reset raid leaves per frame.
				if(info.state == GuildRaidInfo.eState.eReset)
				{
					m_listRaid.Remove(info);
					break;
				}

				
			}
		}

		public long GetGuildRaidDeclarationPushId()
		{
			GuildRaidInfo currentInfo = GetCurrrentGuildRaidInfo();
			
			
			if (currentInfo != null && currentInfo.state == GuildRaidInfo.eState.eKillMonster)
			{
				// Sums the end timestamp and dungeon code, e.g. 1000 and 5 give 1005; -1 is
				// returned when the current raid is not in the kill-monster stage.
				long pushId = currentInfo.endTimestamp + currentInfo.raidDungeonCode;

				return pushId;
			}
			
			return -1;
		}

		//
		// Spec Functions
		//
		public SpecGuildRaidGroup GetSpecGuildRaidGroup(long code)
		{
			// Missing codes give null instead of the KeyNotFoundException the indexer would throw;
			// the other spec getters do the same.
			if (m_dicSpecGuildRaidGroup.ContainsKey(code) == false)
				return null;

			return m_dicSpecGuildRaidGroup[code];
		}

		public long[] GetSpecGuildRaidGroupCodes()
		{
			// Returns the stored array, so callers see the priority order from
			// OnLoadGuildRaidGroup.
			return m_aSpecGuildRaidGroupCode;
		}

		public SpecGuildRaidDungeon GetSpecGuildRaidDungeon(long code)
		{
			if (m_dicSpecGuildRaidDungeon.ContainsKey(code) == false)
				return null;

			return m_dicSpecGuildRaidDungeon[code];
		}

		public long[] GetSpecGuildRaidDungeons(int raidGroupCode)
		{
			SpecGuildRaidGroup group = GetSpecGuildRaidGroup(raidGroupCode);
			if (group == null)
				return null;

			// Builds a new array from the group's dungeon codes, or returns null when the group
			// code is not loaded.
			return group.dungeon.ToArray();
		}

		public SpecGuildRaidStageInfo GetSpecGuildRaidStageInfo(long code)
		{
			if (m_dicSpecGuildRaidStageInfo.ContainsKey(code) == false)
				return null;

			return m_dicSpecGuildRaidStageInfo[code];
		}

		public long[] GetSpecGuildRaidStageInfoByDungeonCode(long raidDungeonCode)
		{
			SpecGuildRaidDungeon specDungeon = GetSpecGuildRaidDungeon(raidDungeonCode);
			if (specDungeon == null)
				return null;

			// A dungeon has one stage, so the result is always a one-element array or null.
			return new long[]{ specDungeon.stage };
		}

		public SpecGuildRaidRewardInfo GetSpecGuildRaidRewardInfo(long code)
		{
			if (m_dicSpecGuildRaidRewardInfo.ContainsKey(code) == false)
				return null;

			return m_dicSpecGuildRaidRewardInfo[code];
		}

		public long[] GetSpecGuildRaidRewardInfoCodes()
		{
			return m_aSpecGuildRaidRewardInfoCode;
		}

		public SpecGuildRankingRewardInfo GetSpecGuildRankingRewardInfo(long code)
		{
			if (m_dicSpecGuildRankingRewardInfo.ContainsKey(code) == false)
				return null;

			return m_dicSpecGuildRankingRewardInfo[code];
		}

		public long[] GetSpecGuildRankingRewardInfoCodes()
		{
			return m_aSpecGuildRankingRewardInfoCode;
		}

		public String GetGuildRaidGroupString(long code)
		{
			// E.g. code 3 gives the key "guildRaidGroup_name_3" in the guildRaidGroup string
			// table.
			String strKey = CorgiString.Format("guildRaidGroup_name_{0}", code);
			return CorgiStaticStringData.Instance.GetString(LangStringType.guildRaidGroup, strKey);
		}

		public String GetGuildRaidDungeonString(long code)
		{
			String strKey = CorgiString.Format("guildRaidDungeon_name_{0}", code);
			return CorgiStaticStringData.Instance.GetString(LangStringType.guildRaidDungeon, strKey);
		}
		
		//
		// Load Functions
		//

		void OnLoadGuildRaidGroup()
		{
			// When the sheet is missing, the dictionary ends empty but the code array keeps its
			// previous value.
			m_dicSpecGuildRaidGroup.Clear();

			List<StaticSpecData> list = CorgiStaticData.Instance.GetData(CorgiSheet.GUILD_RAID_GROUP);
			if (list == null)
				return;

			List<long> codeList = new List<long>();
			foreach (StaticSpecData spec in list)
			{
				// Rows of another spec type are skipped rather than causing a failure.
				SpecGuildRaidGroup data = spec as SpecGuildRaidGroup;
				if (data == null)
					continue;

				// Dictionary.Add throws on a repeated code here, whereas the other loaders keep
				// the first row and skip the rest.
				m_dicSpecGuildRaidGroup.Add(data.code, data);
				codeList.Add(data.code);
			}

			// Sorting runs after the dictionary is filled because the comparison looks each code
			// up in it.
			codeList.Sort(OnComparisonGuildRaidGroupCode);
			m_aSpecGuildRaidGroupCode = codeList.ToArray();
		}

		private int OnComparisonGuildRaidGroupCode(long a, long b)
		{
			SpecGuildRaidGroup sA = GetSpecGuildRaidGroup(a);
			SpecGuildRaidGroup sB = GetSpecGuildRaidGroup(b);

			// Unknown codes compare as equal, and List.Sort is not stable, so codes with equal
			// priority may come out in any order.
			if (sA == null || sB == null)
				return 0;

			if (sA.priority < sB.priority)
				return -1;
			else if (sA.priority > sB.priority)
				return 1;
			
			return 0;
		}
		void OnLoadGuildRaidDungeon()
		{
			m_dicSpecGuildRaidDungeon.Clear();

			List<StaticSpecData> list = CorgiStaticData.Instance.GetData(CorgiSheet.GUILD_RAID_DUNGEON);
			if (list == null)
				return;

			List<SpecGuildRaidDungeon> dungeonList = new List<SpecGuildRaidDungeon>();
			foreach (StaticSpecData spec in list)
			{
				SpecGuildRaidDungeon data = spec as SpecGuildRaidDungeon;
				if (data == null)
					continue;

				dungeonList.Add(data);
				// Only the first row with each code goes into the dictionary, while the array
				// keeps every row.
				if (m_dicSpecGuildRaidDungeon.ContainsKey(data.code) == false)
				{
					m_dicSpecGuildRaidDungeon.Add(data.code, data);
				}
			}

			m_aSpecGuildRaidDungeon = dungeonList.ToArray();
		}

		void OnLoadGuildRaidStageInfo()
		{
			m_dicSpecGuildRaidStageInfo.Clear();

			List<StaticSpecData> list = CorgiStaticData.Instance.GetData(CorgiSheet.GUILD_RAID_STAGE_INFO);
			if (list == null)
				return;

			List<SpecGuildRaidStageInfo> stageInfoList = new List<SpecGuildRaidStageInfo>();
			foreach (StaticSpecData spec in list)
			{
				SpecGuildRaidStageInfo data = spec as SpecGuildRaidStageInfo;
				if (data == null)
					continue;

				stageInfoList.Add(data);
				if (m_dicSpecGuildRaidStageInfo.ContainsKey(data.code) == false)
				{
					m_dicSpecGuildRaidStageInfo.Add(data.code, data);
				}
			}

			m_aSpecGuildRaidStageInfo = stageInfoList.ToArray();
		}

		void OnLoadGuildRaidRewardInfo()
		{
			m_dicSpecGuildRaidRewardInfo.Clear();

			List<StaticSpecData> list = CorgiStaticData.Instance.GetData(CorgiSheet.GUILD_RAID_REWARD_INFO);
			if (list == null)
				return;

			List<long> codeList = new List<long>();
			foreach (StaticSpecData spec in list)
			{
				SpecGuildRaidRewardInfo data = spec as SpecGuildRaidRewardInfo;
				if (data == null)
					continue;

				codeList.Add(data.code);
				if (m_dicSpecGuildRaidRewardInfo.ContainsKey(data.code) == false)
				{
					m_dicSpecGuildRaidRewardInfo.Add(data.code, data);
				}
			}
			// Codes keep sheet order and any repeats, so this array can be longer than the
			// dictionary has keys.
			m_aSpecGuildRaidRewardInfoCode = codeList.ToArray();
		}

		void OnLoadGuildRankingRewardInfo()
		{
			m_dicSpecGuildRankingRewardInfo.Clear();

			List<StaticSpecData> list = CorgiStaticData.Instance.GetData(CorgiSheet.GUILD_RANKING_REWARD_INFO);
			if (list == null)
				return;

			List<long> codeList = new List<long>();
			foreach (StaticSpecData spec in list)
			{
				SpecGuildRankingRewardInfo data = spec as SpecGuildRankingRewardInfo;
				if (data == null)
					continue;

				codeList.Add(data.code);
				if (m_dicSpecGuildRankingRewardInfo.ContainsKey(data.code) == false)
				{
					m_dicSpecGuildRankingRewardInfo.Add(data.code, data);
				}
			}

			// Same rules as the reward loader: sheet order, repeats kept, first row per code in
			// the dictionary.
			m_aSpecGuildRankingRewardInfoCode = codeList.ToArray();
		}

		void OnLoadGuildRaidStaticData()
		{
			// Each loader clears and refills only its own table, so one missing sheet leaves the
			// others loaded.
			OnLoadGuildRaidGroup();
			OnLoadGuildRaidDungeon();
			OnLoadGuildRaidStageInfo();
			OnLoadGuildRaidRewardInfo();
			OnLoadGuildRankingRewardInfo();
		}
	}
}
