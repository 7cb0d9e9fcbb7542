/*
 * Header for a dungeon group. It shows the group's name, a lock state, operation event tags for
 * the group's first dungeon and a recommended level range across all its dungeons. Set clears
 * every tag before SetOperationEventTag turns tags on, so tags from a previous group do not
 * linger.
 */
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI {
	public class UIDungeonGroupInfo : MonoBehaviour {
		[SerializeField]
		private UILabel	m_lbGroupName = null;
		[SerializeField]
		private UILabel	m_lbGroupLevel = null;
		[SerializeField]
		public OperationEventTag[] m_aOpEventTag;
		[SerializeField]
		private UISprite m_spLock = null;

		public void SetLock(bool isLock) {
			if (null != m_spLock) {
				m_spLock.gameObject.SetActive(isLock);
			}
			if (null != m_lbGroupName) {
				// A locked group shows the lock sprite and a gray name, and an unlocked group
				// shows a white name without the sprite.
				m_lbGroupName.color = isLock ? Color.gray : Color.white;
			}
		}

		public void SetName(string name) {
			if (null != m_lbGroupName) {
				m_lbGroupName.text = name;
			}
		}

		public void Set(SpecDungeonGroupInfo dungeonGroupInfo ) {

			ClearOperationEventTag ();
			if (dungeonGroupInfo.dungeonCodeList != null && 0 < dungeonGroupInfo.dungeonCodeList.Count) {
				// Only the first dungeon's events are tagged, and the returned reward modifier is
				// not used here.
				int eventModifier = SetOperationEventTag (dungeonGroupInfo.dungeonCodeList [0]);
			}

			if (null != m_lbGroupName) {
				m_lbGroupName.text = dungeonGroupInfo.name;
			}

			if (null != m_lbGroupLevel) {
				// Recommended levels of 10, 15 and 12 give "10~15". If no dungeon info is found,
				// the bounds stay at int.MaxValue and 0.
				int iLevelMin = int.MaxValue;
				int iLevelMax =0;
				for (int i = 0 ; i < dungeonGroupInfo.dungeonCodeList.Count; i++) 
				{
					SpecDungeonInfo info = null;
					
					long friendDungeonCode = -1;
					
					// Heroic world maps read the heroicDungeonInfo table, and all other maps read
					// dungeonInfo, using the same dungeon code.
					if ( GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic )
					{
						friendDungeonCode = dungeonGroupInfo.dungeonCodeList[i];
						info = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("heroicDungeonInfo", friendDungeonCode );
					}
					else
					{
						friendDungeonCode = dungeonGroupInfo.dungeonCodeList[i];
						info = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("dungeonInfo", friendDungeonCode );
					}
					
					
					if (info != null) {
						iLevelMin = Mathf.Min(info.recommendedLevel, iLevelMin);
						iLevelMax = Mathf.Max(info.recommendedLevel, iLevelMax);
					}
				}
				
				string strlevel = iLevelMin.ToString() + "~" + iLevelMax.ToString();
				m_lbGroupLevel.text = CorgiString.Format(GameDataString.GetString("ExploreRecommendLebel"), strlevel);
			}
		}

		public void ClearOperationEventTag() {
			for (int i = 0; i < m_aOpEventTag.Length; i++) {
				OperationEventTag opEventTag = m_aOpEventTag[i];
				if (opEventTag != null) {
					opEventTag.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Tag i shows the i-th available event, and tags past the event count keep their previous
		/// state, which Set clears beforehand. The method returns the modifier of the last
		/// DUNGEON_REWARD event shown, or 0 if none is shown.
		/// </summary>
		public int SetOperationEventTag(long dungeonCode) {
			int eventModifier = 0;
			List<IOperationEvent> opEvents = OperationEventManager.Instance.GetAvailableDungeonEvent(dungeonCode);
			for (int i = 0; i < m_aOpEventTag.Length; i++) {					
				OperationEventTag opEventTag = m_aOpEventTag[i];
				if (opEventTag != null) {
					IOperationEvent opEvent = (i < opEvents.Count) ? opEvents[i] : null;
					if (opEvent != null) {
						opEventTag.SetEventTag(opEvent);
						opEventTag.gameObject.SetActive(true);
						if (opEvent.EventType == OperationEventType.DUNGEON_REWARD) {
							eventModifier = opEvent.Modifier;
						} 
					}
				}
			}
			return eventModifier;
		}		
	}
}
