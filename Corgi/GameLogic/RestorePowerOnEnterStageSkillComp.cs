/*
 * Tops up a living caster's power by a fixed tenth of its maximum and logs the restore. It reports
 * no effect objects.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;


namespace Corgi.GameLogic
{
    [Serializable]
	public class RestorePowerOnEnterStageSkillComp : RestorePowerSkillComp
	{
        /// <summary>
        /// The fraction of MaxPower restored per call.
        /// </summary>
        private float stageRestorePower = 0.1f;

        public RestorePowerOnEnterStageSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                // Returns null instead of a list, so this comp carries no effect objects.
                return null;
            }
        }

        //---------------------------------------------------------------------
        
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // 자신이 살아있을경우만;
            if (!Caster.IsAlive())
                return false;

            if (Caster.CurPower < Caster.MaxPower)
            {
                // Truncated to int, so a MaxPower of 855 gives 85.
                int amount =(int)(Caster.MaxPower * stageRestorePower);

                Caster.ChangePower(amount);

                // The output only feeds the log. Power goes to the caster directly rather than
                // through ApplyRestorePower.
                var output = CreateSkillOutput(target);

                output.Amount = amount;

                RestorePowerSkillCompLogNode skillCompLogNode = new RestorePowerSkillCompLogNode(DungeonLogType.RestorePower, output);
                logNode.AddResult(skillCompLogNode);
            }

            // Returns true even when power was already full and nothing was restored.
            return true;
        }
    }
}
