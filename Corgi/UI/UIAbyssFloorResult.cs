/*
 * Shows the current dungeon's stage number in a label each time the object is enabled; when there
 * is no current dungeon, the label keeps its previous text.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI {
    public class UIAbyssFloorResult : MonoBehaviour
    {
        [SerializeField] UILabel m_lbRecord;

        void OnEnable()
        {
            OnRefresh();
        }

        private void OnRefresh()
        {
            UpdateAbyssFloorInfo( Singleton<DungeonManager>.Instance.GetCurDungeon() );
        }

        public void UpdateAbyssFloorInfo( IDungeon curDungeon)
        {
			if( curDungeon == null)
				return;
			int nCurStage = curDungeon.CurStage;
			
			if (null != m_lbRecord)
            {   
                m_lbRecord.text = nCurStage.ToString();
            }
        }
    }
}
