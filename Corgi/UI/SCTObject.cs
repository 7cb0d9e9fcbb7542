/*
 * Shows scrolling combat text on a target's HudText and applies the matching HP change. ShowSCT
 * records the caster, target, container, message, log type, delay and amount, then starts
 * PlayEffect with the node delay. DurationPhase staggers texts on the same target through its
 * SCTDelay, waits HitDelay, applies the HP change, waits any extra stagger, and runs TextPhase.
 * Clear destroys this GameObject, so each instance plays once.
 */
using System.Collections;
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SCTObject : AttackedSkillEffectObject
    {
        TextUIMessage m_TextUIMessage;

        private float _nodeDelay = 0f;
        private int _amount = 0;
        private DungeonLogType _logType = DungeonLogType.None;

		public SCTObject()
            : base()
        {
        }

        #region Getter/Setter

        /// <summary>
        /// The timing getters return 0 when no attacked spec is loaded.
        /// </summary>
        private float StartDelay
        {
            get { return _attackedSpec != null ? (float)_attackedSpec.StartDelay : 0f; }
        }

        private float FadeIn
        {
            get { return _attackedSpec != null ? (float)_attackedSpec.FadeIn : 0f; }
        }

        private float HitDelay
        {
            get { return _attackedSpec != null ? (float)_attackedSpec.HitDelay : 0f; }
        }

        private float EndDelay
        {
            get { return _attackedSpec != null ? (float)_attackedSpec.EndDelay : 0f; }
        }

        #endregion


        #region Public

        /// <summary>
        /// Loads the spec by code and delegates. Nothing plays when the load fails.
        /// </summary>
        public void ShowSCT(long code, 
                            Unit casterUnit, 
                            Unit targetUnit, 
                            GameObject SCTContainer, 
                            TextUIMessage msg, 
                            DungeonLogType logType, 
                            ref float nodeDelay,
                            int finalAmount)
        
        {
            if (Load(code))
            {
                ShowSCT(casterUnit, targetUnit, SCTContainer, msg, logType, ref nodeDelay, finalAmount);
            }      
        }

        public void ShowSCT(Unit casterUnit, 
                            Unit targetUnit, 
                            GameObject SCTContainer, 
                            TextUIMessage msg, 
                            DungeonLogType logType, 
                            ref float nodeDelay,
                            int finalAmount)
        {

            _caster = casterUnit;
            _target = targetUnit;
            _effectContainer = SCTContainer;
            // The effect object is the target's existing HudText object, or null when the target
            // has none.
            _effectObject = _target.HudText != null ? _target.HudText.gameObject : null;

            _logType = logType;

            _nodeDelay = nodeDelay;
            _amount = finalAmount;
            m_TextUIMessage = msg;

            StartCoroutine(PlayEffect(nodeDelay));
        }

        #endregion

        #region Override Method
            /// <summary>
            /// No prefab is created; the text is drawn through the target's HudText.
            /// </summary>
            protected override bool CreateEffect()
            {
                return true;		// nothing now.
            }

            protected override bool SetTransform()
            {
                if (_target == null)
                {
                    return false;
                }

                if (_target.HudText == null || _effectContainer == null)
                {
                    return false;
                }

                Vector3 EffectPosition = _target.GetEffectPositionForCamera(EffectAnchorType.UnitCenter, _effectContainer);
                // Vector3.one negated is treated as "no position", which leaves the HudText
                // unmoved while still reporting success.
                if (EffectPosition != -Vector3.one)
                {
                    if (EffectPosition.z != 0f)
                    {
                        // Scales the point so that its z equals ZDEPTH_SCT, then scales it by 3.
                        // For example, (2, 1, 4) with a depth of 10 becomes (5, 2.5, 10), then
                        // (15, 7.5, 30).
                        EffectPosition *= CorgiConst.ZDEPTH_SCT / EffectPosition.z;
                    }
                    else
                    {
                        EffectPosition *= CorgiConst.ZDEPTH_SCT;
                    }
                    EffectPosition *= 3f;           // SCT Distance.
                    _target.HudText.InitTransform(EffectPosition, _effectContainer.transform, Vector3.one);
                }
                return true;
            }

            protected override void PreFadeInPhase()
            {
            }

            /// <summary>
            /// Adds the message to the HudText. It waits 1.3 seconds, then waits frame by frame
            /// until the HudText is no longer visible.
            /// </summary>
            protected IEnumerator TextPhase()
            {
                if (_target == null || _target.HudText == null)
                {
                    yield break;
                }

                _target.HudText.Add(m_TextUIMessage);

                float tweenDuration = 0.8f;
                float alphaTweenDelay = 0.5f;

                float heat = 0f;
                // Only the player physical and magic log types trigger the target's Hit call.
                switch (_logType)
                {
                    case DungeonLogType.PhysicalPlayer:
                    case DungeonLogType.MagicPlayer:
                        _target.Hit(0.5f, 10f, heat);
                        break;
                }

                yield return new WaitForSeconds(tweenDuration + alphaTweenDelay);
                while (_target.HudText.isVisible)
                {
                    yield return 0;
                }
            }

            /// <summary>
            /// True for the eight HP-affecting log types when the amount is nonzero. Every other
            /// type returns false.
            /// </summary>
            public bool NeedHPUpdate()
            {
                if (_target == null) { return false; }

                switch (_logType)
                {
                    case DungeonLogType.PhysicalPlayer:
                    case DungeonLogType.PhysicalMonster:
                    case DungeonLogType.MagicPlayer:
                    case DungeonLogType.MagicMonster:
                    case DungeonLogType.Recover:
                    case DungeonLogType.PhysicalAbsorb:
                    case DungeonLogType.MagicAbsorb:
                    case DungeonLogType.SafetyShield:
                        return _amount != 0 ? true : false;
                }

                return false;
            }

            /// <summary>
            /// Damage types negate the amount in place; for example, 120 becomes -120. Heal, absorb
            /// and shield types keep their sign, and all other types are zeroed, so no update is
            /// sent. DurationPhase calls this once per play.
            /// </summary>
            private void UpdateHPPhase()
            {
                if (_target == null) { return; }

                switch (_logType)
                {
                    case DungeonLogType.PhysicalPlayer:
                    case DungeonLogType.PhysicalMonster:
                    case DungeonLogType.MagicPlayer:
                    case DungeonLogType.MagicMonster:
                        {
                            _amount *= -1;
                            break;
                        }
                    case DungeonLogType.Recover:
                    case DungeonLogType.PhysicalAbsorb:
                    case DungeonLogType.MagicAbsorb:
                    case DungeonLogType.SafetyShield:
                        break;
                    default:
                        _amount = 0;
                        break;
                }

                if (_amount != 0)
                {
                    _target.UpdateHPChange(_amount);
                }
            }

            protected override IEnumerator DurationPhase()
            {
                // Stagger per target. For example, with a node delay of 0, a target SCTDelay of
                // 0.6 and an interval of 0.3, this text uses 0.6 and the target's SCTDelay becomes
                // 0.9. An SCTDelay below the interval keeps this node's own delay.
                float thisNodeDelay = _nodeDelay;
                if (_target != null)
                {
                    if (_target.SCTDelay >= CorgiConst.SCT_SHOW_INTERVAL)
                    {
                        thisNodeDelay = Mathf.Max(thisNodeDelay, _target.SCTDelay);
                    }
                    _target.SCTDelay = thisNodeDelay + CorgiConst.SCT_SHOW_INTERVAL;
                }

                yield return new WaitForSeconds(HitDelay);
                UpdateHPPhase();

                // Waits only the extra stagger beyond _nodeDelay. It is never negative because
                // thisNodeDelay is at least _nodeDelay.
                yield return new WaitForSeconds(thisNodeDelay - _nodeDelay);
                yield return StartCoroutine(TextPhase());
            }

            /// <summary>
            /// Hiding is left to the HudText, which TextPhase waits on.
            /// </summary>
            protected override void Hide()
            {
            }

            /// <summary>
            /// Drops every reference and destroys this GameObject, so the object cannot be reused
            /// after clearing.
            /// </summary>
            protected override void Clear()
            {
                _attackedSpec = null;
                _logType = DungeonLogType.None;
                _effectPrefab = null;
                _effectObject = null;
                _effectContainer = null;
                _cameraContainer = null;
                _caster = null;
                _target = null;
                _isPlaying = false;

                if (gameObject != null)
                {
                    Object.Destroy(gameObject);
                }
            }
        #endregion
    }
}
