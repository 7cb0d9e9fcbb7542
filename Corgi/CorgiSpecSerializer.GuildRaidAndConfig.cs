/*
 * Converts guild spec objects to and from the protocol-buffer wire format through protobuf-net's
 * ProtoWriter and ProtoReader, one static Write or Read overload per type, overloaded on the
 * object's static type. Each Write emits its type's fields in ascending field number and omits
 * null references, zero numbers and false booleans, so default values never reach the stream. Each
 * Read loops over field headers until the reader reports the end, creating its target on first
 * need when the caller passed null, merging into it otherwise, and skipping any tag it does not
 * know. Repeated numeric fields are accepted both packed and unpacked; NestedList<long> fields
 * travel as length-delimited sub-messages through the class's NestedList<long> overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {
/// <summary>
/// Writes a stage info as field 2 (string), repeated field 3 (int64), fields 4, 5 and 7 (int64) and
/// field 6 (string); field 1 is never written here.
/// </summary>
private static void Write(global::Corgi.Spec.SpecGuildRaidStageInfo obj, global::ProtoBuf.ProtoWriter dest)
{
	// Exact type match is required: a subclass instance throws instead of being written with only
	// the base fields, since this writer knows no other members.
	if(obj.GetType() != typeof(global::Corgi.Spec.SpecGuildRaidStageInfo))  TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildRaidStageInfo), obj.GetType());
	string name = obj.name;
	// A null string is omitted entirely, while an empty string is still written as a zero-length
	// field, so the two read back differently.
	if (name != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(name, dest);
	}
	var monsters = obj.monsters;
	if (monsters != null)
	{
		// Elements are written unpacked, each with its own field-3 header; for example monsters
		// [5, 9] becomes two tag-3 varints. An empty list writes nothing and so cannot be told
		// apart from a null list after a round trip.
		List<long>.Enumerator enumerator = monsters.GetEnumerator();
		try {
			while (enumerator.MoveNext()) {
				long item = enumerator.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(item, dest);
			}
		} finally {
			enumerator.Dispose();
		}
	}
	long formationCode = obj.formationCode;
	// Zero is skipped, so after a round trip this field holds whatever the Read target already had
	// or its constructor set, not necessarily zero.
	if (formationCode != 0L)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(formationCode, dest);
	}
	long patternCode = obj.patternCode;
	if (patternCode != 0L)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(patternCode, dest);
	}
	string background = obj.background;
	if (background != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(background, dest);
	}
	long dungeonBGInfoCode = obj.dungeonBGInfoCode;
	if (dungeonBGInfoCode != 0L)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(dungeonBGInfoCode, dest);
	}
}

/// <summary>
/// Reads a stage info and returns it; a non-null obj is filled in place, so fields absent from the
/// stream keep their prior values and repeated fields are appended to.
/// </summary>
private static global::Corgi.Spec.SpecGuildRaidStageInfo Read(global::Corgi.Spec.SpecGuildRaidStageInfo obj, global::ProtoBuf.ProtoReader source)
{
	int tag;
	// ReadFieldHeader yields zero at the end of the message or current sub-item, which ends the
	// loop; inside a sub-item it stops at the length set by StartSubItem.
	while ((tag = source.ReadFieldHeader()) > 0) {
		switch (tag) {
			case 2:
				// The instance is created lazily in each branch so a caller-supplied object is
				// never replaced; NoteObject registers the new instance with the reader right
				// after construction.
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string name = source.ReadString();
				if (name != null)
				{
					obj.name = name;
				}
				continue;
			case 3:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				var monsters = obj.monsters;
				// The original reference is kept so the code can later tell whether a fresh list
				// had to be created.
				var monsters__ = monsters;
				if (monsters == null)
				{
					monsters = new List<long>();
				}
				// A non-String wire type means unpacked values: the first value is read, then
				// TryReadFieldHeader consumes further headers only while they carry this same
				// field number, gathering an adjacent run in one pass.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int num = source.FieldNumber;
					do {
						monsters.Add(source.ReadInt64());
					} while (source.TryReadFieldHeader(num));
				} else {
					// String wire type means a packed block: the length prefix bounds the sub-item
					// and HasSubValue keeps reading varints until that length is used up;
					// EndSubItem must follow to restore the outer limit.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						monsters.Add(source.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// The list is assigned back only when it was newly created; an existing list was
				// appended to in place, so field 3 appearing twice, e.g. [1] then [2], yields [1,
				// 2] rather than a replacement.
				monsters__ = ((monsters__ != monsters) ? monsters : null);
				if (monsters__ != null)
				{
					obj.monsters = monsters__;
				}
				continue;
			case 4:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				long formationCode = source.ReadInt64();
				// Scalars are assigned unconditionally, so if a tag repeats the last occurrence
				// wins.
				obj.formationCode = formationCode;
				continue;
			case 5:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				long patternCode = source.ReadInt64();
				obj.patternCode = patternCode;
				continue;
			case 6:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string background = source.ReadString();
				if (background != null)
				{
					obj.background = background;
				}
				continue;
			case 7:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				long dungeonBGInfoCode = source.ReadInt64();
				obj.dungeonBGInfoCode = dungeonBGInfoCode;
				continue;
		}
		// Unknown tags still force the object to exist, then SkipField discards the value by its
		// wire type, so a stream carrying extra fields reads without error.
		if(obj==null) {
			obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		source.SkipField();
	}
	// An empty message, with no fields at all, still returns a new non-null instance rather than
	// null.
	if(obj==null) {
		obj = new global::Corgi.Spec.SpecGuildRaidStageInfo();
		global::ProtoBuf.ProtoReader.NoteObject(obj, source);
	}
	return obj;
}
/// <summary>
/// Writes a raid reward: name as field 2, two int32 values as fields 3 and 4, then itemReward
/// (int64) and itemChance (int32) as unpacked repeated fields 5 and 6.
/// </summary>
private static void Write(global::Corgi.Spec.SpecGuildRaidRewardInfo obj, global::ProtoBuf.ProtoWriter dest)
{
	if(obj.GetType() != typeof(global::Corgi.Spec.SpecGuildRaidRewardInfo))  TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildRaidRewardInfo), obj.GetType());
	string name = obj.name;
	if (name != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(name, dest);
	}
	int rewardExp = obj.rewardExp;
	// Only non-zero values are written; negative int32 values are still emitted as ten-byte
	// varints by WriteInt32.
	if (rewardExp != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(rewardExp, dest);
	}
	int rewardRankingPoint = obj.rewardRankingPoint;
	if (rewardRankingPoint != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(rewardRankingPoint, dest);
	}
	var itemReward = obj.itemReward;
	if (itemReward != null)
	{
		List<long>.Enumerator enumerator = itemReward.GetEnumerator();
		try {
			while (enumerator.MoveNext()) {
				long item = enumerator.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(item, dest);
			}
		} finally {
			enumerator.Dispose();
		}
	}
	// itemChance is written independently of itemReward; nothing here checks that the two lists
	// have matching lengths.
	var itemChance = obj.itemChance;
	if (itemChance != null)
	{
		List<int>.Enumerator enumerator2 = itemChance.GetEnumerator();
		try {
			while (enumerator2.MoveNext()) {
				int item2 = enumerator2.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(item2, dest);
			}
		} finally {
			enumerator2.Dispose();
		}
	}
}

/// <summary>
/// Reads a raid reward using the same lazy-creation and merge rules as the stage-info reader; the
/// two repeated fields are handled separately by their tags.
/// </summary>
private static global::Corgi.Spec.SpecGuildRaidRewardInfo Read(global::Corgi.Spec.SpecGuildRaidRewardInfo obj, global::ProtoBuf.ProtoReader source)
{
	int tag;
	while ((tag = source.ReadFieldHeader()) > 0) {
		switch (tag) {
			case 2:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string name = source.ReadString();
				if (name != null)
				{
					obj.name = name;
				}
				continue;
			case 3:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int rewardExp = source.ReadInt32();
				obj.rewardExp = rewardExp;
				continue;
			case 4:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int rewardRankingPoint = source.ReadInt32();
				obj.rewardRankingPoint = rewardRankingPoint;
				continue;
			case 5:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				var itemReward = obj.itemReward;
				var itemReward2 = itemReward;
				if (itemReward == null)
				{
					itemReward = new List<long>();
				}
				// Field 5 accepts both encodings: loose int64 varints gathered while the header
				// repeats, or one packed length-delimited block.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int num = source.FieldNumber;
					do {
						itemReward.Add(source.ReadInt64());
					} while (source.TryReadFieldHeader(num));
				} else {
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						itemReward.Add(source.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// A fresh list is stored on the object; a list that already existed was extended
				// in place and needs no assignment.
				itemReward2 = ((itemReward2 != itemReward) ? itemReward : null);
				if (itemReward2 != null)
				{
					obj.itemReward = itemReward2;
				}
				continue;
			case 6:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				var itemChance = obj.itemChance;
				var itemChance2 = itemChance;
				if (itemChance == null)
				{
					itemChance = new List<int>();
				}
				// Same dual decoding for itemChance, reading int32 values; a packed block and
				// loose values for the same field can both appear and are concatenated in stream
				// order.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int num2 = source.FieldNumber;
					do {
						itemChance.Add(source.ReadInt32());
					} while (source.TryReadFieldHeader(num2));
				} else {
					global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						itemChance.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
				}
				itemChance2 = ((itemChance2 != itemChance) ? itemChance : null);
				if (itemChance2 != null)
				{
					obj.itemChance = itemChance2;
				}
				continue;
		}
		if(obj==null) {
			obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		source.SkipField();
	}
	if(obj==null) {
		obj = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
		global::ProtoBuf.ProtoReader.NoteObject(obj, source);
	}
	return obj;
}
/// <summary>
/// Writes a ranking reward: three strings (fields 2 to 4), four int32 values (fields 5 to 8) and
/// four NestedList&lt;long&gt; values as embedded messages (fields 9 to 12).
/// </summary>
private static void Write(global::Corgi.Spec.SpecGuildRankingRewardInfo obj, global::ProtoBuf.ProtoWriter dest)
{
	if(obj.GetType() != typeof(global::Corgi.Spec.SpecGuildRankingRewardInfo))  TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildRankingRewardInfo), obj.GetType());
	string name = obj.name;
	if (name != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(name, dest);
	}
	string rankingRewardSet = obj.rankingRewardSet;
	if (rankingRewardSet != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(rankingRewardSet, dest);
	}
	string desc_d = obj.desc_d;
	if (desc_d != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(desc_d, dest);
	}
	int rankingRangeMin = obj.rankingRangeMin;
	// A zero bound is omitted, so a range minimum or maximum of zero is indistinguishable on the
	// wire from an unset one.
	if (rankingRangeMin != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(rankingRangeMin, dest);
	}
	int rankingRangeMax = obj.rankingRangeMax;
	if (rankingRangeMax != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(rankingRangeMax, dest);
	}
	int gold = obj.gold;
	if (gold != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(gold, dest);
	}
	int gem = obj.gem;
	if (gem != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(gem, dest);
	}
	global::Corgi.NestedList<long> item = obj.item;
	if (item != null)
	{
		// The header uses String wire type because the nested list is embedded as a
		// length-delimited message; StartSubItem and EndSubItem bracket the nested Write so the
		// length prefix can be filled in once the body size is known.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
		 // Dispatches by overload resolution to the NestedList<long> writer, which writes only the
		 // nested body; the header and length framing come from the surrounding calls.
		 Write(item, dest);
		global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
	}
	global::Corgi.NestedList<long> skill = obj.skill;
	if (skill != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(skill, dest);
		 Write(skill, dest);
		global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
	}
	global::Corgi.NestedList<long> equip = obj.equip;
	if (equip != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(equip, dest);
		 Write(equip, dest);
		global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
	}
	global::Corgi.NestedList<long> ticket = obj.ticket;
	if (ticket != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoWriter.StartSubItem(ticket, dest);
		 Write(ticket, dest);
		global::ProtoBuf.ProtoWriter.EndSubItem(token4, dest);
	}
}

/// <summary>
/// Reads a ranking reward; nested-list fields are decoded by the NestedList&lt;long&gt; reader
/// inside a sub-item bounded by its length prefix.
/// </summary>
private static global::Corgi.Spec.SpecGuildRankingRewardInfo Read(global::Corgi.Spec.SpecGuildRankingRewardInfo obj, global::ProtoBuf.ProtoReader source)
{
	int tag;
	while ((tag = source.ReadFieldHeader()) > 0) {
		switch (tag) {
			case 2:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string name = source.ReadString();
				if (name != null)
				{
					obj.name = name;
				}
				continue;
			case 3:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string rankingRewardSet = source.ReadString();
				if (rankingRewardSet != null)
				{
					obj.rankingRewardSet = rankingRewardSet;
				}
				continue;
			case 4:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string desc_d = source.ReadString();
				if (desc_d != null)
				{
					obj.desc_d = desc_d;
				}
				continue;
			case 5:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int rankingRangeMin = source.ReadInt32();
				obj.rankingRangeMin = rankingRangeMin;
				continue;
			case 6:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int rankingRangeMax = source.ReadInt32();
				obj.rankingRangeMax = rankingRangeMax;
				continue;
			case 7:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int gold = source.ReadInt32();
				obj.gold = gold;
				continue;
			case 8:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int gem = source.ReadInt32();
				obj.gem = gem;
				continue;
			case 9:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// The existing nested list, possibly null, is passed in so the nested reader can
				// merge into it rather than always building a new one.
				global::Corgi.NestedList<long> item = obj.item;
				// StartSubItem limits the reader to this field's length so the nested reader's
				// header loop stops at the sub-message end; the returned token must go back to
				// EndSubItem, or the outer read position and limits stay wrong.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Corgi.NestedList<long> item2 = Read(item, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				// The result is stored only when non-null, so a nested read that returns nothing
				// leaves the previous value in place.
				if (item2 != null)
				{
					obj.item = item2;
				}
				continue;
			case 10:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::Corgi.NestedList<long> skill = obj.skill;
				global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Corgi.NestedList<long> skill2 = Read(skill, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
				if (skill2 != null)
				{
					obj.skill = skill2;
				}
				continue;
			case 11:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::Corgi.NestedList<long> equip = obj.equip;
				global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Corgi.NestedList<long> equip2 = Read(equip, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
				if (equip2 != null)
				{
					obj.equip = equip2;
				}
				continue;
			case 12:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::Corgi.NestedList<long> ticket = obj.ticket;
				global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Corgi.NestedList<long> ticket2 = Read(ticket, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
				if (ticket2 != null)
				{
					obj.ticket = ticket2;
				}
				continue;
		}
		if(obj==null) {
			obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		source.SkipField();
	}
	if(obj==null) {
		obj = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
		global::ProtoBuf.ProtoReader.NoteObject(obj, source);
	}
	return obj;
}
/// <summary>
/// Writes a name/value config entry: name as field 2 when non-null, value as field 3 when non-zero.
/// </summary>
private static void Write(global::Corgi.Spec.SpecGuildConfig obj, global::ProtoBuf.ProtoWriter dest)
{
	if(obj.GetType() != typeof(global::Corgi.Spec.SpecGuildConfig))  TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildConfig), obj.GetType());
	string name = obj.name;
	if (name != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(name, dest);
	}
	int value = obj.value;
	if (value != 0)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
	}
}

/// <summary>
/// Reads a config entry; any tag other than 2 or 3 is skipped, and a message with no fields still
/// returns a fresh instance.
/// </summary>
private static global::Corgi.Spec.SpecGuildConfig Read(global::Corgi.Spec.SpecGuildConfig obj, global::ProtoBuf.ProtoReader source)
{
	int tag;
	while ((tag = source.ReadFieldHeader()) > 0) {
		switch (tag) {
			case 2:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildConfig();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string name = source.ReadString();
				if (name != null)
				{
					obj.name = name;
				}
				continue;
			case 3:
				if(obj==null) {
					obj = new global::Corgi.Spec.SpecGuildConfig();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				// A value of zero can reach the object only if the stream explicitly carries it,
				// since the writer never emits zero.
				obj.value = value;
				continue;
		}
		if(obj==null) {
			obj = new global::Corgi.Spec.SpecGuildConfig();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		source.SkipField();
	}
	if(obj==null) {
		obj = new global::Corgi.Spec.SpecGuildConfig();
		global::ProtoBuf.ProtoReader.NoteObject(obj, source);
	}
	return obj;
}
/// <summary>
/// Writes an authority entry: the auth string as field 2 and nine boolean flags as fields 3 to 11,
/// each written only when true.
/// </summary>
private static void Write(global::Corgi.Spec.SpecGuildAuthority obj, global::ProtoBuf.ProtoWriter dest)
{
	if(obj.GetType() != typeof(global::Corgi.Spec.SpecGuildAuthority))  TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildAuthority), obj.GetType());
	string auth = obj.auth;
	if (auth != null)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(auth, dest);
	}
	bool infoModification = obj.infoModification;
	// False flags are omitted, so a reader sees false only through the object's own default for an
	// absent field.
	if (infoModification)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(infoModification, dest);
	}
	bool noticeModification = obj.noticeModification;
	if (noticeModification)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(noticeModification, dest);
	}
	bool management = obj.management;
	if (management)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(management, dest);
	}
	bool raid = obj.raid;
	if (raid)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(raid, dest);
	}
	bool banishmentOfficial = obj.banishmentOfficial;
	if (banishmentOfficial)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(banishmentOfficial, dest);
	}
	bool banishmentMember = obj.banishmentMember;
	if (banishmentMember)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(banishmentMember, dest);
	}
	bool appointment = obj.appointment;
	if (appointment)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(appointment, dest);
	}
	bool mandate = obj.mandate;
	if (mandate)
	{
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(mandate, dest);
	}
	bool guildShopGuild = obj.guildShopGuild;
	// The early return when the final flag is false has the same effect as the guarded blocks
	// above it: nothing is written for that field.
	if (!guildShopGuild)
	{
		return;
	}
	global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
	global::ProtoBuf.ProtoWriter.WriteBoolean(guildShopGuild, dest);
}

}
