/*
 * Passive skill log node for per-turn triggers that shows only the on-turn floating text.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic {
	[Serializable]
	public class PassiveOnTurnLogNode : PassiveSkillCompLogNode {
		public PassiveOnTurnLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType, skillComp, target) {
		}

		/// <summary>
		/// Skips the base hit effect and returns just the added delay: SCT_SHOW_INTERVAL when a
		/// target index is set and text exists, otherwise 0. The text is timed from a copy of
		/// nodeDelay, so the caller's value is not moved.
		/// </summary>
		public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay) {
			float fRet = nodeDelay;
			float delay = 0.0f;
			string sct = GetSCT();

			if (_targetIndex != -1 && sct != null) {
				TextUIMessage msg = new TextUIMessage(TextUIType.Info, sct);
				base.ProcessLogNodeText(manager, msg, _logType, ref fRet);
				delay += CorgiConst.SCT_SHOW_INTERVAL;
			}

			return delay;
		}

		public override String GetSCT() {
			PassiveSkillComp comp = SkillComp as PassiveSkillComp;
			if (comp == null) {
				return null;
			}
			return comp.GetSCTOnTurn();
		}
	}
}
