/*
 * Builds the Skill subclass for a skill code by reading the "skillInfo" spec and choosing the
 * class from its activate type. Relic items go through CreateRelic and soul stones through
 * CreateBySoulStone. Each path calls InitObject with the code and returns null, with an assert,
 * when that fails. Null also comes back for codes with no spec entry and for activate types a path
 * does not handle.
 */
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public static class SkillFactory
    {
        /// <summary>
        /// Only Active skills can come from a relic; any other type gives null without an assert.
        /// </summary>
        private static Skill CreateRelic(long skillCode, IUnit owner, RelicItem relic)
        {
            SpecSkillInfo skillInfo = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", skillCode) as SpecSkillInfo;
            if (skillInfo == null)
                return null;

            if(skillInfo.activateType == ActionActivateType.Active)
            {
                SkillActive active = new SkillActive(owner, relic);
                if(active.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return active;
            }

            return null;
        }

        /// <summary>
        /// Only Passive skills can come from a soul stone; any other type gives null without an
        /// assert.
        /// </summary>
        public static Skill CreateBySoulStone(long skillCode, IUnit owner, SoulStoneItem soulStoneItem)
        {
            SpecSkillInfo skillInfo = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", skillCode) as SpecSkillInfo;
            if (skillInfo == null)
                return null;

            if(skillInfo.activateType == ActionActivateType.Passive)
            {
                SkillPassive active = new SkillPassive(owner, soulStoneItem);
                if (active.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return active;
            }

            return null;

        }

        /// <summary>
        /// A relic takes precedence: when one is given, the skill book is ignored and only Active
        /// skills are built.
        /// </summary>
        public static Skill Create(long skillCode, IUnit owner, SkillBook skillbook = null, RelicItem relic = null)
        {
            if (relic != null)
                return CreateRelic(skillCode, owner, relic);

            SpecSkillInfo skillInfo = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", skillCode) as SpecSkillInfo;
            if (skillInfo == null)
                return null;

            // Mapping: Active to SkillActive, Passive to SkillPassive, Toggle to SkillToggle,
            // Channeling to SkillChanneling, and PassiveTiming or PassiveCasting to SkillBlank.
            if (skillInfo.activateType == ActionActivateType.Active)
            {
                SkillActive active = new SkillActive(owner, skillbook);
                if (active.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return active;
            }
            else if (skillInfo.activateType == ActionActivateType.Passive)
            {
                SkillPassive passive = new SkillPassive(owner, skillbook);
                if (passive.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return passive;
            }
            else if (skillInfo.activateType == ActionActivateType.Toggle)
            {
                SkillToggle toggle = new SkillToggle(owner, skillbook);
                if (toggle.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return toggle;
            }
            else if (skillInfo.activateType == ActionActivateType.Channeling)
            {
                SkillChanneling channeling = new SkillChanneling(owner, skillbook);
                if (channeling.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return channeling;
            }
            else if(skillInfo.activateType == ActionActivateType.PassiveTiming || skillInfo.activateType == ActionActivateType.PassiveCasting)
            {
                SkillBlank blank = new SkillBlank(owner, skillbook);
                if(blank.InitObject(skillCode) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }

                return blank;
            }

            // Any other activate type asserts and gives null.
            DebugUtils.Assert(false);
            return null;
        }
    }

}
