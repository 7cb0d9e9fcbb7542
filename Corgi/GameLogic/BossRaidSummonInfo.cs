/*
 * Resolves a raid dungeon spec by code and picks the stage spec for a 1-based level from its stage
 * code list. The results are exposed through read-only properties.
 */
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	public class BossRaidSummonInfo
	{
		private SpecRaidDungeonInfo m_specRaidDungeonInfo;
		public SpecRaidDungeonInfo	specRaidDungeonInfo { get{ return m_specRaidDungeonInfo;} }

		private SpecStageInfo m_specStageInfo;
		public SpecStageInfo	specStageInfo { get{ return m_specStageInfo;} }

		/// <summary>
		/// Load sets this before the index checks, so it changes even when Load then returns false.
		/// </summary>
		private int m_level = 1;
		public int	level { get{ return m_level;} }

		/// <summary>
		/// Defaults to "all". Load never changes it, and only the setter does.
		/// </summary>
		private string m_bossRaidType = "all";
		public string	bossRaidType { get{ return m_bossRaidType;} set{ m_bossRaidType = value;} }

		public bool Load( long bossRaidDungeonCode, int level )
		{
			m_specRaidDungeonInfo	= CorgiLogicHelper.GetBossRaidDungeonInfo( bossRaidDungeonCode );
			if (m_specRaidDungeonInfo == null)
				return false;

			if(m_specRaidDungeonInfo.stageCode == null)
				return false;

			m_level = level;

			// Level 1 maps to index 0. Level 3 with two stage codes fails the count check below,
			// and level 0 fails the negative check.
			int stageIndex = level - 1;

			if(stageIndex < 0)
				return false;

			if(specRaidDungeonInfo.stageCode.Count <= stageIndex)
				return false;

			long stageCode = specRaidDungeonInfo.stageCode[stageIndex];

			m_specStageInfo = CorgiLogicHelper.GetSpecStageInfo( stageCode );
			if(m_specStageInfo == null)
				return false;

			return true;
		}

	}
}
