/*
 * Abyss start dialog. On Open it fills the record and button labels from the player's abyss info,
 * enables the challenge button from CanChallenge, and starts a slow scroll of a transform. Reward
 * opens the reward dialog. Practice and Challenge both open the party select popup with the
 * player's characters; they differ only in setting isTrying to false or true, which UIAbyssInfo
 * reads to choose its panel.
 */
using UnityEngine;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class UIAbyssStartDialog : DialogBase
    {
        [SerializeField] UILabel m_lbBattleStart;
        [SerializeField] UILabel m_lbPracticeStart;
        [SerializeField] UILabel m_lbRecord;
        [SerializeField] Transform m_trScroll;
        [SerializeField] UIButton m_btnChallenge;

        /// <summary>
        /// new hides the base Awake instead of overriding it; it sets the widget type and then
        /// calls base.Awake.
        /// </summary>
        new void Awake()
        {
            CorgiWidgetType = UIWidgetType.AbyssStartDialog;

            base.Awake();
        }

        public override void Open()
        {
            base.Open();
			
			StartCoroutine( OnScroll() );

            // The challenge and practice buttons both show the floor after the checkpoint, so a
            // checkpoint of 20 shows 21 on each.
            int floorChallenge = Singleton<Player>.Instance.AbyssInfo.nCheckPointFloor + 1;
            int floorRecord = Singleton<Player>.Instance.AbyssInfo.nHighestClearFloor;
            int floorPractice = Singleton<Player>.Instance.AbyssInfo.nCheckPointFloor + 1;

            if (null != m_lbRecord)
            {
                var str = GameDataString.GetLabelString("labelString_AbyssRecord");
                m_lbRecord.text = CorgiString.Format(str, floorRecord);
            }

            if (null != m_lbBattleStart)
            {
                var str = GameDataString.GetLabelString("labelString_AbyssChallengeBtn");
                m_lbBattleStart.text = CorgiString.Format(str, floorChallenge);
            }

            if (null != m_lbPracticeStart)
            {
                var str = GameDataString.GetLabelString("labelString_AbyssPracticeBtn");
                m_lbPracticeStart.text = CorgiString.Format(str, floorPractice);
            }

            if (null != m_btnChallenge)
            {
                bool isEnabled = Singleton<Player>.Instance.AbyssInfo.CanChallenge;
                m_btnChallenge.isEnabled = isEnabled;   
            }
        }

		/// <summary>
		/// Starts at y = 0 and moves the transform up one unit every 0.1 s until y reaches 48 × 9 =
		/// 432, about 43 s, then stops.
		/// </summary>
		IEnumerator OnScroll()
		{
			float fScroll = 0f;
			if( null == m_trScroll)
				yield break;
			m_trScroll.transform.localPosition = new Vector3( 0f, fScroll, 0f);
			while( true)
			{
				yield return new WaitForSeconds(0.1f);
				++fScroll;
				m_trScroll.transform.localPosition = new Vector3( 0f, fScroll, 0f);
				if( fScroll >= (48f * 9f) )
					break;
			}
		}

        public void ClickReward()
        {
            Debug.Log("ClickReward");
            UIAbyssRewardDialog dlg = GamePhaseManager.Instance.GetAbyssRewardDialog();
            dlg.Open();
        }

        public void ClickPractice()
        {
            Debug.Log("ClickPractice");
			
			
            AbyssPartySelectPopup dlg = GamePhaseManager.Instance.GetAbyssPartySelectDialog();
			dlg.Active = true;
            dlg.LoadMyHeroList(Singleton<Player>.Instance.CharList);

            dlg.Open();
			
			
			var worldmapScene = GamePhaseManager.Instance.GetSceneManager() as NewWorldmapSceneManager;

            Singleton<Player>.Instance.AbyssInfo.isTrying = false;
        }

        public void ClickChallenge()
        {
            Debug.Log("ClickChallenge");
			
			
            AbyssPartySelectPopup dlg = GamePhaseManager.Instance.GetAbyssPartySelectDialog();
			dlg.Active = true;
            dlg.LoadMyHeroList(Singleton<Player>.Instance.CharList);

            dlg.Open();
			
			
			var worldmapScene = GamePhaseManager.Instance.GetSceneManager() as NewWorldmapSceneManager;

            Singleton<Player>.Instance.AbyssInfo.isTrying = true;
        }
    }
}
