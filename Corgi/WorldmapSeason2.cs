using UnityEngine;
using System.Collections;

namespace Corgi
{
	/// <summary>
	/// 뭅 S2 로직
	/// </summary>
	public class WorldmapSeason2 : MonoBehaviour
	{
		public const string WORLDMAP_NOMAL_FILE = "Worldmap/wolrdmap_2_normal.prefab";
		public const string WORLDMAP_HEROIC_FILE = "Worldmap/wolrdmap_2_hero.prefab";

		[SerializeField]
		private GameObject[] m_aHideGameObject = null;                      // 숨길 오브젝트
		[SerializeField]
		private GameObject[] m_aShowGameObject = null;						// 보일 오브젝트

		[SerializeField]
		private UITexture m_worldmapTextureUI = null;                       // 뭅을 출력할 UI 텍스쳐

		private bool m_isLoading = false;
		public bool isLoading
		{
			get { return m_isLoading; }
		}

		private GameObject m_goWorldmap = null;								// 뭅
		private WorldmapS2Controller m_controller = null;					// 뭅 컨트롤러

		public Camera worldmapCamera
		{
			get { return m_camera; }
		}

		private Camera m_camera = null;										// 뭅 카메라

		public WorldmapS2Controller controller
		{
			get { return m_controller; }
		}

		#region property
		public bool IsEnable
		{
			get { return (null != m_goWorldmap); }
		}

        /// <summary>
        /// 던전 그룹 버튼 찾기
        /// </summary>
        /// <param name="index">찾을 인덱스</param>
        /// <returns>찾은 결과</returns>
		public DungeonGroupButtonS2 GetDungeonGroupButton(int index)
		{
			if (null == controller)
				return null;
			return controller.GetDungeonGroupButton(index);
		}

        /// <summary>
        /// 좌표 찾기
        /// </summary>
        /// <param name="index">찾을 인덱스</param>
        /// <returns>좌표 찾은 결과</returns>
        public GameObject GetExploreGameObject(int index)
        {
            if (null == controller)
                return null;
            return controller.GetaExploreGameObject(index);
        }

		#endregion

		#region function
		void Awake()
		{
		}

		void OnDestroy()
		{
            ReleaseWordmap();
		}

        /// <summary>
        /// 오브젝트가 보일지 선택
        /// </summary>
        /// <param name="isShow">보일지의 여부</param>
		public void ShowGameObjects(bool isShow)
		{
			if (null != m_aHideGameObject)
			{
				// 숨겨지는 오브젝트
				foreach (GameObject go in m_aHideGameObject)
				{
					if (null != go)
						go.SetActive(!isShow);
				}
			}

			if (null != m_aShowGameObject)
			{
				// 보이는 오브젝트
				foreach (GameObject go in m_aShowGameObject)
				{
					if (null != go)
						go.SetActive(isShow);
				}
			}
		}

        /// <summary>
        /// 뭅을 노멀타입으로 로드
        /// </summary>
        /// <param name="goWorldmapDragPannel">노멀타입 뭅 배경</param>
		public void LoadWorldmapNormal(GameObject goWorldmapDragPannel)
		{
			StartCoroutine(OnCrtLoadWorldmap(WORLDMAP_NOMAL_FILE, goWorldmapDragPannel));
		}

        /// <summary>
        /// 뭅을 히로익타입으로 로드
        /// </summary>
        /// <param name="goWorldmapDragPannel">히로익타입 뭅 배경</param>
        public void LoadWorldmapHeroic(GameObject goWorldmapDragPannel)
		{
			StartCoroutine(OnCrtLoadWorldmap(WORLDMAP_HEROIC_FILE, goWorldmapDragPannel));
		}

        /// <summary>
        /// 뭅 프리로드 코루틴
        /// </summary>
        /// <param name="strPath">프리로드할 리소스 경로</param>
        /// <returns>코루틴 바디</returns>
		public static IEnumerator CrtPreload(string strPath)
		{
			OnSetProgress(0f);

			// Resource 에셋 로딩
			Corgi.GameLogic.IResourcesStack cStatckWorldmap = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack(strPath);
			while (false == cStatckWorldmap.IsDone)
			{
				yield return 0;
			}

			OnSetProgress(0.5f);

			yield return 0;

			// 로딩한 데이터 생성 ( 어싸인번들로부터 다운로드 )
			GameObject go = cStatckWorldmap.Alloc();

			OnSetProgress(0.75f);

			yield return 0;

			// 로딩한 데이터 반환 ( 다운로드한 어싸인번들 제거 )
			Corgi.GameLogic.ResourcePool.instance.Release(go);

			OnSetProgress(1f);

			yield return 0;
		}

		/// <summary>
		/// 프로그레스바 설정
		/// </summary>
		/// <param name="fProgress">로딩 진행도</param>
		private static void OnSetProgress(float fProgress)
		{
			if (null != MonoSingleton<Corgi.UI.UIGameStartLoading>.instance)
			{
				MonoSingleton<Corgi.UI.UIGameStartLoading>.instance.SetLoadingProgress(fProgress);
			}
		}

        /// <summary>
        /// 뭅 로딩 코루틴
        /// </summary>
        /// <param name="strPath">로딩할 뭅 파일 경로</param>
        /// <param name="goWorldmapDragPannel">뭅 배경</param>
        /// <returns>코루틴 바디</returns>
		IEnumerator OnCrtLoadWorldmap(string strPath, GameObject goWorldmapDragPannel)
		{
			// Stays true across every frame of loading so callers can poll it.
			m_isLoading = true;

			// Resource 에셋 로딩
			if (null == m_goWorldmap)
			{
				Corgi.GameLogic.IResourcesStack cStatckWorldmap = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack(strPath);
				while (false == cStatckWorldmap.IsDone)
				{
					yield return 0;
				}

				// 로딩한 데이터 생성 ( 어싸인번들로부터 다운로드 )
				m_goWorldmap = cStatckWorldmap.Alloc();

				m_goWorldmap.transform.parent = this.transform;

                // The map camera is detached from the UI texture right after creation. Callers
                // must call ActiveRT(true) to show it.
                ActiveRT(false);

				m_controller = m_goWorldmap.GetComponent<WorldmapS2Controller>();

				m_controller.goWorldmapDragPannel = goWorldmapDragPannel;
				if (null != m_controller.aExploreGameObject)
				{
					// All explore markers start hidden; the normal or wide set is chosen by the
					// controller's current mode.
					foreach (GameObject go in m_controller.aExploreGameObject)
					{
						if (null != go)
							go.SetActive(false);
					}
				}
			}

			yield return 0;

			// 메시 콜리젼 제거
			if (m_goWorldmap != null)
				CorgiExtensions.DestroyMeshColliders(m_goWorldmap);

			yield return 0;

			m_isLoading = false;
		}

        /// <summary>
        /// RenderTexture 의 활성/비활성화
        /// </summary>
        /// <param name="acitve">활성화 여부</param>
		public void ActiveRT(bool acitve)
		{
			// The camera is looked up once and cached until release.
			if (null == m_camera && null != m_goWorldmap)
				// 탐색!! 2프레임
				m_camera = m_goWorldmap.GetComponentInChildren<Camera>();

			if (null != m_camera && null != m_worldmapTextureUI)
                m_camera.targetTexture = acitve ? m_worldmapTextureUI.mainTexture as RenderTexture : null;
		}

        /// <summary>
        /// 뭅 반환
        /// </summary>
		public void ReleaseWordmap()
		{
            // The render target is detached before the map goes back to the pool so the pooled
            // camera stops drawing into the UI texture.
            ActiveRT(false);

            if (m_goWorldmap != null)
			{
				Corgi.GameLogic.ResourcePool.instance.Release(m_goWorldmap);
			}

			// References are cleared even when nothing was loaded, so the next load always
			// allocates.
			m_goWorldmap = null;
			m_controller = null;
			m_camera = null;
		}

        /// <summary>
        /// 뭅 재사용 삭제
        /// </summary>
        public void DisposeWorldmap()
        {
            ActiveRT(false);

            if (m_goWorldmap != null)
            {
                Corgi.GameLogic.ResourcePool.instance.Release(m_goWorldmap);

                // 뭅재사용 처리제거
                Corgi.GameLogic.ResourcePool.instance.Dispose(WORLDMAP_NOMAL_FILE.Replace(".prefab", string.Empty), false);
                Corgi.GameLogic.ResourcePool.instance.Dispose(WORLDMAP_HEROIC_FILE.Replace(".prefab", string.Empty), false);

                m_goWorldmap = null;
                m_controller = null;
                m_camera = null;
            }
        }

		#endregion
	}
}
