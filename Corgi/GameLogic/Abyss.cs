/*
 * Loads the player's abyss dungeon progress from JSON and serves one stage at a time. Abyss looks
 * up a fixed abyss spec, reads the checkpoint floor as the zero-based current stage and builds
 * only that floor's DungeonStage, which it caches as the single entry of _stages. DoNextStage only
 * advances the index, and the next GetCurStage call rebuilds the cached stage for the new floor.
 * AbyssTest instead takes a spec code, starts at floor 0, builds every stage up front and finds
 * the current one by its Index.
 */
using Corgi;
using Corgi.Spec;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
        [System.Serializable]
    public class Abyss : GameObject<SpecAbyssDungeonInfo>, IDungeon
    {
        /// <summary>
        /// Zero-based index into _spec.stages. DoNextStage raises it without a bound, so it can
        /// reach StageSize.
        /// </summary>
        protected int _curStage;

        protected string _dungeonId;
        protected string _name;
        protected string _dungeonType;

        /// <summary>
        /// Abyss keeps at most one entry here, the stage for _curStage. AbyssTest keeps every stage
        /// it managed to build.
        /// </summary>
        protected List<DungeonStage> _stages;

        public Abyss() : base()
        {
            _stages = new List<DungeonStage>();
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IDungeon
        /// reference.
        /// </summary>
        long IDungeon.Code
        {
            get { return _spec.Code; }
        }

        public string DungeonId
        {
            get { return _dungeonId; }
        }

        public string DungeonName
        {
            get { return _spec.name; }
        }

        public string DungeonTypeString
        {
            get { return _dungeonType; }
        }

        public int CurStage
        {
            get { return _curStage; }
        }

        /// <summary>
        /// Counts the stage codes in the spec, not the stages built into _stages.
        /// </summary>
        public int StageSize
        {
            get { return _spec.stages.Count; }
        }

        public List<DungeonStage> StageList
        {
            get { return _stages; }
        }

        /// <summary>
        /// Each step below can return false. The spec must exist, "abyss" must be present, and
        /// checkPointFloor must lie in [0, stage count). The stage for that floor is built last.
        /// </summary>
        public override bool Load(JSONObject json)
        {
            _dungeonType = "abyssDungeon";

            // The spec code is fixed, so the JSON never chooses which abyss is loaded.
            _spec = (SpecAbyssDungeonInfo)CorgiStaticData.Instance.GetData("abyssDungeonInfo", 800001);
            if (_spec == null) return false;

            if (!CorgiJson.IsValid(json, "abyss")) return false;
            JSONObject abyssObj = json.GetField("abyss");

            // Read from the top-level object, not from "abyss". When the key is absent, _dungeonId
            // keeps its earlier value.
            if (CorgiJson.IsValidString(json, "dungeonId"))
                _dungeonId = CorgiJson.ParseString(json, "dungeonId");


			int checkPointFlor = CorgiJson.ParseInt(abyssObj, "checkPointFloor");
			if( checkPointFlor < 0 ) return false;

			_curStage = checkPointFlor;


			if (_spec.stages == null) return false;
			// With 10 stage codes, checkPointFloor 10 fails here, and 9 passes on to LoadStage.
			if (_curStage >= _spec.stages.Count) return false;
			
			if (!LoadStage(_curStage))return false;

			return true;
        }

        public override bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Returns early when the cached stage already has this index. The cache is cleared only
        /// after InitObject succeeds, so a failed build leaves the old stage in place. There is no
        /// bounds check here, so callers must pass an index inside _spec.stages.
        /// </summary>
        bool LoadStage( int stageIndex )
		{
			// 이미 스테이지가 만들어졌다면 넘어감.
			if( _stages.Count > 0 && _stages[0].Index == stageIndex ) 
				return true;

			long stageCode = _spec.stages[stageIndex];

			DungeonStage stage = new DungeonStage();
			if(!stage.InitObject(stageCode))
				return false;

			stage.Index = stageIndex;

			_stages.Clear();
			_stages.Add( stage );

			return true;
		}

        /// <summary>
        /// Returns null outside [0, StageSize). Otherwise the return value of LoadStage is ignored,
        /// and whatever is in _stages[0] is returned.
        /// </summary>
        public virtual IDungeonStage GetCurStage()
		{
			if(_curStage < 0 || _curStage >= StageSize)
				return null;

			// 갱신
			LoadStage( _curStage );

			// 고정으로 처음것만 사용함
			return _stages[0];
		}

        /// <summary>
        /// The stage is not built here. For example, with StageSize 5 and floor 4, the index
        /// becomes 5 and the method returns false.
        /// </summary>
        public bool DoNextStage()
        {
			// 다음 스테이지로
			_curStage++;

			// 남은 스테이지가 있음
			return ( _curStage < StageSize );
		}

        public virtual void OnDestroy() { }
    }

    public class AbyssTest : Abyss
    {
        public AbyssTest() : base()
        {
        }

        /// <summary>
        /// Stage codes below zero and stages whose InitObject fails are skipped, so Index values
        /// can have gaps. Codes [a, -1, b] give stages with Index 0 and 2, and GetCurStage returns
        /// null on floor 1.
        /// </summary>
        public override bool Load(long code)
        {
			_dungeonType = "abyssDungeon";

			_spec = (SpecAbyssDungeonInfo)CorgiStaticData.Instance.GetData( "abyssDungeonInfo", code ); 
			if( _spec == null ) return false;

			_dungeonId = "testDungeonId";

			int checkPointFlor = 0;
			if( checkPointFlor < 0 ) return false;

            _curStage = checkPointFlor;

            if (_spec.stages == null) return false;


            for (int i = 0; i < _spec.stages.Count; ++i)
            {
                long stageCode = _spec.stages[i];
                if (stageCode < 0) continue;

                DungeonStageTest stage = new DungeonStageTest();
                if (!stage.InitObject(stageCode)) continue;

                stage.Index = i;

                _stages.Add(stage);
            }


            return true;
        }

        /// <summary>
        /// The prebuilt stage whose Index is the current floor; null where none was built, as
        /// outside [0, StageSize).
        /// </summary>
        public override IDungeonStage GetCurStage()
        {
            return _stages.Find( s => s.Index == _curStage );
        }
    }
}
