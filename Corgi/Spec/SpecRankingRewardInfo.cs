/*
 * Holds one ranking reward row as protobuf fields 2 to 5: the string rankingRewardSet, the ints
 * rankingRangeMin and rankingRangeMax, and the int rewardSet.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec {
	[ProtoContract()]
	[global::System.Serializable]
	public partial class SpecRankingRewardInfo : DataSpec {
	  /// <summary>
	  /// All four members are marked IsRequired, and their field numbers must match the cases in
	  /// CorgiSpecSerializer's Read and Write.
	  /// </summary>
	  [ProtoMember(2, IsRequired = true, Name = "rankingRewardSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string rankingRewardSet { get; set;} 
	  [ProtoMember(3, IsRequired = true, Name = "rankingRangeMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int rankingRangeMin { get; set;} 
	  [ProtoMember(4, IsRequired = true, Name = "rankingRangeMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int rankingRangeMax { get; set;} 
	  [ProtoMember(5, IsRequired = true, Name = "rewardSet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int rewardSet { get; set;} 
	}
}
