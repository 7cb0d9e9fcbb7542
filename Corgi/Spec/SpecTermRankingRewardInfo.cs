/*
 * Links a ranking reward set name and a rank range to a reward set code, all read without validity
 * checks from one JSON row.
 */
using ProtoBuf;

namespace Corgi.Spec
{
    [ProtoContract]
    [System.Serializable]
    public class SpecTermRankingRewardInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string rankingRewardSet = null;

        [ProtoMember(3)]
        public int rankingRangeMin;

        [ProtoMember(4)]
        public int rankingRangeMax;

        [ProtoMember(5)]
        public long rewardSet = 0;

        public SpecTermRankingRewardInfo()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.tRankingRewardInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            rankingRewardSet = CorgiJson.ParseString(obj, "rankingRewardSet");
            rankingRangeMin = CorgiJson.ParseInt(obj, "rankingRangeMin");
            rankingRangeMax = CorgiJson.ParseInt(obj, "rankingRangeMax");
            // rewardSet is parsed as an int and widened to long, so values beyond int range cannot
            // arrive through this path.
            rewardSet = CorgiJson.ParseInt(obj, "rewardSet");

            return base.Parse(obj);
        }
    }
}
