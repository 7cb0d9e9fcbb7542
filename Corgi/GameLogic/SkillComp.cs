/*
 * Runs one skill effect for a combat unit: it picks the targets, checks conditions on each,
 * settles clashes with effects already on the target, and tracks a cooldown counted in turns.
 * DoApply(output, logNode) is the entry point. It chooses an ActionInput, gets targets from the
 * SkillTargetComps set by SetTargetList, and scores each target with CheckActive. It then resolves
 * overlap or calls the per-target DoApply overloads that subclasses override. A successful apply
 * starts the cooldown through DoOver, and OnTurn counts it down once per dungeon turn. Events come
 * in through OnEvent and go to _eventManager. OnDestroy must be the last call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
[System.Serializable]
public class SkillComp<T> : GameObject<T>, ICorgiEvent, ISkillEffect, ISkillComp where T : IStaticSpecData, new()
{
	public SkillComp(IUnit caster, ISkillActor actor)
	{
		if (null == caster)
		{
			DebugUtils.Assert(false);
		}

		if (null == actor)
		{
			DebugUtils.Assert(false);
		}

		_owner = caster;
		_caster = caster;
		_actor = actor;
	}

	/// <summary>
	/// This overload registers OnTurn itself; the two-argument constructor relies on InitGameObject
	/// for that.
	/// </summary>
	public SkillComp(IUnit owner, IUnit caster, ISkillActor actor)
	{
		if (null == owner)
		{
			DebugUtils.Assert(false);
		}

		if (null == caster)
		{
			DebugUtils.Assert(false);
		}

		_owner = owner;
		_caster = caster;
		_actor = actor;

		_eventManager.Register(CombatEventType.OnTurn, OnTurn);
	}

	long ISkillComp.Code
	{
		get
		{
			return this.Code;
		}
	}

	public virtual string Name { get { return "invalid name"; } }

	public IUnit Owner
	{
		get { return _owner; }
	}

	public IUnit Caster
	{
		get { return _caster; }
	}

	public ISkillActor Actor
	{
		get { return _actor; }
	}

	public virtual int CoolTime
	{
		get { return 0; }
	}

	public bool IsCoolTime()
	{
		return _curCoolTime > 0;
	}

	public virtual SkillSchoolType SchoolType
	{
		get { return SkillSchoolType.None; }
	}

	public virtual SkillType SkillType
	{
		get { return SkillType.None; }
	}

	public virtual int ActiveCount
	{
		set
		{
			_activeCount = value;
		}
		get
		{
			return _activeCount;
		}
	}

	/// <summary>
	/// Returns -1 when the actor is missing or is not a Skill.
	/// </summary>
	public long BaseSkillCode
	{
		get
		{
			if (null != _actor)
			{
				Skill actor = _actor as Skill;
				if (null != actor)
				{
					return actor.BaseSkillCode;
				}
			}

			return -1L;
		}
	}

	/// <summary>
	/// Keeps the last two digits only when Code has more than three digits. For example, 120345
	/// gives "45", which is 45, while 123 stays 123. A failed TryParse overwrites the -1 with 0.
	/// </summary>
	public long UniqueSkillCode
	{
		get
		{
			string strcode = Code.ToString();
			if (strcode.Length > 3)
			{
				strcode = strcode.Substring(strcode.Length-2);
			}

			long value = -1;
			long.TryParse(strcode, out value);

			return value;
		}
	}

	// check active
	protected TargetAliveType _targetAliveType = TargetAliveType.All;
	public TargetAliveType TargetAliveType
	{
		get { return _targetAliveType; }
	}

	public List<SkillConditionComp> ConditionCompList
	{
		get { return _conditionCompList; }
	}

	public virtual List<SpecSkillEffectObjectInfo> EffectList
	{
		get { return null; }
	}

	/// <summary>
	/// Appends this component's EffectList to the caller's list.
	/// </summary>
	public virtual void GetTotalEffectList(List<long> compList, ref List<SpecSkillEffectObjectInfo> effectList)
	{
		var childEffectList = EffectList;
		effectList.AddRange(childEffectList);
	}

	public bool IgnoreCoolTime
	{
		get { return _ignoreCoolTime; }
		set { _ignoreCoolTime = value; }
	}

	public virtual bool IsCombatLog
	{
		get { return true; }
	}

	public virtual bool IsCombatMessage
	{
		get { return true; }
	}

	protected override void InitGameObject()
	{
		base.InitGameObject();

		_eventManager.Register(CombatEventType.OnTurn, OnTurn);
	}

	/// <summary>
	/// DoApply calls this before scoring each target, so any IgnoreCoolTime value set earlier is
	/// cleared once a target exists.
	/// </summary>
	public override bool InitState()
	{
		_ignoreCoolTime = false;
		_activeCount = 0;
		
		return true;
	}

	public virtual string GetDesc()
	{
		return null;
	}

	public virtual void Serialize(ref JSONObject jsonObject)
	{
	}

	public bool DoApply(ISkillOutput output, CombatLogNode logNode)
	{
		ActionInput input = null;
		bool findSkillTargetComp = false;
		// Only the first LatestAttackerSkillTargetComp is looked at. The code walks up the log
		// tree from the parent node to the nearest DamageSkillCompLogNode. The input is then
		// rebuilt with that damage's skill caster as the actor and the damaged unit as the target.
		// If no such node exists, the input falls back to logNode.ActionInput.
		foreach(var targetComp in _targetList)
		{
			if (targetComp is LatestAttackerSkillTargetComp)
			{
				var node = logNode.Parent;
				while(null != node)
				{
					if (node is DamageSkillCompLogNode)
					{
						var damageSkillComponent = node as DamageSkillCompLogNode;
						if (null != damageSkillComponent)
						{
							input = new ActionInput(damageSkillComponent.SkillActor.Caster, -1, damageSkillComponent.Target.UnitIndex, damageSkillComponent.SkillActor);
							findSkillTargetComp = true;

							break;
						}
					}

					node = node.Parent;
				}

				break;
			}
		}

		if (findSkillTargetComp == false)
		{
			input = logNode.ActionInput;
		}

		// The cooldown is checked only after the input is chosen, and a skill that is cooling
		// applies nothing.
		if (this.IsCoolTime())
		{
			return false;
		}

		var targetList = new List<IUnit>();
		if (!this.GetTargetList(input, targetList))
		{
			DebugUtils.Assert(false);
		}

		bool ret = false;

		var checkTargetList = new List<IUnit>();
		foreach(var target in targetList)
		{
			if (target == null)
			{
				DebugUtils.Assert(false);
				continue;
			}

			this.InitState();
			int checkActive = this.CheckActive(target, output, logNode);

			if (checkActive > 0)
			{
				// When several targets pass, _activeCount keeps the result of the last one scored.
				this._activeCount = checkActive;
				checkTargetList.Add(target);
			}
		}

		if (ret == false)
		{
			foreach (var target in checkTargetList)
			{
				// True means an existing matching buff, debuff or aura already covers this effect,
				// perhaps with its duration refreshed. That counts as success and no new apply is
				// made.
				if (this.CheckPossibleOverlapApply(target))
				{
					ret = true;
				}
				else
				{
					bool tempRet = false;
					if (null == output)
					{
						// With no output, the three-argument overload runs. Subclasses that need
						// the output override the four-argument one.
						tempRet = this.DoApply(target, input, logNode);
					}
					else
					{
						tempRet = this.DoApply(target, input, output, logNode);
					}

					if (tempRet)
					{
						ret = true;
					}
				}
			}
		}

		// The cooldown starts only when at least one target succeeded.
		if (false == IgnoreCoolTime && ret)
		{
			this.DoOver();
		}

		return ret;
	}

	/// <summary>
	/// The default logs a not-implemented node and still returns true, so a subclass that does not
	/// override it still triggers the cooldown.
	/// </summary>
	public virtual bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
	{
		var notImplementedLogNode = new DummySkillCompLogNode(DungeonLogType.Dungeon_Skill_NotImplemented);
		logNode.AddResult(notImplementedLogNode);
		return true;
	}

	// 액션이 실행될때 즉시 스킬을 적용해야 할 필요가 있은 Skill의 Spec이 있을 수 있습니다.
	// 이때는 DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode) 대신 DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)을 오버라이드 합니다.	
	public virtual bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
	{
		return this.DoApply(target, actionInput, logNode);
	}

	public virtual void DoCancel(CombatLogNode logNode)
	{
		// Cancel always uses logNode.ActionInput and never the latest-attacker lookup that DoApply
		// does.
		ActionInput input = logNode.ActionInput;

		var targetList = new List<IUnit>();
		if (!this.GetTargetList(input, targetList))
		{
			DebugUtils.Assert(false);
		}

		foreach(var target in targetList)
		{
			if (target != null)
			{
				this.DoCancel(target, logNode);
			}
			else
			{
				DebugUtils.Assert(false);
			}
		}
	}

	public virtual bool DoCancel(IUnit target, CombatLogNode logNode)
	{
		return true;
	}

	public List<SkillTargetComp> GetSkillTargetCompList()
	{
		return _targetList;
	}

	/// <summary>
	/// Returns true when an existing effect on the target should stand in for a new apply. It
	/// returns false for boss casters, non-continuous skills, unique skills, and skills that skip
	/// base-code checks. A match needs the same positive BaseSkillCode and the same
	/// UniqueSkillCode. Only the first match in each list is handled, and a later list can
	/// overwrite the result of an earlier one.
	/// </summary>
	bool CheckPossibleOverlapApply(IUnit target)
	{
		bool effected = false;

		if (Caster != null && Caster.UnitType == UnitType.Boss)
		{
			return effected;
		}

		if (!(this is ContinuousSkillComp))
		{
			return false;
		}

		ContinuousSkillComp skill = this as ContinuousSkillComp;
		if (skill.IsUnique)
		{
			return false;
		}

		if (!skill.IsCheckBaseSkillCode)
		{
			return false;
		}

		foreach (var buff in target.BuffList)
		{
			// For example, take a coverable, non-stackable buff with the same Code. Its duration
			// is reset and effected becomes true, and the non-stackable branch keeps it true. If
			// nothing else matches, the result is true and no second copy is applied.
			if (buff.BaseSkillCode == this.BaseSkillCode && this.BaseSkillCode > 0 && buff.UniqueSkillCode == this.UniqueSkillCode)
			{
				if (buff.Coverable)
				{
					// A lower-code buff gives way: it is killed unless stackable, and the new
					// effect is applied. Only the buff list returns straight away here; debuffs
					// and auras fall through to the stackable check.
					if (buff.Code < this.Code)
					{
						if (!buff.Stackable)
						{
							buff.State = SkillInstState.Dead;
						}
						return false;
					}
					else if (buff.Code == this.Code)
					{
						buff.ResetDuration();
						effected = true;
					}
					else
					{
						effected = true;
					}
				}

				// A stackable match always allows a new apply. A non-stackable one dies if its
				// code is lower, and otherwise blocks the apply.
				if (buff.Stackable)
				{
					effected = false;
					break;
				}
				else
				{
					if (buff.Code < this.Code)
					{
						buff.State = SkillInstState.Dead;
					}
					else
					{
						effected = true;
					}
					break;
				}
			}
		}

		foreach (var debuff in target.DebuffList)
		{
			if (debuff.BaseSkillCode == this.BaseSkillCode && this.BaseSkillCode > 0 && debuff.UniqueSkillCode == this.UniqueSkillCode)
			{
				if (debuff.Coverable)
				{
					if (debuff.Code < this.Code)
					{
						if (!debuff.Stackable)
						{
							debuff.State = SkillInstState.Dead;
						}
						effected = false;
					}
					else if (debuff.Code == this.Code)
					{
						debuff.ResetDuration();
						effected = true;
					}
					else
					{
						effected = true;
					}
				}

				if (debuff.Stackable)
				{
					effected = false;
					break;
				}
				else
				{
					if (debuff.Code < this.Code)
					{
						debuff.State = SkillInstState.Dead;
					}
					else
					{
						effected = true;
					}
					break;
				}
			}
		}

		foreach (var aura in target.AuraList)
		{
			if (aura.BaseSkillCode == this.BaseSkillCode && this.BaseSkillCode > 0 && aura.SkillInst.UniqueSkillCode == this.UniqueSkillCode)
			{
				if (aura.SkillInst.Coverable)
				{
					if (aura.SkillInst.Code < this.Code)
					{
						if (!aura.SkillInst.Stackable)
						{
							aura.SkillInst.State = SkillInstState.Dead;
						}
						effected = false;
					}
					else if (aura.SkillInst.Code == this.Code)
					{
						aura.SkillInst.ResetDuration();
						effected = true;
					}
					else
					{
						effected = true;
					}
				}

				if (aura.SkillInst.Stackable)
				{
					effected = false;
					break;
				}
				else
				{
					if (aura.SkillInst.Code < this.Code)
					{
						aura.SkillInst.State = SkillInstState.Dead;
					}
					else
					{
						effected = true;
					}
					break;
				}
			}
		}

		return effected;
	}

	/// <summary>
	/// Replaces the current target components. Types the factory returns null for are dropped, and
	/// with no components GetTargetList finds nothing.
	/// </summary>
	public void SetTargetList(List<SkillTargetType> targetList)
	{
		_targetList.Clear();
		foreach (var targetType in targetList)
		{
			var targetComp = SkillTargetCompFactory.Create(targetType);
			if (targetComp != null)
			{
				_targetList.Add(targetComp);
			}
		}
	}

	public void SetTargetList(SkillTargetType targetType)
	{
		_targetList.Clear();

		var targetComp = SkillTargetCompFactory.Create(targetType);
		if (targetComp != null)
		{
			_targetList.Add(targetComp);
		}
	}

	/// <summary>
	/// Appends to the caller's list without clearing it, and always returns true.
	/// </summary>
	public bool GetTargetList(ActionInput input, List<IUnit> targetList)
	{
		foreach (var targetComp in _targetList)
		{
			targetComp.GetTargetsList(this, input, targetList);
		}

		return true;
	}

	public bool OnEvent(IEventParam eventParam, CombatLogNode logNode)
	{
		ISkillOutput output = null;

		output = eventParam.Output;

		return DoApply(output, logNode);
	}

	/// <summary>
	/// While cooling, all events except OnTurn are dropped and return false. OnTurn is called
	/// directly so the cooldown can still tick down.
	/// </summary>
	public bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
	{
		if (this.IsCoolTime() == false)
		{
			return _eventManager.OnEvent(eventType, eventParam, logNode);
		}
		else
		{
			if (eventType == CombatEventType.OnTurn)
			{
				return OnTurn(eventParam, logNode);
			}
		}

		return false;
	}

	/// <summary>
	/// The _lastOnTurn guard makes sure one dungeon turn lowers the cooldown at most once, even if
	/// OnTurn arrives twice in that turn. Owners with CanCoolTimeDecrease false keep the cooldown
	/// frozen.
	/// </summary>
	public bool OnTurn(IEventParam eventParam, CombatLogNode logNode)
	{
		if (_lastOnTurn >= DungeonManager.Instance.CurTurn)
		{
			return false;
		}

		_lastOnTurn = DungeonManager.Instance.CurTurn;

		if (_curCoolTime > 0 && Owner.CanCoolTimeDecrease)
		{
			--_curCoolTime;
		}

		return false;
	}

	/// <summary>
	/// Positive codes pass. In AND mode, any code of zero or less gives Fail_Default; otherwise the
	/// largest code wins, so [1,3,2] gives 3. In OR mode, the first positive code wins and the rest
	/// are not read, so [0,4,5] gives 4; all failing gives Fail_Default. An empty list gives 1.
	/// </summary>
	protected int CheckActiveResultList(List<int> checkActiveRetList)
	{
		int retCode = 1;
		int preCode = 1;

		foreach (int code in checkActiveRetList)
		{
			if (_isConditionCheckType_OR)
			{
				retCode = (int)CheckActiveRetCode.Fail_Default;
				if (code > 0)
				{
					retCode = code;
					if (preCode < code)
					{
						preCode = code;
						retCode = code;
					}
					break;
				}
			}
			else
			{
				if (code <= 0)
				{
					retCode = (int)CheckActiveRetCode.Fail_Default;
					break;
				}
				else
				{
					if (preCode < code)
					{
						preCode = code;
						retCode = code;
					}
				}
			}
		}

		return retCode;
	}

	/// <summary>
	/// With no conditions the result is 1. Null conditions are skipped. The result is also stored
	/// in _activeCount, and _multiRet is reused as scratch on every call.
	/// </summary>
	public int CheckActive(IUnit target, ISkillOutput output, CombatLogNode logNode)
	{
		int retCode = 1;

		if (_conditionCompList.Count > 0)
		{
			_multiRet.Clear();

			for (int i=0; i<_conditionCompList.Count; ++i)
			{
				var conditionComp = _conditionCompList[i];
				if (conditionComp != null)
				{
					var ret = conditionComp.CheckActive(this.Owner, target, output, logNode);
					_multiRet.Add(ret);
				}
			}

			retCode = CheckActiveResultList(_multiRet);
		}

		_activeCount = retCode;
		return retCode;
	}

	public int CheckActive(Skill skill, CombatLogNode logNode)
	{
		int retCode = 1;

		if (_conditionCompList.Count > 0)
		{
			_multiRet.Clear();

			for (int i=0; i<_conditionCompList.Count; ++i)
			{
				var conditionComp = _conditionCompList[i];
				if (conditionComp != null)
				{
					var ret = conditionComp.CheckActive(this.Owner, skill, logNode);
					_multiRet.Add(ret);
				}
			}

			retCode = CheckActiveResultList(_multiRet);
		}

		_activeCount = retCode;
		return retCode;
	}

	/// <summary>
	/// A cooldown that is still running is not restarted. With the base CoolTime of 0, no cooldown
	/// ever starts.
	/// </summary>
	protected void DoOver()
	{
		if (_curCoolTime > 0)
		{
			return;
		}

		_curCoolTime = CoolTime;
	}

	public virtual string GetSCT()
	{
		return null;
	}

	/// <summary>
	/// Drops the unit references, destroys the child components and the event manager, and sets
	/// _eventManager to null. Nothing should be routed to this object afterwards.
	/// </summary>
	public virtual void OnDestroy()
	{
		_owner = null;
		_caster = null;
		_actor = null;

		foreach(var targetComp in _targetList)
		{
			if (targetComp == null)
			{
				continue;
			}

			targetComp.OnDestroy();
		}
		_targetList.Clear();

		foreach(var conditionCheckComp in _conditionCompList)
		{
			if (conditionCheckComp != null)
			{
				conditionCheckComp.OnDestroy();
			}
		}
		_conditionCompList.Clear();

		if (null != _skillEffectObjectInfoList)
		{
			_skillEffectObjectInfoList.Clear();
		}

		if (_eventManager != null)
		{
			_eventManager.OnDestroy();
			_eventManager = null;
		}
	}

	protected IUnit _owner;
	protected IUnit _caster;
	protected ISkillActor _actor;

	/// <summary>
	/// These are filled only by SetTargetList and read by DoApply, DoCancel and GetTargetList.
	/// </summary>
	List<SkillTargetComp> _targetList = new List<SkillTargetComp>();

	/// <summary>
	/// This counts the turns left before the skill can apply again; IsCoolTime is true while it is
	/// above 0.
	/// </summary>
	protected int _curCoolTime;

	// check active
	protected bool _isConditionCheckType_OR;
	protected List<SkillConditionComp> _conditionCompList = new List<SkillConditionComp>();

	/// <summary>
	/// This is scratch storage shared by both CheckActive overloads.
	/// </summary>
	protected List<int> _multiRet = new List<int>();

	// active
	protected int _activeCount;

	// effect
	protected List<SpecSkillEffectObjectInfo> _skillEffectObjectInfoList;

	// event
	protected EventManager _eventManager = new EventManager();

	// onTurn
	protected int _lastOnTurn;

	/// <summary>
	/// When true, a successful DoApply does not start the cooldown.
	/// </summary>
	protected bool _ignoreCoolTime;
}
} //namespace Zalvenia.GameLogic
