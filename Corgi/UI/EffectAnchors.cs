/*
 * Maps effect anchor types to scene objects, set up in the inspector, so effects can be placed at
 * named points on a model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    [Serializable]
    public class EffectAnchorPosition
    {
        [SerializeField]
        protected EffectAnchorType anchorType;

        [SerializeField]
        protected GameObject anchorObject;

        public EffectAnchorType AnchorType { get { return anchorType; } }

        public GameObject AnchorObject { get { return anchorObject; } }
    }

    public class EffectAnchors : MonoBehaviour
    {
        [SerializeField]
        protected List<EffectAnchorPosition> EffectAnchorPreset;

        /// <summary>
        /// Returns the object of the first entry whose type matches, skipping null entries. Returns
        /// null when no entry matches.
        /// </summary>
        public GameObject GetEffectAnchor (EffectAnchorType anchorType)
        {
            foreach (var effectAnchor in EffectAnchorPreset)
            {
                if (effectAnchor != null)
                {
                    if (effectAnchor.AnchorType == anchorType)
                        return effectAnchor.AnchorObject;
                }
            }

            return null;
        }
    }
}
