/*
 * Shows the player's characters as horizontal pages, one panel per entry in
 * Player.Instance.SortedCharList, and keeps one shared character model and class mark matched to
 * the current page. Panels are the grid's existing UIPanel children plus clones of
 * baseCharModelPanel, and each holds its list index in a UIDataString, which is how centering
 * callbacks map a panel back to a page. Pages change either through SelectCharacterSlide, which
 * springs the scroll view by gridCellWidth per page, or through UICenterOnChildEx callbacks; both
 * set CurrentPage, whose setter refreshes the model, and leave only the current panel visible.
 * With isInfiniteScroll set, UpdateInfiniteScroll moves an edge panel to the other side of the
 * current one so a neighbour exists in each direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CharacterSlidePanel : PanelBase
    {
        /// <summary>
        /// Distance in local units between neighbouring pages, used for panel layout, spring
        /// distance and the infinite wrap.
        /// </summary>
        const float gridCellWidth = 1600f;

        [SerializeField]
        protected ClickCharacterModel clickCharacterModel;
        public CharacterModelController characterModel;
        public CharacterClassMark classMark;
        public UIScrollView scrollview;
        public UIGrid grid;
        public UIPanel baseCharModelPanel;

        public bool isInfiniteScroll = false;

        private int _currentPage = 0;
        /// <summary>
        /// The setter refreshes the character only when the value changes, so setting the same page
        /// again does nothing. The page indexes both charModelPanelList and SortedCharList, so both
        /// need more entries than the page number.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set 
            {
                if (_currentPage != value)
                {
                    _currentPage = value;

                    this.SetCurrentCharacter();
                }
            }
        }

        private UIPanel CurrentCharModelPanel
        {
            get { return charModelPanelList[_currentPage]; }
        }

        /// <summary>
        /// Stays -1 until a character has been shown.
        /// </summary>
        private long _currentCharacterCode = -1;

        private UICenterOnChildEx centerOnChild;

        /// <summary>
        /// Set at the end of Start; until then OnSlideModelCallback ignores centering events.
        /// </summary>
        private bool _started = false;

        /// <summary>
        /// Makes OnFinishedSlideModel recenter on alternate calls: the first call recenters and
        /// sets the flag, and the next call only clears it.
        /// </summary>
        private bool _finishedSlide = false;

        List<UIPanel> charModelPanelList = new List<UIPanel>();

        protected override void OnAwake()
        {
            base.OnAwake();

            centerOnChild = grid.GetComponent<UICenterOnChildEx>();

            if (centerOnChild != null)
            {
                // All three page events share one handler, which reads the page from the centered
                // panel.
                centerOnChild.onPrevPage = OnSlideModelCallback;
                centerOnChild.onNextPage = OnSlideModelCallback;
                centerOnChild.onChangePage = OnSlideModelCallback;

                centerOnChild.onFinished = OnFinishedSlideModel;
            }

            // Existing child panels become the first pages, in hierarchy order.
            UIPanel[] panelArr = grid.GetComponentsInChildren<UIPanel>();
            for (int i = 0; i < panelArr.Length; i++)
            {
                charModelPanelList.Add(panelArr[i]);
            }

            if (baseCharModelPanel != null)
            {
                baseCharModelPanel.alpha = 0;
            }

            if (clickCharacterModel != null)
            {
                clickCharacterModel.SetOwner(this);
            }
        }

		void Start()
		{
			// The list is built before the character is set, so CurrentCharModelPanel exists when
			// it is read.
			this.InitCharacterList();

			this.SetCurrentCharacter();

			if (centerOnChild != null)
			{
                centerOnChild.Recenter();
			}
            
            _started = true;
		}

		/// <summary>
		/// Same steps as Start, plus a scroll reset; _started is left as it is.
		/// </summary>
		public void InitSlidePanel()
		{
			this.InitCharacterList();

			this.SetCurrentCharacter();

			if (centerOnChild != null)
			{
                centerOnChild.Recenter();
			}

			if (scrollview != null)
			{
				scrollview.ResetPosition();
			}
		}

		/// <summary>
		/// Always shows the first sorted character but leaves _currentPage unchanged, so the panel
		/// made visible is the current page's panel. An empty list throws.
		/// </summary>
		public void UpdateCharacterCS()
		{
			List<CharacterItem> characterList = Player.Instance.SortedCharList;
			CharacterItem targetChar = characterList[0];

			_currentCharacterCode = targetChar.Code;
			if (characterModel != null)
			{
				characterModel.ModelName = targetChar.ModelName;
			}

			if (classMark != null)
			{
				classMark.SetClassMark(targetChar.Code, 4f);
			}

			if (CurrentCharModelPanel != null)
			{
				CurrentCharModelPanel.alpha = 1;
			}
		}

		public void SetCurrentCharacter()
		{
			// The page index is used directly as an index into Player.Instance.SortedCharList.
			CharacterItem targetChar = Player.Instance.SortedCharList[_currentPage];

			_currentCharacterCode = targetChar.Code;
			if (characterModel != null)
			{
				characterModel.ModelName = targetChar.ModelName;
			}

			if (classMark != null)
			{
				classMark.SetClassMark(targetChar.Code, 4f);
			}

			if (CurrentCharModelPanel != null)
			{
				CurrentCharModelPanel.alpha = 1;
			}
		}

		/// <summary>
		/// Only indexes past the existing panels get clones, and no panel is removed. For example,
		/// 3 panels and 5 characters produce two clones named with suffixes 3 and 4. Panels beyond
		/// the character count keep their old index string.
		/// </summary>
		private void InitCharacterList()
		{
			List<CharacterItem> characterList = Player.Instance.SortedCharList;

			for (int i = 0; i < characterList.Count; i++)
			{
				if (i >= charModelPanelList.Count)
				{
					GameObject obj = GameObject.Instantiate(baseCharModelPanel.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
					
					obj.name = baseCharModelPanel.name + charModelPanelList.Count.ToString();
					obj.transform.parent = grid.transform;
					obj.transform.localScale = Vector3.one;

					obj.GetComponent<UIPanel>().enabled = true;

					charModelPanelList.Add(obj.GetComponent<UIPanel>());
				}

				charModelPanelList[i].GetComponent<UIDataString>().data = i.ToString();
			}

			grid.Reposition();
		}

		private void UpdateInfiniteScroll()
		{
			// The first loop takes the first panel in list order lying right of the current one,
			// not the nearest. Only when none exists is the leftmost panel moved one cell to the
			// right. Example: panels at 0, 1600 and 3200 with the current one at 3200 gives the 0
			// panel a new x of 4800. The second half mirrors this for the left side.
			UIPanel basePanel = CurrentCharModelPanel;

			bool lFind = false;
			UIPanel lTemp = null;

			for (int i = 0; i < charModelPanelList.Count; i++)
			{
				if (charModelPanelList[i].transform.localPosition.x > basePanel.transform.localPosition.x)
				{
					lTemp = charModelPanelList[i];
					break;
				}
			}

			if (lTemp == null)
			{
				lFind = true;

				float tempPos = basePanel.transform.localPosition.x;

				// find minX
				for (int i = 0; i < charModelPanelList.Count; i++)
				{
					if (charModelPanelList[i].transform.localPosition.x < tempPos)
					{
						tempPos = charModelPanelList[i].transform.localPosition.x;
						lTemp = charModelPanelList[i];
					}
				}
			}

			if (lFind && lTemp != null)
			{
				lTemp.transform.localPosition = basePanel.transform.localPosition + (new Vector3(gridCellWidth, 0f, 0f));
			}

			bool rFind = false;
			UIPanel rTemp = null;

			for (int i = 0; i < charModelPanelList.Count; i++)
			{
				if (charModelPanelList[i].transform.localPosition.x < basePanel.transform.localPosition.x)
				{
					rTemp = charModelPanelList[i];
					break;
				}
			}

			if (rTemp == null)
			{
				rFind = true;

				float tempPos = basePanel.transform.localPosition.x;

				// find maxX
				for (int i = 0; i < charModelPanelList.Count; i++)
				{
					if (charModelPanelList[i].transform.localPosition.x > tempPos)
					{
						tempPos = charModelPanelList[i].transform.localPosition.x;
						rTemp = charModelPanelList[i];
					}
				}
			}

			if (rFind && rTemp != null)
			{
				rTemp.transform.localPosition = basePanel.transform.localPosition - (new Vector3(gridCellWidth, 0f, 0f));
			}
		}

		/// <summary>
		/// Compares the unsorted CharList count with the panel count and stops when they match;
		/// otherwise it builds the list as InitCharacterList does.
		/// </summary>
		public void UpdateCharacterList()
		{
			int playerCharCount = Player.Instance.CharList.Count;

			if (playerCharCount == charModelPanelList.Count)
				return;

			List<CharacterItem> characterList = Player.Instance.SortedCharList;

			for (int i = 0; i < characterList.Count; i++)
			{
				if (i >= charModelPanelList.Count)
				{
					GameObject obj = GameObject.Instantiate(baseCharModelPanel.gameObject, Vector3.zero, Quaternion.identity) as GameObject;

					obj.name = baseCharModelPanel.name + charModelPanelList.Count.ToString();
					obj.transform.parent = grid.transform;
					obj.transform.localScale = Vector3.one;

					obj.GetComponent<UIPanel>().enabled = true;

					charModelPanelList.Add(obj.GetComponent<UIPanel>());
				}

				charModelPanelList[i].GetComponent<UIDataString>().data = i.ToString();
			}

			grid.Reposition();
		}

		/// <summary>
		/// Plays the model with the same arguments as a model click.
		/// </summary>
		public void SetFlagship(int characterIndex)
		{
			if (characterModel != null)
			{
				characterModel.PlayCharacterModel(true, true);
			}
		}

		public void OnClickCharacterModel()
		{
			if (characterModel != null)
			{
				characterModel.PlayCharacterModel(true, true);
			}
		}

		public void SelectCharacterSlide(int pageIndex)
		{
			int moveGap = Math.Abs(this.CurrentPage - pageIndex);

			// the same page
			if (moveGap == 0)
			{
				return;
			}

			// pageIndex must be a valid panel index, or this lookup throws.
			UIPanel basePanel = CurrentCharModelPanel;
			UIPanel nextPanel = charModelPanelList[pageIndex];

			foreach (UIPanel panel in charModelPanelList)
			{
				panel.alpha = 0;
			}

			// Panels are laid out around the current one at (i - current) * 1600. With current
			// page 2 at x = 3200, panel 0 goes to 0 and panel 4 goes to 6400.
			for (int i = 0; i < charModelPanelList.Count; i++)
			{
				if (i > _currentPage)
				{
					Vector3 pos = new Vector3((i - this.CurrentPage) * gridCellWidth, 0f, 0f);
					charModelPanelList[i].transform.localPosition = basePanel.transform.localPosition + pos;

				}
				else if (i < _currentPage)
				{
					Vector3 pos = new Vector3((i - this.CurrentPage) * gridCellWidth, 0f, 0f);
					charModelPanelList[i].transform.localPosition = basePanel.transform.localPosition + pos;
				}
			}

			// The scroll view springs opposite to the page move; going from page 2 to page 0 adds
			// +3200 to its x.
			if (CurrentPage > pageIndex)
			{
				Vector3 pos = scrollview.transform.localPosition + new Vector3((gridCellWidth * moveGap), 0, 0);

				SpringPanel spring = SpringPanel.Begin(scrollview.panel.cachedGameObject, pos, 16f);
				spring.onFinished = OnFinishedSlideModel;
			}
			else
			{
				Vector3 pos = scrollview.transform.localPosition + new Vector3(-gridCellWidth * moveGap, 0, 0);

				SpringPanel spring = SpringPanel.Begin(scrollview.panel.cachedGameObject, pos, 16f);
				spring.onFinished = OnFinishedSlideModel;
			}

			// Set after the spring starts; the setter updates the model and class mark for the new
			// page.
			this.CurrentPage = pageIndex;
			CurrentCharModelPanel.alpha = 1;

			if (isInfiniteScroll)
			{
				this.UpdateInfiniteScroll();
			}
		}

		private void OnSlideModelCallback(GameObject centeredObject, Transform closet)
		{
			if (!_started)
				return;

			// Every panel is hidden first, so if the centered object has no UIDataString or its
			// data is null, all panels stay hidden. A null data also returns before the owner is
			// notified.
			foreach (UIPanel panel in charModelPanelList)
			{
				panel.alpha = 0;
			}

			int prePage = this.CurrentPage;
			int curPage = -1;

			GameObject obj = closet.gameObject;
			if (obj != null && obj.GetComponent<UIDataString>() != null)
			{
				string indexStr = obj.GetComponent<UIDataString>().data;

				if (indexStr == null)
					return;

				// int.Parse throws if the stored index is not numeric.
				curPage = int.Parse(indexStr);
				this.CurrentPage = curPage;
				CurrentCharModelPanel.alpha = 1;
			}

			if (isInfiniteScroll)
			{
				this.UpdateInfiniteScroll();
			}

			// The owner is notified without arguments, even when the page did not change.
			if (owner != null)
				owner.SendMessage("OnSlideModelCallback", SendMessageOptions.DontRequireReceiver);
		}

		private void OnFinishedSlideModel()
		{
			if (_finishedSlide)
			{
				_finishedSlide = false;
				return;
			}

			if (centerOnChild != null)
			{
				centerOnChild.Recenter();
				_finishedSlide = true;
			}
		}
    }
}
