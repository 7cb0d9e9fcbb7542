/*
 * Builds a test dungeon stage from static spec data. Load looks the stage code up in a fixed
 * series of stage sheets, and the first sheet that has the code supplies the stage info. If none
 * of them has it, Load tries the raid, boss raid and guild raid sheets in turn. In either case it
 * fills the inherited _monsters list with MonsterTest objects and numbers them with consecutive
 * unit indices. ChangeMonsterModel depends on those indices, so it only finds monsters after Load
 * has succeeded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class DungeonStageTest : DungeonStage
    {
        public DungeonStageTest()
        {
        }

        #region DungeonStage
        /// <summary>
        /// Returns false for a non-positive code, for a code found in no sheet, or when any monster
        /// fails InitObject. The formation info it looks up is stored without a null check.
        /// </summary>
        override public bool Load(long code)
        {
            if (code <= 0)
            {
                return false;
            }

            SpecStageInfo info =
                (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("stageInfo", code);

            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("termStageInfo", code);
            }

            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("periodicStageInfo", code);
            }

            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("heroicStageInfo", code);
            }

            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("abyssStageInfo", code);
            }
            
            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("subStoryStageInfo", code);
            }

            if (info == null)
            {
                info = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("tierStageInfo", code);
            }
            
            // Reached only when none of the seven regular stage sheets holds the code.
            if (info == null)
            {
                SpecStageInfo raidInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", code);
                if (raidInfo == null)
                {
                    raidInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", code);
                }

                if (raidInfo == null)
                {
                    // A guild raid row has a different spec type. It is copied field by field into
                    // a fresh SpecStageInfo, which also gets the static and string tables, so the
                    // rest of this branch can treat it like any other stage info.
                    SpecGuildRaidStageInfo guildRaidInfo =
                        (SpecGuildRaidStageInfo)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_RAID_STAGE_INFO, code);
                    if (guildRaidInfo != null)
                    {
                        raidInfo = new SpecStageInfo();
                        raidInfo.staticTable = Singleton<CorgiStaticData>.Instance.GetOrig();
                        raidInfo.stringTable = Singleton<CorgiStaticStringData>.Instance.GetOrig();
                        raidInfo.code = guildRaidInfo.code;
                        raidInfo.dungeonBGInfoCode = guildRaidInfo.dungeonBGInfoCode;
                        raidInfo.formationCode = guildRaidInfo.formationCode;
                        raidInfo.name = guildRaidInfo.name;
                        raidInfo.formationCode = guildRaidInfo.formationCode;
                        raidInfo.patternCode = guildRaidInfo.patternCode;
                        raidInfo.monsters = new List<long>();
                        for (int i = 0; i < guildRaidInfo.monsters.Count; ++i)
                        {
                            raidInfo.monsters.Add(guildRaidInfo.monsters[i]);
                        }
                    }
                }

                if (raidInfo == null)
                {
                    return false;
                }

                _spec = raidInfo;
                _patternCode = raidInfo.patternCode;
                _formationCode = raidInfo.formationCode;
                _formationInfo = (SpecMonsterFormationInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", _formationCode);

                // Only kept monsters use up an index, so codes of zero or less leave no gaps. For
                // example, monsters [101, 0, 102] become unit indices 0 and 1.
                var index = 0;
                foreach (var monsterCode in raidInfo.monsters)
                {
                    if (monsterCode <= 0) continue;
                    var monster = new MonsterTest();
                    if (!monster.InitObject(monsterCode)) return false;
                    monster.UnitIndex = index;
                    ++index;
                    _monsters.Add(monster);
                }
            }
            else
            {
                _spec = info;

                List<long> m = null;
                // A stage with a preset list takes its pattern, formation and monsters from a
                // monster preset rather than from its own fields.
                if (info.presetCode != null)
                {
                    // A preset list that is present but empty fails the load instead of falling
                    // back to the stage's own monsters.
                    if (info.presetCode.Count <= 0)
                    {
                        return false;
                    }

                    // The preset is first looked up by the stage code itself. Only when that
                    // misses does the first entry of the stage's preset list get used.
                    long presetCode = code;
                    SpecMonsterPresetInfo preset = 
                        (SpecMonsterPresetInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterPresetInfo", presetCode);
                    if (preset == null)
                    {
                        presetCode = info.presetCode[0];
                        preset = 
                            (SpecMonsterPresetInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterPresetInfo", presetCode);
                    }

                    _patternCode = preset.patternCode;
                    _formationCode = preset.formationCode;
                    _formationInfo = (SpecMonsterFormationInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", _formationCode);
                    m = preset.monsters;
                }
                else if (_spec.monsters != null)
                {
                    _patternCode = info.patternCode;
                    _formationCode = info.formationCode;
                    _formationInfo = (SpecMonsterFormationInfo)Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", _formationCode);
                    m = info.monsters;
                }
                else
                {
                    return false;
                }

                // m is null only when the chosen preset has no monster list.
                if (m == null)
                {
                    return false;
                }

                // This uses the same numbering as the raid branch: skipped codes do not advance
                // unitIndex.
                int unitIndex = 0;
                foreach (long monsterCode in m)
                {
                    if (monsterCode <= 0)
                    {
                        continue;
                    }

                    MonsterTest monster = new MonsterTest();
                    if (!monster.InitObject(monsterCode)) return false;
                    monster.UnitIndex = unitIndex;
                    ++unitIndex;
                    _monsters.Add(monster);
                }
            }
            return true;
        }

        /// <summary>
        /// Scans _monsters in order and hands the new model code to the first MonsterTest whose
        /// UnitIndex matches. Entries that are not MonsterTest are skipped. It returns false when
        /// no monster matches, otherwise whatever ChangeModel returns.
        /// </summary>
        public bool ChangeMonsterModel(int unitIndex, long code)
        {
            for (int i = 0; i < _monsters.Count; ++ i)
            {
                MonsterTest monster  = _monsters[i] as MonsterTest;
                if (monster == null || monster.UnitIndex != unitIndex)
                {
                    continue;
                }
                
                return monster.ChangeModel(code);
            }

            return false;
        }
        #endregion
    }
}
