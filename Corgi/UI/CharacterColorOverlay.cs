/*
 * Tints and fades every renderer material under this character and toggles its shadow objects. The
 * material list is gathered on the first color or alpha call and cached in the base class list for
 * later calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class CharacterColorOverlay : IUnitColorOverlay
    {
        [SerializeField]
        private List<GameObject> shadowList = new List<GameObject> ();

        public void SetShadowVisible (bool visible)
        {
            for (int i = 0; i < shadowList.Count; i++)
            {
                GameObject shadow = shadowList [i];
                if (shadow != null)
                {
                    shadow.SetActive (visible);
                }
            }
        }

        /// <summary>
        /// The stored color is assigned whole, alpha included, so it replaces any alpha that
        /// SetOverlayAlpha applied earlier.
        /// </summary>
        public override void SetOverlayColor (Color color)
        {
            base.SetOverlayColor (color);

            // A null or empty cache means nothing was gathered yet, so the list is filled here.
            if (MaterialListCount == 0)
                _materialList = CorgiArtTools.GetAllRendererMaterials (gameObject);

            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    mat.color = _overlayColor;
                }
            }
        }

        /// <summary>
        /// Keeps each material's RGB and replaces only its alpha with the stored value.
        /// </summary>
        public override void SetOverlayAlpha (float alpha)
        {
            base.SetOverlayAlpha (alpha);

            if (MaterialListCount == 0)
                _materialList = CorgiArtTools.GetAllRendererMaterials (gameObject);

            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    var c = mat.color;
                    c.a = _overlayAlpha;
                    mat.color = c;
                }
            }
        }
    }
}
