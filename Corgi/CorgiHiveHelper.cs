/*
 * Wraps the VelraRia SDK calls the game makes for local push notifications, SNS login and logout,
 * promotion and help screens, and in-app purchase. Each wrapper returns true when the SDK call
 * reports success. Many methods first check CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk.
 * When it is false, the push register, promotion and in-app methods return true without calling
 * the SDK, while the push-setting methods return false. Successful push registrations are recorded
 * in registeredLocalPushIdList, and the bulk on/off methods run saved time-table subjects or
 * running explores through the single register and unregister methods. Product codes map to store
 * item names in inappProductList, and full item ids are built as GetAppID() + "." + name.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;

namespace Corgi {
	public class CorgiHiveHelper : Singleton<CorgiHiveHelper> {	
		/// <summary>
		/// Ids of push notifications this helper has registered and not since unregistered, both
		/// time-table uniqueIDs and derived explore ids, in one list. Register methods check it to
		/// skip re-registering; it changes only after an SDK call reports success, or in Reset.
		/// </summary>
		private List<long> registeredLocalPushIdList = new List<long>();
		/// <summary>
		/// Set to true by ShowNotice before its SDK call and never set back to false here, so it
		/// stays true even when that call fails.
		/// </summary>
		public bool isStartShowNotice = false;
		/// <summary>
		/// Set to true only by ShowFullbanner (lower-case b); ShowFullBanner leaves it untouched.
		/// </summary>
		public bool isStartShowFullbanner = false;

		/// <summary>
		/// InAppPuarchase sets this to true before calling the SDK; apart from Reset, nothing here
		/// sets it back to false.
		/// </summary>
		public bool _isProcessingInAppPurchase = false;
		public string _processingInAppReceipt = string.Empty;
		public bool _isInAppPurchaseOk = false;
		public bool _isInAppResotreOk = false;

		/// <summary>
		/// Maps product code to store item name without the app id prefix. MakeInappProudctList
		/// fills it, UpdateInappProudctListFromDataSheet adjusts it, and the lookup methods read
		/// it.
		/// </summary>
		private Dictionary<int, string> inappProductList = new Dictionary<int, string>();

		public CorgiHiveHelper(){
		}
		
		/// <summary>
		/// Makes no SDK call, so it only clears the local purchase flags and push bookkeeping;
		/// notifications already registered are not unregistered by this.
		/// </summary>
		public void Reset(){
			_isProcessingInAppPurchase = false;
			_processingInAppReceipt = string.Empty;
			_isInAppPurchaseOk  = false;
			_isInAppResotreOk  = false;
			registeredLocalPushIdList.Clear();
		}

		public bool UnRegisterPushTimeTable(TimeTableSubject subject){
			if(subject == null)
				return false;

			// Not being logged in counts as nothing to undo, so it reports success without
			// touching the SDK or the list.
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;
			
			VelraRia.Error _error;
			if(VelraRia.Push.Unregister(new VelraRia.Parameter(){
				{"pushId", subject.uniqueID}
			}, out _error) == false){
				return false;
			}else{
				// The id is dropped only after the SDK reports success, so after a failed
				// unregister RegisterPushTimeTable still treats the subject as registered and
				// skips it.
				if(registeredLocalPushIdList.Contains(subject.uniqueID))
					registeredLocalPushIdList.Remove(subject.uniqueID);
			}
			
			return true;
		}

		public bool RegisterPushTimeTable(TimeTableSubject subject){
			if(subject == null)
				return false;

			// Only reserved subjects get a notification; SetPushOnOff_TimeTable relies on this to
			// pass every saved subject through unfiltered.
			if(!subject.IsReserved)
				return false;

			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			// Returning true here means already scheduled as far as this helper knows; no new SDK
			// call is made.
			if(registeredLocalPushIdList.Contains(subject.uniqueID))
            {
				return true;
            }				

			string title = GameDataString.GetString("PushTitleReserveTime");
			string message = string.Empty;
			// Material and normal guerilla types get different message templates; any other type
			// leaves message empty but is still registered.
			switch(subject.guerillaType){
			case GuerillaType.MATERIAL_01:
			case GuerillaType.MATERIAL_02:
			case GuerillaType.MATERIAL_03:
			case GuerillaType.MATERIAL_04:
				message = CorgiString.Format(GameDataString.GetString("pushMsgReserveMaterial"), subject.SubjectTitle);
				break;
			case GuerillaType.NORMAL_01:
			case GuerillaType.NORMAL_02:
			case GuerillaType.NORMAL_03:
				message = CorgiString.Format(GameDataString.GetString("pushMsgReserveGuerilla"), subject.SubjectTitle);
				break;
			}

			VelraRia.Error _error;
			// The subject's uniqueID is the push id, so UnRegisterPushTimeTable can cancel the
			// same notification, and subject.remainTime is passed unchanged as the delay.
			if(VelraRia.Push.Register(new VelraRia.Parameter(){
				{"pushId", subject.uniqueID},
				{"title", title},
				{"message", message},
				{"sound", string.Empty},
				{"type", "bar"},
				{"after", subject.remainTime}
			}, out _error) == false){
				return false;
			}else{
				if(registeredLocalPushIdList.Contains(subject.uniqueID) == false)
					registeredLocalPushIdList.Add(subject.uniqueID);
			}
			
			return true;
		}

		public bool UnRegisterPushDungeonExplore(long exploreCode){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			// The explore code must exist in static data before an id is derived; an unknown code
			// returns false without an SDK call.
			SpecExploreInfo exploreInfo = CorgiStaticData.Instance.GetExploreInfo(exploreCode);
			if(exploreInfo == null)
				return false;

			// The push id is the value derived by GetExploreId, not exploreCode itself; -1 means
			// no id could be derived.
			long resultExploreCode = CorgiLogicHelper.GetExploreId(exploreCode);
			if(resultExploreCode == -1)
				return false;

			VelraRia.Error _error;
			if(VelraRia.Push.Unregister(new VelraRia.Parameter(){
				{"pushId", resultExploreCode}
			}, out _error) == false){
				return false;
			}else{
				if(registeredLocalPushIdList.Contains(resultExploreCode))
					registeredLocalPushIdList.Remove(resultExploreCode);
			}
			
			return true;
		}

		public bool RegisterPushDungeonExplore(long exploreCode){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			if(registeredLocalPushIdList.Contains(exploreCode))
            {
				return true;
            }				

			SpecExploreInfo exploreInfo = CorgiStaticData.Instance.GetExploreInfo(exploreCode);
			if(exploreInfo == null)
				return false;

			// Derived the same way as in UnRegisterPushDungeonExplore, so registering and
			// unregistering the same exploreCode target one notification.
			long resultExploreCode = CorgiLogicHelper.GetExploreId(exploreCode);
			if(resultExploreCode == -1)
				return false;

			string title = GameDataString.GetString("PushTitleExploreDone");
			string message = CorgiString.Format(GameDataString.GetString("PushMsgExploreDone"), exploreInfo.name);
			// The delay comes from CalcExploreTime applied to the explore's exploreTime and is
			// widened to long for the "after" parameter.
			int time = CorgiLogicHelper.CalcExploreTime(exploreInfo.exploreTime);

			VelraRia.Error _error;
			if(VelraRia.Push.Register(new VelraRia.Parameter(){
				{"pushId", resultExploreCode},
				{"title", title},
				{"message", message},
				{"sound", string.Empty},
				{"type", "bar"},
				{"after", (long)time}
			}, out _error) == false){
				return false;
			}else{
				if(registeredLocalPushIdList.Contains(resultExploreCode) == false)
					registeredLocalPushIdList.Add(resultExploreCode);
			}
	
			return true;
		}

		//Push 수신 여부 설정
		public bool SetPushOnOff(bool isPush, bool isNotice, bool isNightNotice){
			// Unlike the register methods, this returns false when not logged in, so callers can
			// tell the setting was not applied.
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return false;

			VelraRia.Error _error;
			if(VelraRia.Push.Description(new VelraRia.Parameter(){
				{"usePush", isPush},
				{"useNotice", isNotice},
				{"useNight", isNightNotice}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}

			return true;
		}

		public bool SetPushOnOff(bool isPush, bool isNotice){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return false;

			// Same as the three-flag overload but sends no "useNight" key, so the night setting is
			// not part of this request.
			VelraRia.Error _error;
			if(VelraRia.Push.Description(new VelraRia.Parameter(){
				{"usePush", isPush},
				{"useNotice", isNotice}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}

		public bool Login(){
			VelraRia.Error _error;
			// Passing null parameters requests the SDK's default login; AutoLogin uses the same
			// call for the "platform" type.
			if(VelraRia.Sns.Login(null, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}	
		
		public void StartHiveSelectMode()
		{
			// Any earlier selector object is destroyed first. Unity defers Destroy to the end of
			// the frame, so the old and new objects exist together briefly.
			GuestHiveSelect copy = UnityEngine.Object.FindObjectOfType<GuestHiveSelect>();
			if (copy != null)
			{
				UnityEngine.Object.Destroy(copy.gameObject);
			}
			
			// The component is added through the GameObject constructor, so GetComponent on the
			// next lines finds it at once.
			GameObject go = new GameObject("hiveSelect", typeof(GuestHiveSelect));
			if (null != go)
			{
				GuestHiveSelect hiveSelect = go.GetComponent<GuestHiveSelect>();
				hiveSelect.StartHiveSelect();
			}
		}
		
		public void StartInappRestoreMode()
		{
			// Same pattern as StartHiveSelectMode: remove any existing restore object, then create
			// a new "hiveInappRestore" object and start it.
			HiveInappRestore copy = UnityEngine.Object.FindObjectOfType<HiveInappRestore>();
			if (copy != null)
			{
				UnityEngine.Object.Destroy(copy.gameObject);
			}
			
			GameObject go = new GameObject("hiveInappRestore", typeof(HiveInappRestore));
			if (null != go)
			{
				HiveInappRestore hiveSelect = go.GetComponent<HiveInappRestore>();
				hiveSelect.StartInappRestore();
			}
		}
		
		
		public bool LoginSelect(VelraRia.Parameter currentData, VelraRia.Parameter usedData){
			// Each data block is paired with its vid from CommonModuleDelegate, the current one
			// and the used one, and both are sent together in one "select" login.
			VelraRia.Parameter currentParam = new VelraRia.Parameter()
			{
				{"vid", CommonModuleDelegate.currentVid},
				{"data", currentData}
			};
			VelraRia.Parameter usedParam = new VelraRia.Parameter()
			{
				{"vid", CommonModuleDelegate.usedVid},
				{"data", usedData}
			};
			
			//select type 로그인 방식
			VelraRia.Error _error;
			if(VelraRia.Sns.Login(new VelraRia.Parameter(){
				{"type", "select"},
				{"currentVidData", currentParam},
				{"usedVidData", usedParam}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
		
		//게스트 로그인
		public bool GuestLogin(){
			VelraRia.Error _error;
			if(VelraRia.Sns.Login(new VelraRia.Parameter(){
				{"type", "guest"}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
		
		public bool Logout(VelraRia.CompletionHandler handler){
			// The handler argument is not passed to the SDK; when not logged in to the game server
			// this returns true without logging out.
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			Debug.Log("Logout");
			VelraRia.Error _error;
			if(VelraRia.Sns.Logout(new VelraRia.Parameter(), out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
		
		//마지막으로 로그인한 타입으로 로그인
		public bool AutoLogin(string authType){
			VelraRia.Error _error;
			// "platform" uses the default login and "guest" the guest login. Any other value,
			// including null, makes no SDK call and returns true.
			if(authType != null && authType.Equals("platform"))
			{
				if(VelraRia.Sns.Login(null, out _error) == false)
				{	
					CommonModuleDelegate.Log(_error);
					return false;
				}				
			}
			else if(authType != null && authType.Equals("guest"))
			{
				if(VelraRia.Sns.Login(new VelraRia.Parameter(){
					{"type", "guest"}
				}, out _error) == false){
					CommonModuleDelegate.Log(_error);
					return false;
				}
				
			}	

			return true;
		}						
		
		public bool HiveHome(){
			VelraRia.Error _error;
			// Opens the SDK "home" screen; there is no login check, so it can be called before
			// game-server login.
			if(VelraRia.Sns.Show(new VelraRia.Parameter(){
				{"type", "home"}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
		
		public bool ShowCustomWebView()
		{
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			// The additionalInfo JSON from MakeJsonCurrentServerParam tells the web view which
			// server the player is on.
			VelraRia.Parameter param = new VelraRia.Parameter()
			{
				{"type", "customWebview"},
				{"viewId", 300001},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowCustomWebView");
			
			return true;
		}
		
		public bool ShowNotice(bool isForced){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			// The flag is raised before the SDK call, so it is already true if the call fails.
			isStartShowNotice = true;
			VelraRia.Parameter param = new VelraRia.Parameter(){
				{"type", "notice"},
				{"forced", isForced},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowNotice");
			
			return true;
		}

		public bool ShowFullbanner(){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;
			
			isStartShowFullbanner = true;
			// Sends forced false and sets isStartShowFullbanner; ShowFullBanner below sends the
			// same type with no "forced" key and sets no flag.
			VelraRia.Parameter param = new VelraRia.Parameter(){
				{"type", "fullBanner"},
				{"forced", false},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowNotice");
			
			return true;
		}
		
		public bool ShowEvent(){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			// Unlike the notice and full-banner calls, the event promotion always goes out with
			// forced true.
			VelraRia.Parameter param = new VelraRia.Parameter(){
				{"type", "event"},
				{"forced", true},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowEvent");
			
			return true;			
		}
		
		public bool ShowFullBanner(){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			VelraRia.Parameter param = new VelraRia.Parameter(){
				{"type", "fullBanner"},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowFullBanner");
			
			return true;			
		}
		
		public bool ShowOfferwall(){
			// Has no login check, unlike the other promotion methods, so it calls the SDK in every
			// state.
			VelraRia.Parameter param = new VelraRia.Parameter(){
				{"type", "offerwall"},
				{"additionalInfo", MakeJsonCurrentServerParam()}
			};
			Debug.Log(MiniJSON.Json.Serialize(param));

			VelraRia.Error _error;
			if(VelraRia.Promotion.Show(param, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			Debug.Log("ShowOfferwall");
			
			return true;			
		}
		
		public bool ShowTerms(){
			VelraRia.Error _error;
			// Terms go through VelraRia.Social.Show, while home, inquiry and FAQ use
			// VelraRia.Sns.Show.
			if(VelraRia.Social.Show(new VelraRia.Parameter(){
				{"type", "terms"}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
		
		public bool ShowInquriy(){
			Debug.Log("ShowInquriy()");
			
			VelraRia.Error _error;
			// Failures here and in ShowFAQ go to Debug.Log instead of CommonModuleDelegate.Log.
			if(VelraRia.Sns.Show(new VelraRia.Parameter(){
				{"type", "inquiry/inquire"}
			}, out _error) == false){
				Debug.Log("error ShowInquriy()");
				Debug.Log(_error);
				return false;
			}
			
			return true;
		}
		
		public bool ShowFAQ(){
			Debug.Log("ShowFAQ()");
			
			VelraRia.Error _error;
			if(VelraRia.Sns.Show(new VelraRia.Parameter(){
				{"type", "faq"}
			}, out _error) == false){
				Debug.Log("error ShowFAQ()");
				Debug.Log(_error);
				return false;
			}
			
			return true;
		}
		
		//local shop에서 인앱 완료
		public bool InAppFinish(){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			Debug.Log("InAppFinish");
			
			VelraRia.Error _error;
			// Always reports isPurchaseSuccess true; there is no path that reports a failed
			// purchase.
			if(VelraRia.Inapp.Finish(new VelraRia.Parameter(){
				{"isPurchaseSuccess", true}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
				
		//인앱 리스토어
		public bool InAppRestore(){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			Debug.Log("InAppRestore");
			
			// Cleared before the SDK call; nothing in this class sets it to true.
			_isInAppResotreOk = false;
			VelraRia.Error _error;
			if(VelraRia.Inapp.Restore(null, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}
				
		//인앱 유저 결제페이지 시작
		public bool InAppPuarchase(string pid){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return true;

			Debug.Log("InAppPuarchase : " + pid);
			
						
			// The previous receipt and result flag are cleared and a purchase is marked in
			// progress before the SDK call. If the call fails, _isProcessingInAppPurchase stays
			// true.
			_processingInAppReceipt = string.Empty;
			_isInAppPurchaseOk = false;
			_isProcessingInAppPurchase = true;
			
			VelraRia.Error _error;
			if(VelraRia.Inapp.Purchase(new VelraRia.Parameter(){
				{"pid", pid}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}
			
			return true;
		}

		public void UpdateInappProudctListFromDataSheet()
		{
			// Gem products only overwrite codes already in the map and are ignored otherwise, so
			// MakeInappProudctList has to run first for gem ids to take effect. Entries with an
			// empty inAppID are skipped.
			List<SpecShopProductGemInfo> gemInfoList = CorgiLogicHelper.GetShopProductGemInfoList();
			foreach(var info in gemInfoList)
			{
				if(string.IsNullOrEmpty(info.inAppID))
				{
					continue;
				}

				if(inappProductList.ContainsKey(info.productCode))				
					inappProductList[info.productCode] = info.inAppID;				
			}

			List<SpecShopPackageInfo> packageInfoList = CorgiLogicHelper.GetShopPackageInfoList();
			foreach(var info in packageInfoList)
			{
				if(string.IsNullOrEmpty(info.inAppID))
				{
					continue;
				}

				// Package products are overwritten or added, so package codes missing from the
				// fixed table still get entries.
				if(inappProductList.ContainsKey(info.productCode))				
					inappProductList[info.productCode] = info.inAppID;
				else
					inappProductList.Add(info.productCode, info.inAppID);
			}
		}
		
		public void MakeInappProudctList()
		{
			// Clearing first discards any values from UpdateInappProudctListFromDataSheet, so
			// calling this afterwards reverts those codes to the fixed names.
			inappProductList.Clear();			
			inappProductList.Add(1,		"monthsubscription");
			inappProductList.Add(2,		"30gems");
			inappProductList.Add(3,		"50gems");
			inappProductList.Add(4,		"105gems");
			inappProductList.Add(5,		"330gems");
			inappProductList.Add(6,		"660gems");
			inappProductList.Add(7,		"1300gems");
			inappProductList.Add(20001,	"special1_1");
			inappProductList.Add(20002,	"special1_2");
			inappProductList.Add(20003,	"special1_3");
			inappProductList.Add(20004,	"special2_1");
			inappProductList.Add(20005,	"special2_2");
			inappProductList.Add(20006,	"special2_3");
			inappProductList.Add(10001,	"special3_1");
			inappProductList.Add(10002,	"special3_2");
			inappProductList.Add(10003,	"special3_3");
			inappProductList.Add(10004,	"special4_1");
			inappProductList.Add(10005,	"special4_2");
			inappProductList.Add(10006,	"special4_3");
			inappProductList.Add(10007,	"special5_1");
			inappProductList.Add(10008,	"special5_2");
			inappProductList.Add(10009,	"special5_3");
			inappProductList.Add(10010,	"special6_1");
			inappProductList.Add(10011,	"special6_2");
			inappProductList.Add(10012,	"special6_3");
		}
		
		public List<int> FindProductCodeByPid(string pid)
		{
			List<int> productCodeResut = new List<int>();
			// Checks every entry, and several codes may share a name, so the result can hold more
			// than one code. It is empty when nothing matches. For example, pid GetAppID() +
			// ".30gems" yields [2].
			foreach(KeyValuePair<int, string> kvp in inappProductList)
			{
				string findPid = string.Format("{0}.{1}", GetAppID(), kvp.Value);
				if(findPid == pid)
					productCodeResut.Add(kvp.Key);
			}
			
			return productCodeResut;
		}
		
		//dictionary의 value(inappropduct list)에 있는 string을 리턴함
		public string GetInAppItemName(int productCode)
		{
			// Unknown codes give null rather than throwing.
			if(inappProductList.ContainsKey(productCode))
				return inappProductList[productCode];
			
			return null;
		}
		
		//인앱용 아이템 아이디를 리턴
		//App 아이디 + dictionary의 value(inappropduct list)에 있는 string
		public string GetInAppItemId(int productCode)
		{
			// Full store id is the app id, a dot, then the item name; for code 3 that is
			// GetAppID() + ".50gems".
			string appId = GetAppID();
			string inAppItemName = GetInAppItemName(productCode);

			return CorgiString.Format("{0}.{1}", appId, inAppItemName);
		}

		public string GetAppID()
		{
			// Always returns the same fixed string, which prefixes every item id built by
			// GetInAppItemId and matched by FindProductCodeByPid.
			string appId = string.Empty;

			appId = "YOUR_HIVE_APP_ID";
			return appId;
		}

		public string GetInAppFormatedString(int productCode)
		{
			// Builds the full item id and asks CommonModuleDelegate for its formatted string; an
			// empty id gives null.
			string productKey = GetInAppItemId(productCode);
			if(productKey.Length > 0)
				return CommonModuleDelegate.GetInAppItemFormatedString(productKey);
			
			return null;
		}

		//설정 푸시 진동 설정
		public bool SetPushVibrate(bool isOn){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return false;

			Debug.Log("SetPushVibrate : " + isOn.ToString());

			VelraRia.Error _error;
			// Sends only the "vibrate" key, leaving the other push settings as they were.
			if(VelraRia.Push.Description(new VelraRia.Parameter(){
				{"vibrate", isOn}
			}, out _error) == false){
				CommonModuleDelegate.Log(_error);
				return false;
			}

			return true;
		}

		//원정푸쉬 on/off 설정
		public bool SetPushOnOff_Explore(bool isOn)
        {
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return false;

			Debug.Log("SetPushOnOff_Explore : " + isOn.ToString());

			// Each running explore is registered or unregistered individually. Per-item results
			// are ignored, so this returns true whenever the login check passes.
			List<long> processExploreInfoCodeList = Player.Instance.GetProcessExploreInfoCodeList();
			if(processExploreInfoCodeList != null){
				foreach(var code in processExploreInfoCodeList){
					if(isOn){
						RegisterPushDungeonExplore(code);
					}else{
						UnRegisterPushDungeonExplore(code);
					}

					Debug.Log("UnRegisterPushDungeonExplore : " + code.ToString());
				}
			}

			return true;
		}

		//예약푸쉬 on/off 설정
		public bool SetPushOnOff_TimeTable(bool isOn){
			if(!CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return false;

			// Null subjects are skipped here, and RegisterPushTimeTable itself skips unreserved
			// subjects, so only reserved ones are scheduled when turning on.
			List<TimeTableSubject> timeTableSujectList = TimeTableManager.Instance.GetSavedTimeTableSubjectList();
			if(timeTableSujectList != null){
				for(int i = 0; i < timeTableSujectList.Count; i++){
					TimeTableSubject subject = timeTableSujectList[i];
					if(subject != null){
						if(isOn){
							RegisterPushTimeTable(subject);
						}else{
							UnRegisterPushTimeTable(subject);
						}
					}
				}
			}

			return true;
		}

		public string MakeJsonCurrentServerParam()
		{
			// The name is read first, but it is only used in the final branch, where a null name
			// would throw at Replace.
			string serverName = CorgiClient.Instance.CurrServerName;

			// Asia is checked before global. Other servers send their name with " SERVER" removed,
			// for example "EU 1 SERVER" becomes "EU 1". In every case the result is a JSON object
			// with a single "server" field.
			if(CorgiClient.Instance.IsAsiaServer){
				JSONObject selectServer = new JSONObject();
				selectServer.AddField("server", "ASIA");

				return selectServer.print();
			}else if(CorgiClient.Instance.IsGlobalServer){
				JSONObject selectServer = new JSONObject();
				selectServer.AddField("server", "GLOBAL");

				return selectServer.print();
			}else{
				JSONObject selectServer = new JSONObject();

				serverName = serverName.Replace(" SERVER", string.Empty);			
				selectServer.AddField("server", serverName);
				
				return selectServer.print();
			}
		}
		
		public string ConvertCurrenySymbol(string currenyCode, double price)
		{
			// Walks all specific cultures in enumeration order and formats with the first whose
			// RegionInfo currency symbol is exactly equal to the argument, compared
			// case-sensitively. Separators and symbol placement therefore follow that first match;
			// when nothing matches it returns "?".
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
			foreach (var culture in cultures)
			{
				var region = new RegionInfo(culture.LCID);

				if  (region.CurrencySymbol == currenyCode)
				{
					return price.ToString("C", culture);
				}
			}

			return "?";
		}
		
	}
}
