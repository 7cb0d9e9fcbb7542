/*
 * Passive skill log node whose floating text is the component's on-event text. GetSCT returns null
 * when the component is not a PassiveSkillComp, so nothing is shown.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic {
	[Serializable]
	public class PassiveOnEventLogNode : PassiveSkillCompLogNode {
		public PassiveOnEventLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType, skillComp, target) {
		}

		public override String GetSCT() {
			PassiveSkillComp comp = SkillComp as PassiveSkillComp;
			if (comp == null) {
				return null;
			}
			return comp.GetSCTOnEvent();
		}
	}
}
