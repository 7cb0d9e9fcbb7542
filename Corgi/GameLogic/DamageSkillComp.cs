/*
 * Core damage component. It computes damage from the skill's amounts and the caster's powers, then
 * applies it through a static pipeline that other damage variants also call. Caster-side work
 * happens in the protected DoApply. ApplyDamage then handles the target side in order: pre-hit
 * event, immunity, defence, incoming enhancements, parry, ApplyInitial, clamping, post features,
 * events, HP change, aggro, caster events, then death and near-death events. One output object
 * carries the amount and flags through every step, so each stage sees what earlier ones left.
 * EffectList also picks the visual effects and swaps in a weapon effect for a character's targeted
 * attack.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DamageSkillComp : ActiveSkillComp
    {
        public DamageSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        /// <summary>
        /// Builds the effect list once from the spec's effectCodes and skips codes with no static
        /// data. For a character's targeting attack with a weapon, the list is replaced on every
        /// read by the weapon's single effect.
        /// </summary>
        public override List<Corgi.Spec.SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<Corgi.Spec.SpecSkillEffectObjectInfo>();

                    foreach (var code in _spec.effectCodes)
                    {
                        var effectSpec = CorgiStaticData.Instance.GetSkillEffectObjectList(code);
                        if (effectSpec != null)
                        {
                            _skillEffectObjectInfoList.Add(effectSpec);
                        }
                    }
                }

                var attack = Actor as Attack;
                // If the owner is a character but the character, item or weapon link is missing,
                // the cached spec list is returned unchanged.
                if (_owner.UnitType == UnitType.Character && attack != null && attack.TargetType == TargetType.Targeting)
                {
                    var character = _owner as Character;
                    if (character == null)
                    {
                        return _skillEffectObjectInfoList;
                    }
                    var charItem = character.CharacterItem;
                    if (charItem == null)
                    {
                        return _skillEffectObjectInfoList;
                    }
                    var weapon = charItem.WeaponItem;
                    if (weapon == null)
                    {
                        return _skillEffectObjectInfoList;
                    }
                    // This clears the shared cached list, so the spec effects are gone for later
                    // reads too. An unknown weapon effect code leaves the list empty.
                    _skillEffectObjectInfoList.Clear();

                    long effectCode = weapon.GetAttackedEffectCode();
                    var effectSpec = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                    if (effectSpec != null)
                        _skillEffectObjectInfoList.Add(effectSpec);
                }
                return _skillEffectObjectInfoList;
            }
        }

        // 초기화의 마지막 상태를 변경해 줍니다.
        public override bool InitState()
        {
            return base.InitState();
        }

        /// <summary>
        /// Builds the raw amount from the flat part plus scaled attack and spell power. It
        /// multiplies that by the activation and stack counts and hands off to the protected
        /// overload.
        /// </summary>
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);

            // 피해량이 같을때 더 큰 능력치의 어트리뷰트를 반영함
            if (apFactor == spFactor && apFactor > 0)
            {
                // Example: both factors 0.8, AttackPower 200 and SpellPower 150 use attack only,
                // giving AmountAbsolute + 160 instead of adding both parts.
                if (AttackPower > SpellPower)
                {
                    output.Amount = AmountAbsolute + AttackPower * apFactor;
                }
                else
                {
                    output.Amount = AmountAbsolute + SpellPower * spFactor;
                }
            }
            else
            {
                output.Amount = AmountAbsolute + AttackPower * apFactor + SpellPower * spFactor;
            }

            // A _activeCount of zero or less leaves the amount unscaled here, while StackCount
            // always multiplies.
            if (_activeCount > 0)
            {
                output.Amount *= _activeCount;
            }
            output.Amount *= StackCount;

            return DoApply(output, actionInput, logNode);
        }

        /// <summary>
        /// Runs the caster-side steps: pre features, enhancements, critical, variation and the
        /// armor-ignore check. It then attaches the log node and returns the result of ApplyDamage.
        /// </summary>
        protected bool DoApply(SkillOutputActive output, ActionInput actionInput, CombatLogNode logNode)
        {
            float amount = 0;

            IUnit target = output.Target;

            DamageSkillCompLogNode dmgNode = new DamageSkillCompLogNode(DungeonLogType.DamageHP, output);
            // Pre features get the damage log node before it is attached to the parent.
            ApplyPreFeature(target, output, dmgNode);

            // Chnage Enhance
            amount = Caster.ApplyEnhance(EnhanceType.AttackDamage, output);
            if (Actor.ActionType == ActionType.Skill)
            {
                amount = Caster.ApplyEnhance(EnhanceType.SkillDamage, output);
            }
            if (Actor.ActionType == ActionType.Buff)
            {
                amount = Caster.ApplyEnhance(EnhanceType.BuffDamageChange, output);
            }
            if (Actor.ActionType == ActionType.Debuff)
            {
                amount = Caster.ApplyEnhance(EnhanceType.BuffDamageChange, output);
            }
            if (AmountType == ActiveAmountType.Physical)
            {
                amount = Caster.ApplyEnhance(EnhanceType.PhysicalDamage, output);
            }
            else if (AmountType == ActiveAmountType.Magical)
            {
                amount = Caster.ApplyEnhance(EnhanceType.MagicalDamage, output);
            }

            // Critical is rolled only when not ignored, and ForceCritical is passed through.
            if (!output.IgnoreCritical)
            {
                Caster.ApplyCritical(output, output.ForceCritical);
            }

            GetVariation(output);

            // 마법 방어력 무시
            List<PassiveSkillComp> compList = new List<PassiveSkillComp>();
            // Any IgnoreArmor buff passive on the caster sets IsIgnoreDefence, a different flag
            // from the IgnoreDefence that ApplyDamage tests.
            Caster.GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.IgnoreArmor, compList);
            if (compList.Count > 0)
            {
                output.IsIgnoreDefence = true;
            }

            // 접두 대미지 처리
            output.IgnoreInitial = false;

            logNode.AddResult(dmgNode);
            // Returns the ApplyDamage result, which is false only for an already dead target.
            bool beDead = DamageSkillComp.ApplyDamage(this, output, actionInput, dmgNode);
            if (beDead == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Target-side pipeline shared by every damage component. Each step reads and updates the
        /// same output, so the order decides which modifiers see which amount.
        /// </summary>
        public static bool ApplyDamage(DamageSkillComp dmgComp, SkillOutputActive output, ActionInput input, DamageSkillCompLogNode dmgNode)
        {
            IUnit target = output.Target;
            IUnit caster = output.Caster;
            // A dead target gets no events and no damage. This is the only false return.
            if (!target.IsAlive())
            {
                return false;
            }

            // IgnoreEvent suppresses this pre-hit event and the later hit and caster events. It
            // does not suppress OnBeingHitAlways, OnParry, death or near-death events.
            if (!output.IgnoreEvent)
                target.OnEvent(CombatEventType.OnBeingPreHit, new EventParamSkillOutput(output), dmgNode);

            //target이 무효화를 시키는데 스킬이 무적이라면 무효 처리를 하지 않는다.
            if (target.ApplyImmune(output))
            {
                // An immune hit stops here with no HP change, yet still counts as processed and
                // returns true.
                ImmuneLogNode immuneNode = new ImmuneLogNode(DungeonLogType.Immune, output.SkillComp, target);
                dmgNode.AddResult(immuneNode);
                output.IsImmune = true;
                return true;
            }

            if (!output.IgnoreDefence)
            {
                target.ApplyDefence(output, caster);
            }

            // Incoming enhancements run in this order: the general type, then skill or buff by
            // action type (debuffs get none here), then physical or magical.
            if (!output.IgnoreEnhance)
            {
                target.ApplyEnhance(EnhanceType.IncomingDamage, output);
                if (dmgComp.Actor.ActionType == ActionType.Skill)
                {
                    target.ApplyEnhance(EnhanceType.IncomingSkillDamage, output);
                }
                else if (dmgComp.Actor.ActionType == ActionType.Buff)
                {
                    target.ApplyEnhance(EnhanceType.InputDamageBuffChange, output);
                }
                if (dmgComp.AmountType == ActiveAmountType.Physical)
                {
                    target.ApplyEnhance(EnhanceType.IncomingPhysicalDamage, output);
                }
                else if (dmgComp.AmountType == ActiveAmountType.Magical)
                {
                    target.ApplyEnhance(EnhanceType.IncomingMagicalDamage, output);
                }
            }

            // Parry
            if (target.UnitType == UnitType.Character)
            {
                Character character = target as Character;
                float prob = character.GetStatProb(StatType.ParryRating);
                float rand = DungeonManager.Instance.CombatRandom.Prob();
                if (rand < prob)
                {
                    float percent = character.GetStatPercent(StatType.ParryModifier);
                    percent = character.ApplyEnhance(EnhanceType.ParryModifier, percent);
                    // Example: a ParryModifier of 30 percent after enhancement turns 1000 into
                    // 700, and the 300 removed is logged.
                    float amountRate = percent * 0.01f;
                    float oldAmount = output.Amount;
                    output.Amount *= (1.0f - amountRate);
                    ParryLogNode parryNode = new ParryLogNode(DungeonLogType.Parry, output.SkillComp, target, (int)(oldAmount - output.Amount));
                    dmgNode.AddResult(parryNode);
                    target.OnEvent(CombatEventType.OnParry, new EventParamSkillOutput(output), dmgNode);
                }
            }

            // The protected DoApply clears IgnoreInitial before calling here. Callers that build
            // their own output pass their flag through.
            if (!output.IgnoreInitial)
            {
                target.ApplyInitial(output);
            }

            // Damage below 1 becomes 1 unless IsZero marks a deliberate zero, so 0.4 becomes 1.
            if (output.Amount < 1 && !output.IsZero)
            {
                output.Amount = 1;
            }

            // Post features run after the clamp and before the amount is fixed to an int.
            dmgComp.ApplyPostFeature(target, output, dmgNode);

            var amoutValue = (int)output.Amount;

            Monster targetMonster = target as Monster;
            // Against a monster whose stage is over, damage is replaced by its full MaxHP.
            if(targetMonster != null && targetMonster.IsStageOver())
            {
                output.Amount = targetMonster.MaxHP;
                amoutValue = (int)output.Amount;
            }

            target.OnEvent(CombatEventType.OnBeingHitAlways, new EventParamSkillOutput(output), dmgNode);   // 최종 대미지로 확정 된
            if (!output.IgnoreEvent)
            {
                target.OnEvent(CombatEventType.OnBeingHit, new EventParamSkillOutput(output), dmgNode);   // 최종 대미지로 확정 된
                if (output.ActiveSkillComp.AmountType == ActiveAmountType.Physical)
                {
                    target.OnEvent(CombatEventType.OnBeingPhysicalHit, new EventParamSkillOutput(output), dmgNode);   // 최종 대미지로 확정 된
                }
                if (output.ActiveSkillComp.AmountType == ActiveAmountType.Magical)
                {
                    target.OnEvent(CombatEventType.OnBeingMagicalHit, new EventParamSkillOutput(output), dmgNode);   // 최종 대미지로 확정 된
                }
            }

            // Repeats the minimum-1 clamp after the hit events, which receive this output and run
            // after the first clamp.
            if (output.Amount < 1 && !output.IsZero)
            {
                output.Amount = 1;
            }

            amoutValue = (int)output.Amount;

            // HP is lowered by the truncated value. The same value is recorded as hit damage on
            // the target and as accumulated damage on the caster.
            target.ChangeHP(amoutValue * -1);
            target.AddHitDamage(amoutValue);
            if (output.Caster != null)
                output.Caster.AddAccDamage(amoutValue);

            // Only character casters generate aggro here. Example: 80 dealt plus 20 absorbed at
            // AggroRate 1.5 gives 150.
            if (output.ActiveSkillComp.Caster.UnitType == UnitType.Character)
            {
                // 확정치에 흡수된 양을 포함하여 어그로치 갱신
                float aggo = (amoutValue + output.AbsorbAmount) * dmgComp.AggroRate;
                target.UpdateAggro(dmgComp.GetAggroTarget(input), (int)aggo, output, dmgNode);
            }

            if (!output.IgnoreEvent)
            {
                // Debuffs raise no OnAttackHit, and only skill actions raise OnActiveHit.
                // OnCriticalHit follows the critical result stored on the output.
                if (output.ActiveSkillComp.Actor.ActionType != ActionType.Debuff)
                {
                    output.ActiveSkillComp.Caster.OnEvent(CombatEventType.OnAttackHit, new EventParamSkillOutput(output), dmgNode);
                }
                if (output.ActiveSkillComp.Actor.ActionType == ActionType.Skill)
                {
                    output.ActiveSkillComp.Caster.OnEvent(CombatEventType.OnActiveHit, new EventParamSkillOutput(output), dmgNode);
                }
                if (output.IsCritical)
                {
                    output.ActiveSkillComp.Caster.OnEvent(CombatEventType.OnCriticalHit, new EventParamSkillOutput(output), dmgNode);
                }
            }


            // 데미지 처리후 죽음 체크
            if (!target.IsAlive())
            {
                // OnDead fires only if the unit is still available. Life is checked again
                // afterwards, so kill events fire only if the target is still dead after those
                // handlers ran.
                if (target.IsAvailable())
                {
                    EventParamUnit param = new EventParamUnit(target);
                    target.OnEvent(CombatEventType.OnDead, param, dmgNode);
                }

                if (!target.IsAlive())
                {
                    // 죽음 확인
                    if (caster.UnitIndex == target.UnitIndex)
                    {
                        target.OnEvent(CombatEventType.OnDeadSelf, new EventParamSkillOutput(output), dmgNode);
                    }
                    output.ActiveSkillComp.Caster.OnEvent(CombatEventType.OnKill, new EventParamSkillOutput(output), dmgNode);
                }
            }
            // 타겟 유닛 사망자의 남은 체력 구간마다 이벤트 처리, 이미 죽은 타겟에게는 이벤트 처리를 하지 않는다.
            if (target.IsAlive())
            {
                EventParamUnit param = new EventParamUnit(target);

                // Each threshold is tested on its own rather than as exclusive bands, so one hit
                // can raise several of these events. The generic OnNearDeath is tied to the 0.2
                // check.
                if (target.IsNearDeath(0.1f))
                {
                    target.OnEvent(CombatEventType.OnNearDeath10, param, dmgNode);
                }

                if (target.IsNearDeath(0.2f))
                {
                    target.OnEvent(CombatEventType.OnNearDeath20, param, dmgNode);
                    target.OnEvent(CombatEventType.OnNearDeath, param, dmgNode);
                }

                if (target.IsNearDeath(0.3f))
                {
                    target.OnEvent(CombatEventType.OnNearDeath30, param, dmgNode);
                }

                if (target.IsNearDeath(0.4f))
                {
                    target.OnEvent(CombatEventType.OnNearDeath40, param, dmgNode);
                }
            }

            return true;
        }
    }
}
