/*
 * Drives the login screen, from first touch to loading the main scene, through two paths: a
 * dev-test path that signs in with a typed user id and server pick, and a Hive path that waits on
 * CommonModuleDelegate flags, checks whether the Hive account exists on the game server, and
 * either signs in or signs up after a nickname prompt. Most steps are coroutines that poll
 * singleton flags set by request callbacks, such as isLogined, _cachedUserCheckExitsInHive and
 * isHiveAuthGameServerLoginOk, so callbacks and coroutines pass state through those fields rather
 * than return values. Every successful sign-in ends in OnLoginCallback, which fills the Player and
 * managers from the response and then runs ProcessLoadMainScene to load scene0_main, character
 * models and the worldmap. Update copies status and progress text from the static data manager and
 * CorgiClient every frame, so most steps report progress by writing CorgiClient.progressDesc.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;

using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.UI
{
	public class LoginPopup : PopupBase
	{
		/// <summary>
		/// PlayerPrefs key under which OnLoginCallback saves the typed id after a successful login;
		/// ShowDevTestLogin reads it back to prefill idInput.
		/// </summary>
		const string KEY_CURRENT_ID = "KEY_CURRENT_ID";
		/// <summary>
		/// Stays empty until OnUserGetXignCodeSeedCallback stores the server's seed;
		/// CrtCheckXignCodeRepackaging polls for a non-empty value.
		/// </summary>
		public string xigncodeSeed = string.Empty;
		
		public NicknamePopup nicknamePopup;
		public UIPopupList serverAddrPopupList;
		public UIInput idInput;
		
		public GameObject serverPopupList;
		public GameObject userIdInputEdit;
		public UILabel labelStatusDesc;
		public UILabel labelProgressDesc;
		public UIButton touchTheScreenButton;
		public UIButton hiveButton;
		public UIButton guestButton;
		public UIButton offerwallButton;		
		/// <summary>
		/// Shown and hidden together with the server list and id input by ShowDevTestLogin.
		/// </summary>
		public List<UIButton> devButtons = new List<UIButton>();
		
		[SerializeField]
		private ChangeNicknamePopup m_uiChangeNicknamePopup;
		[SerializeField]
		private SelectAccountPopup m_uiSelectAccountPopup;
		[SerializeField]
		private Dialog m_uiDialog;
		
		public string StatusDesc
		{
			get
			{
				if (labelStatusDesc != null)
					return labelStatusDesc.text;
				return null;
			}
			set
			{
				if (labelStatusDesc != null)
					labelStatusDesc.text = value;
			}
		}

		/// <summary>
		/// Write-only view of the progress label that ignores empty strings, so assigning
		/// string.Empty leaves the old text in place; code that must clear the label writes
		/// labelProgressDesc.text directly.
		/// </summary>
		public string ProgressDesc
		{ 
			set
			{
				if(value.Length == 0)
					return;
				
				if( labelProgressDesc != null)
					labelProgressDesc.text = value;
			}
		}
		
		/// <summary>
		/// Selects the branch in ShowStartLoginPopup; Awake sets it to true, so as shown the touch
		/// button leads to StartHiveAuthMode.
		/// </summary>
		private bool isHiveAuthMode = false;

		/// <summary>
		/// Null means the existence check is still pending; ProcessGameLoginWithHiveAuth clears it
		/// before each request and polls until the callback fills it.
		/// </summary>
		private Corgi.Protocol.UserCheckExitsInHive _cachedUserCheckExitsInHive = null;

		/// <summary>
		/// Hides both labels and every login control; they appear only once the login flow reaches
		/// the step that needs them.
		/// </summary>
		protected override void Awake()
		{
			isHiveAuthMode = true;
			if (labelStatusDesc != null)
				labelStatusDesc.gameObject.SetActive(false);
			if (labelProgressDesc != null)
				labelProgressDesc.gameObject.SetActive(false);

			Singleton<OptionManager>.Instance.CheckInstance();
			Singleton<StaticDataManager>.Instance.CheckInstance();
		
			// When the Player already has an Id the popup removes itself and returns before
			// base.Awake, so none of the base setup or the hiding below runs.
			if(Singleton<Player>.Instance.Id != null)
			{
				gameObject.SetActive(false);
				Destroy(gameObject);
				return;
			}
			
			_uiWidgetType = UIWidgetType.LoginPopup;
			base.Awake();
			
			ShowHiveLoginButton(false);
			ShowGuestLoginButton(false);
			ShowDevTestLogin(false);
			ShowNicknamePopup(false);
			ShowTouchTheScreen(false);
		}
		
		protected override void Start()
		{
			GameLauncher.PrintStopWatch("LoginPopup Start");
			
			// Same guard as Awake, so a popup of an already logged-in player does no further
			// setup.
			if(Singleton<Player>.Instance.Id != null)
				return;
			
			base.Start();

			StatusDesc = string.Empty;
			// The ProgressDesc setter ignores empty strings, so this assignment has no effect; the
			// direct write below is what clears the label.
			ProgressDesc = string.Empty;
			
			if (labelProgressDesc != null)
				labelProgressDesc.text = string.Empty;
		}
			
		void OnLog(string str)
		{
			Debug.Log(str);
		}

		/// <summary>
		/// Logs the message and restarts the game phase.
		/// </summary>
		void OnFailed(string str)
		{
			Debug.Log(str);
			Singleton<GamePhaseManager>.Instance.Restart();
		}

		/// <summary>
		/// Copies shared status text each frame; because the ProgressDesc setter skips empty
		/// values, text written directly to ProgressDesc stays visible only while
		/// CorgiClient.progressDesc is empty.
		/// </summary>
		void Update()
		{
			StatusDesc = Singleton<StaticDataManager>.Instance.statusDesc;
			ProgressDesc = Singleton<CorgiClient>.Instance.progressDesc;
		}

		/// <summary>
		/// Loads the build version, version info and connect info in that order, stopping with a
		/// logged error if any step reports an error string, then shows the dev-test controls and
		/// opens the popup if it is closed.
		/// </summary>
		public IEnumerator StartDevTestMode()
		{
			CorgiVersion.LoadBuildVersion();			
			yield return StartCoroutine(CorgiVersion.CrtLoadVersionInfo());
			if (CorgiVersion.strErr != null)
			{
				Debug.LogError("LoadVersionInfo Failed");
				yield break;
			}
			
			yield return StartCoroutine(Singleton<CorgiClient>.Instance.CrtLoadConnectInfo());
			if (Singleton<CorgiClient>.Instance.strConnectInfoErr != null)
			{
				Debug.LogError("LoadConnectInfo Failed");
				yield break;
			}
			
			ShowTouchTheScreen(false);
			ShowDevTestLogin(true);
			if (!IsOpen)
				Open();
		}

		/// <summary>
		/// Hive entry point: reports the chosen server, makes sure static data is loaded, then
		/// either auto-logs in and runs the game-server login itself, or shows the login buttons
		/// and waits for their handlers; it finishes only once a Hive sign-in on the game server
		/// has succeeded.
		/// </summary>
		private IEnumerator StartHiveAuthMode()
		{
			Debug.Log("CurrentServerIndex : " + Singleton<CorgiClient>.Instance.CurrServerIndex.ToString());
			Debug.Log("set gameserver : " + Singleton<CorgiClient>.Instance.CurrServerAddress);
			Singleton<CorgiClient>.Instance.progressDesc = "gameserver is " + Singleton<CorgiClient>.Instance.CurrServerAddress;

			yield return 0;
		
			// Started by name so the callee can stop itself by name when data is already present.
			if (!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
				yield return StartCoroutine("LoadStaticDataFromServer");
			
			Debug.Log("check autologin");
			if(CommonModuleDelegate.isAutoLogin)
			{
				Singleton<CorgiClient>.Instance.progressDesc = "hive auto login...";
				yield return 0;
				
				// Auto login is triggered only if not yet logged in; either way the loop below
				// waits for the isLogined flag.
				if(CommonModuleDelegate.isLogined == false)
				{
					Debug.Log("autologin...");
					Singleton<CorgiHiveHelper>.Instance.AutoLogin(CommonModuleDelegate.authType);
					
					while(CommonModuleDelegate.isLogined == false)
						yield return true;
				
				}
				
				// Started by name so OnClickHiveLoginButton can stop this run before starting a
				// new one.
				yield return StartCoroutine("ProcessGameLoginWithHiveAuth");
			}
			else
			{
				// An already authorized account gets only the Hive button; otherwise the player
				// may choose Hive or guest login.
				if( CommonModuleDelegate.isAuthorized == true )
				{
					Debug.Log("hive login..");
					ShowHiveLoginButton( true );
					ShowGuestLoginButton( false );
				}
				else
				{
					Debug.Log("select hive login or guest login...");
					ShowHiveLoginButton( true );
					ShowGuestLoginButton( true );
				}
				
				Singleton<CorgiClient>.Instance.progressDesc = "select hive login or guest login...";
				yield return null;

				// The button handlers set isLogined and start ProcessGameLoginWithHiveAuth
				// themselves; this coroutine only waits for the outcome.
				while(CommonModuleDelegate.isLogined == false)
					yield return true;
				
				Debug.Log("hive login ok");
				
				ShowHiveLoginButton( false );
				ShowGuestLoginButton( false );
				ShowDevTestLogin(false);
			}
			
			Singleton<CorgiClient>.Instance.progressDesc = "check gameserver login...";			
			// Set by OnUserHiveSigninCallback, so this wait ends only after a successful
			// game-server sign-in.
			while(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk == false)
				yield return true;
			
			Singleton<CorgiClient>.Instance.progressDesc = "hive&gameserver logined.";
			yield return null;
		}
					
		#region UserCheckExitsInHive
		/// <summary>
		/// Caches the typed response only when the request succeeded; the waiting loop in
		/// ProcessGameLoginWithHiveAuth watches this field.
		/// </summary>
		void OnUserCheckExitsInHiveCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				Debug.Log("OnUserCheckExitsInHiveCallback : false");
				return;
			}

			Debug.Log("OnUserCheckExitsInHiveCallback");
			_cachedUserCheckExitsInHive = req as Protocol.UserCheckExitsInHive;
		}
		#endregion
		
		#region UserHiveSignup
		/// <summary>
		/// Runs after the post-signup signature check and signs the new account in with the Hive
		/// vid and session key; the checksum argument is not sent.
		/// </summary>
		void OnHiveCheckSignature(string checksum)
		{
			string vid	= CommonModuleDelegate.vid;
			string sk	= CommonModuleDelegate.sessionKey;
			Singleton<CorgiClient>.Instance.Request(new Protocol.UserSigninHive(string.Empty, vid, sk, OnUserHiveSigninCallback));
		}
		
		/// <summary>
		/// On failure the nickname state is reset and the whole Hive login runs again, which
		/// repeats the existence check and, for an account still missing, asks for a nickname
		/// again.
		/// </summary>
		void OnUserHiveSignupCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				Debug.Log("error OnUserHiveSignupCallback");
				Singleton<CorgiUserInfo>.Instance.isNicknameOk = false;
				Singleton<CorgiUserInfo>.Instance.useNickname = null;
				StartCoroutine("ProcessGameLoginWithHiveAuth");
				return;
			}
			
			Debug.Log("OnUserHiveSignupCallback");			
			CorgiAnalyticsSdkHelper.SetEventUserRegister();
			// Signup does not log the user in: the signature check continues into
			// OnHiveCheckSignature, which sends the sign-in request.
			Singleton<CorgiLVLHelper>.Instance.CheckSignature(OnHiveCheckSignature);
			CorgiTrackingHelper.SetEventUserRegister();
		}
		#endregion

		#region UserHiveSignIn
		void OnUserHiveSigninCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				Debug.Log("error OnUserHiveSigninCallback");
				return;
			}

			Debug.Log("OnUserHiveSigninCallback");
			// Releases the wait at the end of StartHiveAuthMode before handing the response to the
			// shared login handling.
			Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk= true;
			OnLoginCallback(req);
		}
		#endregion
	
		/// <summary>
		/// Maps the selected popup text back to its position in the list and stores it as the
		/// current server index; if no item matches, the index keeps its old value.
		/// </summary>
		public void OnSelectServer()
		{
			if(serverAddrPopupList != null)
			{
				for(int i = 0; i < serverAddrPopupList.items.Count; i ++)
				{
					string t = serverAddrPopupList.items[i] as string;
					if(t.Equals(serverAddrPopupList.value))
					{
						Singleton<CorgiClient>.Instance.CurrServerIndex = i;
						break;
					}
				}
			}
		}
		
		public void EnableServerPopupList(bool enable)
		{
			if (serverAddrPopupList != null)
				serverAddrPopupList.enabled = enable;
		}		
		
		/// <summary>
		/// Toggles the server list, id input and dev buttons together; when shown, the list is
		/// refilled from CorgiClient and the id input gets the last successfully used id.
		/// </summary>
		public void ShowDevTestLogin(bool isShow)
		{
			serverPopupList.SetActive(isShow);
			userIdInputEdit.SetActive(isShow);

			if (isShow)
			{
				EnableServerPopupList(isShow);
				if(serverAddrPopupList != null)
				{
					serverAddrPopupList.items = Singleton<CorgiClient>.Instance.GetServerList();
					
					// The current index is applied only when it lies inside the list, so a shorter
					// server list leaves the popup's value unchanged.
					if(serverAddrPopupList.items.Count > Singleton<CorgiClient>.Instance.CurrServerIndex)
						serverAddrPopupList.value = serverAddrPopupList.items[Singleton<CorgiClient>.Instance.CurrServerIndex] as string;
				}
				
				if(idInput != null)
				{
					idInput.isSelected = true;
					idInput.value = PlayerPrefs.GetString(KEY_CURRENT_ID);
				}
			}
			
			foreach (UIButton item in devButtons)
			{
				item.gameObject.SetActive(isShow);
			}
		}
		
		public void ShowTouchTheScreen(bool isShow)
		{
			if (touchTheScreenButton != null)
				touchTheScreenButton.gameObject.SetActive(isShow);
		}
		
		public void ShowHiveLoginButton(bool isShow)
		{
			if (hiveButton != null)
				hiveButton.gameObject.SetActive(isShow);
		}
		
		public void ShowGuestLoginButton(bool isShow)
		{
			if (guestButton != null)
				guestButton.gameObject.SetActive(isShow);
		}

		public void ShowNicknamePopup(bool isShow)
		{
			if(nicknamePopup != null)
			{
				if(isShow == true)
				{
					nicknamePopup.Open();
				}
				else
				{
					nicknamePopup.Close();
				}
			}
		}
		
		/// <summary>
		/// Hides every login control and locks the server list before the request so the user
		/// cannot start a second login or change servers mid-request.
		/// </summary>
		public void OnClickLoginButton()
		{
			ShowDevTestLogin(false);
			ShowHiveLoginButton(false);
			ShowGuestLoginButton(false);
			EnableServerPopupList(false);

			// Stores the selected server index before any request is sent.
			OnSelectServer();
			
			StartCoroutine("LoadStaticDataFromServerAndLogin");		
		}
		
		/// <summary>
		/// Same preparation as the login button, but the coroutine signs up first and logs in only
		/// if signup succeeds.
		/// </summary>
		public void OnClickJoinButton()
		{
			ShowDevTestLogin(false);
			ShowHiveLoginButton(false);
			ShowGuestLoginButton(false);
			EnableServerPopupList(false);
			
			OnSelectServer();

			StartCoroutine("LoadStaticDataFromServerAndJoin");		
		}
		
		IEnumerator LoadStaticDataFromServerAndLogin()
		{
			if (!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
				yield return StartCoroutine("LoadStaticDataFromServer");
			
			// Continues into RequestLogin, signature check, UserSignin and finally
			// OnLoginCallback.
			RequestLogin(idInput.value);
		}
					
		IEnumerator LoadStaticDataFromServerAndJoin()
		{
			yield return 0;
			
			if (!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
				yield return StartCoroutine("LoadStaticDataFromServer");
			
			RequestJoin(idInput.value);
		}		
		
		/// <summary>
		/// Loads static data in three ordered stages, check, download and load, then waits for the
		/// manager to report completion, logs the elapsed real time and marks the loading screen
		/// finished.
		/// </summary>
		IEnumerator LoadStaticDataFromServer()
		{
			GameLauncher.PrintStopWatch("LoadStaticDataFromServer Start");
			
			// When data is already loaded it stops the coroutines running under this name, so the
			// download stages are skipped.
			if (Singleton<StaticDataManager>.Instance.IsLoadCompleted)
			{
				StopCoroutine("LoadStaticDataFromServer");
				yield return 0;	
			}

			Singleton<StaticDataManager>.Instance.SetCallback(OnDataGetCompleted);

			float loginStartTime = Time.realtimeSinceStartup;

			yield return StartCoroutine(Singleton<StaticDataManager>.Instance.AsyncCheckBinaryData());
			yield return StartCoroutine(Singleton<StaticDataManager>.Instance.AsyncWWWDownloadBinaryData());
			yield return StartCoroutine(Singleton<StaticDataManager>.Instance.AsyncLoadBinaryData());
		
			// The stages may return before loading is complete, so completion is polled frame by
			// frame.
			while(Singleton<StaticDataManager>.Instance.IsLoadCompleted == false)
			{
				yield return 0;
			}

			float loginEndtime = Time.realtimeSinceStartup;
			Debug.Log("LoadStaticDataFromServer : " + (loginEndtime - loginStartTime).ToString());
			
			Singleton<CorgiClient>.Instance.UseProgress = false;
			UIGameStartLoading.instance.SetState(UIGameStartLoading.eState.E_FINISHED);
			yield return null;
			
			GameLauncher.PrintStopWatch("LoadStaticDataFromServer End");
		}

		/// <summary>
		/// Picks the first spec entry whose deviceModel is a substring of the device's model, so
		/// list order decides ties; for example an entry "AB1" would match a device reporting
		/// "AB12". With no match the graphic quality is left unchanged.
		/// </summary>
		private void OnSetDefaultGraphicQuality()
		{
			string deviceModel							= SystemInfo.deviceModel;
			List<SpecDefaultGraphicQuality> specList	= CorgiLogicHelper.GetSpecDefaultGraphicQuality();
			
			foreach(SpecDefaultGraphicQuality item in specList)
			{
				if(deviceModel.Contains(item.deviceModel))
				{
					Singleton<OptionManager>.Instance.SetDefaultGraphicQuality(item.graphicQuality);
					break;
				}
			}
		}
		
		private void OnDataGetCompleted()
		{
			
		}

		/// <summary>
		/// Holds the id between RequestLogin and OnCheckSignature, because the signature callback
		/// receives only a checksum.
		/// </summary>
		string keepedUserId;
		void OnCheckSignature(string checksum)
		{
			var client = Singleton<CorgiClient>.Instance;

			client.Request(new UserSignin(keepedUserId, OnLoginCallback));
		}
		
		/// <summary>
		/// Login is two steps: the signature check first, then OnCheckSignature sends UserSignin
		/// with the stored id.
		/// </summary>
		private void RequestLogin(string userID)
		{
			GameLauncher.PrintStopWatch("LoginPopup RequestLogin");

			keepedUserId	= userID;
			Singleton<CorgiLVLHelper>.Instance.CheckSignature(OnCheckSignature);
		}

		private void RequestJoin(string userID)
		{
			var client = Singleton<CorgiClient>.Instance;
			
			client.Request(new UserSignup(userID, OnJoinCallback));
		}
		
		/// <summary>
		/// Lets the player choose between duplicate accounts, waits until the selection popup
		/// closes, then restarts the game phase rather than continuing to the main scene.
		/// </summary>
		IEnumerator OnCrtVidSelect()
		{
			if(Singleton<Player>.Instance.vidDuplicationInfo.isValid)
			{
				m_uiSelectAccountPopup.Open();
				m_uiSelectAccountPopup.Set(Singleton<Player>.Instance.vidDuplicationInfo);
			}
			
			yield return 0;
			while(m_uiSelectAccountPopup.IsOpen)
			{
				yield return 0;
			}
			
			yield return 0;
			Singleton<GamePhaseManager>.Instance.Restart();
		}
		
		/// <summary>
		/// Prefills the nickname popup with the current name, waits until it closes, then restarts
		/// the game phase.
		/// </summary>
		IEnumerator OnCrtChangeNickname()
		{
			if(Singleton<Player>.Instance.needChangeNickname)
			{
				m_uiChangeNicknamePopup.Open();
				m_uiChangeNicknamePopup.nicknameInput.value = Singleton<Player>.Instance.Nickname;
			}
			
			while(m_uiChangeNicknamePopup.IsOpen)
			{
				yield return 0;
			}
			
			yield return 0;
			Singleton<GamePhaseManager>.Instance.Restart();
		}
		
		/// <summary>
		/// Shared end of every sign-in path. Responses arriving after the Player already has an Id
		/// are ignored.
		/// </summary>
		private void OnLoginCallback(CorgiRequest req)
		{
			if(Singleton<Player>.Instance.Id != null)
				return;

			JSONObject json = req.Response; 

			string code = CorgiJson.ParseString(json["status"], "code");
			if(code == "ok")
			{
				// On success the typed id is saved for the next dev login and the server clock
				// values, user id and auth token are stored before the Player is built from the
				// result.
				GameLauncher.WriteMcc();

				PlayerPrefs.SetString(KEY_CURRENT_ID, idInput.value);
				PlayerPrefs.Save();
				
				CorgiTime.pastResetServerTimestamp	= CorgiJson.ParseLong(json["result"], "pastResetTimestamp");
				CorgiTime.resetServerTimestamp		= CorgiJson.ParseLong(json["result"], "resetTimestamp");
				CorgiTime.serverTimestamp			= CorgiJson.ParseLong(json["result"], "serverTimestamp");
				CorgiTime.serverTimeZone			= CorgiJson.ParseDouble(json["result"], "serverTimeZone");
				
				Singleton<CorgiUserInfo>.Instance.userId	= CorgiJson.ParseString(json["result"]["user"], "userId");
				Singleton<CorgiUserInfo>.Instance.authToken	= CorgiJson.ParseString(json["result"], "authToken");
				
				Singleton<Player>.Instance.InitObject(json["result"]);

				// Duplicate accounts and forced nickname changes take priority; both end in a game
				// phase restart instead of loading the main scene.
				if(Singleton<Player>.Instance.vidDuplicationInfo.isValid)
				{
					StartCoroutine(OnCrtVidSelect());
				}
				else if(Singleton<Player>.Instance.needChangeNickname)
				{
					StartCoroutine(OnCrtChangeNickname());
				}
				else
				{
                    Singleton<GuildManager>.Instance.Load(json["result"]);
					Singleton<GuildRaidManager>.Instance.Load(json["result"]);
                                                         
                    Singleton<UIAtlasManager>.Instance.Init();
					Singleton<BroadcastManager>.Instance.Load();
                                                                        
					// If user game data fails to initialise, the method returns here and the main
					// scene is not loaded.
					if(false == Singleton<UserDataManager>.Instance.Init(json["result"]["gameData"]) )
						return;

					Singleton<CharacterModelLoadManager>.Instance.Init();
	
					Singleton<GuideManager>.Instance.AddGuideCondition(GuideConditionType.FLAGSHIP_SELECT);
					
					if(null != Singleton<NewTagIconManager>.Instance)
						Singleton<NewTagIconManager>.Instance.Load();

					OnSetDefaultGraphicQuality();
					PGSHelper.Init();
					
					Singleton<CorgiHiveHelper>.Instance.UpdateInappProudctListFromDataSheet();
					
					DungeonReplay.LoadConfig();
					Singleton<CorgiClient>.Instance.Request(new RaidGetList("friend"));
					Singleton<CorgiClient>.Instance.Request(new RaidGetList("guild"));
					StartCoroutine("ProcessLoadMainScene");
				}
			}
			else
			{
				idInput.value = string.Empty;
				idInput.isSelected = true;
	
				ShowDevTestLogin(true);
				ShowHiveLoginButton(true);
				if(CommonModuleDelegate.isAuthorized == false)
					ShowGuestLoginButton( true );
			}
		}
		
		/// <summary>
		/// Loads the main scene additively after the asset-bundle scene is ready, then preloads
		/// character models and the worldmap, and only then closes the popup and switches to the
		/// main menu phase, each stage reflected in the loading screen state.
		/// </summary>
		IEnumerator ProcessLoadMainScene()
		{
			Scene loginScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName("scene0_login");
			Scene introScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName("scene0_intro");			

			UIGameStartLoading.instance.SetState(UIGameStartLoading.eState.E_LOAD_SCENE);
			yield return 0;

			StartCoroutine(Singleton<ResourcePatch>.Instance.CrtLoadAssetbundleScene());
			
			while(Singleton<ResourcePatch>.Instance.isLoadedAssetbundleScene == false)
			{
				yield return 0;
			}
			
			AsyncOperation asncOp = null;
			// High background priority favours finishing the async scene load quickly over smooth
			// frames during the loading screen.
			Application.backgroundLoadingPriority = ThreadPriority.High;
			asncOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene0_main", LoadSceneMode.Additive);

			while(asncOp.isDone == false)
			{
				// The operation reports progress from 0 to 1; for example 0.456 becomes 45.6 and
				// rounds to "loading main... 46%".
				float progress = asncOp.progress * 100.0f;
				int iProgress = Mathf.RoundToInt(progress);
				ProgressDesc = CorgiString.Format("loading main... {0}%", iProgress);
				
				UIGameStartLoading.instance.SetLoadingProgress(asncOp.progress);
				yield return 0;
			}
			
			ProgressDesc = "loading main complete...";
			yield return new WaitForSeconds(0.5f);			
			
			UIGameStartLoading.instance.SetState(UIGameStartLoading.eState.E_LOAD_CHARACTER);
			yield return 0;

			yield return StartCoroutine(PreloadCharacterModel(false));

			UIGameStartLoading.instance.SetState(UIGameStartLoading.eState.E_LOAD_WORLDMAP);
			yield return 0;

			yield return StartCoroutine("PreloadWorldmap");

			yield return 0;
			
			Close();
			Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.MainMenu;
			UIGameStartLoading.instance.SetState(UIGameStartLoading.eState.E_FINISHED);
			yield return 0;

			GameLauncher.PrintStopWatch("--------MainScene Start!!!!!!!!!!!!");
		}

		/// <summary>
		/// A successful signup goes straight into RequestLogin with the same id; a failure clears
		/// the input and shows the Hive and, when not authorized, guest buttons.
		/// </summary>
		private void OnJoinCallback(CorgiRequest req)
		{
			JSONObject json = req.Response;
			
			string code = CorgiJson.ParseString(json["status"], "code");
			if(code == "ok")
			{
				RequestLogin(idInput.value);
			}
			else
			{
				idInput.value = string.Empty;
				idInput.isSelected = true;
	
				ShowHiveLoginButton(true);
				if(CommonModuleDelegate.isAuthorized == false)
					ShowGuestLoginButton( true );
			}
		}
				
		//Hive Login
		public void OnClickHiveLoginButton()
		{
			Debug.Log("OnClickHiveLoginButton");

			StopCoroutine("ProcessGameLoginWithHiveAuth");

			if(Singleton<CorgiHiveHelper>.Instance.Login() == false)
			{
				Debug.Log("error CorgiHiveHelper.Instance.Login(false)");
			}
			
			StartCoroutine("ProcessGameLoginWithHiveAuth");
		}
	
		/// <summary>
		/// Waits for Hive login, asks the game server whether this vid has an account, then either
		/// signs in after the signature check is ready or prompts for a nickname and signs up; both
		/// requests finish in callbacks, not in this coroutine.
		/// </summary>
		IEnumerator ProcessGameLoginWithHiveAuth()
		{
			Debug.Log("start ProcessGameLoginWithHiveAuth");

			while(CommonModuleDelegate.isLogined == false)
			{
				yield return 0;
			}
			
			string vid	= CommonModuleDelegate.vid;
			string sk	= CommonModuleDelegate.sessionKey;

			// Cleared so a result from an earlier run is never mistaken for the answer to this
			// request.
			_cachedUserCheckExitsInHive = null;
			Singleton<CorgiClient>.Instance.progressDesc = "check.. UserExits In Gameserver";
			
			Debug.Log("req UserCheckExitsInHive : " + vid);
			Singleton<CorgiClient>.Instance.Request(new Protocol.UserCheckExitsInHive(string.Empty, vid, OnUserCheckExitsInHiveCallback));
			
			while(_cachedUserCheckExitsInHive == null)
				yield return true;
			
			if(_cachedUserCheckExitsInHive.isExists == true)
			{
				// Existing account: the signature check runs with no callback and readiness is
				// polled instead.
				Singleton<CorgiLVLHelper>.Instance.CheckSignature(null);
				while(Singleton<CorgiLVLHelper>.Instance.ChecksumReady == false)
				{
					yield return 0;
				}

				Debug.Log("OnUserCheckExitsInHiveCallback --sign");
				Singleton<CorgiClient>.Instance.Request(new Protocol.UserSigninHive(string.Empty, vid, sk, OnUserHiveSigninCallback));
			}
			else
			{
				Debug.Log("Open Nickname Popup");
				ShowNicknamePopup(true);
				
				Singleton<CorgiClient>.Instance.progressDesc = "check nickname...";
				// The nickname popup sets isNicknameOk once a name is accepted; until then this
				// loop keeps waiting.
				while(Singleton<CorgiUserInfo>.Instance.isNicknameOk == false)
				{
					yield return true;
				}
				
				ShowNicknamePopup(false);

				Debug.Log("OnUserCheckExitsInHiveCallback --signup");				
				string nickName = string.Empty;
				if(Singleton<CorgiUserInfo>.Instance.isNicknameOk == true)
				{
					nickName = Singleton<CorgiUserInfo>.Instance.useNickname;
				}
				else
				{
					nickName = "dev" + UnityEngine.Random.Range(1, 100000);
				}
				
				string uid				= CommonModuleDelegate.uid;
				string hiveNickname		= Singleton<CorgiUserInfo>.Instance.hiveNickname;
				bool isGuest			= Singleton<CorgiUserInfo>.Instance.isGuset;
				
				Debug.Log(CorgiString.Format("game signup(hive) : nick:{0} uid:{1} vid:{2}", nickName, uid, vid));
				// The response goes to OnUserHiveSignupCallback, which either signs in or reruns
				// this coroutine.
				Singleton<CorgiClient>.Instance.Request(new Protocol.UserSignupHive(nickName, hiveNickname, uid, vid, isGuest, OnUserHiveSignupCallback));
			}

			yield return null;			
			Debug.Log("end ProcessGameLoginWithHiveAuth");
			yield return null;
		}
		
		//Hive Guest Login
		public void OnClickGuestLoginButton()
		{
			Debug.Log("OnClickGuestLoginButton");
			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (dialog != null)
			{
				string desc = GameDataString.GetString("confirmAtGuestLogin");
				dialog.ShowDialog(desc, DialogType.YesNo, OnConfirmGuestLoginOk);
			}
		}
		
		/// <summary>
		/// Only a Yes answer starts guest login and the Hive login coroutine.
		/// </summary>
		void OnConfirmGuestLoginOk(DialogAnswerType answer)
		{
			if (answer == DialogAnswerType.Yes)
			{
				if(Singleton<CorgiHiveHelper>.Instance.GuestLogin() == false)
				{
					Debug.Log("error CorgiHiveHelper.Instance.GuestLogin()");
				}
				
				StartCoroutine("ProcessGameLoginWithHiveAuth");
			}
		}

		/// <summary>
		/// Chooses which worldmap to preload from the active season, dropping back to Season1 when
		/// the player has neither normal nor heroic progress on the dungeon named by the Season2
		/// entry config.
		/// </summary>
		IEnumerator PreloadWorldmap()
		{
			ProgressDesc = "Loading Worldmap...";
			yield return 0;
	
			int nCode = Singleton<CorgiStaticData>.Instance.GetConfig("Season2EntryConditionDungeonCode");
			DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetNormalDungeonProcess(nCode);
			
			if (dungeonProcess == null)
				dungeonProcess = Singleton<Player>.Instance.GetHeroicDungeonProcess(nCode);
			
			if (dungeonProcess == null)
				Singleton<GamePhaseManager>.Instance.ActiveSeasonType = SeasonType.Unknown;

			SeasonType seasonType = Singleton<GamePhaseManager>.Instance.ActiveSeasonType;
			if (seasonType == SeasonType.Unknown ||
				seasonType == SeasonType.Season1)
			{
				Singleton<GamePhaseManager>.Instance.ActiveSeasonType = SeasonType.Season1;
				
				// Season1 waits until the normal worldmap is built and then hides it until the
				// main menu shows it.
				WorldmapBuilder.instance.LoadWorldmapNormal();
				while (!WorldmapBuilder.instance.isLoadedWorldmapNormal())
				{
					yield return 0;
				}
				WorldmapBuilder.instance.HideWorldmap(WorldmapType.Normal, true);
			}
			else if (seasonType == SeasonType.Season2)
			{
				// Season2 starts the preload for the active worldmap type without waiting for it
				// to finish.
				if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Normal)
					StartCoroutine(WorldmapSeason2.CrtPreload(@"Worldmap/wolrdmap_2_normal.prefab"));
				
				if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic)
					StartCoroutine(WorldmapSeason2.CrtPreload(@"Worldmap/wolrdmap_2_hero.prefab"));
			}
						
			yield return 0;
		}

		/// <summary>
		/// A Yes answer selects Season2; any other answer selects Season1.
		/// </summary>
		protected void GoToS2Handler(DialogAnswerType dialogAnser)
		{
			if (dialogAnser == DialogAnswerType.Yes)
			{
				Singleton<GamePhaseManager>.Instance.ActiveSeasonType = SeasonType.Season2;
			}
			else
			{
				Singleton<GamePhaseManager>.Instance.ActiveSeasonType = SeasonType.Season1;
			}
		}
		
		/// <summary>
		/// Builds the list of models to preload, capped by PreloadModelCount, readies them one per
		/// frame and waits until the load manager is idle, updating the progress text as models
		/// finish.
		/// </summary>
		IEnumerator PreloadCharacterModel(bool loadAll)
		{
			
			CharacterModelSet charModelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
			
			if (charModelSet != null)
			{
				int loadedCharacterCount = 0;
				int totalCharacterCount = 0;
				
				List<CharacterModelType> characterModelTypeList = new List<CharacterModelType>();
				List<string> characterModelNameList = new List<string>();
				
				// Without a logged-in player both lists stay empty and the total is zero, so no
				// model is requested.
				if (Singleton<Player>.Instance.Id != null)
				{
					CharacterItem flagshipChar = Singleton<Player>.Instance.FlagShipChar;
					if (flagshipChar != null)
					{
						characterModelNameList.Add(flagshipChar.ModelName);
						characterModelTypeList.Add(CharacterModelType.Flagship);
					}
					
					bool hasAssassin = false;
					
					foreach (CharacterItem charItem in Singleton<Player>.Instance.SortedCharList)
					{
						if (charItem != null)
						{
							hasAssassin = hasAssassin || charItem.Code == 2;
							
							// Models are keyed by name, so a model already queued, such as the
							// flagship's, is not added twice.
							if (!characterModelNameList.Contains(charItem.ModelName))
							{
								characterModelNameList.Add(charItem.ModelName);
								characterModelTypeList.Add(CharacterModelType.Flagship);
							}
						}
					}
					
					// If no owned character has code 2, that character's model is put at the front
					// as a bonus entry so the cap below keeps it.
					if (!hasAssassin)
					{
						SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(2);
						if (modelInfo != null)
						{
							characterModelNameList.Insert(0, modelInfo.model);
							characterModelTypeList.Insert(0, CharacterModelType.CHARACTER_BONUS);
						}
					}
					
					// Example: flagship F and characters A and B give [F, A, B]; without code 2
					// this becomes [X, F, A, B]; a cap of 3 keeps [X, F, A], and the reversal
					// below loads A, then F, then X.
					int count = Mathf.Min(characterModelNameList.Count, Singleton<CharacterModelLoadManager>.Instance.PreloadModelCount);
					characterModelNameList = characterModelNameList.GetRange(0, count);
					characterModelTypeList = characterModelTypeList.GetRange(0, count);
					totalCharacterCount = characterModelNameList.Count;
				}
				
				ProgressDesc = CorgiString.Format("Loading Character Models... ({0}/{1})", loadedCharacterCount, totalCharacterCount);
				yield return 0;
				
				characterModelNameList.Reverse();
				characterModelTypeList.Reverse();
				
				for (int i = 0; i < characterModelNameList.Count; ++i)
				{
					string modelName = characterModelNameList[i];
					CharacterModelType modelType = characterModelTypeList.Count <= i ? CharacterModelType.Flagship : characterModelTypeList[i];
					
					Singleton<CharacterModelLoadManager>.Instance.ReadifyCharacterModel(modelType, modelName);
					
					yield return 0;
					yield return StartCoroutine(ShowCharacterModelLoadingProgress(totalCharacterCount));
				}
				
				// Readying only queues the loads; this loop keeps refreshing progress until the
				// load manager reports it is resting.
				while (!Singleton<CharacterModelLoadManager>.Instance.IsResting)
				{
					yield return StartCoroutine(ShowCharacterModelLoadingProgress(totalCharacterCount));
					yield return 0;
				}
			}
		}

		/// <summary>
		/// Reports loaded models over the total, for example 3 of 4 gives 0.75 on the loading bar;
		/// a total of zero makes the float division give NaN or infinity instead of throwing.
		/// </summary>
		private IEnumerator ShowCharacterModelLoadingProgress(int totalCharacterCount)
		{
			int loadedCharacterCount = Singleton<CharacterModelLoadManager>.Instance.LoadedModelCount;
			float fProgress = (float)loadedCharacterCount / (float)totalCharacterCount;

			UIGameStartLoading.instance.SetLoadingProgress(fProgress);

			ProgressDesc = CorgiString.Format("Loading Character Models... ({0}/{1})", loadedCharacterCount, totalCharacterCount);
			
			yield return 0;
		}

		private void ShowStartLoginPopup()
		{
			if(isHiveAuthMode == false)
			{
				StartCoroutine("StartDevTestMode");
			}
			else
			{
				StartCoroutine("StartHiveAuthMode");
			}
		}
		
		/// <summary>
		/// Hides the touch prompt, starts the login flow and forwards the click to a TitleLoader in
		/// the scene, with DontRequireReceiver so a missing handler raises no error.
		/// </summary>
		public void OnClickTouchTheScreenButton()
		{
			ShowTouchTheScreen(false);
			ShowStartLoginPopup();
			
			TitleLoader tl = FindObjectOfType( typeof(TitleLoader) ) as TitleLoader;
			if(tl != null)
			{
				tl.SendMessage("OnClickTouchTheScreenButton", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		/// <summary>
		/// Triggers auto login when enabled and waits for it; the offerwall button is shown only
		/// when offerwall is active and the auth type is "platform" or "guest".
		/// </summary>
		IEnumerator PrepareHiveLogin()
		{
			if(CommonModuleDelegate.isAutoLogin)
			{
				Debug.Log("pre autologin...");
				Singleton<CorgiHiveHelper>.Instance.AutoLogin(CommonModuleDelegate.authType);

				yield return 0;
				
				while(CommonModuleDelegate.isLogined == false)
				{
					yield return 0;
				}
				
				Debug.Log("pre login ok");
				
				if(CommonModuleDelegate.IsActiveOfferwall == true)
				{
					if(CommonModuleDelegate.authType.Equals("platform") || CommonModuleDelegate.authType.Equals("guest"))
					{
						if(offerwallButton != null)
							offerwallButton.gameObject.SetActive(true);
					}
				}
			}
			
			yield return 0;
		}
		
		/// <summary>
		/// Requests the seed, polls until OnUserGetXignCodeSeedCallback has stored a non-empty one,
		/// then passes it to the native check.
		/// </summary>
		IEnumerator CrtCheckXignCodeRepackaging()
		{
			Singleton<CorgiClient>.Instance.Request(new UserGetXigncodeSeed(OnUserGetXignCodeSeedCallback));
			while(string.IsNullOrEmpty(xigncodeSeed) == true)
			{
				yield return 0;
			}				
			
			CheckXigncodeRepack(xigncodeSeed);
		}
		
		void OnUserGetXignCodeSeedCallback(CorgiRequest req)
		{
			// A failed request is only logged; the seed is still read from the response object.
			if(req.IsOk == false)
			{
				Debug.Log("error seed");
			}
			
			Protocol.UserGetXigncodeSeed r	= req as Protocol.UserGetXigncodeSeed;
			xigncodeSeed					= r.seed;
			
			Debug.Log("Recv Xigncode Seed : " + xigncodeSeed);
		}
		
		/// <summary>
		/// Calls the Java method CheckXigncodeRepack on the current Android activity through
		/// UnityPlayer, so it needs the Android player to run.
		/// </summary>
		void CheckXigncodeRepack(string seed)
		{
			Debug.Log("Unity CheckXigncodeRepack : " + seed);
			AndroidJavaClass jc		= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo	= jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("CheckXigncodeRepack", new object[]{ seed });
		}
	}
}
