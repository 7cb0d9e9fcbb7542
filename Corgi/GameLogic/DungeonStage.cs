/*
 * Builds a dungeon stage either from a JSON payload or from a bare stage code. Both Load paths
 * find the stage spec by trying several static-data sheets in a fixed order. They then attach
 * formation info, create Monster objects and set up a Drop. GetMonster and the properties read
 * this state afterwards, while Background looks up the dungeon BG sheet each time it is read.
 */
using System;
using System.Collections.Generic;

using Corgi.Spec;

namespace Corgi.GameLogic
{
	[Serializable]
	public class DungeonStage : GameObject<SpecStageInfo>, IDungeonStage
    {
        #region - Fields -

        /// <summary>
        /// On the JSON path this stays null unless the payload has "items" or "gold". The code path
        /// always sets it to an empty Drop.
        /// </summary>
        protected Drop _dropInfo;

        protected long _patternCode;

        protected SpecMonsterFormationInfo _formationInfo;
        protected long _formationCode;

        /// <summary>
        /// Stays -1 until a caller assigns the stage's position.
        /// </summary>
        protected int _index = -1;

        /// <summary>
        /// Load appends to this list without clearing it, so loading the same object twice doubles
        /// the monsters.
        /// </summary>
        protected List<Monster> _monsters = new List<Monster>();

        #endregion

        #region - Properties -

        long IDungeonStage.Code { get { return this._spec.Code; } }

        public Drop DropInfo { get { return this._dropInfo; } }

        public SpecMonsterFormationInfo FormationInfo { get { return this._formationInfo; } }

        public long PatternCode { get { return this._patternCode; } }

        public long FormationCode { get { return this._formationCode; } }

        public string Background
        {
            get
            {
                // Looked up again on every read. The null-conditional returns null when the BG
                // code has no entry.
                SpecDungeonBGInfo bgInfo = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, this._spec.dungeonBGInfoCode) as SpecDungeonBGInfo;
                return bgInfo?.background;
            }
        }

        public List<int> EnvironmentColor { get { return this._spec.environmentColor; } }

        public int Index { get { return this._index; } set { this._index = value; } }

        public int MonsterCount { get { return this._monsters.Count; } }

        #endregion

        #region - Functions -

        /// <summary>
        /// Rejects a stageCode of zero or less. The first sheet that holds the code wins, so a code
        /// found in "stageInfo" never reaches the reward-type sheets.
        /// </summary>
        public override bool Load(JSONObject json)
        {
            long stageCode = CorgiJson.ParseLong(json, "stageCode"); ;
            if (stageCode <= 0L) return false; ;

            var spec = Singleton<CorgiStaticData>.Instance.GetData("stageInfo", stageCode) as SpecStageInfo;
            // 보상형 일반 하드
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("termStageInfo", stageCode) as SpecStageInfo;
            // 보상형 타워
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("periodicStageInfo", stageCode) as SpecStageInfo;
            // 보상형 영웅
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("heroicStageInfo", stageCode) as SpecStageInfo;
            // 보상형 심연
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("abyssStageInfo", stageCode) as SpecStageInfo;
            // 서브 스토리
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("subStoryStageInfo", stageCode) as SpecStageInfo;
            // 티어 던전
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("tierStageInfo", stageCode) as SpecStageInfo;

            if (spec == null) return false;

            this._spec = spec;

            // Formation and pattern codes come from the payload. If the code has no matching
            // formation entry, the formation info is null.
            this._formationCode = CorgiJson.ParseLong(json, "formationCode");
            this._formationInfo = Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", this._formationCode) as SpecMonsterFormationInfo;
            this._patternCode = CorgiJson.ParseLong(json, "patternCode");

            // Null nodes are skipped. If a monster fails to initialise, Load returns false, but
            // the spec and any monsters already added remain set on the object.
            foreach (JSONObject node in CorgiJson.ParseArray(json, "monsters"))
            {
                if (node == null) continue;
                var monster = new Monster();
                if (!monster.InitObject(node)) return false;
                this._monsters.Add(monster);
            }

            // The whole top-level object is passed to Drop.Load, which reads "stageCode", "gold"
            // and "items" from the same level as this method.
            var isValidDrop = CorgiJson.IsValid(json, "items") || CorgiJson.IsValid(json, "gold");
            if (isValidDrop)
            {
                this._dropInfo = new Drop();
                if (!this._dropInfo.Load(json)) return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same sheet order as the JSON path, except that "subStoryStageInfo" is not
        /// tried. A sub-story code therefore loads only through the JSON overload. The pattern code
        /// is not set on this path.
        /// </summary>
        public override bool Load(long code)
        {
            if (code <= 0L) return false;

            var spec = Singleton<CorgiStaticData>.Instance.GetData("stageInfo", code) as SpecStageInfo;
            // 보상형 일반 하드
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("termStageInfo", code) as SpecStageInfo;
            // 보상형 타워
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("periodicStageInfo", code) as SpecStageInfo;
            // 보상형 영웅
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("heroicStageInfo", code) as SpecStageInfo;
            // 보상형 심연
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("abyssStageInfo", code) as SpecStageInfo;
            // 티어 던전
            if (spec == null) spec = Singleton<CorgiStaticData>.Instance.GetData("tierStageInfo", code) as SpecStageInfo;

            if (spec == null) return false;

            this._spec = spec;

            // 포메이션 처리
            this._formationCode = this._spec.formationCode;
            this._formationInfo = Singleton<CorgiStaticData>.Instance.GetData("monsterFormationInfo", this._formationCode) as SpecMonsterFormationInfo;

            foreach (long monsterCode in this._spec.monsters)
            {
                var monster = new Monster();
                if (!monster.InitObject(monsterCode))
                    return false;
                this._monsters.Add(monster);
            }

            // An empty Drop is created so that DropInfo is never null after this path succeeds.
            this._dropInfo = new Drop();

            return true;
        }

        /// <summary>
        /// The stage has no state to reset, so this always reports success.
        /// </summary>
        public override bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Only the upper bound is checked: with 3 monsters, index 3 returns null and index 2
        /// returns the last one. A negative index reaches the List indexer, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Monster GetMonster(int index)
        {
            if (index >= this.MonsterCount) 
                return null;

            return this._monsters[index];
        }
        
        #endregion
    }
}
