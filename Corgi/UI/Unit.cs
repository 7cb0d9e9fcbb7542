/*
 * Base view for a combat unit: health and barrier bars, a percentage label, buff and debuff icons,
 * hit shaking and looping status effects, all bound to an IUnit model. BindUnit copies HP from the
 * model. Subclasses override virtual hooks such as SetModel, HitBlink, SetAnimationSpeed and
 * GetEffectAnchor, which do nothing here. The unit attaches to the option manager on Start and
 * detaches on destroy, and re-checks label visibility when options change. Status effects are
 * compared with the previous list, so each id plays once until it leaves.
 */
namespace Corgi.UI
{
using UnityEngine;
using Corgi.GameLogic;
using System.Collections.Generic;
using Corgi.Spec;

public class Unit : MonoBehaviour, IOptionObserver
{
	public ContinousList continousList;
	public UISprite healthBar;
	public UISprite healthBarBG;
	public UILabel healthPercentLabel;
	public UISprite barrierBar;
	public UISprite barrierEffectBar;
	
	/// <summary>
	/// Barrier fill recorded when a barrier update finishes.
	/// </summary>
	protected float _tempBarrierPct = 0;

	protected IUnit _unit;

	/// <summary>
	/// -1 marks the view as unused; IsUsing and IsAlive test for it.
	/// </summary>
	protected long _code;
	public virtual long Code {
		get { return _code; }
		
		set {
			if (_code != value)
				_code = value;
		}
	}

	protected string _modelName;
	public virtual string ModelName {
		get { return _modelName; }
		
		set {
			// Only a changed name reloads the model.
			if (_modelName != value) {
				_modelName = value;
				SetModel(_modelName);
			}
		}
	}

	protected float _sctDelay = 0f;
	public virtual float SCTDelay { 
		get {
			return _sctDelay;
		}
		
		set {
			_sctDelay = value;
		}
	}
	
	public virtual float UnitBaseDelay { 
		get {
			return 0;
		}
	}

	protected Vector3 _basePosition = Vector3.zero;
	public virtual Vector3 BasePosition {
		get { return _basePosition; }
		
		set {
			_basePosition = value;
		}
	}
	
	public bool IsSet {
		get { return null != _unit;	}
	}

	[SerializeField]
	protected CorgiHUDText m_hudText;
	public CorgiHUDText HudText {
		get { return m_hudText; }
	}

	protected bool _isCurrentAction = false;

	/// <summary>
	/// The point the shake jitters around. It is captured on the first shake and reused afterwards,
	/// so later moves of the object aren't picked up.
	/// </summary>
	protected float _shakingObjectPosX = -1.0f;
	protected float _shakingObjectPosY = -1.0f;
	protected bool _initShakingObjectPos = false;

	/// <summary>
	/// Status ids from the last update, used to find effects that have ended.
	/// </summary>
	protected List<long> _previousStatusList = new List<long>();
	/// <summary>
	/// Holds one running effect per status id.
	/// </summary>
	protected Dictionary<long, ISkillEffectObject> _statusEffectDictionary = new Dictionary<long, ISkillEffectObject>();
	
	/// <summary>
	/// Highest stack count per skill id shown last time, so only new or grown stacks flash.
	/// </summary>
	protected Dictionary<string, int> _buffDebuffDictionary = new Dictionary<string, int>();

	protected float _currentHP;
	protected float _maxHP;
	protected bool _isDead = false;

	//	HP 수치가 계속 업데이트 되는지, 사망했는지 유무를 체크하고 HUDText를 호출하기 위해
	protected int _hpUpdateCount = 0;
    protected LTDescr _hpUpdateDescr = null;

	//	사망했을 때 정해진 연출 외에 건너뛰기 설정
	protected bool _skipDeadEffect = false;
	public bool SkipDeadEffect {
		set { _skipDeadEffect = value; }
	}

	protected Vector3 _healthScale;

	protected bool _hpVisible = false;
	/// <summary>
	/// Decimal places in the HP label; it also sets how close to 0 or 100 percent the bar may get.
	/// </summary>
	protected int _hpDecimalPlace = 0;
	public int HPDecimalPlace {
		set { _hpDecimalPlace = value; }
	}

	protected virtual void Awake()
	{
		if (null != healthBar)
		{
			_healthScale = healthBar.transform.localScale;
		}
		_isDead = false;
		_hpUpdateCount = 0;
		_hpUpdateDescr = null;

		// The position the object was placed at becomes the base position.
		BasePosition = gameObject.transform.localPosition;
	}

	protected virtual void Start()
	{
        Singleton<OptionManager>.Instance.Attach(this);
	}

	public virtual bool BindUnit(IUnit unit)
	{
		// Null or the already bound model returns false without refreshing HP; true means a new
		// model was bound and the HP UI updated.
		if (null == unit || _unit == unit)
			return false;

		_unit = unit;
		
		SetHP(_unit.CurHP, _unit.MaxHP);
		UpdateHPUI(GetHPPercent());

		return true;
	}

    //    HP UI 텍스트 초기화
    public void ClearHudTextEntry()
    {
        if (null != m_hudText)
            m_hudText.ClearEntry();
    }

    protected virtual void OnDestroy()
	{
		_unit = null;
		
		if (m_hudText != null) {
			m_hudText.Clear();
			m_hudText = null;
		}
		
		_statusEffectDictionary.Clear();

		Singleton<OptionManager>.Instance.Detach(this);
	}

	public virtual void UpdateOptionChange()
	{
		if (!IsSet)
			return;

		if (healthPercentLabel != null)
		{
			// The label shows only when the option is on and the HP bar is visible.
			healthPercentLabel.alpha = (Singleton<OptionManager>.Instance.DisplayUnitHPPercent && _hpVisible) ? 1 : 0;
		}
	}

	protected virtual void SetModel(string modelName)
	{
		
	}

	public virtual void SetCurrentAction(bool isAction, bool isLucky)
	{
		_isCurrentAction = isAction;
	}
 
	public virtual bool IsMonster()
	{
		return false;
	}

	//	사망처리
	public virtual void Dead()
	{
		ClearStatusEffect();

		_isCurrentAction = false;
		_isDead = true;
		_hpUpdateCount = 0;
        _hpUpdateDescr = null;
	}

	public virtual void Alive()
	{
		_isDead = false; 
	}

	public bool IsDead()
	{
		return _isDead;
	}

	//	HP 업데이트당 카운트
	public void AddHpUpdateCount()
	{
		_hpUpdateCount++;
	}

	public void ReleaseHpUpdateCount()
	{
		_hpUpdateCount--;
	}

	//	유닛 활성화 체크
	public virtual bool IsAlive()
	{
		// Alive requires all three: not dead, a code other than -1, and a bound model.
		if (IsDead())
			return false;
		if (Code == -1)
			return false;

		if (_unit == null)
			return false;
		
		return true;
	}

	public virtual void Clear()
	{
		_unit = null;
		
		_isDead = false;

		Code = -1;
		// Calls SetModel with an empty name unless the name is already empty.
		ModelName = string.Empty;

		_hpUpdateCount = 0;
        _hpUpdateDescr = null;

		ClearStatusEffect();
	
		// A full bar of 1 out of 1 is the reset state.
		SetHP(1, 1);
		SetHPVisible (true);
	}

	public void RequestUpdateStatus()
	{
		// Acts only when the current scene manager is a CombatSceneManager.
		var sceneManager = (Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager);
		if (sceneManager != null)
			sceneManager.UpdateUnitStatus (this, _unit);
	}
	
	//	HP 데이터 세팅
	public virtual void SetHP(int currentHP, int maxHP)
	{
		_currentHP = currentHP;
		_maxHP = maxHP;
	}
	
	//	HP 퍼센트
	public float GetHPPercent()
	{
		// A max of zero gives 0 instead of dividing by zero.
		return  (_maxHP != 0) ? (float)_currentHP / (float)_maxHP : 0;
	}
	
	//	HP UI 보여주기
	public virtual void UpdateHPUI(float percent)
	{
		// Smallest nonzero fraction the label can show: 0 decimal places gives 0.01, 1 gives
		// 0.001.
		float minVisiblePer = 0.01f * Mathf.Pow(0.1f, _hpDecimalPlace);
		float maxVisiblePer = (1.0f - (minVisiblePer));
		
		percent = Mathf.Min(Mathf.Max(0.0f, percent), 1.0f);
		
		// Keeps a nearly dead unit from reading 0 and a barely hurt one from reading 100. With 0
		// places, 0.004 becomes 0.01 and 0.996 becomes 0.99, while exactly 0 and 1 pass unchanged.
		if (percent > 0.0f && percent <= minVisiblePer)
			percent = minVisiblePer;
		else if (percent < 1.0f && percent >= maxVisiblePer)
			percent = maxVisiblePer;
	
		if (healthBar != null)
		{
			healthBar.fillAmount = percent;
		}
		
		if (healthPercentLabel != null)
		{
			// Builds a format such as "{0:p1}" for one decimal place.
			var roundText = "0:p" + _hpDecimalPlace;
			roundText = "{" + roundText + "}";
			healthPercentLabel.text = CorgiString.Format(roundText, percent);		// 몇자리 수 까지 표시할지 처리.
		}
	}

	public void UpdateBarrierUiIncrease(float percent)
	{
		// Increase moves both bars together; Decrease moves only the effect bar and leaves
		// barrierBar where it was.
		barrierBar.fillAmount = percent;
		barrierEffectBar.fillAmount = percent;
	}
	
	public void UpdateBarrierUiDecrease(float percent)
	{
		barrierEffectBar.fillAmount = percent;
	}

	public void BarrierUpdateFinish()
	{
		_tempBarrierPct = barrierBar.fillAmount;
	}

	//	데미지 및 HP를 노출
	public virtual void UpdateHPChange(int amount)
	{
	}

	//	HPBar를 노출
	public void SetHPVisible(bool visible)
	{
		_hpVisible = visible;

		if (healthBar != null)
		{
			healthBar.alpha = visible? 1 : 0;
		}
		
		if (healthBarBG != null)
		{
			healthBarBG.alpha = visible? 1 : 0;
		}
		
		if (healthPercentLabel != null)
		{
			healthPercentLabel.alpha = (Singleton<OptionManager>.Instance.DisplayUnitHPPercent && _hpVisible) ? 1 : 0;
		}
	}

	/// <summary>
	/// Merges visible aura, buff and debuff skills into one sorted list and fills icon slots from
	/// 0. Icons whose stack count is new or higher flash, and the leftover slots are cleared.
	/// </summary>
	public void SetContinousList(List<SkillInst> buffList, List<SkillInst> debuffList, List<PassiveSkillComp> auraList)
	{
		if (continousList == null)
			return;

		int index = 0;
		List<SkillInst> inSkillIdList = new List<SkillInst>();
		for (int i = 0; i < auraList.Count; i++)
		{
			var skillInst = auraList[i] == null ? null : auraList[i].SkillInst;
			// Auras are deduplicated by instance; buffs and debuffs are added without that check.
			if (skillInst != null && skillInst.Visible && inSkillIdList.Contains(skillInst) == false)
			{
				inSkillIdList.Add(skillInst);
			}
		}

		for (int i = 0; i < buffList.Count; i++)
		{
			if (buffList[i] != null && buffList[i].Visible)
			{
				inSkillIdList.Add(buffList[i]);
			}
		}

		for (int i = 0; i < debuffList.Count; i++)
		{
			if (debuffList[i] != null && debuffList[i].Visible)
			{
				inSkillIdList.Add(debuffList[i]);
			} 
		}
		Singleton<ContinuousSortingManager>.Instance.Sort(inSkillIdList);

		for (int i = 0; i < inSkillIdList.Count; i++)
		{
			var skill = inSkillIdList[i];

			if (skill != null && skill.Visible)
			{
				continousList.SetContinous(index, skill.IconName, skill.BenefitType, skill.Duration, skill.StackCount, skill.IsDispel);

				// An icon flashes unless the same id had at least this many stacks last time: 2
				// stacks then 3 flashes, 3 then 2 does not.
				bool alreadyBuffDebuff = (_buffDebuffDictionary.ContainsKey(skill.Id) && _buffDebuffDictionary[skill.Id] >= skill.StackCount);

				if (alreadyBuffDebuff == false)
					continousList.ShowNewEffect(index);

				index++;
			}
		}
		continousList.ClearFrom(index);

		// Rebuilt only after display, so the check above compared against the previous call's
		// counts.
		_buffDebuffDictionary.Clear();
		for (int i = 0; i < inSkillIdList.Count; i++)
		{
			var skill = inSkillIdList[i];
			if (skill != null && skill.Visible)
			{
				if (	_buffDebuffDictionary.ContainsKey (skill.Id) == false)
				{
					_buffDebuffDictionary.Add(skill.Id, skill.StackCount);
				}
				else
				{
					_buffDebuffDictionary[skill.Id] = System.Math.Max(
						_buffDebuffDictionary[skill.Id],
						skill.StackCount);
				}
			}
		}

		// Becomes -1 when no icon is shown.
		continousList.SetLastContinousIndex(index-1);
	}
	
	public virtual void Hit(float time, float range, float delay)
	{
		Shake(time, range, delay);
		HitBlink(time, delay);
	}
	
	public virtual void HitBlink(float time, float delay)
	{
		
	}
	
	public virtual void Shake(float time, float range, float delay)
	{
		if (_initShakingObjectPos == false)
		{
			_initShakingObjectPos = true;
			_shakingObjectPosX = transform.localPosition.x;
			_shakingObjectPosY = transform.localPosition.y;
		}
		
		// Tweens from range to range, so Shaking gets the same amplitude on every step for time
		// seconds, after delay.
		LeanTween.value(gameObject, Shaking, range, range, time).setOnComplete(ShakeOver).setDelay(delay);
	}
	
	public virtual void Shaking(float range)
	{
		// A random offset within half the range either way on each axis.
		float stepPosX = _shakingObjectPosX + Random.Range(-range * 0.5f, range * 0.5f);
		float stepPosY = _shakingObjectPosY + Random.Range(-range * 0.5f, range * 0.5f);

		// Scales the offset by local scale: range 10 at scale 0.5 keeps offsets within 2.5.
		stepPosX = _shakingObjectPosX + (stepPosX - _shakingObjectPosX) * transform.localScale.x;
		stepPosY = _shakingObjectPosY + (stepPosY - _shakingObjectPosY) * transform.localScale.y;

		transform.SetLocalPositionX(stepPosX);
		transform.SetLocalPositionY(stepPosY);
	}
	
	protected virtual void ShakeOver()
	{
		//	일반 적인 경우는 기본 위치로 복귀
		if (true == _initShakingObjectPos)
		{
			transform.SetLocalPositionX(_shakingObjectPosX);
			transform.SetLocalPositionY(_shakingObjectPosY);
		}
	}

	protected virtual void SetAnimationSpeed(float speedRatio)
	{
	}

	public virtual void OnCompleteCasting(object unitObject)
	{
        IUnit unit = unitObject as IUnit;
        if (unit == null)
            return;

		List<long> statusList = new List<long>();
		// Fills the list from the model's current status, then drops status 101 before showing
		// effects.
		unit.OnUpdateStatus(ref statusList);
		statusList.Remove(101);

		UpdateStatusEffect(statusList);
	}

	public virtual void OnCompleteChanneling(object unitObject)
	{
        IUnit unit = unitObject as IUnit;
        if (unit == null)
            return;

		List<long> statusList = new List<long>();
		unit.OnUpdateStatus(ref statusList);
		// Same as after casting, except that status 111 is dropped.
		statusList.Remove(111);

		UpdateStatusEffect(statusList);
	}

	public virtual void UpdateStatusEffect(List<long> statusList)
	{
		// A dead unit shows no status effects, and the given list isn't stored.
		if (_isDead)
		{
			ClearStatusEffect();
			return;
		}

		foreach (var statusId in statusList)
		{
			// Ids of zero or below are ignored.
			if (statusId <= 0)
				continue;

			//	같은 스킬이 발생하고 있으면 다시 생성하지 않음
			if (_statusEffectDictionary.ContainsKey(statusId))
				continue;

			// If the factory returns null or the static data has no entry, the id isn't recorded
			// and is tried again on the next update.
			var statusEffectObject = SkillEffectFactory.Create(statusId, EffectType.Status);
			if (statusEffectObject != null)
			{
				var statusEffectData = Singleton<CorgiStaticData>.Instance.GetData("statusEffectObjectInfo", statusId) as SpecStatusSkillEffectObjectInfo;
				if (statusEffectData == null)
					continue;
				
				float delay = 0.0f;
				statusEffectObject.Play(null, this, GetEffectAnchor(statusEffectData.Anchor), ref delay);
				
				_statusEffectDictionary.Add(statusId, statusEffectObject);
			}
		}
		
		// Stops and removes effects whose ids have left the list since the last update.
		foreach (var id in _previousStatusList)
		{
			if (statusList.IndexOf(id) == -1)
			{
				if (_statusEffectDictionary.ContainsKey(id))
				{
					var statusEffectObj = _statusEffectDictionary[id];
					if (statusEffectObj != null)
					{
						statusEffectObj.Stop();
					}
						
					_statusEffectDictionary[id] = null;
					_statusEffectDictionary.Remove(id);
				}
			}
		}
		
		// The slowest effect wins: the smallest AnimationSpeedRatio among status effects, never
		// above 1.
		float animationSpeedRatio = 1.0f;
		foreach (var skill in _statusEffectDictionary)
		{
			var statusSkill = skill.Value as StatusSkillEffectObject;
			if (statusSkill != null)
				animationSpeedRatio = Mathf.Min(animationSpeedRatio, statusSkill.AnimationSpeedRatio);
		}
		SetAnimationSpeed(animationSpeedRatio);
		// Stores the caller's list object itself as the previous list.
		_previousStatusList = statusList;
	}
	
	public virtual void ClearStatusEffect()
	{
		// Only StatusSkillEffectObject entries are stopped, but every entry is dropped.
		foreach (var skill in _statusEffectDictionary)
		{
			var statusSkill = skill.Value as StatusSkillEffectObject;
			if (statusSkill != null)
			{
				statusSkill.Stop();
				statusSkill = null;
			}
		}
		
		_statusEffectDictionary.Clear();
		
		_previousStatusList.Clear();
		
		SetAnimationSpeed(1.0f);
	}

	public virtual Vector3 GetEffectPositionForCamera(EffectAnchorType anchorType, GameObject effectContainer)
	{
		// Container-anchored effects get a zero position; all other anchors use this transform's
		// world position.
		if (anchorType == EffectAnchorType.CONTAINER)
			return Vector3.zero;
		return transform.position;
	}

	public virtual GameObject GetEffectAnchor(EffectAnchorType anchorType)
	{
		return null;
	}

	public virtual GameObject GetMezEffectContainer()
	{
		return null;
	}

	public virtual GameObject GetModel()
	{
		return gameObject;
	}

	public bool IsUsing()
	{
		// In use means a code other than -1, whether or not the unit is dead or bound.
		return _code != -1;
	}
}
}
