/*
 * Drives the world-map camera with two animation paths that never run together. An Animator places
 * the camera through its MAP_INDEX, DUNGEON_INDEX, WIDE and DIRECT_WIDE parameters and its
 * DUNGEON_ENTER and IDLE triggers. A legacy Animation clip is scrubbed frame by frame to follow
 * the user's drag. Assigning goWorldmapDragPannel hooks the scroll view's drag start and the
 * centering component's finish callback. A drag then disables the Animator, and Update maps the
 * panel's clip offset onto the clip time; when centering ends, the centered child's name picks the
 * map handed back to the Animator. Dungeon and wide-mode changes arrive through the public client
 * calls and re-enable the Animator first.
 */
using UnityEngine;
using System.Collections;

namespace Corgi
{
	/// <summary>
	/// Worldmap S2 控制器
	/// </summary>
    public class WorldmapS2Controller : MonoBehaviour
    {
        #region enum & delegate
        public delegate void EventDragSetMap(int mapId);

        public delegate void EventScroll();

        /// <summary>
        /// The order matters because OnSetMap casts each value to int and sends it as MAP_INDEX, so
        /// MAP01 is 0, MAP02 is 1 and MAP03 is 2.
        /// </summary>
        public enum eMap
        {
            MAP01,
            MAP02,
            MAP03
        };
        #endregion

        #region public var
        /// <summary>
        /// Raised from OnSetMapIndex when an Animator is assigned, so it fires on Awake, on every
        /// SetMap and on every settled drag, not only when the map actually changes.
        /// </summary>
        public WorldmapS2Controller.EventDragSetMap eventDragSetMap = null;				// 뭅 배경 드래그 시 현재 배경이 변경되었을 때 발생하는 이벤트
        public WorldmapS2Controller.EventScroll eventScrollStart = null;				// 던전 드래그가 시작할 때 발생하는 이벤트
        /// <summary>
        /// Raised only when a drag settles while no dungeon is selected. A drag that settles in
        /// dungeon mode or during combat raises eventScrollStart with no matching end.
        /// </summary>
        public WorldmapS2Controller.EventScroll eventScrollEnd = null;					// 던전 드래그가 종료될 때 발생하는 이벤트
        #endregion

        #region variable
        [SerializeField]
        private Animator m_animator = null;												// animator
        [SerializeField]
        private Animation m_animation = null;											// animation

        [SerializeField]
        private DungeonGroupButtonS2[] m_aDungeonGroupButtonS2 = null;					// 던전 버튼들

        [SerializeField]
        private GameObject[] m_aExploreGameObject = null;								// 던전 좌표들
        public DungeonGroupButtonS2[] aDungeonGroupButtonS2
        {
            get { return m_aDungeonGroupButtonS2; }
        }

        [SerializeField]
        private GameObject[] m_aExploreGameObjectWide = null;                                // 던전 좌표들 (와이드화면)
        /// <summary>
        /// Picks the wide or normal position set by the current mode. m_isWide starts true, so the
        /// wide array is used until OnSetWide turns it off.
        /// </summary>
        public GameObject[] aExploreGameObject
        {
            get { return m_isWide ? m_aExploreGameObjectWide : m_aExploreGameObject; }
        }

        private GameObject m_goWorldmapDragPannel = null;								// 배경과 던전 버튼들이 붙는 부모 오브젝트
        /// <summary>
        /// 배경과 던전 버튼들이 붙는 부모 오브젝트
        /// </summary>
        public GameObject goWorldmapDragPannel
        {
            // The drag handlers are attached only here, so drags are ignored until a non-null
            // panel is assigned. The = replaces any handler already on onFinished and
            // onDragStarted instead of adding to it.
            set
            {
                m_goWorldmapDragPannel = value;

                if (null != m_goWorldmapDragPannel)
                {
                    centerOnChild.onFinished = OnScrollCentered;
                    worldmapScrollView.onDragStarted = onDragStarted;
                }
            }
        }


        private UICenterOnChild m_centerOnChild = null;
        /// <summary>
        /// Searched lazily and cached; while no panel is assigned it returns null and searches
        /// again on the next call. The grid, panel and scroll view getters follow the same pattern,
        /// but the last two look only at the panel object itself, not its children.
        /// </summary>
        public UICenterOnChild centerOnChild
        {
            get
            {
                if (null == m_centerOnChild)
                {
                    if (null != m_goWorldmapDragPannel)
                    {
                        // 탐색!! 2프레임
                        m_centerOnChild = m_goWorldmapDragPannel.GetComponentInChildren<UICenterOnChild>();
                    }
                }
                return m_centerOnChild;
            }
        }

        private UIGrid m_grid = null;
        public UIGrid grid
        {
            get
            {
                if (null == m_grid)
                {
                    if (null != m_goWorldmapDragPannel)
                    {
                        //탐색!! 3프레임
                        m_grid = m_goWorldmapDragPannel.GetComponentInChildren<UIGrid>();
                    }
                }
                return m_grid;
            }
        }

        private UIPanel m_worldmapDragPanel = null;
        public UIPanel worldmapDragPanel
        {
            get
            {
                if (null == m_worldmapDragPanel)
                {
                    if (null != m_goWorldmapDragPannel)
                    {
                        // 탐색!! 5프레임
                        m_worldmapDragPanel = m_goWorldmapDragPannel.GetComponent<UIPanel>();
                    }
                }
                return m_worldmapDragPanel;
            }
        }

        private UIScrollView m_worldmapScrollView = null;
        public UIScrollView worldmapScrollView
        {
            get
            {
                if (null == m_worldmapScrollView)
                {
                    if (null != m_goWorldmapDragPannel)
                    {
                        // 탐색!! 10프레임
                        m_worldmapScrollView = m_goWorldmapDragPannel.GetComponent<UIScrollView>();
                    }
                }
                return m_worldmapScrollView;
            }
        }

        /// <summary>
        /// Map last given to the Animator. OnScrollCentered compares against it to tell a real map
        /// change from settling back on the same map.
        /// </summary>
        private eMap m_eMap = eMap.MAP01;												// 뭅 인덱스 (1, 2, 3)
        /// <summary>
        /// True from drag start until OnSetMap runs. While it is true, Update scrubs the clip and
        /// both wide toggles are refused.
        /// </summary>
        private bool m_isScrolling = false;												// 뭅 드래그 여부

        #endregion

        #region property
        public bool IsScrolling
        {
            get { return m_isScrolling; }
        }

        private float ScrollerPosX
        {
            get { return worldmapDragPanel.clipOffset.x; }
        }

        private float GridWidth
        {
            get { return grid.cellWidth; }
        }

        /// <summary>
        /// Cached state of the scroll clip. It is cleared whenever the map or wide mode changes, so
        /// the next drag looks the clip up again by the then-current ScrollAnimName.
        /// </summary>
        private AnimationState m_aniState;
        [SerializeField]
        private string m_strMapModeScrollAnimation = "S2_CAM_1Pto2Pto3p_MAP";          // 뭅의 드래그 애니메이션 (일반모드)
        [SerializeField]
        private string m_strWideModeScrollAnimation = "S2_CAM_1Pto2Pto3p_WIDE";        // 뭅의 드래그 애니메이션 (와이드모드)

        private string ScrollAnimName
        {
            get
            {
                return (m_isWide == false) ? m_strMapModeScrollAnimation : m_strWideModeScrollAnimation;
            }
        }

        /// <summary>
        /// Zero means no dungeon group is selected, which is the only case in which a finished drag
        /// changes the map.
        /// </summary>
        private int m_dungeonIndex = 0;													// 현재 뭅의 던전 인덱스
        private bool m_isWide = true;													// 뭅 형태 여부 (뭅 배경 화면 좌우 크기 키우기)
        private bool m_isPlayingEpilogue = false;										// 대사 출력 여부

        private bool isPlayingEpilogue
        {
            get { return m_isPlayingEpilogue; }
        }
        #endregion

        #region function
        void Awake()
        {
            // Pushes the default MAP01 to the Animator and raises eventDragSetMap with 0.
            OnSetMap(m_eMap);
        }
        #endregion

        #region event
        /// <summary>
        /// Hands the camera to the legacy Animation so Update can scrub it. During combat nothing
        /// changes: m_isScrolling stays false and eventScrollStart is not raised.
        /// </summary>
        void onDragStarted()
        {
            if (Singleton<Corgi.UI.GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
                return;

            // 뭅 드래그 시 처리
            if (null != m_animator)
                m_animator.enabled = false;
            if (null != m_animation)
                m_animation.enabled = true;

            m_isScrolling = true;

            if (null != eventScrollStart)
                eventScrollStart();
        }

        void OnScrollCentered()
        {
            // Hierarchy 셋팅이 완료된 이후에만 반응하도록
            if (null == this || null == this.gameObject || this.gameObject.activeInHierarchy == false)
                return;

            if (Singleton<Corgi.UI.GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
                return;

            // 뭅 드래그가 종료되었을 시에 발생하는 이벤트
            if (m_dungeonIndex != 0)
                // 던전 모드일 때에는 배경을 바꾸지 않도록
                return;

            // Any centered child not named Map1, Map2 or Map3 falls back to MAP01.
            eMap map = eMap.MAP01;
            if (centerOnChild.centeredObject.name == "Map1")
                map = eMap.MAP01;
            else if (centerOnChild.centeredObject.name == "Map2")
                map = eMap.MAP02;
            else if (centerOnChild.centeredObject.name == "Map3")
                map = eMap.MAP03;

            // Settling back on the same map only re-applies it. Only a change of map rebinds the
            // Animator; both cases raise eventScrollEnd.
            if (map == m_eMap)
            {
                // 동일한 배경으로 드래그 되었을 때
                OnSetMap(map);

                if (null != eventScrollEnd)
                    eventScrollEnd();
            }
            else
            {
                // 다른 배경으로 드래그 되었을 때
                OnResetFrame(map, m_isWide);

                if (null != eventScrollEnd)
                    eventScrollEnd();
            }
        }

        /// <summary>
        /// Invoked 0.1 s after OnResetFrame, so DIRECT_WIDE stays on only briefly after a rebind.
        /// </summary>
        void OnDirectWideReset()
        {
            if (null != m_animator)
                m_animator.SetBool("DIRECT_WIDE", false);
        }
        #endregion

        #region event
        void Update()
        {
            if (Singleton<Corgi.UI.GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
                return;

            // During a drag the clip is re-posed every frame. Its state is looked up once per drag
            // and reused until OnSetMap or a wide toggle clears it.
            if (m_isScrolling)
            {
                // 뭅 드래그 중일 때에는 animation 순간 설정, animator 와는 독립 사용
                if (null == m_aniState)
                    m_aniState = m_animation[ScrollAnimName];
                if (null != m_aniState)
                {
                    // Maps two grid cells of panel offset onto the whole clip. With cellWidth 1000
                    // and clipOffset.x 500, time is length × 500 / 2000, a quarter of the clip.
                    // Offsets below 0 or above 2000 give times outside the clip.
                    m_aniState.time = ScrollerPosX * m_aniState.length / (GridWidth * 2f);
                    // Speed 0 stops the clip from advancing by itself, so only the drag moves it.
                    // Sample below applies the pose immediately instead of on the next animation
                    // update.
                    m_aniState.speed = 0f;
                    m_aniState.wrapMode = WrapMode.Once;

                    m_animation.Play(m_aniState.clip.name);
                    m_animation.Sample();
                }
            }
        }

        /// <summary>
        /// Falls off between map positions: |cos(2π·time/length)| is 1 at the start, middle and end
        /// of the clip and 0 at a quarter and three quarters. For example, time = length/8 gives
        /// cos(π/4) ≈ 0.71. It returns 1 when no drag clip is cached or its time is outside the
        /// clip.
        /// </summary>
        public float ratioScroll
        {
            get
            {
                float ratio = 1f;

                if (null == m_aniState)
                    return ratio;

                if (m_aniState.time < 0 || m_aniState.time > m_aniState.length)
                    return ratio;

                float divX = ((m_aniState.time / m_aniState.length) * Mathf.PI) * 2;
                ratio = Mathf.Abs(Mathf.Cos(divX));

                return ratio;
            }
        }
        #endregion

        #region function
        /// <summary>
        /// Ends any drag: stops the scrubbed clip if one was cached, hands the map to the Animator,
        /// then clears the cached state and the scrolling flag.
        /// </summary>
        void OnSetMap(eMap map)
        {
            m_eMap = map;

            if (null != m_aniState)
                m_animation.Stop();

            int index = (int)m_eMap;
            OnSetMapIndex(index);

            m_aniState = null;
            m_isScrolling = false;
        }

        /// <summary>
        /// Like the setters below, this does nothing without an Animator. With one, it re-enables
        /// the Animator before writing the parameter and disables the legacy Animation so the two
        /// never drive the camera at once.
        /// </summary>
        void OnSetMapIndex(int index)
        {
            if (null != m_animator)
            {
                if (!m_animator.enabled)
                    m_animator.enabled = true;

                m_animator.SetFloat("MAP_INDEX", (float)index);

                if (m_animation.enabled)
                    m_animation.enabled = false;

                if (null != eventDragSetMap)
                    eventDragSetMap(index);
            }
        }

        void OnSetDungeonEnter()
        {
            if (null != m_animator)
            {
                if (!m_animator.enabled)
                    m_animator.enabled = true;

                m_animator.SetTrigger("DUNGEON_ENTER");

                if (m_animation.enabled)
                    m_animation.enabled = false;

                Debug.Log("OnSetDungeonEnter");
            }
        }

        void OnSetDungeonIndex(int index)
        {
            // Stored even without an Animator, so OnScrollCentered's dungeon-mode check still
            // works.
            m_dungeonIndex = index;

            if (null != m_animator)
            {
                if (!m_animator.enabled)
                    m_animator.enabled = true;

                m_animator.SetFloat("DUNGEON_INDEX", (float)index);

                if (m_animation.enabled)
                    m_animation.enabled = false;
            }
        }

        /// <summary>
        /// m_isWide is stored first and also selects ScrollAnimName and aExploreGameObject.
        /// isDirect is written to DIRECT_WIDE, which stays set until a later OnSetWide or
        /// OnResetFrame's delayed reset clears it.
        /// </summary>
        void OnSetWide(bool wide, bool isDirect)
        {
            m_isWide = wide;

            if (null != m_animator)
            {
                if (!m_animator.enabled)
                    m_animator.enabled = true;

                m_animator.SetBool("WIDE", wide);
                m_animator.SetBool("DIRECT_WIDE", isDirect);

                if (m_animation.enabled)
                    m_animation.enabled = false;
            }
        }

        void OnSetIdle()
        {
            if (null != m_animator)
            {
                if (!m_animator.enabled)
                    m_animator.enabled = true;

                m_animator.SetTrigger("IDLE");

                if (m_animation.enabled)
                    m_animation.enabled = false;
            }
        }

        /// <summary>
        /// Refused mid-drag because the cached clip belongs to the current mode. Clearing
        /// m_aniState makes the next drag fetch the clip for the new mode.
        /// </summary>
        public void ToggleWide()
        {
            if (m_isScrolling)
                return;

            OnSetWide(!m_isWide, false);
            m_aniState = null;
        }

        /// <summary>
        /// Same as ToggleWide, but with DIRECT_WIDE set to true.
        /// </summary>
        public void ToggleDirectWide()
        {
            if (m_isScrolling)
                return;

            OnSetWide(!m_isWide, true);
            m_aniState = null;
        }

        /// <summary>
        /// Runs when a drag settles on a different map. Rebind returns the Animator to its default
        /// state, then the map and wide mode are re-applied with DIRECT_WIDE on.
        /// </summary>
        void OnResetFrame(eMap map, bool wide)
        {
            if (null != m_animator)
                m_animator.Rebind();

            OnSetMap(map);
            OnSetWide(wide, true);

            m_aniState = null;

            // 유니티 업데이트 174 로 수정
            try
            {
                // The reset is scheduled only while the object is active in the hierarchy;
                // otherwise DIRECT_WIDE stays true.
                if (this.gameObject.activeInHierarchy)
                    this.Invoke("OnDirectWideReset", 0.1f);
            }
            catch { }
        }
        #endregion

        #region client call function
        /// <summary>
        /// Ignored when the index is the current one, so the selected group does not get
        /// DUNGEON_ENTER twice. DUNGEON_INDEX is set before the trigger fires.
        /// </summary>
        public void EnterDungeonGroup(int index)
        {
            if (index == m_dungeonIndex)
                return;

            OnSetDungeonIndex(index);
            OnSetDungeonEnter();
        }

        public void MoveDungeonGroup(int index)
        {
            if (index == m_dungeonIndex)
                return;

            OnSetDungeonIndex(index);
        }

        public void SetMap(int index)
        {
            // The cast is not range-checked, so an index outside 0 to 2 is still stored and sent
            // as MAP_INDEX.
            eMap map = (eMap)index;
            OnSetMap(map);
        }

        public void SetDungeonIndex(int index)
        {
            OnSetDungeonIndex(index);
        }

        public void ExitDungeonGroup()
        {
            // Index 0 returns to map mode, so later drags change the map again when they settle.
            OnSetDungeonIndex(0);
            OnSetIdle();
        }

        /// <summary>
        /// Resets only the fields; the Animator keeps its parameters until the next setter call.
        /// </summary>
        public void Reset()
        {
            m_dungeonIndex = 0;
            m_eMap = eMap.MAP01;
        }

        public float NextAnimLengh
        {
            get { return m_animator.GetNextAnimatorStateInfo(0).length; }
        }

        /// <summary>
        /// Returns null when the array is missing or the index is at or past its end.
        /// </summary>
        public DungeonGroupButtonS2 GetDungeonGroupButton(int index)
        {
            if (null == m_aDungeonGroupButtonS2 || m_aDungeonGroupButtonS2.Length <= index)
                return null;
            return m_aDungeonGroupButtonS2[index];
        }

        public GameObject GetaExploreGameObject(int index)
        {
            if (null == aExploreGameObject || aExploreGameObject.Length <= index)
                return null;
            return aExploreGameObject[index];
        }

        public void PlayEpilogue()
        {
            StartCoroutine(OnCrtPlayEpilogue());
        }

        public void StopEpilogue()
        {
            // Hands the camera back to the Animator at the current map. The coroutine keeps
            // running, so m_isPlayingEpilogue clears only when its wait ends.
            OnSetMap(m_eMap);
        }

        /// <summary>
        /// Switches to the legacy Animation and plays S2_CAM_Creadit once from its start at normal
        /// speed. m_isPlayingEpilogue stays true for the clip's length plus one frame, or one frame
        /// if the clip or Animation is missing.
        /// </summary>
        IEnumerator OnCrtPlayEpilogue()
        {
            m_isPlayingEpilogue = true;
            if (null != m_animation)
            {
                m_animator.enabled = false;
                m_animation.enabled = true;

                AnimationState aniState = m_animation["S2_CAM_Creadit"];
                if (null != aniState)
                {
                    var lengh = aniState.length;

                    aniState.time = 0;
                    aniState.speed = 1;
                    aniState.wrapMode = WrapMode.Once;

                    m_animation.Play(aniState.clip.name);
                    m_animation.Sample();

                    yield return new WaitForSeconds(lengh);
                }
            }
            yield return 0;

            m_isPlayingEpilogue = false;
        }
        #endregion

        /// <summary>
        /// Detaches the handlers attached by the goWorldmapDragPannel setter and cancels a pending
        /// DIRECT_WIDE reset.
        /// </summary>
        void OnDestroy()
        {
            if (null != centerOnChild)
                centerOnChild.onFinished -= OnScrollCentered;

            if (null != worldmapScrollView)
                worldmapScrollView.onDragStarted -= onDragStarted;

            if (IsInvoking("OnDirectWideReset"))
                CancelInvoke("OnDirectWideReset");
        }
    }
}
