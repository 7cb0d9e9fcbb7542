// 다음 파일 참조
//    \Assets\Scripts\GameLogic\DamageSkillComp.cs

using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Reflects part of an incoming hit back as a new damage output.
    /// </summary>
    [Serializable]
    public class ReflectDamageSkillComp : DamageSkillComp
    {
        public ReflectDamageSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
        {
            var outputActive = output as SkillOutputActive;
            if (outputActive == null)
            {
                return false;
            }

            // Zero or negative incoming amounts, outputs from non-Skill actors, and hits from a
            // unit friendly to the owner are not reflected.
            if (outputActive.Amount <= 0)
            {
                return false;
            }

            if (!(outputActive.SkillActor is Skill))
            {
              return false;
            }

            if(outputActive.Caster.IsFriend(Owner)) 
            {
                return false;
            }

            // 반사되는 데미지는 원본 스킬에 사용된 공격력 및 마력수치 소비행으로 지정된 비율을 계산해서 나간다.
            // 원본 스킬 공격력/마력 소비량 * 지정비율 + 지정상수
            float reflectDamage = AmountAbsolute + outputActive.Amount * (AmountPercent / 100.0f);
            // For example, AmountAbsolute 20 and AmountPercent 50 on an incoming 300 give 20 + 150
            // = 170.
            if(reflectDamage <= 0)
                return false;

            SkillOutputActive copyOutput = CreateSkillOutput(target);
            copyOutput.Amount = reflectDamage;
            copyOutput.IgnoreEvent = true;

            // The copy ignores events and is passed with a null input to the inherited
            // output-based DoApply.
            return DoApply(copyOutput, null, logNode);
        }
    }
}
