/*
 * Builds one monster variation from a model spec. It hides everything, then shows the root and the
 * parts the spec names, applies the spec's scale and re-gathers materials. Overlay tinting blends
 * the overlay with _rootColor on the root material list and then delegates to each non-root
 * MonsterParts, which blends with its own color. The class also jitters the model around a cached
 * base position and spawns a pooled death effect at the Hit anchor. Scale is written to the parent
 * transform as model scale times formation scale.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class MonsterVariation : IUnitColorOverlay
    {
        /// <summary>
        /// The ROOT tag stands for this GameObject itself: ShowParts toggles the GameObject for it,
        /// and parts tagged ROOT are skipped during part tinting and part material refresh.
        /// </summary>
        protected const string ROOT_PART_TAG = "ROOT";

        #region ==================== variables ====================

        [SerializeField]
        protected Color _rootColor = Color.white;

        [SerializeField]
        public List<MonsterParts> monsterParts = new List<MonsterParts> ();

        public List<EffectAnchorPosition> EffectAnchorPreset;

        private Vector3 _basePosition = Vector3.zero;

        /// <summary>
        /// Write-only setter. It applies the variation and then rescales, so the formation scale is
        /// applied even when the spec carries no model scale.
        /// </summary>
        public SpecModelInfo ModelSpec
        {
            set
            {
                SetVariation (value);
                SetScale ();
            }
        }

        /// <summary>
        /// Keeps its previous value whenever a spec's modelScale is not positive.
        /// </summary>
        private float _modelScale = 1.0f;

        private float _formationScale = 1.0f;

        /// <summary>
        /// Multiplies with the model scale. For example, a model scale of 1.5 and a formation scale
        /// of 0.8 give a parent localScale of (1.2, 1.2, 1.2).
        /// </summary>
        public float FormationScale
        {
            set
            {
                _formationScale = value;
                SetScale ();
            }
        }

        #endregion

        #region ==================== methods ====================

        /// <summary>
        /// ShowAllParts(false) also deactivates this GameObject through the ROOT tag. With a null
        /// spec the method returns at that point, so the object stays hidden.
        /// </summary>
        protected virtual void SetVariation (SpecModelInfo modelSpec)
        {
            ShowAllParts (false);

            if (modelSpec == null)
                return;

            ShowParts (ROOT_PART_TAG, true);

            // Each spec name is looked up by GetParts, ignoring case and surrounding spaces. Names
            // with no matching part are skipped.
            if (modelSpec.partName != null)
            {
                foreach (var part in modelSpec.partName)
                {
                    if (part == null)
                        continue;
					
                    ShowParts (part, true);
                }
            }
            else
            {
                Debug.LogError ("modelSpec.partName == null : " + modelSpec.name);
            }

            if (modelSpec.modelScale > 0.0f)
            {
                _modelScale = modelSpec.modelScale;
                SetScale ();
            }

            // Runs last, after visibility and scale are set, so the overlay calls that follow have
            // a filled material list.
            RefreshMaterialList ();
        }

        protected void SetScale ()
        {
            // Needs a parent transform; the model itself keeps its own local scale.
            gameObject.transform.parent.localScale = Vector3.one * _modelScale * _formationScale;
        }

        /// <summary>
        /// Sets the raw color on the root list only, with no blend with _rootColor and no effect on
        /// part lists. Does nothing before the list is filled.
        /// </summary>
        public override void SetMaterialColor (Color color)
        {
            if (MaterialListCount == 0)
                return;

            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    mat.color = color;
                }
            }
        }

        public override void SetOverlayColor (Color overlayColor)
        {
            base.SetOverlayColor (overlayColor);

            // An empty root list returns here before the parts are tinted as well; only the stored
            // overlay is updated.
            if (MaterialListCount == 0)
                return;

            //set root color
            Color color;

            // White means "no tint" on either side; otherwise the two colors are averaged. For
            // example, overlay (1,0,0,1) with root color (0,0,1,1) gives (0.5,0,0.5,1).
            if (_rootColor == Color.white)
                color = overlayColor;
            else if (overlayColor == Color.white)
                color = _rootColor;
            else
            {
                color = Color.Lerp (overlayColor, _rootColor, 0.5f);
            }

            foreach (Material mat in _materialList)
            {
                if (mat != null)
                {
                    mat.color = color;
                }
            }
			
            // The parts run after the root pass, so a material held in both lists ends up with the
            // part's blend.
            foreach (var parts in monsterParts)
            {
                if (parts != null)
                {
                    if (parts.partTag == ROOT_PART_TAG)
                        continue;

                    parts.SetOverlayColor (overlayColor);
                }
            }
        }

        /// <summary>
        /// Alpha goes only to the root list, keeping each material's RGB; part lists are not
        /// touched here.
        /// </summary>
        public override void SetOverlayAlpha (float alpha)
        {
            base.SetOverlayAlpha (alpha);

            if (MaterialListCount == 0)
                return;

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

        protected void ShowParts (string partsTag, bool visible)
        {
            // This is an exact, case-sensitive match, so other spellings of root go to GetParts as
            // ordinary tags.
            if (partsTag == ROOT_PART_TAG)
                gameObject.SetActive (visible);
            else
            {
                var parts = GetParts (partsTag);
                if (parts != null)
                    parts.SetVisible (visible);
            }
        }

        /// <summary>
        /// The root is toggled last, after every listed part.
        /// </summary>
        protected void ShowAllParts (bool visible)
        {
            foreach (var parts in monsterParts)
            {
                if (parts != null)
                    ShowParts (parts.partTag, visible);
            }

            ShowParts (ROOT_PART_TAG, visible);
        }

        /// <summary>
        /// Returns the first part whose tag matches ignoring case and surrounding whitespace. For
        /// example, " head " matches "HEAD". Null or empty tags give null.
        /// </summary>
        protected MonsterParts GetParts (string partsTag)
        {
            if (string.IsNullOrEmpty (partsTag))
                return null;

            foreach (var parts in monsterParts)
            {
                if (parts != null)
                {
                    if (!string.IsNullOrEmpty (parts.partTag) && parts.partTag.ToUpper ().Trim () == partsTag.ToUpper ().Trim ())
                        return parts;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the root list with a fresh gather from the whole GameObject and refreshes every
        /// non-root part's own list.
        /// </summary>
        public void RefreshMaterialList ()
        {
            if (MaterialListCount != 0)
                _materialList.Clear ();

            _materialList = CorgiArtTools.GetAllRendererMaterials (gameObject);

            foreach (var monsterPart in monsterParts)
            {
                if (monsterPart != null && monsterPart.partTag != ROOT_PART_TAG)
                {
                    monsterPart.RefreshMaterialList ();
                }
            }
        }


        /// <summary>
        /// Zero means "not captured", so the next Shaking call records the current position as the
        /// base again.
        /// </summary>
        public void ResetBasePosition ()
        {
            _basePosition = Vector3.zero;
        }

        /// <summary>
        /// Each call offsets from the fixed base rather than from the last shaken position, so
        /// repeated calls do not drift.
        /// </summary>
        public virtual void Shaking ()
        {
            if (_basePosition == Vector3.zero)
            {
                _basePosition = gameObject.transform.position;
            }

            var pos = _basePosition;

            // The integer Random.Range excludes its maximum, so x moves by -0.1 to 0.0999 and y by
            // -0.03 to 0.0299.
            pos.x += UnityEngine.Random.Range (-1000, 1000) / 10000.0f;
            pos.y += UnityEngine.Random.Range (-300, 300) / 10000.0f;

            gameObject.transform.position = pos;
        }

        /// <summary>
        /// Puts the model back at the base. The base stays captured until ResetBasePosition is
        /// called.
        /// </summary>
        public virtual void ShakeOver ()
        {
            gameObject.transform.position = _basePosition;
        }

        #endregion

        #region ==================== effect ====================

        /// <summary>
        /// Runs on this MonoBehaviour, so disabling or destroying the monster stops the effect
        /// coroutine.
        /// </summary>
        public void ShowMonsterDeathEffect ()
        {
            StartCoroutine (DeadEffectCoroutine ());
        }

        IEnumerator DeadEffectCoroutine ()
        {
            var resPoolInstance = ResourcePool.instance;
            var cResourceStack = resPoolInstance.GetResourcesStack (CorgiConst.MONSTER_DEATH_EFFECT_PATH);

            if (cResourceStack == null)
                yield break;

            // Waits a frame at a time until the pooled effect resource has loaded.
            while (!cResourceStack.IsDone)
            {
                yield return 0;
            }

            var effectObject = cResourceStack.Alloc ();
            if (null != effectObject)
            {
                Transform effectAnchorTrans = null;

                // Uses the first Hit anchor; without one, the effect appears at the monster's own
                // position.
                foreach (var effectAnchor in EffectAnchorPreset)
                {
                    if (effectAnchor != null)
                    {
                        if (effectAnchor.AnchorType == EffectAnchorType.Hit)
                        {
                            effectAnchorTrans = effectAnchor.AnchorObject.transform;
                            break;
                        }
                    }
                }

                effectObject.transform.position = (effectAnchorTrans != null) ? effectAnchorTrans.position : transform.position;
                effectObject.SetActive (true);

                var resObject = effectObject.GetComponent<ResourceObject> ();
                // Release(3f) is called only on effect objects that carry a ResourceObject
                // component.
                if (resObject != null)
                    resObject.Release (3f);
            }
        }

        public void ClearParticles ()
        {

        }

        #endregion

        /// <summary>
        /// The base clears the root list, and then each part drops its own list.
        /// </summary>
        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            //clear material list
            foreach (var mp in monsterParts)
            {
                if (mp != null)
                {
                    mp.ClearAllPartsMaterials ();
                }
            }
        }
    }
}
