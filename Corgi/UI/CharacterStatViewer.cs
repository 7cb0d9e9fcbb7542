/*
 * Fills a character stat panel of NGUI labels and sliders from a character item, a live combat
 * character or a class level spec entry. Awake gathers the child stat and info labels once. Each
 * stat property setter stores its value and passes it to the first label of the matching StatType,
 * while the HP and MP setters format their own labels and sliders from the stored maxima.
 * Set(CharacterItem) builds a throwaway character through the dungeon manager and hands it to
 * SetInCombat, and OnDisable releases it again outside combat. A scroll view of stat pages reports
 * its centered page to a dot indicator.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using UnityEngine;
using Corgi.Spec;
using Corgi;
using System;

namespace Corgi.UI
{
	public class CharacterStatViewer : MonoBehaviour
	{
		#region PUBLIC_INSTANCE_STATE
		
		public DotIndicator dotIndicator;
		public UICenterOnChild statViewCenterOnChild;
		public UIScrollView scrollview;
		
		public UILabel HPLabel;
		public UISlider HPSlider;
		public UILabel HPGenLabel;

		public UILabel MPLabel;
		public UISlider MPSlider;
		public UILabel MPGenLabel;
		
		public UILabel HPNameLabel,SPNameLabel;
		
		#endregion

		private int _attackPower;
		private int _armor;
		private int _spellPower;
		private int _spellResist;
		private int _HP;
		private int _maxHP;
		private int _HPGen;
		private int _MP;
		private int _maxMP;
		private int _MPGen;
		private int _critical;
		private int _luck;
		private int _initiative;
		private string _passiveInfo;
		/// <summary>
		/// Item the panel was last filled from. It is null after the level-spec Set or OnDestroy,
		/// and then every plus bonus reads as 0.
		/// </summary>
		private CharacterItem m_cCharItem;

		/// <summary>
		/// Character last shown by SetInCombat. OnDisable clears it and, outside combat, then calls
		/// the dungeon manager's OnDestroy.
		/// </summary>
		private Corgi.GameLogic.Character _characterInst;

		/// <summary>
		/// When false, the MaxHP and MaxMP setters leave the labels alone, and the text is written
		/// only when HP or MP is set.
		/// </summary>
		public bool showMaxHP = false;
		public bool showMaxMP = false;
		
		/// <summary>
		/// Colors for the HP name label: plusStatColor when the item adds HP, normalStatColor
		/// otherwise.
		/// </summary>
		Color plusStatColor = new Color(240/255f, 211/255f, 93/255f);
		Color normalStatColor = new Color(154/255f, 154/255f, 154/255f);
		

		public List<UILabelCharacterStat> StatLabelList = new List<UILabelCharacterStat>();
		public List<UILabelCharacterInfo> InfoLabelList = new List<UILabelCharacterInfo>();
		
		public CharacterItem CharacterItem
		{
			get{return m_cCharItem;}
		}

		public Corgi.GameLogic.Character CharacterInst
		{
			get{return _characterInst;}
		}
		
		void Awake()
		{
			// GetComponentsInChildren without includeInactive skips inactive children, so labels
			// on objects that are inactive at Awake are never collected or updated.
			UILabelCharacterStat[] stats = this.GetComponentsInChildren<UILabelCharacterStat>();
			for (int i=0; i<stats.Length; i++)
				StatLabelList.Add(stats[i]);
			
			UILabelCharacterInfo [] infos= this.GetComponentsInChildren<UILabelCharacterInfo>();
			for (int i=0; i<infos.Length; i++)
				InfoLabelList.Add(infos[i]);

			if (statViewCenterOnChild != null)
			{
				// The centering component reports the page the user scrolled to, and that page
				// drives the dot indicator.
				statViewCenterOnChild.onCenter = OnFinishedScrollStatView;
			}
		}

		public void Open()
		{
			// Open and OnOpenComplete bracket the panel's opening: the scroll view is hidden first
			// and shown again once opening completes.
			if (scrollview != null)
			{
				scrollview.gameObject.SetActive(false);
			}
		}
		
		public void OnOpenComplete()
		{
			if (scrollview != null)
			{
				scrollview.gameObject.SetActive(true);
			}
		}
		
		void OnFinishedScrollStatView (GameObject centeredObject)
		{
			// The page index is read from digits in the child's name, tested as 0, then 1, then 2.
			// A name like Page10 matches 0 first, and a name with none of these digits falls back
			// to page 0.
			if (centeredObject.name.Contains("0"))
			{
				if (dotIndicator != null)
				{
					dotIndicator.Current = 0;
				}
			}
			else if (centeredObject.name.Contains("1"))
			{
				if (dotIndicator != null)
				{
					dotIndicator.Current = 1;
				}
			}
			else if (centeredObject.name.Contains("2"))
			{
				if (dotIndicator != null)
				{
					dotIndicator.Current = 2;
				}
			}
			else
			{
				if (dotIndicator != null)
				{
					dotIndicator.Current = 0;
				}
			}
		}
		private void OnDisable()
		{
			if (_characterInst != null)
			{
				_characterInst = null;
				// Outside combat the character came from the dummy dungeon entered in
				// Set(CharacterItem), so the dungeon manager's OnDestroy is called to pair with
				// that entry. In combat the character belongs to the caller and is left alone.
				if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Combat)
				{
					Singleton<DungeonManager>.Instance.OnDestroy();
				}
			}
		}
		
		private void OnDestroy()
		{
			m_cCharItem = null;
		}
		
		#region PRIVATE_METHOD
		private void SetLabelCharacterStat (StatType statType, float statValue, float plusStatValue)
		{
			// Only the first label with this stat type is updated. With no such label the value is
			// dropped, and setting the same type again overwrites the earlier value.
			foreach (UILabelCharacterStat label in StatLabelList)
			{
				if (label.statType == statType)
				{
					label.SetStatValue(statValue, plusStatValue);
					break;
				}
			}
		}
		#endregion
		
		
		
		#region PUBLIC_INSTANCE_METHODS
		/// <summary>
		/// STAT
		/// </summary>
		/// <value>The attack power.</value>
		
		public int AttackPower
		{
			set{
				_attackPower = value;

				// The item's attack bonus is shown as the plus part. With no item, as after the
				// level-spec Set, the plus part is 0.
				int plusData = m_cCharItem == null ? 0 : m_cCharItem.PlusAttackPower;
				SetLabelCharacterStat(StatType.AttackPower, value, plusData);
			}
			
			get{
				return _attackPower;
			}
		}
		
		public int Armor
		{
			set{
				_armor = value;
				SetLabelCharacterStat(StatType.Armor, value, 0);
			}
			
			get{
				return _armor;
			}
		}
		
		public int SpellPower
		{
			set{
				_spellPower = value;

				int plusData = m_cCharItem == null ? 0 : m_cCharItem.PlusSpellPower;
				SetLabelCharacterStat(StatType.SpellPower, value, plusData);
			}
			
			get{
				return _spellPower;
			}
		}
		
		public int SpellRegist
		{
			set{
				_spellResist = value;
				SetLabelCharacterStat(StatType.SpellResist, value, 0);
			}
			
			get{
				return _spellResist;;
			}
		}
		
		public int HP
		{
			set{
				_HP = value;
				if (HPLabel != null)
				{
					// This setter reads _maxHP, so MaxHP must be set first. SetInCombat and the
					// level-spec Set both keep that order.
					int plusData = m_cCharItem == null ? 0 : m_cCharItem.PlusHp;
					if(HPNameLabel != null){
						// With PlusHp 120 the name reads HP(+120) in plusStatColor. With 0 or less
						// it is the plain localized name in normalStatColor.
						HPNameLabel.text = GetStatNameLabel(GameDataString.GetSystemString("HP"), plusData);
						HPNameLabel.color= plusData <= 0? normalStatColor : plusStatColor;
						UILabelLocalize localize = HPNameLabel.GetComponent<UILabelLocalize>();
						if(localize!=null){
							localize.IsLocalizeOk = true;
						}
					}
					string colorText = plusData <= 0 ? CorgiColor.BBC_COLOR_WHITE : CorgiColor.BBC_COLOR_YELLOW;
					// The maximum is wrapped in an NGUI color tag that [-] closes: white when the
					// item adds no HP, yellow when it does. For example, current 80 and max 120
					// print 80 / 120 with the 120 in the chosen color.
					HPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}[-]", _HP,colorText, _maxHP);
				}

				if (HPSlider != null)
				{
					float ratio = (float)(_HP) / (float)(_maxHP);
					// A current value at or below 0 pins the slider to 0 instead of using the
					// ratio. For example, 30 of 120 gives 0.25.
					HPSlider.value = _HP <= 0 ? 0f : ratio;
				}
			}
			
			get{return _HP;}
		}
		
		public int MP
		{
			set{
				_MP = value;
				if (MPLabel != null)
				{
					MPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}", _MP,CorgiColor.BBC_COLOR_WHITE, _maxMP);
        }

				if (MPSlider != null)
				{
                    float ratio = (float)(_MP) / (float)(_maxMP);
                    // The level-spec Set sets both MP and MaxMP to 0, and this branch puts the
                    // slider at 0 rather than computing 0 / 0.
                    MPSlider.value = _MP <= 0 ? 0f : ratio;
				}
			}
			
			get{return _MP;}
		}
		
		public int MaxHP
		{
			set{
				_maxHP = value;
				
				// This runs only when showMaxHP is set. The maximum is white unless the item has a
				// negative HP bonus, in which case it is yellow.
				if (HPLabel != null && showMaxHP)
				{
					if (m_cCharItem != null)
					{
						if (m_cCharItem.PlusHp >= 0)
						{
							HPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}", _HP, CorgiColor.BBC_COLOR_WHITE, _maxHP);
						}
						else
						{
							HPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}", _HP, CorgiColor.BBC_COLOR_YELLOW, _maxHP);
						}
					}
					else
					{
						HPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}", _HP, CorgiColor.BBC_COLOR_WHITE, _maxHP);
					}
				}
			}
			
			get{return _maxHP;}
		}
		
		public int HPGen
		{
			set{
				_HPGen = value;
				if (HPGenLabel != null)
				{
					HPGenLabel.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, _HPGen);
				}
			}
			
			get{return _HPGen;}
		}
		
		public int MaxMP
		{
			set{
				_maxMP = value;

				if (MPLabel != null && showMaxMP)
				{
					MPLabel.text = CorgiString.Format("{0:d} / {1}{2:d}", _MP, CorgiColor.BBC_COLOR_WHITE, _maxMP);
				}
			}
			
			get{return _maxMP;}
		}
		
		public int MPGen
		{
			set{
				_MPGen = value;
				if (MPGenLabel != null)
				{
					MPGenLabel.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, _MPGen);
				}
			}
			
			get{return _MPGen;}
		}
		
		public int CritRating
		{
			set{
				_critical = value;
				SetLabelCharacterStat(StatType.CritRating, value, 0);
			}
			
			get{return _critical;}
		}
		
		public int LuckRating
		{
			set{
				_luck = value;
				SetLabelCharacterStat(StatType.LuckRating, value, 0);
			}
			
			get{return _luck;}
		}
		
		public float LuckProb
		{
			get{

				float prob = 0f;
				// Rating maps to chance in three parts. Up to 4000 it is linear (2000 gives 0.2).
				// Up to 11000 it is 0.4 plus log base 18 of rating/4000 (8000 gives about 0.64,
				// 11000 about 0.75). Above 11000 it is a flat 0.75, so the curve is continuous at
				// both joins.
				if ( LuckRating <= 4000 ) { // 0 ~ 4000
					prob = LuckRating / 10000f;
					
				} else if ( 4000 < LuckRating && LuckRating <= 11000) { // 4000 ~ 11000
					prob = 0.4f + (float)  System.Math.Log ( LuckRating / 4000f, 18);
					
				} else { 
					prob = 0.75f;
				}
				return prob;
			}
		}
		
		public float CritProb
		{
			get{

				float prob = 0f;
				// Same curve as LuckProb, applied to CritRating.
				if ( CritRating <= 4000 ) { // 0 ~ 4000
					prob = CritRating / 10000f;
					
				} else if ( 4000 < CritRating && CritRating <= 11000) { // 4000 ~ 11000
					prob = 0.4f + (float)  System.Math.Log ( CritRating / 4000f, 18);
					
				} else { 
					prob = 0.75f;
				}
				return prob;
			}
		}
		
		public int Initiative
		{
			set{
				_initiative = value;
				SetLabelCharacterStat(StatType.Initiative, value, 0);
			}
			
			get{return _initiative;}
		}


		public string GetStatNameLabel(string labelText, int plusStat)
		{
			// Only a positive bonus adds the (+n) suffix. Zero and negative bonuses leave the text
			// unchanged.
			if (plusStat > 0)
			{
				labelText = CorgiString.Format("{0}(+{1})", labelText, plusStat);
			}
			else
			{
				labelText = CorgiString.Format("{0}", labelText);
			}

			return labelText;
		}

		/// <summary>
		/// Change the stat
		/// </summary>
		/// <param name="characterItem">Character item.</param>
		public void Set(CharacterItem characterItem)
		{
			// The dummy dungeon entry below is not made during combat. Callers there pass an
			// existing character to SetInCombat instead.
			if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
			{
				Debug.LogError("Use SetInCombat instead of this in the combat phase");
				return;
			}
			if (characterItem == null)
			{
				return;
			}

			m_cCharItem = characterItem;

			var friendItemList = new List<CharacterItem>();
			friendItemList.Add(characterItem);
			
			// Builds a character for the single item through the dungeon manager and takes the
			// first entry of its character list. OnDisable later calls the manager's OnDestroy for
			// it.
			Singleton<DungeonManager>.Instance.EnterDungeonForDummy(friendItemList);
			Corgi.GameLogic.Character character = Singleton<DungeonManager>.Instance.CharList[0];

			// Outside combat SetInCombat shows full HP and MP, so the panel displays the maxima.
			this.SetInCombat(characterItem, character);
			
			friendItemList.Clear ();
			friendItemList = null;
		}
		
		/// <summary>
		/// Set the CharacterStat in combat scene for Tooltip
		/// </summary>
		/// <param name='characterItem'>
		/// Character item.
		/// </param>
		/// <param name='character'>
		/// Character.
		/// </param>
		public void SetInCombat (CharacterItem characterItem, Corgi.GameLogic.Character character)
		{
			// A null character leaves every label with its previous values.
			if (character == null)
			{
				return;
			}
			_characterInst = character;
			
			this.AttackPower = character.AttackPower;
			this.Armor = character.Armor;
			this.SpellPower = character.SpellPower;
			this.SpellRegist = character.SpellResist;
			// MaxHP and MaxMP are assigned here, before HP and MP below, because those setters
			// derive their text and slider ratio from the stored maxima.
			this.MaxHP = character.MaxHP;
			this.HPGen = character.HPRegen;
			this.MaxMP = character.MaxPower;
			this.MPGen = character.PowerRegen;
			this.CritRating = character.CritRating;
			this.LuckRating = character.LuckRating;
			this.Initiative = character.Initiative;

			// In combat the live current values are shown. Otherwise the panel shows the character
			// at full HP and MP.
			if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
			{
				this.HP = character.CurHP;
				this.MP = character.CurPower;
			}
			else
			{
				this.HP = character.MaxHP;
				this.MP = character.MaxPower;
			}


			// Special stat
			SetLabelCharacterStat(StatType.Armor, character.GetStat(StatType.Armor), 0);
			SetLabelCharacterStat(StatType.SpellResist, character.GetStat(StatType.SpellResist), 0);
			SetLabelCharacterStat(StatType.SpellHealerResist, character.GetStat(StatType.SpellHealerResist), 0);
			
			SetLabelCharacterStat(StatType.Armor, character.GetStat(StatType.Armor), 0);
			SetLabelCharacterStat(StatType.dark_resist, character.GetStat(StatType.dark_resist), 0);
			
			SetLabelCharacterStat(StatType.SpellPunisherBonus, character.GetStat(StatType.SpellPunisherBonus), 0);
			SetLabelCharacterStat(StatType.RaiserSkillBonus, character.GetStat(StatType.RaiserSkillBonus), 0);
			SetLabelCharacterStat(StatType.CreateDamageSelfHP, character.GetStat(StatType.CreateDamageSelfHP), 0);
			SetLabelCharacterStat(StatType.bleeding_duration_rate, character.GetStat(StatType.bleeding_duration_rate), 0);
			
			SetLabelCharacterStat(StatType.blind_duration_rate, character.GetStat(StatType.blind_duration_rate), 0);
			SetLabelCharacterStat(StatType.knockback_duration_rate, character.GetStat(StatType.knockback_duration_rate), 0);
			SetLabelCharacterStat(StatType.stun_duration_rate, character.GetStat(StatType.stun_duration_rate), 0);
			SetLabelCharacterStat(StatType.control_duration_rate_spell, character.GetStat(StatType.control_duration_rate_spell), 0);
			SetLabelCharacterStat(StatType.skill_recover_time, character.GetStat(StatType.skill_recover_time), 0);
			SetLabelCharacterStat(StatType.boss_attack, character.GetStat(StatType.boss_attack), 0);
			SetLabelCharacterStat(StatType.boss_damage, character.GetStat(StatType.boss_damage), 0);
			SetLabelCharacterStat(StatType.move_speed_boss, character.GetStat(StatType.move_speed_boss), 0);

			// Gold and experience use GetStatPercent, while the stats above use GetStat.
			SetLabelCharacterStat(StatType.gold_increase, character.GetStatPercent(StatType.gold_increase), 0);

			float totalExpRatio = character.GetStatPercent(StatType.exp_increase);
			// The additional-level spec, when one is found, adds its goldIncreaseRatio to the
			// experience ratio shown.
			SpecAdditionalGrindingInfo additionalInfo = CorgiLogicHelper.GetAdditionalGrindingInfo(characterItem.AdditionalLevel);
			if(additionalInfo!=null){
				totalExpRatio += additionalInfo.goldIncreaseRatio;
			}
			SetLabelCharacterStat(StatType.exp_increase, totalExpRatio, 0);
			
			// Level, score and the other info labels are refreshed only for friendly characters.
			// For other characters they keep their earlier values.
			if (character.IsFriend)
			{
				foreach (UILabelCharacterInfo info in InfoLabelList)
				{
					if (info.infoType == LabelCharacterInfoType.LV)
					{
						info.SetStatValue(characterItem.Level);
					}
					else if (info.infoType == LabelCharacterInfoType.ALV)
					{
						info.SetStatValue(characterItem.AdditionalLevel);
					}
					else if (info.infoType == LabelCharacterInfoType.CS)
					{
						info.SetStatValue(characterItem.CharacterScore);
					}
					else if (info.infoType == LabelCharacterInfoType.HP)
					{
						info.SetStatValue(character.MaxHP);
					}
					else if (info.infoType == LabelCharacterInfoType.PowerRegen)
					{
						info.SetStatValue(character.PowerRegen);
					}
				}
			}
		}


		/// <summary>
		/// Set the CharacterStat for viewer from class level info
		/// </summary>
		/// <param name='levelInfo'>
		/// Class level info.
		/// </param>
		/// <param name='passiveDesc'>
		/// Passive description.
		/// </param>
		public void Set(SpecCharacterLevelInfo levelInfo, string passiveDesc)
		{
			if (levelInfo == null)
			{
				return;
			}
			
			// The item is cleared first so the attack, spell power and HP setters see no plus
			// bonus.
			m_cCharItem = null;
			
			this.AttackPower = levelInfo.attackPower;
			this.Armor = levelInfo.armor;
			this.SpellPower = levelInfo.spellPower;
			this.SpellRegist = levelInfo.spellResist;
			this.MaxHP = levelInfo.hp;
			this.HP = levelInfo.hp;
			this.HPGen = levelInfo.hpRegen;
			// MaxMP and MP are both 0 here, so the MP label reads 0 / 0 and the slider sits at 0.
			this.MaxMP = 0;
			this.MP = 0;
			this.MPGen = levelInfo.powerRegen;
			this.CritRating = levelInfo.critRating;
			this.LuckRating = levelInfo.luckRating;
			this.Initiative = levelInfo.initiative;

			// Special stat
			SetLabelCharacterStat(StatType.Armor, 0, 0);
			SetLabelCharacterStat(StatType.SpellResist, 0, 0);
			SetLabelCharacterStat(StatType.SpellHealerResist, 0, 0);
			
			SetLabelCharacterStat(StatType.Armor, 0, 0);
			SetLabelCharacterStat(StatType.dark_resist, 0, 0);
			
			SetLabelCharacterStat(StatType.SpellPunisherBonus, 0, 0);
			SetLabelCharacterStat(StatType.RaiserSkillBonus, 0, 0);
			SetLabelCharacterStat(StatType.CreateDamageSelfHP, 0, 0);
			SetLabelCharacterStat(StatType.bleeding_duration_rate, 0, 0);
			
			SetLabelCharacterStat(StatType.blind_duration_rate, 0, 0);
			SetLabelCharacterStat(StatType.knockback_duration_rate, 0, 0);
			SetLabelCharacterStat(StatType.stun_duration_rate, 0, 0);
			SetLabelCharacterStat(StatType.control_duration_rate_spell, 0, 0);
			SetLabelCharacterStat(StatType.skill_recover_time, 0, 0);
			SetLabelCharacterStat(StatType.boss_attack, 0, 0);
			SetLabelCharacterStat(StatType.boss_damage, 0, 0);
			SetLabelCharacterStat(StatType.move_speed_boss, 0, 0);
			
			SetLabelCharacterStat(StatType.gold_increase, 0, 0);
			SetLabelCharacterStat(StatType.exp_increase, 0, 0);

		}
		#endregion
	}
}
