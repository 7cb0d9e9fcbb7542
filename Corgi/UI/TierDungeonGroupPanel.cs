/*
 * Popup for one tier dungeon group, with one tab per dungeon grade. Open restores the tab saved in
 * OptionManager for the cached group code. OnClickTab saves the chosen tab and calls
 * SetTierDungeonGroup, which fills the group header and shows the dungeon slots of that grade.
 * Unless throttled, SetTierDungeonGroup also requests the group's top ranker, and its callback
 * shows either the ranker item or the no-rank item. Escape returns to the dungeon list panel, and
 * ExitTierDungeon notifies the world map scene.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI {
	public class TierDungeonGroupPanel : PopupBase 
	{
		[SerializeField]
		private UIDungeonGroupInfo m_UIDungeonGroupInfo = null;
		[SerializeField]
		private RankingScrollItem m_RankingScrollItem = null;
		[SerializeField]
		private GameObject	m_NoRankItem = null;
		[SerializeField]
		private UITabButton[] m_tabButtons = new UITabButton[3];
		[SerializeField]
		private SlotItemDungeon[] m_aSlotItemDungeon = new SlotItemDungeon[3];
		[SerializeField]
		private TweenAlpha[] m_aTweenAlpha = null;
		[SerializeField]
		private TweenPosition[] m_aTweenPosition = null;

		/// <summary>
		/// This is the grade whose dungeons are shown. It is also the value saved per group in
		/// OptionManager.
		/// </summary>
		private DungeonGrade m_tabID = DungeonGrade.Normal;
		/// <summary>
		/// Holds the group last passed to SetTierDungeonGroup. Open and OnClickTab reuse it, and it
		/// stays 0 until the first SetTierDungeonGroup call.
		/// </summary>
		private long m_cachedTierDungeonGroupCode = 0L;

		/// <summary>
		/// Holds the real time of the last ranking request. Together with m_rankingGroupCode it
		/// drives the throttle in SetTierDungeonGroup.
		/// </summary>
		private float m_refreshCheckSec = 0f;
		private long m_rankingGroupCode = 0L;
		private bool m_hasRanker = false;

		protected override void Awake() 
		{
			CorgiWidgetType = UIWidgetType.TierDungeonGroupPanel;
			base.Awake ();
			SetCloseBasePopup (true);

			// Both ranking items start hidden until a ranking callback decides which one to show.
			if (null != m_RankingScrollItem) {
				m_RankingScrollItem.gameObject.SetActive(false);
			}

			if (null != m_NoRankItem) {
				m_NoRankItem.SetActive(false);
			}
		}
		
		public override void Open()
		{
			base.Open ();
			DungeonGrade TierDungeonTab = OptionManager.Instance.GetTierDungeonGroupTab(m_cachedTierDungeonGroupCode);
			OnClickTab((int)TierDungeonTab);
			OnTween();
		}

		public override void Close()
		{
			base.Close ();
		}

		public override void OnClickEscape ()
		{
			base.OnClickEscape ();
			OnBack();
		}

		/// <summary>
		/// Restarts every assigned alpha and position tween from its beginning with a 0.35 second
		/// duration, so the panel animates in on each Open.
		/// </summary>
		void OnTween()
		{
			if (m_aTweenAlpha != null) {
				for (int i = 0; i < m_aTweenAlpha.Length; i++)
				{
					TweenAlpha tween = m_aTweenAlpha[i];
					if (null != tween) {
						tween.duration = 0.35f;
						tween.ResetToBeginning ();
						tween.PlayForward ();
					}
				}
			}

			if (m_aTweenPosition != null) {
				for (int i = 0; i < m_aTweenPosition.Length; i++)
				{
					TweenPosition tween = m_aTweenPosition[i];
					if (null != tween) {
						tween.duration = 0.35f;
						tween.ResetToBeginning ();
						tween.PlayForward ();
					}
				}
			}		
		}

		public void OnClickTab(int tabID)
		{
			Debug.Log ("OnClickTab : " + tabID);
			// With no tab buttons, the grade, the saved tab and the slots all stay unchanged.
			if (m_tabButtons == null)
				return;
			
			m_tabID = (DungeonGrade)tabID;		
			for (int i = 0; i < m_tabButtons.Length; i++) {
				// Button i is highlighted when the tab id is i + 1. For tab id 2, only the second
				// button is on.
				m_tabButtons [i].SetTabButton (tabID == (i+1));
			}
				
			OptionManager.Instance.SetTierDungeonGroupTab (m_cachedTierDungeonGroupCode, m_tabID);
			// Within the refresh window the group code is unchanged, so switching tabs refreshes
			// the slots without re-requesting the ranking.
			SetTierDungeonGroup (m_cachedTierDungeonGroupCode);
		}

		protected	void OnBack() {
			Debug.Log ("OpenTierDungeonGroup");
			DungeonListPanelS2 panel = GamePhaseManager.Instance.GetDungeonListPanelS2 ();
			// If there is no dungeon list panel, this panel stays open.
			if (null == panel)
				return;

			Close ();
			panel.OpenWithTween ();
		}

		public void SetTierDungeonGroup(long tierDungeonGroupCode)
		{
			// The code is cached before it is validated, so an unknown code is still reused by
			// later Open and tab calls.
			m_cachedTierDungeonGroupCode = tierDungeonGroupCode;
			var specSpecDungeonGroupInfo = CorgiLogicHelper.GetSpecTierDungeonGroupInfo (tierDungeonGroupCode);
			if (null == specSpecDungeonGroupInfo) {
				Debug.Log ("null==specSpecDungeonGroupInfo : " + tierDungeonGroupCode);
				return;
			}

			if (null == specSpecDungeonGroupInfo.dungeonCodeList) {
				Debug.Log ("null==specSpecDungeonGroupInfo.dungeonCodeList : " + tierDungeonGroupCode);
				return;
			}

			// Dungeon Group
			if (null != m_UIDungeonGroupInfo) {
				m_UIDungeonGroupInfo.Set (specSpecDungeonGroupInfo);
			}

			// Every slot is hidden first, so slots that are not refilled below stay hidden.
			int iIndex = 0;
			SlotItemDungeon uiSlotItemDungeon = null;
			for (iIndex = 0; iIndex < m_aSlotItemDungeon.Length; iIndex++) {

				if (m_aSlotItemDungeon.Length <= iIndex)
					continue;

				uiSlotItemDungeon = m_aSlotItemDungeon [iIndex];
				if (null == uiSlotItemDungeon)
					continue;

				uiSlotItemDungeon.gameObject.SetActive (false);
			}


			NewWorldmapSceneManager worldSceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();


			int iSlotItemDungeon = 0;
			// Dungeons fill slots in list order. Codes with no spec and dungeons of other grades
			// are skipped, and so is every dungeon left over once all slots are used.
			for (int i = 0; i < specSpecDungeonGroupInfo.dungeonCodeList.Count; i++) {
				if (specSpecDungeonGroupInfo.dungeonCodeList.Count <= i)
					continue;

				if (m_aSlotItemDungeon.Length <= iSlotItemDungeon)
					continue;

				var specSpecDungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo (specSpecDungeonGroupInfo.dungeonCodeList [i]);
				if (null == specSpecDungeonInfo)
					continue;

				if (specSpecDungeonInfo.grade != m_tabID)
					continue;

				// Only the first shown slot on the Normal tab is flagged as the first active
				// dungeon. On other tabs, no slot is flagged.
				bool isFirstActiveDungeon = iSlotItemDungeon == 0 && specSpecDungeonInfo.grade == DungeonGrade.Normal;

				// The slot counter advances before the null check, so a null slot drops its
				// dungeon instead of passing it to the next slot.
				uiSlotItemDungeon = m_aSlotItemDungeon [iSlotItemDungeon++];
				if (null == uiSlotItemDungeon)
					continue;

				uiSlotItemDungeon.gameObject.SetActive (true);
				uiSlotItemDungeon.worldSceneManager = worldSceneManager;
				uiSlotItemDungeon.SetTierDungeonInfo (specSpecDungeonInfo.code, specSpecDungeonInfo, isFirstActiveDungeon);					
			}	

			var tierGroupRankingRefreshSec = CorgiStaticData.Instance.GetConfig("tierGroupRankingRefreshSec");
			// The ranking request is throttled by real time across the tabs of one group; a
			// different group always requests. With a 60 second refresh and a last request at
			// 100 seconds, a call at 130 seconds for the same group sends nothing and keeps the
			// current ranker display.
			if (m_rankingGroupCode != tierDungeonGroupCode || Time.realtimeSinceStartup - m_refreshCheckSec > tierGroupRankingRefreshSec) {
				if (null != m_RankingScrollItem) {
					m_RankingScrollItem.gameObject.SetActive(false);
				}

				if (null != m_NoRankItem) {
					m_NoRankItem.SetActive(false);
				}

				// Time and group are stamped before the request is sent. Repeat calls inside the
				// window therefore send nothing, even while this request is still pending.
				m_refreshCheckSec = Time.realtimeSinceStartup;
				m_rankingGroupCode = tierDungeonGroupCode;
				// isScore is true only when the group's ranking field equals "score" exactly.
				bool isScore = false;

				if (string.Equals (specSpecDungeonGroupInfo.ranking, "score")) {
					isScore = true;
				}

				CorgiClient.Instance.Request (new RankGetTopRanker (tierDungeonGroupCode, isScore, OnRankGetTopRankerCallback));
			}
		}
		void OnRankGetTopRankerCallback(CorgiRequest req) {
			// A failed request or a missing item leaves both ranking items hidden, as they were
			// set before the request.
			if (req.IsOk == false)
				return;

			if (null == m_RankingScrollItem)
				return;

			if (null == m_NoRankItem)
				return;

			DungeonRankInfo tmpInfo = new DungeonRankInfo ();

			RankGetTopRanker RankGetTopRanker = req as RankGetTopRanker;
			if (RankGetTopRanker != null) {

				if (null != RankGetTopRanker.TopRanker) {
					tmpInfo.Load (RankGetTopRanker.TopRanker);
					m_RankingScrollItem.gameObject.SetActive (true);
					m_NoRankItem.SetActive (false);
					m_RankingScrollItem.SetTierGroup (tmpInfo);
				} else {
					m_NoRankItem.SetActive (true);
				}
			}
		}

		public void ExitTierDungeon()
		{
			Debug.Log ("ExitTierDungeon");
			Close ();

			NewWorldmapSceneManager worldmapScene = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager> ();
			if (null != worldmapScene)
				worldmapScene.OnDungeonListClose ();

		}
	}
}
