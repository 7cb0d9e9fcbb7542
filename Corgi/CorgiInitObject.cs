/*
 * Keeps a single persistent game object that creates an ordered list of ICorgiInit subsystems and
 * passes Unity's Awake, Start, Update and OnDestroy to each of them in list order. Awake also
 * registers socket client warning and error handlers that write to the Unity log. The game is
 * saved when the app pauses or quits, and a server time sync is requested when it resumes.
 * Callbacks named by string from native code set flags in user info or schedule the app to quit.
 */
using UnityEngine;
using System.Collections.Generic;

using Corgi.Protocol;

namespace Corgi {
	public class CorgiInitObject : MonoBehaviour {
		/// <summary>
		/// Shared by every instance; each Awake takes the next value, so only the first instance
		/// created gets index 0 and survives scene loads.
		/// </summary>
		private static int count = 0;

		private int index = 0;
		private bool isPaused = false;

		private List<ICorgiInit> _initList;
		
		void Awake()
		{
			if (Application.platform == RuntimePlatform.Android)
				System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
			
			index = count++;
			
			if (index == 0)
			{
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				// Later instances return here before subscribing or building _initList, so their
				// OnDestroy stops at the null check.
				Destroy(gameObject);
				return;
			}
			CorgiSocketClient.OnWarringHandler += OnWarning;
			CorgiSocketClient.OnErrorHandler += OnError;
			
			_initList = new List<ICorgiInit>();
			// 순서를 조심해라!! 자칫하다가 생성기 잘못되면 몰래버그 됨!!
			_initList.Add(new CorgiThread());
			_initList.Add(new CorgiResponseCheck());
			// The list order is the order in which Awake, Start, Update and Destroy are called on
			// these subsystems.
			_initList.Add(Singleton<CorgiStaticData>.Instance);
			_initList.Add(Singleton<Corgi.UI.GamePhaseManager>.Instance);
			_initList.Add(Singleton<Corgi.UI.BroadcastManager>.Instance);
			_initList.Add(new InputEventManager());
			_initList.Add(Singleton<Corgi.GameLogic.ChatingManager>.Instance);
			_initList.Add(Singleton<Corgi.GameLogic.GuildManager>.Instance);
			_initList.Add(Singleton<Corgi.GameLogic.GuildRaidManager>.Instance);

			Corgi.UI.TutorialManager tutorialManager = Singleton<Corgi.UI.TutorialManager>.Instance;

			GameLogic.SkillTargetCompFactory.Init();

			// Each subsystem's Awake runs only after all of them are in the list, and before the
			// level helper and tracking helper are initialised.
			for(int i = 0; i < _initList.Count; ++i)
			{
				ICorgiInit init = _initList[i];
				init.Awake();
			}
			
			Singleton<CorgiLVLHelper>.Instance.Init();

			CorgiTrackingHelper.Init();
		}
		
		void OnDestroy()
		{
			CorgiSocketClient.OnLogHandler -= OnLog;
			CorgiSocketClient.OnWarringHandler -= OnWarning;
			CorgiSocketClient.OnErrorHandler -= OnError;

			if (_initList == null)
				return;

			// Teardown runs in creation order, not in reverse.
			for(int i = 0; i < _initList.Count; ++i)
			{
				ICorgiInit init = _initList[i];
				init.Destroy();
			}
		}
		
		void OnLog(string i_strLog)
		{
			Debug.Log(i_strLog);
		}
		void OnWarning(string i_strLog)
		{
			Debug.LogWarning(i_strLog);
		}
		void OnError(string i_strLog)
		{
			Debug.LogError(i_strLog);
		}
		
		void Start()
		{
			for(int i = 0; i < _initList.Count; ++i)
			{
				ICorgiInit init = _initList[i];
				init.Start();
			}
		}

		void Update()
		{
			for (int i = 0; i < _initList.Count; ++i)
			{
				ICorgiInit init = _initList[i];
				init.Update();
			}
		}

		#region Application Event Handler
		void OnDidReceiveMemoryWarning()
		{
			// The preload manager is checked for null before use, but the resource pool is not.
			Corgi.GameLogic.ResourcePool.instance.SafeDispose();

			if (MonoSingleton<Corgi.GameLogic.PreloadManager>.instance != null)
			{
				MonoSingleton<Corgi.GameLogic.PreloadManager>.instance.UnloadUnusedResources();
			}

			Debug.Log("--- OnDidReceiveMemoryWarning!!!!!!!!!!!!!");
		}

		void OnApplicationPause(bool pause)
		{
			Debug.Log("OnApplicationPause : " + pause);
			if (pause)
			{
				isPaused = true;
				if(Singleton<Corgi.UI.GamePhaseManager>.Instance != null)
				{
					Singleton<Corgi.UI.GamePhaseManager>.Instance.SaveGame();
				}
			}
			else
			{
				// A resume syncs only after a real pause and only for a logged-in, reachable
				// client; for example pause(true) then pause(false) sends one request, while a
				// second pause(false) sends none.
				if (isPaused)
				{
					isPaused = false;
					/*
					* 로그인 이후에 서버 타임를 체크하도록 한다.
					*/
					if (Singleton<Corgi.GameLogic.Player>.Instance.Id != null && Application.internetReachability != NetworkReachability.NotReachable)
						Singleton<CorgiClient>.Instance.Request(new SyncServerTimestamp(null));
				}
			}
		}
		
		//unity에서 종료되는 시점과 같이 들어가나...
		void OnApplicationQuit()
		{
			if(Singleton<Corgi.GameLogic.ChatingManager>.Instance != null)
			{
				Singleton<Corgi.GameLogic.ChatingManager>.Instance.Disconnect();
			}
			
			if(Singleton<Corgi.UI.GamePhaseManager>.Instance != null)
			{
				Singleton<Corgi.UI.GamePhaseManager>.Instance.SaveGame();
			}
		}
		#endregion


		void InitXigncode()
		{
			Debug.Log( "Unity InitXigncode" );

			// Reaches the current Android activity through UnityPlayer.currentActivity and runs a
			// native method on it, so this works only on Android.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			jo.Call("InitXigncode");
		}
		
		void OnXigncodeCookie(string cookie)
		{
			Debug.Log( "Unity Get Xigncode Cookie : " + cookie );
			Singleton<CorgiUserInfo>.Instance.xigncodeCookie = cookie;
		}

		void OnHackDetected(string code)
		{
			Debug.Log( "Unity OnHackDetected : " + code );
			// Invoke finds the quit method by its name string after 5 seconds, so renaming
			// ForceApplicationQuit breaks the delayed quit.
			Invoke("ForceApplicationQuit", 5.0f);
		}

		// 강제 종료
		void ForceApplicationQuit()
		{
			Application.Quit();
		}

		void OnPGSResult( string resultCode )
		{
			Debug.Log( "OnPGSResult : " + resultCode );
			// Only these two exact strings change the login flag; any other result leaves it as it
			// is.
			if(resultCode == "onConnected")
			{
				Singleton<CorgiUserInfo>.Instance.isPgsLogined = true;
			}
			else if(resultCode == "onDisconnect")
			{
				Singleton<CorgiUserInfo>.Instance.isPgsLogined = false;
			}

		}
	}
}
