/*
 * Refreshes abyss status labels each time the panel is enabled: the next floor to challenge, the
 * highest cleared floor and the checkpoint floor. It also shows either the challenge object or the
 * practice object, depending on the player's isTrying flag. Serialized fields left unassigned are
 * skipped.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI {
    public class UIAbyssInfo : MonoBehaviour
    {
        [SerializeField] UnityEngine.GameObject m_Challenge;
        [SerializeField] UnityEngine.GameObject m_Practice;

        [SerializeField] UILabel m_lbChallenge;
        [SerializeField] UILabel m_lbRecord;
        [SerializeField] UILabel m_lbCheckPoint;

        void OnEnable()
        {
            OnRefresh();
        }

        private void OnRefresh()
        {
			IDungeon curDungeon = Singleton<DungeonManager>.Instance.GetCurDungeon();
			int nChallengeFloor = 0;
			// Inside a dungeon, the next floor follows its current stage; outside, it follows the
			// last cleared floor. One is added in both cases, so a last clear of 12 shows
			// challenge floor 13.
			if( curDungeon != null)
			{
				nChallengeFloor = curDungeon.CurStage;
			}
			else
			{
				nChallengeFloor = Singleton<Player>.Instance.AbyssInfo.nLastClearFloor;
			}
			++nChallengeFloor;
			
			int nHighestFloor = Singleton<Player>.Instance.AbyssInfo.nHighestClearFloor; 
			
            int nCheckPointFloor = Singleton<Player>.Instance.AbyssInfo.nCheckPointFloor;

			bool isTrying = Singleton<Player>.Instance.AbyssInfo.isTrying;

            if (null != m_Challenge)
            {
                m_Challenge.gameObject.SetActive(isTrying);
            }

            if (null != m_Practice)
            {
                m_Practice.gameObject.SetActive(!isTrying);
            }
            
			if (null != m_lbChallenge)
            {   
				// Label templates come from string data, and CorgiString.Format inserts the floor
				// number.
				string str = GameDataString.GetLabelString("labelString_AbyssChallenge");

                m_lbChallenge.text = CorgiString.Format(str, nChallengeFloor );
            }

            if (null != m_lbRecord)
            {
                var str = GameDataString.GetLabelString("labelString_AbyssRecord");
                m_lbRecord.text = CorgiString.Format(str, nHighestFloor );
            }

            if (null != m_lbCheckPoint)
            {
                var str = GameDataString.GetLabelString("labelString_AbyssCheckPoint");
                m_lbCheckPoint.text = CorgiString.Format(str, nCheckPointFloor );
            }
        }
    }
}
