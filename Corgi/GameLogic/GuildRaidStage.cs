/*
 * Builds one guild raid battle stage from JSON: the stage spec by stageCode, the formation by
 * formationCode, the pattern code, and a monster list sorted by UnitIndex. GuildRaidInfo.LoadStage
 * creates it, and OnRaidAction later walks its monsters through MonsterCount and GetMonster to
 * reset their HP.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class GuildRaidStage : GameObject<SpecGuildRaidStageInfo>, IDungeonStage
    {
        /// <summary>
        /// Stays -1 until set from outside; Load leaves it alone.
        /// </summary>
        private int _index = -1;
        private long _patternCode = 0;
        private long _formationCode = 0;
        private SpecMonsterFormationInfo _formationInfo = null;
        private List<Monster> _monsters = new List<Monster>();

        public long PatternCode
        {
            get { return _patternCode; }
        }

        public long FormationCode
        {
            get { return _formationCode; }
        }

        public SpecMonsterFormationInfo FormationInfo
        {
            get { return _formationInfo; }
        }

        public string Background
        {
            get
            {
                // Looked up from the dungeon background sheet on every access; null when the sheet
                // has no entry for the stage's code.
                SpecDungeonBGInfo specDungeonBGInfo =
                    Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, _spec.dungeonBGInfoCode) as
                        SpecDungeonBGInfo;
                return specDungeonBGInfo != null ? specDungeonBGInfo.background : null;
            }
        }

        public List<int> EnvironmentColor
        {
            get
            {
                SpecDungeonBGInfo specDungeonBGInfo =
                    Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, _spec.dungeonBGInfoCode) as
                        SpecDungeonBGInfo;
                return specDungeonBGInfo != null ? specDungeonBGInfo.environmentColor : null;
            }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Fails on a stageCode of 0 or less, or one missing from the sheet, before touching any
        /// other field.
        /// </summary>
        public override bool Load(JSONObject json)
        {
            long stageCode = CorgiJson.ParseLong(json, "stageCode");
            if (stageCode <= 0)
            {
                return false;
            }
            SpecGuildRaidStageInfo raidStageInfo = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_RAID_STAGE_INFO, stageCode) as SpecGuildRaidStageInfo;
            if (raidStageInfo == null)
            {
                return false;
            }
            _spec = raidStageInfo;

            _formationCode = CorgiJson.ParseLong(json, "formationCode");
            // Uses a literal sheet name; a formationCode absent from the sheet leaves
            // FormationInfo null.
            _formationInfo = Singleton<CorgiStaticData>.Instance.GetData(
                "monsterFormationInfo",
                _formationCode) as SpecMonsterFormationInfo;
            _patternCode = CorgiJson.ParseLong(json, "patternCode");

            List<JSONObject> jsonMonsters = CorgiJson.ParseArray(json, "monsters");
            // Null entries are skipped, and a monster whose InitObject fails stops the load with
            // false, keeping the monsters added before it. Monsters are appended without clearing,
            // so a second Load adds to the list.
            foreach (JSONObject jsonMonster in jsonMonsters)
            {
                if (jsonMonster == null)
                {
                    continue;
                }
                Monster newData = new Monster();
                if (newData.InitObject(jsonMonster) == false)
                {
                    return false;
                }
                _monsters.Add(newData);
            }
            // Sorts by ascending UnitIndex; for example, indices 3, 1, 2 end as 1, 2, 3.
            _monsters.Sort(delegate(Monster m1, Monster m2) { return (m1.UnitIndex >= m2.UnitIndex ? 1 : -1); });
            return true;
        }

        public override bool InitState()
        {
            return true;
        }

        public int MonsterCount
        {
            get { return _monsters.Count; }
        }

        /// <summary>
        /// An index at or past the count gives null; a negative index reaches the list indexer,
        /// which throws ArgumentOutOfRangeException.
        /// </summary>
        public Monster GetMonster(int index)
        {
            if (index >= MonsterCount)
            {
                return null;
            }
            return _monsters[index];
        }

    }
}
