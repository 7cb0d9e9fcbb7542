/*
 * Encodes and decodes four spec record types in the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader. There is one static Write for each of the four types and one static
 * Read for three of them, each keyed by the field numbers declared on the model's ProtoMember
 * attributes. Write emits a scalar field only when it differs from its default and skips null
 * strings and lists, so a zero or null value leaves no bytes. Read loops over field headers,
 * creates its target lazily, assigns each recognised field and skips the rest, so it merges into
 * an object passed in rather than clearing it. The one nested value, a NestedList<long>, goes
 * through the matching Write overload inside a sub-item.
 */
using Corgi.Spec;using System;
using System.Collections.Generic;

public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Writes each SpecVipBonusInfo property under its field number, from 2 to 28 in ascending
	/// order: int properties as varints, and vipName and desc as length-delimited strings. Nothing
	/// here writes a length or end marker, so the caller frames the message.
	/// </summary>
	private static void Write(Corgi.Spec.SpecVipBonusInfo obj, ProtoBuf.ProtoWriter dest) {
		// Only the exact type is accepted. An instance of a class derived from SpecVipBonusInfo
		// makes ThrowUnexpectedSubtype throw before any byte is written, and a null obj fails on
		// GetType.
		if (obj.GetType() != typeof(Corgi.Spec.SpecVipBonusInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecVipBonusInfo), obj.GetType());
		int val0 = obj.vipRank;
		// Zero is treated as absent: vipRank 0 writes nothing, while vipRank 3 writes the header
		// for field 2 followed by the varint 3. Read leaves an omitted field untouched, so a 0
		// survives a round trip only when the target starts at 0, as a freshly created instance
		// does.
		if (val0 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
		}
		string val1 = obj.vipName;
		// A null string is skipped, but an empty string is still written as a header plus a zero
		// length. The reader therefore gets an empty string back rather than leaving the property
		// as it was.
		if (val1 != null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(val1, dest);
		}
		string val2 = obj.desc;
		if (val2 != null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(val2, dest);
		}
		int val3 = obj.needVipPoint;
		if (val3 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
		}
		int val4 = obj.loginRewardGold;
		if (val4 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
		}
		int val5 = obj.loginRewardFP;
		if (val5 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
		}
		int val6 = obj.staminaBonus;
		if (val6 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
		}
		int val7 = obj.freeStaminaRecoverCount;
		if (val7 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val7, dest);
		}
		int val8 = obj.freeContinueConut;
		if (val8 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val8, dest);
		}
		int val9 = obj.freeStaminaRecoverPrice;
		if (val9 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val9, dest);
		}
		int val10 = obj.inventoryBonus;
		if (val10 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val10, dest);
		}
		int val11 = obj.friendSlotBonus;
		if (val11 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val11, dest);
		}
		int val12 = obj.equipEnhanceCostDiscount;
		if (val12 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val12, dest);
		}
		int val13 = obj.skillGrindingCostDiscount;
		if (val13 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val13, dest);
		}
		int val14 = obj.expBonus;
		if (val14 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val14, dest);
		}
		int val15 = obj.exploreTimeDiscount;
		if (val15 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val15, dest);
		}
		int val16 = obj.gachaContinueDiscount;
		if (val16 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val16, dest);
		}
		int val17 = obj.skillEnhanceBoost;
		if (val17 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val17, dest);
		}
		int val18 = obj.equipEnhanceBoost;
		if (val18 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val18, dest);
		}
		int val19 = obj.goldGachaCount;
		if (val19 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val19, dest);
		}
		int val20 = obj.vipBGIndex;
		if (val20 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val20, dest);
		}
		int val21 = obj.freeStaminaRecoverAmount;
		if (val21 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val21, dest);
		}
		int val22 = obj.equipSmeltCostDiscount;
		if (val22 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val22, dest);
		}
		int val23 = obj.luxuryEnhanceCostDiscount;
		if (val23 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val23, dest);
		}
		int val24 = obj.relicEnhanceCostDiscount;
		if (val24 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val24, dest);
		}
		int val25 = obj.bossRaidSummon;
		if (val25 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val25, dest);
		}
		// Field 28 is the last one. The numbers written here must stay in step with the case
		// labels in Read below and with the ProtoMember attributes on SpecVipBonusInfo, or values
		// land in the wrong property or get skipped.
		int val26 = obj.bossRaidParticipate;
		if (val26 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val26, dest);
		}
	}
	/// <summary>
	/// Reads fields until the current message or sub-item ends and returns the filled-in object.
	/// Pass an existing obj to merge into it, or null to get a new instance; the reader must
	/// already be positioned at the first field header of this message.
	/// </summary>
	private static Corgi.Spec.SpecVipBonusInfo Read(Corgi.Spec.SpecVipBonusInfo obj, ProtoBuf.ProtoReader source) {
		int num;
		// ReadFieldHeader returns 0 or less at the end of the data or of the enclosing sub-item,
		// and that ends the loop.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2:
					// The target is created on the first field seen, whichever case that is.
					// NoteObject registers it with the reader before any property is set.
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					// Each occurrence of a field overwrites the property. If field 2 arrives
					// twice, first 1 and then 4, vipRank ends up 4.
					int val0 = source.ReadInt32();
					obj.vipRank = val0;
					break;
				case 3:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					string val1 = source.ReadString();
					// The result of ReadString is assigned only when it is non-null, so a value
					// the target already holds is never replaced with null.
					if (val1 != null) obj.vipName = val1;
					break;
				case 4:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					string val2 = source.ReadString();
					if (val2 != null) obj.desc = val2;
					break;
				case 5:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val3 = source.ReadInt32();
					obj.needVipPoint = val3;
					break;
				case 6:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val4 = source.ReadInt32();
					obj.loginRewardGold = val4;
					break;
				case 7:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val5 = source.ReadInt32();
					obj.loginRewardFP = val5;
					break;
				case 8:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val6 = source.ReadInt32();
					obj.staminaBonus = val6;
					break;
				case 9:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val7 = source.ReadInt32();
					obj.freeStaminaRecoverCount = val7;
					break;
				case 10:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val8 = source.ReadInt32();
					obj.freeContinueConut = val8;
					break;
				case 11:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val9 = source.ReadInt32();
					obj.freeStaminaRecoverPrice = val9;
					break;
				case 12:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val10 = source.ReadInt32();
					obj.inventoryBonus = val10;
					break;
				case 13:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val11 = source.ReadInt32();
					obj.friendSlotBonus = val11;
					break;
				case 14:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val12 = source.ReadInt32();
					obj.equipEnhanceCostDiscount = val12;
					break;
				case 15:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val13 = source.ReadInt32();
					obj.skillGrindingCostDiscount = val13;
					break;
				case 16:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val14 = source.ReadInt32();
					obj.expBonus = val14;
					break;
				case 17:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val15 = source.ReadInt32();
					obj.exploreTimeDiscount = val15;
					break;
				case 18:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val16 = source.ReadInt32();
					obj.gachaContinueDiscount = val16;
					break;
				case 19:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val17 = source.ReadInt32();
					obj.skillEnhanceBoost = val17;
					break;
				case 20:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val18 = source.ReadInt32();
					obj.equipEnhanceBoost = val18;
					break;
				case 21:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val19 = source.ReadInt32();
					obj.goldGachaCount = val19;
					break;
				case 22:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val20 = source.ReadInt32();
					obj.vipBGIndex = val20;
					break;
				case 23:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val21 = source.ReadInt32();
					obj.freeStaminaRecoverAmount = val21;
					break;
				case 24:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val22 = source.ReadInt32();
					obj.equipSmeltCostDiscount = val22;
					break;
				case 25:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val23 = source.ReadInt32();
					obj.luxuryEnhanceCostDiscount = val23;
					break;
				case 26:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val24 = source.ReadInt32();
					obj.relicEnhanceCostDiscount = val24;
					break;
				case 27:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val25 = source.ReadInt32();
					obj.bossRaidSummon = val25;
					break;
				case 28:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val26 = source.ReadInt32();
					obj.bossRaidParticipate = val26;
					break;
				default:
					if (obj == null) {
						obj = new Corgi.Spec.SpecVipBonusInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					// Any other field number, including 1 and anything above 28, is skipped
					// according to its wire type, so data carrying extra fields still reads.
					source.SkipField();
					break;
			}
		}
		// An empty message still yields a fresh default instance here, so Read never returns null.
		if (obj == null)
		{
			obj = new Corgi.Spec.SpecVipBonusInfo();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes background as field 2, each environmentColor entry as its own field-3 varint, and bgm
	/// as field 4, skipping whichever of them is null.
	/// </summary>
	private static void Write(Corgi.Spec.SpecDungeonBGInfo obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Corgi.Spec.SpecDungeonBGInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecDungeonBGInfo), obj.GetType());
		string val0 = obj.background;
		if (val0 != null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(val0, dest);
		}
		// The list is written unpacked: [255, 0] becomes two field-3 headers, each followed by a
		// varint. An empty list writes nothing, exactly like a null one.
		System.Collections.Generic.List<int> val1 = obj.environmentColor;
		if (val1 != null){
			System.Collections.Generic.List<int> listValue = val1;
			foreach(int nestVal in listValue) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(nestVal, dest);
			}
		}
		string val2 = obj.bgm;
		if (val2 != null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(val2, dest);
		}
	}
	/// <summary>
	/// Uses the same loop, lazy creation and skipping as the SpecVipBonusInfo reader. The only
	/// difference is field 3, which accepts both the packed and the unpacked list encoding.
	/// </summary>
	private static Corgi.Spec.SpecDungeonBGInfo Read(Corgi.Spec.SpecDungeonBGInfo obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2:
					if (obj == null) {
						obj = new Corgi.Spec.SpecDungeonBGInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					string val0 = source.ReadString();
					if (val0 != null) obj.background = val0;
					break;
				case 3:
					if (obj == null) {
						obj = new Corgi.Spec.SpecDungeonBGInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					// Values are appended to the list the object already holds. Reading [3, 4]
					// into an object whose environmentColor is [1, 2] gives [1, 2, 3, 4]; a new
					// list is made only when the property is null.
					System.Collections.Generic.List<int> val1 = obj.environmentColor;
					System.Collections.Generic.List<int> oldNestVal = val1;
					val1 = val1 ?? new System.Collections.Generic.List<int>();
					// Any wire type other than String means one unpacked element per header, which
					// is the form Write above produces.
					if (source.WireType != ProtoBuf.WireType.String){
						int num2 = source.FieldNumber;
						do
						{
							// After each element, TryReadFieldHeader consumes the next header only
							// when it is field 3 again, gathering a run of repeated entries in one
							// pass. A header for a different field is left for the outer loop.
							val1.Add(source.ReadInt32());
						}while(source.TryReadFieldHeader(num2));
					}else{
						// A String wire type means a packed list: one length-prefixed block of
						// varints, read until HasSubValue reports the block used up, then closed
						// with EndSubItem.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
							val1.Add(source.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
					// The property is assigned only when a new list was created above. An existing
					// list was filled in place and is left attached as it is.
					oldNestVal = oldNestVal == val1 ? null : val1;
					if (oldNestVal != null) obj.environmentColor = oldNestVal;
					break;
				case 4:
					if (obj == null) {
						obj = new Corgi.Spec.SpecDungeonBGInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					string val2 = source.ReadString();
					if (val2 != null) obj.bgm = val2;
					break;
				default:
					if (obj == null) {
						obj = new Corgi.Spec.SpecDungeonBGInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		if (obj == null)
		{
			obj = new Corgi.Spec.SpecDungeonBGInfo();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes rankingRewardSet as field 2 and the three ints as fields 3 to 5, each omitted when
	/// null or zero. For example, rankingRangeMin 0 writes no field 3 at all.
	/// </summary>
	private static void Write(Corgi.Spec.SpecRankingRewardInfo obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Corgi.Spec.SpecRankingRewardInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecRankingRewardInfo), obj.GetType());
		string val0 = obj.rankingRewardSet;
		if (val0 != null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(val0, dest);
		}
		int val1 = obj.rankingRangeMin;
		if (val1 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
		}
		int val2 = obj.rankingRangeMax;
		if (val2 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
		}
		int val3 = obj.rewardSet;
		if (val3 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
		}
	}
	/// <summary>
	/// Decodes fields 2 to 5 into a new or supplied SpecRankingRewardInfo under the same rules as
	/// the other readers: the last occurrence wins, unknown fields are skipped, and an empty
	/// message gives a default instance.
	/// </summary>
	private static Corgi.Spec.SpecRankingRewardInfo Read(Corgi.Spec.SpecRankingRewardInfo obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2:
					if (obj == null) {
						obj = new Corgi.Spec.SpecRankingRewardInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					string val0 = source.ReadString();
					if (val0 != null) obj.rankingRewardSet = val0;
					break;
				case 3:
					if (obj == null) {
						obj = new Corgi.Spec.SpecRankingRewardInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val1 = source.ReadInt32();
					obj.rankingRangeMin = val1;
					break;
				case 4:
					if (obj == null) {
						obj = new Corgi.Spec.SpecRankingRewardInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val2 = source.ReadInt32();
					obj.rankingRangeMax = val2;
					break;
				case 5:
					if (obj == null) {
						obj = new Corgi.Spec.SpecRankingRewardInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					int val3 = source.ReadInt32();
					obj.rewardSet = val3;
					break;
				default:
					if (obj == null) {
						obj = new Corgi.Spec.SpecRankingRewardInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		if (obj == null)
		{
			obj = new Corgi.Spec.SpecRankingRewardInfo();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes gold and gem as fields 2 and 3 when nonzero, itemList as a nested message in field 4,
	/// and the four long lists as repeated unpacked varints in fields 5 to 8.
	/// </summary>
	private static void Write(Corgi.Spec.SpecRewardSetInfo obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Corgi.Spec.SpecRewardSetInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecRewardSetInfo), obj.GetType());
		int val0 = obj.gold;
		if (val0 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val0, dest);
		}
		int val1 = obj.gem;
		if (val1 != default(int)){
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(val1, dest);
		}
		Corgi.NestedList<long> val2 = obj.itemList;
		if (val2 != null){
			// The nested list is length-delimited. StartSubItem opens the frame, the Write
			// overload for NestedList<long> fills it, and EndSubItem completes its length, so
			// these three calls must stay in this order.
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
			ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(val2, dest);
			Write(val2, dest);
			ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
		}
		System.Collections.Generic.List<long> val3 = obj.skillList;
		if (val3 != null){
			System.Collections.Generic.List<long> listValue = val3;
			// Each long gets its own field-5 header and is written with WriteInt64. For example,
			// skillList [7, 9] becomes two entries, and an empty list writes nothing.
			foreach(long nestVal in listValue) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt64(nestVal, dest);
			}
		}
		System.Collections.Generic.List<long> val4 = obj.equipList;
		if (val4 != null){
			System.Collections.Generic.List<long> listValue = val4;
			foreach(long nestVal in listValue) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt64(nestVal, dest);
			}
		}
		System.Collections.Generic.List<long> val5 = obj.ticketList;
		if (val5 != null){
			System.Collections.Generic.List<long> listValue = val5;
			foreach(long nestVal in listValue) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt64(nestVal, dest);
			}
		}
		// addItem follows the same unpacked layout as the three lists before it, under field 8.
		System.Collections.Generic.List<long> val6 = obj.addItem;
		if (val6 != null){
			System.Collections.Generic.List<long> listValue = val6;
			foreach(long nestVal in listValue) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt64(nestVal, dest);
			}
		}
	}
}
