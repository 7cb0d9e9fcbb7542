/*
 * A reward dialog. On Awake it clones its slot prefab once per step, using the count in config
 * "AbyssReward_TotalStep", places the clones in the prefab's parent and fills each by index, then
 * hides the prefab itself. Open hides the table parent, and when opening completes it is shown
 * again, followed by a deferred table reposition.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class UIAbyssRewardDialog : DialogBase
    {
        [SerializeField] UIAbyssRewardSlot    m_prefabSlot;
        
		public override void Open()
		{
			base.Open ();
			
			if( null != m_prefabSlot.transform.parent)
      			m_prefabSlot.transform.parent.gameObject.SetActive( false );
      	}

        protected override void Awake()
        {
        	CorgiWidgetType = UIWidgetType.AbyssRewardDialog;
        	
            base.Awake();
            
            OnCreateTable();
        }

		protected override void OnOpenComplete()
		{		
			base.OnOpenComplete();
			
      		if( null != m_prefabSlot.transform.parent)
			      m_prefabSlot.transform.parent.gameObject.SetActive( true );

          // Invoke defers the call instead of running it here, so the table repositions after its
          // children have been reactivated.
          Invoke("tableReposition", 0f);
		}

    private void tableReposition() {
      if (null != m_prefabSlot && null != m_prefabSlot.transform.parent) {
  			  UITable table = m_prefabSlot.transform.parent.GetComponent<UITable>();
  			  if( null != table)
  			  {
  				    table.Reposition();
          }
  		}
    }

        void OnCreateTable()
        {
			int nTotalStep = CorgiStaticData.Instance.GetConfig( "AbyssReward_TotalStep");
			
            // A step count of zero or less creates no slots; indexes run from 0 to total - 1,
            // matching the numbered reward string keys.
            for (int i = 0; i < nTotalStep; ++i)
            {
                GameObject containerGo = UnityEngine.Object.Instantiate(m_prefabSlot.gameObject) as GameObject;

                containerGo.transform.parent = m_prefabSlot.transform.parent;
                containerGo.transform.localScale = Vector3.one;
                // Position is only zeroed here; the UITable's Reposition lays the slots out later.
                containerGo.transform.position = Vector3.zero;

                UIAbyssRewardSlot slot = containerGo.GetComponent<UIAbyssRewardSlot>();
                slot.Setting(i);
            }
			
			// Hiding the template keeps it out of the table's layout; the clones were copied while
			// it was active, so they start active.
			m_prefabSlot.gameObject.SetActive(false);
        }

        public void OnOk()
        {
            Close ();
        }
    }
}
