/*
 * A combat enemy built from static spec tables. Load(code) looks up the unit and model specs,
 * creates the basic attack, then each listed skill, then a MonsterPattern that picks actions and
 * phases; the pattern, the attack and every skill that is not a passive trigger are registered as
 * children of _eventManager so combat events reach them. Threat is kept in _aggroList, one entry
 * per unit, and OnUpdateAggro re-sorts it and chooses _aggroTarget after ChangeAggro, UpdateAggro
 * and SetAggro. Phase changes come back from the pattern into OnPhaseSwitch, which swaps the phase
 * passives through OnUpdatePassive.
 */
using UnityEngine;
using Corgi.Spec;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class Monster : Unit<SpecUnitInfo>
    {
        /// <summary>
        /// Stays null until Load(code) reaches its last step, so GetNextActionInput and the phase
        /// methods need a successful Load first.
        /// </summary>
        protected MonsterPattern _pattern = null;

		protected SpecModelInfo _modelSpec = null;

		/// <summary>
		/// Set only by ProcessStageOver in the raid case and read through IsStageOver.
		/// </summary>
		private bool _isStageOver = false;

		public Monster()
		{
			_unitType = UnitType.Monster;

			RegisterStat(StatType.MaxHP);
			RegisterStat(StatType.READY_TIME);
			RegisterStat(StatType.Initiative);
			RegisterStat(StatType.AttackPower);
			RegisterStat(StatType.Armor);
			RegisterStat(StatType.SpellPower);
			RegisterStat(StatType.SpellResist);

			RegisterStat(StatType.CritModifier);
			RegisterStat(StatType.CritRating, true);
			RegisterStat(StatType.SKILL_ACC);

			RegisterStat(StatType.CritResist);
		}

		//-----------------------
		// Get/set
		//-----------------------

		public bool IsStageOver()
		{
			return _isStageOver;
		}

		public override string	Name{
			get{ return _spec.name; }
		}

		public override string	NameForLog{
			get{ return CorgiColor.BBC_COLOR_SCARLET + Name + CorgiColor.BBC_COLOR_END; }
		}

		public override string PortraitName{
			get{ return (null == _modelSpec) ? null : _modelSpec.portraitName; }
		}

		public override string Desc
		{
			get
			{
				// Lookup falls back in two steps: the text keyed by this monster's spec code, then
				// the shared default key, then a fixed literal, so this never returns null.
				string desc = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.unitDescInfo, "desc", _spec.code, -1);
				if(desc == null)
				{
					desc = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.unitDescInfo, "unitDescInfo_desc_default");
					if(desc == null)
					{
						return "Invalid Monster Desc";
					}
				}
				return desc;
			}
		}

		public SpecModelInfo ModelSpec{
			get{ return _modelSpec; }
		}

		public string ModelName{
			get{ return (null == _modelSpec) ? null : _modelSpec.modelName; }
		}

        public override int UnitGrade
		{
			get
			{
				// Any passive with SET_UNIT_GRADE makes the grade read 0 whatever its parameters;
				// otherwise the spec grade is used, which SpecUnitGrade always returns.
				List<PassiveSkillComp> list = new List<PassiveSkillComp>();
				GetPassiveComp(SkillContinuousType.UNIT_GRADE, PassiveEffectType.SET_UNIT_GRADE, list);
				if(list.Count>0)
				{
					return 0;
				}
				return _spec.monsterGrade;
			}
		}

		public int SpecUnitGrade{
			get{ return _spec.monsterGrade; }
		}

		public override bool IsElite{
			get{ return _spec.elite; }
		}

		public override Attack Attack{
			// Relies on Load and SwitchAttack keeping the basic attack in slot 0, which holds only
			// when the spec has an attackCode above 0.
			get{ return (Attack)_skills[0]; }
		}

		public override float UnitBaseDelay{ 
			get{ return (null == _modelSpec) ? 0f : _modelSpec.baseDelay; }
		}

		protected override void InitGameObject()
		{
			base.InitGameObject();

			// Entering a stage and a unit effect change both rebuild the aggro list from scratch,
			// while entering combat only re-evaluates it.
			_eventManager.Register (CombatEventType.OnEnterCombat, OnEnterCombat);
			_eventManager.Register (CombatEventType.OnEnterStage, OnInitAggro);
			_eventManager.Register (CombatEventType.UNIT_CHANGE_EFFECT, OnInitAggro);
		}
        //-----------------------
        // Public
        //-----------------------

		public override bool Load(JSONObject json)
        {
			// A bare number is treated as a monster code. An object also restores HP, id and
			// index, and a saved hp that leaves the unit not alive (for example 0) marks it Dead
			// at once.
			if (json.type == JSONObject.Type.NUMBER) 
			{
				long code = (long)json.n;
				return Load (code);
			}
			else {
				long code = CorgiJson.ParseLong(json, "monsterCode");
				bool result = Load (code);
				if(result == false)
				{
					return false;
				}

				int newHp = CorgiJson.ParseInt (json, "hp");
				ResetHP (newHp);

				if(IsAlive() == false)
				{
					_unitState = UnitState.Dead;
				}

				_id = CorgiJson.ParseString (json, "monsterId");
				UnitIndex = CorgiJson.ParseInt (json, "monsterIndex");

				return true;
			}
        }

        public override bool Load(long code)
        {
            // Codes of 0 or below are rejected before any table lookup.
            if (code <= 0)
                return false;

            SpecUnitInfo monsterSpec = (SpecUnitInfo)Singleton<CorgiStaticData>.Instance.GetData("unitInfo", code);
            if (monsterSpec == null)
                return false;

            _spec = monsterSpec;

			_modelSpec = (SpecModelInfo)Singleton<CorgiStaticData>.Instance.GetData("modelInfo", monsterSpec.modelCode);
			if (_modelSpec == null)
				return false;

			// ActionIndex values are handed out in order: the attack gets 0, then the skills 1, 2
			// and so on. Without an attack the first skill gets 0, and a skill the factory rejects
			// uses no index.
			int index = 0;

			//attack

			long attackSkillCode = _spec.attackCode;

			if (attackSkillCode > 0)
			{
				Attack skill = new Attack (this);
				if (skill.InitObject (attackSkillCode) == false)
					return false;

				skill.ActionIndex = index;
				index++;

				_skills.Add(skill);

				_eventManager.RegisterChild(skill);
			}

			//skills

			foreach (var skillCode in _spec.skills)
			{
				Skill skill =  SkillFactory.Create(skillCode, this, null, null);
				if (skill == null)
					continue;

				skill.ActionIndex = index;
				index++;

				_skills.Add(skill);

				// Passive-trigger skills are left unregistered here; OnUpdatePassive registers and
				// unregisters the ones in each phase's passive list.
				if(skill.ActivateType != ActionActivateType.PASSIVE_TRIGGER)
				{
					_eventManager.RegisterChild(skill);
				}

			}

			//Pattern

			_pattern = new MonsterPattern (this);
			_pattern.InitObject (_spec.unitPatternCode);
			_eventManager.RegisterChild (_pattern);
				
            return true;
        }
			
		private bool OnEnterCombat(IEventParam eventParam, CombatLogNode logNode)
		{
			// Picks a target first, then OnUpdatePassive with -1 turns on the passives of the
			// current phase without removing any.
			OnUpdateAggro (logNode);

			OnUpdatePassive (-1, logNode);

			return false;
		}

		private bool OnInitAggro(IEventParam eventParam, CombatLogNode logNode)
		{
			// Cleared even for a dead monster, which then keeps an empty list. Otherwise every
			// non-null character starts at zero aggro, so the sort puts them in ascending
			// UnitIndex order.
			_aggroList.Clear ();

			if (IsAlive () == false)
				return false;

			foreach (var character in Singleton<DungeonManager>.Instance.CharList) 
			{
				IUnit unit = character;
				if (unit == null)
					continue;

				RegisterAggro (unit);
			}

			OnUpdateAggro (logNode);

			return false;
		}

		public override bool ChangeAggro(IUnit caster, float rate, CombatLogNode logNode)
		{
			for(int i = 0;i<_aggroList.Count;i++)
			{
				UnitAggro aggro = _aggroList [i];
				if(object.ReferenceEquals(aggro.Unit, caster))
				{
					// The product is truncated toward zero: 99 at rate 0.5 becomes 49. If the
					// caster has no entry, nothing is scaled, but the target is still
					// re-evaluated.
					aggro.Aggro = (int)(aggro.Aggro * rate);

					_aggroList [i] = aggro;

					break;
				}
			}

			OnUpdateAggro (logNode);
				
			return true;
		}

		public bool DoTaunt(IUnit caster, CombatLogNode logNode)
		{
			//기존 1위와 동일한 어그로를 부여하고, 서베이어 타겟을 타운트 시전자에게 변경한다.
			int aggro = _aggroList [0].Aggro;
			// Needs a non-empty _aggroList. The caster is forced as target after SetAggro has
			// re-sorted, overriding the 10% switching margin until the next update.
			bool ret = SetAggro (caster, aggro, logNode);
			if (ret == true) {
				_aggroTarget = caster;
			}

			return ret;
		}

		public ActionInput GetNextActionInput(int actionIndex = -1)
		{
			return _pattern.GetNextAction (actionIndex);
		}
			
		public bool GetNextAggroTarget(ActionInput input)
		{
			// Moves input to the unit listed after input.TargetIndex in aggro order, skipping the
			// current aggro target. Example: the list holds A(2), B(0), C(1), the target is A and
			// the input targets 0. A is skipped, B sets find, and the input changes to 1. If the
			// input's unit is last, this returns false; if it is not in the list, the top entry is
			// used.
			if (input.TargetIndex < 0)
				return false;

			IUnit target = null;
			bool find = false;

			if (_aggroTarget == null)
				return false;

			if (_aggroTarget.UnitIndex == input.TargetIndex) {
				find = true;
			}

			for(int i=0;i<_aggroList.Count;i++)
			{
				UnitAggro aggro = _aggroList[i];

				target = aggro.Unit;

				if (target.UnitIndex == _aggroTarget.UnitIndex)
					continue;


				if (find == false && target.UnitIndex == input.TargetIndex) {
					find = true;
				}
				else if (find == true) {
					input.ChangeTarget (target.UnitIndex);
					return true;
				}
			}

			if (find == false && _aggroList.Count > 0) {
				target = _aggroList [0].Unit;
				input.ChangeTarget (target.UnitIndex);
				return true;
			} 
			else {
				return false;
			}
		}

		public bool RegisterAggro(IUnit unit)
		{
			foreach (var aggro in _aggroList)
			{
				// Matches with Equals, not by reference as the other aggro methods do. A repeat
				// registration is ignored, and a new entry is not sorted in until the next
				// OnUpdateAggro.
				if (aggro.Unit.Equals(unit))
				{
					return true;
				}
			}

			UnitAggro newAggro = new UnitAggro (0, unit);
			_aggroList.Add(newAggro);

			return true;
		}

		public override bool ResetAggro(IUnit unit, CombatLogNode logNode)
		{
			// Zeroes the value without re-sorting or re-targeting, so order and target stay stale
			// until another call reaches OnUpdateAggro.
			for(int i = 0; i<_aggroList.Count; i++)
			{
				UnitAggro aggro = _aggroList [i];
				if(object.ReferenceEquals(aggro.Unit, unit))
				{
					aggro.Aggro = 0;
					_aggroList [i] = aggro;

					break;
				}
			}

			return true;
		}

		public override bool UpdateAggro(IUnit unit, int aggro, SkillOutputActive output, CombatLogNode logNode)
		{
			if (unit == null)
				return false;

			int modifiedAggro = aggro;
			// The source unit's own Aggro enhancement scales the amount before it is added to that
			// unit's entry.
			modifiedAggro = (int)unit.ApplyEnhance (EnhanceType.Aggro, output, modifiedAggro);

			for (int i = 0; i < _aggroList.Count; i++)
			{
				UnitAggro currentAggro = _aggroList [i];
				if (object.ReferenceEquals (currentAggro.Unit, unit))
				{
					currentAggro.Aggro = currentAggro.Aggro + modifiedAggro;
					_aggroList [i] = currentAggro;

					break;
				}
			}

			OnUpdateAggro (logNode);

			return true;
		}

		public override bool SetAggro(IUnit unit, int aggro, CombatLogNode logNode)
		{
			int modifiedAggro = aggro;
			for (int i = 0; i < _aggroList.Count; i++)
			{
				UnitAggro currentAggro = _aggroList [i];
				if (object.ReferenceEquals (currentAggro.Unit, unit))
				{
					currentAggro.Aggro = modifiedAggro;
					_aggroList [i] = currentAggro;

					break;
				}
			}

			OnUpdateAggro (logNode);

			return true;
		}

		public override void OnUpdateAggro(CombatLogNode logNode)
		{
			// 타겟이 죽었으면 타겟을 바꾸자.
			if (_aggroTarget != null)
			{
				// A target that died or can no longer be targeted is dropped before the list is
				// checked, so oldTarget below is already null in that case.
				if(_aggroTarget.IsAlive() == false || _aggroTarget.CanAggroTarget() == false)
				{
					_aggroTarget = null;
				}
			}
			
			// Walks backward so that RemoveAt does not shift entries still to be visited.
			for (int i = _aggroList.Count - 1; i >= 0; i--)
			{
				UnitAggro aggro = _aggroList [i];

				IUnit unit = aggro.Unit;
				if (unit != null && unit.IsAlive() == false)
					_aggroList.RemoveAt(i);
			}

			// With every entry removed, the method returns early and the target may stay null.
			if (_aggroList.Count <= 0)
				return;
			IUnit oldTarget = _aggroTarget;

			// Sorts by descending aggro, with ties going to the lower UnitIndex.
			_aggroList.Sort( delegate(UnitAggro unitAggro0, UnitAggro unitAggro1){
				if(unitAggro0.Aggro < unitAggro1.Aggro)
					return 1;
				else if(unitAggro0.Aggro > unitAggro1.Aggro)
					return -1;
				else if(unitAggro0.Unit.UnitIndex > unitAggro1.Unit.UnitIndex)
					return 1;
				else if(unitAggro0.Unit.UnitIndex < unitAggro1.Unit.UnitIndex)
					return -1;
				return 0;
			});

			if (_aggroTarget == null)
			{
				// The top entry is the fallback when no entry can be targeted.
				_aggroTarget = _aggroList[0].Unit;
				foreach(UnitAggro info in _aggroList)
				{
					if(info.Unit != null && info.Unit.CanAggroTarget())
					{
						_aggroTarget = info.Unit;
						break;
					}
				}
			}
			else
			{
				int targetAggro = 0;
				// Stays true only when the current target is the first entry. If it has no entry,
				// targetAggro stays 0 and any positive targetable entry takes over.
				bool targetIsTop = true;
				foreach(UnitAggro info in _aggroList)
				{
					if(info.Unit!=null && object.ReferenceEquals(info.Unit, _aggroTarget))
					{
						targetAggro = info.Aggro;
						break;
					}
					targetIsTop = false;
				}
				if(targetIsTop == false)
				{
					foreach(UnitAggro info in _aggroList)
					{
						if(info.Unit != null && info.Unit.CanAggroTarget())
						{
							// A challenger must beat 110% of the target's aggro after truncation.
							// With the target at 100 the bar is 110, so 111 switches and 110 does
							// not.
							if((int)((float)targetAggro*1.1) < info.Aggro)
							{
								_aggroTarget = info.Unit;
								break;
							}
						}
					}
				}
			}

			// Fires only when both targets exist and differ, so taking a first target, or
			// replacing a dead one, raises no event.
			if(oldTarget != null && _aggroTarget !=null && oldTarget.UnitIndex != _aggroTarget.UnitIndex)
			{
				OnEvent(CombatEventType.OnSwitchAggro, EventParamNone.Instance, logNode);
			}
		}

		public void OnPhaseSwitch(CombatLogNode logNode)
		{
			bool changed = false;

			PhaseSwitchLogNode lastSwitchLog = null;

			int oldPhase = _pattern.CurPhase;
			int currentPhase = oldPhase;

			List<PhaseSwitchLogNode> switchLogList = new List<PhaseSwitchLogNode> ();

			// Keeps switching while the condition of each newly reached phase also passes, so one
			// call may skip several phases. Each log records the phase being left.
			while (_pattern.CheckSwitch ()) {
				changed = true;

				lastSwitchLog = new PhaseSwitchLogNode(DungeonLogType.PhaseSwitch, this, currentPhase, _pattern.IsVisibleSCT);
				logNode.AddResult (lastSwitchLog);

				if (_pattern.IsVisibleSCT) {
					switchLogList.Add (lastSwitchLog);
				}

				_pattern.NextPhase();

				currentPhase = _pattern.CurPhase;
			}

			if (changed == true) {
				// Passives are swapped once, from the phase before this call to the final one,
				// under the last switch log.
				OnUpdatePassive (oldPhase, lastSwitchLog);

				if (switchLogList.Count > 1) {
					// Every visible switch log except the last has its floating text turned off,
					// so a multi-phase jump shows one message.
					for (int i = 0; i < switchLogList.Count - 1; i++) {
						switchLogList [i].DisableSCT ();
					}
				}
			}
		}

		private void OnUpdatePassive(int prePhase, CombatLogNode logNode)
		{
			List<int> oldSkills = new List<int> ();
			List<int> newSkills = new List<int> ();
			// The lists hold action indices for GetAction. With prePhase -1, nothing is removed
			// and all of the current phase's passives are added.
			if(_pattern.GetPassiveChangeList(prePhase, ref oldSkills, ref newSkills) != true)
			{
				return;
			}

			foreach(int skillIndex in oldSkills)
			{
				IAction action = GetAction (skillIndex);
				Skill passiveSkill = action as Skill;
				if (passiveSkill == null)
					continue;

				// Buffs and debuffs produced by a removed passive are marked Dead and its event
				// registration is dropped.
				foreach (var buffInst in BuffList)
				{
					if (object.ReferenceEquals (buffInst.Actor, action))
					{
						buffInst.State = SkillInstState.Dead;
					}
				}
				foreach (var debuffInst in DebuffList)
				{
					if (object.ReferenceEquals (debuffInst.Actor, action))
					{
						debuffInst.State = SkillInstState.Dead;
					}
				}

				_eventManager.UnRegisterChild (passiveSkill);
			}

			foreach(int skillIndex in newSkills)
			{
				IAction action = GetAction (skillIndex);
				Skill passiveSkill = action as Skill;
				if (passiveSkill == null)
					continue;


				// A newly active passive gets OnEnterCombat before registration, so it starts as
				// if combat had just begun.
				passiveSkill.OnEvent (CombatEventType.OnEnterCombat, EventParamNone.Instance, logNode);
				_eventManager.RegisterChild (passiveSkill);
			}

			OnUpdateContinuous (logNode);
		}

        public override bool ApplyCritical(SkillOutputActive output, bool isForce)
        {
			float critProb = CritProb;
			float damage = output.Amount;

			//Enhance
			critProb = ApplyEnhance(EnhanceType.CriticalChance, critProb);
			if(output.Target.UnitType == UnitType.Character)
			{
				Character character = output.Target as Character;
				float reduceRate = character.GetStatProb(StatType.DECRIT_PROB);

				if (reduceRate > 0) {
					// The target's DECRIT_PROB scales the chance down proportionally: 0.2 with a
					// rate of 0.25 becomes 0.15.
					critProb -= (critProb * reduceRate);
				}
			}

			float prob = Singleton<DungeonManager>.Instance.CombatRandom.Prob ();
			if (prob < critProb)
			{
				// CritModifier is stored as a percentage: 500 gives 5.0, so 100 damage becomes 600
				// before enhancement.
				float critMod = CritModifier/100.0f;
				critMod = ApplyEnhance(EnhanceType.CritModifier, critMod);

				float afterDamage = damage * (1.0f + critMod);
				output.Amount = afterDamage;
				output.IsCritical = true;

				return true;
			}

			return false;
        }

        public override int GetOrigStat(StatType statType)
        {
			// Base values come from the unit spec. READY_TIME, SKILL_ACC, CritResist and any other
			// stat fall through to 0.
			if (statType == StatType.MaxHP) {
				return _spec.hp;
			}
            else if (statType == StatType.Initiative)
            {
                return _spec.initiative;
            }
            else if (statType == StatType.AttackPower)
            {
                return _spec.attackPower;
            }
            else if (statType == StatType.Armor)
            {
                return _spec.armor;
            }
            else if (statType == StatType.SpellPower)
            {
                return _spec.spellPower;
            }
            else if (statType == StatType.SpellResist)
            {
                return _spec.spellResist;
            }
            else if (statType == StatType.CritRating)
            {
                return 50; /// 현재까지 유일하게 스펙 정보에 추가하지 않은 부분. 밸런싱 테이블에 값이 없다. 0 이면 의미가 없어서 그냥 50으로 고정.
            }
            else if (statType == StatType.CritModifier)
            {
                // Fixed here because, as with CritRating, the unit spec holds no value for it.
                return 500;
            }

			return 0;
        }

		public bool IsLinked(long monsterCode)
		{
			// Linear search of the spec's linked monster codes.
			foreach (var linkCode in _spec.linkMonsters)
			{
				if(linkCode == monsterCode)
				{
					return true;
				}
			}

			return false;
		}

		public override void SwitchAttack(Attack attack)
		{
			Attack oldAttack = this.Attack;
			// Moves the event registration from the old attack to the new one. The new attack's
			// ActionIndex is not set here.
			_eventManager.UnRegisterChild (oldAttack);

			_eventManager.RegisterChild(attack);

			_skills [0] = attack;
		}

		/// <summary>
		/// 생존미션이아닌 스테이지에서 틀을 깬적이 있다면 몬스터가 즉시 사망합니다.
		/// 생존미션의 경우 라인이탈을 처리할 때까지 연출을 기다려주기 때문에
		/// 미션완료레벨이 끝나야만 연출완료가 되었다고 봐서, 미션 완료 후 바로 몬스터를 사망시키지않습니다.
		/// 게임로직 상에서는 몬스터 사망처리를 합니다.
		/// </summary>
		public void ProcessStageOver(bool isRaid)
		{
			// Outside a raid the monster is killed at once through HP 0 and the Dead state; in a
			// raid only the flag is set.
			if (isRaid == false) {
				ResetHP (0);
				UnitState = UnitState.Dead;
			} else {
				_isStageOver = true;
			}
		}

        //-----------------------
        // Pooling relation
        //-----------------------
        public override void OnDestroy()
        {
            // Base teardown runs first, then the pattern is destroyed and both references are
            // cleared, so this instance needs a new Load before reuse.
            base.OnDestroy();

            if (_pattern != null)
            {
                _pattern.OnDestroy();
                _pattern = null;
            }

			_modelSpec = null;
        }
    }
}
