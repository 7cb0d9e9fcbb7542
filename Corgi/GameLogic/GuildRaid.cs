/*
 * Presents a guild raid as an IDungeon. Load builds a GuildRaidInfo from the server JSON and looks
 * up the raid dungeon spec by that info's code. Stage queries and raid actions are then forwarded
 * to the GuildRaidInfo. The raid counts as a single stage with no progression.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;

using Corgi.Spec;



namespace Corgi.GameLogic
{
    [System.Serializable]
    public class GuildRaid : GameObject<SpecGuildRaidDungeon>, IDungeon
    {
        #region private fields
        // **************************************************
        // private fields
        // **************************************************
        private GuildRaidInfo _guildRaidInfo;
        // **************************************************
        // protected fields
        // **************************************************        
        protected string            _dungeonId = null;
        protected string            _dungeonType = null;
        #endregion // private fields
                        
        public GuildRaid()
        {
        }

        public string DungeonId
        {
            get { return _dungeonId; }
        }

        /// <summary>
        /// GuildRaidId and LastTimestamp read _guildRaidInfo, so they need Load to have run.
        /// </summary>
        public string GuildRaidId
        {
            get { return _guildRaidInfo.guildRaidId; }
        }
        
        public string DungeonName
        {
            get
            {
				return string.Empty;
            }
        }

        public string DungeonTypeString
        {
            get { return _dungeonType; }
        }
        
        /// <summary>
        /// Stage counts are fixed at 1, StageList is null and DoNextStage returns false, so callers
        /// cannot advance through stages.
        /// </summary>
        public int CurStage
        {
			get {return 1;}
        }

        public int StageSize
        {
			get{return 1;}
        }

		public List<DungeonStage> StageList
		{
			get{ return null; }
		}

		public GuildRaidInfo GuildRaidInfo
		{
			get { return _guildRaidInfo; }
		}

		public long LastTimestamp
		{
			get { return _guildRaidInfo.LastEventTimestamp; }
		}

        #region GameObject
        /// <summary>
        /// Returns false when GuildRaidInfo fails to initialise; _guildRaidInfo has already been
        /// replaced by then. The spec lookup result is stored without a null check.
        /// </summary>
        override public bool Load(JSONObject json)
        {
			_guildRaidInfo = new GuildRaidInfo();
			if (!_guildRaidInfo.InitObject(json))
			{
				return false;
			}
		
			if(CorgiJson.IsValidString(json, "dungeonId" ))
			{
				_dungeonId = CorgiJson.ParseString(json, "dungeonId" );
			}

            _dungeonType = "guildRaidDungeon";
			SpecGuildRaidDungeon spec =
				(SpecGuildRaidDungeon)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_RAID_DUNGEON, _guildRaidInfo.Code);
			
			_spec = spec;

            return true;
        }

        override public bool InitState()
        {
            return true;
        }
        #endregion // GameObject

        #region IDungeon
        public IDungeonStage GetCurStage()
        {
			return _guildRaidInfo.GetCurStage();            
        }

        public bool DoNextStage()
        {
            return false;
        }
		#endregion // IDungeon

		/// <summary>
		/// Forwards each raid action JSON to the current GuildRaidInfo.
		/// </summary>
		public virtual void OnRaidAction(JSONObject json)
		{
			_guildRaidInfo.OnRaidAction( json );
		
		}
	}
}
