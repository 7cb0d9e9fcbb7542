/*
 * Skill output produced by an action rather than a skill. The caster is the action's owner, while
 * the skill actor, skill component and target are always null and the output is never immune. Load
 * only looks up skill-info spec data for positive codes.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillOutputAction : GameObject<SpecSkillInfo>, ISkillOutput
    {
        private IUnit _caster;
        private IAction _action;
        private ActionInput _input;

        public SkillOutputAction(IAction action, ActionInput input)
        {
            // The action is dereferenced here, so it must not be null.
            _caster = action.Owner;
            _action = action;
            _input = input;
        }

        public IUnit Caster
        {
            get { return _caster; }
        }
        public ISkillActor SkillActor
        {
            get { return null; }
        }

        public ISkillComp SkillComp
        {
            get { return null; }
        }
        public IUnit Target
        {
            get { return null; }
        }

        public ActionInput ActionInput => _input;

        public bool IsImmune => false;

        public IAction GetAction()
        {
            return _action;
        }

        public override bool Load(long code)
        {
            // Non-positive codes succeed without loading any spec and leave _spec unset.
            if (code <= 0)
            {
                return true;
            }

            // A missing caster only raises a debug assert, and loading still continues.
            if (Caster == null) DebugUtils.Assert(false);

            _spec = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", code);
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            return true;
        }
    }
}
