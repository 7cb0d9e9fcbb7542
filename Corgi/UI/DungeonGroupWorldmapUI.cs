/*
 * Drives one world-map label for a dungeon group. Init parents it under a UI root, points its
 * UIFollower at a scene object through the game and UI cameras, stores the map and group codes,
 * and styles it from a UI index. Each frame, Update checks whether the followed object is inside
 * the game camera's viewport. If it is, the panel fades with the controller's scroll ratio and the
 * tier effect shows; otherwise both are hidden. Tween and Show together decide whether the alpha
 * tween fades in or out, and OnClick reports the stored codes to the handler given at Init.
 */
namespace Corgi.UI
{
	public class DungeonGroupWorldmapUI : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private UIProgressBar m_progress;
		[UnityEngine.SerializeField]
		private UISprite m_spBG;
		[UnityEngine.SerializeField]
		private UISprite m_spBar;
		[UnityEngine.SerializeField]
		private UIPanel m_panel;
		[UnityEngine.SerializeField]
		private UIFollower m_follow;
		[UnityEngine.SerializeField]
		private TweenAlpha m_tweenAlpha;
		[UnityEngine.SerializeField]
		private TweenScale m_tweenScale;
		[UnityEngine.SerializeField]
		private UnityEngine.Color[] m_tintColor;
		[UnityEngine.SerializeField]
		private UnityEngine.Vector3[] m_offsetPosition;
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject m_root;
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject m_tierEffectRoot;
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject m_tierEffectPrefab;
		[UnityEngine.SerializeField]
		private TweenAlpha[] m_tweenAlphaExploreComplte;

		private long m_dungeonGroupCode;
		private long m_mapCode;
		private UnityEngine.GameObject m_followTarget;
		private UnityEngine.Camera m_gameCamera;
		private UnityEngine.Camera m_uiCamera;
		/// <summary>
		/// Starts true so that the Tween(false) call in Awake passes the same-state guard and
		/// actually plays the hiding fade.
		/// </summary>
		private bool m_isTweenShow = true;
		/// <summary>
		/// Read only by Tween, so a change made through Show takes effect on the next Tween call
		/// that changes state.
		/// </summary>
		private bool m_isShow = true;
		private bool m_hasTier;
		private UnityEngine.GameObject m_tierEffect;
		
		private WorldmapS2Controller m_worldmapS2Controller;
		
		public long dungeonGroupCode { get{ return this.m_dungeonGroupCode; } }
		public long mapCode { get{ return this.m_mapCode; } }
		
		/// <summary>
		/// Values of 0 or below deactivate the bar object entirely; Init sets 0, so the bar stays
		/// hidden until a positive value arrives.
		/// </summary>
		public float progress { set {
			if(null != this.m_progress) {
				this.m_progress.gameObject.SetActive(0f < value);
				this.m_progress.value = value;
			}
		} }

		private int m_id;
		/// <summary>
		/// Setting the index restyles the label; an index past the end of the tint or offset array
		/// keeps white tint or the current position.
		/// </summary>
		private int id { set {
			this.m_id = value;

			UnityEngine.Color tintColor = UnityEngine.Color.white;
			// A per-index tint is applied only on the heroic world map; the normal map always uses
			// white.
			if(Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic && null != this.m_tintColor && this.m_id < this.m_tintColor.Length) {
				tintColor = this.m_tintColor[this.m_id];
			}

			if(null != this.m_offsetPosition && this.m_id < this.m_offsetPosition.Length && null != this.m_root) {
				this.m_root.transform.localPosition = this.m_offsetPosition[this.m_id];
			}

			if(null != this.m_panel) {
				// Lower indexes get a higher panel depth (index 0 gives 90, index 2 gives 88), so
				// earlier labels draw above later ones.
				this.m_panel.depth = 90 - this.m_id;
			}

			if(null != this.m_spBG) {
				// Sprite names are one-based: index 0 selects map_dn_name_1.
				this.m_spBG.spriteName = CorgiString.Format("map_dn_name_{0}", (this.m_id + 1));
				this.m_spBG.color = tintColor;
			}

			if(null != this.m_spBar) {
				this.m_spBar.spriteName = CorgiString.Format("map_dn_bar_{0}", (this.m_id + 1));
				this.m_spBar.color = tintColor;
			}
		} }
		
		private event OnEventClick onEventClick;
		public delegate void OnEventClick(long mapCode, long dungeonGroupCode);
		
		void Awake()
		{
			this.Tween(false);
			this.m_isTweenShow = false;

			this.SetExploreComplteTween(false);
		}

		public void Show(bool show)
		{
			this.m_isShow = show;
		}
		
		public void Tween(bool show)
		{
			// Repeated calls with the same state return here, so a running fade or scale is not
			// restarted.
			if(show == this.m_isTweenShow) { return; }
			this.m_isTweenShow = show;
			
			if(null != this.m_tweenAlpha) {
				// Reverse is the showing direction. While Show(false) is in effect, the fade plays
				// forward even for a show request, which keeps a hidden label invisible.
				if(this.m_isTweenShow && this.m_isShow) {
					this.m_tweenAlpha.PlayReverse();
				} else {
					this.m_tweenAlpha.PlayForward();
				}
			}

			// Only showing restarts the scale tween from its beginning; hiding relies on the fade
			// alone.
			if(this.m_isTweenShow) {
				this.OnTweennScale();
			}
		}
		
		private void OnTweennScale()
		{
			if(null != this.m_tweenScale) {
				this.m_tweenScale.ResetToBeginning();
				this.m_tweenScale.PlayForward();
			}
		}

		public void SetExploreComplteTween(bool isComplte)
		{
			if(null == this.m_tweenAlphaExploreComplte) { return; }
			for(int i = 0; i < this.m_tweenAlphaExploreComplte.Length; ++i) {
				TweenAlpha tween = this.m_tweenAlphaExploreComplte[i];
				if(null == tween) { continue; }
				// The completed state loops alpha between 0.5 and 1.0, one second per leg, after a
				// one-second delay.
				if(isComplte) {
					tween.style = UITweener.Style.PingPong;
					tween.duration = 1.0f;
					tween.from = 0.5f;
					tween.to = 1.0f;
					tween.ResetToBeginning();

					tween.delay = 1.0f;
					tween.PlayForward();
				} else {
					// Clearing only switches the style; the tween is neither stopped nor reset
					// here.
					tween.style = UITweener.Style.Once;
				}
			}
		}
		
		public void Init(Corgi.WorldmapS2Controller worldmapS2Controller, UnityEngine.GameObject uiRoot, UnityEngine.GameObject followTarget, UnityEngine.Camera targetCamera, UnityEngine.Camera uiCamera, long mapCode, long dungeonGroupCode, int idUI, OnEventClick eventClick)
		{
			this.m_worldmapS2Controller = worldmapS2Controller;
			
			this.m_gameCamera = targetCamera;
			this.m_uiCamera = uiCamera;
			
			this.transform.parent = uiRoot.transform;
			this.transform.localPosition = UnityEngine.Vector3.zero;
			this.transform.localRotation = UnityEngine.Quaternion.identity;
			this.transform.localScale = UnityEngine.Vector3.one;

			this.m_followTarget = followTarget;
			// Uses Unity's object truth test, so a destroyed follower is skipped as well as a
			// missing one.
			if(this.m_follow) {
				this.m_follow.Target = this.m_followTarget;
				this.m_follow.TargetCam = this.m_gameCamera;
				this.m_follow.UICam = this.m_uiCamera;
			}

			this.m_dungeonGroupCode = dungeonGroupCode;
			this.m_mapCode = mapCode;
			this.m_hasTier = Singleton<Corgi.GameLogic.Player>.Instance.IsActiveTierDungeon(dungeonGroupCode);
			// The effect is instantiated at most once per label; a later Init for a group without
			// a tier only deactivates it.
			if(this.m_hasTier == true && null == this.m_tierEffect) {
				this.m_tierEffect = NGUITools.AddChild(this.m_tierEffectRoot, this.m_tierEffectPrefab);
				
				// new tier is simialr to root, so shouldn't be adjusted again.
				Corgi.CorgiArtTools.SetLayer(this.m_tierEffect, this.m_tierEffectRoot.layer, isIncludeChildren: true);
			}

			if(null != this.m_tierEffect) {
				this.m_tierEffect.SetActive(this.m_hasTier);
			}

			this.id = idUI;
			this.progress = 0.0f;

			// Only the first handler is kept; a later Init does not replace it.
			if(this.onEventClick == null) {
				this.onEventClick = eventClick;
			}
		}
		
		public void OnClick()
		{
			if(null != this.onEventClick) { this.onEventClick(this.m_mapCode, this.m_dungeonGroupCode); }
		}
		
		void Update()
		{
			if(this.canActive()) {
				if(null != this.m_worldmapS2Controller && null != this.m_panel) {
					float ratioScroll = this.m_worldmapS2Controller.ratioScroll;
					// Alpha rises steeply near full scroll: a ratio of 1.0 gives 1.0, 0.95 gives
					// about 0.025, and ratios below roughly 0.949 give a negative value.
					this.m_panel.alpha = (ratioScroll * ratioScroll - 0.9f) * 10.0f;
				}

				// The tier effect is toggled every frame, but only for groups that have a tier.
				if(this.m_hasTier && null != this.m_tierEffect) {
					this.m_tierEffect.SetActive(true);
				}
			} else {
				if(null != this.m_panel) {
					this.m_panel.alpha = 0.0f;
				}

				if(this.m_hasTier && null != this.m_tierEffect) {
					this.m_tierEffect.SetActive(false);
				}
			}
		}
		
		public bool canActive()
		{
			if(null == this.m_followTarget) { return false; }
			return this.onCanActive(this.m_followTarget.transform.position);
		}
		
		public bool onCanActive(UnityEngine.Vector3 posTarget)
		{
			if((UnityEngine.Object)this.m_gameCamera == (UnityEngine.Object)null) { return false; }
			UnityEngine.Vector3 screenPos = this.m_gameCamera.WorldToViewportPoint(posTarget);
			// Viewport coordinates must lie strictly inside 0..1 on both axes and z must be
			// positive, meaning the point is in front of the camera; a point exactly on an edge
			// counts as off-screen.
			if(0.0f < screenPos.x && screenPos.x < 1.0f && 0.0f < screenPos.y && screenPos.y < 1.0f && 0.0f < screenPos.z) {
				return true;
			}

			return false;
		}
	}
}
