/*
 * Shows a blocking cover with an animation while foreground network requests run. It listens to
 * the static request start and end events and counts opens, so overlapping requests keep the cover
 * up until the last one ends; background requests are ignored, and a failed request drops the
 * cover at once.
 */
using UnityEngine;




using Corgi;
using Corgi.UI;


namespace Corgi.UI
{
    public class NetworkGlobalCover : SimpleCover
    {
        //inspector
        [SerializeField]
        private GameObject m_goAnimation;

        /// <summary>
        /// Number of foreground requests started but not yet ended; it is never left below 0.
        /// </summary>
        private int openCount;
        private bool OnCanAction(CorgiRequest i_req)
        {
            if (i_req == null)
                return false;

            if (i_req.IsBackground)
                return false;

            return true;
        }

        protected void ShowAnimation(bool i_bShow)
        {
            if (null != m_goAnimation)
            {
                m_goAnimation.SetActive(i_bShow);
            }
        }

        private void OnNtyStart(CorgiRequest i_req)
        {
            if (!OnCanAction(i_req))
                return;

            Open();
        }

        private void OnNtyEnd(CorgiRequest i_req)
        {
            if (!OnCanAction(i_req))
                return;

            if (!i_req.IsOk)
                CloseForce();
            else
                Close();
        }


        protected override void Awake()
        {
			CorgiWidgetType = UIWidgetType.NetworkGlobalCover;
			base.Awake();

			ShowAnimation(true);

            CorgiRequest.EventStartNotify += OnNtyStart;
            CorgiRequest.EventEndNotify += OnNtyEnd;
        }

        /// <summary>
        /// Unsubscribes from the static events so that a destroyed cover is no longer called.
        /// </summary>
        protected void OnDestroy()
        {
            CorgiRequest.EventStartNotify -= OnNtyStart;
            CorgiRequest.EventEndNotify -= OnNtyEnd;
        }
		
		public override void Open() 
        {
            ++openCount;

            if (IsOpen == false)
            {
                ShowAnimation(true);
                base.Open();
            }
        }
		
		/// <summary>
		/// Example: two requests start and the count is 2; the first ends, the count is 1 and the
		/// cover stays; the second ends, the count is 0 and the cover hides.
		/// </summary>
		public override void Close()
        {
            --openCount;

            if (openCount <= 0)
            {
                openCount = 0;

                if (IsOpen == true)
                {
                    ShowAnimation(false);
                    base.Close();
                }
            }
        }

        /// <summary>
        /// Example: with two requests pending the count is 2; a failure sets it to 0, Close takes
        /// it to -1, clamps it back to 0 and hides the cover while the other request is still
        /// running.
        /// </summary>
        public void CloseForce()
        {
            openCount = 0;

            Close();
        }
    }
}
