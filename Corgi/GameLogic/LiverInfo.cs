/*
 * Collects long counters named by LiverType and serializes them to JSON. LiverValue keeps one
 * counter map keyed by the enum name. LiverInfo holds one LiverValue for common data, one per
 * character id, one per stage code, and one per unit id within a stage, creating each lazily on
 * first write. GetJsonData writes every value after adding a per-type offset, under the keys
 * liver1 (common), liver2 (stages) and liver3 (characters).
 */
using System;
using UnityEngine;
using Corgi;
using System.Collections.Generic;

namespace Corgi.GameLogic {
    [Serializable]
    public class LiverValue
    {
        /// <summary>
        /// Keys are LiverType names produced by ToString(), which GetJsonData parses back with
        /// Enum.Parse when serializing.
        /// </summary>
        protected Dictionary<string, long> _info = new Dictionary<string, long>();

        public LiverValue() { }

        /// <summary>
        /// Offsets added by ConvertValue; each LiverType group gets one of these four.
        /// </summary>
        static long _may_morning = 12851;
        static long _saturday = 4185;
        static long _thursday = 136;
        static long _may_fourth = 192837;

        public void Clear()
        {
            _info.Clear();
        }

        /// <summary>
        /// Adds the group's offset, so a Local value of 10 is written as 10 + _may_fourth. Types
        /// not listed in the switch pass through unchanged.
        /// </summary>
        long ConvertValue(LiverType type, long val)
        {
            switch(type)
            {
                case LiverType.Local:
                    val += _may_fourth;
                    break;
                case LiverType.Dungeon:
                case LiverType.Difficulty:
                case LiverType.DungeonUpdatedCode:
                case LiverType.LastPlayedStageCode:
                case LiverType.LastPlayedRound:
                case LiverType.PlayerLevel:
                case LiverType.WorldTreeTop:
                case LiverType.WorldTreeDifficulty:
                case LiverType.WorldTreeMaxRound:
                case LiverType.WorldTreeRound:
                    val += _saturday;
                    break;
                case LiverType.Stage:
                case LiverType.TotalAttack:
                case LiverType.Black:
                case LiverType.Empty:
                case LiverType.NotTaken:
                case LiverType.NotTaken2:
                case LiverType.NotTaken3:
                    val += _may_morning;
                    break;
                case LiverType.Id:
                case LiverType.Name:
                case LiverType.SkillMax:
                case LiverType.NotTaken4:
                case LiverType.NotTaken5:
                    val += _thursday;
                    break;
            }

            return val;
        }

		public virtual void SetValue(LiverType type, long val) {
			string key = type.ToString();

			if (_info.ContainsKey(key)) {
				_info[key] = val;
			} else {
				_info.Add(key, val);
			}
		}

		/// <summary>
		/// Only ever raises a stored value: storing 7 over 9 keeps 9, while storing 7 over 5 gives
		/// 7. A missing key is simply set.
		/// </summary>
		public virtual void SetMaxValue(LiverType type, long val) {
			string key = type.ToString();

			if (_info.ContainsKey(key)) {
				if (_info[key] < val) {
					_info[key] = val;
				}
			} else {
				SetValue(type, val);
			}
		}

        /// <summary>
        /// A missing key starts at val, which gives the same result as adding to zero.
        /// </summary>
        public virtual void AddValue(LiverType type, long val) {
            string key = type.ToString();

            if(_info.ContainsKey(key))
            {
                _info[key] += val;
            } else {
                SetValue(type, val);
            }
        }

        public virtual bool Load(JSONObject json) {
            return true;
        }

		/// <summary>
		/// Returns a JSON object that maps each type name to its offset value. Any exception stops
		/// the loop and returns the fields added so far.
		/// </summary>
		public virtual JSONObject GetJsonData() {
            List<string> keyList = new List<string>(_info.Keys);
            JSONObject json = new JSONObject();
            long newValue = 0;

            try
            {
                foreach (KeyValuePair<string, long> pair in _info)
                {
                    LiverType type = (LiverType)Enum.Parse(typeof(LiverType), pair.Key, true);

                    newValue = ConvertValue(type, pair.Value);

                    json.AddField(pair.Key, newValue);
                }
            } catch { }
 

            return json;
		}
	}

    [Serializable]
    public class LiverInfo
    {
        const string KEY_COMMON = "liver1";
        const string KEY_STAGES = "liver2";
        const string KEY_CHARACTERS = "liver3";

        protected LiverValue _commonInfo = new LiverValue();
        protected Dictionary<string, LiverValue> _characterInfo = new Dictionary<string, LiverValue>();
        protected Dictionary<long, LiverValue> _stageInfo = new Dictionary<long, LiverValue>();

        /// <summary>
        /// For each stage code, holds counters for each unit id seen in that stage.
        /// </summary>
        protected Dictionary<long, Dictionary<string, LiverValue>> _unitInfoInStage = new Dictionary<long, Dictionary<string, LiverValue>>();

        public LiverInfo() { }

        /// <summary>
        /// Empties all four stores; the per-stage unit maps are dropped along with their outer
        /// dictionary.
        /// </summary>
        public void Clear()
        {
            _commonInfo.Clear();
            _characterInfo.Clear();
            _stageInfo.Clear();
            _unitInfoInStage.Clear();
        }

        public virtual bool Load(JSONObject json)
        {
            return true;
        }

        public void SetCommonInfo(LiverType type, long val) {
            _commonInfo.SetValue(type, val);
        }

        public void AddCommonInfo(LiverType type, long val)
        {
            _commonInfo.AddValue(type, val);
        }

        /// <summary>
        /// val is an int widened to long, and the character's LiverValue is created on first use.
        /// </summary>
        public void SetCharacterInfo(string id, LiverType type, int val)
        {
            if (!_characterInfo.ContainsKey(id))
            {
                _characterInfo.Add(id, new LiverValue());
            }

            _characterInfo[id].SetValue(type, val);
        }

        public void AddCharacterInfo(string id, LiverType type, int val)
        {
            if (!_characterInfo.ContainsKey(id))
            {
                SetCharacterInfo(id, type, val);
            }
            else
            {
                _characterInfo[id].AddValue(type, val);
            }
        }

        public void SetStageInfo(long stageCode, LiverType type, long val)
        {
            if(!_stageInfo.ContainsKey(stageCode))
            {
                _stageInfo.Add(stageCode, new LiverValue());
            }

            _stageInfo[stageCode].SetValue(type, val);
        }

        public void AddStageInfo(long stageCode, LiverType type, long val)
        {
            if (!_stageInfo.ContainsKey(stageCode))
            {
                SetStageInfo(stageCode, type, val);
            }
            else
            {
                _stageInfo[stageCode].AddValue(type, val);
            }
        }

        /// <summary>
        /// Creates the stage map and the unit entry on demand, then accumulates val.
        /// </summary>
        public void AddUnitInfoInStage(long stageCode, string id, LiverType type, long val)
        {
            if(!_unitInfoInStage.ContainsKey(stageCode)) {
                _unitInfoInStage.Add(stageCode, new Dictionary<string, LiverValue>());
            }

            Dictionary<string, LiverValue> pStageDic = _unitInfoInStage[stageCode];

            if (!pStageDic.ContainsKey(id)) {
                pStageDic.Add(id, new LiverValue());
            }

            pStageDic[id].AddValue(type, val);
        }

        /// <summary>
        /// Stage and character entries are written as arrays without their stage codes or ids. Each
        /// stage's object is followed directly by the objects of its units, so the stages array is
        /// flat. Unit data for a stage that has no stage info is never written. An exception leaves
        /// the object with whatever keys were added before it.
        /// </summary>
        public virtual JSONObject GetJsonData()
        {
            JSONObject json = new JSONObject();

            try
            {
                json.AddField(KEY_COMMON, _commonInfo.GetJsonData());

                JSONObject stageJson = new JSONObject();

                foreach (KeyValuePair<long, LiverValue> pair in _stageInfo)
                {
                    stageJson.Add(pair.Value.GetJsonData());

                    if (_unitInfoInStage.ContainsKey(pair.Key))
                    {
                        Dictionary<string, LiverValue> pUnitInStage = _unitInfoInStage[pair.Key];

                        foreach (KeyValuePair<string, LiverValue> subPair in pUnitInStage)
                        {
                            stageJson.Add(subPair.Value.GetJsonData());
                        }
                    }
                }

                json.AddField(KEY_STAGES, stageJson);

                JSONObject charJson = new JSONObject();

                foreach (KeyValuePair<string, LiverValue> pair in _characterInfo)
                {
                    charJson.Add(pair.Value.GetJsonData());
                }

                json.AddField(KEY_CHARACTERS, charJson);

            } catch {  }

            return json;
		}
    }
}
