/*
 * Holds a monster's phases. Load builds one MonsterPatternPhase per spec phase code and, for each
 * index that has a condition, a PhaseSwitchComp, so _phaseSwitchList can be shorter than
 * _phaseList and phases past its end never switch. _curPhase indexes both lists, and action
 * selection, active-skill queries and event forwarding all go to the current phase. OnEvent feeds
 * the current switch component and then calls the owner's OnPhaseSwitch, which loops CheckSwitch
 * and NextPhase and asks GetPassiveChangeList for the passive difference.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class MonsterPattern : GameObject<SpecUnitPatternInfo>, ICorgiEvent
    {
		private Monster _owner = null;

        private int _curPhase = 0;
        private List<MonsterPatternPhase> _phaseList = new List<MonsterPatternPhase>();
        /// <summary>
        /// Entry i decides when phase i is left.
        /// </summary>
        private List<PhaseSwitchComp> _phaseSwitchList = new List<PhaseSwitchComp>();

        public MonsterPattern(Monster owner)
        {
			_owner = owner;
        }

        public int CurPhase
        {
            get { return _curPhase; }
        }

		public Monster Monster
		{
			get{ return _owner; }
		}

        public List<MonsterPatternPhase> PhaseList
        {
            get { return _phaseList; }
        }

        public List<int> ActiveSkills
        {
            // Needs _curPhase inside _phaseList.
            get { return _phaseList[_curPhase].ActiveSkills; }
        }

        public bool IsVisibleSCT
        { 
            get { return _spec.phaseSctVisible; } 
        }

		public override bool Load(JSONObject json)
		{
			return false;
		}

        public override bool Load(long code)
        {
            _spec = (SpecUnitPatternInfo)Singleton<CorgiStaticData>.Instance.GetData("unitPatternInfo", code);
            if (_spec == null)
                return false;

            for (int i = 0; i < _spec.phaseSize; i++)
            {
			    long phaseCode = _spec.phase[i];
			    MonsterPatternPhase pattern = new MonsterPatternPhase(_owner);

			    pattern.InitObject(phaseCode);
			    _phaseList.Add(pattern);

                // phaseParam is read at the same index as phaseCondition, so it must be at least
                // as long.
                if (i < _spec.phaseCondition.Count)
			    {
				    PhaseSwitchType type = _spec.phaseCondition[i];
				    int switchParam = _spec.phaseParam[i];

				    PhaseSwitchComp switchComp = PhaseSwitchCompFactory.Create(this, type, switchParam);

				    _phaseSwitchList.Add(switchComp);
			    }
            }

            return true;
        }

        //-----------------------
        // Event relation
        //-----------------------
        public void OnEnterCombat(CombatLogNode logNode)
        {
			_phaseList[0].OnActivePatternPhase();
        }

        public ActionInput GetNextAction(int actionIndex)
        {
			if (_curPhase >= _phaseList.Count) {
				DebugUtils.Assert (false);
			}

            return _phaseList[_curPhase].GetNextAction(actionIndex);
        }

        public bool IsActive(Skill skill)
        { 
            return _phaseList[_curPhase].IsActive(skill);
        }

        public bool CheckSwitch()
        {
			// Phases without a switch component never advance.
			if (_curPhase >= _phaseSwitchList.Count) {
				return false;
			}

            return _phaseSwitchList[_curPhase].CheckSwitch(_owner);
        }

        public virtual bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            // Combat entry activates the first phase before the event reaches the current phase.
            if (eventType == CombatEventType.OnEnterCombat)
            {
                OnEnterCombat(logNode);
            }
					
			_phaseList [_curPhase].OnEvent (eventType, eventParam, logNode);

			// The owner's phase check runs only while a switch component exists for the current
			// phase.
			if (_curPhase < _phaseSwitchList.Count) {
				_phaseSwitchList[_curPhase].OnEvent(eventType, eventParam, logNode);

				_owner.OnPhaseSwitch (logNode);
			}

			return true;
        }

		public bool GetPassiveChangeList(int prePhase, ref List<int> removedSkill, ref List<int> addedSkill)
		{
			if (_curPhase < 0)
				return false;
			int currentPhase = _curPhase;

			// 기존에 사용하던것을 리무브리스트에 포함한다.
			if (prePhase >= 0)
				removedSkill.AddRange (_phaseList [prePhase].PassiveList);
			// Both lists are appended to, not cleared. Example: previous [1,2] and current [2,3]
			// end as removed [1] and added [3], since a passive shared by both phases stays
			// active.
			addedSkill.AddRange (_phaseList [currentPhase].PassiveList);

			// 현재/전 페이즈 동시에 쓰는것을 리스트에서 제외한다.
			for (int addIter = removedSkill.Count - 1; addIter >= 0; --addIter)
			{
				foreach (var skillIndex in _phaseList[currentPhase].PassiveList)
				{
					if (skillIndex == removedSkill [addIter])
					{
						removedSkill.RemoveAt(addIter);
						break;
					}
				}
			}

			for (int remIter = addedSkill.Count - 1; remIter >= 0; --remIter)
			{
				if (prePhase < 0) break;

				foreach (var skillIndex in _phaseList[prePhase].PassiveList)
				{
					if (skillIndex == addedSkill [remIter])
					{
						addedSkill.RemoveAt(remIter);
						break;
					}
				}
			}

			return true;
		}

		public bool NextPhase()
        {
            // Returns true only if another phase follows the new one: with three phases, 0 to 1
            // gives true and 1 to 2 gives false.
            _curPhase++;

			if (_phaseList.Count > _curPhase){
				_phaseList[_curPhase].OnActivePatternPhase();	// 자신만 다음단계로 갔음에도 불구하고 다른단계의 비활성화 로직를 타는것은, 
																// 스킬이 출력되기직전에 물어보기때문, 팬텀미라지... 같이 부하가 심해질것경우에는 제일 먼저 고려대상
			}

            // NextPhase 뒤에 페이즈의 존재여부를 확인해보니 false 를 리턴하는 경우가 발생함. 
            // 현 페이즈에서 death event 에 의해 스테이지 클리어 체크를 하고 현 몬스터를 죽이는데, 이때 patter check switch가 일어나서 발생했음.
            // 그래서 인덱싱 오버를 방지하기 위해서 체크한후 다음 페이즈로 넘어갈 수 있도록 리턴값 설정.
            if (_curPhase < 0 || _curPhase + 1 >= _phaseList.Count)
            {
			    return false;
            }

			return true;
        }

		public bool ChangePhase(int index)
		{
			if (index < 0 || index >= _phaseList.Count)
				return false;

			// Jumps directly to the phase without a passive swap or OnPhaseSwitch.
			_curPhase = index;
			_phaseList[_curPhase].OnActivePatternPhase();

			return true;
		}

        public override void OnDestroy()
        {
            base.OnDestroy();

			// Each phase and switch component is destroyed before both lists are cleared.
			_owner = null;
			foreach (var phase in _phaseList) 
			{
				if (phase == null)
					continue;
				phase.OnDestroy();
			}
            _phaseList.Clear();

            foreach (var phaseSwitch in _phaseSwitchList)
            {
				if (phaseSwitch == null)
					continue;
                phaseSwitch.OnDestroy();
            }
            _phaseSwitchList.Clear();
        }
    }
}
