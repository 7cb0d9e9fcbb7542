/*
 * Holds a user's boss raid counters and per-boss progress, read from server JSON objects.
 * BossRaidStat and BossRaidInfo copy only the keys that pass CorgiJson's validity checks, so a
 * missing or invalid key leaves that field at its default, or at the value from an earlier Load.
 * Each of them returns false only for a null object. BossRaidStatusList rebuilds its BossRaidInfo
 * entries from the "bossRaidStatusList" array and looks entries up by raid code.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	[Serializable]
	public class BossRaidStat
	{
		private long		m_id = 0;
		private string		m_userId = string.Empty;
		private long		m_lastOpenTimestamp = 0;
		private int			m_openableCount = 0;
		private int			m_vipOpenCount = 0;
		private long		m_lastTimestampToEnterFriend = 0;
		private int			m_enterableCount = 0;
		private int			m_vipEnterCount = 0;
		private string		m_ct = string.Empty;
		
		public long id 						{ get { return m_id; } }
		public string userId 					{ get { return m_userId; } }
		public long lastOpenTimestamp 			{ get { return m_lastOpenTimestamp; } }
		public int openableCount 				{ get { return m_openableCount; } }
		public int vipOpenCount 				{ get { return m_vipOpenCount; } }
		public long lastTimestampToEnterFriend 	{ get { return m_lastTimestampToEnterFriend; } }
		public int enterableCount 				{ get { return m_enterableCount; } }
		public int vipEnterCount 				{ get { return m_vipEnterCount; } }
		public string ct 						{ get { return m_ct; } }
		
		public bool Load( JSONObject json )
		{
			if( null == json )
				return false;
			
			// Each line below overwrites its field only when the key is valid, so a partial reply
			// changes only the fields it carries.
			if( CorgiJson.IsValidInt( json, "id" ) )	m_id = CorgiJson.ParseInt(json, "id");			
			if( CorgiJson.IsValidString( json, "userId" ) )	m_userId = CorgiJson.ParseString(json, "userId");			
			if( CorgiJson.IsValidLong( json, "lastOpenTimestamp" ) )	m_lastOpenTimestamp = CorgiJson.ParseLong(json, "lastOpenTimestamp");			
			if( CorgiJson.IsValidInt( json, "openableCount" ) )	m_openableCount = CorgiJson.ParseInt(json, "openableCount");			
			if( CorgiJson.IsValidInt( json, "vipOpenCount" ) )	m_vipOpenCount = CorgiJson.ParseInt(json, "vipOpenCount");			
			if( CorgiJson.IsValidLong( json, "lastTimestampToEnterFriend" ) )	m_lastTimestampToEnterFriend = CorgiJson.ParseLong(json, "lastTimestampToEnterFriend");			
			if( CorgiJson.IsValidInt( json, "enterableCount" ) )	m_enterableCount = CorgiJson.ParseInt(json, "enterableCount");			
			if( CorgiJson.IsValidInt( json, "vipEnterCount" ) )	m_vipEnterCount = CorgiJson.ParseInt(json, "vipEnterCount");			
			if( CorgiJson.IsValidString( json, "ct" ) )	m_ct = CorgiJson.ParseString(json, "ct");			
			return true;
		}
	}
	
	[Serializable]
	public class BossRaidInfo
	{
		private long		m_id = 0;
		private string		m_userId = string.Empty;
		private long		m_bossRaidCode = 0;
		private int			m_level = 0;
		
		public long 		id 					{ get { return m_id; } }
		public string 	userId 				{ get { return m_userId; } }
		public long		bossRaidCode		{ get { return m_bossRaidCode; } }
		public int 		level 	 			{ get { return m_level; } }
		
		/// <summary>
		/// Returns false only for a null object; any non-null object counts as loaded, even when
		/// every key is missing.
		/// </summary>
		public bool Load( JSONObject json )
		{
			if( null == json )
				return false;

			if( CorgiJson.IsValidInt( json, "id" ) )	m_id = CorgiJson.ParseInt(json, "id");			
			if( CorgiJson.IsValidString( json, "userId" ) )	m_userId = CorgiJson.ParseString(json, "userId");			
			if( CorgiJson.IsValidLong( json, "bossRaidCode" ) )	m_bossRaidCode = CorgiJson.ParseLong(json, "bossRaidCode");			
			// The server's "stage" is offset by one: stage 0 is stored as level 1 and stage 4 as
			// level 5. Without a valid "stage", level stays 0.
			if( CorgiJson.IsValidInt( json, "stage" ) )	m_level = CorgiJson.ParseInt(json, "stage")+1;			
			
			return true;
		}
	}
	
	[Serializable]
	public class BossRaidStatusList
	{
		private List<BossRaidInfo> m_listBossRaidInfo = new List<BossRaidInfo>();
		
		/// <summary>
		/// A linear scan that skips null entries and returns the first entry whose bossRaidCode
		/// matches, so with duplicate codes the earliest one wins. Returns null when nothing
		/// matches.
		/// </summary>
		public BossRaidInfo GetBossRaidInfo( long code )
		{
			for( int i = 0 ; i<m_listBossRaidInfo.Count ; i++ )
			{
				BossRaidInfo bossRaidInfo = m_listBossRaidInfo[i];
				if( null == bossRaidInfo )		continue;
				if( bossRaidInfo.bossRaidCode != code )		continue;
				return bossRaidInfo;
			}
			return null;	
		}
		
		public bool Load( JSONObject json )
		{
			if( null == json )
				return false;
			
			// On a missing key or an unparsable array, Load returns false before the Clear below,
			// so the earlier list is kept.
			if( !CorgiJson.IsValid( json, "bossRaidStatusList" ) )		return false;
			List<JSONObject> listJson = CorgiJson.ParseArray(json, "bossRaidStatusList");
			if( null == listJson )		return false;
				
			// The list is cleared only after the array parses, and then rebuilt in array order.
			// Null elements are dropped.
			m_listBossRaidInfo.Clear();
			for( int i = 0 ; i<listJson.Count ; i++ )
			{
				JSONObject tempJson = listJson[i];
				if( null == tempJson )		continue;
				
				BossRaidInfo tempBossRaidInfo = new BossRaidInfo();
				if( tempBossRaidInfo.Load(tempJson) )
					m_listBossRaidInfo.Add(tempBossRaidInfo);
			}
			return true;
		}
	}
}
