/*
 * Set stores a Character, then passes eleven of its stat components through write-only properties.
 * Each property formats its label through GetStatStr, and nine of them also update an arrow sprite
 * through SetStatUpDownIcon. Both the color and the arrow come from the sign of the stat's
 * UpdatedDir, so a stat that rose shows green text and an up arrow. HP and MP differ: their labels
 * pair the character's current value with the stat as the maximum, and their sliders read the
 * stored character. Any label, slider or icon left unassigned is skipped.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	/// <summary>
	/// Shows a Character's battle stats. Each setter writes the value label and, where one exists,
	/// the up/down icon.
	/// </summary>
	public class CharacterStatBattleInfo : MonoBehaviour
	{
		/// <summary>
		/// Unity serializes these public references from the scene. Each one may stay unassigned,
		/// and every setter checks it for null before writing.
		/// </summary>
		public UILabel HPLabel			;
		public UISlider HPSlider		;
		public UILabel HPGenLabel		;
		public UILabel MPLabel			;
		public UISlider MPSlider		;
		public UILabel MPGenLabel		;
		public UILabel AttackPowerLabel	;
		public UILabel ArmorLabel		;
		public UILabel SpellPowerLabel;	
		public UILabel SpellResistLabel;
		public UILabel CriticalLabel	;
		public UILabel LuckLabel		;
		public UILabel InitiativeLabel	;
        /// <summary>
        /// Each arrow belongs to one stat property and is shown or hidden only through its alpha.
        /// </summary>
        public UISprite AP_UpDownIcon   ;      
        public UISprite AR_UpDownIcon   ;      
        public UISprite SP_UpDownIcon   ;      
        public UISprite SR_UpDownIcon   ;      
        public UISprite INIT_UpDownIcon ;      
        public UISprite CRIT_UpDownIcon ;      
        public UISprite LUCK_UpDownIcon ;      
        public UISprite HP_UpDownIcon   ;      
        public UISprite MP_UpDownIcon   ;

		/// <summary>
		/// Holds the source of current HP and power for the HP and MP setters. Only Set assigns it.
		/// </summary>
		private Corgi.GameLogic.Character m_cCharItem = null;
		
		private UnitItemStat critRating;
		private UnitItemStat luckRating;

		public Corgi.GameLogic.Character CharacterInst
		{ 
			get {return m_cCharItem;} 
		}

		#region Unity
		        
		/// <summary>
		/// Dropping the reference makes CharacterInst return null once the widget is destroyed.
		/// </summary>
		void OnDestroy()
		{
			m_cCharItem = null;
		}

		#endregion

		/// <summary>
		/// Green when the stat went up, red when it went down, plain when unchanged. The end tag
		/// closes the color.
		/// </summary>
		private string GetStatStr(UnitItemStat unitStat)
		{
			// Only the sign of UpdatedDir matters. A stat of 120 with a positive direction yields
			// the green tag, 120, then the end tag.
			if(unitStat.UpdatedDir()==0)
				return CorgiString.Format( "{0:d}", unitStat.GetStat() );
			else if( unitStat.UpdatedDir() > 0 )
				return CorgiString.Format( "{0}{1:d}{2}", CorgiColor.BBC_COLOR_GREEN, unitStat.GetStat(), CorgiColor.BBC_COLOR_END );
			else if( unitStat.UpdatedDir() < 0 )
				return CorgiString.Format( "{0}{1:d}{2}", CorgiColor.BBC_COLOR_RED, unitStat.GetStat(), CorgiColor.BBC_COLOR_END );
			return "0";
		}

        /// <summary>
        /// An unchanged stat hides the icon through alpha 0 and keeps its last sprite.
        /// </summary>
        private void SetStatUpDownIcon( UISprite iconSprite, UnitItemStat unitStat )
        {
            if( iconSprite != null )
            {
                 // Because alpha alone hides the icon, a later change only needs to set alpha back
                 // to 1 and swap the sprite name.
                 if (unitStat.UpdatedDir() == 0)
                {
                    iconSprite.alpha = 0f;
                }
                else if (unitStat.UpdatedDir() > 0)
                {
                    iconSprite.alpha = 1f;
                    iconSprite.spriteName = "ui_battle_turn_up";
                }
                else if (unitStat.UpdatedDir() < 0)
                {
                    iconSprite.alpha = 1f;
                    iconSprite.spriteName = "ui_battle_turn_down";
                }
            }
        }

		/// <summary>
		/// Every stat property is write-only. The shown values live only in the UI widgets, so
		/// there is nothing to read back.
		/// </summary>
		public UnitItemStat AttackPower	
		{ 
			set
			{
				if( AttackPowerLabel != null )
					AttackPowerLabel.text = GetStatStr(value);
                if (AP_UpDownIcon != null)
                    SetStatUpDownIcon(AP_UpDownIcon, value);
			} 
		}
		public UnitItemStat Armor	
		{
			set
			{
				if( ArmorLabel != null )
					ArmorLabel.text = GetStatStr(value);
                if (AR_UpDownIcon != null)
                    SetStatUpDownIcon(AR_UpDownIcon, value);
			} 
		}
		public UnitItemStat SpellPower	
		{ 
			set
			{
				if( SpellPowerLabel != null )
					SpellPowerLabel.text = GetStatStr(value);
                if (SP_UpDownIcon != null)
                    SetStatUpDownIcon(SP_UpDownIcon, value);
			} 
		}
		public UnitItemStat SpellRegist	
		{ 
			set
			{
				if( SpellResistLabel != null )
					SpellResistLabel.text = GetStatStr(value);
                if (SR_UpDownIcon != null)
                    SetStatUpDownIcon(SR_UpDownIcon, value);
			} 
		}
		public UnitItemStat CritRating	
		{ 
			set
			{
				if( CriticalLabel != null )
				{
					critRating = value;
					CriticalLabel.text = GetStatStr(value);
				}
                if (CRIT_UpDownIcon != null)
                    SetStatUpDownIcon(CRIT_UpDownIcon, value);
			} 
		}
		public UnitItemStat LuckRating	
		{ 
			set
			{
				if( LuckLabel != null )
				{
					luckRating = value;
					LuckLabel.text = GetStatStr(value);
				}
                if (LUCK_UpDownIcon != null)
                    SetStatUpDownIcon(LUCK_UpDownIcon, value);
			} 
		}
		public UnitItemStat Initiative	
		{ 
			set 
			{
				if( InitiativeLabel != null )
					InitiativeLabel.text = GetStatStr(value);
                if (INIT_UpDownIcon != null)
                    SetStatUpDownIcon(INIT_UpDownIcon, value);
			} 
		}

		/// <summary>
		/// Shows "current/max", with max taken from the stat. It reads m_cCharItem, so the
		/// character must be set first. CurHP 300 and MaxHP 1200 put the slider at 0.25.
		/// </summary>
		public UnitItemStat HP			
		{ 
			set
			{
				// With CurHP 300 and a max stat of 1200 that went up, the label reads 300/
				// followed by a green 1200. Only the max part is colored.
				if( HPLabel != null )
					HPLabel.text = CorgiString.Format( "{0}/{1}", m_cCharItem.CurHP, GetStatStr(value) );
				// The slider uses the character's MaxHP rather than the stat passed in, so the
				// label and the slider can each draw their maximum from a different source.
				if( HPSlider != null )
					HPSlider.value = (float)m_cCharItem.CurHP/(float)m_cCharItem.MaxHP;
                if (HP_UpDownIcon != null)
                    SetStatUpDownIcon(HP_UpDownIcon, value);
			} 
		}
		/// <summary>
		/// HP and MP regeneration have no up/down icon.
		/// </summary>
		public UnitItemStat HPGen		
		{ 
			set
			{
				if( HPGenLabel != null )
					HPGenLabel.text = GetStatStr(value);
			} 
		}
		public UnitItemStat MP			
		{ 
			set
			{
				// This follows the HP layout but uses CurPower. CurPower 20 with a power stat of
				// 80 shows 20/80, and the slider divides by MaxPower.
				if( MPLabel != null )
					MPLabel.text = CorgiString.Format( "{0}/{1}", m_cCharItem.CurPower, GetStatStr(value) );
				if( MPSlider != null )
					MPSlider.value = (float)m_cCharItem.CurPower/(float)m_cCharItem.MaxPower;
                if (MP_UpDownIcon != null)
                    SetStatUpDownIcon(MP_UpDownIcon, value);
			} 
		}
		public UnitItemStat MPGen		
		{ 
			set
			{
				if( MPGenLabel != null )
					MPGenLabel.text = GetStatStr(value);
			} 
		}

		/// <summary>
		/// A null character is ignored and the previous one stays shown.
		/// </summary>
		public void Set( Corgi.GameLogic.Character character )
		{
			if (character == null)
				return;
			// Assigned before the stats because the HP and MP setters read it.
			m_cCharItem = character;

			// Each setter is independent of the others. Only HP and MP depend on the character
			// having been stored just above.
			AttackPower = character.GetStatComp( StatType.AttackPower );
			Armor	  	= character.GetStatComp( StatType.Armor );
			SpellPower	= character.GetStatComp( StatType.SpellPower );
			SpellRegist	= character.GetStatComp( StatType.SpellResist );
			CritRating	= character.GetStatComp( StatType.CritRating );
			LuckRating  = character.GetStatComp( StatType.LuckRating );
			Initiative	= character.GetStatComp( StatType.Initiative );
			// HP and MP receive the maximum stats. Their setters take the current values from the
			// character.
			HP		  	= character.GetStatComp( StatType.MaxHP );
			MP		  	= character.GetStatComp( StatType.MaxPower );
			HPGen	  	= character.GetStatComp( StatType.HPRegen );
			MPGen	  	= character.GetStatComp( StatType.PowerRegen );
		}
	}
}
