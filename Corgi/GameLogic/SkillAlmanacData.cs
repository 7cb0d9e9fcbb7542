/*
 * Builds a skill almanac from the static skill-scroll table. SkillAlmanac.Load drops previous
 * contents, then files every inscribable scroll under its school's SkillAlmanacCategory, which
 * groups scrolls by base skill code into SkillAlmanacInfo entries. Each entry holds at most one
 * scroll per grade slot, so all grades of one base skill sit side by side. Entry getters take a
 * grade, find that slot's scroll and, for some fields, the skill spec named by the scroll's code,
 * and return a fixed fallback when the slot is empty. Two checks read wider game state: gacha
 * result tables and the skill books of the player's characters.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	/// <summary>
	/// Entries of one school, kept in the order their base skills were first seen.
	/// </summary>
	public class SkillAlmanacCategory
	{
		private SkillSchoolType m_eSchoolType;
		/// <summary>
		/// Array copy of m_listData, rebuilt on each push; null until the first scroll arrives.
		/// </summary>
		private SkillAlmanacInfo[] m_arrayData;
		private List<SkillAlmanacInfo> m_listData = new List<SkillAlmanacInfo>();

		public SkillAlmanacCategory(SkillSchoolType i_eSchoolType)
		{
			m_eSchoolType = i_eSchoolType;
		}

		/// <summary>
		/// Adds the scroll to the entry with the same base skill code, creating and appending a new
		/// entry when none matches yet. Afterwards it refreshes the array copy, so callers of
		/// GetSkillAlmanacInfo() see the addition.
		/// </summary>
		public void PushData( SpecSkillScrollInfo i_data)
		{
			SkillAlmanacInfo l_pInfo = null;
			foreach ( SkillAlmanacInfo l_pTmpInfo in m_listData)
			{
				if( l_pTmpInfo == null) continue;
				if( l_pTmpInfo.pBaseCode == i_data.baseSkillCode)
				{
					l_pInfo = l_pTmpInfo;
					break;
				}
			}

			if( l_pInfo == null)
			{
				l_pInfo = new SkillAlmanacInfo();
				m_listData.Add( l_pInfo);
			}

			l_pInfo.PushData( i_data);
			m_arrayData = m_listData.ToArray();
		}

		public SkillAlmanacInfo[] GetSkillAlmanacInfo()
		{
			 return m_arrayData;
		}

		/// <summary>
		/// Linear search by base skill code; null when no entry matches.
		/// </summary>
		public SkillAlmanacInfo GetSkillAlmanacInfo( long baseSkillCode)
		{
			foreach ( SkillAlmanacInfo l_pTmpInfo in m_listData)
			{
				if( l_pTmpInfo == null) continue;
				if( l_pTmpInfo.pBaseCode == baseSkillCode)
				{
					return l_pTmpInfo;
				}
			}

			return null;
		}
	}

	public class SkillAlmanac
	{
		/// <summary>
		/// One category per school that has at least one inscribable scroll.
		/// </summary>
		private Dictionary<SkillSchoolType, SkillAlmanacCategory> m_dicSkillAlmanacCategory = new Dictionary<SkillSchoolType,SkillAlmanacCategory>();

		public SkillAlmanac()
		{

		}

		private void Init()
		{
			m_dicSkillAlmanacCategory.Clear();
		}

		/// <summary>
		/// Returns false only when the scroll table is missing. Calling it again rebuilds from
		/// scratch, because Init clears the categories first.
		/// </summary>
		public bool Load()
		{
			Init();

			List<Corgi.Spec.StaticSpecData> l_listSkillScrollInfo = Singleton<CorgiStaticData>.Instance.GetData("skillScrollInfo");
			if (l_listSkillScrollInfo == null) return false;

			foreach (Corgi.Spec.StaticSpecData l_cTmpSpec in l_listSkillScrollInfo)
			{
				Corgi.Spec.SpecSkillScrollInfo l_pSkillScrollInfo = l_cTmpSpec as Corgi.Spec.SpecSkillScrollInfo;

				// 각인이 불가능한 스크롤 일때는 각인 도감 리스트에 넣지 않는다
				if( l_pSkillScrollInfo.inscribable == false) continue;

				SkillSchoolType l_eSchoolType = l_pSkillScrollInfo.school;

				// A school's category is made on its first scroll, so later scrolls of that school
				// join it.
				if( m_dicSkillAlmanacCategory.ContainsKey( l_pSkillScrollInfo.school) == false)
				{
					SkillAlmanacCategory l_pSkillAlmanacCategory = new SkillAlmanacCategory( l_eSchoolType);
					m_dicSkillAlmanacCategory.Add( l_eSchoolType, l_pSkillAlmanacCategory);
				}

				m_dicSkillAlmanacCategory[ l_eSchoolType].PushData( l_pSkillScrollInfo);
			}

			return true;
		}

		/// <summary>
		/// Null for a school with no inscribable scrolls, or before Load has run.
		/// </summary>
		public SkillAlmanacCategory GetSkillAlmanacInfoList(SkillSchoolType schoolType)
		{
			if (m_dicSkillAlmanacCategory.ContainsKey(schoolType))
			{
				return m_dicSkillAlmanacCategory[schoolType];
			}

			return null;
		}
	}

	public class SkillAlmanacInfo
	{
		private long m_BaseCode;
		/// <summary>
		/// Slots indexed by skill grade number, 0 to 5; an empty slot is null.
		/// </summary>
		private SpecSkillScrollInfo [] m_aSpecSkillInfos = new SpecSkillScrollInfo[6];

		public SkillAlmanacInfo()
		{

		}
		/// <summary>
		/// The grade's integer value must lie in 0 to 5, since it indexes the slot array directly.
		/// </summary>
		private SpecSkillScrollInfo OnGetScrollSkillInfo( SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pData = m_aSpecSkillInfos[(int)i_eGrade];

			return l_pData;
		}

		/// <summary>
		/// Goes from the slot's scroll to the skill spec with the same code; null when the slot is
		/// empty or no spec is found.
		/// </summary>
		private SpecSkillInfo OnGetSkillInfo( SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade);
			if( l_pData == null) return null;

			return CorgiLogicHelper.GetSpecSkillInfo( l_pData.code);
		}

		/// <summary>
		/// The first accepted scroll fixes the base code, and later scrolls with another base code
		/// are dropped. A grade slot that is already filled keeps its first scroll, so two base-100
		/// scrolls of grade 2 leave the earlier one in slot 2.
		/// </summary>
		public void PushData( SpecSkillScrollInfo i_cData)
		{
			if( i_cData == null || i_cData.baseSkillCode == 0) return; ////                            ERROR: Null Data
			if( m_BaseCode != 0 && m_BaseCode != i_cData.baseSkillCode) return; ////                            ERROR: Different Data
			if( i_cData.skillGrade < 0 || i_cData.skillGrade >= m_aSpecSkillInfos.Length) return; ////                            ERROR : Out Of Index
			if( m_aSpecSkillInfos[ i_cData.skillGrade] != null) return; ////                            ERROR : Already Has Created

			m_BaseCode = i_cData.baseSkillCode;
			m_aSpecSkillInfos[ i_cData.skillGrade] = i_cData;
		}

		public long pBaseCode{ get{ return m_BaseCode; } }

		public string GetSkillName(SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade);
			if( l_pData == null) return "UnKnown";

			// The name comes from the string table under 'skillInfo_name_' followed by the scroll
			// code.
			return Singleton<CorgiStaticStringData>.Instance.GetString( LangStringType.skillInfo, "skillInfo_name_"+l_pData.code);
		}

		public SkillSchoolType GetSkillSchoolType(SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade);
			if( l_pData == null) return SkillSchoolType.None;

			return l_pData.school;
		}

		public SkillType GetSkillType(SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade);
			if( l_pData == null) return SkillType.None;

			return l_pData.skillType;
		}

		public string GetSkillIconName(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return "UnKnown";

			return l_pData.iconName;
		}

		/// <summary>
		/// Builds a sample skill book at the scroll's maximum level with premium 0; null only when
		/// the slot is empty.
		/// </summary>
		public SkillBook CreateMaxLevelSkillBook( SkillGradeType i_eGrade )
		{
			SpecSkillScrollInfo l_pScrollData = OnGetScrollSkillInfo( i_eGrade );
			if( l_pScrollData == null ) return null;

			SkillBook l_pData = new SkillBook();
			l_pData.Load( l_pScrollData.code, l_pScrollData.maxSkillLevel, 0 );

			return l_pData;
		}

		public string GetSkillDesc(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return "UnKnown";

			return l_pData.desc;
		}

		public int GetSkillCoolTime(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return 0;

			return l_pData.coolTime;
		}

		public int GetSkillMaxLevel(SkillGradeType i_eGrade)
		{
			SpecSkillScrollInfo l_pScrollData = OnGetScrollSkillInfo( i_eGrade);
			if( l_pScrollData == null) return 0;

			return l_pScrollData.maxSkillLevel;
		}

		public int GetSkillPowerCost(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return 0;

			return l_pData.powerCost;
		}

		public bool GetSkillActiveWaste(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return false;

			return l_pData.actionWaste;
		}

		public bool IsAwakenable( SkillGradeType i_eGrade )
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade );
			if( l_pData == null ) return false;

			return l_pData.awakenable;
		}

		public List<CharacterType> GetSkillEnableChar( SkillGradeType i_eGrade )
		{
			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade );
			if( l_pData == null) return null;

			return l_pData.enableChar;
		}

		/// <summary>
		/// CharacterType.All passes before any lookup, and a Common-school scroll passes for every
		/// character. Otherwise the type must appear in the scroll's enableChar list.
		/// </summary>
		public bool IsCharacterEnable(CharacterType type, SkillGradeType i_eGrade )
		{			
			if (type == CharacterType.All) return true;

			SpecSkillScrollInfo l_pData = OnGetScrollSkillInfo( i_eGrade );
			if( l_pData == null) return false;

			
			if (l_pData.school == SkillSchoolType.Common) return true;
			

			for ( int i=0; i<l_pData.enableChar.Count;++i )
			{

				if (l_pData.enableChar[i] == type) return true;
			}

			return false;
		}

		public string GetSkillGradeStr(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return string.Empty;

			return l_pData.GradeStr;
		}

		public string GetSkillGradeNumberStr(SkillGradeType i_eGrade)
		{
			string str = string.Empty;
			switch (i_eGrade)
			{
			case SkillGradeType.Apprentice: str += "I"; break;
			case SkillGradeType.Adept: str += "II"; break;
			case SkillGradeType.Expert: str += "III"; break;
			case SkillGradeType.Master: str += "IV"; break;
			case SkillGradeType.Awaken: str += "V"; break;
			}
			return str;
		}

		public string GetSkillSchoolStr(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return string.Empty;

			return l_pData.SchoolStr;
		}

		public string GetSkillTypeStr(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo( i_eGrade);
			if( l_pData == null) return string.Empty;

			return l_pData.SkillTypeStr;
		}

		/// <summary>
		/// True when no grade from Apprentice through Master has a skill offered as a gacha result
		/// under Gold or Cash payment. Awaken is not checked, and an entry with no skill specs at
		/// those grades also counts as coming soon.
		/// </summary>
		public bool IsComingSoon()
		{
			bool hasSkillGachaResult = false;
			for (SkillGradeType gradeType = SkillGradeType.Apprentice; gradeType <= SkillGradeType.Master; ++gradeType)
			{
				SpecSkillInfo specSkillInfo = OnGetSkillInfo(gradeType);
				if (specSkillInfo == null) continue;

				long code = specSkillInfo.Code;
				if (CorgiLogicHelper.GetGachaResultItemInfo(PaymentType.Gold, "skill", code) != null ||
					CorgiLogicHelper.GetGachaResultItemInfo(PaymentType.Cash, "skill", code) != null)
				{
					hasSkillGachaResult = true;
					break;
				}
			}

			return (hasSkillGachaResult == false);
		}

		/// <summary>
		/// Compares base skill codes, so owning any grade of this base skill on any of the player's
		/// characters counts as learned. Returns false when the grade's skill spec or the player
		/// instance is missing.
		/// </summary>
		public bool IsLearned(SkillGradeType i_eGrade)
		{
			SpecSkillInfo l_pData = OnGetSkillInfo(i_eGrade);
			if (l_pData == null) return false;

			if (Singleton<Player>.Instance == null) return false;
			foreach (CharacterItem characterItem in Singleton<Player>.Instance.CharList)
			{
				foreach (SkillBook skillBook in characterItem.SkillBooks.SkillBookList)
				{
					if (skillBook.BaseSkillCode == l_pData.baseSkillCode) return true;
				}
			}
			return false;
		}
	}
}
