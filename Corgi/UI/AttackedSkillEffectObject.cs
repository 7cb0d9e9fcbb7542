/*
 * Skill effect shown on the unit being hit: it positions itself at the target and keeps a typed
 * SpecAttackedSkillEffectObjectInfo view of the loaded spec.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
        public class AttackedSkillEffectObject : SkillEffectObject
        {
                protected SpecAttackedSkillEffectObjectInfo _attackedSpec;

                protected override void OnDestroy()
                {
                        base.OnDestroy();

                        _attackedSpec = null;
                }

                public override bool Load(long code)
                {
                        if (base.Load(code))
                        {
                                // Load succeeds only when the loaded spec really is a
                                // SpecAttackedSkillEffectObjectInfo; any other spec type yields
                                // null here and a false result.
                                _attackedSpec = _spec as SpecAttackedSkillEffectObjectInfo;
                        }
                        return _attackedSpec != null;
                }

                protected override bool SetTransform()
                {
                        return SetTransform(_target);
                }

                protected override void Clear()
                {
                        _attackedSpec = null;

                        base.Clear();
                }
        }
}
