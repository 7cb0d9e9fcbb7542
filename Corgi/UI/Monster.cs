/*
 * Drives the on-screen view of one battle monster. Binding a game-logic monster copies its code,
 * id, grade, localized name and model spec. Setting the spec starts a coroutine that takes the
 * model from the resource pool, parents it under the container, picks up its Animator and
 * MonsterVariation, sets layer and sorting depth, then starts the idle animation at a random
 * point. Later status updates feed the barrier, buff lists, mez effects and HP into tweened bars,
 * and an HP tween ending at zero schedules a liveness check that can call Dead. Dead fades the
 * overlay out, and that fade's completion calls Clear, which returns the model to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Art;
using Corgi.Spec;

namespace Corgi.UI
{
    public class Monster : Unit
	{
		/// <summary>
		/// Bar layouts chosen by SetHelthBarType; each one sets sprite names, sizes and positions
		/// of the HP, background and barrier bars.
		/// </summary>
		public enum eHealthBarType
		{
			Normal = 0,
			Boss,
			SmallBoss,
		}

		public GameObject monsterModelContainer;
		public Animator monsterAnimator;
		public MonsterVariation monsterVariation;
		public UILabel monsterNameLabel;
		public MonsterGrade monsterGrade;
		public UILabel monsterTurnOrder;
		public UISprite monsterTurnAttack;
		public UISprite gageCover;
		public GameObject bigBossGageGameObject;

		/// <summary>
		/// Environment tint as HSB parts in the 0–1 range; it starts as full-brightness, opaque
		/// white (h 0, s 0, b 1, a 1).
		/// </summary>
		private HSBColor _environmentColor = new HSBColor(0.0f, 0.0f, 1.0f, 1.0f);
		/// <summary>
		/// Fraction that multiplies the environment brightness in ApplyEnvironmentColor;
		/// FormationBrightness exposes it as a percent.
		/// </summary>
		private float _formationBrightness = 1.0f;
		private float _formationScale = 1.0f; 

		/// <summary>
		/// Last known position of the UnitCenter anchor; it stays at its previous value (zero at
		/// first) whenever that anchor is missing.
		/// </summary>
		private Vector3 _unitCenterPosition = Vector3.zero;

		protected Corgi.Spec.SpecModelInfo _modelSpec = null;
		private GameObject _monsterModelObject = null;
		/// <summary>
		/// Offset added to SL_Level4 when the sorting layer is chosen; the setter keeps it at zero
		/// or above.
		/// </summary>
		private int _monsterDepth = 0;
		private int _turnOrder = 0;
		/// <summary>
		/// Start point for the idle clip, drawn in SetModel; the animation coroutine loops while it
		/// is above zero and resets it to 0 once applied.
		/// </summary>
		private float _animationNormalizedTime = 0.0f;
		private string _monsterId;

		/// <summary>
		/// Start and end colours that HitBlinkInterpolation blends between during a hit blink.
		/// </summary>
		private Color _fromColor;
		private Color _toColor;   

		public override long Code
		{
			get { return _code; }
			set 
			{ 
				base.Code = value; 
			}
		}

		public string MonsterId
		{
			get { return _monsterId; }
			set { _monsterId = value; }
		}

		/// <summary>
		/// The label shows only positive orders, and the attack sprite shows only at exactly 0. For
		/// example, 3 shows "3" with the sprite hidden, 0 shows an empty label with the sprite
		/// visible, and -1 (set by Clear and Dead) hides both.
		/// </summary>
		public int TurnOrder
		{
			get { return _turnOrder; }
			set
			{
				_turnOrder = value;     

				if(monsterTurnOrder != null)
				{
					monsterTurnOrder.text = (_turnOrder > 0 ? _turnOrder.ToString() : string.Empty);
				}
				if(monsterTurnAttack != null)
				{
					monsterTurnAttack.alpha = (_turnOrder != 0 ? 0.0f : 1.0f);
				}
			}
		}
        	
		/// <summary>
		/// The model reloads only when a different spec reference arrives, so assigning the same
		/// spec again does not reallocate it. SetHPTag runs every time and resets the bar to full
		/// (1 of 1) and visible.
		/// </summary>
		public SpecModelInfo ModelSpec
		{
			set
			{
				if (_modelSpec != value)
				{
					_modelSpec = value;
					LoadModel();
				}

				SetHPTag();
			}
		}

		public int Grade
		{
			set
			{
				if(monsterGrade != null)
				{
					monsterGrade.Grade = value;
				}
			}
		}

		/// <summary>
		/// Negative depths clamp to 0 so the layer never falls below SL_Level4; the depth applies
		/// at once if a model is loaded, and otherwise when OnCrtModelSet loads one.
		/// </summary>
		public int MonsterDepth
		{
			get { return _monsterDepth; }
			set
			{
				value = Math.Max(0, value);
				_monsterDepth = value;
				SetMonsterModelDepth();
			}
		}

        /// <summary>
        /// The value is ignored; OnCrtModelSet takes the model name from _modelSpec.modelName.
        /// </summary>
        public override string ModelName
		{
			set { }
		}
 
		/// <summary>
		/// The getter returns null when there is no label. The setter also reapplies the
		/// display-name option, so a new name respects the current setting, and without a label the
		/// value is dropped.
		/// </summary>
		public string MonsterName
		{
			get 
			{
				return (monsterNameLabel != null ? monsterNameLabel.text : null);				 
			}
			set 
			{
				if (monsterNameLabel != null)
				{
					monsterNameLabel.text = value;
					monsterNameLabel.alpha = global::Singleton<OptionManager>.Instance.DisplayMonsterName ? 1.0f : 0.0f;
				}
			}
		}

		public override float UnitBaseDelay
		{
			get
			{
				// Without a model spec the base delay is 0.
				return (_modelSpec == null ? 0.0f : _modelSpec.baseDelay);
			}
		}

		/// <summary>
		/// Percent view of the brightness fraction: setting 80 stores 0.8 and reapplies the colour
		/// at once, and the getter rounds 0.8 × 100 back to 80.
		/// </summary>
		public int FormationBrightness
		{
			get 
			{ 
				return Mathf.RoundToInt (_formationBrightness * 100.0f); 
			}
			set 
			{ 
				_formationBrightness = value / 100.0f;
				ApplyEnvironmentColor ();
			}
		}

		/// <summary>
		/// Same percent conversion: 150 stores 1.5. SetModel pushes the stored scale again, because
		/// the variation may not exist yet when this is set.
		/// </summary>
		public int FormationScale
		{
			get 
			{ 
				return Mathf.RoundToInt (_formationScale * 100.0f); 
			}
			set 
			{ 
				_formationScale = value / 100.0f; 
				
				if(monsterVariation != null)
				{
					monsterVariation.FormationScale = _formationScale;
				}
			}
		}
		#region unity_event

		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// Only drops references here; unlike Clear, it does not release the pooled model.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();       

			_modelSpec = null;
			_monsterModelObject = null;
			monsterAnimator = null;
			monsterVariation = null;
		}
		#endregion
        public override GameObject GetModel()
		{
			// Falls back to the container while no model with a MonsterVariation is loaded.
			return monsterVariation != null ? monsterVariation.gameObject : monsterModelContainer;
		}

		public override bool IsAlive()
		{
			// A cleared monster has a null spec, so it counts as not alive even when the base unit
			// does.
			return base.IsAlive() && _modelSpec != null;
		}

		/// <summary>
		/// Binding succeeds only if the base binding succeeds and the unit is a game-logic Monster
		/// with a spec. Assigning ModelSpec starts the model load and sets HP to 1 of 1. SetHP(100,
		/// 100) then overrides that to full, UpdateHPUI draws it, and Appear fades the overlay in
		/// over 0.3 s.
		/// </summary>
		public override bool BindUnit(IUnit unit)
		{
			if (base.BindUnit (unit) == true)
			{
				Corgi.GameLogic.Monster monster = unit as Corgi.GameLogic.Monster;
				if (monster != null)
				{
					if (monster.ModelSpec == null)
					{
						Debug.LogError("invalid model spec for a monster : " + monster.Code);
						return false;
					}						

					Code = monster.Code;
					MonsterId = monster.Id;
					Grade = monster.UnitGrade;
					MonsterName = global::Singleton<CorgiStaticStringData>.Instance.GetString (LangStringType.unitInfo, "name", monster.Code);
					ModelSpec = monster.ModelSpec;
					SetHP (100, 100);
					UpdateHPUI (GetHPPercent ());
					Appear (0.3f);
					return true;
				}
			}

			return false;
		}

		public override void UpdateOptionChange()
		{
			// Nothing is refreshed until a unit has been set.
			if (!IsSet)
			{
				return;
			}

			base.UpdateOptionChange ();

			if(monsterNameLabel != null)
			{
				monsterNameLabel.alpha = global::Singleton<OptionManager>.Instance.DisplayMonsterName ? 1.0f : 0.0f;
			}
		}

		public override bool IsMonster()
		{
			return true;
		}

		/// <summary>
		/// With death effects enabled, HP goes through SetHPFinally, which waits for pending HP
		/// updates and then tweens; with _skipDeadEffect set, HP is applied at once.
		/// </summary>
		public void UpdateStatus(Corgi.GameLogic.Monster monster, bool hpUpdate)
		{
			if (monster == null)
			{
				return;
			}

			SetBarrier (monster);

			if(hpUpdate)
			{
				if(_skipDeadEffect == false)
				{
					SetHPFinally(monster);
				}
				else
				{
					SetHP (monster.CurHP, monster.MaxHP);
				}
			}

			SetContinousList(monster.BuffList, monster.DebuffList, monster.AuraList);
			UpdateMez (monster);
		}

		/// <summary>
		/// Runs when an HP tween to zero completes. If the logic unit is no longer available, Dead
		/// is invoked by name after 0.01 s; otherwise the unit only logs that it is still alive.
		/// </summary>
		void CheckAlive()
		{
			if(_unit == null)
			{
				return;
			}

			if(_unit.IsAvailable() == false)
			{
				Debug.LogWarning ("Dead : " + _unit.IsAvailable() + " / " + GetHPPercent());
				Invoke ("Dead", 0.01f);
			}
			else
			{
				Debug.LogWarning ("Alive : " + _unit.IsAvailable () + " / " + GetHPPercent ());
			}
		}

		/// <summary>
		/// The logic monster fills the list with effect ids through OnUpdateStatus, and the base
		/// UpdateStatusEffect shows them.
		/// </summary>
		public void UpdateMez(Corgi.GameLogic.Monster monster)
		{
			if (monster == null)
			{
				return;
			}           

			List<long> addBlockEffectIdList = new List<long> ();
			monster.OnUpdateStatus (ref addBlockEffectIdList);

			UpdateStatusEffect (addBlockEffectIdList);
		}
		
		protected override void SetAnimationSpeed(float speedRatio)
		{
			if (monsterAnimator != null)
			{
				monsterAnimator.speed = speedRatio;
			}
		}
		/// <summary>
		/// Resets the view for reuse. The animator and variation references came from the pooled
		/// model, so they are dropped together with it after it is released.
		/// </summary>
		public override void Clear()
		{
			base.Clear ();

			SetHPVisible (false);
			TurnOrder = -1;
			Grade = 0;
			MonsterName = null;
			_modelSpec = null;
			_formationBrightness = 1.0f;
			ResourcePool.instance.Release(_monsterModelObject);
			_monsterModelObject = null;
			monsterAnimator = null;
			monsterVariation = null;
		}

		/// <summary>
		/// Repeated calls and a Code of -1 return early. The skip path fades out with zero
		/// duration. Otherwise, tweens on the variation (such as a hit blink) are cancelled so they
		/// cannot overwrite the dead colour; the effect and sound play, and the fade runs 0.5 s
		/// after a 0.2 s delay. In both paths the fade's completion calls Clear.
		/// </summary>
		public override void Dead()
		{
			if(_isDead || Code == -1)
			{
				return;
			}     

            base.Dead ();

			SetHPVisible (false);
			TurnOrder = -1;
			Grade = 0;
			MonsterName = null;

			if(_skipDeadEffect == true)
			{
				Disappear (0.0f, 0.0f);
			}
			else
			{
				if(monsterVariation != null)
				{
					LeanTween.cancel (monsterVariation.gameObject);
					monsterVariation.SetMaterialColor (CorgiColorInst.COLOR_MONSTER_DEAD);
					monsterVariation.ShowMonsterDeathEffect ();
				}

				SoundHelper.PlayMonsterDeathSound (0f);
				Disappear (0.5f, 0.2f);
			}						
		}

		/// <summary>
		/// The new HP floors at zero. With current 30 and amount -50, max(-20, 0) gives 0, so the
		/// tween schedules CheckAlive. One pending HP update is then released, which is the count
		/// SetHPFinally waits on.
		/// </summary>
		public override void UpdateHPChange(int amount)
		{
			int currentHp = Math.Max((int)_currentHP + amount, 0);
			SetHPGradually (currentHp, (int)_maxHP);
			ReleaseHpUpdateCount ();
		}

		private void SetBarrier(Corgi.GameLogic.Monster monster)
		{
			if(monster == null)
			{
				return;
			}         

			if(barrierBar != null && barrierEffectBar != null)
			{               
				SetBarrierGradually (monster.BarrierAmount, monster.MaxHP);
			}
		}

		/// <summary>
		/// The percent is amount over max, or 0 when max is 0: 250 of 1000 gives 0.25. A rise above
		/// _tempBarrierPct tweens the main bar up over 0.5 s. A drop sets the main bar at once and
		/// lets the effect bar trail down over 1 s, which shows the lost part. Both paths finish in
		/// BarrierUpdateFinish.
		/// </summary>
		private void SetBarrierGradually(int barrierAmount, int barrierMaxAmount)
		{
			float barrierPct = barrierMaxAmount != 0 ? ((float)barrierAmount / (float)barrierMaxAmount) : 0.0f;

			if(_tempBarrierPct < barrierPct)
			{
				LeanTween.cancel (barrierBar.gameObject);
				LeanTween.cancel (barrierEffectBar.gameObject);
				LeanTween.value (barrierBar.gameObject, UpdateBarrierUiIncrease, barrierBar.fillAmount, barrierPct, 0.5f).setEase (LeanTweenType.easeOutSine).setOnComplete (BarrierUpdateFinish);			
			}
			else
			{
				LeanTween.cancel (barrierBar.gameObject);
				barrierBar.fillAmount = barrierPct;
				LeanTween.value (barrierEffectBar.gameObject, UpdateBarrierUiDecrease, barrierEffectBar.fillAmount, barrierPct, 1.0f).setEase (LeanTweenType.linear).setOnComplete (BarrierUpdateFinish);
			}
		}

		public override void SetHP(int currentHP, int maxHP)
		{
			base.SetHP (currentHP, maxHP);
		}

		public void SetHPGradually(int currentHP, int maxHP)
		{
			// Base values update at once, so GetHPPercent already gives the new value while the
			// bar is still tweening from its current fill.
			base.SetHP (currentHP, maxHP);

			if(healthBar != null)
			{
				float hpPercent = GetHPPercent ();

				// Cancelling first keeps two tweens from driving the bar at the same time.
				LeanTween.cancel (healthBar.gameObject);
				LTDescr descr = LeanTween.value (healthBar.gameObject, UpdateHPUI, healthBar.fillAmount, hpPercent, 0.2f).setEase (LeanTweenType.easeOutSine);

				if(currentHP <= 0)
				{
					descr.setOnComplete (CheckAlive);
				}
			}
		}

		/// <summary>
		/// While _hpUpdateCount is above zero, a single 0.1 s retry is scheduled, and
		/// _hpUpdateDescr prevents stacking more retries. The closure captures the logic monster,
		/// so each retry reads its current HP, and once the count reaches zero or below, the bar
		/// tweens to that value.
		/// </summary>
		void SetHPFinally(Corgi.GameLogic.Monster monster)
		{
			if(monster == null)
			{
				return;
			}

			if(_hpUpdateCount <= 0)
			{
				SetHPGradually (monster.CurHP, monster.MaxHP);
				_hpUpdateDescr = null;
			}
			else
			{
				if(_hpUpdateDescr == null)
				{					
					System.Action ac = () => {
						_hpUpdateDescr = null;
						SetHPFinally(monster);
						return;
					};
					_hpUpdateDescr = LeanTween.delayedCall (0.1f, ac);
				}
			}         
		}

		/// <summary>
		/// Tween callback that forwards the overlay alpha to the variation.
		/// </summary>
		public void onOverlayAlphaUpdate(float value)
		{
			if(monsterVariation != null)
			{
				monsterVariation.SetOverlayAlpha (value);
			}
		}
        
		public void Appear(float duration)
		{
			Appear (duration, 0.0f);
		}

		/// <summary>
		/// Tweens the overlay alpha from 0.5 to 1. The earlier cancel stops a running fade on this
		/// object from also finishing and calling Clear. On completion the unit-center position is
		/// cached again.
		/// </summary>
		public void Appear(float duration, float delay)
		{
			LeanTween.cancel (this.gameObject);
			LeanTween.value (base.gameObject, onOverlayAlphaUpdate, 0.5f, 1.0f, duration).setDelay (delay).setOnComplete (onFinishedAppear);
		}

		public void Disappear(float duration)
		{
			Disappear (duration, 0.0f);
		}

		/// <summary>
		/// Tweens the overlay alpha from 1 to 0; on completion Clear runs.
		/// </summary>
		public void Disappear(float duration, float delay)
		{
			LeanTween.cancel (this.gameObject);
			LeanTween.value (base.gameObject, onOverlayAlphaUpdate, 1.0f, 0.0f, duration).setDelay (delay).setOnComplete (onFinishedDisappear);
		}
        
		protected override void SetModel(string modelName)
		{
			_initShakingObjectPos = false;

			// Runs only while a spec is present.
			if (IsAlive())
			{
                if (monsterAnimator != null)
					{                        
						// Range(0.01, 100) / 100 gives a value from 0.0001 to 1.0, always above
						// zero, so the animation coroutine applies it.
						_animationNormalizedTime = UnityEngine.Random.Range(0.01f, 100.0f) / 100.0f;
						monsterAnimator.gameObject.SetActive(true);
						monsterAnimator.enabled = true;					
					}
				
				// Scale and colour are pushed here because setters called before the model loaded
				// had no variation to reach.
				if (monsterVariation != null)
				{
					monsterVariation.ModelSpec = _modelSpec;
					monsterVariation.FormationScale = _formationScale;
					monsterVariation.ResetBasePosition();
					ApplyEnvironmentColor();
					GetUnitCenterPosition();
				}
			}
		}

		/// <summary>
		/// Polls once per frame until the resource stack reports it is done.
		/// </summary>
		IEnumerator OnCrtModelSet()
		{			
			_modelName = _modelSpec.modelName;	
			
			IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack (CorgiConst.MONSTER_MODEL_FOLDER + _modelName);			
			while (cResourceStack.IsDone == false)
			{
				yield return 0;
			}			

			// Any previous model goes back to the pool before the new one is allocated.
			if(_monsterModelObject != null)
			{
				ResourcePool.instance.Release(_monsterModelObject);
			}
            _monsterModelObject = cResourceStack.Alloc();
            if (_monsterModelObject != null)
			{
				// Colliders are removed, and the model is placed at the container's local origin.
				CorgiExtensions.DestroyMeshColliders (_monsterModelObject);

				if(monsterModelContainer != null)
				{
					_monsterModelObject.transform.parent = monsterModelContainer.transform;
					_monsterModelObject.transform.localPosition = Vector3.zero;
				}
                
				monsterAnimator = _monsterModelObject.GetComponentInChildren<Animator>();
				monsterVariation = _monsterModelObject.GetComponentInChildren<MonsterVariation>();

				// Layer is set on the whole hierarchy, then depth is applied now that a model
				// exists.
				CorgiArtTools.SetLayer (_monsterModelObject, CorgiLayer.MonsterModelLayer, true);
                SetMonsterModelDepth();
			}

			// SetModel runs even if Alloc returned nothing; it skips the parts whose components
			// are missing.
			SetModel (_modelName);
			yield return StartCoroutine (OnCrtSetMonsterAnimationSequence ());
		}

		/// <summary>
		/// Each frame, once layer 0 reports a state with positive length, the clip jumps to the
		/// stored normalized time, and clearing that time ends the loop.
		/// </summary>
		IEnumerator OnCrtSetMonsterAnimationSequence()
		{
			if (_animationNormalizedTime > 0.0f)
			{				
				int count = 0;
				while (_animationNormalizedTime > 0.0f)
				{					
					Debug.LogWarning("monster seq count : " + count++);
					if (monsterAnimator != null)
					{                        
						AnimatorStateInfo info = monsterAnimator.GetCurrentAnimatorStateInfo(0);
						if(info.length > 0)
						{
							monsterAnimator.Play(0, 0, _animationNormalizedTime);
							_animationNormalizedTime = 0.0f;
						}
					}

					yield return 0;
				}					
			}
		}

		private void LoadModel()
		{
			if (_modelSpec != null)
			{
				StartCoroutine (OnCrtModelSet ());
			}
		}

		private void SetMonsterModelDepth()
		{
			// For example, a depth of 2 selects SL_Level4 + 2.
			if (_monsterModelObject != null)
			{
				CorgiSortingLayer sortingLayer = (CorgiSortingLayer)((int)CorgiSortingLayer.SL_Level4 + _monsterDepth);
				CorgiArtTools.SetSortingLayer (_monsterModelObject, sortingLayer);
			}
		}

		/// <summary>
		/// Stores the colour only; ApplyEnvironmentColor must be called to show it.
		/// </summary>
		public void SetEnvironmentColor(HSBColor hsbColor)
		{
			_environmentColor.h = hsbColor.h;
			_environmentColor.s = hsbColor.s;
			_environmentColor.b = hsbColor.b;
			_environmentColor.a = hsbColor.a;			
		}

		public void SetEnvironmentColor(List<int> environmentColor)
		{
			// Needs exactly four entries in hue, saturation, brightness, alpha order; any other
			// count is ignored.
			if(environmentColor == null || environmentColor.Count != 4)
			{
				return;
			}

			SetEnvironmentColor (environmentColor [0], environmentColor [1], environmentColor [2], environmentColor [3]);
		}

		/// <summary>
		/// Hue is in degrees and the rest are percents: (180, 50, 80, 100) becomes (0.5, 0.5, 0.8,
		/// 1.0).
		/// </summary>
		public void SetEnvironmentColor(int hue, int saturation, int brightness, int alpha)
		{
			_environmentColor.h = hue / 360.0f;
			_environmentColor.s = saturation / 100.0f;
			_environmentColor.b = brightness / 100.0f;
			_environmentColor.a = alpha / 100.0f;
		}

		public void ApplyEnvironmentColor()
		{
			if(monsterVariation != null)
			{   
				// Brightness is scaled only for this call and then restored, so repeated calls do
				// not compound. With b 0.8 and a factor of 0.5, the overlay uses 0.4 and the
				// stored value stays 0.8.
				float brightness = _environmentColor.b;
				_environmentColor.b *= _formationBrightness;
				monsterVariation.SetOverlayColor (_environmentColor.ToColor ());
				_environmentColor.b = brightness;
			}
		}

		public void SetPosition()
		{			
			if(monsterModelContainer == null)
			{
				return;
			}

			Vector3 containerPos = monsterModelContainer.transform.position;

			// On the UI layer, the container's world position is projected through the model
			// camera to viewport space, then back through the UI camera, so the UI sits over the
			// model.
			if(gameObject.layer == (int)CorgiLayer.MonsterUILayer)
			{
				Camera cameraOfTwoDimention = CorgiArtTools.FindCameraForLayer (CorgiLayer.MonsterUILayer);
				Camera cameraOfThreeDimention = CorgiArtTools.FindCameraForLayer (CorgiLayer.MonsterModelLayer);

				if(cameraOfThreeDimention != null && cameraOfTwoDimention != null)
				{
					transform.position = cameraOfTwoDimention.ViewportToWorldPoint (cameraOfThreeDimention.WorldToViewportPoint(containerPos));

					Vector3 localPos = transform.localPosition;
					// Local Y snaps to one of two rows (250 for positions at or above 200, else
					// -60), and the result becomes the shake origin.
					if(localPos.y >= 200.0f)
					{
						transform.SetLocalPositionY(250.0f);
					}
					else
					{                        
						transform.SetLocalPositionY(-60.0f);
					}

					transform.SetLocalPositionZ(0.0f);
					_shakingObjectPosX = transform.localPosition.x;
					_shakingObjectPosY = transform.localPosition.y;
				}				
			}
			else
			{
				transform.localPosition = Vector3.zero;
				// Off the UI layer, scale grows with the container's depth: z 7 gives 0.005, and z
				// 14 gives 0.01.
				transform.localScale = Vector3.one * 0.005f * (containerPos.z / 7);
			}			
		}

		/// <summary>
		/// Writes warnings describing the animator's layer 0 state and its current clips with their
		/// weights.
		/// </summary>
		void LogAnimatorInfo()
		{
			if(monsterAnimator != null)
			{
				Debug.LogWarning(" *** monsterAnimator : " + monsterAnimator + " / " + _animationNormalizedTime);

				AnimatorStateInfo stateInfo = monsterAnimator.GetCurrentAnimatorStateInfo(0);
				Debug.LogWarning ("  -> AnimatorStateInfo0 : " + stateInfo.nameHash + " / " + monsterAnimator.GetLayerName( 0 ) + " / " + stateInfo.length  + " / " + stateInfo.normalizedTime + " / " +
				                  stateInfo.IsName("Base Layer.orc_fighter_idle")); 

				AnimatorClipInfo[] clipInfoList = monsterAnimator.GetCurrentAnimatorClipInfo(0);
				foreach(AnimatorClipInfo clipInfo in clipInfoList)
				{
					Debug.LogWarning ("    -> AnimationInfo : " + clipInfo.clip + " / " + clipInfo.weight);
				}
			}
		}

		/// <summary>
		/// Resets HP to 1 of 1 and shows the bar.
		/// </summary>
		void SetHPTag()
		{
			SetHP (1, 1);
			SetHPVisible (true);
		}       

        public override void SetCurrentAction(bool isAction, bool isLucky)
		{
			// Actions are ignored once the model spec is gone.
			if (!IsAlive())
			{
				return;
			}

			base.SetCurrentAction(isAction, isLucky);
		}
        
		/// <summary>
		/// Fires the animator trigger and plays the sound keyed by the model name.
		/// </summary>
		public void StartCurrentActionAnimation()
		{
			AnimationTrigger("currentAction");

			if(_modelSpec != null)
			{
				SoundHelper.PlayMonsterSpecialSound (_modelSpec.modelName, 0f);
			}
		}

		public void AnimationTrigger(string triggerName)
		{
			if(monsterAnimator != null)
			{
				monsterAnimator.SetTrigger(triggerName);
			}
		}

		/// <summary>
		/// Skipped while the variation is already tweening (another blink or a death fade), so
		/// blinks never stack. The first half blends toward the hit colour, and the second half,
		/// delayed by the same amount, blends back; with time 0.2 each half lasts 0.1 s. Completion
		/// reapplies the environment colour so the exact tint returns.
		/// </summary>
		public override void HitBlink(float time, float delay)
		{
			if(IsAlive() == false)
			{
				return;
			}

			if(monsterVariation != null && LeanTween.isTweening(monsterVariation.gameObject) == true)
			{
				return;
			}

			if(monsterVariation != null)
			{
				_fromColor = monsterVariation.GetOverlayColor ();
				_toColor = CorgiColorInst.COLOR_MONSTER_HIT;

				LeanTween.value (monsterVariation.gameObject, HitBlinkInterpolation, 0.0f, 1.0f, time * 0.5f).setEase (LeanTweenType.easeOutExpo);
				LeanTween.value (monsterVariation.gameObject, HitBlinkInterpolation, 1.0f, 0.0f, time * 0.5f).setEase (LeanTweenType.easeInExpo).setDelay (time * 0.5f).setOnComplete (ApplyEnvironmentColor); 
			}         
		}

		/// <summary>
		/// The parameter runs from 0 to 1 between _fromColor and _toColor.
		/// </summary>
		void HitBlinkInterpolation(float time)
		{
			if(monsterVariation != null)
			{
				Color color = Color.Lerp (_fromColor, _toColor, time);               
				monsterVariation.SetOverlayColor (color);            
			}
		}

		public override void Shaking(float range)
		{
			base.Shaking (range);

			if(monsterVariation != null)
			{
				monsterVariation.Shaking ();
			}
		}

		protected override void ShakeOver()
		{
			base.ShakeOver ();
			if(monsterVariation != null)
			{
				monsterVariation.ShakeOver ();
			}
		}

		/// <summary>
		/// ATTACK always gives zero. Otherwise the matching anchor's position is returned, then the
		/// variation's position, and -Vector3.one when neither exists.
		/// </summary>
		public override Vector3 GetEffectPositionForCamera(EffectAnchorType anchorType, GameObject effectContainer)
		{
			if(anchorType == EffectAnchorType.ATTACK)
			{
				return Vector3.zero;
			}

			GameObject anchor = GetEffectAnchor (anchorType);
			if(anchor != null)
			{			
				return anchor.transform.position;
			}

			return (null != monsterVariation ? monsterVariation.transform.position : -Vector3.one);
		}

		/// <summary>
		/// Returns the first preset entry with the requested type, skipping null entries; returns
		/// null when nothing matches or no preset is loaded.
		/// </summary>
		public override GameObject GetEffectAnchor(EffectAnchorType anchorType)
		{
			if(monsterVariation != null && monsterVariation.EffectAnchorPreset != null)
			{
                foreach(EffectAnchorPosition anchorData in monsterVariation.EffectAnchorPreset)
                {
                    if (anchorData == null)
                        continue;

                    if (anchorData.AnchorType == anchorType)
                    {
                        return anchorData.AnchorObject;
                    }
                }                
			}

			return null;
		}

		public override GameObject GetMezEffectContainer()
		{
			return GetEffectAnchor (EffectAnchorType.ANIMATION);
		}

		public Vector3 GetUnitCenterPosition()
		{
			// The cached value is kept when the anchor is missing.
			GameObject anchor = GetEffectAnchor (EffectAnchorType.UnitCenter);

			if(anchor != null)
			{
				_unitCenterPosition = anchor.transform.position;
			}

			return _unitCenterPosition;
		}

		private void onFinishedAppear()
		{
			GetUnitCenterPosition ();
		}

		private void onFinishedDisappear()
		{
			Clear ();
		}

		public void SetHelthBarType(eHealthBarType type)
		{
			// Any value other than Boss or SmallBoss uses the normal layout.
			switch(type)
			{
				case eHealthBarType.Boss:
					OnSetBossHealthBar();
					break;
				case eHealthBarType.SmallBoss:
					OnSetSmallBossHealthBar ();
					break;
				default:
					OnDefaultHealthBar();
					break;				
			}			
		}
		
		/// <summary>
		/// The wide bar is 442 × 12 at (-217, 5). The background is turned off, the big gauge and
		/// cover are shown, and the grade moves left to -150. The barrier bar copies the HP bar's
		/// geometry so it overlays it exactly.
		/// </summary>
		void OnSetBossHealthBar()
		{
			float px = -217.0f;
			float py = 5.0f;			

            int pw = 442;
            int ph = 12;

			int bgw = 526;
			int bgh = 60;

			float gradeX = -150.0f;
			if(null != monsterGrade)
			{
                monsterGrade.transform.localPosition = new Vector3(gradeX, 0.0f, 0.0f);
            }
            
			if(null != monsterTurnAttack)
			{
				monsterTurnAttack.spriteName = "battle_num_frame_turn";
			}


			if(null != healthBar)
			{
				healthBar.spriteName = "boss_bar_hp_big";
				healthBar.transform.localPosition = new Vector3(px, py, 0.0f);
				healthBar.width = pw;
				healthBar.height = ph;
			}


			if(null != healthBarBG)
			{
				healthBarBG.enabled = false;
				healthBarBG.spriteName = "boss_bar_back_big";
				healthBarBG.width = bgw;
				healthBarBG.height = bgh;
			}

			if(bigBossGageGameObject != null)
			{
				bigBossGageGameObject.SetActive (true);
			}

			if(null != barrierBar)
			{
				barrierBar.spriteName = "boss_bar_protection_big";
				barrierBar.transform.localPosition = new Vector3(px, py, 0.0f);
				barrierBar.width = pw;
				barrierBar.height = ph;
			}

			if(null != gageCover)
			{
				gageCover.gameObject.SetActive(true);
			}
            
		}

		/// <summary>
		/// The bar is 145 × 12 at (-75, 3) over a 208 × 38 background; the big gauge and cover are
		/// hidden.
		/// </summary>
		void OnSetSmallBossHealthBar()
		{
			float px = -75.0f;
			float py = 3.0f;

			int pw = 145;
			int ph = 12;

			int bgw = 208;
			int bgh = 38;

			float gradeX = 0.0f;
			if(null != monsterGrade)
			{
                monsterGrade.transform.localPosition = new Vector3(gradeX, 0.0f, 0.0f);
            }
            
			if(null != monsterTurnAttack)
			{
				monsterTurnAttack.spriteName = "battle_num_frame_turn";
			}

			if(null != healthBar)
			{
				healthBarBG.enabled = true;
				healthBar.spriteName = "ui_gage_moster";
                healthBar.transform.localPosition = new Vector3(px, py, 0.0f);
                healthBar.width = pw;
				healthBar.height = ph;
			}

			if(null != healthBarBG)
			{
				healthBarBG.spriteName = "boss_bar_back_short";
				healthBarBG.width = bgw;
				healthBarBG.height = bgh;
			}

			if(bigBossGageGameObject != null)
			{
				bigBossGageGameObject.SetActive (false);
			}

			if(null != barrierBar)
			{
				barrierBar.spriteName = "ui_gage_monster_protection1";
				barrierBar.transform.localPosition = new Vector3(px, py, 0.0f);
				barrierBar.width = pw;
				barrierBar.height = ph;
			}

			if(null != gageCover)
			{
				gageCover.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The bar is 145 × 12 at (-75, 0) over a 150 × 16 background; the big gauge and cover are
		/// hidden.
		/// </summary>
		void OnDefaultHealthBar()
		{
			float px = -75.0f;
			float py = 0.0f;			

            int pw = 145;
            int ph = 12;

			int bgw = 150;
			int bgh = 16;

			float gradeX = 0.0f;
			if(null != monsterGrade)
			{
                monsterGrade.transform.localPosition = new Vector3(gradeX, 0.0f, 0.0f);
            }

            if (null != monsterTurnAttack)
			{
				monsterTurnAttack.spriteName = "battle_num_frame_turn";
			}

			if(null != healthBar)
			{
				healthBarBG.enabled = true;
				healthBar.spriteName = "ui_gage_moster";
                healthBar.transform.localPosition = new Vector3(px, py, 0.0f);
                healthBar.width = pw;
				healthBar.height = ph;
			}

			if(null != healthBarBG)
			{
				healthBarBG.spriteName = "ui_gage_bg_moster";
				healthBarBG.width = bgw;
				healthBarBG.height = bgh;
			}

			if(bigBossGageGameObject != null)
			{
				bigBossGageGameObject.SetActive (false);
			}

			if(null != barrierBar)
			{
				barrierBar.spriteName = "ui_gage_monster_protection1";
				barrierBar.transform.localPosition = new Vector3(px, py, 0.0f);
				barrierBar.width = pw;
				barrierBar.height = ph;
			}

			if(null != gageCover)
			{
				gageCover.gameObject.SetActive(false);
			}            
		}
	}
}
