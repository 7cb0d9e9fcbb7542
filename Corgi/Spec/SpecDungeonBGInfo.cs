using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec {
  /// <summary>
  /// 던전 정보
  /// </summary>
	[ProtoContract()]
	[global::System.Serializable]
	public partial class SpecDungeonBGInfo : DataSpec {
		/// <summary>
		/// 배경
		/// </summary>
	  [ProtoMember(2, IsRequired = false, Name = "background", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string background { get; set;} 
		/// <summary>
		/// 배경초기화색
		/// </summary>
	  [ProtoMember(3, IsRequired = false, Name = "environmentColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public List<int> environmentColor { get; set;} 
		/// <summary>
		/// 배경음
		/// </summary>
	  [ProtoMember(4, IsRequired = false, Name = "bgm", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string bgm { get; set;} 
	}
}
