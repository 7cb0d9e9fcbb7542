/*
 * Converts between skill target kinds and their protobuf wire form, and maps CLR types to this
 * serializer's integer type keys. GetKeyImpl answers type-to-key lookups from the knownTypes
 * table. Write emits a target kind as field 1, encoded as a varint. Read turns a varint that the
 * caller has already positioned on back into a target kind. The two methods share a fixed table
 * that assigns each of 43 enum members a number from 0 to 42. Any value outside that table throws
 * instead of being written or returned.
 */
using System;
using System.Collections.Generic;
using Corgi;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Gives the model's key for a type by looking it up in knownTypes. A return of -1 means the
	/// type has no key in this model.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		int index;
		// The result of TryGetValue is checked rather than index being returned directly. On a
		// miss, index is left at its default of 0, which could be mistaken for a real key. The
		// conditional turns a miss into -1 instead.
		return !knownTypes.TryGetValue(key, out index) ? -1 : index;
	}

	/// <summary>
	/// Writes a target kind as protobuf field 1. The number sent comes from the explicit table
	/// below, not from the enum's own underlying values. Changing an enum member's declared value
	/// therefore leaves the wire format alone. Renumbering an entry here does change it.
	/// </summary>
	private static void Write(SkillTargetType value, ProtoWriter writer)
	{
		// Field number 1 with the Variant wire type means the number that follows is stored as a
		// varint. Read expects exactly that encoding.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		// The members are tested one after another. A value matching none of the 43 listed members
		// falls through to ThrowEnumException, so no value is written for it.
		if (value == SkillTargetType.None) ProtoWriter.WriteInt32(0, writer); else
		if (value == SkillTargetType.Self) ProtoWriter.WriteInt32(1, writer); else
		if (value == SkillTargetType.Caster) ProtoWriter.WriteInt32(2, writer); else
		if (value == SkillTargetType.Target) ProtoWriter.WriteInt32(3, writer); else
		if (value == SkillTargetType.InputTarget) ProtoWriter.WriteInt32(4, writer); else
		if (value == SkillTargetType.Attacker) ProtoWriter.WriteInt32(5, writer); else
		if (value == SkillTargetType.LatestAttacker) ProtoWriter.WriteInt32(6, writer); else
		if (value == SkillTargetType.NearTarget) ProtoWriter.WriteInt32(7, writer); else
		if (value == SkillTargetType.FriendTarget) ProtoWriter.WriteInt32(8, writer); else
		if (value == SkillTargetType.FriendAll) ProtoWriter.WriteInt32(9, writer); else
		if (value == SkillTargetType.FriendAllButSelf) ProtoWriter.WriteInt32(10, writer); else
		if (value == SkillTargetType.FriendAllButTarget) ProtoWriter.WriteInt32(11, writer); else
		if (value == SkillTargetType.FriendButSelf) ProtoWriter.WriteInt32(12, writer); else
		if (value == SkillTargetType.RandomFriendButSelf) ProtoWriter.WriteInt32(13, writer); else
		if (value == SkillTargetType.RandomFriend) ProtoWriter.WriteInt32(14, writer); else
		if (value == SkillTargetType.EnemyTarget) ProtoWriter.WriteInt32(15, writer); else
		if (value == SkillTargetType.EnemyAll) ProtoWriter.WriteInt32(16, writer); else
		if (value == SkillTargetType.EnemyAllButTarget) ProtoWriter.WriteInt32(17, writer); else
		if (value == SkillTargetType.RandomEnemy) ProtoWriter.WriteInt32(18, writer); else
		if (value == SkillTargetType.RandomTwoEnemy) ProtoWriter.WriteInt32(19, writer); else
		if (value == SkillTargetType.RandomThreeEnemy) ProtoWriter.WriteInt32(20, writer); else
		if (value == SkillTargetType.RandomEnemyButTarget) ProtoWriter.WriteInt32(21, writer); else
		if (value == SkillTargetType.RandomTwoEnemyButTarget) ProtoWriter.WriteInt32(22, writer); else
		if (value == SkillTargetType.Aggro) ProtoWriter.WriteInt32(23, writer); else
		if (value == SkillTargetType.AggroOfTarget) ProtoWriter.WriteInt32(24, writer); else
		if (value == SkillTargetType.AggroSecond) ProtoWriter.WriteInt32(25, writer); else
		if (value == SkillTargetType.AggroThird) ProtoWriter.WriteInt32(26, writer); else
		if (value == SkillTargetType.LowestHPFriend) ProtoWriter.WriteInt32(27, writer); else
		if (value == SkillTargetType.HighestHPFriend) ProtoWriter.WriteInt32(28, writer); else
		if (value == SkillTargetType.TurnListNextEnemy) ProtoWriter.WriteInt32(29, writer); else
		if (value == SkillTargetType.TurnListPrevEnemy) ProtoWriter.WriteInt32(30, writer); else
		if (value == SkillTargetType.TurnListNextFriend) ProtoWriter.WriteInt32(31, writer); else
		if (value == SkillTargetType.TurnListPrevFriend) ProtoWriter.WriteInt32(32, writer); else
		if (value == SkillTargetType.AggroFourth) ProtoWriter.WriteInt32(33, writer); else
		if (value == SkillTargetType.LowestAggro) ProtoWriter.WriteInt32(34, writer); else
		if (value == SkillTargetType.TurnListNextEnemyAll) ProtoWriter.WriteInt32(35, writer); else
		if (value == SkillTargetType.TurnListPrevEnemyAll) ProtoWriter.WriteInt32(36, writer); else
		if (value == SkillTargetType.TurnListNextFriendAll) ProtoWriter.WriteInt32(37, writer); else
		if (value == SkillTargetType.TurnListPrevFriendAll) ProtoWriter.WriteInt32(38, writer); else
		if (value == SkillTargetType.EnemyIndex1) ProtoWriter.WriteInt32(39, writer); else
		if (value == SkillTargetType.EnemyIndex2) ProtoWriter.WriteInt32(40, writer); else
		if (value == SkillTargetType.EnemyIndex3) ProtoWriter.WriteInt32(41, writer); else
		if (value == SkillTargetType.EnemyIndex4) ProtoWriter.WriteInt32(42, writer); else
		ProtoWriter.ThrowEnumException(writer, value);
	}

	/// <summary>
	/// Reads the varint for a target-kind field whose header has already been consumed by the
	/// caller. It maps that number back to an enum member using the inverse of Write's table.
	/// </summary>
	private static SkillTargetType Read(SkillTargetType value, ProtoReader reader)
	{
		// The starting value exists for C# definite assignment. The final else branch never
		// assigns result, so without this line the compiler would reject the return. When no table
		// entry matches, ThrowEnumException is reached instead of this default being returned.
		SkillTargetType result = default(SkillTargetType);
		// The raw varint is read as a 32-bit integer. Only 0 to 42 map to members. Any negative
		// number, or any number above 42, goes to the enum exception. For example, 42 yields
		// EnemyIndex4, while 43 throws.
		int raw = reader.ReadInt32();

		// This table must mirror Write exactly: each integer here must map back to the member that
		// Write emits for it, or a round trip will change a skill's target kind. Example: RandomTwoEnemy
		// is written as 19 and read back from 19.
		if (raw == 0) result = SkillTargetType.None; else
		if (raw == 1) result = SkillTargetType.Self; else
		if (raw == 2) result = SkillTargetType.Caster; else
		if (raw == 3) result = SkillTargetType.Target; else
		if (raw == 4) result = SkillTargetType.InputTarget; else
		if (raw == 5) result = SkillTargetType.Attacker; else
		if (raw == 6) result = SkillTargetType.LatestAttacker; else
		if (raw == 7) result = SkillTargetType.NearTarget; else
		if (raw == 8) result = SkillTargetType.FriendTarget; else
		if (raw == 9) result = SkillTargetType.FriendAll; else
		if (raw == 10) result = SkillTargetType.FriendAllButSelf; else
		if (raw == 11) result = SkillTargetType.FriendAllButTarget; else
		if (raw == 12) result = SkillTargetType.FriendButSelf; else
		if (raw == 13) result = SkillTargetType.RandomFriendButSelf; else
		if (raw == 14) result = SkillTargetType.RandomFriend; else
		if (raw == 15) result = SkillTargetType.EnemyTarget; else
		if (raw == 16) result = SkillTargetType.EnemyAll; else
		if (raw == 17) result = SkillTargetType.EnemyAllButTarget; else
		if (raw == 18) result = SkillTargetType.RandomEnemy; else
		if (raw == 19) result = SkillTargetType.RandomTwoEnemy; else
		if (raw == 20) result = SkillTargetType.RandomThreeEnemy; else
		if (raw == 21) result = SkillTargetType.RandomEnemyButTarget; else
		if (raw == 22) result = SkillTargetType.RandomTwoEnemyButTarget; else
		if (raw == 23) result = SkillTargetType.Aggro; else
		if (raw == 24) result = SkillTargetType.AggroOfTarget; else
		if (raw == 25) result = SkillTargetType.AggroSecond; else
		if (raw == 26) result = SkillTargetType.AggroThird; else
		if (raw == 27) result = SkillTargetType.LowestHPFriend; else
		if (raw == 28) result = SkillTargetType.HighestHPFriend; else
		if (raw == 29) result = SkillTargetType.TurnListNextEnemy; else
		if (raw == 30) result = SkillTargetType.TurnListPrevEnemy; else
		if (raw == 31) result = SkillTargetType.TurnListNextFriend; else
		if (raw == 32) result = SkillTargetType.TurnListPrevFriend; else
		if (raw == 33) result = SkillTargetType.AggroFourth; else
		if (raw == 34) result = SkillTargetType.LowestAggro; else
		if (raw == 35) result = SkillTargetType.TurnListNextEnemyAll; else
		if (raw == 36) result = SkillTargetType.TurnListPrevEnemyAll; else
		if (raw == 37) result = SkillTargetType.TurnListNextFriendAll; else
		if (raw == 38) result = SkillTargetType.TurnListPrevFriendAll; else
		if (raw == 39) result = SkillTargetType.EnemyIndex1; else
		if (raw == 40) result = SkillTargetType.EnemyIndex2; else
		if (raw == 41) result = SkillTargetType.EnemyIndex3; else
		if (raw == 42) result = SkillTargetType.EnemyIndex4; else
		reader.ThrowEnumException(typeof(SkillTargetType), raw);
		// This is reached only after one of the 43 branches has set result. Unmatched input leaves
		// through ThrowEnumException instead.
		return result;
	}
}
