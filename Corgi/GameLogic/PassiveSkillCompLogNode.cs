/*
 * Log node for a passive skill component that plays its hit effect and then its floating text. The
 * text comes from the virtual GetSCT, so subclasses can change where it is taken from.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic {
	[Serializable]
	public class PassiveSkillCompLogNode : SkillCompLogNode {
		protected SkillOutputPassive _output;

		/// <summary>
		/// Takes the component and target from output, so output must be non-null; the other
		/// constructor leaves _output null.
		/// </summary>
		public PassiveSkillCompLogNode(DungeonLogType logType, SkillOutputPassive output) : base(logType, output.SkillComp, output.Target) {
			_output = output;
		}

		public PassiveSkillCompLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType, skillComp, target) {
			_output = null;
		}

		/// <summary>
		/// fRet copies nodeDelay before the base call can advance it, so the text starts at the
		/// original time. The result is the later of the effect delay and node delay, plus
		/// SCT_SHOW_INTERVAL when text is shown.
		/// </summary>
		public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay) {
			float fRet = nodeDelay;
			float delay = base.ProcessLogNodeEffect(manager, ref nodeDelay);
			string sct = GetSCT();

			if (_targetIndex != -1 && sct != null) {
				TextUIMessage msg = new TextUIMessage(TextUIType.Info, sct);
				base.ProcessLogNodeText(manager, msg, _logType, ref fRet);
				delay += CorgiConst.SCT_SHOW_INTERVAL;
			}

			return delay;
		}

		public virtual String GetSCT() {
			PassiveSkillComp comp = SkillComp as PassiveSkillComp;
			if (comp == null) {
				return null;
			}
			return comp.GetSCT();
		}
	}
}
