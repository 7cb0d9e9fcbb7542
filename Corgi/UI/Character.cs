/*
 * Drives the combat UI widget of one character. It binds a game-logic character and mirrors its
 * HP, barrier, power, status effects and aggro onto NGUI sprites and an animator. It also switches
 * the model between alive, ghost and dead looks. Combat refreshes enter through UpdateStatus,
 * which defers HP and life checks with short delayed retries while the base class's _hpUpdateCount
 * is above zero. Experience is handled separately: SetExp shows a value at once, SetExpTo animates
 * level by level in a coroutine, and SetExpVisible fades the HP and power widgets out before
 * fading the experience widgets in. Effect positions are translated between the cameras that
 * render different layers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi;
using Corgi.Art;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Unit subclass for characters that adds power, experience, level, role icon, turn effects and
    /// aggro display on top of the base HP and status handling.
    /// </summary>
    public class Character : Unit
    {
        /// <summary>
        /// Renders the combat model. SetModel assigns its ModelName, adding a "_ghost" suffix while
        /// a ghost, and deactivates it while dead.
        /// </summary>
        public CharacterCombatModelController characterTexture;
        public CharacterDamageSprite characterDamageSprite;
        /// <summary>
        /// Its alpha is set to 1 when dead and 0 when alive by SetModel.
        /// </summary>
        public UISprite characterDeadSprite;

        [SerializeField]
        protected EffectAnchors effectAnchors;

        [SerializeField]
        public Animator aggroAnimator;

        public UILabel levelLabel;
        public UISprite levelLabelBG;

        public UISprite expBar;
        public UISprite expBarBG;
        /// <summary>
        /// Moved along local X to the filled end of expBar by SetExpUI. It is shown only after the
        /// experience bar fades in.
        /// </summary>
        public Transform expBarThumb;
        public UISprite powerBar;
        /// <summary>
        /// Preview fill for power. Hiding it through SetPowerIndicatorVisible(false) copies its
        /// fill onto powerBar.
        /// </summary>
        public UISprite powerIndicatorBar;
        /// <summary>
        /// Visible only while the DisplayUnitHPPercent option is on and _powerVisible is true. Both
        /// SetPowerVisible and UpdateOptionChange apply this rule.
        /// </summary>
        public UILabel powerPercentLabel;

        public UISprite characterRoleTypeSprite;
        /// <summary>
        /// Shown by SetVipBonus only when the player has an experience VIP bonus.
        /// </summary>
        public UILabel bonusExpLabel;

        public GameObject turnEffect;
        public GameObject luckyTurnEffect;
        public ParticleSystem luckyTurnParticle;
        public GameObject levelUpEffect;

        /// <summary>
        /// Backing field for AggroLevel. Write through the property so the animator stays in sync.
        /// </summary>
        AggroState _aggroState;

        /// <summary>
        /// Role and grade are kept so that SetModel can redraw the role icon whenever the dead flag
        /// changes.
        /// </summary>
        CharRoleType _charRoleType = CharRoleType.Universal;
        private CharacterGrade _charGrade;
        protected bool _powerVisible;
        /// <summary>
        /// Set by Ghost when the unit is not alive but still available. Dead, Alive and Clear reset
        /// it. While set, SetModel shows the "_ghost" model.
        /// </summary>
        private bool _isGhost;

        /// <summary>
        /// -1 means not yet set. SetExpTo returns without animating until _level (set by SetLevel)
        /// and _exp (set by SetExp) both hold real values.
        /// </summary>
        private int _level = -1;
        private int _exp = -1;
        private int _maxExp = -1;

        /// <summary>
        /// Hides the turn effects, level-up effect and bonus label on spawn. SetExpVisible(false)
        /// only zeroes the experience and level widgets, so the HP and power widgets keep their
        /// state.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            ShowTurnEffect(false, false);
            ShowLevelUpEffect(false);

            SetExpVisible(false);

            if(bonusExpLabel != null)
            {
                bonusExpLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Drops the scene references after base cleanup.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            aggroAnimator = null;

            turnEffect = null;
            luckyTurnEffect = null;
            luckyTurnParticle = null;
            levelUpEffect = null;
        }

        /// <summary>
        /// Succeeds only when base binding succeeds and the unit is a GameLogic.Character. It
        /// copies the code, the model name (when CharacterItem exists), role, grade and power, then
        /// shows the power bar. Any other unit type returns false.
        /// </summary>
        public override bool BindUnit(IUnit unit)
        {
            if (base.BindUnit(unit))
            {
                var character = unit as GameLogic.Character;
                if (character != null)
                {
                    Code = character.Code;
                    if (character.CharacterItem != null)
                    {
                        ModelName = character.CharacterItem.ModelName;
                    }
                    SetCharacterRoleType(character.CharRoleType, character.CharGrade);
                    SetPower(character.CurPower, character.MaxPower);
                    SetPowerVisible(true);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the widget to an unbound look: ghost flag off, HP and power hidden, indicator
        /// folded into the power bar, damage overlay off, aggro Universal and a Universal role
        /// icon.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            _isGhost = false;

            SetHPVisible(false);
            SetPowerVisible(false);
            SetPowerIndicatorVisible(false);
            SetCharacterDamageVisible(false);

            AggroLevel = AggroState.Universal;

            SetCharacterRoleType(CharRoleType.Universal, CharacterGrade.Universal);
        }

        /// <summary>
        /// Re-applies the current model with forceUpdate so the texture's ModelName is reassigned
        /// even when unchanged. ForceUpdate is raised on the controller first. Does nothing without
        /// a model name.
        /// </summary>
        public void RefreshCharacterModel()
        {
            if (!string.IsNullOrEmpty(_modelName))
            {
                if (characterTexture != null)
                {
                    characterTexture.ForceUpdate = true;
                }

                SetModel(_modelName, true);
            }
        }

        /// <summary>
        /// Ignored until the widget is set. After the base refresh, it recomputes the power label's
        /// alpha from the option and _powerVisible.
        /// </summary>
        public override void UpdateOptionChange()
        {
            if (!IsSet)
            {
                return;
            }

            base.UpdateOptionChange();

            if(powerPercentLabel != null)
            {
                powerPercentLabel.alpha = OptionManager.Instance.DisplayUnitHPPercent && _powerVisible ? 1.0f : 0.0f;
            }
        }

        /// <summary>
        /// Stores role and grade, then redraws the icon using the current _isDead, so a dead
        /// character keeps its dead icon variant.
        /// </summary>
        public void SetCharacterRoleType(CharRoleType charRoleType, CharacterGrade charGrade)
        {
            _charRoleType = charRoleType;
            _charGrade = charGrade;

            SetCharacterRoleType(_charRoleType, charGrade, _isDead);
        }

        /// <summary>
        /// Routes the base entry point to the private overload without forcing a model
        /// reassignment.
        /// </summary>
        protected override void SetModel(string modelName)
        {
            SetModel(modelName, false);
        }

        /// <summary>
        /// Applies the life state to the visuals after base handling, reading _modelName. Dead:
        /// hides the model but keeps its name current, shows the dead sprite, zeroes and hides the
        /// bars, and sets aggro to None. Alive or ghost: shows the model, picking the ghost variant
        /// if needed, shows the bars and hides the dead sprite.
        /// </summary>
        private void SetModel(string modelName, bool forceUpdate)
        {
            base.SetModel(modelName);

            if (_isDead)
            {
                if (characterTexture != null)
                {
                    // Reassigns only when the name changed or a refresh is forced, so repeated
                    // calls do not reassign the same model.
                    if (characterTexture.ModelName != _modelName || forceUpdate)
                    { 
                        characterTexture.ModelName = _modelName;
                    }
                    characterTexture.gameObject.SetActive(false);
                }

                AggroLevel = AggroState.None;

                // Redrawn so the role icon picks up the dead variant through _isDead.
                SetCharacterRoleType(_charRoleType, _charGrade);

                // 0 of 100 makes both bars read zero no matter what the unit's real maximums are.
                SetHP(0, 100);
                SetPower(0, 100);

                SetHPVisible(false);
                SetPowerVisible(false);

                if(characterDeadSprite != null)
                {
                    characterDeadSprite.alpha = 1.0f;
                }
            }
            else
            {
                if (characterTexture != null)
                {
                    characterTexture.gameObject.SetActive(true);
                    // For example, a model named "knight" becomes "knight_ghost" while _isGhost is
                    // set.
                    string modelNameCombat = _isGhost ? _modelName + "_ghost" : _modelName;
                    if (characterTexture.ModelName != modelNameCombat || forceUpdate)
                    {
                        characterTexture.ModelName = modelNameCombat;
                    }
                }

                SetCharacterRoleType(_charRoleType, _charGrade);

                SetHPVisible(true);
                SetPowerVisible(true);

                if(characterDeadSprite != null)
                {
                    characterDeadSprite.alpha = 0.0f;
                }
            }
        }

        /// <summary>
        /// The death voice plays only when the dead effect is not skipped and the widget was not
        /// already dead; this is checked before base.Dead runs. After that, the damage overlay is
        /// hidden, the ghost flag is cleared and the model is re-applied for the dead look.
        /// </summary>
        public override void Dead()
        {
            if(_skipDeadEffect == false && _isDead == false)
            {
                SoundHelper.PlayCharacterVoice(_modelName, CharacterVoiceType.Dead);
            }

            base.Dead();

            SetCharacterDamageVisible(false);

            _isGhost = false;

            SetModel(_modelName);
        }

        /// <summary>
        /// Clears the ghost flag after base.Alive and re-applies the model, which restores the
        /// normal model, the bars and the role icon.
        /// </summary>
        public override void Alive()
        {
            base.Alive();

            _isGhost = false;

            SetModel(_modelName);
        }

        /// <summary>
        /// Reached only by name from CheckAlive through Invoke, so renaming it breaks that call.
        /// Shows the ghost model while the bars stay visible.
        /// </summary>
        private void Ghost()
        {
            _isGhost = true;

            SetModel(_modelName);
        }

        /// <summary>
        /// Toggles only the UITexture component, leaving the model's GameObject active.
        /// </summary>
        public void SetEnabledCharacterTexture(bool enabled)
        {
            if (characterTexture != null)
            {
                var uitexture = characterTexture.transform.GetComponent<UITexture>();
                if (uitexture != null)
                {
                    uitexture.enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Refreshes in a fixed order: barrier, HP (optional), power, buffs and debuffs, mez, life
        /// check (optional), aggro. With hpUpdate false, HP and the life check are left to
        /// UpdateHPChange, so pending hit displays are not overtaken.
        /// </summary>
        public void UpdateStatus(GameLogic.Character character, bool hpUpdate)
        {
            if(character == null)
            {
                return;
            }

            SetBarrier(character);
            if (hpUpdate)
            {
                SetHPFinally(character);
            }
            SetPower(character.CurPower, character.MaxPower);
            SetContinousList(character.BuffList, character.DebuffList, character.AuraList);
            UpdateMez(character);
            if (hpUpdate)
            {
                CheckAliveFinally();
            }

            AggroLevel = character.GetAggroState();
        }

        /// <summary>
        /// Waits until no HP updates are pending. While _hpUpdateCount is positive it re-invokes
        /// itself every 0.1 s, and IsInvoking keeps only one such retry queued. Once the count
        /// reaches zero, it applies the life state and then the low-HP overlay. It also runs when
        /// the health bar tween completes.
        /// </summary>
        private void CheckAliveFinally()
        {
            if (_hpUpdateCount <= 0)
            {
                CheckAlive();
                CheckHPCondition(GetHPPercent());
                return;
            }

            if (!IsInvoking("CheckAliveFinally"))
            {
                Invoke("CheckAliveFinally", 0.1f);
                return;
            }
        }

        /// <summary>
        /// Not alive and not available leads to Dead. Not alive but still available leads to Ghost.
        /// Alive leads to Alive right away. Dead and Ghost are invoked by name after 0.01 s, so
        /// those strings must match the method names.
        /// </summary>
        private void CheckAlive()
        {
            if (_unit == null)
            {
                return;
            }

            bool isAlive = _unit.IsAlive();
            bool isAvailable = _unit.IsAvailable();
            if (!isAlive)
            {
                if (!isAvailable)
                {
                    Invoke("Dead", 0.01f);
                }
                else
                {
                    Invoke("Ghost", 0.01f);
                }
            }
            else
            {
                Alive();
            }
        }

        /// <summary>
        /// Fills a fresh list with status-effect keys through the character's OnUpdateStatus and
        /// hands it to UpdateStatusEffect.
        /// </summary>
        public void UpdateMez(GameLogic.Character character)
        {
            if(character == null)
            {
                return;
            }

            List<long> keys = new List<long>();
            character.OnUpdateStatus(ref keys);
            UpdateStatusEffect(keys);
        }

        /// <summary>
        /// The turn highlight is cleared before the base completion logic runs.
        /// </summary>
        public override void OnCompleteCasting(object unitObject)
        {
            ShowTurnEffect(false, false);

            base.OnCompleteCasting(unitObject);
        }

        /// <summary>
        /// Same as casting: clears the turn highlight before base handling.
        /// </summary>
        public override void OnCompleteChanneling(object unitObject)
        {
            ShowTurnEffect(false, false);

            base.OnCompleteChanneling(unitObject);
        }

        /// <summary>
        /// Animates only when both barrier bars are assigned. The barrier is shown as a fraction of
        /// max HP, not of a barrier maximum.
        /// </summary>
        void SetBarrier(GameLogic.Character character)
        {
            if (character == null)
            {
                return;
            }

            if (barrierBar != null && barrierEffectBar != null)
            {
                SetBarrierGradually(character.BarrierAmount, character.MaxHP);
            }
        }

        /// <summary>
        /// Converts the barrier to a fraction, using 0 when the max is 0; for example 300 barrier
        /// over 1000 max HP gives 0.3. If the fraction rises above _tempBarrierPct, the main bar
        /// tweens up over 0.5 s. Otherwise the main bar snaps down and the effect bar drains
        /// linearly over 1 s, leaving a trailing strip. Both paths end in BarrierUpdateFinish.
        /// </summary>
        private void SetBarrierGradually(int barrierAmount, int barrierMaxAmount)
        {
            var currentBarrierPct = barrierMaxAmount != 0 ? (float)barrierAmount / barrierMaxAmount : 0f;

            if (_tempBarrierPct < currentBarrierPct)
            {
                LeanTween.cancel(barrierBar.gameObject);
                LeanTween.cancel(barrierEffectBar.gameObject);

                LeanTween.
                    value(barrierBar.gameObject, UpdateBarrierUiIncrease, barrierBar.fillAmount, currentBarrierPct, 0.5f).
                      setEase(LeanTweenType.easeOutSine).
                      setOnComplete(BarrierUpdateFinish);
            }
            else
            {
                LeanTween.cancel(barrierBar.gameObject);
                barrierBar.fillAmount = currentBarrierPct;

                LeanTween.
                    value(barrierEffectBar.gameObject, UpdateBarrierUiDecrease, barrierEffectBar.fillAmount, currentBarrierPct, 1.0f).
                    setEase(LeanTweenType.linear).
                    setOnComplete(BarrierUpdateFinish);
            }
        }

        /// <summary>
        /// Applies HP now when no hit updates are pending. Otherwise it schedules one retry after
        /// 0.1 s. _hpUpdateDescr guards against queuing a second retry, and the callback clears it
        /// before retrying so it can reschedule itself.
        /// </summary>
        void SetHPFinally(GameLogic.Character character)
        {
            if (character == null)
            {
                return;
            }

            if (_hpUpdateCount <= 0)
            {
                SetHPGradually(character.CurHP, character.MaxHP);
                _hpUpdateDescr = null;
                return;
            }

            if (_hpUpdateDescr == null)
            {
                System.Action callBack = () =>
                {
                    _hpUpdateDescr = null;
                    SetHPFinally(character);
                    return;
                };
                _hpUpdateDescr = LeanTween.delayedCall(0.1f, callBack);
            }
        }

        /// <summary>
        /// SetHP stores the values first so GetHPPercent returns the new fraction. The health bar
        /// then tweens from its current fill over 0.2 s and runs CheckAliveFinally at the end.
        /// Without a healthBar no life check starts from here.
        /// </summary>
        public void SetHPGradually(int currentHP, int maxHP)
        {
            SetHP(currentHP, maxHP);

            if(healthBar != null)
            {
                var currentHPPct = GetHPPercent();
                LeanTween.cancel(healthBar.gameObject);
                LeanTween.value(healthBar.gameObject, UpdateHPUI, healthBar.fillAmount, currentHPPct, 0.2f).
                    setEase(LeanTweenType.easeOutSine).
                    setOnComplete(CheckAliveFinally);
            }
        }

        /// <summary>
        /// Adds a signed amount to the current HP, with a floor of 0 but no ceiling. For example 50
        /// HP plus -80 gives 0. It then calls ReleaseHpUpdateCount after starting the tween.
        /// </summary>
        public override void UpdateHPChange(int amount)
        {
            int newHP = Math.Max((int)_currentHP + amount, 0);
            SetHPGradually(newHP, (int)_maxHP);
            ReleaseHpUpdateCount();
        }

        /// <summary>
        /// Shows the damage overlay only for fractions above 0 and up to 0.2, so 0.15 shows it
        /// while 0 (dead) and 0.25 hide it. The guide condition receives the value scaled to
        /// percent, e.g. "15".
        /// </summary>
        private void CheckHPCondition(float percent)
        {
            if (percent > 0.0f && percent <= 0.2f)
            {
                SetCharacterDamageVisible(true);
            }
            else
            {
                SetCharacterDamageVisible(false);
            }

            GuideManager.Instance.AddGuideCondition(GuideConditionType.HPUnderPercent, (100*percent).ToString());
        }

        /// <summary>
        /// Both bars tween to the same fraction over 0.5 s, with 0 when max is 0. For example 40 of
        /// 200 gives 0.2. Cancelling first stops an older tween from fighting the new one.
        /// </summary>
        public void SetPower(int currentPower, int maxPower)
        {
            var currentPowerPct = maxPower != 0 ? (float)currentPower / maxPower : 0f;

            if (powerBar != null)
            {
                LeanTween.cancel(powerBar.gameObject);
                LeanTween.value(powerBar.gameObject, UpdatePowerUI, powerBar.fillAmount, currentPowerPct, 0.5f).
                    setEase(LeanTweenType.easeOutSine);
            }

            if (powerIndicatorBar != null)
            {
                LeanTween.cancel(powerIndicatorBar.gameObject);
                LeanTween.value(powerIndicatorBar.gameObject, SetPowerIndicatorUI, powerIndicatorBar.fillAmount, currentPowerPct, 0.5f).
                    setEase(LeanTweenType.easeOutSine);
            }
        }

        /// <summary>
        /// Tween callback for the power bar. The "p0" format shows 0.2 as a whole-number percent,
        /// about "20 %", with culture-dependent spacing.
        /// </summary>
        public void UpdatePowerUI(float powerPercent)
        {
            if(powerBar != null)
            {
                powerBar.fillAmount = powerPercent;
            }

            if (powerPercentLabel != null)
            {
                powerPercentLabel.text = String.Format("{0:p0}", powerPercent);
            }
        }

        /// <summary>
        /// Sets the predicted fill at once with no tween, using 0 when max is 0.
        /// </summary>
        public void SetPowerIndicator(int predictionPower, int maxPower)
        {
            var predictionPct = maxPower != 0 ? (float)predictionPower / maxPower : 0f;

            SetPowerIndicatorUI(predictionPct);
        }

        public void SetPowerIndicatorUI(float percent)
        {
            if (powerIndicatorBar != null)
            {
                powerIndicatorBar.fillAmount = percent;
            }
        }

        /// <summary>
        /// Makes no change to visibility. On hide it commits the predicted fill to the main power
        /// bar; visible true does nothing.
        /// </summary>
        public void SetPowerIndicatorVisible(bool visible)
        {
            if (powerBar != null && powerIndicatorBar != null && visible == false)
            {
                powerBar.fillAmount = powerIndicatorBar.fillAmount;
            }
        }

        /// <summary>
        /// Alpha-only toggle, so the objects stay active. The percent label also depends on the
        /// option.
        /// </summary>
        public void SetPowerVisible(bool visible)
        {
            _powerVisible = visible;

            if (powerBar != null)
            {
                powerBar.alpha = (visible) ? 1.0f : 0.0f;
            }

            if (powerIndicatorBar != null)
            {
                powerIndicatorBar.alpha = (visible) ? 1.0f : 0.0f;
            }

            if(powerPercentLabel != null)
            {
                powerPercentLabel.alpha = OptionManager.Instance.DisplayUnitHPPercent && _powerVisible ? 1.0f : 0.0f;
            }
        }

        /// <summary>
        /// An additional level shows "ALV n" in light green; a normal level shows "Lv n".
        /// </summary>
        public void SetLevel(int currentLevel, bool additionalLevel)
        {
            _level = currentLevel;

            if (levelLabel != null)
            {
                if (additionalLevel)
                {
                    levelLabel.text = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_LIGHT_GREEN, string.Format("{0} {1}", "ALV", currentLevel));
                }
                else
                {
                    levelLabel.text = String.Format("{0} {1}", "Lv", currentLevel);
                }
            }
        }

        /// <summary>
        /// Returns the cumulative experience stored for the previous level: 0 for level 1 or below,
        /// and -1 when either table lookup fails. The character's spec name serves as the table
        /// key, with the level as index.
        /// </summary>
        public int GetMinExp(int currentLevel)
        {
            if(currentLevel <= 1)
            {
                return 0;
            }

            SpecCharacterInfo specCharacterInfo = CorgiStaticData.Instance.GetData("characterInfo", _code) as SpecCharacterInfo;
            if (specCharacterInfo == null)
            {
                return -1;
            }

            var specCharacterLevelInfo = CorgiStaticData.Instance.GetData(specCharacterInfo.name, currentLevel - 1) as SpecCharacterLevelInfo;
            if (specCharacterLevelInfo != null)
            {
                return specCharacterLevelInfo.exp;
            }

            return -1;
        }

        /// <summary>
        /// Returns the experience span of one level: table[level] minus table[level-1]. For example
        /// entries of 300 and 700 give 400 for level 3. Level 1, or a missing previous entry,
        /// returns table[level] whole. A missing spec or level entry returns -1.
        /// </summary>
        public int GetMaxExp(int currentLevel)
        {
            SpecCharacterInfo specCharacterInfo = CorgiStaticData.Instance.GetData("characterInfo", _code) as SpecCharacterInfo;
            if (specCharacterInfo == null)
            {
                return -1;
            }

            SpecCharacterLevelInfo prevSpecCharacterLevelInfo = null;
            if (currentLevel > 1)
            {
                prevSpecCharacterLevelInfo = CorgiStaticData.Instance.GetData(specCharacterInfo.name, currentLevel - 1) as SpecCharacterLevelInfo;
            }
            var specCharacterLevelInfo = CorgiStaticData.Instance.GetData(specCharacterInfo.name, currentLevel) as SpecCharacterLevelInfo;

            if (specCharacterLevelInfo != null)
            {
                if (prevSpecCharacterLevelInfo == null)
                {
                    return specCharacterLevelInfo.exp;
                }

                return specCharacterLevelInfo.exp - prevSpecCharacterLevelInfo.exp;
            }

            return -1;
        }

        /// <summary>
        /// Turns cumulative additional-grinding experience into progress within the given level.
        /// For example, with the previous level at 500, 620 becomes 120. At level 0 the raw value
        /// is used. A missing current or previous entry gives 0, and negatives are clamped to 0.
        /// </summary>
        public static float GetPartialExp(int additionalLevel, int additionalExp)
        {
            float resultExp = 0f;
            SpecAdditionalGrindingInfo specAdditionalGrindingInfo = CorgiLogicHelper.GetAdditionalGrindingInfo(additionalLevel);
            if (specAdditionalGrindingInfo == null)
            {
                return 0f;
            }

            int calcLevel = additionalLevel - 1;
            if (calcLevel < 0)
            {
                resultExp = additionalExp;
            }
            else
            {
                SpecAdditionalGrindingInfo prevSpecAdditionalGrindingInfo = CorgiLogicHelper.GetAdditionalGrindingInfo(calcLevel);
                if (prevSpecAdditionalGrindingInfo != null)
                {
                    resultExp = (float)additionalExp - (float)prevSpecAdditionalGrindingInfo.exp;
                }
            }

            return Mathf.Max(resultExp, 0f);
        }

        /// <summary>
        /// Span of one additional-grinding level, e.g. 900 minus 500 gives 400. Missing data and
        /// any span below 1 return 1, so callers never divide by zero.
        /// </summary>
        public static float GetPartialMaxExp(int additionalLevel)
        {
            float resultMaxExp = 0f;
            SpecAdditionalGrindingInfo specAdditionalGrindingInfo = CorgiLogicHelper.GetAdditionalGrindingInfo(additionalLevel);
            if (specAdditionalGrindingInfo == null)
            {
                return 1f;
            }

            int calcLevel = additionalLevel - 1;
            if (calcLevel < 0)
            {
                resultMaxExp = specAdditionalGrindingInfo.exp;
            }
            else
            {
                SpecAdditionalGrindingInfo prevSpecAdditionalGrindingInfo = CorgiLogicHelper.GetAdditionalGrindingInfo(calcLevel);
                if (prevSpecAdditionalGrindingInfo != null)
                {
                    resultMaxExp = (float)specAdditionalGrindingInfo.exp - (float)prevSpecAdditionalGrindingInfo.exp;
                }
            }

            return Mathf.Max(resultMaxExp, 1f);
        }

        /// <summary>
        /// Shows experience at once without animating. Additional levels store progress within the
        /// level, so _exp is not cumulative in that mode. For example 120 of 400 fills 0.3 of the
        /// bar; SetExpUI clamps the ratio.
        /// </summary>
        public void SetExp(int currentLevel, int currentExp, bool additionalLevel)
        {
            if (additionalLevel)
            {
                _exp = (int)GetPartialExp(currentLevel, currentExp);
                _maxExp = (int)GetPartialMaxExp(currentLevel);
            }
            else
            {
                _exp = currentExp;
                _maxExp = GetMaxExp(currentLevel);
            }

            //레벨
            SetLevel(currentLevel, additionalLevel);

            //경험치
            float expPct = (float)_exp / _maxExp;
            SetExpUI(expPct);
        }

        /// <summary>
        /// Hides the bonus label first so a stale value never stays shown. It is shown again only
        /// when the exp VIP bonus and its info both exist.
        /// </summary>
        private void SetVipBonus()
        {
            if (bonusExpLabel != null)
            {
                bonusExpLabel.gameObject.SetActive(false);
            }

            if (Player.Instance.HasVipBonus(VipBonusType.Exp))
            {
                SpecVipBonusInfo specVipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
                if (specVipBonusInfo == null)
                {
                    return;
                }

                if (bonusExpLabel != null)
                {
                    bonusExpLabel.gameObject.SetActive(true);
                    bonusExpLabel.text = String.Format("[80D02A]+{0}%[-]", specVipBonusInfo.expBonus);
                }
            }
        }

        /// <summary>
        /// Animates from the last stored level and experience to the target. The values are packed
        /// into one object array because starting a coroutine by name passes a single argument. The
        /// VIP label is refreshed before the animation starts.
        /// </summary>
        public void SetExpTo(int level, int exp, bool additionalLevel)
        {
            if( _level == -1 || _exp == -1 )
            {
                return;
            }

            object[] param = new object[] { _level, _exp, level, exp, additionalLevel };           
            SetVipBonus();
            StartCoroutine("SetExpProgress", param);
        }

        /// <summary>
        /// Each loop pass shows one level. Lower levels fill to 1, then the next pass starts from 0
        /// at the next level. At the target level the bar fills to the target ratio and the loop
        /// ends. Tween time is 0.5 s per full bar. For example, level 3 at 100/400 to level 4 at
        /// 50/500 tweens 0.25 to 1 in 0.375 s, then 0 to 0.1 in 0.05 s.
        /// </summary>
        IEnumerator SetExpProgress(object[] param)
        {
            int currentLevel = (int)param[0];
            int currentExp = (int)param[1];
            int targetLevel = (int)param[2];
            int targetExp = (int)param[3];
            bool additionalLevel = (bool)param[4];

            bool progressOver = false;
            float value = 0f;
            float targetValue = 0f;

            if (!additionalLevel)
            {
                _maxExp = GetMaxExp(currentLevel);
                // The starting experience is divided by the current level's span, matching what
                // SetExp stored.
                value = (float)currentExp / _maxExp;
            }
            else
            {
                _maxExp = (int)GetPartialMaxExp(currentLevel);
                value = (float)currentExp / _maxExp;
            }
            SetExpUI(value);

            while (!progressOver)
            {
                SetLevel(currentLevel, additionalLevel);

                if (currentLevel < targetLevel)
                {
                    targetValue = 1f;
                }
                else
                {
                    //레벨이 동일하기때문에 상위 if문 바디 내 코드들을 활용
                    if (additionalLevel)
                    {
                        currentExp = (int)GetPartialExp(targetLevel, targetExp);
                        _maxExp = (int)GetPartialMaxExp(targetLevel);
                    }
                    else
                    {
                        currentExp = targetExp;
                        _maxExp = GetMaxExp(targetLevel);
                    }

                    progressOver = true;
                    targetValue = (float)currentExp / _maxExp;
                }

                // Scales duration to the distance covered, so a full bar takes 0.5 s.
                float tweenTime = 0.5f * (targetValue - value);
                LeanTween.value(expBar.gameObject, SetExpUI, value, targetValue, tweenTime);

                ++currentLevel;
                value = 0;

                // The extra 0.01 s lets the tween finish before the next level resets the bar.
                yield return new WaitForSeconds(tweenTime + 0.01f);
            }
        }

        /// <summary>
        /// Clamps to [0, 1] and places the thumb at width times fill; for example width 200 at 0.3
        /// puts it at x = 60.
        /// </summary>
        public void SetExpUI(float normalValue)
        {
            normalValue = Math.Max(Math.Min(normalValue, 1f), 0f);

            if (expBar != null)
            {
                expBar.fillAmount = normalValue;

                if (expBarThumb != null)
                {
                    float barLength = expBar.width * normalValue;
                    expBarThumb.SetLocalPositionX(barLength);
                }
            }
        }

        /// <summary>
        /// True fades the HP and power widgets to 0 over 0.3 s, then at 0.2 s SwitchHealthBars
        /// deactivates them and fades the experience widgets in. False only snaps the experience
        /// and level widgets to 0 alpha and hides the thumb; the HP and power widgets are left as
        /// they are.
        /// </summary>
        public void SetExpVisible(bool visible)
        {
            if (visible)
            {
                if (healthBar != null)
                {
                    TweenAlpha.Begin(healthBar.gameObject, 0.3f, 0f);
                }
                if (healthBarBG != null)
                {
                    TweenAlpha.Begin(healthBarBG.gameObject, 0.3f, 0f);
                }
                if (healthPercentLabel != null)
                {
                    TweenAlpha.Begin(healthPercentLabel.gameObject, 0.3f, 0f);
                }
                if (powerBar != null)
                {
                    TweenAlpha.Begin(powerBar.gameObject, 0.3f, 0f);
                }
                if (powerIndicatorBar != null)
                {
                    TweenAlpha.Begin(powerIndicatorBar.gameObject, 0.3f, 0f);
                }
                if (powerPercentLabel != null)
                {
                    TweenAlpha.Begin(powerPercentLabel.gameObject, 0.3f, 0f);
                }

                Invoke("SwitchHealthBars", 0.2f);
            }
            else
            {
                if (expBar != null)
                {
                    expBar.alpha = 0f;
                }
                if (expBarBG != null)
                {
                    expBarBG.alpha = 0f;
                }
                HideExpBarEffect();
                if (levelLabel != null)
                {
                    levelLabel.alpha = 0f;
                }
                if (levelLabelBG != null)
                {
                    levelLabelBG.alpha = 0f;
                }
            }
        }

        /// <summary>
        /// Invoked by name from SetExpVisible. Deactivating the HP and power objects keeps later
        /// alpha changes, such as SetPowerVisible, from showing them. The thumb appears 0.3 s
        /// later, once the bar has faded in.
        /// </summary>
        public void SwitchHealthBars()
        {
            if (healthBar != null)
            {
                healthBar.gameObject.SetActive(false);
            }
            if (healthBarBG != null)
            {
                healthBarBG.gameObject.SetActive(false);
            }
            if (healthPercentLabel != null)
            {
                healthPercentLabel.gameObject.SetActive(false);
            }

            if (powerBar != null)
            {
                powerBar.gameObject.SetActive(false);
            }
            if (powerIndicatorBar != null)
            {
                powerIndicatorBar.gameObject.SetActive(false);
            }

            if (powerPercentLabel != null)
            {
                powerPercentLabel.gameObject.SetActive(false);
            }

            if (expBar != null)
            {
                TweenAlpha.Begin(expBar.gameObject, 0.3f, 1f);
            }

            if (expBarBG != null)
            {
                TweenAlpha.Begin(expBarBG.gameObject, 0.3f, 1f);
            }

            Invoke("ShowExpBarEffect", 0.3f);

            if (levelLabel != null)
            {
                TweenAlpha.Begin(levelLabel.gameObject, 0.3f, 1f);
            }

            if (levelLabelBG != null)
            {
                TweenAlpha.Begin(levelLabelBG.gameObject, 0.3f, 1f);
            }
        }

        public void ShowExpBarEffect()
        {
            if (expBarThumb != null)
            {
                expBarThumb.gameObject.SetActive(true);
            }
        }

        public void HideExpBarEffect()
        {
            if (expBarThumb != null)
            {
                expBarThumb.gameObject.SetActive(false);
            }
        }

        public void SetCharacterDamageVisible(bool visible)
        {
            if(characterDamageSprite != null)
            {
                characterDamageSprite.SetVisible(visible);
            }
        }
        /**
         * aggro
        */
        public AggroState AggroLevel
        {
            set
            {
                _aggroState = value;
                if (aggroAnimator != null)
                {
                    aggroAnimator.SetInteger("AggroState", (int)_aggroState);
                }
            }

            get
            {
                return _aggroState;
            }
        }

        /// <summary>
        /// Stores the role but not the grade. The sprite name comes from role, grade and dead flag
        /// together.
        /// </summary>
        private void SetCharacterRoleType(CharRoleType charRoleType, CharacterGrade charGrade, bool isDead)
        {
            _charRoleType = charRoleType;

            if(characterRoleTypeSprite != null)
            {
                characterRoleTypeSprite.spriteName = SpriteNameStringHelper.CharacterRoleType(charRoleType, charGrade, isDead);
            }
        }

        /// <summary>
        /// Raises the active character's model 35 units on local Y and lowers it back to 0 when not
        /// active, either with a 0.2 s tween or at once. Cancelling stops an earlier move from
        /// overriding this one. The controller's CurrentAction and the turn effect follow, and a
        /// skin-specific sound plays only on request.
        /// </summary>
        private void SetCharacterCurrentAction(bool isAction, bool isLucky, bool useTween, bool playSound)
        {
            if(characterTexture != null)
            {
                float textureOffset = ( isAction ) ? 35.0f : 0.0f;
                if (useTween)
                {
                    LeanTween.cancel(characterTexture.gameObject);
                    LeanTween.moveLocalY(characterTexture.gameObject, textureOffset, 0.2f);
                }
                else
                {
                    characterTexture.transform.SetLocalPositionY(textureOffset);
                }
            }

            if(characterTexture != null)
            {
                characterTexture.CurrentAction = isAction;
            }

            ShowTurnEffect(isAction, isLucky);

            if (playSound == true)
            {
                long characterSkinCode = CorgiLogicHelper.GetCharacterSkinCodeByModelName(ModelName);
                SoundHelper.PlayCharacterSpecialSound(characterSkinCode, 0.0f, true);
            }
        }

        /// <summary>
        /// Always tweens the move and never plays the special sound.
        /// </summary>
        public override void SetCurrentAction(bool isAction, bool isLucky)
        {
            base.SetCurrentAction(isAction, isLucky);
            SetCharacterCurrentAction(isAction, isLucky, true, false);
        }

        /// <summary>
        /// The plain effect shows only on a non-lucky turn. The lucky effect needs both its object
        /// and its particle. Its voice plays only while the effect was inactive, so repeated calls
        /// do not repeat the voice. Hiding clears and stops the particles.
        /// </summary>
        public void ShowTurnEffect(bool show, bool isLucky)
        {
            if (turnEffect != null)
            {
                if (show && !isLucky)
                {
                    turnEffect.SetActive(true);
                }
                else
                {
                    turnEffect.SetActive(false);
                }
            }

            if (luckyTurnEffect != null &&
                luckyTurnParticle != null)
            {
                if (show && isLucky == true)
                {
                    if (luckyTurnEffect.activeSelf == false)
                    {
                        SoundHelper.PlayCharacterVoice(_modelName, CharacterVoiceType.ActiveLuck);
                    }

                    luckyTurnEffect.SetActive(true);
                    luckyTurnParticle.Play();
                }
                else
                {
                    luckyTurnEffect.SetActive(false);
                    luckyTurnParticle.Clear();
                    luckyTurnParticle.Stop();
                }
            }
        }

        public void ShowLevelUpEffect(bool show)
        {
            if (levelUpEffect != null)
            {
                // Moved onto the UI layer before toggling so the effect renders with the UI
                // camera.
                CorgiArtTools.SetLayer(levelUpEffect, CorgiLayer.UILayer, true);
                levelUpEffect.SetActive(show);
            }
        }

        /// <summary>
        /// EffectAnchor 가 지정되어있는 경우는 해당 위치 고정으로 이펙트를 실행합니다.
        /// </summary>
        /// <param name="effectContainer">현재 캠에 기준으로 이펙트를 재생시킬 컨테이너</param>
        public override Vector3 GetEffectPositionForCamera(EffectAnchorType anchorType, GameObject effectContainer)
        {
            if (anchorType == EffectAnchorType.Target)
            {
                return Vector3.zero;
            }

            Vector3 effectPosition;

            GameObject go = GetEffectAnchor(anchorType);
            if (go != null)
            {
                effectPosition = go.transform.position;
            }
            else
            {
                go = gameObject;
                effectPosition = go.transform.position;
            }

            var sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            if (sceneManager != null)
            {
                //제자리 보정
                Camera cameraForLayer = NGUITools.FindCameraForLayer(go.layer);
                Camera camera = NGUITools.FindCameraForLayer(effectContainer.layer);
                if (camera != null && cameraForLayer != null)
                {
                    effectPosition = camera.ViewportToWorldPoint(cameraForLayer.WorldToViewportPoint(effectPosition));
                }
            }


            //깊이보정
            float z = effectPosition.z + 5;
            effectPosition *= z / effectPosition.z;

            return effectPosition;
        }

        public override GameObject GetEffectAnchor(EffectAnchorType anchorType)
        {
            if (effectAnchors != null)
            {
                return effectAnchors.GetEffectAnchor(anchorType);
            }
            return null;
        }

        /// <summary>
        /// 캐릭터에 따라서 붙어있는 State 이펙트가 바뀔 수 있어서 virtual
        /// </summary>
        public override GameObject GetMezEffectContainer()
        {
            var sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            if (sceneManager != null)
            {
                return sceneManager.effectContainer;
            }

            return GetEffectAnchor(EffectAnchorType.Behavior);
        }

        private void Test()
        {
        }
    }
}
