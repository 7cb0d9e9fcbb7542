/*
 * Keeps the client-side raid state built from server JSON: friend, guild and boss raid lists (in
 * progress and completed), monster lists keyed by raid id, the player's boss raid stats and status
 * list, and the current UI selections. LoadRaidList rebuilds every list and records the raid type.
 * FindPlayingRaid, FindRaidInfo and FindRaidMonsterList then read the friend or guild collections
 * according to that recorded type, and they return null until it has been set. Static spec data
 * from CorgiStaticData turns raid and stage codes into unit definitions. For a boss raid, the
 * status list chooses the stage that matches the player's current boss level.
 */
namespace Corgi.GameLogic
{
    using System;
    using Corgi.Spec;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Reached through Singleton&lt;RaidManager&gt;. The list properties return the live internal
    /// lists, so a caller that modifies one changes this manager's state.
    /// </summary>
    public class RaidManager : Singleton<RaidManager>
    {
        SummonItem _selectedSummonItem = null;
        RaidInfo _selectedRaidInfo = null;
        BossRaidSummonInfo m_selectedBossRaidSummonInfo = null;
        /// <summary>
        /// Friend raids in progress. The completed list next to it also receives completed boss
        /// raids from LoadRaidList.
        /// </summary>
        List<RaidInfo> _raidList = new List<RaidInfo>();
        List<RaidInfo> _completedRaidList = new List<RaidInfo>();
        List<RaidInfo> _guildRaidList = new List<RaidInfo>();
        List<RaidInfo> _guildCompletedRaidList = new List<RaidInfo>();
        /// <summary>
        /// Boss raids currently in progress, whatever raid type was loaded. GiveUpBossRaid removes
        /// entries from it and CanSummonBossRaid scans it.
        /// </summary>
        List<RaidInfo> _bossRaidList = new List<RaidInfo>();

        /// <summary>
        /// The raidType passed to the last LoadRaidList call. "friend" or "guild" selects which
        /// collections the Find methods search; any other value, or no call yet, makes them search
        /// empty collections.
        /// </summary>
        string _curRaidType;

        /// <summary>
        /// Monster lists per raid id for friend raids and for boss raids. It is public, but
        /// LoadRaidList clears and refills it on every call.
        /// </summary>
        public Dictionary<string, List<RaidMonster>> _raidMonsterList = new Dictionary<string, List<RaidMonster>>();
        /// <summary>
        /// Monster lists per raid id for guild raids, rebuilt by LoadRaidList.
        /// </summary>
        public Dictionary<string, List<RaidMonster>> _guildRaidMonsterList = new Dictionary<string, List<RaidMonster>>();

        /// <summary>
        /// Created once and refilled in place by LoadBossRaidInfo, so references handed out by
        /// bossRaidStat and bossRaidStatusList stay current across reloads.
        /// </summary>
        BossRaidStat m_BossRaidStat = new BossRaidStat();
        BossRaidStatusList m_BossRaidStatusList = new BossRaidStatusList();


        public SummonItem SelectSummonItem
        {
            get
            {
                return _selectedSummonItem;
            }
            set
            {
                _selectedSummonItem = value;
            }
        }

        public RaidInfo SelectRaidInfo
        {
            get
            {
                return _selectedRaidInfo;
            }
            set
            {
                _selectedRaidInfo = value;
            }
        }

        public BossRaidSummonInfo selectedBossRaidSummonInfo
        {
            get
            {
                return m_selectedBossRaidSummonInfo;
            }
            set
            {
                m_selectedBossRaidSummonInfo = value;
            }
        }

        public BossRaidStat bossRaidStat
        {
            get
            {
                return m_BossRaidStat;
            }
        }

        public BossRaidStatusList bossRaidStatusList
        {
            get
            {
                return m_BossRaidStatusList;
            }
        }

        public List<RaidInfo> RaidPlayingList
        {
            get
            {
                return _raidList;
            }
        }

        public List<RaidInfo> RaidCompletedList
        {
            get
            {
                return _completedRaidList;
            }
        }

        public List<RaidInfo> GuildRaidPlayingList
        {
            get
            {
                return _guildRaidList;
            }
        }

        public List<RaidInfo> GuildRaidCompletedList
        {
            get
            {
                return _guildCompletedRaidList;
            }
        }

        public List<RaidInfo> BossRaidPlayingList
        {
            get
            {
                return _bossRaidList;
            }
        }

        public string CurRaidType
        {
            get
            {
                return _curRaidType;
            }
        }

        /// <summary>
        /// True only when the player hosts none of the boss raids in progress and the stat still
        /// allows another opening. For example, openableCount 1 with no hosted raid gives true, and
        /// openableCount 0 gives false.
        /// </summary>
        public bool CanSummonBossRaid
        {
            get
            {
                if (_bossRaidList == null) throw new ArgumentNullException("bossRaidList");

                for(int i=0; i<_bossRaidList.Count; i++)
                {
                    RaidInfo raidInfo = _bossRaidList[i];
                    if (raidInfo == null)
                        continue;

                    // A single hosted boss raid blocks summoning, whatever openableCount is.
                    if (raidInfo.hostUserId == Player.Instance.Id)
                        return false;

                }

                if (m_BossRaidStat.openableCount <= 0)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The stat object reads the "bossRaidStat" entry, or "bossRaidUserStatus" when the first
        /// is absent, and the status list then reads the whole json object.
        /// </summary>
        public bool LoadBossRaidInfo(JSONObject json)
        {
            if (json == null || m_BossRaidStat == null || m_BossRaidStat == null)
                return false;

            if (CorgiJson.IsValid(json, "bossRaidStat"))
            {
                m_BossRaidStat.Load(json["bossRaidStat"]);
            }
            else if (CorgiJson.IsValid(json, "bossRaidUserStatus"))
            {
                m_BossRaidStat.Load(json["bossRaidUserStatus"]);
            }

            // Runs whether or not either stat key was present.
            m_BossRaidStatusList.Load(json);
            return false;

        }

        /**	Load raid list */
        public void LoadRaidList(JSONObject raidList, JSONObject bossRaidList, string raidType)
        {
            // Every collection is emptied first, guild ones included when loading friend raids, so
            // each call replaces the previous state instead of merging into it.
            _raidList.Clear();
            _completedRaidList.Clear();
            _raidMonsterList.Clear();

            _guildRaidList.Clear();
            _guildCompletedRaidList.Clear();
            _guildRaidMonsterList.Clear();

            _bossRaidList.Clear();


            // Recorded before parsing; the Find methods use it later to choose between the friend
            // and guild collections.
            _curRaidType = raidType;
            ////////////////////////////////////////////
            // Load Processing raid

            if ((raidList!=null) && CorgiJson.IsValid(raidList, "processing"))
            {
                // Each processing entry becomes a RaidInfo. A raid id that already has a monster
                // list is treated as a repeat and skipped.
                foreach (var processingData in CorgiJson.ParseArray(raidList, "processing"))
                {
                    if (processingData != null)
                    {
                        //Load raid data
                        RaidInfo raidInfo = new RaidInfo();
                        raidInfo.Load(processingData);

                        // raidType decides which list receives the raid. With any other value, the
                        // raid and its monsters are parsed but stored nowhere.
                        if (raidType == "friend")
                        {
                            if (_raidMonsterList.ContainsKey(raidInfo.RaidId))
                                continue;

                            _raidList.Add(raidInfo);
                        }
                        else if (raidType == "guild")
                        {
                            if (_guildRaidMonsterList.ContainsKey(raidInfo.RaidId))
                                continue;

                            _guildRaidList.Add(raidInfo);
                        }

                        // The raid is already listed at this point. A missing "raidInfo" or
                        // "monsters" field leaves it listed with no monster entry, so
                        // FindRaidMonsterList returns null for that id.
                        List<RaidMonster> monsterList = new List<RaidMonster>();
                        //Get Raid Info
                        if (processingData.HasField("raidInfo") == false)
                            continue;

                        var raidMonsterInfos = CorgiJson.ParseArray(processingData.GetField("raidInfo"), "monsters");
                        if (raidMonsterInfos == null)
                            continue;

                        foreach (var raidMonsterInfo in raidMonsterInfos)
                        {
                            if (raidMonsterInfo != null)
                            {
                                //Load Raid monster
                                RaidMonster raidMonster = new RaidMonster();
                                raidMonster.Load(raidMonsterInfo);
                                monsterList.Add(raidMonster);
                            }
                        }


                        if (!_raidMonsterList.ContainsKey(raidInfo.RaidId))
                        {
                            if (raidType == "friend")
                            {
                                _raidMonsterList.Add(raidInfo.RaidId, monsterList);
                            }
                            else if (raidType == "guild")
                            {
                                _guildRaidMonsterList.Add(raidInfo.RaidId, monsterList);
                            }
                        }
                    }
                }

            }

            // Load Processing boss raid

            if ((bossRaidList != null) && CorgiJson.IsValid(bossRaidList, "processing"))
            {
                // Boss raids go to _bossRaidList whatever raidType is. Their monsters are read
                // from "bossRaidInfo" instead of "raidInfo" and are stored in _raidMonsterList by
                // raid id, the same map friend raids use.
                foreach (var processingData in CorgiJson.ParseArray(bossRaidList, "processing"))
                {
                    if (processingData != null)
                    {
                        //Load raid data
                        RaidInfo raidInfo = new RaidInfo();
                        raidInfo.Load(processingData);

                        // Friend raids fill this map first, so a boss raid whose id already
                        // appears there is skipped.
                        if (_raidMonsterList.ContainsKey(raidInfo.RaidId))
                            continue;

                        _bossRaidList.Add(raidInfo);


                        List<RaidMonster> monsterList = new List<RaidMonster>();
                        //Get Raid Info
                        if (processingData.HasField("bossRaidInfo") == false)
                            continue;

                        var raidMonsterInfos = CorgiJson.ParseArray(processingData.GetField("bossRaidInfo"), "monsters");
                        if (raidMonsterInfos == null)
                            continue;

                        foreach (var raidMonsterInfo in raidMonsterInfos)
                        {
                            if (raidMonsterInfo != null)
                            {
                                //Load Raid monster
                                RaidMonster raidMonster = new RaidMonster();
                                raidMonster.Load(raidMonsterInfo);
                                monsterList.Add(raidMonster);
                            }
                        }


                        if (!_raidMonsterList.ContainsKey(raidInfo.RaidId))
                        {
                            _raidMonsterList.Add(raidInfo.RaidId, monsterList);
                        }
                    }
                }

            }


            // Load Completed raid
            if ((raidList != null) && CorgiJson.IsValid(raidList, "completed"))
            {
                // Completed entries follow the same rules as processing ones and share the monster
                // maps. A completed entry whose id already has a monster list, for example from
                // the processing pass, is skipped.
                foreach (var completedData in CorgiJson.ParseArray(raidList, "completed"))
                {
                    if (completedData != null)
                    {
                        //Load raid data
                        RaidInfo raidInfo = new RaidInfo();
                        raidInfo.Load(completedData);

                        if (raidType == "friend")
                        {
                            if (_raidMonsterList.ContainsKey(raidInfo.RaidId))
                                continue;

                            _completedRaidList.Add(raidInfo);
                        }
                        else if (raidType == "guild")
                        {
                            if (_guildRaidMonsterList.ContainsKey(raidInfo.RaidId))
                                continue;

                            _guildCompletedRaidList.Add(raidInfo);
                        }

                        List<RaidMonster> monsterList = new List<RaidMonster>();
                        //Get Raid Info
                        if (completedData.HasField("raidInfo") == false)
                            continue;

                        var raidMonsterInfos = CorgiJson.ParseArray(completedData.GetField("raidInfo"), "monsters");
                        if (raidMonsterInfos == null)
                            continue;

                        foreach (var raidMonsterInfo in raidMonsterInfos)
                        {
                            if (raidMonsterInfo != null)
                            {
                                //Load Raid monster
                                RaidMonster raidMonster = new RaidMonster();
                                raidMonster.Load(raidMonsterInfo);
                                monsterList.Add(raidMonster);
                            }
                        }

                        if (!_raidMonsterList.ContainsKey(raidInfo.RaidId))
                        {
                            if (raidType == "friend")
                            {
                                _raidMonsterList.Add(raidInfo.RaidId, monsterList);
                            }
                            else if (raidType == "guild")
                            {
                                _guildRaidMonsterList.Add(raidInfo.RaidId, monsterList);
                            }
                        }
                    }
                }

            }

            // Load Boss Completed raid
            if ((bossRaidList!=null) && CorgiJson.IsValid(bossRaidList, "completed"))
            {
                // Completed boss raids are appended to _completedRaidList, the same list that
                // holds completed friend raids.
                foreach (var completedData in CorgiJson.ParseArray(bossRaidList, "completed"))
                {
                    if (completedData != null)
                    {
                        //Load raid data
                        RaidInfo raidInfo = new RaidInfo();
                        raidInfo.Load(completedData);

                        if (_raidMonsterList.ContainsKey(raidInfo.RaidId))
                            continue;

                        _completedRaidList.Add(raidInfo);

                        List<RaidMonster> monsterList = new List<RaidMonster>();
                        //Get Raid Info
                        if (completedData.HasField("bossRaidInfo") == false)
                            continue;

                        var raidMonsterInfos = CorgiJson.ParseArray(completedData.GetField("bossRaidInfo"), "monsters");
                        if (raidMonsterInfos == null)
                            continue;

                        foreach (var raidMonsterInfo in raidMonsterInfos)
                        {
                            if (raidMonsterInfo != null)
                            {
                                //Load Raid monster
                                RaidMonster raidMonster = new RaidMonster();
                                raidMonster.Load(raidMonsterInfo);
                                monsterList.Add(raidMonster);
                            }
                        }

                        _raidMonsterList.Add(raidInfo.RaidId, monsterList);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first boss raid in progress whose id equals json.bossRaid.bossRaidId. A
        /// missing object, a missing id or no match leaves the list unchanged.
        /// </summary>
        public void GiveUpBossRaid(JSONObject json)
        {
            if (json == null)
                return;

            if (CorgiJson.IsValid(json, "bossRaid"))
            {
                JSONObject raidJsonData = CorgiJson.ParseObject(json, "bossRaid");


                if (CorgiJson.IsValidString(raidJsonData, "bossRaidId"))
                {
                    string raidId = CorgiJson.ParseString(raidJsonData, "bossRaidId");

                    for (int i = 0; i < _bossRaidList.Count; i++)
                    {
                        RaidInfo info = _bossRaidList[i];
                        if (info == null)
                            continue;

                        if (info.RaidId == raidId)
                        {
                            // Breaking right after Remove stops the loop from walking a list whose
                            // indices have just shifted.
                            _bossRaidList.Remove(info);
                            break;
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Looks up the raid code first as a normal raid dungeon, then as a boss raid dungeon.
        /// Returns null when neither exists, when the dungeon has no stage codes, or when no stage
        /// is found.
        /// </summary>
        public List<SpecUnitInfo> GetRaidBossUnitInfo(long raidCode)
        {
            List<SpecUnitInfo> list = new List<SpecUnitInfo>();

            SpecRaidDungeonInfo raidDungeonInfo = (SpecRaidDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("raidDungeonInfo", raidCode);

            if (raidDungeonInfo == null)
                raidDungeonInfo = (SpecRaidDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidDungeonInfo", raidCode);


            if (raidDungeonInfo == null)
                return null;

            //Get stage code list
            if (raidDungeonInfo.stageCode == null || raidDungeonInfo.stageCode.Count == 0)
                return null;

            //Load 1 Monster list
            var stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", raidDungeonInfo.stageCode[0]);


            // If stageCode[0] is not a normal raid stage, the boss raid stage is chosen by the
            // player's boss level. Level 3 selects stageCode[2], and a boss with no status falls
            // back to stageCode[0].
            if (stageInfo == null && m_BossRaidStatusList != null)
            {
                var bossRaidInfo = m_BossRaidStatusList.GetBossRaidInfo(raidCode);
                var level = bossRaidInfo == null ? 0 : bossRaidInfo.level - 1;

                // A level beyond the end of the stage list leaves stageInfo null, and the method
                // then returns null.
                if (raidDungeonInfo.stageCode.Count > level)
                {
                    stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", raidDungeonInfo.stageCode[level]);
                }
            }

            if (stageInfo == null)
                return null;

            //Set spec data into list with unit info code
            for (int i = 0; i < stageInfo.monsters.Count; i++)
            {

                // Monster codes with no unitInfo spec are dropped, so the result can be shorter
                // than stageInfo.monsters or empty.
                var monsterInfo = (SpecUnitInfo)Singleton<CorgiStaticData>.Instance.GetData("unitInfo", stageInfo.monsters[i]);
                if (monsterInfo == null)
                    continue;

                list.Add(monsterInfo);
            }

            return list;
        }

        /// <summary>
        /// Same monster lookup as GetRaidBossUnitInfo, but it starts from a stage code, tried first
        /// as a raid stage and then as a boss raid stage.
        /// </summary>
        public List<SpecUnitInfo> GetRaidBossUnitInfoByStageCode(long raidStageCode)
        {
            List<SpecUnitInfo> list = new List<SpecUnitInfo>();

            //Load 1 Monster list
            var stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", raidStageCode);

            if (stageInfo == null)
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", raidStageCode);

            if (stageInfo == null)
                return null;

            //Set spec data into list with unit info code
            for (int i = 0; i < stageInfo.monsters.Count; i++)
            {

                var monsterInfo = (SpecUnitInfo)Singleton<CorgiStaticData>.Instance.GetData("unitInfo", stageInfo.monsters[i]);
                if (monsterInfo == null)
                    continue;

                list.Add(monsterInfo);
            }

            return list;
        }

        /// <summary>
        /// Returns the first raid in the current type's in-progress list that has the local player
        /// among its members. Boss raids and completed raids are not searched.
        /// </summary>
        public RaidInfo FindPlayingRaid()
        {
            string userId = Player.Instance.Id;



            List<RaidInfo> list = new List<RaidInfo>();

            // The empty list created above stays in use when the type is neither value, so the
            // search finds nothing and returns null.
            if (_curRaidType == "friend")
            {
                list = _raidList;
            }
            else if (_curRaidType == "guild")
            {
                list = _guildRaidList;
            }

            foreach (RaidInfo info in list)
            {
                foreach (RaidMember member in info.MemberList)
                {
                    if (member.userId == userId)
                    {
                        return info;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Boss raid monsters are stored in the friend map, so they can be reached here only while
        /// the current type is "friend". Returns null for an unknown id.
        /// </summary>
        public List<RaidMonster> FindRaidMonsterList(string raidId)
        {
            Dictionary<string, List<RaidMonster>> monsterList = new Dictionary<string, List<RaidMonster>>();
            if (_curRaidType == "friend")
            {
                monsterList = _raidMonsterList;
            }
            else if (_curRaidType == "guild")
            {
                monsterList = _guildRaidMonsterList;
            }

            if (monsterList.ContainsKey(raidId))
            {
                return monsterList[raidId];
            }

            return null;
        }

        /// <summary>
        /// Scans the bossRaidDungeonInfo specs for the first one with a matching soulStoneCode,
        /// then asks the status list about that dungeon's code. Returns null when no dungeon
        /// matches or the spec table is missing.
        /// </summary>
        public BossRaidInfo FindBossRaidInfo(long soulStoneCode)
        {
            // Find boss Info
            var dataList = Singleton<CorgiStaticData>.Instance.GetData("bossRaidDungeonInfo");
            if (dataList == null)
                return null;

            for (int i = 0; i < dataList.Count; i++)
            {
                var stoneInfo = (SpecRaidDungeonInfo)dataList[i];
                if (stoneInfo == null)
                    continue;

                if (stoneInfo.soulStoneCode == soulStoneCode)
                {
                    if (m_BossRaidStatusList == null)
                        continue;


                    return m_BossRaidStatusList.GetBossRaidInfo(stoneInfo.code);
                }

            }

            return null;
        }

        /// <summary>
        /// Matches by raid id among in-progress raids of the current type only. Completed raids and
        /// boss raids are not found here.
        /// </summary>
        public RaidInfo FindRaidInfo(string raidId)
        {
            List<RaidInfo> list = new List<RaidInfo>();

            if (_curRaidType == "friend")
            {
                list = _raidList;
            }
            else if (_curRaidType == "guild")
            {
                list = _guildRaidList;
            }


            foreach (RaidInfo info in list)
            {
                if (info.RaidId == raidId)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives each character id its position in charList as UnitIndex. The counter also advances
        /// for ids that have no character, so ["a", "x", "b"] with "x" unknown sets a to 0 and b to
        /// 2. Null entries are then removed from the caller's list in place.
        /// </summary>
        protected void SetCharacterUnitIndex(List<string> charList)
        {
            int count = 0;
            foreach (string index in charList)
            {

                CharacterItem character = Player.Instance.GetCharacter(index);
                if (character != null)
                {
                    character.UnitIndex = count;
                }
                count++;
            }

            int i = charList.Count;
            // Walking backwards lets RemoveAt drop entries without skipping the one that shifts
            // into the freed slot.
            while (--i >= 0)
            {
                if (charList[i] == null)
                {
                    charList.RemoveAt(i);
                }
            }
        }
    }
}
