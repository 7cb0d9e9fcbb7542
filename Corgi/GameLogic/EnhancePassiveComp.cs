/*
 * Applies one passive's share of an enhancement calculation. Load reads the enhance type from
 * param0 and a stat change type from param1. GetEnhanceValue then adds to three running totals
 * passed by ref, but only when the caller asks for that same enhance type. The stat change type
 * picks the formula: a positive value adds to percentPlus, a negative one multiplies percentMinus
 * once per stack, and the Pro and generic branches also add to absValue. CreatePassiveComp builds
 * and initializes an instance from the "skillOnPassiveInfo" table. GetSCTKey and GetPassiveSCT
 * produce a key and colored floating text for it.
 */
namespace Corgi.GameLogic
{
    using System.Collections.Generic;

    [System.Serializable]
    public class EnhancePassiveComp : PassiveSkillComp
    {
        #region field
        /// <summary>
        /// Set from param0 in Load; GetEnhanceValue contributes nothing unless the requested
        /// enhance type equals this.
        /// </summary>
        private EnhanceType _enhanceType = EnhanceType.None;
        /// <summary>
        /// Set from param1 in Load; selects which formula GetEnhanceValue applies.
        /// </summary>
        private StatChangeType _statChangeType = StatChangeType.None;
        /// <summary>
        /// Filled by Load. Each entry is turned into a StatType by its enum name in
        /// GetEnhanceValue, so each needs a StatType member with the same name, or Enum.Parse
        /// throws.
        /// </summary>
        private List<StatChangeType> _masteryOptionStatList = new List<StatChangeType>();


        #endregion


        #region public function
        public EnhancePassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public EnhanceType EnhanceType
        {
            get
            {
                return _enhanceType;
            }
        }

        public StatChangeType StatChangeType
        {
            get
            {
                return _statChangeType;
            }
        }

        /// <summary>
        /// Reads param3 as a float; GetEnhanceValue does not use it and uses param2 instead.
        /// </summary>
        public float RefValue
        {  get
            {
                return (float)_spec.param3;
            }
        }


        /// <summary>
        /// If the base load fails, returns false before either enum is parsed, leaving both at
        /// None.
        /// </summary>
        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _enhanceType = (EnhanceType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(EnhanceType), _spec.param0);
            _statChangeType = (StatChangeType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param1);

            // These eight stats send GetEnhanceValue to the mastery branch. HP, Luck, Crit and Pro
            // are tested earlier in the chain, so the list only matters for other stat types.
            _masteryOptionStatList.Add(StatChangeType.Pow);
            _masteryOptionStatList.Add(StatChangeType.Gui);
            _masteryOptionStatList.Add(StatChangeType.Def);
            _masteryOptionStatList.Add(StatChangeType.Res);
            _masteryOptionStatList.Add(StatChangeType.Men);
            _masteryOptionStatList.Add(StatChangeType.Spe);
            _masteryOptionStatList.Add(StatChangeType.Tec);
            _masteryOptionStatList.Add(StatChangeType.CritPow);

            return true;
        }

        /// <summary>
        /// Returns false and leaves all three totals untouched when enhanceType differs from this
        /// component's type; otherwise returns true after adding its share. Contributions scale
        /// linearly with StackCount when added to percentPlus, and compound per stack when
        /// multiplied into percentMinus.
        /// </summary>
        public override bool GetEnhanceValue(EnhanceType enhanceType, ref float absValue, ref float percentPlus, ref float percentMinus)
        {
            if (enhanceType == _enhanceType)
            {
                // Scales with the target's missing HP as a whole percent. For example, MaxHP 1000
                // and CurHP 600 give hp 40; with param2 50 and 2 stacks, percentPlus grows by 40 *
                // (0.5 * 2) = 40.
                if (_statChangeType == StatChangeType.HP)
                {
                    int curHP = SkillInst.Target.CurHP;
                    int MaxHP = SkillInst.Target.MaxHP;
                    // The int cast truncates. For example, MaxHP 1000 and CurHP 999 give 0.1,
                    // which becomes 0, so the hp > 0 test below adds nothing.
                    int hp = (int)(((float)(MaxHP - curHP) / MaxHP) * 100);

                    if (hp > 0)
                    {
                        // A param2 of zero or less takes the multiplying path. For example, param2
                        // -1 with hp 40 gives a factor of 1 - 0.4 = 0.6 per stack, so 2 stacks
                        // leave percentMinus at 0.36 of its value. A param2 of 0 gives a factor of
                        // 1, which changes nothing.
                        if (_spec.param2 > 0)
                        {
                            percentPlus += hp * (((float)_spec.param2 / 100f) * StackCount);
                        }
                        else
                        {
                            for (int i = 0; i < StackCount; ++i)
                            {
                                percentMinus = percentMinus * (1f + (hp * (float)_spec.param2 / 100f));
                            }
                        }
                    }
                }
                else if (_statChangeType == StatChangeType.Luck)
                {
                    // A negative luck rating is clamped to 0, so it can neither add nor shrink
                    // anything. For example, luck 50 with param2 20 and 3 stacks adds 50 * (0.2 *
                    // 3) / 100 = 0.3 to percentPlus.
                    int luck = SkillInst.Target.LuckRating;
                    if (luck < 0)
                    {
                        luck = 0;
                    }

                    float luckValue = (float)_spec.param2 / 100f;
                    if (_spec.param2 > 0)
                    {
                        percentPlus += luck * (luckValue * StackCount) / 100;
                    }
                    else
                    {
                        for (int i = 0; i < StackCount; ++i)
                        {
                            percentMinus = percentMinus * (1f + (luck * luckValue / 100));
                        }
                    }
                }
                else if (_statChangeType == StatChangeType.Crit)
                {
                    // Same shape as the Luck branch but reads the target's CritRating. For
                    // example, crit 40 with param2 50 and 1 stack adds 40 * 0.5 / 100 = 0.2.
                    int crit = SkillInst.Target.CritRating;
                    if (crit < 0)
                    {
                        crit = 0;
                    }

                    float critValue = (float)_spec.param2 / 100f;
                    if (_spec.param2 > 0)
                    {
                        percentPlus += crit * (critValue * StackCount) / 100;
                    }
                    else
                    {
                        for (int i = 0; i < StackCount; ++i)
                        {
                            percentMinus = percentMinus * (1f + (crit * critValue / 100));
                        }
                    }
                }
                else if (_statChangeType == StatChangeType.Pro)
                {
                    // Unlike the HP, Luck and Crit branches, this reads the caster's SpellPower
                    // rather than the target's stats, and never touches either percent total.
                    int pro = SkillInst.Caster.SpellPower;

                    // This branch adds to absValue. BaseAbsolute 10,
                    // SpellPower 30, param2 2 and 2 stacks add 20 + 30 * 4 = 140.
                    absValue = absValue + BaseAbsolute * StackCount;
                    absValue = absValue + (pro * ((float)_spec.param2 * StackCount));
                }
                else if (_masteryOptionStatList.Contains(_statChangeType) && SkillInst.Caster.UnitType == UnitType.Character)
                {
                    // Reached only when the caster's UnitType is Character. A caster of another
                    // type with a listed stat skips this branch and falls through to the generic
                    // branch below.
                    Character unit = SkillInst.Caster as Character;
                    // Maps the StatChangeType to the StatType of the same name, for example
                    // StatChangeType.Def to StatType.Def.
                    StatType statType = (StatType)System.Enum.Parse(typeof(StatType), _statChangeType.ToString());
                    float statBonus = unit.GetStatProb(statType);
                    float refValue = (float)_spec.param2 / 100f;

                    // A stat bonus of exactly 0 adds nothing. A negative bonus compounds per
                    // stack; for example, statBonus -20 with param2 50 gives 1 + (-20 * 0.5 / 100)
                    // = 0.9 per stack.
                    if (statBonus > 0f)
                    {
                        percentPlus = percentPlus + (statBonus * (refValue * StackCount) / 100);
                    }
                    else if (statBonus < 0f)
                    {
                        for (int i = 0; i < StackCount; ++i)
                        {
                            percentMinus = percentMinus * (1f + (statBonus * refValue / 100));
                        }
                    }
                }
                else
                {
                    // The generic branch always adds BaseAbsolute per stack. A BasePercent of 0
                    // falls into the loop with a factor of 1 and so changes nothing. For example,
                    // BasePercent -25 with 2 stacks multiplies percentMinus by 0.75 twice, leaving
                    // 0.5625 of it.
                    absValue = absValue + BaseAbsolute * StackCount;

                    if (BasePercent > 0f)
                    {
                        percentPlus = percentPlus + ((float)BasePercent / 100f) * StackCount;
                    }
                    else
                    {
                        for (int i = 0; i < StackCount; ++i)
                        {
                            percentMinus = percentMinus * (1f + ((float)BasePercent / 100f));
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            // Runs after whichever branch applied, and zeroes the totals as a whole, including
            // amounts other components already added through the same refs; percentPlus is left as
            // it is.
            if(_enhanceType == EnhanceType.CantAttack)
            {
                absValue = 0;
                percentMinus = 0;
            }

            return true;
        }

        /// <summary>
        /// Returns null, after a debug assert, when the code has no entry in the
        /// "skillOnPassiveInfo" table or when InitObject on the new component fails.
        /// </summary>
        public static EnhancePassiveComp CreatePassiveComp(IUnit caster, SkillInst skillInst, long code)
        {
            Corgi.Spec.SpecSkillOnPassiveInfo onPassive = Singleton<CorgiStaticData>.Instance.GetData("skillOnPassiveInfo", code) as Corgi.Spec.SpecSkillOnPassiveInfo;
            if (onPassive == null)
            {
                DebugUtils.Assert(false);
                return null;
            }

            EnhanceType enhanceType = (EnhanceType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(EnhanceType), onPassive.param0);

            EnhancePassiveComp comp = new EnhancePassiveComp(caster, skillInst);
            if (!comp.InitObject(code))
            {
                DebugUtils.Assert(false);
                return null;
            }

            return comp;
        }
        #endregion


        #region protected function
        /// <summary>
        /// Returns null when SCT is hidden, the key is null, or no SCT string exists for the key.
        /// Otherwise it wraps the text in green when SCTPositive is set, or scarlet when it is not,
        /// with a sign placed after the text and before the closing color tag.
        /// </summary>
        protected override string GetPassiveSCT(string key)
        {
            if (!SCTVisible || key == null)
            {
                return null;
            }

            string strValue = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.SCT, key);
            if (strValue == null)
            {
                return null;
            }

            // The sign is "+" when either base value is positive; when both are zero or negative
            // it is "-".
            if (BaseAbsolute > 0 || BasePercent>0)
            {
                if (SCTPositive)
                {
                    strValue = CorgiString.Format("{0}{1}+{2}", CorgiColor.BBC_COLOR_GREEN, strValue, CorgiColor.BBC_COLOR_END);
                }
                else
                {
                    strValue = CorgiString.Format("{0}{1}+{2}", CorgiColor.BBC_COLOR_SCARLET, strValue, CorgiColor.BBC_COLOR_END);
                }
            }
            else
            {
                if (SCTPositive)
                {
                    strValue = CorgiString.Format("{0}{1}-{2}", CorgiColor.BBC_COLOR_GREEN, strValue, CorgiColor.BBC_COLOR_END);
                }
                else
                {
                    strValue = CorgiString.Format("{0}{1}-{2}", CorgiColor.BBC_COLOR_SCARLET, strValue, CorgiColor.BBC_COLOR_END);
                }
            }

            return strValue;
        }

        /// <summary>
        /// Builds the key from the enum name, for example EnhanceType.CantAttack gives
        /// "Enhance_CantAttack".
        /// </summary>
        public override string GetSCTKey()
        {
            string key = CorgiString.Format("Enhance_{0}", _enhanceType.ToString());
            return key;
        }
        #endregion


        #region private function
        #endregion
    }
}
