/*
 * Keeps the scroll view found in a parent centered on the active child of this object that sits
 * nearest the panel's clip center, and reports when that nearest child changes. OnEnable springs
 * the panel onto the nearest child; LateUpdate then checks the nearest child every frame and fires
 * the page callbacks, taking the direction from the order of the children. CenterOn and LateUpdate
 * share _closest, so the child just centered on is not reported again as a new page. The scroll
 * view is looked up on first need and kept after that.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Centers the scroll view on the child of this object (a grid) nearest to the view's
    /// center, and reports page changes: onChangePage whenever another child becomes the nearest,
    /// with onNextPage or onPrevPage by the direction of the move, onCenter when it centers on a
    /// child, and onFinished when the spring has arrived.
    /// </summary>
    public class UICenterOnChildEx : MonoBehaviour
    {
        public delegate void OnCenterCallback(GameObject centeredObject);
        public delegate void OnPageCallback(GameObject centeredObject, Transform closest);
        public delegate void OnFinishedCallback();

        /// <summary>
        /// Read on each CenterOn call, so a change applies from the next spring onward.
        /// </summary>
        public float springStrength = 8f;

        public OnCenterCallback onCenter;
        public OnFinishedCallback onFinished;
        public OnPageCallback onChangePage;
        public OnPageCallback onNextPage;
        public OnPageCallback onPrevPage;

        protected UIScrollView _scrollView;
        protected GameObject _centeredObject;
        /// <summary>
        /// Set by both CenterOn and LateUpdate, while _centeredObject is set only by CenterOn, so
        /// while dragging the page callbacks can pass an older centered object along with the newer
        /// nearest child.
        /// </summary>
        protected Transform _closest;

        public GameObject centeredObject { get { return _centeredObject; } }

        protected virtual void OnEnable()
        {
            Recenter();
        }

        /// <summary>
        /// Follows the nearest child while the panel moves (dragged or springing).
        /// </summary>
        protected virtual void LateUpdate()
        {
            Transform closest = FindClosest();

            // Nothing fires when there is no scroll view, no active child, or the nearest child is
            // unchanged.
            if (closest == null || closest == _closest)
                return;

            // Taken before _closest is overwritten; it is -1 when _closest is null or no longer a
            // child.
            int prevIndex = GetChildIndex(_closest);
            _closest = closest;

            if (onChangePage != null)
                onChangePage(_centeredObject, closest);

            // The first change after _closest was null fires only onChangePage, with no direction.
            if (prevIndex < 0)
                return;

            // Moving from child 2 to child 3 fires onNextPage, and moving from child 2 to child 1
            // fires onPrevPage.
            if (GetChildIndex(closest) > prevIndex)
            {
                if (onNextPage != null)
                    onNextPage(_centeredObject, closest);
            }
            else
            {
                if (onPrevPage != null)
                    onPrevPage(_centeredObject, closest);
            }
        }

        public void Recenter()
        {
            CenterOn(FindClosest());
        }

        public void CenterOn(Transform target)
        {
            // With no target, no spring starts and onCenter still fires, passing null.
            if (!FindScrollView() || target == null)
            {
                _centeredObject = null;
            }
            else
            {
                _centeredObject = target.gameObject;
                _closest = target;

                Transform panelTrans = _scrollView.panel.cachedTransform;
                // If the target is at (300,0) in panel space and the center is at (100,0), the
                // offset is (200,0), so a panel at local (0,0) springs toward (-200,0).
                Vector3 offset = panelTrans.InverseTransformPoint(target.position) - GetPanelCenter();
                offset.z = 0f;

                SpringPanel spring = SpringPanel.Begin(_scrollView.panel.cachedGameObject, panelTrans.localPosition - offset, springStrength);
                // Replaces any handler set by an earlier call.
                spring.onFinished = OnSpringFinished;
            }

            if (onCenter != null)
                onCenter(_centeredObject);
        }

        void OnSpringFinished()
        {
            if (onFinished != null)
                onFinished();
        }

        protected bool FindScrollView()
        {
            if (_scrollView == null)
                _scrollView = GetComponentInParent<UIScrollView>();

            // Fails when the scroll view is missing or has no panel, which makes every caller skip
            // its work.
            return _scrollView != null && _scrollView.panel != null;
        }

        /// <summary>
        /// The middle of the panel's clip area, in the panel's own space.
        /// </summary>
        protected Vector3 GetPanelCenter()
        {
            UIPanel panel = _scrollView.panel;
            // With baseClipRegion.x 0 and clipOffset.x 150, the center's x is 150.
            return new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y, 0f);
        }

        protected Transform FindClosest()
        {
            if (!FindScrollView())
                return null;

            Transform panelTrans = _scrollView.panel.cachedTransform;
            Vector3 center = GetPanelCenter();

            Transform closest = null;
            float min = float.MaxValue;

            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeInHierarchy)
                    continue;

                // Depth is dropped so that only the distance on the panel's plane counts.
                Vector3 pos = panelTrans.InverseTransformPoint(child.position) - center;
                pos.z = 0f;
                float sqrDist = pos.sqrMagnitude;

                // The strict comparison gives a tie to the earlier child, and the result stays
                // null if no child is active.
                if (sqrDist < min)
                {
                    min = sqrDist;
                    closest = child;
                }
            }
            return closest;
        }

        int GetChildIndex(Transform child)
        {
            // Gives -1 for null or for a transform that is not a direct child.
            for (int i = 0; child != null && i < transform.childCount; ++i)
            {
                if (transform.GetChild(i) == child)
                    return i;
            }
            return -1;
        }
    }
}
