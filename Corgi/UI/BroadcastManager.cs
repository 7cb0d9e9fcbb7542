/*
 * Polls the server for broadcast announcements and shows them one at a time in the SystemMessage
 * widget. Update runs two countdowns: one sends a request every 60 seconds, the other picks the
 * next message to show. The server callback marks the stored messages as expired, parses the
 * returned list into BroadcastMessage objects, and then removes what is still expired. Each
 * message type looks up its BroadcastInfo spec for display duration, delay and localized text key.
 * Nothing happens until _init is true and _isActive is on, and some game phases pause the loop
 * entirely.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi;
using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.UI
{
public partial class BroadcastManager : Singleton<BroadcastManager>, ICorgiInit
{
	/// <summary>
	/// Both countdowns start at 0, so the first Update in an allowed phase makes a request and
	/// processes the queue straight away.
	/// </summary>
	const float SERVER_REQUEST_TIME_GAP  = 60F;		// 60초
	const float PROCESS_QUEUE_TIME_GAP   = 10F;		// 10초

	float _requestTimeCount = 0;
	float _processBroadcastTimeCount = 0;
	bool  _init = false;

	void ICorgiInit.Destroy(){}

	/// <summary>
	/// Per-type settings from the spec: icon, text key, display duration and the delay before the
	/// next broadcast of that type. RmainedWaitingTime counts down from that delay.
	/// </summary>
	private class BroadcastInfo
	{
		private string _icon;
		private string _desc;
		private float _duration;

		private float _waitingTime;
		private float _remainedWaitingTime;


		public BroadcastInfo() {}

		public string Icon
		{
			get { return _icon; }
		}

		public string Desc
		{
			get { return _desc; }
		}

		public float Duration
		{
			get { return _duration; }
		}

		public float WaitingTime
		{
			get { return _waitingTime; }
		}

		public float RmainedWaitingTime
		{
			get { return _remainedWaitingTime; }
			set { _remainedWaitingTime = value; }
		}

		/// <summary>
		/// Returns false on a null spec and leaves the fields unchanged. Otherwise it copies the
		/// spec and clears any remaining wait.
		/// </summary>
		public bool Set(SpecBroadcastListInfo spec)
		{
			if(spec == null) return false;
			_icon = spec.icon;
			_desc = spec.desc;
			_duration = (float)spec.duration;
			_waitingTime = (float)spec.nextBroadcastDelay; 
			_remainedWaitingTime = 0f;

			return true;
		}

		public void SetWaitingTime()
		{
			_remainedWaitingTime = _waitingTime;
		}

		/// <summary>
		/// Counts down by deltaSecond and clamps at zero. For example, 3 remaining with a delta of
		/// 10 gives 0, not -7.
		/// </summary>
		public void Update(float deltaSecond)
		{
			_remainedWaitingTime = Mathf.Max(0f, _remainedWaitingTime - deltaSecond);
		}
	}

	private partial class BroadcastMessageSet
	{
		private Dictionary<BroadcastType, List<BroadcastMessage>> broadcastMessageDict = new Dictionary<BroadcastType, List<BroadcastMessage>>();


		public BroadcastMessageSet() {}


		public bool IsExist(BroadcastType broadcastType, string bcId)
		{
			if(Find(broadcastType, bcId) != null) { return true; }
			return false;
		}

		/// <summary>
		/// A message is identified by the pair (type, bcId). The same bcId under another type
		/// counts as a different message.
		/// </summary>
		public BroadcastMessage Find(BroadcastType broadcastType, string bcId)
		{
			if(broadcastMessageDict.ContainsKey(broadcastType) == false) return null;
			
			if(broadcastMessageDict[broadcastType] != null)
			{
				foreach(BroadcastMessage msg in broadcastMessageDict[broadcastType])
				{
					if(msg.BcId == bcId) { return msg; }
				}
			}

			return null;
		}

		/// <summary>
		/// Rejects null input, and rejects duplicates by (type, bcId). Returns true only when the
		/// message was added.
		/// </summary>
		public bool AddMessage(BroadcastMessage message)
		{
			if(message == null) 
			{
				return false;
			}

			BroadcastType broadcastType = message.BroadcastType;
			if(IsExist(broadcastType, message.BcId) == false)
			{
				broadcastMessageDict[broadcastType].Add(message);
				return true;
			}
			return false;
		}

		public List<BroadcastMessage> GetMessageList(BroadcastType broadcastType)
		{
			return broadcastMessageDict[broadcastType];
		}

		public BroadcastMessage GetMessage(BroadcastType broadcastType)
		{
			if(broadcastMessageDict[broadcastType] != null)
			{
				return broadcastMessageDict[broadcastType][0];
			}

			return null;
		}
	}


	Dictionary<BroadcastType, BroadcastInfo> broadcastInfoDict = new Dictionary<BroadcastType, BroadcastInfo>();
	BroadcastMessageSet broadcastMessageSet = new BroadcastMessageSet();
	/// <summary>
	/// Minimum number of seconds between two shown broadcasts. ProcessBroadcastMessage uses it as a
	/// floor on the message's own duration.
	/// </summary>
	float broadcastShowTimeGap = 15f;


	bool _isActive = true;
	public bool IsActive
	{
		set { _isActive = value; }
	}
	
	
	public void Awake() {}

	public void Start() {}

	/// <summary>
	/// The whole loop is skipped in main menu, combat, expedition, multi-boss combat and login
	/// phases, so neither countdown advances there.
	/// </summary>
	public void Update()
	{
		if(_init == false || _isActive == false) return;
		if(Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.MainMenu ||
			Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat ||
			Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.GAME_EXPEDITION ||
			Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.MultiBossCombat ||
			Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Login) {
			return;
		}
		float fDeltaTime = Time.deltaTime;
		_requestTimeCount -= fDeltaTime;
		_processBroadcastTimeCount -= fDeltaTime;

		// 서버호출
		if (_requestTimeCount < 0F)
		{
			RequestToServer();
			_requestTimeCount = SERVER_REQUEST_TIME_GAP;
		}
		
		// BroadcastMessage 처리
		if(_processBroadcastTimeCount < 0F)
		{
			// The value returned becomes the next countdown. The same interval is passed to the
			// per-type info update and to the message set, so their timers advance by the gap just
			// scheduled.
			_processBroadcastTimeCount = ProcessBroadcastMessage();

			UpdateBroadcastInfo(_processBroadcastTimeCount);

			if(broadcastMessageSet != null)
			{
				broadcastMessageSet.Update(_processBroadcastTimeCount);
			}
		}
	}



	/// <summary>
	/// Returns the seconds to wait before the next check. That is 10 when nothing is shown, and -1
	/// when the set is missing, which makes the next frame check again.
	/// </summary>
	float ProcessBroadcastMessage()
	{
		float waitingTime = PROCESS_QUEUE_TIME_GAP;
		
		if(broadcastMessageSet == null) return -1;

		BroadcastMessage firstMessage = broadcastMessageSet.GetFirstMessage();

		if(firstMessage != null)
		{
			if(GetBroadcastUI() != null)
			{
				GetBroadcastUI().Broadcast(firstMessage);
			}

			// The message is consumed even if no widget is registered to display it. Repeating
			// messages get their gap reset to RepeatTime, and others are flagged done.
			if(firstMessage.Repeat)
			{
				firstMessage.RepeateTimeGap = firstMessage.RepeatTime;
			}
			else
			{
				firstMessage.IsDone = true;
			}

			// 대기시간 설정
			BroadcastInfo info = GetBroadcastInfo(firstMessage.BroadcastType);
			if(info != null) { info.SetWaitingTime(); }
			
			// The gap is the longer of the message's duration and 15 seconds. A 8 second message
			// waits 15 seconds; a 20 second message waits 20.
			waitingTime = Mathf.Max(firstMessage.Duration, broadcastShowTimeGap);
		}
		
		return waitingTime;
	}


	/// <summary>
	/// For each JSON entry, a (type, bcId) pair already in the set is only un-expired, which keeps
	/// it through RemoveExpiredMessage. Unknown pairs are parsed and added. The count returned is
	/// the number of pairs that were not yet present.
	/// </summary>
	int ParseBroadcastMessageList(List<JSONObject> broadcastJsonList)
	{
		if(broadcastMessageSet == null) return 0;
		
		int count = 0;
		foreach(JSONObject json in broadcastJsonList)
		{
			string bcId = CorgiJson.ParseString(json, "bcId");
			int bcCode = CorgiJson.ParseInt(json, "bcCode");
			BroadcastType broadcastType = (BroadcastType)bcCode;
			
			BroadcastMessage negoBroadcast = broadcastMessageSet.Find(broadcastType, bcId);
			if(negoBroadcast == null)
			{
				BroadcastMessage message = ParseBroadcastMessage(json);

				broadcastMessageSet.AddMessage(message);
				count++;
			}
			else
			{
				negoBroadcast.IsExpired = false;
			}
		}
		return count;
	}

	/// <summary>
	/// Builds a BroadcastMessage from one JSON entry, or returns null when the header fields fail
	/// to parse, when the type has no BroadcastInfo, or when the type is not handled.
	/// </summary>
	private BroadcastMessage ParseBroadcastMessage(JSONObject json)
	{
		string bcId = null;
		int bcCode;
		bool repeat;
		int repeatTime = 0;
		string lang = string.Empty;

		BroadcastType broadcastType;
		BroadcastMessage result = null;
		string message = null;

		// Only bcId, bcCode and repeat are inside the try block. A failure there logs an error and
		// drops the entry.
		try
		{
			bcId = CorgiJson.ParseString(json, "bcId");
			bcCode = CorgiJson.ParseInt(json, "bcCode");
			repeat = CorgiJson.ParseBool(json, "repeat");
			broadcastType = (BroadcastType)bcCode;
		}
		catch
		{
			Debug.LogError("Failed to parse a broadcast message JSON.");
			return null;
		}
		
		
		BroadcastInfo broadcastInfo = GetBroadcastInfo(broadcastType);
		if(broadcastInfo == null)
		{
			Debug.LogError("Can't find a broadcastInfo. <Code : "+broadcastType+">");
			return null;
		}
		
		switch(broadcastType)
		{
		case BroadcastType.AdminText :
		{
			message = CorgiJson.ParseString(json, "bcMessage");
			repeatTime = CorgiJson.ParseInt(json, "repeatTime");
			lang = CorgiJson.ParseString(json, "lang");
			// An admin text in a language other than the client's current language is skipped, and
			// result stays null.
			if(Singleton<CorgiStaticStringData>.Instance.Lang.ToString() != lang)
			{
				break;
			}

			result = new BroadcastMessage();
			result.Set(broadcastType, bcId, message, broadcastInfo.Duration, repeat, repeatTime);
		}
			break;
		case BroadcastType.FeatCleared1  :
		case BroadcastType.RankingChange1st :
		case BroadcastType.FinishRanking  :
		case BroadcastType.FirstCleared :
		case BroadcastType.GetFableEquipment :
		case BroadcastType.GetMasterScroll :
		case BroadcastType.GuildAchievementCleared1 :
		case BroadcastType.GetRelic :
		{
			// These types get no repeat time. Their text comes from the spec description with
			// bcParams filled in.
			message = CreateBroadcastMessage(broadcastType, bcCode, CorgiJson.ParseArray(json, "bcParams"));

			result = new BroadcastMessage();
			result.Set(broadcastType, bcId, message, broadcastInfo.Duration, repeat, 0);
		}
			break;
		default :
		{
			Debug.LogError("A wrong BroadcastType. <type : "+broadcastType+">");
		}
			break;
		}

		return result;
	}


	/// <summary>
	/// Looks up the localized template through the type's Desc key and formats it with the
	/// parameter texts. Returns null when there is no info, no Desc or no template.
	/// </summary>
	private string CreateBroadcastMessage(BroadcastType broadcastType, int bcCode, List<JSONObject> jsonList)
	{
		BroadcastInfo broadcastInfo = GetBroadcastInfo(broadcastType);
		if(broadcastInfo == null)
		{
			Debug.LogError("Can't find a broadcastInfo. <Code : "+broadcastType+">");
			return null;
		}

		if(broadcastInfo.Desc == null) return null;
		
		string resultString = null;

		// CSV의 문자열
		string desc = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.broadcast, broadcastInfo.Desc);

		if(desc != null)
		{
			// paramText를 가져온다.
			List<string> paramText = GetBroadcastParamTextList(broadcastType, jsonList);
			
			// 여러개의 파라메터들을 desc에 대입 처리 한다.
			switch(paramText.Count)
			{
			// Only zero to three parameters are handled. With four or more, resultString stays
			// null.
			case 0 : {                        resultString = desc; 							} break;
			case 1 : { resultString = CorgiString.Format(desc, paramText[0]); 							} break;
			case 2 : { resultString = CorgiString.Format(desc, paramText[0], paramText[1]); 			} break;
			case 3 : { resultString = CorgiString.Format(desc, paramText[0], paramText[1], paramText[2]); 	} break;
			}
		}

		return resultString;
	}


	/// <summary>
	/// Turns each bcParams entry into one display string, chosen by its "type" field. Every entry
	/// adds exactly one item, so the list length matches the input. Lookups that fail add a
	/// readable error text that includes the code.
	/// </summary>
	private List<string> GetBroadcastParamTextList(BroadcastType broadcastType, List<JSONObject> jsonList)
	{
		List<string> result = new List<string>();
		foreach(JSONObject json in jsonList)
		{
			long featCode = -1;
			string paramText = null;
			BroadcastParamType paramType = (BroadcastParamType)(int)CorgiSpecHelper.ParseEnum(typeof(BroadcastParamType), CorgiJson.ParseString(json, "type"));

			switch(paramType)
			{
			// 닉네임
			case BroadcastParamType.User :
			{
				paramText = CorgiJson.ParseString(json, "nickname");
			}
				break;

			// 신규 무공의 경우, 무공 이름을 text로 얻는다.
			case BroadcastParamType.Feat :
			{
				featCode = CorgiJson.ParseLong(json, "featCode");
				SpecFeatInfo specFeat = Singleton<CorgiStaticData>.Instance.GetData("featInfo", featCode) as SpecFeatInfo;
				if(specFeat != null)
				{
					paramText = specFeat.nameForLog;
				}

				if(paramText == null)
				{
					paramText = "A wrong feat code : "+featCode.ToString();
				}
			}
				break;

			// 신규 던전의 경우, 이름을 text로 얻는다.
			case BroadcastParamType.Dungeon :
			{
				featCode = CorgiJson.ParseLong(json, "dungeonCode");

				LangStringType langType = LangStringType.dungeonInfo; 
				DungeonType dungeonType = (DungeonType)(int)CorgiSpecHelper.ParseEnum(typeof(DungeonType), CorgiJson.ParseString(json, "dungeonType"));
				// Raid and challenge dungeons read their names from separate string tables. Every
				// other dungeon type uses dungeonInfo.
				if(dungeonType == DungeonType.RAID)
				{
					langType = LangStringType.raidDungeonInfo;
				}
				else if(dungeonType == DungeonType.CHALLENGE)
				{
					langType = LangStringType.heroicDungeonInfo;
				}
				
				paramText = Singleton<CorgiStaticStringData>.Instance.GetString(langType , "name" , featCode);
				
				if(paramText == null) {
					paramText = "A wrong dungeon code : "+featCode.ToString();
				}
			} 
				break;

				//전설 장비
			case BroadcastParamType.Equip :
				{
					featCode = CorgiJson.ParseLong(json, "equipCode");
					SpecEquipInfo equipInfo = Singleton<CorgiStaticData>.Instance.GetData("equipInfo", featCode) as SpecEquipInfo;
					if(equipInfo != null )
					{
						paramText = equipInfo.NameForLog;
					}
					if(paramText == null) {
					paramText = "A wrong equip code : "+featCode.ToString();
					}
				}
				break;
				//영혼 깃든 스킬 
			case BroadcastParamType.Skill :
					{
						featCode = CorgiJson.ParseLong(json, "skillCode");
						SpecSkillScrollInfo scrollInfo = Singleton<CorgiStaticData>.Instance.GetData("skillScrollInfo", featCode) as SpecSkillScrollInfo;
						if(scrollInfo != null)
						{
							paramText = scrollInfo.NameForLog;
						}
						if( paramText == null ) {
							paramText = "A wrong Skill code : "+featCode.ToString();
						}
					}
					break;
					//길드 명	
				case BroadcastParamType.Guild : {
					// When the name is missing or invalid, paramText stays null, and null is still
					// added to the list.
					if( CorgiJson.IsValidString(json, "name") == true) {
						paramText = CorgiJson.ParseString(json, "name");
					}
				}
					break;
				// 신규 업적. 길드
				case BroadcastParamType.Achievement:
				{
					featCode = CorgiJson.ParseLong(json, "stepCode");
					SpecGuildAchievementStepInfo	 stepInfo = Singleton<GuildManager>.Instance.GetSpecAchievementStep(featCode);
					if(stepInfo != null)
					{
						paramText = stepInfo.name;
					}
					if( paramText == null ) {
						paramText = "A wrong Achievement Step code : "+featCode.ToString();
					}

				} break;
				
				// 신규 유물. 전설.
			case BroadcastParamType.Relic : {
				featCode = CorgiJson.ParseLong(json, "relicCode");
				SpecRelicInfo equipInfo = Singleton<CorgiStaticData>.Instance.GetData("relicInfo", featCode) as SpecRelicInfo;
				if(equipInfo != null )
				{
					paramText = equipInfo.nameGradeColor;
				}
				// Unlike the other cases, an empty relic name also falls back to the error text.
				if(string.IsNullOrEmpty(paramText)) {
					paramText = "A wrong Relic code : "+featCode.ToString();
				}
			} break;
			default :
			{
				paramText = "A unknown paramType. <type : "+paramType+">";
				Debug.LogError(paramText);
			}
				break;
			}

			result.Add(paramText);
		}

		return result;
	}

	private BroadcastInfo GetBroadcastInfo(BroadcastType broadcastType)
	{
		if(broadcastInfoDict.ContainsKey(broadcastType) == false) return null;
		return broadcastInfoDict[broadcastType];
	}

	private SystemMessage GetBroadcastUI()
	{
		return Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage) as SystemMessage;
	}


	/// <summary>
	/// Sends the player's nickname. The reply arrives asynchronously in
	/// OnCheckBroadcastingCallback.
	/// </summary>
	private void RequestToServer()
	{
		// 초기화 되기 전에는 요청하지 않는다!
		if(_init == false)
			return;

		CorgiClient corgiClient = Singleton<CorgiClient>.Instance;
		corgiClient.Request(new UserCheckBroadcasting(Singleton<Player>.Instance.Nickname, OnCheckBroadcastingCallback));
	}
	
	/// <summary>
	/// Replies that arrive after the game has returned to the login phase are ignored. A response
	/// without a "broadcasting" field leaves the set unchanged.
	/// </summary>
	public void OnCheckBroadcastingCallback(CorgiRequest req)
	{
		if(Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Login)
			return;

		JSONObject json = req.Response;
		if(json == null) { return; }

		if(req.IsOk)
		{
			if(CorgiJson.IsValid(json["result"] , "broadcasting") == false) { return; }

			// Order matters: expire everything first, let parsing clear the flag on messages the
			// server still sends, and then remove the rest. Messages absent from the reply
			// therefore drop out.
			int negCount = 0;
			int expirationCount = 0;

			// 일단 Expiration 처리
			broadcastMessageSet.SetExpiration();

			// 전달된 데이터가 있다면... 
			List<JSONObject> jsonArray = CorgiJson.ParseArray(json["result"] , "broadcasting");
			if(jsonArray.Count > 0)
			{
				// 파싱.
				negCount = ParseBroadcastMessageList(jsonArray);
			}

			// 마침내,  제거된 것이 있다면 반영.
			expirationCount = broadcastMessageSet.RemoveExpiredMessage();
		}
		else
		{
			// A failed request only logs the status code. The stored messages are kept.
			string status = CorgiJson.ParseString(json["status"] , "code");
			Debug.LogError("OnCheckBroadcastingCallback has an error. <code : "+status+">");
		}
	}
}
}
