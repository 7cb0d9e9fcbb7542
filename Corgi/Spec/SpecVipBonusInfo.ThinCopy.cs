/*
 * Declares the VIP bonus settings carried as one protobuf message: 27 properties on the contiguous
 * field numbers 2 to 28. Only vipName and desc are strings; the rest are ints encoded as plain
 * two's-complement varints. vipRank is the only member marked IsRequired. Every property is an
 * auto-property without validation, so any int, negatives included, is stored as given.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec {
	[ProtoContract()]
	[global::System.Serializable]
	public partial class SpecVipBonusInfo : DataSpec {
	  /// <summary>
	  /// Field numbers start at 2 throughout this class. CorgiSpecSerializer's switch treats field
	  /// 1 like any unknown field and skips it.
	  /// </summary>
	  [ProtoMember(2, IsRequired = true, Name = "vipRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int vipRank { get; set;} 
	  /// <summary>
	  /// DataFormat.Default on a string means a length-delimited UTF-8 field, and
	  /// CorgiSpecSerializer does not write a null one.
	  /// </summary>
	  [ProtoMember(3, IsRequired = false, Name = "vipName", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string vipName { get; set;} 
	  [ProtoMember(4, IsRequired = false, Name = "desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string desc { get; set;} 
	  /// <summary>
	  /// TwosComplement means a plain varint without ZigZag encoding. A negative value such as -1
	  /// takes ten bytes on the wire, while a small positive value takes one.
	  /// </summary>
	  [ProtoMember(5, IsRequired = false, Name = "needVipPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int needVipPoint { get; set;} 
	  [ProtoMember(6, IsRequired = false, Name = "loginRewardGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int loginRewardGold { get; set;} 
	  [ProtoMember(7, IsRequired = false, Name = "loginRewardFP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int loginRewardFP { get; set;} 
	  [ProtoMember(8, IsRequired = false, Name = "staminaBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int staminaBonus { get; set;} 
	  [ProtoMember(9, IsRequired = false, Name = "freeStaminaRecoverCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int freeStaminaRecoverCount { get; set;} 
	  /// <summary>
	  /// CorgiSpecSerializer's Read and Write use the property name freeContinueConut directly.
	  /// Renaming it means editing both of them as well as the Name string here.
	  /// </summary>
	  [ProtoMember(10, IsRequired = false, Name = "freeContinueConut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int freeContinueConut { get; set;} 
	  [ProtoMember(11, IsRequired = false, Name = "freeStaminaRecoverPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int freeStaminaRecoverPrice { get; set;} 
	  /// <summary>
	  /// Field numbers only identify values on the wire. Declaration order does not matter, but
	  /// each number must stay unique within the class.
	  /// </summary>
	  [ProtoMember(12, IsRequired = false, Name = "inventoryBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int inventoryBonus { get; set;} 
	  [ProtoMember(13, IsRequired = false, Name = "friendSlotBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int friendSlotBonus { get; set;} 
	  [ProtoMember(14, IsRequired = false, Name = "equipEnhanceCostDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int equipEnhanceCostDiscount { get; set;} 
	  [ProtoMember(15, IsRequired = false, Name = "skillGrindingCostDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int skillGrindingCostDiscount { get; set;} 
	  [ProtoMember(16, IsRequired = false, Name = "expBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int expBonus { get; set;} 
	  [ProtoMember(17, IsRequired = false, Name = "exploreTimeDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int exploreTimeDiscount { get; set;} 
	  [ProtoMember(18, IsRequired = false, Name = "gachaContinueDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int gachaContinueDiscount { get; set;} 
	  [ProtoMember(19, IsRequired = false, Name = "skillEnhanceBoost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int skillEnhanceBoost { get; set;} 
	  [ProtoMember(20, IsRequired = false, Name = "equipEnhanceBoost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int equipEnhanceBoost { get; set;} 
	  [ProtoMember(21, IsRequired = false, Name = "goldGachaCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int goldGachaCount { get; set;} 
	  [ProtoMember(22, IsRequired = false, Name = "vipBGIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int vipBGIndex { get; set;} 
	  [ProtoMember(23, IsRequired = false, Name = "freeStaminaRecoverAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int freeStaminaRecoverAmount { get; set;} 
	  [ProtoMember(24, IsRequired = false, Name = "equipSmeltCostDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int equipSmeltCostDiscount { get; set;} 
	  [ProtoMember(25, IsRequired = false, Name = "luxuryEnhanceCostDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int luxuryEnhanceCostDiscount { get; set;} 
	  [ProtoMember(26, IsRequired = false, Name = "relicEnhanceCostDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int relicEnhanceCostDiscount { get; set;} 
	  [ProtoMember(27, IsRequired = false, Name = "bossRaidSummon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int bossRaidSummon { get; set;} 
	  /// <summary>
	  /// Field 28 is the highest number in use. A new member needs the next free number plus
	  /// matching cases in CorgiSpecSerializer's Read and Write, or that serializer neither writes
	  /// nor reads it.
	  /// </summary>
	  [ProtoMember(28, IsRequired = false, Name = "bossRaidParticipate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int bossRaidParticipate { get; set;} 
	}
}
