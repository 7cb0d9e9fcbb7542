/*
 * Combat log node that pops a localized Counter floating text over the acting unit.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic {
	[Serializable]
	public class CounterLogNode : ActionLogNode {
		public CounterLogNode(DungeonLogType logType, IUnit unit, IAction action, ActionInput input) : base(logType, unit, action, input) {
		}

		public override string GetDesc() {
			return null;
		}

		/// <summary>
		/// Shows the text with ActionInput.UnitIndex as both source and target, falling back to
		/// "Counter" when the CounterRating string is missing or empty. The result is built from
		/// the incoming nodeDelay, copied before ShowSCT can change it. With nodeDelay 1.0 it
		/// returns 1.0 plus SCT_SHOW_INTERVAL; without a unit it shows nothing and returns
		/// nodeDelay.
		/// </summary>
		public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay) {
            float end = nodeDelay;
            float rDelay = nodeDelay;

            if (_unit != null){
                String counterRatingStr = CorgiStaticStringData.Instance.GetString(LangStringType.system, "CounterRating");
                if (String.IsNullOrEmpty(counterRatingStr) == true)
                {
                    counterRatingStr = "Counter";
                }

                TextUIMessage msg = new TextUIMessage(TextUIType.Info, counterRatingStr);

                manager.ShowSCT(null, ActionInput.UnitIndex, ActionInput.UnitIndex, msg, DungeonLogType.Counter, ref nodeDelay);

                rDelay += CorgiConst.SCT_SHOW_INTERVAL;
            }

            return rDelay;
		}
	}
}
