/*
 * Decides whether the owner resists an incoming skill, according to the immune type Load reads
 * from param0. The ActiveSkillComp overload matches by the component's runtime class (damage, heal
 * or interrupt) and otherwise asks the base class. The SkillInst overload checks the instance's
 * benefit type, its dispel flag and any mez passives attached to it. That overload never consults
 * the base, and it returns false for every other immune type.
 */
namespace Corgi.GameLogic
{
    using System.Collections.Generic;

    [System.Serializable]
    public class ImmunePassiveComp : PassiveSkillComp
    {
        #region field
        private ImmuneType _immuneType = ImmuneType.None;
        #endregion


        #region public function
        public ImmunePassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public ImmuneType ImmuneType
        {
            get
            {
                return _immuneType;
            }
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _immuneType = (ImmuneType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ImmuneType), _spec.param0);

            return true;
        }

        /// <summary>
        /// Uses `as` casts, so subclasses of DamageSkillComp, HealSkillComp or InterruptSkillComp
        /// also match. A component that matches no configured category still gets the base class's
        /// answer rather than false.
        /// </summary>
        public override bool CheckImmune(ActiveSkillComp skillComp)
        {
            if (_immuneType == ImmuneType.Damage)
            {
                DamageSkillComp damageSkillComp = skillComp as DamageSkillComp;
                if (damageSkillComp != null)
                {
                    return true;
                }
            }
            else if (_immuneType == ImmuneType.Heal)
            {
                HealSkillComp healSkillComp = skillComp as HealSkillComp;
                if (healSkillComp != null)
                {
                    return true;
                }
            }
            else if(_immuneType == ImmuneType.Interrupt)
            {
                InterruptSkillComp interruptSkillComp = skillComp as InterruptSkillComp;
                if (interruptSkillComp != null)
                {
                    return true;
                }
            }

            return base.CheckImmune(skillComp);
        }

        /// <summary>
        /// The else-if chain means only the branch for the current immune type can apply. Buff-only
        /// branches fall to the final false for any other benefit type.
        /// </summary>
        public override bool CheckImmune(SkillInst inst)
        {
            List<PassiveSkillComp> mezPassiveList = new List<PassiveSkillComp>();

            // TRUE blocks every instance whose benefit type is Buff, with no further checks.
            if (_immuneType == ImmuneType.TRUE && inst.BenefitType == SkillContinuousType.Buff)
            {
                return true;
            }
            else if (inst.BenefitType == SkillContinuousType.Buff && _immuneType == ImmuneType.CONTINUOUS_GOOD)
            {
                // CONTINUOUS_GOOD blocks a Buff instance only when it carries at least one Mez
                // passive.
                inst.GetPassiveComp(PassiveEffectType.Mez, mezPassiveList);
                if (mezPassiveList.Count > 0)
                {
                    return true;
                }
            }
            else if (inst.BenefitType == SkillContinuousType.Buff && inst.IsDispel && _immuneType == ImmuneType.DebuffDispelable)
            {
                return true;
            }
            else if (_immuneType == ImmuneType.DebuffMez)
            {
                // DebuffMez ignores benefit type and blocks only when one of the instance's mez
                // passives has MezType.STAT; an instance with no mez passive returns false.
                inst.GetPassiveComp(PassiveEffectType.Mez, mezPassiveList);
                if (mezPassiveList.Count <= 0)
                {
                    return false;
                }
                else
                {
                    foreach (var passiveComp in mezPassiveList)
                    {
                        MezPassiveComp mezPassive = (MezPassiveComp)passiveComp;
                        if (mezPassive != null && mezPassive.MezType == MezType.STAT)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion


        #region private function
        #endregion
    }
}
