/*
 * Defines a world-map dungeon group button that carries a dungeon index, a map code and two
 * optional indicator objects, and scrolls the map when dragged.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class DungeonGroupButton : UIButtonIDEx {
		public int dungeonIndex = 0;
		/// <summary>
		/// Narrows the base class's current button to this type, giving null when the current
		/// button is another kind.
		/// </summary>
		public static new DungeonGroupButton Current { get { return UIButtonIDEx.current as DungeonGroupButton; } }
		
	    [SerializeField] private GameObject _dungeonIndicator = null;
		public GameObject DungeonIndicator { get { return _dungeonIndicator; } }
		
		[SerializeField] private GameObject _heoricDungeonIndicator = null;
		public GameObject HeoricDungeonIndicator { get { return _heoricDungeonIndicator; } }

		/// <summary>
		/// Stays -1 until MapCode is assigned.
		/// </summary>
		private long _dungeonMapCode = -1;
		public long MapCode { get { return _dungeonMapCode; } set { _dungeonMapCode = value; } }
		
		/// <summary>
		/// Shows or hides both indicators together with the button itself; missing indicators are
		/// skipped.
		/// </summary>
		public void SetActive(bool isActive)
		{
			if(_dungeonIndicator != null)
			{
				_dungeonIndicator.SetActive(isActive);
			}
			
			if(_heoricDungeonIndicator != null)
			{
				_heoricDungeonIndicator.SetActive(isActive);
			}
			
			gameObject.SetActive(isActive);
		}
		
		// Use this for initialization
		void Start () {
			base.Start();

			// Lets a drag that starts on the button scroll the world map view; the component stays
			// unlinked when WorldmapBuilder or its view is absent.
			UIDragScrollView dragScrollView = this.gameObject.AddComponent<UIDragScrollView>();
			if(null != WorldmapBuilder.instance)
			{
				UIScrollView scrollView = WorldmapBuilder.instance.worldmapDragView;
					
				if(dragScrollView != null && scrollView != null)
				{
					dragScrollView.scrollView = scrollView;
				}
			}
			
	    }
	}
}
