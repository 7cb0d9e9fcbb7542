using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The dungeon of the server's enter reply (story, heroic, term, periodic, sub-story or tier):
    /// "dungeonCode", "dungeonId" and "stages", each stage as DungeonStage reads it. The spec tables
    /// are probed in CorgiLogicHelper.GetSpecDungeonInfo's order; the type string is the name of
    /// the table that holds the code, less "Info".
    /// </summary>
    [Serializable]
    public class Dungeon : GameObject<SpecDungeonInfo>, IDungeon
    {
        private static readonly string[] DUNGEON_TABLES = { "dungeonInfo", "heroicDungeonInfo", "termDungeonInfo", "periodicDungeonInfo", "subStoryDungeonInfo", "tierDungeonInfo" };

        protected int _curStage;
        protected string _dungeonId;
        protected string _dungeonType;
        protected List<DungeonStage> _stages = new List<DungeonStage>();

        public string DungeonId { get { return _dungeonId; } }
        public string DungeonName { get { return _spec.name; } }
        public string DungeonTypeString { get { return _dungeonType; } }
        public int CurStage { get { return _curStage; } }
        public int StageSize { get { return _stages.Count; } }
        public List<DungeonStage> StageList { get { return _stages; } }

        public override bool Load(JSONObject json)
        {
            if (json == null)
                return false;

            if (!Load(CorgiJson.ParseLong(json, "dungeonCode")))
                return false;

            if (CorgiJson.IsValidString(json, "dungeonId"))
                _dungeonId = CorgiJson.ParseString(json, "dungeonId");

            _stages.Clear();
            foreach (JSONObject node in CorgiJson.ParseArray(json, "stages"))
            {
                DungeonStage stage = new DungeonStage();
                if (!stage.InitObject(node))
                    return false;

                stage.Index = _stages.Count;
                _stages.Add(stage);
            }

            return _stages.Count > 0;
        }

        /// <summary>
        /// The spec row and type string only; the stages come with the reply.
        /// </summary>
        public override bool Load(long code)
        {
            foreach (string table in DUNGEON_TABLES)
            {
                SpecDungeonInfo spec = CorgiStaticData.Instance.GetData(table, code) as SpecDungeonInfo;
                if (spec == null)
                    continue;

                _spec = spec;
                _dungeonType = table.Substring(0, table.Length - "Info".Length);
                return true;
            }

            return false;
        }

        public override bool InitState()
        {
            _curStage = 0;
            return true;
        }

        /// <summary>
        /// Null once every stage is done.
        /// </summary>
        public IDungeonStage GetCurStage()
        {
            if (_curStage < 0 || _curStage >= _stages.Count)
                return null;

            return _stages[_curStage];
        }

        /// <summary>
        /// Moves to the next stage; false when none is left.
        /// </summary>
        public bool DoNextStage()
        {
            _curStage++;
            return _curStage < _stages.Count;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _stages.Clear();
        }
    }

    /// <summary>
    /// The developers' dungeon: built from spec alone, with no server reply. Every stage of the
    /// dungeon's spec row is made with DungeonStageTest, and the test tool may swap the dungeon, a
    /// stage or a monster's model.
    /// </summary>
    [Serializable]
    public class DungeonTest : Dungeon
    {
        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _dungeonId = "testDungeonId";

            _stages.Clear();
            if (_spec.stages == null)
                return false;

            foreach (long stageCode in _spec.stages)
            {
                if (stageCode <= 0)
                    continue;

                DungeonStageTest stage = new DungeonStageTest();
                if (!stage.InitObject(stageCode))
                    continue;

                stage.Index = _stages.Count;
                _stages.Add(stage);
            }

            return _stages.Count > 0;
        }

        /// <summary>
        /// Replaces the dungeon with another one's stages and starts from its first stage.
        /// </summary>
        public bool LoadForPlayMode(long code)
        {
            if (!Load(code))
                return false;

            return InitState();
        }

        /// <summary>
        /// Replaces the current stage with the given stage code.
        /// </summary>
        public bool ChangeStage(long code)
        {
            DungeonStageTest stage = new DungeonStageTest();
            if (!stage.InitObject(code))
                return false;

            if (_curStage < 0 || _curStage >= _stages.Count)
                _curStage = 0;

            stage.Index = _curStage;
            if (_stages.Count == 0)
                _stages.Add(stage);
            else
                _stages[_curStage] = stage;

            return true;
        }

        public bool ChangeMonsterModel(int unitIndex, long code)
        {
            DungeonStageTest stage = GetCurStage() as DungeonStageTest;
            if (stage == null)
                return false;

            return stage.ChangeMonsterModel(unitIndex, code);
        }
    }
}
