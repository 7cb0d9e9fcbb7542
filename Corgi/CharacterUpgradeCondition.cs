/*
 * Checks whether a character item can be upgraded to a target grade. The constructor reads the
 * per-grade requirements from the "characterInfo" spec and pairs each one with what the player has
 * at that moment: character level, player gold, learned skills of one grade, and inventory item
 * counts. Nothing is re-read afterwards, so a new instance is needed after the player's state
 * changes. Each requirement struct passes when the held value is at least the required one. The
 * class's bIsCondition combines them and fails at the first unmet requirement.
 */
using System;
using Corgi.Spec;
using Corgi;
using Corgi.GameLogic;

namespace Corgi
{
	/// <summary>
	/// Default (0, 0) passes, because 0 &gt;= 0; the constructor relies on this when the spec has
	/// no level entry for the grade.
	/// </summary>
	public struct CharacterUpgradeConditionLevel
	{
		private int m_nNowLevel;
		private int m_nRequireLevel;

		public CharacterUpgradeConditionLevel( int i_nNowLevel, int i_nRequireLevel )
		{
			m_nNowLevel = i_nNowLevel;
			m_nRequireLevel = i_nRequireLevel;
		}

		public int pNowLevel { get { return m_nNowLevel; } }
		public int pRequireLevel { get { return m_nRequireLevel; } }

		/// <summary>
		/// Passes when the current level reaches the requirement: level 30 against 30 passes, and
		/// 29 fails.
		/// </summary>
		public bool bIsCondition
		{
			get { return pNowLevel >= pRequireLevel; }
		}
	}

	/// <summary>
	/// Same shape as the level check, filled with the player's gold rather than anything on the
	/// character.
	/// </summary>
	public struct CharacterUpgradeConditionGold
	{
		private int m_nNowGold;
		private int m_nRequireGold;

		public CharacterUpgradeConditionGold( int i_nNowGold, int i_nRequireGold )
		{
			m_nNowGold = i_nNowGold;
			m_nRequireGold = i_nRequireGold;
		}

		public int pNowGold { get { return m_nNowGold; } }
		public int pRequireGold { get { return m_nRequireGold; } }

		public bool bIsCondition
		{
			get { return pNowGold >= pRequireGold; }
		}
	}

	/// <summary>
	/// The held count covers only learned skills of the stored grade, as counted by the character
	/// item.
	/// </summary>
	public struct CharacterUpgradeConditionSkills
	{
		private SkillGradeType m_eRequireSkillGradeType;
		private int m_nHasRequireSkillCount;
		private int m_nRequireSkillCount;

		/// <summary>
		/// The held count comes before the required count in the parameter order, unlike the field
		/// order.
		/// </summary>
		public CharacterUpgradeConditionSkills( SkillGradeType i_eRequireSkillGradeType, int i_nHasSkillCount, int i_nRequireSkillCount )
		{
			m_eRequireSkillGradeType = i_eRequireSkillGradeType;
			m_nRequireSkillCount = i_nRequireSkillCount;
			m_nHasRequireSkillCount = i_nHasSkillCount;
		}

		public SkillGradeType pRequireSkillGradeType { get { return m_eRequireSkillGradeType; } }

		public int pHasRequireSkillCount { get { return m_nHasRequireSkillCount; } }

		public int pRequireSkillCount { get { return m_nRequireSkillCount; } }

		public bool bIsCondition
		{
			get { return pHasRequireSkillCount >= pRequireSkillCount; }
		}
	}

	/// <summary>
	/// One required material: its item code, how many the inventory holds, and how many are needed.
	/// </summary>
	public struct CharacterUpgradeConditionItem
	{
		private int m_nItemCode;
		private int m_nHasItemCount;
		private int m_nRequireItemCount;

		public CharacterUpgradeConditionItem( int i_nItemCode, int i_nHasItemCount, int i_nRequireItemCount )
		{
			m_nItemCode = i_nItemCode;
			m_nHasItemCount = i_nHasItemCount;
			m_nRequireItemCount = i_nRequireItemCount;
		}

		public int pItemCode { get { return m_nItemCode; } }

		public int pHasItemCount { get { return m_nHasItemCount; } }

		public int pRequireItemCount { get { return m_nRequireItemCount; } }

		public bool bIsCondition
		{
			get { return pHasItemCount >= pRequireItemCount; }
		}
	}

	/// <summary>
	/// All fields are set once in the constructor and only read afterwards through the properties.
	/// </summary>
	public class CharacterUpgradeCondition
	{
		private CharacterUpgradeConditionLevel m_cCharacterUpgradeConditionLevel;
		private CharacterUpgradeConditionGold m_cCharacterUpgradeConditionGold;
		private CharacterUpgradeConditionSkills m_cCharacterUpgradeConditionSkills;
		private CharacterUpgradeConditionItem[] m_cCharacterUpgradeConditionItems;

		/// <summary>
		/// Used only to refuse any upgrade when the character is already at Grade_End.
		/// </summary>
		private CharacterGrade m_eTargetCharGrade;
		private CharacterGrade m_eNowCharGrade;

		public CharacterUpgradeCondition( CharacterItem i_cCharItem, CharacterGrade i_eTargetGrade )
		{
			Player player = Singleton< Player >.Instance;
			CharacterItem charItem = i_cCharItem;
			Inventory clientInven = player.Inventory;
			
			m_eNowCharGrade = charItem.CharacterGrade;
			m_eTargetCharGrade = i_eTargetGrade;
			// Each spec list is indexed by this value: a target grade with int value 3 reads
			// element 3, so the list needs at least 4 entries for that requirement to apply.
			var grade = (int)m_eTargetCharGrade;

			//Level
			var characterInfo = Singleton< CorgiStaticData >.Instance.GetData( "characterInfo", charItem.Code ) as SpecCharacterInfo;
			// characterInfo comes from an `as` cast with no null check, so the item's code must
			// have a characterInfo entry. A list too short for the grade index means no
			// requirement, and the default struct passes.
			if( characterInfo.gradeReqLevel.Count > grade )
			{
				int nNowLevel = charItem.Level;
				int nRequireLevel = characterInfo.gradeReqLevel[ grade ];
				m_cCharacterUpgradeConditionLevel =
					new CharacterUpgradeConditionLevel( nNowLevel, nRequireLevel );
			}
			else
				m_cCharacterUpgradeConditionLevel = new CharacterUpgradeConditionLevel( );

			//Gold
			if( characterInfo.upgradeGold.Count > grade )
			{
				int nNowGold = player.Gold;
				int nRequireGold = characterInfo.upgradeGold[ grade ];
				m_cCharacterUpgradeConditionGold =
					new CharacterUpgradeConditionGold( nNowGold, nRequireGold );
			}
			else
				m_cCharacterUpgradeConditionGold = new CharacterUpgradeConditionGold(  );

			//Skill
			if( characterInfo.gradeReqSkill.Count > grade )
			{
				JSONObject cReuqireSkillGradeType = characterInfo.gradeReqSkill[ grade ];
				// The entry is [skill grade, count]. A missing grade falls back to Apprentice, and a
				// missing count to 0, which is always met.
				SkillGradeType eRequireSkillGradeType = cReuqireSkillGradeType.list.Count <=0 || cReuqireSkillGradeType.list[ 0 ] == null ?
                    SkillGradeType.Apprentice : (SkillGradeType)CorgiJson.ParseInt(cReuqireSkillGradeType.list[0]);
				int nRequireSkillCount = cReuqireSkillGradeType.list.Count <=1 || cReuqireSkillGradeType.list[ 1 ] == null ?
					0 : CorgiJson.ParseInt( cReuqireSkillGradeType.list[ 1 ]);

				// Counts learned skills at the required grade, which is Apprentice when the spec
				// entry leaves the grade out.
				int nHasSkillCount = charItem.GetLearnSkillCount( eRequireSkillGradeType );
				m_cCharacterUpgradeConditionSkills = new CharacterUpgradeConditionSkills( eRequireSkillGradeType, nHasSkillCount, nRequireSkillCount );
			}
			else
				m_cCharacterUpgradeConditionSkills = new CharacterUpgradeConditionSkills();

			//Item
			if( characterInfo.upgradeItem.Count > grade )
			{
				// The grade's entry is a list of [item code, count] pairs, and the array gets one
				// slot per pair. An empty list gives an empty array, which bIsCondition's loop
				// passes trivially.
				JSONObject cRequireItem = characterInfo.upgradeItem[ grade ];

				m_cCharacterUpgradeConditionItems = new CharacterUpgradeConditionItem[ cRequireItem.list.Count ];

				int nIndex = 0;
				foreach( JSONObject cReuqireGradeItem in cRequireItem.list )
				{
					// A missing code becomes 0 and a missing count becomes 0; the inventory is
					// still queried for code 0, and a required count of 0 always passes.
					int nNowItemCode = cReuqireGradeItem.list.Count <= 0 || cReuqireGradeItem.list[ 0 ] == null ?
						0 : CorgiJson.ParseInt(  cReuqireGradeItem.list[ 0 ]);
					int nNowItemCount = cReuqireGradeItem.list.Count <= 1 || cReuqireGradeItem.list[ 1 ] == null ?
						0 : CorgiJson.ParseInt(cReuqireGradeItem.list[ 1 ]);

					int nHasItemCount = clientInven.GetInventoryItemCount( nNowItemCode );

					m_cCharacterUpgradeConditionItems[ nIndex++ ] = new CharacterUpgradeConditionItem( nNowItemCode, nHasItemCount, nNowItemCount );
				}
			}
			else
			{
				// With no entry for the grade, one default item (code 0, 0 held, 0 needed) is
				// stored, so ConditionItems is never null and this placeholder always passes.
				m_cCharacterUpgradeConditionItems = new CharacterUpgradeConditionItem[ 1 ];
				m_cCharacterUpgradeConditionItems[ 0 ] = new CharacterUpgradeConditionItem();
			}
		}

		public CharacterUpgradeConditionLevel ConditionLevel { get { return m_cCharacterUpgradeConditionLevel; } }
		public CharacterUpgradeConditionGold ConditionGold { get { return m_cCharacterUpgradeConditionGold; } }
		public CharacterUpgradeConditionSkills ConditionSkills { get { return m_cCharacterUpgradeConditionSkills; } }
		public CharacterUpgradeConditionItem[] ConditionItems { get { return m_cCharacterUpgradeConditionItems; } }

		/// <summary>
		/// Checks in this order: current grade not Grade_End, then level, gold, skills, and every
		/// item. Returns false at the first failure. The target grade itself is not checked.
		/// </summary>
		public bool bIsCondition
		{
			get
			{
				if( m_eNowCharGrade == CharacterGrade.Grade_End )
					return false;

				if( ConditionLevel.bIsCondition == false )
					return false;

				if( ConditionGold.bIsCondition == false )
					return false;

				if( ConditionSkills.bIsCondition == false )
					return false;

				foreach( var conditionItem in ConditionItems )
				{
					if( conditionItem.bIsCondition == false )
						return false;
				}

				return true;
			}
		}
	}
}
