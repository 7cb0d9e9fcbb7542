/*
 * Combat log node that records an event type for one unit, along with a fallback action input
 * whose action index is -1.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic {
	[Serializable]
	public class EventLogNode : CombatLogNode {
		private CombatEventType _eventType;
		private IUnit _unit;
		private ActionInput _actionInput;

		/// <summary>
		/// unit must be non-null, since its UnitIndex is read here.
		/// </summary>
		public EventLogNode(DungeonLogType logType, CombatEventType eventType, IUnit unit, ISkillActor skillActor) : base(logType) {
			_eventType = eventType;
			_unit = unit;
			_actionInput = new ActionInput(unit, -1, unit.UnitIndex, skillActor);
		}

		/// <summary>
		/// Prefers the parent's action input when it refers to a real action (an index other than
		/// -1), so event nodes under an action report that action. Otherwise the node's own input
		/// is returned.
		/// </summary>
		public override ActionInput ActionInput {
			get {
				if (Parent != null && Parent.ActionInput != null && Parent.ActionInput.ActionIndex != -1) {
					return Parent.ActionInput;
				}

				return _actionInput;
			}
		}

		public override float ProcessEffect(ICombatUIInterface manager, ref float nodeDelay, int depthCount) {
			float result = base.ProcessEffect(manager, ref nodeDelay, depthCount);

			return result;
		}
	}
}
