/*
 * Describes a reward set as protobuf fields 2 to 8: gold and gem ints as varints, itemList as a
 * NestedList<long> carried as a nested message, and four List<long> properties holding repeated
 * 64-bit values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec {
	[ProtoContract()]
	[global::System.Serializable]
	public partial class SpecRewardSetInfo : DataSpec {
	  [ProtoMember(2, IsRequired = false, Name = "gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int gold { get; set;} 
	  [ProtoMember(3, IsRequired = false, Name = "gem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int gem { get; set;} 
	  /// <summary>
	  /// itemList uses DataFormat.Default because it is a nested message rather than a scalar.
	  /// CorgiSpecSerializer writes it inside a length-delimited sub-item.
	  /// </summary>
	  [ProtoMember(4, IsRequired = false, Name = "itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public NestedList<long> itemList { get; set;} 
	  [ProtoMember(5, IsRequired = false, Name = "skillList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public List<long> skillList { get; set;} 
	  [ProtoMember(6, IsRequired = false, Name = "equipList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public List<long> equipList { get; set;} 
	  [ProtoMember(7, IsRequired = false, Name = "ticketList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public List<long> ticketList { get; set;} 
	  [ProtoMember(8, IsRequired = false, Name = "addItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public List<long> addItem { get; set;} 
	}
}
