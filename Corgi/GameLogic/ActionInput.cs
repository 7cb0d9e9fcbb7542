/*
 * Holds one combat action choice: the acting unit, an optional skill actor, and integer action,
 * target, unit and value fields, where -1 means unset. Load fills the integer fields from JSON
 * keys "action", "target", "value" and "unit", and Serialize writes them back. CheckTargetAlive
 * resolves the target index through the DungeonManager singleton.
 */
using UnityEngine;


namespace Corgi.GameLogic
{
    [System.Serializable()]
    public class ActionInput
    {
        // input
        private IUnit _unit;
        private ISkillActor _skillActor;

        private int _actionIndex;
        private int _targetIndex;
        private int _unitIndex;
        private int _value;

        public IUnit Actor {
            get { return _unit; }
        }

        public UnitType UnitType {
            get { return _unit.UnitType; }
        }

        public ISkillActor SkillActor {
            get { return _skillActor; }
        }

        public int ActionIndex {
            get { return _actionIndex; }
        }

        public int TargetIndex {
            get { return _targetIndex; }
        }

        public int UnitIndex {
            get { return _unitIndex; }
        }

        public int Value {
            get { return _value; }
        }

        /// <summary>
        /// Actor-only input: every index and the value start at -1, so no action or target counts
        /// as chosen, and the skill actor stays null.
        /// </summary>
        public ActionInput(IUnit unit) {
            _unit = unit;
            _actionIndex = -1;
            _targetIndex = -1;
            _unitIndex = -1;
            _value = -1;
        }

        /// <summary>
        /// The unit index is taken from the unit when it is built; with a null unit it stays -1.
        /// </summary>
        public ActionInput(IUnit unit, int actionIndex, int targetIndex, ISkillActor skillActor = null) {
            _unit = unit;
            _actionIndex = actionIndex;
            _targetIndex = targetIndex;
            _skillActor = skillActor;
            _value = -1;
            _unitIndex = -1;
            if (_unit != null) {
                _unitIndex = _unit.UnitIndex;
            }
        }

        /// <summary>
        /// Input without a unit or skill actor, with the unit index unset at -1; the value is kept
        /// as given.
        /// </summary>
        public ActionInput(int actionIndex, int targetIndex, int value) {
            _actionIndex = actionIndex;
            _targetIndex = targetIndex;
            _unitIndex = -1;
            _value = value;
        }

        public void ChangeTarget(int targetIndex) {
            _targetIndex = targetIndex;
        }

        /// <summary>
        /// Gives false when the target index is negative, when no unit is found for it, or when
        /// that unit is not alive.
        /// </summary>
        public bool CheckTargetAlive() {
            IUnit targetUnit = null;
            if (_targetIndex >= 0)
            {
                targetUnit = Singleton<DungeonManager>.Instance.GetUnit(_targetIndex);
            }

            if (targetUnit != null && targetUnit.IsAlive())
                return true;
            return false;
        }

        /// <summary>
        /// A missing key leaves the current field unchanged, so defaults from the constructor
        /// survive, and the method returns true in every case.
        /// </summary>
        public bool Load(JSONObject json) {
            if (CorgiJson.IsValid(json, "action"))
                _actionIndex = CorgiJson.ParseInt(json, "action");

            if (CorgiJson.IsValid(json, "target"))
                _targetIndex = CorgiJson.ParseInt(json, "target");

            if (CorgiJson.IsValid(json, "value"))
                _value = CorgiJson.ParseInt(json, "value");

            if (CorgiJson.IsValid(json, "unit"))
                _unitIndex = CorgiJson.ParseInt(json, "unit");

            return true;
        }

        /// <summary>
        /// Action, target and unit are always written; the value is written only when it is not -1,
        /// so a value of -1 gives three fields. An exception from AddField is caught, and the
        /// fields added before it are still returned.
        /// </summary>
        public JSONObject Serialize() {
            JSONObject json = new JSONObject();
            try
            {
                json.AddField("action", _actionIndex);
                json.AddField("target", _targetIndex);
                json.AddField("unit", _unitIndex);

                if (_value != -1)
                    json.AddField("value", _value);
            }
            catch
            {
            }

            return json;
        }
    }
}
