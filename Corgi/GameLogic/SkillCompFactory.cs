/*
 * Turns a numeric skill code into a newly built skill component, using the static data tables held
 * by the CorgiStaticData singleton. CreateSkillComp finds which table holds the code and hands it
 * to the active or continuous builder. Passive components are built only through
 * CreatePassiveSkillComp, because they need a SkillInst. Each builder reads the spec entry, picks
 * a class from its effectType, constructs that class, and then calls InitObject with the same
 * code. Apart from what EnhancePassiveComp's own factory does, every call allocates a fresh
 * component with new, and the only shared state read here is the static data singleton.
 */
namespace Corgi.GameLogic
{
  using Corgi.Spec;

  /// <summary>
  /// Turns a skill code from the static game data into the component that runs it. The table
  /// holding the code decides whether it is active, continuous or passive. Within the active and
  /// passive tables, the effectType field picks the class. Failure is reported by returning null,
  /// so callers must check for it.
  /// </summary>
  public static class SkillCompFactory
  {
    /// <summary>
    /// Entry point when only the code is known. Tables are checked in the order active, continuous,
    /// passive, so a code present in two tables is built from the first one that holds it. A code
    /// found in no table yields null. Owner and caster are passed through as separate units and may
    /// differ.
    /// </summary>
    public static ISkillComp CreateSkillComp(IUnit owner, IUnit caster, ISkillActor actor, long code)
    {
      // The table names are plain strings, and they must match the ones the builders pass to
      // GetData. The active test here and the lookup in CreateActiveSkillComp both use
      // skillOnActiveInfo, so renaming one without the other would let a code pass this test and
      // then fail the lookup inside the builder.
      if (Singleton<CorgiStaticData>.Instance.IsExist("skillOnActiveInfo", code))
      {
        // A null from this call does not mean the code is unknown. The code is in the active
        // table, but its entry had the wrong spec type, its effectType had no branch, or its
        // InitObject failed. Callers cannot tell these cases apart from the return value alone.
        return CreateActiveSkillComp(owner, caster, actor, code);
      }
      else if (Singleton<CorgiStaticData>.Instance.IsExist("skillContinuousInfo", code))
      {
        // Continuous codes never reach an effectType switch, so this path gives a
        // ContinuousSkillComp whatever the entry holds. For example, a code held only by
        // skillContinuousInfo fails the first test, matches this one, and comes back as a non-null
        // component.
        return CreateContinuousSkillComp(owner, caster, actor, code);
      }
      else if (Singleton<CorgiStaticData>.Instance.IsExist("skillOnPassiveInfo", code))
      {
        // Passive codes give null here. Their components take a SkillInst rather than an owner and
        // actor, so they are built through CreatePassiveSkillComp instead.
        DebugUtils.Assert(false);
        return null;
      }

      // Reached only when none of the three tables holds the code. The caller gets null, the same
      // result as for a passive code above, so a null from CreateSkillComp on its own does not say
      // which case happened.
      DebugUtils.Assert(false);
      return null;
    }

    /// <summary>
    /// Builds an active effect. Each branch constructs with owner, caster and actor, then calls
    /// InitObject(code), and returns the component only when that init succeeds. An effect type
    /// with no branch below falls through to null, so a new ActiveEffectType value needs its own
    /// branch here before any skill data uses it.
    /// </summary>
    public static ActiveSkillComp CreateActiveSkillComp(IUnit owner, IUnit caster, ISkillActor actor, long code)
    {
      // The as-cast turns an entry of the wrong spec type into null instead of throwing. That case
      // is handled the same way as a missing code.
      SpecSkillOnActiveInfo info = Singleton<CorgiStaticData>.Instance.GetData("skillOnActiveInfo", code) as SpecSkillOnActiveInfo;
      // CreateActiveSkillComp is public and does not depend on CreateSkillComp having run IsExist
      // first. When it is called directly with an unknown code, this test is the only guard before
      // effectType is read.
      if (info == null)
      {
        DebugUtils.Assert(false);
        return null;
      }

      // Each branch ends in a return, and effectType holds a single value, so at most one branch
      // runs and the order of these tests does not change the result. The declared return type
      // means every class built below must be assignable to ActiveSkillComp, and this first branch
      // builds the base class itself.
      if (info.effectType == ActiveEffectType.Active)
      {
        // The object is constructed first and initialised from the code second. A component whose
        // init fails is dropped rather than handed back half set up.
        ActiveSkillComp newComp = new ActiveSkillComp(owner, caster, actor);
        // InitObject gets only the code that chose this branch; info is not passed on. Whatever
        // the component needs from the data is therefore found through the code alone.
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // Every branch from here on repeats the Active pattern: construct with owner, caster and
      // actor, initialise from the code, and give null after the assert if init fails. Only the
      // class and enum value differ, so adding an effect means copying one block and changing
      // those two names.
      if (info.effectType == ActiveEffectType.InstantDamage)
      {
        DamageSkillComp newComp = new DamageSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.InstantHeal)
      {
        HealSkillComp newComp = new HealSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // InstantAggro builds AggroSkillComp, a skill effect. This is a different class from
      // AggroSkillTargetComp, the target selector that picks a monster owner's aggro target, even
      // though the names are close.
      if (info.effectType == ActiveEffectType.InstantAggro)
      {
        AggroSkillComp newComp = new AggroSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DrainHPDamagePercent)
      {
        DrainHPDamagePercentSkillComp newComp = new DrainHPDamagePercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // Resurrection is carried out by ReviveSkillComp, so search by class name when tracing it.
      if (info.effectType == ActiveEffectType.Resurrection)
      {
        ReviveSkillComp newComp = new ReviveSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // DispelBuff and DispelDebuff build the same class with the same constructor arguments.
      // DispelSkillComp can only tell them apart through what InitObject reads for this code.
      if (info.effectType == ActiveEffectType.DispelBuff)
      {
        DispelSkillComp newComp = new DispelSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DispelDebuff)
      {
        DispelSkillComp newComp = new DispelSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DispelContinuous)
      {
        // DispelContinuous, DispelSelfContinuous and DispelOwnContinuous each get their own class.
        // This differs from the buff and debuff dispels above, which share DispelSkillComp.
        DispelContinuousSkillComp newComp = new DispelContinuousSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DispelSelfContinuous)
      {
        DispelSelfContinuousSkillComp newComp = new DispelSelfContinuousSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DispelOwnContinuous)
      {
        DispelOwnContinuousSkillComp newComp = new DispelOwnContinuousSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DispelMez)
      {
        DispelMezSkillComp newComp = new DispelMezSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // The factory reads nothing from info except effectType. Any amount or percentage these
      // percent-based classes use is therefore not passed in here.
      if (info.effectType == ActiveEffectType.HealMaxHPPercent)
      {
        HealMaxHPPercentSkillComp newComp = new HealMaxHPPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.RestoreCurPowerPercent)
      {
        RestoreCurPowerPercentSkillComp newComp = new RestoreCurPowerPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.HealDamagePercent)
      {
        HealDamagePercentSkillComp newComp = new HealDamagePercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.InstantKill)
      {
        // InstantKill maps to KillSkillComp. The Instant prefix is dropped from the class name, as
        // it is for InstantDamage and InstantHeal above.
        KillSkillComp newComp = new KillSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // Aggro_Percent builds ReduceAggroPercentSkillComp, and Aggro_Target below builds
      // AggroCurTargetSkillComp. The class names do not echo the enum names.
      if (info.effectType == ActiveEffectType.AggroPercent)
      {
        ReduceAggroPercentSkillComp newComp = new ReduceAggroPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.AggroPercentOnMe)
      {
        // AggroPercentOnMe keeps its enum name in its class name, unlike AggroPercent just above
        // it.
        AggroPercentOnMeSkillComp newComp = new AggroPercentOnMeSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.AggroCurTarget)
      {
        AggroCurTargetSkillComp newComp = new AggroCurTargetSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // ReduceCooldown, ReduceCooldownAll and ReduceCooldownSelf map one to one onto classes with
      // matching names. ResetCooldown below also has its own class, so changing one cooldown
      // effect here does not affect the others.
      if (info.effectType == ActiveEffectType.ReduceCooldown)
      {
        ReduceCooldownSkillComp newComp = new ReduceCooldownSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.ReduceCooldownAll)
      {
        ReduceCooldownAllSkillComp newComp = new ReduceCooldownAllSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.ReduceCooldownSelf)
      {
        ReduceCooldownSelfSkillComp newComp = new ReduceCooldownSelfSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.ResetCooldown)
      {
        ResetCooldownSkillComp newComp = new ResetCooldownSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.ReflectDamage)
      {
        ReflectDamageSkillComp newComp = new ReflectDamageSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // ResetAggroList and SwitchAggro each get a dedicated class. The factory does not touch any
      // aggro list itself; it only constructs the component and runs InitObject.
      if (info.effectType == ActiveEffectType.ResetAggroList)
      {
        ResetAggroListSkillComp newComp = new ResetAggroListSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.SwitchAggro)
      {
        SwitchAggroSkillComp newComp = new SwitchAggroSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // RestorePower and RestorePowerRegenPercent are separate effect types with separate classes.
      // RestoreCurPowerPercent above is a third one, so data authors must choose among three
      // power-restore types.
      if (info.effectType == ActiveEffectType.RestorePower)
      {
        RestorePowerSkillComp newComp = new RestorePowerSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.RestorePowerRegenPercent)
      {
        RestorePowerRegenPercentSkillComp newComp = new RestorePowerRegenPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.ConsumePower)
      {
        ConsumePowerSkillComp newComp = new ConsumePowerSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // DamageCurHPPercent, DamageMaxHPPercent and DamageCurPowerPercent each pick a class named
      // after the enum value. DamageSkillOutput further down has its own class too.
      if (info.effectType == ActiveEffectType.DamageCurHPPercent)
      {
        DamageCurHPPercentSkillComp newComp = new DamageCurHPPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DamageMaxHPPercent)
      {
        DamageMaxHPPercentSkillComp newComp = new DamageMaxHPPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DamageCurPowerPercent)
      {
        DamageCurPowerPercentSkillComp newComp = new DamageCurPowerPercentSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.Interrupt)
      {
        InterruptSkillComp newComp = new InterruptSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.Infection)
      {
        InfectionSkillComp newComp = new InfectionSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.DamageSkillOutput)
      {
        DamageSkillOutputSkillComp newComp = new DamageSkillOutputSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == ActiveEffectType.HealSkillOutput)
      {
        HealSkillOutputSkillComp newComp = new HealSkillOutputSkillComp(owner, caster, actor);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }

      // Reached for any effectType that has no branch above.
      DebugUtils.Assert(false);
      // The result is null, not a fallback ActiveSkillComp, even though the Active branch above
      // could construct one for any code.
      return null;
    }

    /// <summary>
    /// Builds a passive effect for a caster's skill instance. Passive components take the caster
    /// and the SkillInst rather than owner, caster and actor. An init failure or an effect type
    /// with no branch gives null.
    /// </summary>
    public static PassiveSkillComp CreatePassiveSkillComp(IUnit caster, SkillInst skillInst, long code)
    {
      // The same as-cast rule applies as on the active path: an entry of the wrong spec type is
      // treated like a missing code.
      SpecSkillOnPassiveInfo info = Singleton<CorgiStaticData>.Instance.GetData("skillOnPassiveInfo", code) as SpecSkillOnPassiveInfo;
      // CreateSkillComp never calls this method. This null test is therefore the only check that
      // the code belongs to the passive table and holds a SpecSkillOnPassiveInfo.
      if (info == null)
      {
        DebugUtils.Assert(false);
        return null;
      }

      // As on the active side, each branch returns, so one effectType yields at most one class,
      // and every class must be assignable to PassiveSkillComp. Passive constructors take caster
      // and skillInst, and no owner or actor exists on this path.
      if (info.effectType == PassiveEffectType.Stat)
      {
        StatPassiveComp newComp = new StatPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Enhance)
      {
        // Enhance is the only passive built through a static factory on its own class instead of a
        // constructor. InitObject(code) still runs here after that factory returns.
        EnhancePassiveComp newComp = EnhancePassiveComp.CreatePassiveComp(caster, skillInst, code);
        // The code is passed twice, once to EnhancePassiveComp.CreatePassiveComp and again to
        // InitObject, so both steps receive the same code.
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.DisableEnhance)
      {
        DisableEnhancePassiveComp newComp = new DisableEnhancePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.DisableTarget)
      {
        DisableTargetPassiveComp newComp = new DisableTargetPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Duration)
      {
        DurationPassiveComp newComp = new DurationPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.MezGrade)
      {
        // MezGrade, Mez, EnableMez and IgnoreStatMezResist are four distinct effect types, each
        // with its own class. Changing how one mez passive is built here leaves the others
        // untouched.
        MezGradePassiveComp newComp = new MezGradePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Barrier)
      {
        BarrierPassiveComp newComp = new BarrierPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Mez)
      {
        MezPassiveComp newComp = new MezPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }

      // Taunt is built like the other passives, from caster and skillInst alone. Nothing about the
      // units it affects is passed in by the factory.
      if (info.effectType == PassiveEffectType.Taunt)
      {
        TauntPassiveComp newComp = new TauntPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Targeting)
      {
        TargetingPassiveComp newComp = new TargetingPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.IgnoreArmor)
      {
        IgnoreArmorPassiveComp newComp = new IgnoreArmorPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.IgnoreInitial)
      {
        IgnoreInitialPassiveComp newComp = new IgnoreInitialPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Immune)
      {
        ImmunePassiveComp newComp = new ImmunePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }

      // HoldTarget and AdditionalAttackToHoldTarget further down are separate effect types with
      // separate classes. A skill that needs both is built as two passive components.
      if (info.effectType == PassiveEffectType.HoldTarget)
      {
        HoldTargetPassiveComp newComp = new HoldTargetPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.AdditionalSkillComp)
      {
        AdditionalSkillCompPassiveComp newComp = new AdditionalSkillCompPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // PowerCost builds ReducePowerCostPassiveComp, so search by that class name when tracing
      // this effect.
      if (info.effectType == PassiveEffectType.PowerCost)
      {
        ReducePowerCostPassiveComp newComp = new ReducePowerCostPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.SaveFromDeath)
      {
        SaveFromDeathPassiveComp newComp = new SaveFromDeathPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.EnableMez)
      {
        EnableMezPassiveComp newComp = new EnableMezPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }

      if (info.effectType == PassiveEffectType.SwitchAttack)
      {
        SwitchAttackPassiveComp newComp = new SwitchAttackPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // CloneAction and ClonePassiveTargetSkill below are distinct effect types, each with its own
      // class.
      if (info.effectType == PassiveEffectType.CloneAction)
      {
        CloneActionPassiveComp newComp = new CloneActionPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Unique)
      {
        UniquePassiveComp newComp = new UniquePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // TransferDamage and TransferHeal are built by two separate classes, one for each enum
      // value.
      if (info.effectType == PassiveEffectType.TransferDamage)
      {
        TransferDamagePassiveComp newComp = new TransferDamagePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.TransferHeal)
      {
        TransferHealPassiveComp newComp = new TransferHealPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // AccDamageOnBattle builds AccDamageOnExitPassiveComp, and AccDamageMaxHP below builds
      // AccDamageHPPercentPassiveComp. The class names do not echo the enum names.
      if (info.effectType == PassiveEffectType.AccumulateDamage)
      {
        AccDamageOnExitPassiveComp newComp = new AccDamageOnExitPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.AccDamageHP)
      {
        AccDamageHPPercentPassiveComp newComp = new AccDamageHPPercentPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      // Amount and Salvation follow the shared pattern: construct from caster and skillInst,
      // initialise from the code, and give null on failure.
      if (info.effectType == PassiveEffectType.Amount)
      {
        AmountPassiveComp newComp = new AmountPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.Salvation)
      {
        SalvationPassiveComp newComp = new SalvationPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.AdditionalAttackToHoldTarget)
      {
        AdditionalAttackToHoldTargetPassiveComp newComp = new AdditionalAttackToHoldTargetPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.ClonePassiveTargetSkill)
      {
        ClonePassiveTargetSkillPassiveComp newComp = new ClonePassiveTargetSkillPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.ChangeActionWaste)
      {
        ChangeActionWastePassiveComp newComp = new ChangeActionWastePassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          // Unlike most branches, an init failure here returns null with no assert call before it.
          // The caller still receives null.
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.ChangeCastingTurn)
      {
        ChangeCastingTurnPassiveComp newComp = new ChangeCastingTurnPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          // As with ChangeActionWaste above, a failed init gives null without the assert call.
          return null;
        }
        return newComp;
      }
      if (info.effectType == PassiveEffectType.IgnoreStatMezResist)
      {
        IgnoreStatMezResistPassiveComp newComp = new IgnoreStatMezResistPassiveComp(caster, skillInst);
        if (!newComp.InitObject(code))
        {
          DebugUtils.Assert(false);
          return null;
        }
        return newComp;
      }

      // Reached when effectType matches none of the passive branches. There is no fallback class,
      // so the caller gets null.
      DebugUtils.Assert(false);
      return null;
    }

    /// <summary>
    /// All continuous codes share one class, ContinuousSkillComp, with no switch on effect type.
    /// Anything specific to the code is set up by its InitObject. This builder always returns a new
    /// object and never returns null.
    /// </summary>
    public static ISkillComp CreateContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor, long code)
    {
      // Built with the same owner, caster and actor triple as the active components, so a
      // continuous effect keeps owner and caster as separate units.
      var newComp = new ContinuousSkillComp(owner, caster, actor);
      newComp.InitObject(code);
      return newComp;
    }
  }
}
