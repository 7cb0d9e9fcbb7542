/*
 * Describes one named group of objects within a monster model. The group can be shown or hidden as
 * a unit and tinted with its own color. Its materials are gathered from the group's objects by
 * RefreshMaterialList. The color methods act only on that gathered list, so they do nothing until
 * it has been filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    [Serializable]
    public class MonsterParts
    {
        [SerializeField]
        public string partTag;

        [SerializeField]
        public GameObject[] partObjects;

        [SerializeField]
        bool _visible = true;

        /// <summary>
        /// The part's own tint. White counts as "no tint" in SetOverlayColor.
        /// </summary>
        [SerializeField]
        Color partColor = Color.white;
        Color _actualPartColor = Color.white;

        protected List<Material> _materialList = new List<Material> ();

        public void SetVisible (bool visible)
        {
            foreach (GameObject part in partObjects)
            {
                if (part != null)
                {
                    part.SetActive (visible);
                }
            }
        }

        public Color GetColor ()
        {
            return partColor;
        }

        /// <summary>
        /// Applies partColor unblended, replacing any overlay previously set on these materials.
        /// </summary>
        public void SetColor ()
        {
            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    mat.color = partColor;
                }
            }
        }

        /// <summary>
        /// White on either side means that side contributes nothing; otherwise the two colors are
        /// averaged. For example, overlay (1,0,0,1) with part color (0,0,1,1) gives (0.5,0,0.5,1).
        /// </summary>
        public void SetOverlayColor (Color overlayColor)
        {
            Color color;

            if (partColor == Color.white)
                color = overlayColor;
            else if (overlayColor == Color.white)
                color = partColor;
            else
            {
                color = Color.Lerp (overlayColor, partColor, 0.5f);
            }

            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    mat.color = color;
                }
            }
        }

        /// <summary>
        /// Clears before collecting so repeated calls do not add duplicate materials.
        /// </summary>
        public void RefreshMaterialList ()
        {
            _materialList.Clear ();
            GetAllPartsMaterials ();
        }

        private void GetAllPartsMaterials ()
        {
            foreach (GameObject go in partObjects)
            {
                if (go != null)
                {
                    var list = CorgiArtTools.GetAllRendererMaterials (go);
                    _materialList.AddRange (list);
                }
            }
        }

        /// <summary>
        /// Leaves the list null afterward. The owning MonsterVariation calls this from its
        /// OnDestroy.
        /// </summary>
        public void ClearAllPartsMaterials ()
        {
            if (_materialList != null)
            {
                _materialList.Clear ();
                _materialList = null;
            }
        }
    }
}
