/*
 * Groups the widgets of one social tab so that SetActive shows or hides the page, the tab button
 * state and the labels together; IsInitialized is only a flag for callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	[System.Serializable]
	public class SocialTabInfo
	{
		public eSocialTabMenu tabType;
		public List<UILabel> labelList = new List<UILabel>();
        public UIScrollView scrollView;
        public UITable tableList;
		public GameObject slotItemBase;
		public GameObject tabPage;
		public SocialTabButton tabButton;
		protected bool _init;
		
		public bool IsInitialized
        {
			get { return _init; }
			set { _init = value; }
        }

		/// <summary>
		/// The class is not a MonoBehaviour, so Unity never calls this; its owner must call it.
		/// </summary>
		public void Awake()
        {
			slotItemBase.SetActive(false);
		}

		public void SetActive(bool isTrue)
        {
			tabPage.SetActive(isTrue);

			if(tabButton != null)
				tabButton.SetTabButton(isTrue);

			foreach(UILabel label in labelList)
            {
				label.gameObject.SetActive(isTrue);
            }
        }
	}
}
