/*
 * Plays skill visual effects and handles the named anchor points they attach to. SkillEffectAnchor
 * marks a named point in a hierarchy, and SkillEffectAnchorPositioner moves transforms onto such a
 * point found anywhere in the scene. SkillEffectObject loads a spec by code. Play then starts a
 * coroutine that waits for the pooled effect instance, waits the node delay and places the effect
 * at a unit. It runs the start, fade-in, duration, fade-out and end phases, then releases the
 * instance and destroys its own GameObject. StatusSkillEffectObject keeps its effect on the target
 * after the fade-in, and only its Stop frees the effect and destroys the object.
 */
using System.Collections;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI {
    /// <summary>
    /// Marks a named point in a hierarchy that effects can be placed at, found by name through the
    /// two static lookups.
    /// </summary>
    public class SkillEffectAnchor : MonoBehaviour {
        [SerializeField]
        private string _anchorName;

        [SerializeField]
        private bool _createFixedAnchor;

        /// <summary>
        /// The getter trims the stored name, but the setter stores the raw value, so lookups
        /// compare trimmed names on both sides.
        /// </summary>
        public string AnchorName {
            get {
                return _anchorName == null ? null : _anchorName.Trim();
            }

            set {
                _anchorName = value;
            }
        }

        /// <summary>
        /// With the fixed-anchor flag set, a copy of this anchor is spawned as a new root object at
        /// this anchor's current world position. The name moves to the copy and is cleared here, so
        /// name lookups resolve to the copy. The copy's own flag is false, so its Start does not
        /// spawn again.
        /// </summary>
        void Start() {
            if (_createFixedAnchor) {
                var gameObject = new GameObject("skillEffectAnchor_" + _anchorName);
                if (gameObject == null) {
                    return;
                }

                var skillEffectAnchor = gameObject.AddComponent<SkillEffectAnchor>();
                if (skillEffectAnchor != null) {
                    skillEffectAnchor.transform.position = transform.position;
                    skillEffectAnchor.AnchorName = _anchorName;
                    _anchorName = null;
                }
            }
        }

        /// <summary>
        /// Searches the parent's hierarchy, including inactive children, and returns the first
        /// anchor whose trimmed name matches the trimmed argument. It returns null for a null
        /// parent, an empty name or no match.
        /// </summary>
        public static SkillEffectAnchor GetSkillEffectAnchors(GameObject parentGameObject, string anchorName) {
            if (parentGameObject == null || string.IsNullOrEmpty(anchorName)) {
                return null;
            }

            var skillEffectAnchors = parentGameObject.transform.GetComponentsInChildren<SkillEffectAnchor>(true);
            foreach (var skillEffectAnchor in skillEffectAnchors) {
                if (skillEffectAnchor != null && skillEffectAnchor.AnchorName == anchorName.Trim()) {
                    return skillEffectAnchor;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every active anchor in the loaded scenes rather than one hierarchy, and returns
        /// the first match on the trimmed name, or null if none matches.
        /// </summary>
        public static SkillEffectAnchor FindSkillEffectAnchors(string anchorName) {
            var skillEffectAnchors = FindObjectsOfType<SkillEffectAnchor>();
            if (skillEffectAnchors == null) {
                return null;
            }
            foreach (var skillEffectAnchor in skillEffectAnchors) {
                if (skillEffectAnchor != null && skillEffectAnchor.AnchorName == anchorName.Trim()) {
                    return skillEffectAnchor;
                }
            }

            return null;
        }
    }

    public class SkillEffectAnchorPositioner : MonoBehaviour {
        [SerializeField]
        private string _anchorName;

        public string AnchorName {
            get {
                return _anchorName == null ? null : _anchorName.Trim();
            }

            set {
                _anchorName = value;
            }
        }

        [SerializeField]
        private System.Collections.Generic.List<Transform> transformList = new System.Collections.Generic.List<Transform>();

        /// <summary>
        /// Repositions each time the object is enabled, so a pooled or re-enabled effect picks up
        /// the anchor's current position.
        /// </summary>
        void OnEnable() {
            SetPosition();
        }

        /// <summary>
        /// Copies only the anchor's world position, not its rotation or scale, to each non-null
        /// listed transform. If no anchor has the name, nothing moves.
        /// </summary>
        void SetPosition() {
            var anchorTransform = SkillEffectAnchor.FindSkillEffectAnchors(AnchorName);
            if (anchorTransform != null) {
                for (int i = 0; i < transformList.Count; i++) {
                    var currentTransform = transformList[i];
                    if (currentTransform != null) {
                        currentTransform.position = anchorTransform.transform.position;
                    }
                }
            }
        }
    }

    public class SkillEffectObject : MonoBehaviour, ISkillEffectObject {
        #region fields
        /// <summary>
        /// Set by Load. While it is null, Play refuses to start and every phase is skipped.
        /// </summary>
        protected SpecSkillEffectObjectInfo _spec;

        protected GameObject _effectObject;
        protected GameObject _effectContainer;
        protected GameObject _cameraContainer;
        protected Unit _caster;
        protected Unit _target;
        /// <summary>
        /// Set when the playback coroutine begins and reset in Clear, so a second Play during
        /// playback returns -1.
        /// </summary>
        protected bool _isPlaying;

        protected SkillEffectObjectPhase _phase;

        protected GameObject _effectPrefab;

        #region ISkillEffectObject implementation
        public GameObject EffectObject {
            get { return _effectObject; }
        }

        public EffectType EffectType {
            get { return _spec.EffectType; }
        }

        public long Code {
            get { return _spec.Code; }
        }

        public string Name {
            get { return _spec.EffectName; }
        }
        #endregion ISkillEffectObject implementation

        #endregion fields

        #region methods

        #region events
        protected virtual void OnDestroy() {
            _spec = null;

            _caster = null;
            _target = null;
        }
        #endregion events

        #region ISkillEffectObject implementation
        public virtual bool Load(long code) {
            _spec = CorgiStaticData.Instance.GetSkillEffectObjectList(code);
            if (null == _spec) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns -1 if no spec is loaded or playback is running. Otherwise it starts the
        /// coroutine with the incoming delay, then advances the ref delay for the caller's next
        /// effect. Example: nodeDelay 0.5, StartDelay 0.3, NodeDelay 0.8, EndDelay 1.0. The
        /// coroutine waits 0.5, nodeDelay becomes 1.3, and the result is 2.3.
        /// </summary>
        public virtual float Play(Unit caster, Unit target, GameObject effectContainer, ref float nodeDelay) {
            if (null == _spec || _isPlaying) {
                return -1f;
            }

            _caster = caster;
            _target = target;
            _effectContainer = effectContainer;
            StartCoroutine(PlayEffect(nodeDelay));

            SoundHelper.PlaySkillEffectSound(_spec.SoundName, nodeDelay);

            // Only the larger of the two spec delays advances the shared delay.
            float longestDelay = Mathf.Max((float)_spec.StartDelay, (float)_spec.NodeDelay);
            nodeDelay = nodeDelay + longestDelay;

            return (float)(nodeDelay + _spec.EndDelay);
        }
        #endregion ISkillEffectObject implementation

        #region helper
        protected virtual bool SetTransform() {
            return SetTransform(_caster);
        }

        protected virtual bool SetScale() {
            return true;
        }

        public virtual void SetCameraContainer(GameObject container) {
            _cameraContainer = container;
        }

        /// <summary>
        /// Places the effect at the unit's anchor position, computed relative to the container,
        /// plus the spec offset. It then parents the effect to the container; the Transform.parent
        /// setter keeps the world position. Returning false makes PlayEffect skip every phase up to
        /// Hide.
        /// </summary>
        protected virtual bool SetTransform(Unit baseUnit) {
            if (null == _spec || null == baseUnit) {
                return false;
            }

            if (null == _effectObject || null == _effectContainer) {
                return false;
            }

            Vector3 position = baseUnit.GetEffectPositionForCamera(_spec.Anchor, _effectContainer);
            if (null != _spec.Offset) {
                position += CorgiTools.ConvertToVector(_spec.Offset);
            }
            _effectObject.transform.position = position;

            _effectObject.transform.parent = _effectContainer.transform;

            return true;
        }

        /// <summary>
        /// Scales the whole vector so its z becomes z + distance, moving the point along the ray
        /// from the origin. Example: (2,0,10) with distance 5 gives a factor of 1.5 and the result
        /// (3,0,15).
        /// </summary>
        protected Vector3 AdjustEffectPosition(Vector3 position, float distance) {
            float adjustZ = position.z + distance;
            position *= adjustZ / position.z;
            return position;
        }

        /// <summary>
        /// Polls the pooled resource each frame until it has loaded, then allocates an instance.
        /// The instance is parented to this object and kept inactive until PreFadeInPhase. If no
        /// stack is returned, the effect stays null.
        /// </summary>
        protected virtual IEnumerator OnCrtCreateEffect() {
            var cResourceStack = ResourcePool.instance.GetResourcesStack(CorgiConst.GetEffectPath(_spec.EffectName));
            if (null == cResourceStack) {
                _effectObject = null;
                yield break;
            }

            while (!cResourceStack.IsDone) {
                yield return 0;
            };

            _effectObject = cResourceStack.Alloc();

            if (null != _effectObject) {
                _effectObject.transform.parent = transform;
                _effectObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true even while the load is still running in its coroutine. With
        /// NeedResourceLoad false and no object already set, the effect stays null, so the base
        /// SetTransform returns false.
        /// </summary>
        protected virtual bool CreateEffect() {
            if (null == _spec) {
                return false;
            }

            if (null != _effectObject) {
                return true;
            }

            if (_spec.NeedResourceLoad) {
                StartCoroutine(OnCrtCreateEffect());
            }

            return true;
        }

        /// <summary>
        /// Drives the whole lifecycle in a fixed order: load, node delay, transform, phases, Hide,
        /// EndPhase, Clear. Each phase coroutine is awaited before the next hook runs.
        /// </summary>
        protected virtual IEnumerator PlayEffect(float nodeDelay) {
            _isPlaying = true;

            if (CreateEffect()) {
                // Waits frame by frame until OnCrtCreateEffect has allocated the object.
                while (null != _spec && _spec.NeedResourceLoad && null == _effectObject) {
                    yield return 0;
                }

                // The node delay is counted after loading finishes, so the real start is the load
                // time plus nodeDelay.
                yield return new WaitForSeconds(nodeDelay);

                if (SetTransform()) {
                    PostSetTransform();

                    yield return StartCoroutine(StartPhase());

                    PreFadeInPhase();
                    yield return StartCoroutine(FadeInPhase());
                    PostFadeInPhase();

                    PreDurationPhase();
                    yield return StartCoroutine(DurationPhase());
                    PostDurationPhase();

                    yield return StartCoroutine(FadeOutPhase());
                }

                // Runs whether or not SetTransform succeeded. In the base class it returns the
                // instance to the pool and nulls it, so Clear has nothing left to release.
                Hide();

                yield return StartCoroutine(EndPhase());
            } else {
                Debug.LogError("Failed to CreateEffect. <Code : " + Code + ">");
                DebugUtils.Assert(false);
            }

            // Clear destroys this GameObject, so a base effect object plays only once.
            Clear();
            yield return 0;
        }

        protected virtual void PostSetTransform() {
        }

        protected virtual IEnumerator StartPhase() {
            if (null != _spec && _spec.StartDelay > 0) {
                yield return new WaitForSeconds((float)_spec.StartDelay);
            }
        }

        /// <summary>
        /// Activates the instance, which was deactivated when allocated, just before the fade-in
        /// wait.
        /// </summary>
        protected virtual void PreFadeInPhase() {
            SetScale();

            if (null != _effectObject) {
                _effectObject.SetActive(true);
            }
        }

        /// <summary>
        /// Each timed phase waits its spec value in seconds and returns at once for zero or
        /// negative values.
        /// </summary>
        protected virtual IEnumerator FadeInPhase() {
            if (null == _spec || _spec.FadeIn <= 0) {
                yield break;
            }

            yield return new WaitForSeconds((float)_spec.FadeIn);
        }

        protected virtual void PostFadeInPhase() {
        }

        protected virtual IEnumerator DurationPhase() {
            if (null == _spec || _spec.Duration <= 0) {
                yield break;
            }

            yield return new WaitForSeconds((float)_spec.Duration);
        }

        protected virtual void PreDurationPhase() {
        }

        protected virtual void PostDurationPhase() {
        }

        protected virtual IEnumerator FadeOutPhase() {
            if (null == _spec || _spec.FadeOut <= 0) {
                yield break;
            }

            yield return new WaitForSeconds((float)_spec.FadeOut);
        }

        protected virtual IEnumerator EndPhase() {
            yield break;
        }

        protected virtual void Hide() {
            ResourcePool.instance.Release(_effectObject);
            _effectObject = null;
        }

        protected virtual void Clear() {
            if (null != ResourcePool.instance && null != _effectObject) {
                ResourcePool.instance.Release(_effectObject);
            }

            _effectPrefab = null;
            _effectObject = null;
            _effectContainer = null;
            _cameraContainer = null;

            _caster = null;
            _target = null;

            _isPlaying = false;

            if (null != gameObject) {
                Destroy(gameObject);
            }
        }

        public virtual void Stop() {
        }
        #endregion helper

        #endregion methods
    }

    /// <summary>
    /// Status effect that stays attached to its target after fade-in, until Stop is called.
    /// </summary>
    public class StatusSkillEffectObject : SkillEffectObject {
        protected SpecStatusSkillEffectObjectInfo _statusSpec;

        public float AnimationSpeedRatio {
            get { return null == _statusSpec ? 1.0f : (float)_statusSpec.AnimationSpeedRatio; }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            _statusSpec = null;
        }

        /// <summary>
        /// Succeeds only when the loaded spec is the status subtype. A plain spec is still kept in
        /// _spec, but the result is false.
        /// </summary>
        public override bool Load(long code) {
            if (base.Load(code)) {
                _statusSpec = _spec as SpecStatusSkillEffectObjectInfo;
            }

            return (null != _statusSpec) ? true : false;
        }

        /// <summary>
        /// Duration and fade-out return at once. Because Hide and Clear do nothing here, PlayEffect
        /// ends after the fade-in with the effect still shown and this object alive.
        /// </summary>
        protected override IEnumerator DurationPhase() {
            yield break;
        }

        protected override IEnumerator FadeOutPhase() {
            yield break;
        }

        /// <summary>
        /// Uses the target instead of the caster. After the base placement and parenting to the
        /// container, the local position is reset to zero plus the spec offset. For non-monster
        /// targets, ReplaceCharacter puts the effect on the default layer and hides the character's
        /// texture; otherwise the effect goes on the effect layer.
        /// </summary>
        protected override bool SetTransform() {
            if (null == _target) {
                return false;
            }

            if (!SetTransform(_target)) {
                return false;
            }

            if (null != _effectObject) {
                Vector3 position = Vector3.zero;
                if (null != _spec.Offset) {
                    position += CorgiTools.ConvertToVector(_spec.Offset);
                }

                if (_target.IsMonster()) {
                    _effectObject.transform.localPosition = Vector3.zero;
                } else {
                    if (_statusSpec.ReplaceCharacter) {
                        CorgiArtTools.SetLayer(_effectObject, CorgiLayer.Default, true);

                        var character = _target as Character;
                        if (null != character) {
                            character.SetEnabledCharacterTexture(false);
                        }
                    } else {
                        CorgiArtTools.SetLayer(_effectObject, CorgiLayer.EffectLayer, true);
                    }

                    _effectObject.transform.localPosition = Vector3.zero;
                }

                _effectObject.transform.localPosition += position;
            }

            return true;
        }

        protected override void Hide() {
            // no action
        }

        protected override void Clear() {
            // no action
        }

        /// <summary>
        /// Frees the effect instance and restores the character texture under the same conditions
        /// that hid it in SetTransform. It then clears references and the playing flag and destroys
        /// this GameObject.
        /// </summary>
        public override void Stop() {
            if (null != _effectObject) {
                _effectObject.SetActive(false);
                CorgiExtensions.FreeObject(_effectObject);
                _effectObject = null;
            }

            if (null != _statusSpec && _statusSpec.ReplaceCharacter && null != _target && !_target.IsMonster()) {
                var character = _target as Character;
                if (null != character) {
                    character.SetEnabledCharacterTexture(true);
                }
            }


            _effectPrefab = null;
            _effectContainer = null;
            _cameraContainer = null;

            _caster = null;
            _target = null;

            _isPlaying = false;

            if (null != gameObject) {
                Destroy(gameObject);
            }
        }
    }
}
