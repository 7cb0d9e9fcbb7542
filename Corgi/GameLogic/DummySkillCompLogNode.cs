/*
 * Skill component log node with no component or target and an empty description and serialization;
 * SkillCompLogNode.ProcessEffect returns nodeDelay unchanged for it.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic {
	[Serializable]
	public class DummySkillCompLogNode : SkillCompLogNode {
		public DummySkillCompLogNode(DungeonLogType logType) : base(logType, null, null) {
		}

		public override String GetDesc() {
			return null;
		}

		protected override void SerializeNode(JSONObject jsonObject) {
		}
	}
}
