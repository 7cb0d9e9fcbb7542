using System;
using System.Collections.Generic;
using Corgi;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Returns the index registered for a serializable type in knownTypes, or -1 when the type is
	/// not registered. Callers treat -1 as "not handled by this model".
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		int index;
		return !knownTypes.TryGetValue(key, out index) ? -1 : index;
	}

	/// <summary>
	/// Writes a skill target kind as field 1, varint-encoded, using a fixed integer per member
	/// rather than the enum's own numeric value. Reordering or renumbering the enum therefore
	/// leaves the wire format unchanged. Changing a number here makes existing serialized data
	/// decode to a different member.
	/// </summary>
	private static void Write(SkillTargetType value, ProtoWriter writer)
	{
		// The header is written before the value is checked, so an unknown value throws after
		// field 1's header is already in the output.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		// Any value not listed, such as a cast integer or a newly added member, falls through to
		// ThrowEnumException. New members need a new, unused number both here and in Read.
		if (value == SkillTargetType.TargetByOuterIdx) ProtoWriter.WriteInt32(0, writer); else
		if (value == SkillTargetType.TargetByOuterPointIdx) ProtoWriter.WriteInt32(1, writer); else
		if (value == SkillTargetType.TargetByInnerIdx) ProtoWriter.WriteInt32(2, writer); else
		if (value == SkillTargetType.TargetByInnerIdAndPtIdx) ProtoWriter.WriteInt32(3, writer); else
		if (value == SkillTargetType.TargetByInnerIdAndField) ProtoWriter.WriteInt32(4, writer); else
		if (value == SkillTargetType.TargetByInnerIdAndAddPt) ProtoWriter.WriteInt32(5, writer); else
		if (value == SkillTargetType.TargetByInnerIdAndAddPtList) ProtoWriter.WriteInt32(6, writer); else
		if (value == SkillTargetType.TargetAllByInnerIdAndField) ProtoWriter.WriteInt32(7, writer); else
		if (value == SkillTargetType.RandomInnerFieldIndex) ProtoWriter.WriteInt32(8, writer); else
		if (value == SkillTargetType.AoeInner) ProtoWriter.WriteInt32(9, writer); else
		if (value == SkillTargetType.AoeInnerList) ProtoWriter.WriteInt32(10, writer); else
		if (value == SkillTargetType.MonsterWillAttackPlayer) ProtoWriter.WriteInt32(11, writer); else
		if (value == SkillTargetType.MonsterWillAttackPlayerIdx) ProtoWriter.WriteInt32(12, writer); else
		if (value == SkillTargetType.AoeOuter) ProtoWriter.WriteInt32(13, writer); else
		if (value == SkillTargetType.AoeOuterList) ProtoWriter.WriteInt32(14, writer); else
		if (value == SkillTargetType.TargetByModelIdx) ProtoWriter.WriteInt32(15, writer); else
		if (value == SkillTargetType.OuterIntField) ProtoWriter.WriteInt32(16, writer); else
		if (value == SkillTargetType.OuterFloatField) ProtoWriter.WriteInt32(17, writer); else
		if (value == SkillTargetType.RebirthShift) ProtoWriter.WriteInt32(18, writer); else
		if (value == SkillTargetType.Static) ProtoWriter.WriteInt32(19, writer); else
		if (value == SkillTargetType.List) ProtoWriter.WriteInt32(20, writer); else
		if (value == SkillTargetType.Field) ProtoWriter.WriteInt32(21, writer); else
		if (value == SkillTargetType.StaticTree) ProtoWriter.WriteInt32(22, writer); else
		if (value == SkillTargetType.Attacker) ProtoWriter.WriteInt32(23, writer); else
		if (value == SkillTargetType.Defender) ProtoWriter.WriteInt32(24, writer); else
		if (value == SkillTargetType.AllShielders) ProtoWriter.WriteInt32(25, writer); else
		if (value == SkillTargetType.Range) ProtoWriter.WriteInt32(26, writer); else
		if (value == SkillTargetType.SkillTree) ProtoWriter.WriteInt32(27, writer); else
		if (value == SkillTargetType.Sequence) ProtoWriter.WriteInt32(28, writer); else
		if (value == SkillTargetType.Append) ProtoWriter.WriteInt32(29, writer); else
		if (value == SkillTargetType.Index) ProtoWriter.WriteInt32(30, writer); else
		if (value == SkillTargetType.Inner) ProtoWriter.WriteInt32(31, writer); else
		if (value == SkillTargetType.RebirthSrc) ProtoWriter.WriteInt32(32, writer); else
		if (value == SkillTargetType.Class) ProtoWriter.WriteInt32(33, writer); else
		if (value == SkillTargetType.Id) ProtoWriter.WriteInt32(34, writer); else
		if (value == SkillTargetType.SpecTxIt) ProtoWriter.WriteInt32(35, writer); else
		if (value == SkillTargetType.FieldInt) ProtoWriter.WriteInt32(36, writer); else
		if (value == SkillTargetType.FieldBool) ProtoWriter.WriteInt32(37, writer); else
		if (value == SkillTargetType.FieldFloat) ProtoWriter.WriteInt32(38, writer); else
		if (value == SkillTargetType.Key) ProtoWriter.WriteInt32(39, writer); else
		if (value == SkillTargetType.Action) ProtoWriter.WriteInt32(40, writer); else
		if (value == SkillTargetType.Self) ProtoWriter.WriteInt32(41, writer); else
		if (value == SkillTargetType.Custom) ProtoWriter.WriteInt32(42, writer); else
		ProtoWriter.ThrowEnumException(writer, value);
	}

	/// <summary>
	/// The value parameter is ignored; the result depends only on the wire integer. If the value is
	/// outside 0..42, ThrowEnumException is called, and any unknown integer never maps to a default
	/// member.
	/// </summary>
	private static SkillTargetType Read(SkillTargetType value, ProtoReader reader)
	{
		// Starts from the default so the method has a defined result on every path, including the
		// one where ThrowEnumException is called.
		SkillTargetType result = default(SkillTargetType);
		// Reads the varint as a signed 32-bit integer. A negative or oversized number matches no
		// branch and is rejected as unknown.
		int raw = reader.ReadInt32();

		// This table must mirror Write exactly: each integer here must map back to the member that
		// Write emits for it, or a round trip will change a skill's target kind. Example: Static
		// is written as 19 and read back from 19.
		if (raw == 0) result = SkillTargetType.TargetByOuterIdx; else
		if (raw == 1) result = SkillTargetType.TargetByOuterPointIdx; else
		if (raw == 2) result = SkillTargetType.TargetByInnerIdx; else
		if (raw == 3) result = SkillTargetType.TargetByInnerIdAndPtIdx; else
		if (raw == 4) result = SkillTargetType.TargetByInnerIdAndField; else
		if (raw == 5) result = SkillTargetType.TargetByInnerIdAndAddPt; else
		if (raw == 6) result = SkillTargetType.TargetByInnerIdAndAddPtList; else
		if (raw == 7) result = SkillTargetType.TargetAllByInnerIdAndField; else
		if (raw == 8) result = SkillTargetType.RandomInnerFieldIndex; else
		if (raw == 9) result = SkillTargetType.AoeInner; else
		if (raw == 10) result = SkillTargetType.AoeInnerList; else
		if (raw == 11) result = SkillTargetType.MonsterWillAttackPlayer; else
		if (raw == 12) result = SkillTargetType.MonsterWillAttackPlayerIdx; else
		if (raw == 13) result = SkillTargetType.AoeOuter; else
		if (raw == 14) result = SkillTargetType.AoeOuterList; else
		if (raw == 15) result = SkillTargetType.TargetByModelIdx; else
		if (raw == 16) result = SkillTargetType.OuterIntField; else
		if (raw == 17) result = SkillTargetType.OuterFloatField; else
		if (raw == 18) result = SkillTargetType.RebirthShift; else
		if (raw == 19) result = SkillTargetType.Static; else
		if (raw == 20) result = SkillTargetType.List; else
		if (raw == 21) result = SkillTargetType.Field; else
		if (raw == 22) result = SkillTargetType.StaticTree; else
		if (raw == 23) result = SkillTargetType.Attacker; else
		if (raw == 24) result = SkillTargetType.Defender; else
		if (raw == 25) result = SkillTargetType.AllShielders; else
		if (raw == 26) result = SkillTargetType.Range; else
		if (raw == 27) result = SkillTargetType.SkillTree; else
		if (raw == 28) result = SkillTargetType.Sequence; else
		if (raw == 29) result = SkillTargetType.Append; else
		if (raw == 30) result = SkillTargetType.Index; else
		if (raw == 31) result = SkillTargetType.Inner; else
		if (raw == 32) result = SkillTargetType.RebirthSrc; else
		if (raw == 33) result = SkillTargetType.Class; else
		if (raw == 34) result = SkillTargetType.Id; else
		if (raw == 35) result = SkillTargetType.SpecTxIt; else
		if (raw == 36) result = SkillTargetType.FieldInt; else
		if (raw == 37) result = SkillTargetType.FieldBool; else
		if (raw == 38) result = SkillTargetType.FieldFloat; else
		if (raw == 39) result = SkillTargetType.Key; else
		if (raw == 40) result = SkillTargetType.Action; else
		if (raw == 41) result = SkillTargetType.Self; else
		if (raw == 42) result = SkillTargetType.Custom; else
		reader.ThrowEnumException(typeof(SkillTargetType), raw);
		return result;
	}
}
