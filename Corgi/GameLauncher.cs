/*
 * Runs the game's startup as one long Unity coroutine. Awake hides the visuals and hooks logging.
 * Start then frees memory, waits for the device language and Android permissions, runs the mcc,
 * Hive and PGS checks (on later launches in the same process only Hive), and stops at the version
 * gate if an app update is needed. After that it brings the OBB up to date, applies the common and
 * the language patch lists, and loads the intro scene additively. OnDesc, OnTip, OnProgress and
 * OnLog send status text to the loading UI and the debug label. Any failure goes through OnFailed,
 * which stops every coroutine, counts down and asks GamePhaseManager to restart. Patch codes and
 * cached replies live in small files written through CorgiFile.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi
{
	public partial class GameLauncher : MonoBehaviour
	{
		/// <summary>
		/// Names the file that holds the build version resources were last set up for. Readers
		/// compare it with BuildVersion.Contains, so a stored value that is only a substring also
		/// counts as a match, e.g. stored "1.2.3" against build "1.2.30".
		/// </summary>
		private const string RESOURCE_SETUP_INDEX = "RESOURCE_SETUP_INDEX";
		/// <summary>
		/// Backing file of the PATCH_CODE property, the highest common patch code applied so far.
		/// </summary>
		private const string PATCH_CODE_FILE = "PATCH_CODE_FILE";
		/// <summary>
		/// Backing file of the LAST_BUILD_PATCH_CODE property.
		/// </summary>
		private const string LAST_BUILD_PATCH_CODE_FILE = "LAST_BUILD_PATCH_CODE_FILE";

		/// <summary>
		/// When this file is readable, OnCrtCheckMcc sets ResourceHelper.FORCE_CDS_DOWNLOAD and
		/// takes its query parameters from the file's semicolon-separated text.
		/// </summary>
		private const string CDS_PARAM_FILE = "cds";

		[SerializeField]
		private Animator			m_aniDoor;
		[SerializeField]
		private UI.UILoading		m_uiLoading;
		[SerializeField]
		private UILabel				m_lbDebug;
		[SerializeField]
		private GameObject			m_goGlobalSideLetterBox;
		[SerializeField]
		private GameObject			m_goFairy;
		[SerializeField]
		private UITexture			m_uiCI;
		[SerializeField]
		private UI.Dialog			m_uiDialog;


		/// <summary>
		/// OnDesc shows these as "(step/total)". Start raises m_nStep once after the OBB step and
		/// once after both patch lists, so the last description reads 2/2.
		/// </summary>
		private int					m_nTotal = 2;
		private int					m_nStep;

		/// <summary>
		/// Static, so these flags outlive this object when the launcher is destroyed and created
		/// again in the same process. ms_isRunning is true from a normal Awake until OnDestroy.
		/// </summary>
		private static bool			ms_isRunning = false;
		/// <summary>
		/// Set at the end of Start. On a later run of Start it makes the launcher skip
		/// OnCrtCheckMcc and OnCrtPGS and run only OnCrtHive.
		/// </summary>
		public static bool			ms_isStarted = false;
		/// <summary>
		/// When set before this object wakes, Awake skips all setup and Start calls OnQuit instead
		/// of launching.
		/// </summary>
		public static bool			ms_willQuit = false;

		/// <summary>
		/// Set only while still zero, so it keeps the time of the first launch in this process.
		/// ms_fLastTime is moved forward by PrintStopWatch.
		/// </summary>
		private static float		ms_fStartTime;
		private static float		ms_fLastTime;

		/// <summary>
		/// Makes OnCrtLoadObb load the OBB file at most once per process.
		/// </summary>
		private static bool			ms_isLoaded = false;

		public static bool 			ms_changeLanguage = false;

		public static bool isRunning { get { return ms_isRunning; } }
		public static bool isStarted { get { return ms_isStarted; } }

		//==============================================================================
		// MonoBehaviour
		//==============================================================================
		#region MonoBehaviour

		private void Awake()
		{
			CorgiServerConnectInfo.ConvertOldServerFile();
			if (m_aniDoor != null)
				m_aniDoor.gameObject.SetActive(false);
			if (m_uiCI != null)
			{
				m_uiCI.gameObject.SetActive(false);
				m_uiCI.alpha = 0.0f;
			}
			if (m_uiLoading != null)
				m_uiLoading.gameObject.SetActive(false);

			// Returns before ms_isRunning, the crash report and the log callback are set up. The
			// matching removal in OnDestroy then takes off a handler that was never added, which
			// has no effect on a C# event.
			if(ms_willQuit == true)
			{
				Debug.Log("[GameLauncher] Awake : ms_willQuit");
				return;
			}

			ms_isRunning = true;

			CorgiCrashReport.Initialize();
			OnInitUI();

			// Static event reached through the type. OnDestroy removes the handler; without that,
			// the event would keep this destroyed object alive and keep calling its OnLog.
			CorgiServerConnectInfo.LogCallback += OnLog;
		}

		private void OnDestroy()
		{
			CorgiServerConnectInfo.LogCallback -= OnLog;

			ms_isRunning = false;
		}

		private IEnumerator Start()
		{
			if(ms_willQuit == true)
			{
				Debug.Log("[GameLauncher] Start : ms_willQuit");
				OnQuit();
				yield break;
			}

			// The pool is released first, and two frames pass before UnloadUnusedAssets, so assets
			// only the pool referenced are unreferenced by the time the unload runs. GC.Collect
			// comes after the unload has finished.
			ResourcePool.instance.SafeDispose();

			yield return 0;
			yield return 0;
			AsyncOperation ao = Resources.UnloadUnusedAssets();
			while(ao != null && !ao.isDone)
			{
				yield return 0;
			}
			yield return 0;
			System.GC.Collect();

			Debug.Log("Check Device Language");
			CorgiMobileNativeHelper.CheckDeviceLanguage();
			// Polls once per frame with no time limit until CheckDeviceLanguage has filled
			// deviceLang on CorgiUserInfo.
			while(string.IsNullOrEmpty(Singleton<CorgiUserInfo>.Instance.deviceLang))
			{
				yield return 0;
			}
			Debug.Log("Result : " + Singleton<CorgiUserInfo>.Instance.deviceLang);
			Singleton<OptionManager>.Instance.CheckInstance();

			Handheld.PlayFullScreenMovie ("movie/google_logo.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
			yield return 0;

			if (m_uiCI != null)
			{
				m_uiCI.gameObject.SetActive(true);
				m_uiCI.alpha = 1.0f;
			}

			yield return new WaitForSeconds(0.0f);

			if (m_aniDoor != null)
				m_aniDoor.gameObject.SetActive(true);
			if (m_uiLoading != null)
				m_uiLoading.gameObject.SetActive(true);
			yield return 0;

			if (ms_fStartTime == 0)
			{
				ms_fStartTime = Time.realtimeSinceStartup;
				ms_fLastTime = ms_fStartTime;
			}

			// Without a network connection Start simply ends here, and no later launch step runs.
			if (!Singleton<GamePhaseManager>.Instance.CheckNetworkConnection())
			{
				yield break;
			}

			// Android API level 23 and above grants permissions at run time. This loop asks every
			// 0.5 seconds, with no time limit, until the state is positive.
			int sdkVersion = CorgiMobileNativeHelper.GetAndroidSdkVersion();
			if (sdkVersion >= 23)
			{
				CorgiMobileNativeHelper.CheckAndroidPermission();
				bool isPermissionOk = false;
				while(!isPermissionOk)
				{
					int res = CorgiMobileNativeHelper.GetAndroidPermissionState();
					if(res > 0)
					{
						isPermissionOk = true;
					}
					else
					{
						yield return new WaitForSeconds(0.5f);
					}

				}
				yield return 0;
			}

			if (!isStarted)
			{
				yield return StartCoroutine( OnCrtCheckMcc() );
				yield return StartCoroutine( OnCrtHive());
				yield return StartCoroutine( OnCrtPGS() );
			}
			else
			{
				yield return StartCoroutine( OnCrtHive());
			}

			// Reached after OnCrtCheckMcc, which may already have picked a server from the cloud
			// URL. Only when no address is set is the index taken from the current server file.
			if( string.IsNullOrEmpty(Singleton<CorgiClient>.Instance.CurrServerAddress))
			{
				Singleton<CorgiClient>.Instance.CurrServerIndex = Singleton<CorgiClient>.Instance.GetServerIndexFromCurrentServerFile();
			}

			// 버젼 체크 해서 No Migration 이상 차이가 나면 no update 표시
			if( CorgiVersion.NeedApplicationUpdate() == true && null != m_uiDialog)
			{
				// English is the default message. Korean and Japanese get their own text. Chinese
				// is split by GetDeviceLangForChinese into zh or tw, and falls back to zh when no
				// GamePhaseManager instance exists.
				string strMessage = GameDataString.TextNewVersionAvailable_en;
				if( Application.systemLanguage == SystemLanguage.Korean )
				{
					strMessage = GameDataString.TextNewVersionAvailable_ko;
				}
				else if( Application.systemLanguage == SystemLanguage.Japanese )
				{
					strMessage = GameDataString.TextNewVersionAvailable_ja;
				}
				else if( Application.systemLanguage == SystemLanguage.Chinese )
				{
					if(Singleton<GamePhaseManager>.Instance != null)
					{
						LangType lang = Singleton<GamePhaseManager>.Instance.GetDeviceLangForChinese();
						if(lang == LangType.zh)
						{
							strMessage = GameDataString.TextNewVersionAvailable_zh;
						}
						else
						{
							strMessage = GameDataString.TextNewVersionAvailable_tw;
						}
					}
					else
					{
						strMessage = GameDataString.TextNewVersionAvailable_zh;
					}
				}

				// Start ends after the dialog, so no further step runs. Pressing OK opens the
				// download page and restarts through OnOpenDownloadURL.
				m_uiDialog.ShowDialog( strMessage, DialogType.OKOnly, OnOpenDownloadURL, true );
				yield break;
			}

			// Also resets the loading UI through OnInitUI, so the progress bar starts from zero
			// after the logo.
			OnHideCI();

			PrintStopWatch("GameLauncher Ready");
			// 1
			// 최신 apk (obb 가 있다면) download
			yield return  StartCoroutine( OnCrtObb());
			m_nStep++;

			OnLog("No Setup");

			PrintStopWatch("GameLauncher ResourceSetup End");

			// The common list must run first: when the setup index does not match this build it
			// cleans the resources and resets PATCH_CODE before the language list is applied.
			yield return StartCoroutine( OnCrtResourcePatch());
			PrintStopWatch("GameLauncher ResourcePatch End");
			yield return StartCoroutine( OnCrtResourceLocalPatch());
			PrintStopWatch("GameLauncher ResourceLocalPatch End");

			m_nStep++;

			// 게임 시작!!!!!
			yield return StartCoroutine( OnCrtStartGame());
			// Closes the loading UI and triggers the door's "open" animation. The object itself is
			// destroyed later, in OnNtyOpenDoor.
			OnTerminateLauncher();

			ms_isStarted = true;
			yield return 0;
		}

		#endregion
		//==============================================================================
		// CAUTION : Function
		//==============================================================================

		private void OnOpenDownloadURL( DialogAnswerType type )
		{
			// Ignores the dialog answer, so any button leads to the download page and a restart.
			CorgiVersion.OpenDownloadURL();

			if(Singleton<GamePhaseManager>.Instance != null)
			{
				Singleton<GamePhaseManager>.Instance.Restart();
			}
		}

		private void OnInitUI()
		{
			if( null != m_lbDebug)
			{
				// The debug label's panel is made fully transparent. OnLog still writes to the
				// label, but the text cannot be seen.
				UIPanel panel = NGUITools.FindInParents<UIPanel>(m_lbDebug.gameObject);
				if( null != panel )
				{
					panel.alpha = 0.0f;
				}
			}

			if ( null != m_uiLoading)
			{
				m_uiLoading.SetLoadingProgress( 0.0f );
				m_uiLoading.SetProgressDesc( string.Empty );
				m_uiLoading.SetTip( string.Empty );
				// Clears bar, description and tip before opening, so each call starts from an
				// empty screen.
				m_uiLoading.Open();
			}
		}

		private void OnTerminateLauncher()
		{
			// Unity's bool conversion of an object is false for null and also for an
			// already-destroyed component.
			if (m_uiLoading)
			{
				m_uiLoading.Close();
			}

			if( null != m_aniDoor )
			{
				m_aniDoor.SetTrigger( "open" );
			}
		}

		private void OnHideCI()
		{
			// Re-running OnInitUI clears the bar and texts, so the failure and OBB screens that
			// call this start from a fresh state.
			OnInitUI();
			if( null != m_uiCI )
			{
				m_uiCI.gameObject.SetActive(false);
			}
			if( null != m_goGlobalSideLetterBox )
			{
				m_goGlobalSideLetterBox.SetActive(true);
			}
		}

		private void OnLog( string i_str )
		{
			if( null != m_lbDebug )
			{
				m_lbDebug.text = i_str;
			}
			Debug.Log( i_str );
		}

		/// <summary>
		/// Appends the step counter, e.g. "Checking Patch" with step 1 of 2 becomes "Checking Patch
		/// (1/2)". The same text is also logged.
		/// </summary>
		private void OnDesc( string i_str )
		{
			// 페이즈 포함
			string strDesc = CorgiString.Format( "{0} ({1}/{2})", i_str, m_nStep, m_nTotal );
			if( null != m_uiLoading )
			{
				m_uiLoading.SetProgressDesc( strDesc );
			}
			OnLog( strDesc );
		}

		private void OnTip( string i_str )
		{
			if( null != m_uiLoading)
			{
				m_uiLoading.SetTip( i_str );
			}
			OnLog( i_str );
		}

		private void OnProgress( float i_progress )
		{
			if( null != m_uiLoading)
			{
				m_uiLoading.SetLoadingProgress( i_progress );
			}
		}

		/// <summary>
		/// Stops every coroutine on this behaviour, including the one that called it. That caller
		/// still runs until its next yield, which is why callers break right after. OnCrtFailed is
		/// started after the stop, so it is not cancelled.
		/// </summary>
		private void OnFailed( string i_str )
		{
			StopAllCoroutines();
			StartCoroutine( OnCrtFailed( i_str));
		}

		private IEnumerator OnCrtFailed( string i_str)
		{
			OnHideCI();
			OnDesc( i_str );
			Debug.LogError( i_str );

			// Shows the countdown first, then restarts through GamePhaseManager when an instance
			// exists.
			yield return StartCoroutine( OnCrtCount() );

			if(Singleton<GamePhaseManager>.Instance != null)
			{
				Singleton<GamePhaseManager>.Instance.Restart();
			}
		}

		/// <summary>
		/// Counts from 5 down to 0, one second per tick: the tip shows "5" after the first second
		/// and "0" after six seconds.
		/// </summary>
		private IEnumerator OnCrtCount()
		{
			int CNT = 5;
			for( int i = CNT; i >= 0; i-- )
			{
				yield return new WaitForSeconds( 1.0f );
				OnTip(i.ToString());
			}
		}

		private IEnumerator OnCrtTest()
		{
			float progress = 0;
			do
			{
				OnProgress( progress );
				progress += 0.1f;
				yield return new WaitForSeconds(0.1f);
			} while( progress < 1.0f );
		}

		/// <summary>
		/// Integer division by 1024*1024 truncates, e.g. 157,286,400 bytes are logged as 150.
		/// </summary>
		public static void PrintMemory( string i_log )
		{
			int MByte = 1024 * 1024;

			Debug.Log( CorgiString.Format ( "Memory : {0}mb - {1}", Profiler.GetTotalAllocatedMemory() / MByte, i_log) );
		}

		public static void PrintMemory()
		{
			PrintMemory(string.Empty);
		}

		/// <summary>
		/// Stores the current real time in ms_fLastTime.
		/// </summary>
		public static void PrintStopWatch( string i_log )
		{
			float tick = Time.realtimeSinceStartup;
			ms_fLastTime = tick;
		}

		/// <summary>
		/// Only the exact strings "onConnected" and "onDisconnect" change isPgsLogined. Any other
		/// result is only logged.
		/// </summary>
		private void OnPGSResult( string resultCode )
		{
			Debug.Log( "OnPGSResult : " + resultCode );
			if( resultCode == "onConnected" )
				Singleton<CorgiUserInfo>.Instance.isPgsLogined = true;
			else if( resultCode == "onDisconnect" )
				Singleton<CorgiUserInfo>.Instance.isPgsLogined = false;
		}

		/// <summary>
		/// Turns the CI texture black and shows the fairy object before Application.Quit.
		/// </summary>
		private void OnQuit()
		{
			if( null != m_uiCI )
			{
				m_uiCI.color = Color.black;
			}

			if( null != m_goFairy )
			{
				m_goFairy.SetActive( true );
			}

			Debug.Log( "[GameLauncher] OnQuit" );
			Debug.Log( "[GameLauncher] Application.Quit" );
			Application.Quit();
		}

		/// <summary>
		/// Has the signature of a dialog callback, so OnQuit can be passed as the OK handler.
		/// </summary>
		private void OnQuit (DialogAnswerType type)
		{
			OnQuit();
		}

		private IEnumerator OnCrtHive()
		{
			OnDesc( "Checking Hive" );
			OnProgress(0);
			yield return 0;

			// Initializes only once, so the shorter path of later launches does not start the
			// module again. Debug mode of the tracker follows the build type: on only for E_DEV.
			if (!CommonModuleDelegate.isInitilized)
			{
				if (CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_DEV)
				{
					VelraRia.VelraRiaTrackerSetting.IsDebugMode = true;
				} else
					VelraRia.VelraRiaTrackerSetting.IsDebugMode = false;
				CommonModuleDelegate.Initialize();
			}
			OnProgress(0.5f);
			yield return 0;


			// Losing the network ends only this coroutine, without CorgiTrackingHelper.Init; Start
			// goes on to its next step.
			while (!CommonModuleDelegate.isInitilized)
			{
				if( !Singleton<GamePhaseManager>.Instance.CheckNetworkConnection() )
				{
					yield break;
				}

				yield return 0;
			}

			CorgiTrackingHelper.Init();

			OnProgress(1);
			yield return 0;
		}

		private IEnumerator OnCrtPGS()
		{
			OnDesc( "Checking PGS" );

			int tryPgsCount = 0;
			// The "savedPGS" file counts sign-ins the user cancelled. A null read leaves the count
			// at 0; int.Parse throws on text that is not a number.
			string strResult = CorgiFile.ReadStringFromFile("savedPGS");
			if(strResult != null)
			{
				tryPgsCount = int.Parse(strResult);
			}

			// The check is strictly greater than 3, so sign-in is skipped from the fourth recorded
			// cancel onward.
			if(tryPgsCount > 3)
			{
				Debug.Log("skiped ProcessPgsLogin, try count over");
				yield break;
			}

			Singleton<GooglePlayManager>.Instance.InitGooglePlayServiceActivity();
			yield return 0;
			Singleton<CorgiUserInfo>.Instance.isPgsLogined = Singleton<GooglePlayManager>.Instance.getGooglePlayServiceSigned();
			
			if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) 
			{
				Singleton<GooglePlayManager>.Instance.setGooglePlayServiceConnect();
				yield return 0;
				
				bool pgsSigned = false;
				int pgsResultCode = 0;
				float pgsWaitTimer = 0.0f;
				// Time.deltaTime is added up per frame, so the limit is about three seconds of
				// frames. A timeout does not raise the count; only result 5001 without sign-in
				// does.
				while(!pgsSigned)
				{
					pgsWaitTimer += Time.deltaTime;
					if(pgsWaitTimer > 3.0f)
					{
						Debug.Log("[PGS] TimeOut");
						break;
					}

					// 5001 == Sign in is required.
					pgsResultCode = Singleton<GooglePlayManager>.Instance.getGooglePlayServiceConnectResultCode();
					pgsSigned = Singleton<GooglePlayManager>.Instance.getGooglePlayServiceSigned();
					if(pgsResultCode == 5001 && !pgsSigned)
					{
						++tryPgsCount;
						CorgiFile.WriteStringToFile(tryPgsCount.ToString(), "savedPGS");

						Debug.Log("cancel PGS : " + tryPgsCount.ToString());
						break;
					}

					yield return 0;
				}
			}
			
			yield return 0;
		}

		// OBB
		private IEnumerator OnCrtObb()
		{
			OnDesc( "Checking OBB" );
			OnProgress(0);
			yield return 0;

			if( !GooglePlayDownloader.RunningOnAndroid() )
			{
				OnLog( "Use GooglePlayDownloader only on Android device!" );
				yield break;
			}

			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			Debug.Log( "expPath : " + expPath );
			if ( expPath == null )
			{
				Singleton<GamePhaseManager>.Instance.ShowAndroidPermissionErrDialog();
				OnFailed( "External storage is not available!" );
				yield break;
			}

			int ReleaseBundleVersionCode = CorgiVersion.ReleaseBundleVersionCode;
			int MyBundleVersionCode = GooglePlayDownloader.BundleVersionCode;

			OnLog( CorgiString.Format( "BundleVersionCode : {0} / {1}", ReleaseBundleVersionCode, MyBundleVersionCode ) );

			if ( (ReleaseBundleVersionCode == MyBundleVersionCode) && (MyBundleVersionCode != 1))
			{
				yield return StartCoroutine( OnCrtFetchObbByGoogle( expPath ) );
			}
			else
			{
				OnHideCI();
				yield return StartCoroutine( OnCrtFetchObbByDevCDN( expPath ) );
			}

			yield return 0;
		}

		/// <summary>
		/// Returns at once when the main OBB exists. Otherwise it starts the fetch, polls every 0.5
		/// seconds with no time limit until the file appears, then counts down and quits, so the
		/// next launch finds the file.
		/// </summary>
		private IEnumerator OnCrtFetchObbByGoogle( string expPath )
		{
			OnDesc( "OnCrtFetchObbByGoogle" );

			//
			// 처리중이면 처리 끝날때 까지 대기
			//
			OnDesc( "Check Obb" );

			string mainPath;
			
			mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
			
			// obb 존재 여부 체크
			if ( mainPath != null)
			{
				yield break;
			}
			
			GooglePlayDownloader.FetchOBB();
			
			do
			{
				yield return new WaitForSeconds( 0.5f );
				
				mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
				OnLog( "waiting mainPath " + mainPath );
				
			} while ( mainPath == null );

			OnDesc( "Restarting" );
									 
			yield return OnCrtCount();
			
			Application.Quit();
			
			//
			// 끝
			//
			yield return 0;
		}
		
		/// <summary>
		/// Downloads the main OBB from the dev CDN into the path GetMainOBBPathForce gives.
		/// Progress is shown every 0.5 seconds. A failed download removes the partial file; a
		/// finished one leads to GC, a countdown and an app quit.
		/// </summary>
		private IEnumerator OnCrtFetchObbByDevCDN( string expPath )
		{
			OnDesc( "OnCrtFetchObbByDevCDN" );
			PrintMemory("111111");

			//
			// 처리중이면 처리 끝날때 까지 대기
			//
			string mainPath;

			mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
			// obb 존재 여부 체크
			if ( mainPath != null)
			{
				OnDesc( "Has Obb" );
				OnLog( "Has Obb " + mainPath );
			}
			else
			{
				string url = GooglePlayDownloader.GetMainOBBPath_DEV();

				OnDesc( "Downloading Obb" );
				OnLog( "Downloading Obb " + url );

				using( var obb = new ObbDownloaderByCDN() )
				{
					mainPath = GooglePlayDownloader.GetMainOBBPathForce( expPath );
					try
					{
						// Only starts an asynchronous download. The catch sees only errors raised
						// while starting it; errors during the transfer arrive later through
						// obb.Error.
						obb.DownloadAndWrite( url, mainPath );
					}
					catch(System.Exception ex)
					{
						File.Delete( mainPath );
						OnFailed( "Download Failed" );
						OnLog( "Download Failed" + ex.Message );
					}
					
					while(!obb.IsComplete)
					{
						OnProgress( obb.fProgress );
						yield return new WaitForSeconds( 0.5f );
					}
					
					if( obb.Error != null )
					{
						if( File.Exists(mainPath))
						{
							File.Delete( mainPath );
						}
						OnLog( obb.Error.Message );
						OnFailed( "Obb Donwload Failed" );
						yield break;
					}
					// Only drops the reference; the WebClient itself is disposed in Completed. The
					// using block calls Dispose again, which just sets null again.
					obb.Dispose();
				}
				
				System.GC.Collect();
				
				PrintMemory("22222222");
				
				OnDesc( "Restarting" );
				yield return OnCrtCount();
				
				Application.Quit();
				
				yield break;
			}

			OnProgress(1);
			//
			// 끝
			//
			yield return 0;
		}
		
		private IEnumerator OnCrtLoadObb( string expPath )
		{
			OnDesc( "Loading Obb " );

			if ( ms_isLoaded)
			{
				OnProgress( 0 );
				yield return 0;
				OnProgress( 1.0f );
				yield break;
			}

			string mainPath;

			do
			{
				yield return new WaitForSeconds( 0.5f );

				mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
				OnLog( "waiting mainPath " + mainPath );

			} while ( mainPath == null );

			string uri = "file://" + mainPath;

			OnLog( "Loading Obb " + uri );

			WWW www = new WWW( uri );
			while (!www.isDone)
			{
				OnProgress( www.progress );
				yield return new WaitForSeconds( 0.5f );
			}
			yield return www;
		
			if (www.error != null)
			{
				OnFailed( "www error " + www.error );
				yield break;
			}

			ms_isLoaded = true;

			yield return 0;
		}
		
		/// <summary>
		/// Cleans only when the index is missing or does not match this build. BuildVersion is
		/// written after the clean, so the next launch skips it.
		/// </summary>
		private IEnumerator OnCrtResourceCleanBySetupIndex()
		{
			OnLog( "OnCrtResourceCleanBySetupIndex" );
			if ( CorgiFile.CanRead( RESOURCE_SETUP_INDEX ) )
			{
				string strRead = CorgiFile.ReadStringFromFile( RESOURCE_SETUP_INDEX );
				if ( CorgiVersion.BuildVersion.Contains(strRead) )
				{
					OnLog(  "Already ResourceSetup" );
					yield break;
				}
			}
			
			yield return StartCoroutine( OnCrtResourceClean() );
			CorgiFile.WriteStringToFile( CorgiVersion.BuildVersion, RESOURCE_SETUP_INDEX );
		}
		
		/// <summary>
		/// Deletes, under the persistent data path, the lowercased folder named by each entry of
		/// the bundled build list.
		/// </summary>
		private IEnumerator OnCrtResourceClean()
		{
			OnDesc( "Clean Resources" );
			
			OnProgress( 0 );
			yield return 0;
			
			// Resources.Load takes a path without its extension, so ".xml" is removed and
			// "assetbundle_build" is loaded.
			TextAsset buildListAsset = Resources.Load<TextAsset>("assetbundle_build.xml".Replace(".xml", string.Empty));
			if (buildListAsset == null)
			{
				Debug.LogError("not found build list file : " + "assetbundle_build.xml");
				yield break;
			}
			else
			{
				System.Xml.XmlDocument cDoc = new System.Xml.XmlDocument();
				cDoc.LoadXml(buildListAsset.text.Trim());
				
				// FirstChild is taken as the root, so the build list must start with its root
				// element for its entries to be seen.
				System.Xml.XmlNode cRoot = cDoc.FirstChild;
				foreach (System.Xml.XmlNode cNode in cRoot.ChildNodes)
				{
					string strFolder = cNode.Attributes["folder"].Value;
					
					string strDelete = Application.persistentDataPath + "/" + strFolder.ToLower();
					Debug.Log("[OnCrtResourceClean]Delete Folder : " + strDelete);
					ResourceHelper.DeleteDirectory( strDelete );
				}
			}
			
			
			OnProgress( 1 );
		}
		
		/// <summary>
		/// Copies each file listed by ResourceSetup from StreamingAssets into persistent data,
		/// lowercasing only the source path. A file that fails to load is logged and skipped. A
		/// failed write ends the coroutine before the setup index is written, so the next launch
		/// tries again.
		/// </summary>
		private IEnumerator OnCrtResource()
		{
			OnDesc( "Checking Resources" );
			
			if ( CorgiFile.CanRead( RESOURCE_SETUP_INDEX ) )
			{
				string strRead = CorgiFile.ReadStringFromFile( RESOURCE_SETUP_INDEX );
				if ( CorgiVersion.BuildVersion.Contains(strRead) )
				{
					OnLog(  "Already ResourceSetup" );
					yield break;
				}
			}
			
			//
			// StreamingAsset의 파일 리스트를 업데이트 한다
			//
			ResourceSetup setup = new ResourceSetup();
			
			// id_file_list.bytes를 다운로드한다
			yield return StartCoroutine( setup.CrtLoadResourceListFile() );
			if ( !string.IsNullOrEmpty( setup.strError ) )
			{
				Debug.LogError("OnCrtResource Error : " + setup.strError);
				yield break;
			}
			
			// 리스트의 모든 유닛 파일을 다운로드한다.
			int nTotal = setup.GetFilePaths().Length;
			int nIndex = 0;
			Debug.Log( "StreamingAssets Count : " + nTotal );
			OnDesc( "Setup Resources" );
			OnProgress(0);
			OnTip(string.Empty);
			foreach( string strPath in setup.GetFilePaths() )
			{
				// Progress is taken before the index rises, e.g. with 4 files it shows 0, 0.25,
				// 0.5, 0.75, then 1 after the loop.
				float fProgress = nIndex / (float)nTotal;
				++nIndex;
				OnProgress( fProgress );
				string strFile = CorgiString.Format( "{0}/{1}", Application.streamingAssetsPath, strPath.ToLower() );
				
				WWW www = new WWW(strFile);
				while(!www.isDone)
				{
					yield return www;
				}
				
				if (!string.IsNullOrEmpty(www.error))
				{
					OnLog( www.error );
				}
				else
				{
					// 파일 저장
					try
					{
						string strSave = Application.persistentDataPath + "/" + strPath;
						OnLog( "Setup File : " + strSave);
						ResourceHelper.CreateDirectory( strSave );
						
						FileStream stream = new FileStream(strSave, FileMode.Create, FileAccess.Write);
						
						stream.Write(www.bytes, 0, www.bytes.Length);
						stream.Close();
					}
					catch(System.Exception ex)
					{
						if ( null != ex)
						{
							Debug.LogError("OnCrtResource Error : " + ex.Message);
						}
						
						// Unload
						www.Dispose();
						yield break;
					}
					
					if( null != www.assetBundle)
					{
						www.assetBundle.Unload(false);
					}
					
					www.Dispose();
				}
			}
			
			OnProgress( 1 );
			
			CorgiFile.WriteStringToFile( CorgiVersion.BuildVersion, RESOURCE_SETUP_INDEX );
		}
		

		/// <summary>
		/// The path is relative to the persistent data folder. The whole directory is removed.
		/// </summary>
		private IEnumerator OnCrtDeleteResource( string strPath )
		{
			OnProgress( 0 );
			yield return 0;

			string path = Application.persistentDataPath + "/" + strPath;
			ResourceHelper.DeleteDirectory( path );

			OnProgress( 1 );
			yield return 0;
		}

		/// <summary>
		/// Downloads one patch zip, polling every 0.1 seconds, writes it to temp.zip and unzips it
		/// into place. Errors are only logged; the calling patch loop goes on and still stores the
		/// entry's code.
		/// </summary>
		private IEnumerator OnCrtDownloadResource( string strUrl )
		{
			WWW www = new WWW(strUrl);
			OnLog( "WWW : " + strUrl );
			
			while(!www.isDone)
			{
				OnProgress( www.progress );
				yield return new WaitForSeconds( 0.1f );
			}
			if ( !string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("OnCrtResourcePatch Error : " + www.error);
				yield break;
			}
			
			OnProgress( 1 );
			yield return 0;
			
			OnLog( CorgiString.Format( "Setup" ) );
			
			// Every patch uses this same file name. It is deleted after unzipping, so patches must
			// run one after another.
			string tempPath = Application.persistentDataPath + "/temp.zip";
			// 파일 저장
			System.Exception exWrite = null;
			try
			{
				FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
				
				
				stream.Write(www.bytes, 0, www.bytes.Length);
				stream.Close();
				OnLog( "Write : " + tempPath );
			}
			catch(System.Exception ex)
			{
				exWrite = ex;
				Debug.LogError("OnCrtResourcePatch Error : " + exWrite.Message);
			}
			finally
			{
				// The WWW is disposed whether or not the write succeeded, but only after its bytes
				// have been copied.
				www.Dispose();
			}
			
			if ( null != exWrite )
			{
				yield break;
			}
			
			ResourceCompress.UnZip( tempPath );
			OnLog( "UnZip : " + tempPath );
			File.Delete(tempPath);
		}

		/// <summary>
		/// One entry of patch_list.xml. path stays empty when the entry has no path attribute.
		/// </summary>
		private class ResourcesPatchInfo
		{
			public eType type;
			public string path = string.Empty;

			/// <summary>
			/// The list's type attribute is parsed by Enum.Parse without ignoring case, so it must
			/// match these names exactly.
			/// </summary>
			public enum eType
			{
				Download = 0,
				Delete = 1,
				Clean = 2,
			}
		}

		#region DOWNLOAD_OBB_BY_CDN

		/// <summary>
		/// Wraps an asynchronous WebClient file download. The launcher polls IsComplete, fProgress
		/// and Error, which the event handlers set.
		/// </summary>
		private class ObbDownloaderByCDN : System.IDisposable
		{
			private System.Net.WebClient m_webClient = new System.Net.WebClient();
			
			private bool m_isCompleted;
			private float m_fProgress;
			private System.Exception m_Error;
			
			public bool IsComplete {get {return m_isCompleted;}}
			public float fProgress {get {return m_fProgress;}}
			public System.Exception Error {get {return m_Error;}}

			#region IDisposable

			public void Dispose()
			{
				m_webClient = null;
			}

			#endregion
			
			/// <summary>
			/// Creates the target file's directory first. Handlers are added on each call, so one
			/// instance serves one download.
			/// </summary>
			public void DownloadAndWrite(string i_strUrl, string i_strPathWrite)
			{
				ResourceHelper.CreateDirectory( i_strPathWrite );

				m_webClient.DownloadFileCompleted += Completed;
				m_webClient.DownloadProgressChanged += ProgressChanged;
				
				var uri = new System.Uri(i_strUrl);
				m_webClient.DownloadFileAsync(uri, i_strPathWrite);
			}

			void ProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs  e)
			{
				// Turns the 0 to 100 percentage into 0 to 1, e.g. 37 becomes 0.37.
				m_fProgress = e.ProgressPercentage * 0.01f;
			}
			
			/// <summary>
			/// Error stays null on success. Completion is flagged before the client is disposed.
			/// </summary>
			void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
			{
				//completed
				m_isCompleted = true;
				m_Error = e.Error;
				
				m_webClient.Dispose();
			}
		}
		#endregion

		/// <summary>
		/// When the file cannot be read it is created with "0". Text that does not parse gives 0
		/// ("12" reads as 12, "abc" as 0). The setter writes the decimal text.
		/// </summary>
		private int PATCH_CODE
		{
			get
			{
				int pus = 0;

				if(!CorgiFile.CanRead(PATCH_CODE_FILE))
				{
					CorgiFile.WriteStringToFile("0", PATCH_CODE_FILE);
				}
			
				string temp = CorgiFile.ReadStringFromFile(PATCH_CODE_FILE);

				if(int.TryParse(temp, out pus))
				{
					pus = int.Parse(temp);
				}
				
				return pus;
			}
			set
			{
				CorgiFile.WriteStringToFile(value.ToString(), PATCH_CODE_FILE);
			}
		}
		
		/// <summary>
		/// Same file-backed integer scheme as PATCH_CODE, in its own file.
		/// </summary>
		private int LAST_BUILD_PATCH_CODE
		{
			get
			{
				int pus = 0;
				
				if(!CorgiFile.CanRead(LAST_BUILD_PATCH_CODE_FILE))
				{
					CorgiFile.WriteStringToFile("0", LAST_BUILD_PATCH_CODE_FILE);
				}
				
				string temp = CorgiFile.ReadStringFromFile(LAST_BUILD_PATCH_CODE_FILE);
				
				if(int.TryParse(temp, out pus))
				{
					pus = int.Parse(temp);
				}
				
				return pus;
			}
			set
			{
				CorgiFile.WriteStringToFile(value.ToString(), LAST_BUILD_PATCH_CODE_FILE);
			}
		}

		/// <summary>
		/// The file name is the voice language setting's text, so each voice language keeps its own
		/// applied patch code.
		/// </summary>
		private string LOCAL_PATCH_CODE_FILE
		{
			get
			{
				return Singleton<OptionManager>.Instance.OptionValues.languageVoice.ToString();
			}
		}

		/// <summary>
		/// Same scheme as PATCH_CODE, but stored per voice language; switching language starts from
		/// that language's stored code.
		/// </summary>
		public int LOCAL_PATCH_CODE
		{
			get
			{
				int pus = 0;

				if(!CorgiFile.CanRead(LOCAL_PATCH_CODE_FILE))
				{
					CorgiFile.WriteStringToFile("0", LOCAL_PATCH_CODE_FILE);
				}
				
				string temp = CorgiFile.ReadStringFromFile(LOCAL_PATCH_CODE_FILE);
				
				if(int.TryParse(temp, out pus))
				{
					pus = int.Parse(temp);
				}
				
				return pus;
			}
			set
			{
				CorgiFile.WriteStringToFile(value.ToString(), LOCAL_PATCH_CODE_FILE);
			}
		}

		#region SHEET
		
		/// <summary>
		/// Creates StaticDataManager and runs its Awake and Start through ICorgiInit before the
		/// data load.
		/// </summary>
		private IEnumerator OnCrtSheet()
		{
			OnDesc( "Checking Sheet" );
			OnProgress( 0 );
			yield return 0;

			Singleton<StaticDataManager>.Instance.CheckInstance();
			ICorgiInit staticDataManager = Singleton<StaticDataManager>.Instance;
			if (staticDataManager != null)
			{
				staticDataManager.Awake ();
				staticDataManager.Start ();
			}

			// 데이터 로드 (서버에서 받을 수 있는건 받아옴)
			yield return StartCoroutine (LoadStaticDataFromServer ());

			yield return 0;
			
		}

		/// <summary>
		/// Checks the binary sheet data, downloads only when DownloadFileCount is positive, loads
		/// it and waits for IsLoadCompleted. Then it turns off the client's progress display and
		/// the platform activity indicator.
		/// </summary>
		private IEnumerator LoadStaticDataFromServer()
		{
			if (Singleton<StaticDataManager>.Instance.IsLoadCompleted)
			{
				StopCoroutine ("LoadStaticDataFromServer");
				yield return 0;
			}


			// Bin File Download
			yield return StartCoroutine (Singleton<StaticDataManager>.Instance.AsyncCheckBinaryData ());
			if(Singleton<StaticDataManager>.Instance.DownloadFileCount > 0)
			{
				OnDesc("Downloading Sheet");
				yield return StartCoroutine (Singleton<StaticDataManager>.Instance.AsyncWWWDownloadBinaryData());
			}

			OnDesc("Loading Sheet");
			// Bin File Load
			yield return StartCoroutine (Singleton<StaticDataManager>.Instance.AsyncLoadBinaryData ());

			while (!Singleton<StaticDataManager>.Instance.IsLoadCompleted)
			{
				yield return 0;
			}

			Singleton<CorgiClient>.Instance.UseProgress = false;
			UIGameStartLoading.StopPlatformActivityIndicator();
			yield return null;
		}

		void OnDataGetCompleted()
		{
		}

		#endregion

		/// <summary>
		/// The intro scene is loaded additively, so the launcher scene and this object stay loaded.
		/// The bar follows op.progress each frame.
		/// </summary>
		private IEnumerator OnCrtStartGame()
		{
			OnDesc( "Starting Game" );
			OnProgress( 0 );
			yield return 0;
			
			OnInitGameNotify();
			
			//
			// LoadLevelAsync
			//
			AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene0_intro", LoadSceneMode.Additive);
			while (!op.isDone)
			{
				if( m_uiLoading )
				{
					m_uiLoading.SetLoadingProgress( op.progress );
				}
				yield return 0;
			}

			OnProgress( 1 );
			yield return new WaitForSeconds( 0.1f );
			yield return 0;
		}
		
		private void OnInitGameNotify()
		{
			Debug.Log( "OnInitGameNotify" );
		}

		/// <summary>
		/// Runs a GC and destroys the launcher. OnDestroy then removes the log handler and clears
		/// isRunning.
		/// </summary>
		public void OnNtyOpenDoor()
		{
			System.GC.Collect();

			GameObject.DestroyObject( gameObject );
		}

		
		/// <summary>
		/// Loads build and market versions, then the version info and the connect info. Either
		/// error goes through OnFailed, which stops this chain.
		/// </summary>
		private IEnumerator OnCrtLoadVersion()
		{
			OnDesc( "Load Version" );
			
			CorgiVersion.LoadBuildVersion();
			CorgiVersion.LoadMarketVersion();

			yield return StartCoroutine( CorgiVersion.CrtLoadVersionInfo() );
			if( null != CorgiVersion.strErr )
			{
				OnFailed( "LoadVersionInfo Failed");
				yield break;
			}
			
			yield return StartCoroutine( Singleton<CorgiClient>.Instance.CrtLoadConnectInfo() );
			if( null != Singleton<CorgiClient>.Instance.strConnectInfoErr )
			{
				OnFailed( "LoadConnectInfo Failed");
				yield break;
			}
			
			OnProgress(1);
			yield return new WaitForSeconds( 0.1f );
		}

		/// <summary>
		/// File name and content of the cached mcc reply. WriteMcc stores the content later, and
		/// only when both are non-empty.
		/// </summary>
		private static string m_pathMcc = string.Empty;
		private static string m_trimMcc = string.Empty;

		public static void WriteMcc()
		{
			if ( !string.IsNullOrEmpty(m_pathMcc) && !string.IsNullOrEmpty(m_trimMcc) )
			{
				CorgiFile.WriteStringToFile( m_trimMcc, m_pathMcc );
			}
			else
			{
				Debug.LogError("WriteMcc Failed : " + m_pathMcc + " : " + m_trimMcc);
			}
		}
		
		/// <summary>
		/// Asks the CDS for the region reply (country and language from the device, with fallbacks)
		/// or uses a cached copy. From the reply it sets the CDN root, loads versions and, when no
		/// server is chosen yet, picks one by cloud URL.
		/// </summary>
		private IEnumerator OnCrtCheckMcc()
		{
			OnDesc( "Checking mcc" );
			OnProgress(0);
			yield return new WaitForSeconds( 0.1f );

			string token = "v2";
			string searchgid = "YOUR_GAME_ID";
			AppInfoBridge aib = new AppInfoBridge ();
			string searchmcc = CorgiMobileNativeHelper.GetMobileCountryCodeISO();
			string searchlge = aib.getLanguage();
			if (string.IsNullOrEmpty (searchmcc)) {
				searchmcc = aib.getCountry ();
			}
			if (string.IsNullOrEmpty (searchlge)) {
				searchlge = Application.systemLanguage.ToString ();
			}

			// Fields are positional, token;mcc;language;gid. "v3;KR" replaces only token and mcc.
			if ( CorgiFile.CanRead( CDS_PARAM_FILE ) )
			{
				ResourceHelper.FORCE_CDS_DOWNLOAD = true;
				string strTemp = CorgiFile.ReadStringToEndFromFile(CDS_PARAM_FILE);
				string[] strParams = strTemp.Split(new char[] {';'});
				if(strParams.Length > 0)
				{
					token = strParams[0];
				}
				if(strParams.Length > 1)
				{
					searchmcc = strParams[1];
				}
				if(strParams.Length > 2)
				{
					searchlge = strParams[2];
				}
				if(strParams.Length > 3)
				{
					searchgid = strParams[3];
				}
			}
			//
			// mcc.txt 받기
			//
			m_trimMcc = string.Empty;
			
			CorgiVersion.LoadBuildVersion();
			// The cache name holds every query value. Dots become underscores, e.g. build "1.0.2"
			// with token "v2" starts "MCC_1_0_2_v2_". Line breaks read from the cds file are
			// stripped.
			m_pathMcc = CorgiString.Format("MCC_{0}_{1}_{2}_{3}_{4}", 
				CorgiVersion.BuildVersion, 
				token, 
				searchgid, 
				searchmcc, 
				searchlge );
			m_pathMcc = m_pathMcc.Replace( ".", "_" );
			m_pathMcc = m_pathMcc.Replace( "\r", string.Empty );
			m_pathMcc = m_pathMcc.Replace( "\n", string.Empty );
			
			// A cached reply is used without any network call. The fetched reply is kept only in
			// m_trimMcc here; it is written to the file by WriteMcc.
			if ( CorgiFile.CanRead(m_pathMcc) )
			{
				m_trimMcc = CorgiFile.ReadStringToEndFromFile( m_pathMcc );
			}
			else
			{
				string url = CorgiString.Format( (System.Environment.GetEnvironmentVariable("CORGI_CDS_URL") ?? "http://cds.example") + "/mcc/mcc_check_{0}.php?searchgid={1}&searchmcc={2}&searchlge={3}", 
					token,
					searchgid,
					searchmcc,
					searchlge );
				OnLog( url );
				
				WWW www = new WWW(url);
				yield return www;
				
				if( !string.IsNullOrEmpty(www.error))
				{
					OnFailed("[OnCrtCheckMcc]" + www.error);
					yield break;
				}
				
				m_trimMcc = www.text.Trim();
			}
			
			//
			// mcc.txt 파싱
			//
			// 서버 접속 정보
			string conn_ip = string.Empty;
			string language = string.Empty; // ko
			
			// 다운로드 설정
			int result_value = 0; // 결과 값 1 이면 OK
			string result_msg = string.Empty;// 결과 메시지 OK 라면 정상록드
			string cloud_url = string.Empty;// 접속 URL
			string cdn_url = string.Empty;
			
			System.Exception ex = null;
			// A parse error is only logged. result_value then stays 0, which falls to the default
			// case below.
			try
			{
				System.Xml.XmlDocument cDoc = new System.Xml.XmlDocument();
				cDoc.XmlResolver = null;
				cDoc.LoadXml(m_trimMcc);
				
				System.Xml.XmlNode cRoot = cDoc.SelectSingleNode("mcc");
				foreach( System.Xml.XmlNode cNode in cRoot.ChildNodes)
				{
					if ( cNode.Name.Equals("conn_ip"))
					{
						conn_ip = cNode.InnerText;
						OnLog("[OnCrtCheckMcc] conn_ip : " + conn_ip);
						continue;
					}
					
					if ( cNode.Name.Equals("language"))
					{
						language = cNode.InnerText;
						Debug.Log( "[OnCrtCheckMcc] language : " + language );
						continue;
					}
					
					if ( cNode.Name.Equals("result_value"))
					{
						result_value = int.Parse( cNode.InnerText );
						Debug.Log( "[OnCrtCheckMcc] result_value : " + result_value );
						continue;
					}
					
					if ( cNode.Name.Equals("result_msg"))
					{
						result_msg = cNode.InnerText;
						Debug.Log( "[OnCrtCheckMcc] result_msg : " + result_msg );
						continue;
					}
					
					if ( cNode.Name.Equals("cloud_url"))
					{
						cloud_url = cNode.InnerText;
						Debug.Log( "[OnCrtCheckMcc] cloud_url : " + cloud_url );
						continue;
					}
					
					if ( cNode.Name.Equals("cdn_url"))
					{
						cdn_url = cNode.InnerText;
						Debug.Log( "[OnCrtCheckMcc] cdn_url : " + cdn_url );
						continue;
					}
				}
			}
			catch(System.Exception e)
			{
				ex = e;
				Debug.LogError("[OnCrtCheckMcc]" + ex.Message);
				Debug.LogError("[OnCrtCheckMcc]" + ex.Source);
				Debug.LogError("[OnCrtCheckMcc]" + ex.StackTrace);
			}
			
			//
			// message 표시
			//
			string strErr = string.Empty;
			// 1 is success. -1 and -3 show the server message, -2 adds the cloud URL, and any
			// other value is reported as unknown.
			switch( result_value )
			{
			case 1:
				OnLog( "CDS load Succeed" );
				break;
			case -1:
				strErr = result_msg;
				break;
			case -2:
				strErr = result_msg + " : " + cloud_url;
				break;
			case -3:
				strErr = result_msg;
				break;
			default:
				strErr = "Unkown result_value";
				break;
			}

			if (searchmcc.Equals("ZH"))
			{
				CorgiCrashReport.HockeyAppUserLog("[OnCrtCheckMcc]", "MCC is ZH");
			}

			// On any error the cache file is deleted, so the next launch asks the server again.
			// For -1, OK quits the app; for other codes the launch goes on once the dialog closes,
			// checked every 5 seconds.
			if( ! string.IsNullOrEmpty( strErr ) )
			{
				CorgiFile.DeleteFile(m_pathMcc);
				
				List<string> log = new List<string>();
				log.Add("[OnCrtCheckMcc]");
				log.Add(m_pathMcc);
				log.Add(m_trimMcc);
				CorgiCrashReport.HockeyAppUserLog("[OnCrtCheckMcc]", log);
				
				OnLog(strErr);
				if (null != m_uiDialog)
				{
					if(result_value == -1) //-1은 CDS처리상 번역되지 않은 오류지점이므로 재시도	는 우선 퀄록하도록 예외처리
					{
						m_uiDialog.ShowDialog( (strErr + " : " + result_value), DialogType.OKOnly, OnQuit );
						yield break;
					}
					else	//영향도에 차이가 여전히 존재하여 미심사된 CDS연결은 OK인 상황, MCC 처리방식은 수정필요하나 공수 크므로 여기서 처리
					{
						m_uiDialog.ShowDialog( (strErr + " : " + result_value), DialogType.OKOnly, null );
					}
				}
				
				while (m_uiDialog.IsOpen)
				{
					yield return new WaitForSeconds(5);
				}
			}
			
			//
			// Resource Url Update
			//
			ResourceHelper.CDN_ROOT = cdn_url;
			
			OnProgress(0.3f);
			yield return new WaitForSeconds( 0.1f );
			
			//
			// Connect Version Update
			//
			yield return StartCoroutine( OnCrtLoadVersion() );

			// 연결지점중에서 mcc체크결과화 일치하는 IP가 있는 지점으 서버로 인덱스 강제 부여
			
			OnProgress(0.6f);
			yield return new WaitForSeconds( 0.1f );
			
			//
			// Cloud Url Update
			//
			if ( Singleton<CorgiClient>.Instance.CurrServerIndex == -1 )
			{
				OnLog( "Set MCC!!!!!!!!!!!!");
				if ( result_value == 1 )
				{
					if ( !Singleton<CorgiClient>.Instance.HasServerUrl(cloud_url) )
					{
						if ( CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_RELEASE )
						{
							if( null != m_uiDialog )
							{
								OnLog( "Can not find cloud_url in connect.xml : " + cloud_url );
								m_uiDialog.ShowDialog( "Can not find cloud_url in connect.xml  : " + cloud_url, DialogType.OKOnly );
								while(m_uiDialog.IsOpen)
								{
									yield return 0;
								}
							}
						}
					}
					Singleton<CorgiClient>.Instance.SetCurrServerIndexByUrl( cloud_url );
				}
			}
			
			OnProgress(1);
			yield return new WaitForSeconds( 0.1f );
			yield return 0;
		}
	}
}
