/*
 * Blocks one enhance type, read from param0, and supplies its floating combat text.
 * CheckDisableEnhance is a plain equality test against that type. GetSCTKey builds the text key
 * from the type, and GetPassiveSCT looks a key up and colours the result.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DisableEnhancePassiveComp : PassiveSkillComp
    {
        private EnhanceType _enhanceType = EnhanceType.None;

        public DisableEnhancePassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        public EnhanceType EnhanceType
        {
            get { return _enhanceType; }
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _enhanceType = (EnhanceType)CorgiSpecHelper.ParseEnum(typeof(EnhanceType), _spec.param0);

            return true;
        }

        public override bool CheckDisableEnhance(EnhanceType enhanceType)
        {
            // Only the exact loaded type is blocked, so with the default None a query for None
            // returns true.
            return (enhanceType == _enhanceType);
        }

        protected override string GetPassiveSCT(string key)
        {
            // Hidden text, a null key or a missing string all yield null.
            if (!SCTVisible || key == null)
                return null;

            string sctString = CorgiStaticStringData.Instance.GetString(LangStringType.SCT, key);
            if (sctString == null)
                return null;

            // Positive text is wrapped in green tags, and all other text in scarlet.
            if(SCTPositive)
            {
                sctString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_GREEN, sctString, CorgiColor.BBC_COLOR_END);
            }
            else
            {
                sctString = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_SCARLET, sctString, CorgiColor.BBC_COLOR_END);
            }

            return sctString;
        }

        public override string GetSCTKey()
        {
            // The enum is formatted by its name after the DisableEnhance_ prefix.
            string key = CorgiString.Format("DisableEnhance_{0}", _enhanceType);
            return key;
        }
    }
}
