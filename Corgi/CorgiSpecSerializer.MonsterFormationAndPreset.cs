/*
 * Converts four game spec types to and from the protobuf wire format through protobuf-net's
 * low-level ProtoReader and ProtoWriter: SpecMapInfo is read, SpecMonsterFormationInfo and
 * SpecMonsterPresetInfo are written and read, and SpecRaidDungeonInfo is written. Each Read loops
 * over field headers, creates the target object only when it first needs one, and dispatches on
 * the field number, skipping any number it does not handle. Each Write checks for the exact
 * runtime type, then emits its fields in ascending field-number order, leaving out null references
 * and zero numbers. Repeated numbers are written unpacked but read in both packed and unpacked
 * form, and NestedList<float> members go through their own Write and Read overloads inside a
 * length-delimited sub-item.
 */
#pragma warning disable CS1591, CS0612
using System.Collections.Generic;

using Corgi;
using Corgi.Spec;
	public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Fills the instance passed in, or a new SpecMapInfo when it is null. Field 2 is name, and
		/// fields 3 to 6 are lists of long: dungeonGroup, heroicDungeon, termDungeonGroup and
		/// periodicDungeonGroup. The result is never null, even for an empty message.
		/// </summary>
		private static global::Corgi.Spec.SpecMapInfo Read(global::Corgi.Spec.SpecMapInfo instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the message or the current sub-item, which
			// ends the loop. Field numbers are read in whatever order the stream has them.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				// Used only by the string case.
				string obj;
				switch (num)
				{
					case 2:
						// The object is created only when a field arrives, and NoteObject
						// registers it with the reader. Every branch repeats this check, so
						// whichever field comes first creates it.
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMapInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						obj = source.ReadString();
						// A null result leaves any existing name unchanged rather than clearing
						// it.
						if (obj != null)
						{
							instance.name = obj;
						}
						continue;
					case 3:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMapInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> dungeonGroup = instance.dungeonGroup;
						// Keeps the original reference so the code after the read can tell whether
						// a new list had to be created.
						List<long> list = dungeonGroup;
						if (dungeonGroup == null)
						{
							dungeonGroup = new List<long>();
						}
						// Repeated numbers come in two encodings. Unpacked gives each element its
						// own header with a varint wire type. Packed gives one length-delimited
						// (String wire type) block of varints. Both are accepted, so either writer
						// form decodes.
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							// TryReadFieldHeader consumes the next header only when it carries
							// this same field number. A run of three consecutive field-3 values is
							// therefore read in one pass, and a different header is left for the
							// outer loop.
							int field = source.FieldNumber;
							do
							{
								dungeonGroup.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							// StartSubItem bounds reading to the packed block's length prefix, and
							// HasSubValue stays true while bytes remain in it. EndSubItem must
							// follow, or the reader position is left inside the block.
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								dungeonGroup.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						// Values are appended to an existing list, not replacing it. The property
						// is reassigned only when a new list was created. For example, with
						// dungeonGroup null, reading 7 and 9 assigns a new list [7, 9]. If it
						// already held [1], it becomes [1, 7, 9] in place. A field split into
						// separate runs also accumulates.
						list = ((list != dungeonGroup) ? dungeonGroup : null);
						if (list != null)
						{
							instance.dungeonGroup = list;
						}
						continue;
					}
					case 4:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMapInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> heroicDungeon = instance.heroicDungeon;
						List<long> list = heroicDungeon;
						if (heroicDungeon == null)
						{
							heroicDungeon = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								heroicDungeon.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								heroicDungeon.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						list = ((list != heroicDungeon) ? heroicDungeon : null);
						if (list != null)
						{
							instance.heroicDungeon = list;
						}
						continue;
					}
					case 5:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMapInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> termDungeonGroup = instance.termDungeonGroup;
						List<long> list = termDungeonGroup;
						if (termDungeonGroup == null)
						{
							termDungeonGroup = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								termDungeonGroup.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								termDungeonGroup.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						list = ((list != termDungeonGroup) ? termDungeonGroup : null);
						if (list != null)
						{
							instance.termDungeonGroup = list;
						}
						continue;
					}
					default:
					{
						// Field 6 is tested here instead of in its own case. Every other unmatched
						// number, including 1, is consumed by SkipField according to its wire type
						// and discarded.
						if (num != 6)
						{
							if (instance == null)
							{
								instance = new global::Corgi.Spec.SpecMapInfo();
								global::ProtoBuf.ProtoReader.NoteObject(instance, source);
							}
							source.SkipField();
							continue;
						}
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMapInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> periodicDungeonGroup = instance.periodicDungeonGroup;
						List<long> list = periodicDungeonGroup;
						if (periodicDungeonGroup == null)
						{
							periodicDungeonGroup = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								periodicDungeonGroup.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								periodicDungeonGroup.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						list = ((list != periodicDungeonGroup) ? periodicDungeonGroup : null);
						if (list != null)
						{
							instance.periodicDungeonGroup = list;
						}
						continue;
					}
					case 0:
						break;
				}
				break;
			}
			// Reached when the message had no fields at all, so callers still receive a fresh
			// default object.
			if (instance == null)
			{
				instance = new global::Corgi.Spec.SpecMapInfo();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes name (2), desc (3), monsterSize (4), posList (5), brightnessList (6), scaleList
		/// (7) and touchPosList (8).
		/// </summary>
		private static void Write(global::Corgi.Spec.SpecMonsterFormationInfo instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted. A subclass instance throws, because no subtype data
			// would be written.
			if (instance.GetType() != typeof(global::Corgi.Spec.SpecMonsterFormationInfo))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecMonsterFormationInfo), instance.GetType());
			}
			string name = instance.name;
			// Null strings and, further down, zero numbers are left out entirely. Reading then
			// leaves those members at whatever the object already holds, so a zero monsterSize
			// round-trips as the object's default.
			if (name != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(name, dest);
			}
			string desc = instance.desc;
			if (desc != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(desc, dest);
			}
			int monsterSize = instance.monsterSize;
			if (monsterSize != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(monsterSize, dest);
			}
			global::Corgi.NestedList<float> posList = instance.posList;
			if (posList != null)
			{
				// The nested list is framed as a length-delimited sub-message. StartSubItem opens
				// the frame, the NestedList overload writes the body, and EndSubItem fixes the
				// length. The two calls must stay paired around the body.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken val = global::ProtoBuf.ProtoWriter.StartSubItem(posList, dest);
				Write(posList, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(val, dest);
			}
			List<int> brightnessList = instance.brightnessList;
			if (brightnessList != null)
			{
				// Each element gets its own field-6 header and varint, so [10, 20] becomes header,
				// 10, header, 20. An empty list writes nothing, just like null, so null and empty
				// are not told apart after a round trip.
				List<int>.Enumerator enumerator = brightnessList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
						global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			// Same unpacked layout as brightnessList, under field 7.
			List<int> scaleList = instance.scaleList;
			if (scaleList != null)
			{
				List<int>.Enumerator enumerator = scaleList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
						global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			// Framed like posList, under field 8.
			global::Corgi.NestedList<float> touchPosList = instance.touchPosList;
			if (touchPosList != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken val = global::ProtoBuf.ProtoWriter.StartSubItem(touchPosList, dest);
				Write(touchPosList, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(val, dest);
			}
		}

		/// <summary>
		/// Mirror of the formation Write, with the same lazy creation and merge-into-existing
		/// behaviour as the map reader.
		/// </summary>
		private static global::Corgi.Spec.SpecMonsterFormationInfo Read(global::Corgi.Spec.SpecMonsterFormationInfo instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				string obj;
				switch (num)
				{
					case 2:
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// Null keeps the current name; the desc case below does the same.
						obj = source.ReadString();
						if (obj != null)
						{
							instance.name = obj;
						}
						continue;
					case 3:
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						obj = source.ReadString();
						if (obj != null)
						{
							instance.desc = obj;
						}
						continue;
					case 4:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// A scalar that appears more than once keeps the last value read.
						int num2 = source.ReadInt32();
						instance.monsterSize = num2;
						continue;
					}
					case 5:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// The current posList is passed in so the nested reader can fill it rather
						// than start over. Any non-null result is stored. StartSubItem and
						// EndSubItem bound the nested read to this field's length.
						global::Corgi.NestedList<float> posList = instance.posList;
						global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::Corgi.NestedList<float> obj2 = Read(posList, source);
						global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						if (obj2 != null)
						{
							instance.posList = obj2;
						}
						continue;
					}
					case 6:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<int> brightnessList = instance.brightnessList;
						List<int> list = brightnessList;
						if (brightnessList == null)
						{
							brightnessList = new List<int>();
						}
						// Accepts packed or unpacked ints, as with the long lists above, and
						// appends to any list already present.
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								brightnessList.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								brightnessList.Add(source.ReadInt32());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						// Reassigns only a newly created list; an existing one was filled in
						// place.
						list = ((list != brightnessList) ? brightnessList : null);
						if (list != null)
						{
							instance.brightnessList = list;
						}
						continue;
					}
					case 7:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<int> scaleList = instance.scaleList;
						List<int> list = scaleList;
						if (scaleList == null)
						{
							scaleList = new List<int>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								scaleList.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								scaleList.Add(source.ReadInt32());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						// Same rule for scaleList: an existing list is extended, a new one is
						// stored.
						list = ((list != scaleList) ? scaleList : null);
						if (list != null)
						{
							instance.scaleList = list;
						}
						continue;
					}
					case 8:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						global::Corgi.NestedList<float> touchPosList = instance.touchPosList;
						global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// touchPosList is merged the same way as posList.
						global::Corgi.NestedList<float> obj2 = Read(touchPosList, source);
						global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						if (obj2 != null)
						{
							instance.touchPosList = obj2;
						}
						continue;
					}
					default:
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// Unknown numbers are skipped, so fields from a newer schema do not stop
						// reading.
						source.SkipField();
						continue;
					case 0:
						break;
				}
				break;
			}
			if (instance == null)
			{
				instance = new global::Corgi.Spec.SpecMonsterFormationInfo();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes monsters (2), formationCode (3), patternCode (4), rewardSet (5) and
		/// eventRewardSet (6), all as varints, with each list element under its own header.
		/// </summary>
		private static void Write(global::Corgi.Spec.SpecMonsterPresetInfo instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Rejects subclasses, as the formation writer does.
			if (instance.GetType() != typeof(global::Corgi.Spec.SpecMonsterPresetInfo))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecMonsterPresetInfo), instance.GetType());
			}
			List<long> monsters = instance.monsters;
			if (monsters != null)
			{
				List<long>.Enumerator enumerator = monsters.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						long current = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
						global::ProtoBuf.ProtoWriter.WriteInt64(current, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			long formationCode = instance.formationCode;
			// A zero code is omitted, and the reader then keeps the object's existing value.
			if (formationCode != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(formationCode, dest);
			}
			long patternCode = instance.patternCode;
			if (patternCode != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(patternCode, dest);
			}
			List<long> rewardSet = instance.rewardSet;
			if (rewardSet != null)
			{
				List<long>.Enumerator enumerator = rewardSet.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						long current = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
						global::ProtoBuf.ProtoWriter.WriteInt64(current, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			List<long> eventRewardSet = instance.eventRewardSet;
			// eventRewardSet is the last field, so a null list can end the method here with
			// nothing left to write.
			if (eventRewardSet == null)
			{
				return;
			}
			List<long>.Enumerator enumerator2 = eventRewardSet.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					long current = enumerator2.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt64(current, dest);
				}
			}
			finally
			{
				enumerator2.Dispose();
			}
		}

		/// <summary>
		/// Reads the preset fields in any order into the given or a newly created object. The four
		/// lists accept packed and unpacked input and append to lists already present.
		/// </summary>
		private static global::Corgi.Spec.SpecMonsterPresetInfo Read(global::Corgi.Spec.SpecMonsterPresetInfo instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 2:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> monsters = instance.monsters;
						List<long> list = monsters;
						if (monsters == null)
						{
							monsters = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								monsters.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								monsters.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						// A list created here is assigned, while an existing monsters list was
						// already filled in place.
						list = ((list != monsters) ? monsters : null);
						if (list != null)
						{
							instance.monsters = list;
						}
						continue;
					}
					case 3:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// formationCode and patternCode keep the last value if their fields
						// repeat.
						long num2 = source.ReadInt64();
						instance.formationCode = num2;
						continue;
					}
					case 4:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						long num2 = source.ReadInt64();
						instance.patternCode = num2;
						continue;
					}
					case 5:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> rewardSet = instance.rewardSet;
						List<long> list = rewardSet;
						if (rewardSet == null)
						{
							rewardSet = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								rewardSet.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								rewardSet.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						list = ((list != rewardSet) ? rewardSet : null);
						if (list != null)
						{
							instance.rewardSet = list;
						}
						continue;
					}
					case 6:
					{
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						List<long> eventRewardSet = instance.eventRewardSet;
						List<long> list = eventRewardSet;
						if (eventRewardSet == null)
						{
							eventRewardSet = new List<long>();
						}
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field = source.FieldNumber;
							do
							{
								eventRewardSet.Add(source.ReadInt64());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken val2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
							{
								eventRewardSet.Add(source.ReadInt64());
							}
							global::ProtoBuf.ProtoReader.EndSubItem(val2, source);
						}
						list = ((list != eventRewardSet) ? eventRewardSet : null);
						if (list != null)
						{
							instance.eventRewardSet = list;
						}
						continue;
					}
					default:
						if (instance == null)
						{
							instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
							global::ProtoBuf.ProtoReader.NoteObject(instance, source);
						}
						// Unmatched numbers are consumed by wire type and ignored.
						source.SkipField();
						continue;
					case 0:
						break;
				}
				break;
			}
			// An empty message still yields a new preset object.
			if (instance == null)
			{
				instance = new global::Corgi.Spec.SpecMonsterPresetInfo();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes sixteen fields, numbered 2 to 17: strings at 2, 3 and 16, the repeated stageCode
		/// at 4, and varint scalars everywhere else. Each is skipped when null or zero.
		/// </summary>
		private static void Write(global::Corgi.Spec.SpecRaidDungeonInfo instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is written; any subclass throws.
			if (instance.GetType() != typeof(global::Corgi.Spec.SpecRaidDungeonInfo))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecRaidDungeonInfo), instance.GetType());
			}
			string name = instance.name;
			if (name != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(name, dest);
			}
			string bossIcon = instance.bossIcon;
			if (bossIcon != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(bossIcon, dest);
			}
			List<long> stageCode = instance.stageCode;
			if (stageCode != null)
			{
				// stageCode elements are written unpacked under field 4, and an empty list emits
				// nothing.
				List<long>.Enumerator enumerator = stageCode.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						long current = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
						global::ProtoBuf.ProtoWriter.WriteInt64(current, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			long rewardCode = instance.rewardCode;
			// rewardCode and each number after it is written only when non-zero, so a value of 0
			// cannot be told apart from an absent field when read.
			if (rewardCode != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(rewardCode, dest);
			}
			int stamina = instance.stamina;
			if (stamina != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(stamina, dest);
			}
			long triggerItemCode = instance.triggerItemCode;
			if (triggerItemCode != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(triggerItemCode, dest);
			}
			int reqLevel = instance.reqLevel;
			if (reqLevel != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(reqLevel, dest);
			}
			int reqItemLevel = instance.reqItemLevel;
			if (reqItemLevel != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(reqItemLevel, dest);
			}
			int maxUserCount = instance.maxUserCount;
			if (maxUserCount != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(maxUserCount, dest);
			}
			int durationTime = instance.durationTime;
			if (durationTime != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(durationTime, dest);
			}
			int rewardDamagePercent = instance.rewardDamagePercent;
			if (rewardDamagePercent != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(rewardDamagePercent, dest);
			}
			int reqPersonnel = instance.reqPersonnel;
			if (reqPersonnel != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(reqPersonnel, dest);
			}
			int reqCS = instance.reqCS;
			if (reqCS != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(reqCS, dest);
			}
			int rankingPoint = instance.rankingPoint;
			if (rankingPoint != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(rankingPoint, dest);
			}
			string raidType = instance.raidType;
			if (raidType != null)
			{
				// From field 16 on, a tag no longer fits one byte: (16 << 3) | 2 = 130, which is
				// at least 128, so the varint tag takes two bytes where fields up to 15 take one.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(raidType, dest);
			}
			long soulStoneCode = instance.soulStoneCode;
			// soulStoneCode is the final field, so a zero value returns without writing anything
			// more.
			if (soulStoneCode == 0)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt64(soulStoneCode, dest);
		}
	}
#pragma warning restore CS1591, CS0612
