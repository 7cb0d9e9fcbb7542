/*
 * A Monster that reports IsTest as true and adds a Skip action after the normal load. It also
 * exposes direct phase jumps, model swaps and the phase and active-skill lists through the
 * pattern.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class MonsterTest : Monster
    {
		private bool _isTestPlayMode = false;

		public MonsterTest()
		{
		}

        //-----------------------
        // Get/Set
        //-----------------------

        public override bool IsTest
        {
            get { return true; }
        }

		public override bool IsTestPlayMode
		{
			get{ return _isTestPlayMode; }
			set { _isTestPlayMode = value; }
		}

		//-----------------------
		// Public
		//-----------------------
		public override bool Load(long code)
		{
			bool result = base.Load (code);
			if (result == false)
				return false;

			//테스트에이전트에는 스킵만 있으면 된다.
			Skip skip = new Skip (this);
			if (skip.InitObject (2) == false)
				return false;

			// The Skip takes the index after every loaded action.
			skip.ActionIndex = _skills.Count;
			_skills.Add(skip);

			_eventManager.RegisterChild (skip);

			return true;
		}

		public bool ChangeModel(long code)
		{
			// A failed lookup leaves _modelSpec null, so PortraitName and ModelName become null
			// and UnitBaseDelay becomes 0.
			_modelSpec = (SpecModelInfo)Singleton<CorgiStaticData>.Instance.GetData("modelInfo", code);
			if (_modelSpec == null)
				return false;

			return true;
		}

		public bool ChangePhase(int index)
		{
			// Skips the passive swap that OnPhaseSwitch performs.
			return _pattern.ChangePhase (index);
		}

		public List<MonsterPatternPhase> GetPhaseList()
		{
			List<MonsterPatternPhase> list = _pattern.PhaseList;
			return list;
		}

		public List<int> GetCurSkillList()
		{
			return _pattern.ActiveSkills;
		}
    }
}
