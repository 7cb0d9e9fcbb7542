/*
 * Fills one reward row. The step index builds the string keys, such as
 * labelString_AbyssRewardTitle_2 for step 2, for the title and drop labels, and a label left
 * unassigned is skipped.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class UIAbyssRewardSlot : MonoBehaviour
    {
        [SerializeField] UILabel m_lbTitle;
        [SerializeField] UILabel m_lbDrop;

        public void Setting(int i_nStep)
        {
            if (null != m_lbTitle)
            {
                string key = CorgiString.Format( "labelString_AbyssRewardTitle_{0}", i_nStep);
				m_lbTitle.text = GameDataString.GetLabelString(key);
            }

            if (null != m_lbDrop)
            {
                string key = CorgiString.Format( "labelString_AbyssRewardDrop_{0}", i_nStep);
				m_lbDrop.text = GameDataString.GetLabelString(key);
            }
        }
    }
}
