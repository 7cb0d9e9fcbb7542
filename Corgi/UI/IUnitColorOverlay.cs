/*
 * Abstract base for unit tinting. It stores the last overlay color and alpha and holds the
 * material cache that subclasses fill and apply those values to.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public abstract class IUnitColorOverlay : MonoBehaviour
    {
        /// <summary>
        /// A null list counts as 0, which subclasses use as the signal to gather materials or to
        /// skip applying.
        /// </summary>
        public int MaterialListCount { get { return _materialList == null ? 0 : _materialList.Count; } }

        protected List<Material> _materialList;
        protected Color _overlayColor = Color.white;
        protected float _overlayAlpha = 1.0f;

        public Color GetOverlayColor () { return _overlayColor; }

        /// <summary>
        /// The base setters only record the value. Subclasses call them first and then push the
        /// value to their materials.
        /// </summary>
        public virtual void SetOverlayColor (Color color)
        {
            _overlayColor = color;
        }

        public virtual void SetOverlayAlpha (float alpha)
        {
            _overlayAlpha = alpha;
        }
		
        /// <summary>
        /// No-op by default; only subclasses that keep materials override it.
        /// </summary>
        public virtual void SetMaterialColor(Color color)
        {
        }

        /// <summary>
        /// Empties the list and then drops the reference, so MaterialListCount reads 0 afterward.
        /// </summary>
        protected void OnClear ()
        {
            if (_materialList != null)
            {
                _materialList.Clear ();
                _materialList = null;
            }
        }

        protected virtual void OnDestroy ()
        {
            OnClear ();
        }
    }

}
