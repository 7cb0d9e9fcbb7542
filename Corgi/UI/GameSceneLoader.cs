/*
 * Runs a persistent loading screen across a scene change. StartLoad takes the next scene name from
 * GamePhaseManager and maps the main or combat scene to a level code. Through Invoke it then
 * closes an open epilogue popup and starts CoStartSceneLoad. The coroutine caps the frame rate,
 * blocks input and frees resources by direction of travel. It loads a blank level, then the target
 * scene asynchronously, waits for preloading and the world map, restores the frame rate and opens
 * the loading door. The object destroys itself once the load has finished and
 * RequestDestoryLoading has been called, in either order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI 
{
	public class GameSceneLoader : MonoBehaviour {

		public const string GAME_SCENE_FILE = "scene_game";

		public string loadSceneName;

		AsyncOperation asyncOp;

		int targetLoadingLevel = -1;

		bool _gotDestroyRequest;
		bool _sceneLoadComplete;

		int _savedFPS = 30;

		public UILoading loadingUI;

		public bool IsLevelLoadingComplete { get { return _levelLoadingComplete; } }

		bool FromCombatToMain { get { return targetLoadingLevel == (int)MY_LOADING_LEVEL.MAIN ? true : false; } }
		bool FromMainToCombat { get { return targetLoadingLevel == (int)MY_LOADING_LEVEL.COMBAT ? true : false; } }

		void Awake()
		{	
			// The loader survives the scene change it drives.
			GameObject.DontDestroyOnLoad( this );

			if(loadingUI != null)
			{
				loadingUI.Open();
				loadingUI.Clear();
			}

			// Resource setup progress is fed into the bar. OnDestroy removes this handler through
			// OnDestory.
			ResourcePool.HandleProgress += OnSetupProgress;
		}

		void OnDestory()
		{
			ResourcePool.HandleProgress -= OnSetupProgress;
		}
		
		bool _levelLoadingComplete;

		public void StartLoad()
		{
			// loadSceneName stays set until the scene finishes loading, so a call during a load is
			// ignored.
			if (!string.IsNullOrEmpty(loadSceneName))
			{
				return;
			}

			_levelLoadingComplete = false;

			loadSceneName = GamePhaseManager.Instance.NextSceneName;

			// Any other scene name sets targetLoadingLevel to -1. Then no
			// level-specific cleanup or frame rate refresh runs.
			if (loadSceneName == "scene0_main")
			{
				targetLoadingLevel = (int)MY_LOADING_LEVEL.MAIN;
			}
			else if (loadSceneName == "scene3_combat")
			{
				targetLoadingLevel = (int)MY_LOADING_LEVEL.COMBAT;
			}
			else
			{
				targetLoadingLevel = -1;
			}

			Invoke("StartLoadScene", 0.0f);
		}

		void Update()
		{
			// Once the async load is done, SetLoadingComplete runs every frame until OnDestroy
			// clears asyncOp.
			if(asyncOp != null)
			{
				if(asyncOp.isDone == false)
				{
					SetLoadingProgress();
				}
				else
				{
					SetLoadingComplete();
				}
			}
		}

		void StartLoadScene()
		{
			bool isNotEpiloguePopupNow = true;

			if (MonoSingleton<GlobalUI>.instance != null && isNotEpiloguePopupNow == MonoSingleton<GlobalUI>.instance.uiEpiloguePopup.IsOpen)
				MonoSingleton<GlobalUI>.instance.uiEpiloguePopup.Close();

			StartCoroutine("CoStartSceneLoad");
		}

		void SetLoadingProgress()
		{
			// Before the async load starts asyncOp is null, so the bar reads stream progress for
			// the level code.
			float progress = (asyncOp != null) ? asyncOp.progress : Application.GetStreamProgressForLevel(targetLoadingLevel);
			if(loadingUI != null)
			{
				loadingUI.SetLoadingProgress(progress);
			}
		}

		void SetLoadingComplete()
		{
			// This restores the rate saved before loading. Main refreshes the forced rate with
			// true, combat with false, and other scenes skip the refresh.
			OptionManager.Instance.SetFPS(_savedFPS);

			if (targetLoadingLevel == (int)MY_LOADING_LEVEL.MAIN)
			{
				OptionManager.Instance.RefreshForcedSetFPS(true);
			}
			else if (targetLoadingLevel == (int)MY_LOADING_LEVEL.COMBAT)
			{
				OptionManager.Instance.RefreshForcedSetFPS(false);
			}

			if(loadingUI != null)
			{
				loadingUI.SetLoadingProgress(1.0f);
			}
		}

		public IEnumerator CoStartSceneLoad()
		{
			_sceneLoadComplete = false;

			Debug.LogWarning("!!!! CoStartSceneLoad()");

			// The current rate is kept for SetLoadingComplete, and rates above 15 are capped at 15
			// while loading.
			_savedFPS = Application.targetFrameRate;
			if(Application.targetFrameRate > 15)
			{
				OptionManager.Instance.SetFPS(15);
			}

			UICamera.InputStopping = true;

			if(loadingUI != null)
			{
				loadingUI.SetRandomTooltip();
			}

			ResourcePool.instance.Dispose(CorgiConst.SLOTITEM_PARTYCHARACTER, false);
			ResourcePool.instance.Dispose(CorgiConst.SLOTITEM_EXPLORECHARACTER, false);

			yield return StartCoroutine(GamePhaseManager.Instance.CrtLoadBlankLevel());

			// Leaving combat disposes dungeon, atlas, preload and ghost-model data. Entering
			// combat disposes atlases, the texture folder and models outside the dungeon's
			// character lists.
			if (FromCombatToMain)
			{
				if (DungeonManager.Instance != null)
					DungeonManager.Instance.OnDestroy();

				if (UIAtlasManager.Instance != null)
				{
					UIAtlasManager.Instance.DisposeWhenCombatExit();
				}

				if (null != PreloadManager.instance)
					PreloadManager.instance.Dispose();

				if (CharacterModelLoadManager.Instance != null)
				{
					CharacterModelLoadManager.Instance.DisposeGhostModels();
				}
			}
			else if (FromMainToCombat)
			{
				if (UIAtlasManager.Instance != null)
					UIAtlasManager.Instance.DisposeWhenCombatEnter();

				ResourcePool.instance.Dispose(CorgiConst.TEXTURE_FOLDER, false);

				DungeonManager dungeonManager = DungeonManager.Instance;

				if (dungeonManager != null && null != PreloadManager.instance)
				{
					PreloadManager.instance.DisposeUnusedModelWhenCombatStart(dungeonManager.CharList, dungeonManager.SubCharList);
				}
			}

			MonoSingleton<SoundManager>.instance.DeleteAllSoundClip();

			PopupBase.ClearOpenedPopupBase();

			Debug.Log("Loading Start : " + loadSceneName);

			Application.backgroundLoadingPriority = ThreadPriority.Normal;

			asyncOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(loadSceneName);

			while (asyncOp != null && !asyncOp.isDone)
			{
				SetLoadingProgress();
				yield return 0;
			}

			yield return 0;

			Debug.Log("Loading Completed : " + loadSceneName);

			_levelLoadingComplete = true;
			// Clearing the name lets StartLoad accept the next request.
			loadSceneName = null;

			if (null != PreloadManager.instance)
			{
				yield return StartCoroutine(PreloadManager.instance.UnloadUnusedAssetsCoroutine());

				// This allows preloading to begin. The loop then waits until PreloadManager
				// reports IsDone.
				PreloadManager.instance.CanStartPreLoading = true;

				while (!PreloadManager.instance.IsDone)
				{
					yield return 0;
				}
			}

			yield return 0;

			SetLoadingComplete();

			yield return 0;

			EGamePhase curPhase = GamePhaseManager.Instance.GamePhase;

			// The world map, and the main menu that a combat goes back to, wait for the world map's
			// loading before the door opens. Other phases never open the door here.
			if (curPhase == EGamePhase.WorldMap || curPhase == EGamePhase.MainMenu)
			{
				NewWorldmapSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();

				while (sceneManager != null && sceneManager.IsLoadingWorldmap)
				{
					yield return 0;
				}

				MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();
			}
			else if (curPhase == EGamePhase.Combat)
			{
				MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();
			}

			_sceneLoadComplete = true;
			// This removes the object only if RequestDestoryLoading already ran; otherwise that
			// later call does it. GameObject.Destroy takes effect at end of frame, so input is
			// still unblocked below.
			Destroy();

			UICamera.InputStopping = false;

		}

		void OnSetupProgress(float progress)
		{
			// Setup progress fills only the first 70% of the bar, so 0.5 shows as 0.35.
			float p = progress * 0.7f;
			if(loadingUI != null)
			{
				loadingUI.SetLoadingProgress(p);
			}
		}

		void Destroy()
		{
			// Both flags are needed, so the object is not destroyed mid-load even if a request
			// comes early.
			if(_gotDestroyRequest && _sceneLoadComplete)
			{
				GameObject.Destroy(gameObject);
			}
		}

		void OnDestroy() 
		{
			asyncOp = null;
			OnDestory();
		}

		public void RequestDestoryLoading() 
		{ 
			_gotDestroyRequest = true;
			Destroy();
		}
	}
}
