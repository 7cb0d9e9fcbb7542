/*
 * Defines request classes for user account endpoints: sign-in and sign-up variants, profile and
 * nickname lookups, achievements and feats, friends, daily and VIP rewards, seeds and server time
 * sync. Each constructor sets Url and Params and then calls validateParams. Requests sent before
 * login first call NoAuth(), or clear isAuth directly. PostProcess overrides call base.PostProcess
 * first and then copy values from the response's "result" object. They place these in public
 * fields or properties for the callback, or write them into the Player singleton, CorgiTime
 * statics or GamePhaseManager invalidate flags. Heartbeat, save and broadcast checks derive from
 * CorgiRequestIgnoreError, and the IsBackground overrides mark the requests that run as
 * background.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;


namespace Corgi.Protocol	
{
	public class CorgiAuthTest: CorgiRequest
	{
		/// <summary>
		/// Sends a single testParam to the test auth endpoint and does no response processing of
		/// its own.
		/// </summary>
		public CorgiAuthTest(string testParam, CorgiRequestCallback callback) : base(callback)
		{			
			this.Url = "/test/auth";	
			this.Params.AddField("testParam", testParam);
			this.validateParams(this.Params);
		}
	}
	
	public class UserSignin : CorgiRequest
	{
		/// <summary>
		/// Prefix that switches the nickname argument into a vid login, for example "vid:123" sends
		/// vid "123" instead of a nickname.
		/// </summary>
		private const string VID_COMMAND = "vid:";
		
		public UserSignin(string nickname, CorgiRequestCallback callback) : base(callback)
		{
			this.NoAuth();
			
			this.Url = "/user/signin";	
			// With a null or empty nickname, the constructor returns after setting Url, so no
			// fields are added and validateParams is not called.
			if(String.IsNullOrEmpty(nickname))
				return;			
			
			if(false == nickname.Contains(VID_COMMAND))
			{
				this.Params.AddField("nickname", nickname);	
			}
			else
			{
				// Replace strips every occurrence of the prefix, not just a leading one, so
				// "avid:1" also sends vid "a1".
				string vid = nickname.Replace(VID_COMMAND, string.Empty);
				this.Params.AddField("vid", vid);
			}
			
			// version and ccm are added in both the nickname and vid branches.
			this.Params.AddField("version", CorgiVersion.BuildVersion);
	        this.Params.AddField("ccm", Singleton<CorgiLVLHelper>.Instance.Checksum);	
			
			validateParams(this.Params);
		}
		
		/// <summary>
		/// A successful sign-in refreshes achievement and feat state from the result.
		/// </summary>
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;

			ApiPostProcessor.UpdateAchievement(data["result"]);	
			ApiPostProcessor.UpdateFeat(data["result"]);
		}		
	}
		
	public class UserSignup : CorgiRequest
	{
		public UserSignup(string nickname, CorgiRequestCallback callback) : base(callback)
		{
			// Marks the request as unauthenticated by clearing isAuth directly.
			isAuth = false;
			
			Url = "/user/signup";	
			Params.AddField("nickname", nickname);
			validateParams(Params);
		}
	}	
	
	public class UserCheckFp : CorgiRequest
	{
		/// <summary>
		/// These three values are parsed from the response's "fpResult" object and exposed
		/// read-only.
		/// </summary>
		private int	_delta;
		private int	_fp;
		private int _count;
		
		public UserCheckFp(CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/checkFp";	
			validateParams(Params);
		}
		
		public int Delta {
			get { return _delta; }
		}
		
		public int Fp {
			get { return _fp; }
		}
		
		public int Count {
			get { return _count; }
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;

			JSONObject js_fpResult = CorgiJson.ParseObject(data["result"], "fpResult");

			_delta = CorgiJson.ParseInt(js_fpResult, "delta");
			_fp = CorgiJson.ParseInt(js_fpResult, "fp");	
			_count = CorgiJson.ParseInt(js_fpResult, "count");
		}
	}
	
	public class UserChangeStatusMessage : CorgiRequest
	{
		string _changedMessge;
		
		public UserChangeStatusMessage(string statusMsg, CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/changeStatusMsg";	
			// Only the Base64-encoded text is sent. The raw text is kept so that
			// Player.StatusMessage changes only once the response is processed, not when the
			// request is built.
			string message = Crypt.EncodeBase64(statusMsg);
			Params.AddField("message", message );
			_changedMessge = statusMsg;
			validateParams(Params);
		}
		
		public string ChangeStatusMessage {
			get { return _changedMessge; }	
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;
			
			Player.Instance.StatusMessage = _changedMessge;
		}	
	}
	
	public class UserGetSkillAlmanac : CorgiRequest
	{
		/// <summary>
		/// Sends only the nickname; PostProcess does no parsing, so the callback must read
		/// req.Response itself.
		/// </summary>
		public UserGetSkillAlmanac(string nickname, CorgiRequestCallback callback) : base(callback)
		{			
			Url = "/user/getSkillAlmanac";	
			Params.AddField("nickname", nickname);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);			
			
			JSONObject data = req.Response;
		}
	}
	
	/// <summary>
	/// Same endpoint and processing as UserGetAchievement, differing only in reporting IsBackground
	/// as true.
	/// </summary>
	public class UserGetAchievementBackground : UserGetAchievement
	{
		public UserGetAchievementBackground(CorgiRequestCallback callback) : base(callback)
		{			
		}	
		
		public override bool IsBackground
		{
			get{return true;}	
		}
	}
	
	public class UserGetAchievement : CorgiRequest
	{
		public UserGetAchievement(CorgiRequestCallback callback) : base(callback)
		{			
			Url = "/user/getAchievement";	
			validateParams(Params);	
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			// Returns early on a null request or null response, before any Player state is
			// touched.
			if(null == req)
				return;
			
			JSONObject data = req.Response;			
			if(null == data)
				return;
			
			// Achievements load only when Player already has an Achievement object and the
			// response carries "result". LoadEquipGachaLevel is still called with data["result"]
			// in either case.
			if (Player.Instance.Achievement != null && data.HasField("result"))
				Player.Instance.Achievement.Load(data["result"]);
			
			Player.Instance.LoadEquipGachaLevel(data["result"]);

			// Runs after the load so the check sees the newly loaded achievement data.
			ApiPostProcessor.CheckUpdateAchievement();
		}	
	}
	
	public class UserGetAchievementReward : CorgiRequest
	{
		private GameLogic.ResourceResult _resourceResult;
		private GameLogic.ItemChanges _itemChanges;

		private string _achievementId;
		
		public UserGetAchievementReward(string achievementId, CorgiRequestCallback callback) : base(callback)
		{			
			Url = "/user/getAchievementReward";	
			
			// The id is stored so the callback can tell which achievement the reward belongs to.
			_achievementId = achievementId;
			Params.AddField("achievementId", achievementId);
			validateParams(Params);	
		}
		
		public string AchievementId {
			get { return _achievementId; }
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			JSONObject data = req.Response;
						
			JSONObject js_changeSet = CorgiJson.ParseObject(data["result"], "itemChanges");
			// The reward comes from the "rewardResult" key and is applied through
			// UpdateRewardResult. Item changes are applied first.
			JSONObject js_fpResult = CorgiJson.ParseObject(data["result"], "rewardResult");
						
			_itemChanges = ApiPostProcessor.UpdateItemChanges(js_changeSet);
			
			_resourceResult = ApiPostProcessor.UpdateRewardResult(js_fpResult);
		}	
	}
	
	public class UserGetFeatList : CorgiRequest
	{
        /// <summary>
        /// Filled by PostProcess in response order, one FeatInfo per entry in the "feats" array.
        /// </summary>
        public List<FeatInfo> featList = new List<FeatInfo>();

		public UserGetFeatList(string userId, CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/feats";
			Params.AddField("userId", userId);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);

			JSONObject data = req.Response;
			
			List<JSONObject> jsonFeatItems = CorgiJson.ParseArray(data["result"], "feats");
			foreach (JSONObject item in jsonFeatItems) {
                FeatInfo feat = new FeatInfo();
                feat.Load(item);
                featList.Add(feat);
			}
		}
	}
    public class UserSetTitle : CorgiRequest
    {
        public UserSetTitle(long featCode, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/user/setTitle";
            // featCode is sent as a long.
            Params.AddField("featCode", featCode);
            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject data = req.Response;

            // The title shown locally is read back from the returned user object's titleCode, not
            // taken from the featCode that was sent; the user-info view is then flagged to redraw.
            JSONObject userObj = CorgiJson.ParseObject(data["result"], "user");
            int titleCode = CorgiJson.ParseInt(userObj, "titleCode");
            Player.Instance.TitleCode = titleCode;
            Singleton<GamePhaseManager>.Instance.InvalidateUserInfo = true;
        }
    }

	public class UserInfo : CorgiRequest
	{
		GameLogic.User _userInfo;

		public UserInfo(string userId ,CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/info";

			Params.AddField("userId", userId);
			validateParams(Params);
		}

        /// <summary>
        /// Returns null until PostProcess has run.
        /// </summary>
        public GameLogic.User GetUserInfo()
        {
            return _userInfo;
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject data = req.Response;
            // The whole "result" object is treated as the user record and passed to
            // User.InitObject.
            JSONObject json_userinfo = data["result"];

            GameLogic.User userinfo = new GameLogic.User();
            userinfo.InitObject(json_userinfo);
            _userInfo = userinfo;
        }
	}
	
	public class UserHeartBeat : CorgiRequestIgnoreError
	{
		public UserHeartBeat(CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/heartBeat";		
			// The player's Id is read when the request is built, so it should be constructed after
			// sign-in has set it.
			Params.AddField("userId", Player.Instance.Id);
						
			validateParams(Params);
		}	
	}

    public class UserSaveGameData : CorgiRequestIgnoreError
    {
        public UserSaveGameData(string nickname, JSONObject gameData, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/user/saveGameData";
            // The game data is sent as a nested JSON object under "gameData".
            Params.AddField("gameData", gameData);
            validateParams(Params);
        }
    }

	public class UserCheckBroadcasting : CorgiRequestIgnoreError
	{
		public UserCheckBroadcasting(string nickName, CorgiRequestCallback callback) : base(callback)
		{
			// Sends no fields; any answer is left to the callback through the response.
			Url = "/user/checkBroadcasting";			
			validateParams(Params);
		}	
	}
	
	public class UserFriends : CorgiRequest
	{
		public List<Friend> friendList = new List<Friend>();

		public UserFriends(string userNickName, string userId, CorgiRequestCallback callback) :base(callback)
		{
			Url = "user/friends";
			
			// Only userId is sent; PostProcess appends one Friend per entry in the "friends" array
			// to friendList.
			Params.AddField("userId", userId);				
			validateParams(Params);						
		}
		
		protected override void PostProcess (CorgiRequest req)
		{			
			base.PostProcess (req);
			
			JSONObject data = req.Response;
			
			List<JSONObject> friends = CorgiJson.ParseArray(data["result"], "friends");
			foreach(JSONObject js_friend in friends)
			{
				GameLogic.Friend friend = new Friend();
				friend.Load(js_friend);
				friendList.Add(friend);
			}
		}
	}
	
	public class UserCheckExitsInHive : CorgiRequest
	{
		public bool isExists = false;
		
		public UserCheckExitsInHive(string uid, string vid, CorgiRequestCallback callback) : base(callback)
		{
			// Sent before login; isExists is read from the "isExists" key of the result.
			NoAuth();

			Url = "user/checkExistsInHive";
			
			Params.AddField("uid", uid);
			Params.AddField("vid", vid);
			
			validateParams(Params);	
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;
			isExists = CorgiJson.ParseBool(data["result"], "isExists");
		}	
	}

    public class UserCheckNickname : CorgiRequest
    {
        public bool isExists = false;
        string _nickname = string.Empty;
        public string Nickname
        {
            get { return _nickname; }
        }

        public UserCheckNickname(string nickname, CorgiRequestCallback callback)
            : base(callback)
        {
            NoAuth();

            Url = "user/checkNickname";

            // The nickname is kept so the callback can tell which name the exists flag refers to.
            _nickname = nickname;
            
            Params.AddField("nickname", nickname);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject data = req.Response;
            // This endpoint answers under the key "exists", unlike the "isExists" key read by
            // UserCheckExitsInHive.
            isExists = CorgiJson.ParseBool(data["result"], "exists");
        }
    }
    
    public class UserSignupHive : CorgiRequest
	{		
		//같은 조건의 일반 유저(hive 로그인을 통해서 획득한)와의 구조를 유지하기 위해서 아래와 같이 사용자 nickname과 hive_nickname을 다르게 전송하게 됩니다.
		public UserSignupHive(string nickname, string hiveNickname, string uid, string vid, bool isGuest, CorgiRequestCallback callback) : base(callback)
		{
			// Sends both the user's nickname and hiveNickname, marks hiveType as "guest" or "user"
			// from isGuest, and adds device fields from CommonModuleDelegate.
			NoAuth();
			
			Url = "/user/signup";				
			
			Params.AddField("nickname", nickname);				
			Params.AddField("hiveNickname", hiveNickname);
			Params.AddField("uid", uid);
			Params.AddField("vid", vid);
			
			if(isGuest)
				Params.AddField("hiveType", "guest");
			else 
				Params.AddField("hiveType", "user");
			
			Params.AddField("did", CommonModuleDelegate.did);
			Params.AddField("deviceInfo", CommonModuleDelegate.DeviceInfo);
			Params.AddField("deviceName", CommonModuleDelegate.appInfo.deviceModel);
									
			validateParams(Params);
		}
		
	}
	
	public class UserSigninByVid : CorgiRequest
	{
		/// <summary>
		/// Sends the same vid, version and ccm fields as the vid branch of UserSignin, without any
		/// response processing of its own.
		/// </summary>
		public UserSigninByVid(string vid, CorgiRequestCallback callback) : base(callback)
		{
			NoAuth();
			
			Url = "/user/signin";					
			Params.AddField("vid", vid);
						
			Params.AddField("version", CorgiVersion.BuildVersion);
	        Params.AddField("ccm", Singleton<CorgiLVLHelper>.Instance.Checksum);
			
			validateParams(Params);
		}
	}
	
	public class UserHiveConnect : CorgiRequest
	{
		public UserHiveConnect(string guestVid, string hiveUid, string hiveNickname, CorgiRequestCallback callback) : base(callback)
		{
			// Links a guest vid with a uid and nickname; the response is only written to the Unity
			// log.
			Url = "/user/hiveUserConnect";
			
			Params.AddField("vid", guestVid);
			Params.AddField("uid", hiveUid);	
			Params.AddField("hiveNickname", hiveNickname);
			
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;
			
			Debug.Log(data.print());
		}
	}
	
	public class UserSigninHive : CorgiRequest
	{
		public UserSigninHive(string uid, string vid, string hiveSessionKey, CorgiRequestCallback callback) : base(callback)
		{
			NoAuth();
			
			Url = "/user/signin";					
			
			Params.AddField("uid", uid);					
			Params.AddField("vid", vid);					
			Params.AddField("hiveSessionKey", hiveSessionKey);			
			
			// Sends the client's current language setting as a string.
			string lang = Singleton<CorgiStaticStringData>.Instance.Lang.ToString();
			Params.AddField("lang", lang);
			
			Params.AddField("did", CommonModuleDelegate.did);
			Params.AddField("deviceInfo", CommonModuleDelegate.DeviceInfo);
			// When CorgiUserInfo.isBad is true, the device model is sent with a "(jailbroken)"
			// suffix.
			if(false == Singleton<CorgiUserInfo>.Instance.isBad)
				Params.AddField("deviceName", CommonModuleDelegate.appInfo.deviceModel);
			else
				Params.AddField("deviceName", CommonModuleDelegate.appInfo.deviceModel + "(jailbroken)");
			
			Params.AddField("osversion", CommonModuleDelegate.appInfo.osVersion);
			Params.AddField("macaddress", CommonModuleDelegate.appInfo.macAdress);
			// appversion is added only when a build version is known, while version is always sent
			// with the same value.
			if(CorgiVersion.hasBuildVersion)
				Params.AddField("appversion", CorgiVersion.BuildVersion);
			
			Params.AddField("version", CorgiVersion.BuildVersion);
	        Params.AddField("ccm", Singleton<CorgiLVLHelper>.Instance.Checksum);
			
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;

			// Achievements and feats are refreshed only when the response carries a "result"
			// field.
			if(data.HasField("result"))
			{
				ApiPostProcessor.UpdateAchievement(data["result"]);	
				ApiPostProcessor.UpdateFeat(data["result"]);
			}
		}		
	}
			
	/// <summary>
	/// 매일 로그인시하는 첫 보상 준비
	/// 되었는지 확인하는 리퀘스트
	/// </summary>
	public class UserCheckDailyReward : CorgiRequest
	{
		/// <summary>
		/// Filled from the response's "rewardResult" through UpdateRewardResult; VIP state is also
		/// updated from the same result.
		/// </summary>
		private GameLogic.ResourceResult _resourceResult;

		public UserCheckDailyReward(CorgiRequestCallback callback) : base(callback)
		{			
			Url = "/user/checkDailyReward";	
			
			validateParams(Params);
		}
		
		public GameLogic.ResourceResult ResourceResult {
			get { return _resourceResult; }	
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			JSONObject data = req.Response;
			
			JSONObject js_fpResult = CorgiJson.ParseObject(data["result"], "rewardResult");
			
			_resourceResult = ApiPostProcessor.UpdateRewardResult(js_fpResult);

			Singleton<GameLogic.Player>.Instance.VipStateInfo.Update(data["result"]);
		}
	}

    /// <summary>
    /// 매일 로그인시하는 첫 보상을 실제로 받겠다고
    /// 하는 리퀘스트
    /// </summary>
    public class UserGetDailyReward : CorgiRequest
    {
        public UserGetDailyReward(CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/user/getDailyReward";

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            // Player's VIP daily-reward sequence and timestamp change only when the request
            // succeeded.
            if (req.IsOk)
            {
	            JSONObject data = req.Response;
	            
	            int dailyRewardSequence = CorgiJson.ParseInt(data["result"], "dailyRewardSequence");
	            long dailyRewardTimestamp = CorgiJson.ParseLong(data["result"], "dailyRewardTimestamp");
	            
	            Singleton<GameLogic.Player>.Instance.VipStateInfo.dailyRewardSequence = dailyRewardSequence;
	            Singleton<GameLogic.Player>.Instance.VipStateInfo.dailyRewardTimestamp = dailyRewardTimestamp;				
			}
        }
    }
	
	/// <summary>
	/// 특정 타임스탬프를 기준으로 시간 차이
	/// </summary>
	public class SyncServerTimestamp : CorgiRequest
	{		
		public SyncServerTimestamp(CorgiRequestCallback callback) : base(callback)
		{	
			// Sent without auth and as a background request. PostProcess writes the reset,
			// past-reset and server timestamps and the server time zone into CorgiTime statics.
			NoAuth();
			
			Url = "/user/syncServerTimestamp";			
			
			validateParams(Params);
		}
		
		public override bool IsBackground
		{
			get{return true;}
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			JSONObject data = req.Response;
			
			CorgiTime.pastResetServerTimestamp = CorgiJson.ParseLong(data["result"], "pastResetTimestamp");
			CorgiTime.resetServerTimestamp = CorgiJson.ParseLong(data["result"], "resetTimestamp");						

			CorgiTime.serverTimestamp = CorgiJson.ParseLong(data["result"], "serverTimestamp");			
			CorgiTime.serverTimeZone  = CorgiJson.ParseDouble(data["result"], "serverTimeZone");

			// The VIP reset check runs only when the Player has an Id, so a sync sent before
			// sign-in updates time values alone.
			if(null != Player.Instance.Id)
				Player.Instance.VipStateInfo.CheckReset(CorgiTime.pastResetServerTimestamp);
		}
	}
	
	/// <summary>
	/// The same time sync, but reported as a foreground request.
	/// </summary>
	public class SyncServerTimestampForSpecialDungeon : SyncServerTimestamp
	{
		public SyncServerTimestampForSpecialDungeon(CorgiRequestCallback callback) : base(callback)
		{
		}
		
		public override bool IsBackground
		{
			get{return false;}
		}
	}
	
	public class UserGetXigncodeSeed : CorgiRequest
	{		
		/// <summary>
		/// Empty until PostProcess copies the "seed" string from the result.
		/// </summary>
		public string seed = string.Empty;
		
		public UserGetXigncodeSeed(CorgiRequestCallback callback) : base(callback)
		{	
			NoAuth();
			
			Url = "/user/getXignSeed";			
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			
			JSONObject data = req.Response;
			seed = CorgiJson.ParseString(data["result"], "seed");
		}
	}

	public class UserGetSeed : CorgiRequest
	{		
		/// <summary>
		/// Empty until PostProcess copies the "seed" string from the result of the unauthenticated
		/// seed request.
		/// </summary>
		public string seed = string.Empty;
		
		public UserGetSeed(CorgiRequestCallback callback) : base(callback)
		{	
			NoAuth();
			
			Url = "/user/getSeed";
			
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			JSONObject data = req.Response;
			
			seed = CorgiJson.ParseString(data["result"], "seed");
		}
	}
	
	public class TestCheckSeed : CorgiRequest
	{		
		public string seed = string.Empty;
		
		/// <summary>
		/// Sends a version and a clientChecksum before login; PostProcess does nothing beyond the
		/// base step.
		/// </summary>
		public TestCheckSeed(string version, string hash, CorgiRequestCallback callback) : base(callback)
		{	
			NoAuth();
			
			Url = "/test/checkSeed";
			Params.AddField("version", version);
			Params.AddField("clientChecksum", hash);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
		}
	}
	
	/// <summary>
	/// 보상아침을 받았다는정보를 commit 하는 명령(ApiPostProcess.UpdateVipStateInfo() 에서 UI 업데이트로 메세지처리하는게 낫지 않과 생각하지만 타 API들 이랑 비슷하게 처리함)
	/// </summary>
	public class GetVipEntryReward : CorgiRequest
	{
		public GetVipEntryReward(int vipRank, CorgiRequestCallback callback) : base(callback)
		{			
			Url = "/user/getVipEntryReward";	
			Params.AddField("vipRank", vipRank);
			
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)		
		{	
			base.PostProcess(req);	
			
			// The VIP entry reward is applied to Player's VIP state only when the request
			// succeeded.
			if (req.IsOk)
			{
				 Player.Instance.VipStateInfo.UpdateVipEntryReward(req.Response["result"]);
			}
		}
	}
	
	public class ChangeNickname : CorgiRequest
	{		
		/// <summary>
		/// Sends the new nickname only; the local player state is not changed here.
		/// </summary>
		public ChangeNickname(string nickname, CorgiRequestCallback callback) : base(callback)
		{	
			Url = "/user/changeNickname";			
			Params.AddField("nickname", nickname);
			
			validateParams(Params);
		}
	}

	public class SelectVid : CorgiRequest
	{
		/// <summary>
		/// Sends only userId and does no response processing of its own.
		/// </summary>
		public SelectVid(string userId, CorgiRequestCallback callback) : base(callback)
		{
			Url = "/user/selectVid";
			Params.AddField("userId", userId);

			validateParams(Params);
		}
	}
}
