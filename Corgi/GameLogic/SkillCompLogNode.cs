/*
 * Base combat log node for one skill component acting on a target. ProcessEffect records the
 * caster and target unit indices, which the effect, text and HP methods then pass to the combat
 * UI. A null component turns off combat messages and effect processing.
 */
using System;
using System.Text;
using Corgi.Spec;

namespace Corgi.GameLogic {
	[Serializable]
	public class SkillCompLogNode : CombatLogNode {
		ISkillComp _comp;
		protected IUnit _target;

        protected int _casterIndex = -1;
        protected int _targetIndex = -1;

        /// <summary>
        /// The indices stay -1 until ProcessEffect fills them.
        /// </summary>
        public SkillCompLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType) {
            _comp = skillComp;
            _target = target;
        }

		public IUnit Target {
			get { return _target; }
		}

		public ISkillComp SkillComp {
			get { return _comp; }
		}

		public ISkillActor SkillActor {
			get { return _comp.Actor; }
		}

		public override bool IsCombatMessage {
			get {
				if (_comp == null) {
					return false;
				}
				return _comp.IsCombatMessage;
			}
		}

	    public virtual void OnUpdate() { }

		/// <summary>
		/// _comp must be non-null here. Returns null when the component is not logged; otherwise it
		/// runs the OnUpdate hook and returns the combat-language template keyed by the converted
		/// log type name, or null if there is none.
		/// </summary>
		public override String GetDesc() {
			if (!_comp.IsCombatLog) {
				return null;
			}

			OnUpdate();

			String sFormatter = CorgiStaticStringData.Instance.GetString(LangStringType.combat, CorgiSpecHelper.ConvertToString(_logType.ToString()));

			if (sFormatter == null) {
				return null;
			}

			return sFormatter;
		}

        public override float ProcessEffect(ICombatUIInterface manager, ref float nodeDelay, int depthCount) {
            if(_comp == null) {
                return nodeDelay;
            }

            // ActiveSkillCompLogNode instances skip this step and keep their own indices; a
            // missing caster or target gives -1.
            if (!( this is ActiveSkillCompLogNode))
            {
                _casterIndex = (_comp.Caster == null) ? -1 : _comp.Caster.UnitIndex;
                _targetIndex = (_target == null) ? -1 : _target.UnitIndex;
            }

            return base.ProcessEffect(manager, ref nodeDelay, depthCount);
        }

        /// <summary>
        /// Applies the HP change to the target index only.
        /// </summary>
        public override void ProcessLogNodeHPUpdate(ICombatUIInterface manager, int amount, DungeonLogType logType, float nodeDelay)
        {
            manager.UpdateUnitHP(_targetIndex, logType, amount, nodeDelay);
        }

        /// <summary>
        /// The effect call may advance nodeDelay through ref; the method returns the later of that
        /// value and the effect's own delay.
        /// </summary>
        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay) {
            System.Collections.Generic.List<SpecSkillEffectObjectInfo> pEffectObjectList = _comp.EffectList;
            float fEffectDelay = manager.ShowSkillEffect(pEffectObjectList, _casterIndex, _targetIndex, ref nodeDelay, EffectType.HIT);

            return Math.Max(nodeDelay, fEffectDelay);
        }

        public override void ProcessLogNodeText(ICombatUIInterface manager, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount = 0) {
            System.Collections.Generic.List<SpecSkillEffectObjectInfo> pEffectObjectList = _comp.EffectList;
            manager.ShowSCT(pEffectObjectList, _casterIndex, _targetIndex, msg, logType, ref nodeDelay, finalAmount);
        }
    }
}
