/*
 * Describes one dungeon stage: its preset and monster code lists, formation and pattern codes,
 * entry level and CS requirements, reward set and background code. Parse copies each JSON key into
 * its field, keeps the field default when a guarded key is absent, and then hands the object to
 * the base parser. The environmentColor and bgm properties resolve dungeonBGInfoCode through the
 * static table on every read rather than storing the result. SpecSubStoryStageInfo derives from
 * this class and is serialized as a subtype.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
    [ProtoContract]
    [System.Serializable]
    [ProtoInclude(100, typeof (SpecSubStoryStageInfo))]
    public class SpecStageInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string name = null;

        [ProtoMember(3)]
        public List<long> presetCode = null;

        [ProtoMember(4)]
        public List<long> monsters = null;

        [ProtoMember(5)]
        public long formationCode;

        [ProtoMember(6)]
        public long patternCode;

        [ProtoMember(7)]
        public long dungeonBGInfoCode;

        [ProtoMember(8)]
        public bool checkPoint = false;

        [ProtoMember(9)]
        public int abyssFloor = 0;

        [ProtoMember(10)]
        public int reqLevel = 0;

        [ProtoMember(11)]
        public int reqCS = 0;

        [ProtoMember(12)]
        public long rewardSet = 0;

        public SpecStageInfo()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.stageInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            // name is read without a validity check, unlike the fields that follow.
            name = CorgiJson.ParseString(obj, "name");
            if (CorgiJson.IsValid(obj, "presetCode"))
            {
                presetCode = CorgiJson.ParseArrayLong(obj, "presetCode");
            }
            if (CorgiJson.IsValid(obj, "monsters"))
            {
                monsters = CorgiJson.ParseArrayLong(obj, "monsters");
            }
            // formationCode and patternCode are checked as int but stored as long.
            if (CorgiJson.IsValidInt(obj, "formationCode"))
            {
                formationCode = CorgiJson.ParseLong(obj, "formationCode");
            }
            if (CorgiJson.IsValidInt(obj, "patternCode"))
            {
                patternCode = CorgiJson.ParseLong(obj, "patternCode");
            }
            if (CorgiJson.IsValidInt(obj, "reqLevel"))
            {
                reqLevel = CorgiJson.ParseInt(obj, "reqLevel");
            }
            if (CorgiJson.IsValidInt(obj, "reqCS"))
            {
                reqCS = CorgiJson.ParseInt(obj, "reqCS");
            }
            if (CorgiJson.IsValidLong(obj, "rewardSet"))
            {
                rewardSet = CorgiJson.ParseLong(obj, "rewardSet");
            }
            if (CorgiJson.IsValidLong(obj, "dungeonBGInfoCode"))
                dungeonBGInfoCode = CorgiJson.ParseLong(obj, "dungeonBGInfoCode");
            if (CorgiJson.IsValidBool(obj, "checkPoint"))
                checkPoint = CorgiJson.ParseBool(obj, "checkPoint");
            // The sheet key is floor, not abyssFloor.
            if (CorgiJson.IsValidInt(obj, "floor"))
                abyssFloor = CorgiJson.ParseInt(obj, "floor");

            return base.Parse(obj);
        }

        public List<int> environmentColor
        {
            get
            {
                // Looks up the background row on each access; a missing row gives null rather than
                // a color list.
                var spec = (SpecDungeonBGInfo)staticTable.GetData(CorgiSheet.DUNGEON_BG_INFO, dungeonBGInfoCode);
                return spec != null ? spec.environmentColor : null;
            }
        }

        public string bgm
        {
            get
            {
                var spec = (SpecDungeonBGInfo)staticTable.GetData(CorgiSheet.DUNGEON_BG_INFO, dungeonBGInfoCode);
                return spec != null ? spec.bgm : null;
            }
        }
    }
}
