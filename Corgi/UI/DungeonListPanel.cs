/*
 * Runs the dungeon list popup for the world map. SetDungeonList shows one normal or heroic dungeon
 * group, places the list at that group's world-map flag, and starts a coroutine that waits for the
 * item to lay itself out before resetting the scroll. Paging the centered list, or calling
 * MoveNextDungeonGroup, finds the neighbouring group in the scene manager's active list. It then
 * plays a segment of the world-map camera animation forward or backward, switches the list to that
 * group and records it as the active group and map. Special and term lists bypass this paging, and
 * Close is refused while a camera move is marked as running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class DungeonListPanel : PopupBase
	{
		[HideInInspector]
		public NewWorldmapSceneManager worldSceneManager;
		
		public DotIndicator dotIndicator;
		public DungeonGroupItem dungeonGroupItem;
		public Transform offsetTransList;
		public UIScrollView scrollView;
		public UICenterOnChild centerOnChild;
		
		/// <summary>
		/// True from SetDungeonList until its coroutine has laid out the item and reset the scroll
		/// view.
		/// </summary>
		private bool isChangingDungeonGroup = false;
		private bool isCameraMoving = false;
		/// <summary>
		/// Set by SetSpecialDungeonGroupList and cleared by SetDungeonList and Close; while it is
		/// true, the page callbacks and the neighbour lookup do nothing.
		/// </summary>
		private bool isSpecialDungeon = false;
		
		public bool IsOpenedSpecialDungeon
		{
			get { return isSpecialDungeon; }
		}
		
		public bool IsCameraMoving
		{
			get { return isCameraMoving; }
		}
		
		/// <summary>
		/// The group currently listed; the two neighbours below are recomputed from it by
		/// UpdateNextPrevDungeonGroupInfo.
		/// </summary>
		private SpecDungeonGroupInfo _dungeonGroupInfo = null;
		private SpecDungeonGroupInfo _prevDungeonGroupInfo = null;
		private SpecDungeonGroupInfo _nextDungeonGroupInfo = null;
		
		/// <summary>
		/// Multiplies the animation speed and divides the wait, so it must be positive: at 3, a
		/// 1.5-second clip segment plays in 0.5 seconds.
		/// </summary>
		public float cameraMovingSpeedRatio = 3f;
		
		void OnDestroy()
		{
			_dungeonGroupInfo = null;
			_prevDungeonGroupInfo = null;
			_nextDungeonGroupInfo = null;
		}
		
		protected override void Awake()
		{
			// The widget type is assigned before base.Awake runs.
			this.CorgiWidgetType = UIWidgetType.DungeonList;
			base.Awake ();

			if(this.centerOnChild != null)
			{
				// NOTE: The penultimate parameter is inverse because of InvertScroll.
				this.centerOnChild.onNextPage = OnPrevPageCallback;
				this.centerOnChild.onPrevPage = OnNextPageCallback;
			}
			
			this.SetCloseBasePopup(true);
		}
		
		public void SetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
		{
			_dungeonGroupInfo = dungeonGroupInfo;
			isSpecialDungeon = false;
			this.isChangingDungeonGroup = true;
			
			GlobalNavigationManager globalNav = GamePhaseManager.Instance.GetGNB();
			if (globalNav != null)
				globalNav.Title = dungeonGroupInfo.name;
			
			// The title changes at once, while the list content is filled over later frames.
			this.StartCoroutine("CoSetDungeonList", dungeonGroupInfo);			
		}
		
		private IEnumerator CoSetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
		{
			var dungeonCode = dungeonGroupInfo.Code;
			
			WorldmapDungeonFlag dungeonFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(dungeonCode);
			if (dungeonFlag != null)
			{
				// Each group's flag carries its own list offset; if no flag is found, the offset
				// and dots keep their previous state.
				this.offsetTransList.localPosition = dungeonFlag.offsetDungeonListUI;
				
				if(this.dotIndicator != null)
				{
					this.dotIndicator.gameObject.SetActive(true);		

					List<SpecDungeonGroupInfo> activeGroups = null;
					// Any worldmap type other than Normal uses the heroic group list.
					if(GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
					{						
						activeGroups = worldSceneManager.ActiveNormalDungeonGroups;
					}
					else
					{
						activeGroups = worldSceneManager.ActiveHeroicDungeonGroups;		
					}
					
					this.dotIndicator.MaxCount = activeGroups.Count;
					// The flag's dungeonIndex is treated as one-based, so index 3 selects dot 2.
					this.dotIndicator.Current = dungeonFlag.dungeonIndex - 1;
				}
			}

			this.dungeonGroupItem.worldSceneManager = worldSceneManager;
			this.dungeonGroupItem.SetRankTip(false);
			this.dungeonGroupItem.SetDungeonList(dungeonGroupInfo);
			// Waiting for the item's reposition coroutine means the scroll view is reset only
			// after its children are laid out.
			yield return this.dungeonGroupItem.StartCoroutine("CoReposition");
			
			if(this.scrollView != null) {
				this.scrollView.ResetPosition();
			}
			
			this.isChangingDungeonGroup = false;
		}
		
		public void SetTermDungeonList(SpecDungeonGroupInfo dungeonGroupInfo, bool isTerm)
		{
			if(this.dotIndicator != null)
			{
				this.dotIndicator.gameObject.SetActive(false);
			}
			
			if(this.offsetTransList != null)
			{
				// Term lists use a fixed offset instead of a world-map flag, and they leave the
				// special flag and the current group untouched.
				this.offsetTransList.localPosition = new Vector3(0, 120, 0);
			}
			
			this.dungeonGroupItem.worldSceneManager = worldSceneManager;
			this.dungeonGroupItem.SetRankTip(isTerm);
			this.dungeonGroupItem.SetSpecialDungeonList(dungeonGroupInfo);
		}
		
		public int SetSpecialDungeonGroupList()
		{
			// Blocks paging until SetDungeonList or Close clears it.
			isSpecialDungeon = true;
			
			if(this.dotIndicator != null)
			{
				this.dotIndicator.gameObject.SetActive(false);
			}
			
			if(this.offsetTransList != null)
			{
				this.offsetTransList.localPosition = new Vector3(0, -140, 0);
			}
			
			this.dungeonGroupItem.worldSceneManager = worldSceneManager;
			this.dungeonGroupItem.SetRankTip(false);
			
			// Returns whatever the item's own SetSpecialDungeonGroupList returns.
			return this.dungeonGroupItem.SetSpecialDungeonGroupList();
		}
		
		public override void Open()
		{
			base.Open();
		}
		
		public override void Close()
		{
			// Close is silently ignored while the scene's enter/exit camera move or this panel's
			// own camera move is running, so a caller has to retry after it ends.
			if (worldSceneManager != null && worldSceneManager.IsDungeonEnterExitCameraMoving == true)
				return;
			
			if(this.isCameraMoving) {
				return;
			}
			
			base.Close();
			
			if(worldSceneManager != null)
			{
				worldSceneManager.OnDungeonListClose();
			}
			
			// The special-dungeon new tag is hidden only when no opened term or periodic dungeon
			// is still marked new; unopened ones are ignored.
			bool hasNew = false;
			foreach(TermDungeonInfo term in Player.Instance.TermDungeonList) {
				if(term.IsOpened == false) { continue; }
				if(term.isNew == true) {
					hasNew = true;
					break;
				}
			}
			
			foreach(PeriodicDungeonInfo period in Player.Instance.PeriodDungeonList) {
				if(period.IsOpened == false) { continue; }
				if(period.isNew == true) {
					hasNew = true;
					break;
				}
			}
			if(hasNew == false) {
				Singleton<NewTagIconManager>.Instance.HideNew(NewTagIconType.SpecialDungeon);
			}
			
			// Reset so that a reopened panel starts in normal paging mode.
			this.isSpecialDungeon = false;
			this.isCameraMoving = false;
			this.isChangingDungeonGroup = false;
		}
		
		/**
		Camera Move animation.
		*/
		private IEnumerator CoStartCameraMove(WorldmapDungeonFlag flag)
		{
			// Both flags stay set until the wait below completes, which blocks UI input and Close
			// for the whole move.
			this.isCameraMoving = true;
			UICamera.InputStopping = true;
			
			var animationRoot = this.worldSceneManager.worldmapNormal.animationRoot;
			
			if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
				animationRoot = this.worldSceneManager.worldmapHeroic.animationRoot;
			
			if (animationRoot == null)
				Debug.LogError("animationRoot == null");
			
			// Normal and heroic maps each use their own camera clip on their own animation root.
			var animState = animationRoot["camera_1to2_fix"];
			
			if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
				animState = animationRoot["camera_1to2_hero"];
			
			if (animState == null)
				Debug.LogError("animState == null");
			
			// Waits one frame at a time until any earlier play of the same clip ends, so two moves
			// do not overlap on it.
			while(animationRoot.IsPlaying(animState.name) == true)
			{
				yield return true;
			}
			
			animState.speed = 1.0f * cameraMovingSpeedRatio;
			// Each flag's segment runs from cameraMoveStart to cameraMoveEnd; a forward move plays
			// the segment of the group being left.
			animState.time = flag.cameraMoveStart;
			
			animationRoot.Play(animState.name);

			// The wait is the segment length divided by the speed ratio: start 2, end 5 and ratio
			// 3 give 1 second.
			float playTime = Mathf.Abs(flag.cameraMoveEnd - flag.cameraMoveStart);
			playTime *= (1.0f / cameraMovingSpeedRatio);
			yield return new WaitForSeconds(playTime);

			// Stopping at the computed time ends the move at the segment's end rather than letting
			// the clip run on.
			animationRoot.Stop();
			
			this.isCameraMoving = false;
			UICamera.InputStopping = false;
			yield return null;
		}
		
		private IEnumerator CoStartCameraMoveReverse(WorldmapDungeonFlag flag)
		{
			// Only input is blocked here; this coroutine does not raise isCameraMoving, although
			// it clears it at the end.
			UICamera.InputStopping = true;
			
			var animationRoot = this.worldSceneManager.worldmapNormal.animationRoot;
			
			if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
				animationRoot = this.worldSceneManager.worldmapHeroic.animationRoot;

			var animState = animationRoot["camera_1to2_fix"];
			
			if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
				animState = animationRoot["camera_1to2_hero"];
			
			while(animationRoot.IsPlaying(animState.name) == true)
			{
				yield return true;
			}
			
			//reverse
			animState.speed = -1.0f * cameraMovingSpeedRatio;
			// Starting at cameraMoveEnd and running backward retraces the destination group's
			// segment, the same one a forward move from that group would play.
			animState.time = flag.cameraMoveEnd;
			
			animationRoot.Play(animState.name);
			
			float playTime = Mathf.Abs(flag.cameraMoveEnd - flag.cameraMoveStart);
			playTime *= (1.0f / cameraMovingSpeedRatio);
			yield return new WaitForSeconds(playTime);
			
			animationRoot.Stop();
			
			this.isCameraMoving = false;
			UICamera.InputStopping = false;
			
			yield return null;
		}
		
		private void OnNextPageCallback(GameObject centeredObject)
		{
			// Special lists have no neighbouring groups, so paging is ignored.
			if(this.isSpecialDungeon) { return; }
				
			this.UpdateNextPrevDungeonGroupInfo();
			
			if(_nextDungeonGroupInfo != null)
			{
				// The current group's flag must be read before SetDungeonList below replaces
				// _dungeonGroupInfo with the next group.
				WorldmapDungeonFlag prevFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_dungeonGroupInfo.code);
				
				if(prevFlag != null) {
					this.StartCoroutine("CoStartCameraMove", prevFlag);
				}
			}
			
			if(_nextDungeonGroupInfo != null)
			{
				SetDungeonList(_nextDungeonGroupInfo);
			}
			
			if(_nextDungeonGroupInfo != null)
			{
				WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_nextDungeonGroupInfo.code);
				
				if(flag!=null)
				{
					// Stores the new group and its world map as the active ones in
					// GamePhaseManager.
					GamePhaseManager.Instance.ActiveDungeonGroupCode = 	_nextDungeonGroupInfo.Code;
					GamePhaseManager.Instance.ActiveMapCode = flag.worldmapCode;
					
					this.worldSceneManager.dungeonGroupPanel.SetFixPosition(flag.worldmapCode);
				
					//drag는 끄고.
					this.worldSceneManager.CurWorldmapScroller.enabled = false;
				}
			}
		}
		
		
		private void OnPrevPageCallback(GameObject centeredObject)
		{
			// Mirrors the next-page handler; per the note in Awake, centerOnChild.onNextPage is
			// bound here.
			if(this.isSpecialDungeon) { return; }
				
			this.UpdateNextPrevDungeonGroupInfo();
			
			if(_prevDungeonGroupInfo != null)
			{
				// The destination group's flag is used here because the reverse move retraces that
				// group's forward segment.
				WorldmapDungeonFlag prevFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_prevDungeonGroupInfo.code);
				
				if(prevFlag != null) {
					this.StartCoroutine("CoStartCameraMoveReverse", prevFlag);
				}
			}
			
			if(_prevDungeonGroupInfo != null)
			{
				SetDungeonList(_prevDungeonGroupInfo);
			}
			
			
			if(_prevDungeonGroupInfo != null)
			{
				WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_prevDungeonGroupInfo.code);
				
				if(flag!=null)
				{
					GamePhaseManager.Instance.ActiveDungeonGroupCode = 	_prevDungeonGroupInfo.Code;
					GamePhaseManager.Instance.ActiveMapCode = flag.worldmapCode;
					
					this.worldSceneManager.dungeonGroupPanel.SetFixPosition(flag.worldmapCode);
				
					//drag는 끄고.
					this.worldSceneManager.CurWorldmapScroller.enabled = false;
				}
			}
		}
		
		private void UpdateNextPrevDungeonGroupInfo()
		{
			if(isSpecialDungeon) return;
			
			if(_dungeonGroupInfo == null) return;
			
			// Neighbours are cleared only after the early returns, so in special mode the previous
			// values are left as they were.
			_prevDungeonGroupInfo = null;
			_nextDungeonGroupInfo = null;
			
			List<SpecDungeonGroupInfo> activeDungeonGroups = null;
			
			if(GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
			{
				activeDungeonGroups = worldSceneManager.ActiveNormalDungeonGroups;
			}
			else
			{
				activeDungeonGroups = worldSceneManager.ActiveHeroicDungeonGroups;
			}
			
			// With active groups A, B, C and B current, prev becomes A and next becomes C; with A
			// current, prev stays null. If the current code is absent, both stay null and callers
			// do nothing.
			for(int i = 0; i < activeDungeonGroups.Count; i++)
			{
				SpecDungeonGroupInfo info = activeDungeonGroups[i];
				if(info.Code == _dungeonGroupInfo.Code)
				{
					int prevI = i - 1;
					int nextI = i + 1;
					if(prevI >= 0)
						_prevDungeonGroupInfo = activeDungeonGroups[prevI];
					
					if(nextI < activeDungeonGroups.Count)
						_nextDungeonGroupInfo = activeDungeonGroups[nextI];
					
					break;
				}
			}
		}
		
		/**
		Move to next dungeon group. <br/>
		It is automatically called when a dungeon is clear.
		*/
		public void MoveNextDungeonGroup(int dungeunGroupCode)
		{
			this.UpdateNextPrevDungeonGroupInfo();
			
			if(_nextDungeonGroupInfo != null)
			{
				// Unlike the page handler, the camera segment comes from the code passed in, while
				// the neighbour is still derived from _dungeonGroupInfo.
				WorldmapDungeonFlag prevFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(dungeunGroupCode);
				
				if(prevFlag != null) {
					this.StartCoroutine("CoStartCameraMove", prevFlag);
				}
			}
			
			if(_nextDungeonGroupInfo != null)
			{
				SetDungeonList(_nextDungeonGroupInfo);
			}
			
			if(_nextDungeonGroupInfo != null)
			{
				WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_nextDungeonGroupInfo.code);
				
				if(flag!=null)
				{
					GamePhaseManager.Instance.ActiveDungeonGroupCode = 	_nextDungeonGroupInfo.Code;
					GamePhaseManager.Instance.ActiveMapCode = flag.worldmapCode;
					
					this.worldSceneManager.dungeonGroupPanel.SetFixPosition(flag.worldmapCode);
				
					//drag는 끄고.
					this.worldSceneManager.CurWorldmapScroller.enabled = false;
				}
			}
		}
		
		public void OnClickGuerillaTimeTableButton()
		{
			TimeTableDialog popup = GamePhaseManager.Instance.GetTimeTablePopup();
			if(popup == null) { return; }
			
			// Active is set before Open and Show.
			popup.Active = true;
			popup.Open();
			popup.Show();
		}
		
		public void OnClickMaterialPopupButton()
		{
			CurrentMaterialPopup materialPopup = GamePhaseManager.Instance.GetMaterialDialog();
			if(materialPopup == null)
			{
				return;
			}
			
			// The popup is opened before SetMaterial fills it.
			materialPopup.Open();
			materialPopup.SetMaterial();
		}
	}
}
