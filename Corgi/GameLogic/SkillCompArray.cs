/*
 * Bundles several skill comps behind one comp. Each call is passed to every member in insertion
 * order, the members' effect lists are merged once and cached, and destroying the array destroys
 * each member before the array itself.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Several comps of one skill event that share their targets: the targets are resolved once
    /// (a random pick is drawn once) and every comp applies to the same units. Events reach the
    /// comps as children.
    /// </summary>
    [Serializable]
    public class SkillCompArray : SkillComp<SpecSkillOnActiveInfo>
    {
        private List<ISkillComp> _skillCompList = new List<ISkillComp>();

        public SkillCompArray(IUnit owner, IUnit caster, Skill actor) : base(owner, caster, actor)
        {
        }

        public void AddSkillComp(ISkillComp skillComp)
        {
            // Insertion order sets the order in which comps apply, merge their effects and are
            // destroyed.
            _skillCompList.Add(skillComp);
            _eventManager.RegisterChild(skillComp as ICorgiEvent);
        }

        public override List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                // The merged list is built once, on first read, and then cached. Comps added after
                // that are missing from it, so every comp must be added before EffectList is read.
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();
                    foreach (var comp in _skillCompList)
                    {
                        // A comp with a null EffectList adds nothing.
                        if (comp.EffectList != null)
                            _skillEffectObjectInfoList.AddRange(comp.EffectList);
                    }
                }
                return _skillEffectObjectInfoList;
            }
        }

        public override void GetTotalEffectList(List<long> compList, ref List<SpecSkillEffectObjectInfo> effectList)
        {
            // Each comp appends to the same effectList in turn.
            foreach (var comp in _skillCompList)
                comp.GetTotalEffectList(compList, ref effectList);
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            bool ret = false;
            foreach (var comp in _skillCompList)
            {
                // There is no early exit: every comp is applied even after one succeeds, and the
                // result is true if any comp returned true.
                if (comp.DoApply(target, actionInput, logNode))
                    ret = true;
            }
            return ret;
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
        {
            bool ret = false;
            foreach (var comp in _skillCompList)
            {
                if (comp.DoApply(target, actionInput, output, logNode))
                    ret = true;
            }
            return ret;
        }

        public override void OnDestroy()
        {
            foreach (var comp in _skillCompList)
                comp.OnDestroy();
            // The list is cleared after the members are destroyed and before base.OnDestroy, so
            // the array keeps no destroyed comps.
            _skillCompList.Clear();

            base.OnDestroy();
        }
    }
}
