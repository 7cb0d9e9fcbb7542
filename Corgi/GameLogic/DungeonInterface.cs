/*
 * Describes a dungeon as an ordered list of stages and a stage as a monster formation whose
 * monsters are fetched by index. CurStage and StageSize expose progress, GetCurStage returns the
 * active stage, and DoNextStage returns a bool from the attempt to advance.
 */
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public interface IDungeon
    {
        long            Code { get; }
        string          DungeonId { get; }
        string          DungeonName { get; }
        string          DungeonTypeString { get; }
        int             CurStage { get; }
        int             StageSize { get; }
        /// <summary>
        /// StageList exposes concrete DungeonStage objects, while GetCurStage hands back the
        /// IDungeonStage interface.
        /// </summary>
        List<DungeonStage>   StageList { get; }

        IDungeonStage   GetCurStage();
        bool            DoNextStage();
        void            OnDestroy();
    }

    public interface IDungeonStage
    {
        long            Code { get; }
        SpecMonsterFormationInfo FormationInfo { get; }
        long            PatternCode { get; }
        long            FormationCode { get; }
        string          Background { get; }
        List<int>   EnvironmentColor { get; }
        int             Index { get; }
        int             MonsterCount { get; }

        Monster         GetMonster(int index);
    }
}
