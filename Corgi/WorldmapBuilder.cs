/*
 * Loads the normal and heroic world map prefabs, each with its camera, through the resource pool,
 * activates one of them, and keeps its dungeon flags in step with the player's characters. A
 * coroutine allocates the camera and then the map, keeps both across scene loads and waits for the
 * map's WorldmapRoot to report isLoaded. SetActiveWorldmap then records the active map.
 * InitWorldmapDungeonFlagList retries every frame until that map is loaded, then collects and
 * configures the scene's WorldmapDungeonFlag objects and starts ProcessDungeonExplore, which runs
 * once per second to fill each flag's gauge and markers. DisposeWorldmap stops that polling and
 * returns loaded prefabs to the pool.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace Corgi
{
	public class WorldmapBuilder : MonoSingleton<WorldmapBuilder>
	{
		/// <summary>
		/// Prefab names are appended to "Worldmap/Camera/" and "Worldmap/" as resource paths, and
		/// nameScrollview is looked up by object name in SetActiveWorldmap. The two GameObjects
		/// stay null until the load coroutine fills them, which is how isLoadedWorldmap and
		/// HideWorldmap recognise a map that is not loaded.
		/// </summary>
		[System.Serializable]
		public class WorldmapInfo
		{
			public string prefabWorldmap;
			public string prefabCamera;
			public string nameScrollview;
			[HideInInspector]
			public GameObject worldmapGo;
			[HideInInspector]
			public GameObject cameraGo;
		}

		/// <summary>
		/// GetExploreFlagInfo returns the first entry whose type matches, so any later entry for
		/// the same type is ignored.
		/// </summary>
		[System.Serializable]
		public class ExploreFlagInfo
		{
			public CharacterType chrType;
			public Material		mat;
		}

		[System.Serializable]
		public class DungeonAnimationInfo
		{
			public int 		dungeonIndex;
			public string	enterClipName;
		}

		public WorldmapInfo	worldmapNormal;
		public WorldmapInfo	worldmapHero;

		public List<WorldmapDungeonFlag> dungeonFlagList = new List<WorldmapDungeonFlag>();
		/// <summary>
		/// Indexed by dungeonIndex-1, so entry 0 belongs to dungeon 1; each value becomes that
		/// flag's offsetDungeonListUI with z set to 0.
		/// </summary>
		public List<Vector2> dungeonListOffsets = new List<Vector2>();
		/// <summary>
		/// Also indexed by dungeonIndex-1: x becomes the flag's cameraMoveStart and y its
		/// cameraMoveEnd.
		/// </summary>
		public List<Vector2> cameraMoveList = new List<Vector2>();

		public UIScrollView			worldmapDragView;

		public List<ExploreFlagInfo> exploreFlagMatList = new List<ExploreFlagInfo>();
		public List<DungeonAnimationInfo> dungeonAnimationList = new List<DungeonAnimationInfo>();

		public DungeonNameList dungeonNameList;

		[HideInInspector]
		public static bool			IsInit = false;

		/// <summary>
		/// Assigned only by SetActiveWorldmap. The flag list waits for this map to finish loading
		/// and compares it with worldmapNormal to choose clip names.
		/// </summary>
		WorldmapInfo		activeWorldmapInfo;

		public override void Init()
		{
			base.Init();
		}

		public void InitWorldmapDungeonFlagList()
		{
			// If the active map is not loaded yet, try again next frame. Cancelling first leaves
			// exactly one pending retry. While SetActiveWorldmap has not run, activeWorldmapInfo
			// is null and the retries continue.
			if(isLoadedWorldmap(activeWorldmapInfo)==false)
			{
				CancelInvoke("InitWorldmapDungeonFlagList");
				Invoke("InitWorldmapDungeonFlagList", 0f);
				return;
			}

			dungeonNameList = GameObject.FindObjectOfType<DungeonNameList>();

			WorldmapDungeonFlag[] worldmapDungeonFlagList = GameObject.FindObjectsOfType<WorldmapDungeonFlag>();
			// The list is rebuilt from the flags found on this call, so entries from an earlier
			// call are dropped.
			dungeonFlagList.Clear();

			for(int i=0; i<worldmapDungeonFlagList.Length; ++i)
			{
				// Each flag starts hidden and with no markers; the next ProcessDungeonExplore tick
				// adds markers back for characters that are exploring.
				worldmapDungeonFlagList[i].SetActiveDungeon(false);
				worldmapDungeonFlagList[i].ResetAllExploreFlag();

				string clipName = string.Empty;
				// Clip names follow the index. For example, dungeon 3 gets "camera_angle 3" on the
				// normal map and "camera_angle 3_hero" on the heroic one. For this class Equals
				// compares references, so the test checks for the worldmapNormal instance itself.
				if(activeWorldmapInfo.Equals(worldmapNormal))
				{
					clipName = CorgiString.Format("camera_angle {0}", worldmapDungeonFlagList[i].dungeonIndex);
				}
				else
				{
					clipName = CorgiString.Format("camera_angle {0}_hero", worldmapDungeonFlagList[i].dungeonIndex);
				}
				worldmapDungeonFlagList[i].enterAnimationName = clipName;

				// Only the upper bound is checked. With 4 offsets, dungeon 4 reads entry 3 and
				// dungeon 5 keeps the offset it already had.
				if(worldmapDungeonFlagList[i].dungeonIndex <= dungeonListOffsets.Count)
				{
					Vector2 offset = dungeonListOffsets[worldmapDungeonFlagList[i].dungeonIndex-1];
					worldmapDungeonFlagList[i].offsetDungeonListUI = new Vector3(offset.x, offset.y, 0f);
				}

				if(worldmapDungeonFlagList[i].dungeonIndex <= cameraMoveList.Count)
				{
					Vector2 cameraMoveInfo = cameraMoveList[worldmapDungeonFlagList[i].dungeonIndex-1];
					worldmapDungeonFlagList[i].cameraMoveStart = cameraMoveInfo.x;
					worldmapDungeonFlagList[i].cameraMoveEnd   = cameraMoveInfo.y;
				}

				// 탐사구역 인덱스에 따른 분류.
				if(worldmapDungeonFlagList[i].dungeonIndex > 0 && worldmapDungeonFlagList[i].dungeonIndex <= 5)
				{
					// Dungeons 1–5 get code 1 and 6–10 get code 2; every other index, including 0
					// and negatives, falls to code 3.
					worldmapDungeonFlagList[i].worldmapCode = 1;
				}
				else if(worldmapDungeonFlagList[i].dungeonIndex > 5 && worldmapDungeonFlagList[i].dungeonIndex <= 10)
				{
					worldmapDungeonFlagList[i].worldmapCode = 2;
				}
				else
				{
					worldmapDungeonFlagList[i].worldmapCode = 3;
				}

				// With no DungeonNameList in the scene, dungeonText keeps whatever value the flag
				// already had.
				if(dungeonNameList != null)
				{
					worldmapDungeonFlagList[i].dungeonText = dungeonNameList.GetDungenText(worldmapDungeonFlagList[i].dungeonIndex);
				}

				dungeonFlagList.Add(worldmapDungeonFlagList[i]);
			}

			// Restarting the repeat instead of adding another keeps a single poll per second when
			// this runs again after a map switch.
			CancelInvoke("ProcessDungeonExplore");
			InvokeRepeating("ProcessDungeonExplore", 0f, 1f);

			IsInit = true;
		}

		/// <summary>
		/// Only the first flag with a matching index changes; null entries, such as destroyed
		/// flags, are skipped.
		/// </summary>
		public void HideDungeonIndicator(int index)
		{
			foreach(var dungeonFlag in dungeonFlagList)
			{
				if(null == dungeonFlag)	continue;

				if(dungeonFlag.dungeonIndex == index)
				{
					dungeonFlag.SetActiveDungeon(false);
					break;
				}
			}
		}

		/// <summary>
		/// Stores the group code on the first flag with this index and shows its touch effect.
		/// GetDungeonFlag later finds the flag by that code.
		/// </summary>
		public void SetDungeonFlag(int index, long dungeonGroupCode)
		{
			foreach(var dungeonFlag in dungeonFlagList)
			{
				if(null == dungeonFlag)	continue;

				if(dungeonFlag.dungeonIndex == index)
				{
					dungeonFlag.dungeonGroupCode = dungeonGroupCode;
					dungeonFlag.SetActiveDungeon(true);
					break;
				}
			}
		}

		/// <summary>
		/// A linear search that returns the first match, or null when no flag carries the code;
		/// ProcessDungeonExplore then shows nothing for that character.
		/// </summary>
		public WorldmapDungeonFlag GetDungeonFlag(long dungeonGroupCode)
		{
			foreach(var dungeonFlag in dungeonFlagList)
			{
				if(null != dungeonFlag && dungeonFlag.dungeonGroupCode == dungeonGroupCode)
				{
					return dungeonFlag;
				}
			}
			return null;
		}

		public ExploreFlagInfo GetExploreFlagInfo(CharacterType chrType)
		{
			foreach(var exploreFlagInfo in exploreFlagMatList)
			{
				if(exploreFlagInfo.chrType == chrType)
					return exploreFlagInfo;
			}
			return null;
		}

		private void CreateFxExploreComplete(WorldmapDungeonFlag dungeonFlag)
		{
			if(dungeonFlag == null)
				return;

			if(dungeonFlag.exploreCompleteFx != null)
			{
				dungeonFlag.exploreCompleteFx.SetActive(true);
			}
		}

		public void DeleteFxExploreComplete(WorldmapDungeonFlag dungeonFlag)
		{
			if(dungeonFlag == null)
				return;

			if(dungeonFlag.exploreCompleteFx != null)
			{
				dungeonFlag.exploreCompleteFx.SetActive(false);
			}
		}

		/// <summary>
		/// For each character with an ExploreId, the flag bound to its explore group code gets a
		/// gauge value and that character's marker. Characters whose group code matches no flag are
		/// passed over.
		/// </summary>
		void ProcessDungeonExplore()
		{
			List<Corgi.GameLogic.CharacterItem> characterDataList = Singleton<Corgi.GameLogic.Player>.Instance.CharList;
			if (characterDataList==null)
				return;

			for(int i=0; i<characterDataList.Count; ++i)
			{
				// UpdateExplore
				Corgi.GameLogic.CharacterItem charItem = (Corgi.GameLogic.CharacterItem)characterDataList[i];
				if(charItem == null || charItem.ExploreId == null)
					continue;

				WorldmapDungeonFlag worldmapDungeonFlag = GetDungeonFlag(charItem.ExploreDungeonGroupCode);
				if(worldmapDungeonFlag != null)
				{
					long spawnStamp		= charItem.ExploreStartStamp;
					long endTimestamp 	= charItem.ExploreEndStamp;
					// The gauge shows the elapsed share of the explore span. With start 1,000, end
					// 11,000 and 6,000 from GetUtcNowMillisOffset, the remaining time is 5,000 of
					// a 10,000 span, so fillRatio = 1 - 0.5 = 0.5.
					long epsilonMillis 	= endTimestamp - spawnStamp;
					long nowTimestamp	= endTimestamp - CorgiTime.GetUtcNowMillisOffset();
					float fillRatio 	= 1f - ((float)nowTimestamp / (float)epsilonMillis);

					// Once the end time has passed, the ratio exceeds 1; it is held at 0.99 and
					// the completion effect is shown. A ratio of exactly 1 takes the else branch.
					if(fillRatio > 1f)
					{
						fillRatio = 0.99f;

						CreateFxExploreComplete(worldmapDungeonFlag);
					}
					else
					{
						DeleteFxExploreComplete(worldmapDungeonFlag);
					}

					worldmapDungeonFlag.SetExploreTimeGauge(fillRatio);
					// AddExploreFlag ignores a character that is already shown, so calling it
					// every second adds no duplicate markers.
					worldmapDungeonFlag.AddExploreFlag(charItem.CharType);

				}
			}
		}

		#region Worldmap
		/// <summary>
		/// Only a finished load blocks a new one. While the coroutine is still running, worldmapGo
		/// is null and isLoadedWorldmap returns false.
		/// </summary>
		public void LoadWorldmapNormal()
		{
			if(isLoadedWorldmap(worldmapNormal))
				return;

			WorldmapInfo worldmapInfo = worldmapNormal;
			StartCoroutine(OnCrtLoadWorldmap(worldmapInfo));
		}

		/// <summary>
		/// Progress goes to the start-up loading screen only when one exists; otherwise it is
		/// dropped.
		/// </summary>
		void OnSetProgress(float fProgress)
		{
			if( null != MonoSingleton<UI.UIGameStartLoading>.instance )
			{
				MonoSingleton<UI.UIGameStartLoading>.instance.SetLoadingProgress( fProgress );
			}
		}

		/// <summary>
		/// Loads the camera first and then the map, reporting 0.25, 0.5, 0.75 and 1. The camera is
		/// kept inactive until SetActiveWorldmap turns it on.
		/// </summary>
		private IEnumerator OnCrtLoadWorldmap(WorldmapInfo worldmapInfo)
		{
			Corgi.GameLogic.ResourcePool.eLoadType eLoadType = Corgi.GameLogic.ResourcePool.instance.DefaultLoadType;

			Corgi.GameLogic.IResourcesStack stackWorldmapCamera = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack("Worldmap/Camera/" + worldmapInfo.prefabCamera, eLoadType);

			// Each yield return 0 waits one frame before polling again.
			while(!stackWorldmapCamera.IsDone)
			{
				yield return 0;
			}
			OnSetProgress(0.25f);
			yield return 0;

			GameObject prefabCamera = stackWorldmapCamera.Alloc();
			worldmapInfo.cameraGo = prefabCamera;

			GameObject.DontDestroyOnLoad(prefabCamera);
			prefabCamera.SetActive(false);

			Corgi.GameLogic.IResourcesStack stackWorldmap = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack("Worldmap/" + worldmapInfo.prefabWorldmap, eLoadType);

			while(!stackWorldmap.IsDone)
			{
				yield return 0;
			}
			OnSetProgress(0.5f);

			yield return 0;

			// If allocation returns null, worldmapGo stays unset and the map never counts as
			// loaded, yet progress still reaches 1.
			GameObject worldmapGo = stackWorldmap.Alloc();

			if(worldmapGo != null)
			{
				CorgiExtensions.DestroyMeshColliders(worldmapGo);

				// 3. worldmap을 Dontdestroyonload
				worldmapInfo.worldmapGo = worldmapGo;
				GameObject.DontDestroyOnLoad(worldmapGo);

				WorldmapRoot worldmapRoot = worldmapGo.GetComponent<WorldmapRoot>();
				// Waits for WorldmapRoot to finish building its child prefabs. This requires that
				// component on the map's root object.
				while(worldmapRoot.isLoaded==false)
				{
					yield return 0;
				}

				// !! Animation
				Animation animationRoot = worldmapGo.GetComponent<Animation>();
				if(animationRoot != null)
				{
					AnimationState animState = animationRoot["camera_1to2_fix"];
					
				}
				else
				{
					Debug.LogWarning("animationRoot == null");
				}
			}
			
			OnSetProgress(0.75f);

			yield return 0;

			OnSetProgress(1f);

			yield return 0;

		}

		public void LoadWorldmapHeroic()
		{
			if(isLoadedWorldmap(worldmapHero))
				return;

			WorldmapInfo worldmapInfo = worldmapHero;
			StartCoroutine(OnCrtLoadWorldmap(worldmapInfo));
		}

		/// <summary>
		/// Loaded means the map is allocated and its WorldmapRoot has finished. The component must
		/// be on the map object.
		/// </summary>
		bool isLoadedWorldmap(WorldmapInfo worldmapInfo)
		{
			if(worldmapInfo == null || worldmapInfo.worldmapGo == null) return false;

			WorldmapRoot worldmapRoot = worldmapInfo.worldmapGo.GetComponent<WorldmapRoot>();

			if(worldmapRoot.isLoaded) return true;

			return false;
		}

		/// <summary>
		/// Any type other than Normal is treated as heroic.
		/// </summary>
		public bool isLoadWorldmap(WorldmapType type)
		{
			if(type == WorldmapType.Normal) return isLoadedWorldmapNormal();
			else 										  return isLoadedWorldmapHeroic();
		}
		public bool isLoadedWorldmapNormal()
		{
			return isLoadedWorldmap(worldmapNormal);
		}

		public bool isLoadedWorldmapHeroic()
		{
			return isLoadedWorldmap(worldmapHero);
		}

		/// <summary>
		/// CancelInvoke with no name stops both the flag-list retry and the once-per-second poll.
		/// Pool entries are disposed by prefab name, and only for maps that finished loading;
		/// worldmapGo and cameraGo are not cleared here.
		/// </summary>
		public void DisposeWorldmap()
		{
			CancelInvoke();
			if(isLoadedWorldmapNormal() && worldmapNormal != null)
			{
				// 2016.03.08 / GameObject.Destroy() > Corgi.GameLogic.ResourcePool.instance.Dispose();
				Corgi.GameLogic.ResourcePool.instance.Dispose(worldmapNormal.prefabWorldmap, false);
				Corgi.GameLogic.ResourcePool.instance.Dispose(worldmapNormal.prefabCamera, false);
			}

			if(isLoadedWorldmapHeroic() && worldmapHero != null)
			{
				// 2016.03.08 / GameObject.Destroy() > Corgi.GameLogic.ResourcePool.instance.Dispose();
				Corgi.GameLogic.ResourcePool.instance.Dispose(worldmapHero.prefabWorldmap, false);
				Corgi.GameLogic.ResourcePool.instance.Dispose(worldmapHero.prefabCamera, false);
			}
		}

		/// <summary>
		/// Does something only while the current scene manager is a NewWorldmapSceneManager. It
		/// turns on the chosen map and camera, passes their Animation, Camera and WorldmapScroller
		/// to the manager's asset group, and finds the scroll view by name. activeWorldmapInfo
		/// changes only when the map is already allocated.
		/// </summary>
		public void SetActiveWorldmap(WorldmapType worldmapType)
		{
			UI.NewWorldmapSceneManager worldmapSceneManager = Singleton<UI.GamePhaseManager>.Instance.GetSceneManager() as UI.NewWorldmapSceneManager;

			if(worldmapSceneManager == null) return;

			WorldmapInfo 					worldmapInfo = null;
			UI.NewWorldmapSceneManager.WorldmapAssetGroup worldmapAssetGroup = null;

			if(worldmapType == WorldmapType.Normal)
			{
				worldmapInfo = worldmapNormal;
				worldmapAssetGroup = worldmapSceneManager.worldmapNormal;
			}
			else if(worldmapType == WorldmapType.Heroic)
			{
				worldmapInfo = worldmapHero;
				worldmapAssetGroup = worldmapSceneManager.worldmapHeroic;
			}

			if(worldmapInfo.worldmapGo != null)
			{
				GameObject worldmapGo = worldmapInfo.worldmapGo;
				GameObject worldmapCameraGo = worldmapInfo.cameraGo;
				
				worldmapGo.SetActive(true);
				worldmapCameraGo.SetActive(true);
				
				worldmapAssetGroup.animationRoot = worldmapGo.GetComponent<Animation>();
				worldmapAssetGroup.worldmapCamera = worldmapCameraGo.GetComponent<Camera>();
				worldmapAssetGroup.worldmapScroller = worldmapGo.GetComponentInChildren<WorldmapScroller>();
				worldmapAssetGroup.worldmapScroller.scrollGuide = GameObject.Find(worldmapInfo.nameScrollview).transform;
				worldmapDragView = worldmapAssetGroup.worldmapScroller.scrollGuide.GetComponent<UIScrollView>();
				
				GameObject.DontDestroyOnLoad(worldmapGo);
				GameObject.DontDestroyOnLoad(worldmapCameraGo);

				activeWorldmapInfo = worldmapInfo;

			}
		}

		#endregion

		/// <summary>
		/// When isHide is true, both the camera and the map are deactivated; objects that are not
		/// allocated yet are skipped. Any type other than Normal acts on the heroic map.
		/// </summary>
		public void HideWorldmap(WorldmapType worldmapType, bool isHide)
		{
			if(worldmapType == WorldmapType.Normal)
			{
				if(worldmapNormal.cameraGo != null)
				{
					worldmapNormal.cameraGo.SetActive(!isHide);
				}
				if(worldmapNormal.worldmapGo != null)
				{
					worldmapNormal.worldmapGo.SetActive(!isHide);
				}
			}
			else
			{
				if(worldmapHero.cameraGo != null)
				{
					worldmapHero.cameraGo.SetActive(!isHide);
				}
				if(worldmapHero.worldmapGo != null)
				{
					worldmapHero.worldmapGo.SetActive(!isHide);
				}
			}
		}

		/// <summary>
		/// Runs only while the normal map is active; each flag fades its name in and then out
		/// again.
		/// </summary>
		public void ShowDungeonName()
		{
			if(Singleton<UI.GamePhaseManager>.Instance.ActiveWorldmapType != WorldmapType.Normal)
				return;

			foreach(var dungeonFlag in dungeonFlagList)
			{
				if(null != dungeonFlag)
				{
					dungeonFlag.ShowDungeonNameText(true);
				}
			}
		}

		/// <summary>
		/// Deactivates the name objects at once, with no tween.
		/// </summary>
		public void HideDungeonNameAll()
		{
			foreach(var dungeonFlag in dungeonFlagList)
			{
				if(null != dungeonFlag && dungeonFlag.dungeonText != null)
				{
					dungeonFlag.dungeonText.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Only the normal map is affected: the "camera_angle 1" state is set to play once at speed
		/// -1 starting from time 0, and then played.
		/// </summary>
		public void ResetWorldmapAnimationState()
		{
			if(worldmapNormal.worldmapGo != null)
			{
				Animation animationRoot = worldmapNormal.worldmapGo.GetComponent<Animation>();
				if(animationRoot != null)
				{
					AnimationState animState = animationRoot["camera_angle 1"];
					
					if(animState != null)
					{
						animState.wrapMode = WrapMode.Once;
						animState.speed = -1.0f;
						animState.time = 0f;
						
						animationRoot.Play(animState.clip.name);
					}				
				}
			}
		}

	}
}
