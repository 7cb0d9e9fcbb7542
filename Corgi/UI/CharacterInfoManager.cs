/*
 * Pushes a character's values into inspector-linked NGUI labels and progress bars through setter
 * properties. Each property is nullable-safe toward its widget, and some also cache the value so
 * that a paired setter can redraw. Exp and MaxExp, and likewise Stamina and MaxStamina, each
 * redraw with the other half. HP and MaxHP both rewrite the same label. The two Set overloads fill
 * everything from a live game character or from an owned character item. Level, class, title and
 * popup title are not covered by either overload and must be assigned separately.
 */
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CharacterInfoManager : MonoBehaviour {
		#region 인스펙터에 연결되는 멤버들
		public UIProgressBar StaminaBar;
		public UILabel StaminaLabel;
		public UIProgressBar ExpBar;
		public UILabel ExpLabel;
		public UILabel TitleLabel;
		public UILabel TitleLabel2;
		public UILabel LevelLabel;
		public UILabel ClassLabel;
		public UILabel AttackPowerLabel;
		public UILabel ArmorLabel;
		public UILabel SpellPowerLabel;
		public UILabel SpellResistLabel;
		public UILabel HPLabel;
		public UILabel CriticalLabel;
		public UILabel LuckLabel;
		public UILabel InitiativeLabel;
		public UILabel DodgeLabel;
		
		public UILabel PassiveInfoLabel;
		#endregion
		
		#region 캐릭터 정보 보관용 멤버들
		/// <summary>
		/// Cached values let a setter redraw a widget that needs both halves of a pair, such as
		/// current and maximum.
		/// </summary>
		private int _level = 0;
		private string _class = null;
		private string _title = null;
		private int _exp = 0;
		private int _maxExp = 0;
		private int _stamina = 0;
		private int _maxStamina = 0;
		private int _HP = 0;
		private int _maxHP = 0;

		private string _passiveInfo = null;
		#endregion
				
		#region 인스펙터에서 연결된 멤버들을 처리하는 속성들.
		public int Level {
			get {
				return _level;
			}
			
			set {
				_level = value;
				
				if(LevelLabel != null) {
					// For example, level 7 gives "LV 7".
					LevelLabel.text = CorgiString.Format("LV {0:d}", _level);
				}
			}
		}
		
		public string CharacterClass {
			get {
				return _class;
			}
			
			set {	
				_class = value;
				
				if(ClassLabel != null) {
					ClassLabel.text = _class;
				}
			}	
		}
		
		public string Title {
			get {
				return _title;
			}
			
			set {
				_title = value;
				
				if(TitleLabel != null) {
					TitleLabel.text = _title;
				}
			}
		}

		/// <summary>
		/// Writes only the second title label and stores nothing, which is why there is no getter.
		/// </summary>
		public string PopupTitle {
			set {
				if(TitleLabel2 != null) {
					TitleLabel2.text = value;
				}
			}
		}
		
		public int Exp {
			set {
				_exp = value;
				
				if(ExpBar != null) {
						// The cast to float keeps the fraction. For example, 30 of 120 gives 0.25,
						// where integer division would give 0.
						ExpBar.value = (float)_exp / _maxExp;
				}
				
				if(ExpLabel != null) {
					// The percentage is read back from the bar's value, not the cached numbers. A
					// value of 0.25 shows "25 %", and the int cast truncates, so 0.999 shows "99
					// %".
					ExpLabel.text = CorgiString.Format("{0:d} %", (int)(ExpBar.value * 100));
				}
			}
		}
		
		public int MaxExp {
			set {
				_maxExp = value;
				// Re-running the Exp setter recomputes the ratio against the new maximum. This is
				// why Set can assign Exp before MaxExp and still end with the right bar.
				Exp = _exp;
			}
		}
		
		public int Stamina {
			set {
				_stamina = value;
				
				if(StaminaBar != null) {
					StaminaBar.value = (float)_stamina / _maxStamina;
				}
				
				if(StaminaLabel != null) {
					// For example, 45 of 60 shows "45 / 60".
					StaminaLabel.text = CorgiString.Format("{0:d} / {1:d}", _stamina, _maxStamina);
				}
			}
		}
		
		public int MaxStamina {
			set {
				_maxStamina = value;
				Stamina = _stamina;
			}
		}
		
		public int HP {
			get {
				return _HP;
			}
			
			set {
				_HP = value;
				
				if(HPLabel != null) {
					HPLabel.text = CorgiString.Format("{0:d} / {1:d}", _HP, _maxHP);
				}
			}
		}
		
		public int MaxHP {
			get {
				return _maxHP;
			}
			
			set {
				_maxHP = value;
				
				if(HPLabel != null) {
					// Both HP setters rewrite the full "current / max" text, so whichever is
					// assigned last leaves the label correct.
					HPLabel.text = CorgiString.Format("{0:d} / {1:d}", _HP, _maxHP);
				}
			}
		}
		
		/// <summary>
		/// The stat setters are write-only: they format the value into their label through
		/// GetStatStr and cache nothing.
		/// </summary>
		public UnitItemStat AttackPower {
			set {
				
				if(AttackPowerLabel != null) {
					AttackPowerLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat Armor {
			set {
				
				if(ArmorLabel != null) {
					ArmorLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat SpellPower {
			set {
				if(SpellPowerLabel != null) {
					SpellPowerLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat SpellRegist {
			set {
				if(SpellResistLabel != null) {
					SpellResistLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat CritRating {
			set {
				if(CriticalLabel != null) {
					CriticalLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat LuckRating {
			set {
				if(LuckLabel != null) {
					LuckLabel.text = GetStatStr(value);
				}
			}
		}
		
		public UnitItemStat Initiative {
			set {
				if(InitiativeLabel != null) {
					InitiativeLabel.text = GetStatStr(value);
				}
			}
		}
		
		public string PassiveInfo {
			get {
				return _passiveInfo;
			}
			
			set {
				_passiveInfo = value;
				
				if(PassiveInfoLabel != null) {
					PassiveInfoLabel.text = _passiveInfo;
				}
			}
		}
		#endregion
		
		#region 스탯 관련 함수
		/// <summary>
		/// The sign of UpdatedDir picks the colour. Zero gives the plain number, positive wraps it
		/// in the light-green and end colour codes, and negative uses light red. For example, a
		/// rising stat of 120 becomes the green code, then "120", then the end code.
		/// </summary>
		public string GetStatStr(UnitItemStat unitStat) {
			if(unitStat.UpdatedDir() == 0) {
				return CorgiString.Format("{0:d}", unitStat.GetStat());
			} else if(unitStat.UpdatedDir() > 0) {
				return CorgiString.Format("{0}{1:d}{2}", CorgiColor.BBC_COLOR_LIGHT_GREEN, 
					unitStat.GetStat(), CorgiColor.BBC_COLOR_END);
			} else if(unitStat.UpdatedDir() < 0) {
				return CorgiString.Format("{0}{1:d}{2}", CorgiColor.BBC_COLOR_LIGHT_RED, 
					unitStat.GetStat(), CorgiColor.BBC_COLOR_END);
			} else {
				return "0";
			}
		}
		#endregion
		
		#region 화면 유닛을 설정하는 함수들
		/// <summary>
		/// 캐릭터의 정보를 설정
		/// </summary>
		public void Set(Corgi.GameLogic.Character character) {
			Exp = character.Exp;
			MaxExp = character.MaxExp;
			Stamina = character.CurStamina;
			MaxStamina = character.MaxStamina;
			// A live character shows its current HP against its maximum.
			HP = character.CurHP;
			MaxHP = character.MaxHP;
			AttackPower = character.GetStatComp(StatType.AttackPower);
			Armor = character.GetStatComp(StatType.Armor);
			SpellPower = character.GetStatComp(StatType.SpellPower);
			SpellRegist = character.GetStatComp(StatType.SpellResist);
			CritRating = character.GetStatComp(StatType.CritRating);
			LuckRating = character.GetStatComp(StatType.LuckRating);
			Initiative = character.GetStatComp(StatType.Initiative);
			PassiveInfo = character.PassiveDesc;
		}
		
		public void Set(CharacterItem character) {
			Exp = character.Exp;
			MaxExp = character.MaxExp;
			Stamina = character.CurStamina;
			MaxStamina = character.MaxStamina;
			// An item has no current HP here, so both halves take MaxHP and the label reads full,
			// for example "500 / 500".
			HP = character.MaxHP;
			MaxHP = character.MaxHP;
			AttackPower = character.GetStatComp(StatType.AttackPower);
			Armor = character.GetStatComp(StatType.Armor);
			SpellPower = character.GetStatComp(StatType.SpellPower);
			SpellRegist = character.GetStatComp(StatType.SpellResist);
			CritRating = character.GetStatComp(StatType.CritRating);
			LuckRating = character.GetStatComp(StatType.LuckRating);
			Initiative = character.GetStatComp(StatType.Initiative);
			PassiveInfo = character.PassiveDesc;
		}
		#endregion
	}
}
