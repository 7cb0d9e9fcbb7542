/*
 * Converts SpecGuildShop and SpecCharacterLevelInfo objects to and from protobuf wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one Write and one Read overload per
 * type. Each Write emits the fields in ascending field number, starting at 2, and omits any field
 * holding its default value. The matching Read consumes field headers until the current message
 * ends and assigns each value to the object by field number. Enum fields are passed through
 * explicit switches, so any value outside the listed members throws on both the write and the read
 * side. SpecGuildShop's itemPrice list is written and read as a nested sub-message by the
 * NestedList<long> overloads of Write and Read.
 */
using System;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {
	/// <summary>
	/// Serializes one SpecGuildShop into dest. A non-null obj is assumed, because obj.GetType() is
	/// called before anything else. A field that is zero or null writes nothing at all, header
	/// included.
	/// </summary>
	private static void Write(Corgi.Spec.SpecGuildShop obj, ProtoWriter dest){
		// Only the exact type is accepted: an instance of a subclass throws instead of being
		// written with just the base fields.
		if (obj.GetType() != typeof(Corgi.Spec.SpecGuildShop)) TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildShop), obj.GetType());
		{
			Corgi.GuildShopItemType val1 = obj.itemType;
			// itemType 0 is skipped like any other default value, so on a fresh object Read leaves
			// it at 0. itemType 3 writes header byte 0x10 ((2 << 3) | varint) followed by the
			// varint 3.
			if(val1 != (Corgi.GuildShopItemType)0){
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				// Each member is mapped to its integer explicitly rather than cast, so only the
				// listed values 0 to 6 can reach the stream.
				switch (val1) {
					case (Corgi.GuildShopItemType)0:
						ProtoWriter.WriteInt32((int)0, dest);
						break;
					case (Corgi.GuildShopItemType)1:
						ProtoWriter.WriteInt32((int)1, dest);
						break;
					case (Corgi.GuildShopItemType)2:
						ProtoWriter.WriteInt32((int)2, dest);
						break;
					case (Corgi.GuildShopItemType)3:
						ProtoWriter.WriteInt32((int)3, dest);
						break;
					case (Corgi.GuildShopItemType)4:
						ProtoWriter.WriteInt32((int)4, dest);
						break;
					case (Corgi.GuildShopItemType)5:
						ProtoWriter.WriteInt32((int)5, dest);
						break;
					case (Corgi.GuildShopItemType)6:
						ProtoWriter.WriteInt32((int)6, dest);
						break;
					// A value cast from an integer outside 0..6 ends up here, and the message
					// fails at this point.
					default:
						ProtoWriter.ThrowEnumException(dest, val1);
						break;
				}
			}
		}
		{
			long val2 = obj.itemCode;
			// itemCode is the single 64-bit field in this type. For example, 0 is omitted, and
			// 1500 is written as a varint under field 3.
			if(val2 != default(long)){
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt64(val2, dest);
			}
		}
		{
			Corgi.GuildShopCategory val3 = obj.category;
			// category accepts 0 to 10. A category of 11 passes this check and then throws in the
			// default branch below.
			if(val3 != (Corgi.GuildShopCategory)0){
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				switch (val3) {
					case (Corgi.GuildShopCategory)0:
						ProtoWriter.WriteInt32((int)0, dest);
						break;
					case (Corgi.GuildShopCategory)1:
						ProtoWriter.WriteInt32((int)1, dest);
						break;
					case (Corgi.GuildShopCategory)2:
						ProtoWriter.WriteInt32((int)2, dest);
						break;
					case (Corgi.GuildShopCategory)3:
						ProtoWriter.WriteInt32((int)3, dest);
						break;
					case (Corgi.GuildShopCategory)4:
						ProtoWriter.WriteInt32((int)4, dest);
						break;
					case (Corgi.GuildShopCategory)5:
						ProtoWriter.WriteInt32((int)5, dest);
						break;
					case (Corgi.GuildShopCategory)6:
						ProtoWriter.WriteInt32((int)6, dest);
						break;
					case (Corgi.GuildShopCategory)7:
						ProtoWriter.WriteInt32((int)7, dest);
						break;
					case (Corgi.GuildShopCategory)8:
						ProtoWriter.WriteInt32((int)8, dest);
						break;
					case (Corgi.GuildShopCategory)9:
						ProtoWriter.WriteInt32((int)9, dest);
						break;
					case (Corgi.GuildShopCategory)10:
						ProtoWriter.WriteInt32((int)10, dest);
						break;
					default:
						ProtoWriter.ThrowEnumException(dest, val3);
						break;
				}
			}
		}
		{
			// The plain int fields from here on follow one pattern: read the value, skip it when
			// it is 0, and otherwise write a varint under the next field number.
			int val4 = obj.itemAmount;
			if(val4 != default(int)){
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val4, dest);
			}
		}
		{
			int val5 = obj.itemGrade;
			if(val5 != default(int)){
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val5, dest);
			}
		}
		{
			int val6 = obj.shopLevelCode;
			if(val6 != default(int)){
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val6, dest);
			}
		}
		{
			Corgi.GuildShopSellType val7 = obj.sellType;
			// sellType follows the same 0..6 mapping as itemType, but under field 8 and against
			// its own enum.
			if(val7 != (Corgi.GuildShopSellType)0){
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				switch (val7) {
					case (Corgi.GuildShopSellType)0:
						ProtoWriter.WriteInt32((int)0, dest);
						break;
					case (Corgi.GuildShopSellType)1:
						ProtoWriter.WriteInt32((int)1, dest);
						break;
					case (Corgi.GuildShopSellType)2:
						ProtoWriter.WriteInt32((int)2, dest);
						break;
					case (Corgi.GuildShopSellType)3:
						ProtoWriter.WriteInt32((int)3, dest);
						break;
					case (Corgi.GuildShopSellType)4:
						ProtoWriter.WriteInt32((int)4, dest);
						break;
					case (Corgi.GuildShopSellType)5:
						ProtoWriter.WriteInt32((int)5, dest);
						break;
					case (Corgi.GuildShopSellType)6:
						ProtoWriter.WriteInt32((int)6, dest);
						break;
					default:
						ProtoWriter.ThrowEnumException(dest, val7);
						break;
				}
			}
		}
		{
			int val8 = obj.firstGoldPrice;
			if(val8 != default(int)){
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val8, dest);
			}
		}
		{
			int val9 = obj.guildGoldPrice;
			if(val9 != default(int)){
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val9, dest);
			}
		}
		{
			int val10 = obj.goldPrice;
			if(val10 != default(int)){
				ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val10, dest);
			}
		}
		{
			int val11 = obj.gemPrice;
			if(val11 != default(int)){
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val11, dest);
			}
		}
		{
			Corgi.NestedList<long> val12 = obj.itemPrice;
			// A null list writes nothing. On a fresh object, Read then leaves itemPrice at
			// whatever the SpecGuildShop constructor assigns.
			if(val12 != null){
				// Wire type String marks a length-prefixed field. Its tag byte is (13 << 3) | 2 =
				// 106.
				ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
				// The token from StartSubItem must be handed to EndSubItem, which closes the
				// sub-item and settles its length prefix. Every write to dest in between belongs
				// to the nested list.
				SubItemToken tok12 = ProtoWriter.StartSubItem(val12, dest);
				// This resolves to the Write overload for NestedList<long>, which writes the
				// list's own fields inside the sub-item.
				Write(val12, dest);
				ProtoWriter.EndSubItem(tok12, dest);
			}
		}
		{
			int val13 = obj.limitedCount;
			if(val13 != default(int)){
				ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val13, dest);
			}
		}
		{
			int val14 = obj.limitTimeMin;
			if(val14 != default(int)){
				ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val14, dest);
			}
		}
		{
			int val15 = obj.firstBuyTimeMin;
			if(val15 != default(int)){
				ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val15, dest);
			}
		}
		{
			// priority is the last field written, so field numbers for this type run from 2 to 17.
			int val16 = obj.priority;
			if(val16 != default(int)){
				ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val16, dest);
			}
		}
	}
	/// <summary>
	/// Fills obj from source, or creates a new object when obj is null. Because only fields present
	/// in the stream are assigned, passing an existing object merges into it: every field the
	/// stream lacks keeps its previous value.
	/// </summary>
	private static Corgi.Spec.SpecGuildShop Read(Corgi.Spec.SpecGuildShop obj, ProtoReader source){
		int fieldNumber;
		// ReadFieldHeader returns 0 once the current message or sub-item has no more fields, which
		// ends the loop. If a field number repeats, the later value overwrites the earlier one.
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
				{
					// Each case creates the object lazily on the first field it meets, and
					// NoteObject registers that new instance with the reader.
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val1 = source.ReadInt32();
					// Incoming integers go through the same explicit mapping used by Write, so a
					// value of 7 or more, or a negative value, raises an exception instead of
					// storing an undefined enum.
					switch(val1){
						case (int)0:
							obj.itemType = (Corgi.GuildShopItemType)0; break;
						case (int)1:
							obj.itemType = (Corgi.GuildShopItemType)1; break;
						case (int)2:
							obj.itemType = (Corgi.GuildShopItemType)2; break;
						case (int)3:
							obj.itemType = (Corgi.GuildShopItemType)3; break;
						case (int)4:
							obj.itemType = (Corgi.GuildShopItemType)4; break;
						case (int)5:
							obj.itemType = (Corgi.GuildShopItemType)5; break;
						case (int)6:
							obj.itemType = (Corgi.GuildShopItemType)6; break;
						default:
							source.ThrowEnumException(typeof(Corgi.GuildShopItemType), val1); break;
					}
					break;
				}
				case 3:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					// ReadInt64 mirrors the WriteInt64 used for itemCode, so values that do not
					// fit in 32 bits read back intact.
					long val2 = source.ReadInt64();
					obj.itemCode = val2;
					break;
				}
				case 4:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val3 = source.ReadInt32();
					// category accepts 0 to 10 on the way in as well, keeping Read and Write
					// symmetric for the same enum.
					switch(val3){
						case (int)0:
							obj.category = (Corgi.GuildShopCategory)0; break;
						case (int)1:
							obj.category = (Corgi.GuildShopCategory)1; break;
						case (int)2:
							obj.category = (Corgi.GuildShopCategory)2; break;
						case (int)3:
							obj.category = (Corgi.GuildShopCategory)3; break;
						case (int)4:
							obj.category = (Corgi.GuildShopCategory)4; break;
						case (int)5:
							obj.category = (Corgi.GuildShopCategory)5; break;
						case (int)6:
							obj.category = (Corgi.GuildShopCategory)6; break;
						case (int)7:
							obj.category = (Corgi.GuildShopCategory)7; break;
						case (int)8:
							obj.category = (Corgi.GuildShopCategory)8; break;
						case (int)9:
							obj.category = (Corgi.GuildShopCategory)9; break;
						case (int)10:
							obj.category = (Corgi.GuildShopCategory)10; break;
						default:
							source.ThrowEnumException(typeof(Corgi.GuildShopCategory), val3); break;
					}
					break;
				}
				case 5:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val4 = source.ReadInt32();
					obj.itemAmount = val4;
					break;
				}
				case 6:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val5 = source.ReadInt32();
					obj.itemGrade = val5;
					break;
				}
				case 7:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val6 = source.ReadInt32();
					obj.shopLevelCode = val6;
					break;
				}
				case 8:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val7 = source.ReadInt32();
					// sellType is checked against its own 0..6 range here, independently of
					// itemType.
					switch(val7){
						case (int)0:
							obj.sellType = (Corgi.GuildShopSellType)0; break;
						case (int)1:
							obj.sellType = (Corgi.GuildShopSellType)1; break;
						case (int)2:
							obj.sellType = (Corgi.GuildShopSellType)2; break;
						case (int)3:
							obj.sellType = (Corgi.GuildShopSellType)3; break;
						case (int)4:
							obj.sellType = (Corgi.GuildShopSellType)4; break;
						case (int)5:
							obj.sellType = (Corgi.GuildShopSellType)5; break;
						case (int)6:
							obj.sellType = (Corgi.GuildShopSellType)6; break;
						default:
							source.ThrowEnumException(typeof(Corgi.GuildShopSellType), val7); break;
					}
					break;
				}
				case 9:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val8 = source.ReadInt32();
					obj.firstGoldPrice = val8;
					break;
				}
				case 10:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val9 = source.ReadInt32();
					obj.guildGoldPrice = val9;
					break;
				}
				case 11:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val10 = source.ReadInt32();
					obj.goldPrice = val10;
					break;
				}
				case 12:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val11 = source.ReadInt32();
					obj.gemPrice = val11;
					break;
				}
				case 13:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					// The current itemPrice, which may be null, is handed to the nested Read so
					// that entries from the stream are added to an existing list rather than
					// replacing it.
					Corgi.NestedList<long> val12 = obj.itemPrice;
					// StartSubItem limits the nested Read to the length-prefixed bytes of field
					// 13. EndSubItem then returns the reader to the outer message.
					SubItemToken tok12 = ProtoReader.StartSubItem(source);
					Corgi.NestedList<long> subVal12 = Read(val12, source);
					ProtoReader.EndSubItem(tok12, source);
					// itemPrice is assigned only when the nested Read returns a list, so an
					// existing list is never cleared to null.
					if (subVal12 != null) obj.itemPrice = subVal12;
					break;
				}
				case 14:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val13 = source.ReadInt32();
					obj.limitedCount = val13;
					break;
				}
				case 15:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val14 = source.ReadInt32();
					obj.limitTimeMin = val14;
					break;
				}
				case 16:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val15 = source.ReadInt32();
					obj.firstBuyTimeMin = val15;
					break;
				}
				case 17:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					int val16 = source.ReadInt32();
					obj.priority = val16;
					break;
				}
				// Unknown field numbers, including 1 and anything above 17, are skipped whole by
				// SkipField. Data written under such numbers is dropped and causes no failure.
				default:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
					source.SkipField();
					break;
				}
			}
		}
		// An empty message still produces an instance: Read with a null obj and no fields returns
		// a new object whose fields hold their initialized values, never null.
		if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildShop(), source);
		return obj;
	}
	/// <summary>
	/// Serializes one SpecCharacterLevelInfo into dest. The type has fifteen int fields, numbered 2
	/// to 16 in declaration order, and each is written as a varint only when it is non-zero.
	/// </summary>
	private static void Write(Corgi.Spec.SpecCharacterLevelInfo obj, ProtoWriter dest){
		// As with SpecGuildShop, a subclass instance is rejected here instead of being silently
		// reduced to the base fields.
		if (obj.GetType() != typeof(Corgi.Spec.SpecCharacterLevelInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecCharacterLevelInfo), obj.GetType());
		{
			int val1 = obj.level;
			// For example, level 0 writes nothing, while level 12 writes tag 0x10 followed by the
			// varint 12. A stat that is legitimately 0 therefore takes no space in the stream.
			if(val1 != default(int)){
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val1, dest);
			}
		}
		{
			int val2 = obj.exp;
			if(val2 != default(int)){
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val2, dest);
			}
		}
		{
			int val3 = obj.attackPower;
			if(val3 != default(int)){
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val3, dest);
			}
		}
		{
			int val4 = obj.armor;
			if(val4 != default(int)){
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val4, dest);
			}
		}
		{
			int val5 = obj.spellPower;
			if(val5 != default(int)){
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val5, dest);
			}
		}
		{
			int val6 = obj.spellResist;
			if(val6 != default(int)){
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val6, dest);
			}
		}
		{
			// Negative values are not filtered out; only exactly 0 is omitted. This applies
			// equally to stats such as parryModifier.
			int val7 = obj.hp;
			if(val7 != default(int)){
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val7, dest);
			}
		}
		{
			int val8 = obj.hpRegen;
			if(val8 != default(int)){
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val8, dest);
			}
		}
		{
			int val9 = obj.stamina;
			if(val9 != default(int)){
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val9, dest);
			}
		}
		{
			int val10 = obj.critRating;
			if(val10 != default(int)){
				ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val10, dest);
			}
		}
		{
			int val11 = obj.luckRating;
			if(val11 != default(int)){
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val11, dest);
			}
		}
		{
			int val12 = obj.initiative;
			if(val12 != default(int)){
				ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val12, dest);
			}
		}
		{
			int val13 = obj.dodge;
			if(val13 != default(int)){
				ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val13, dest);
			}
		}
		{
			int val14 = obj.powerRegen;
			if(val14 != default(int)){
				ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val14, dest);
			}
		}
		{
			// parryModifier is the highest field number, 16. A new stat would need a number that
			// Read also handles, or Read would skip it.
			int val15 = obj.parryModifier;
			if(val15 != default(int)){
				ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
				ProtoWriter.WriteInt32(val15, dest);
			}
		}
	}
	/// <summary>
	/// Works like the SpecGuildShop Read. It creates obj lazily when null, assigns each known
	/// field, skips unknown ones, and merges into an existing obj.
	/// </summary>
	private static Corgi.Spec.SpecCharacterLevelInfo Read(Corgi.Spec.SpecCharacterLevelInfo obj, ProtoReader source){
		int fieldNumber;
		// The loop ends at the end of the enclosing message, so when this type is nested, the
		// caller's sub-item token decides where it stops.
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val1 = source.ReadInt32();
					obj.level = val1;
					break;
				}
				case 3:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val2 = source.ReadInt32();
					obj.exp = val2;
					break;
				}
				case 4:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val3 = source.ReadInt32();
					obj.attackPower = val3;
					break;
				}
				case 5:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val4 = source.ReadInt32();
					obj.armor = val4;
					break;
				}
				case 6:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val5 = source.ReadInt32();
					obj.spellPower = val5;
					break;
				}
				case 7:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val6 = source.ReadInt32();
					obj.spellResist = val6;
					break;
				}
				case 8:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val7 = source.ReadInt32();
					obj.hp = val7;
					break;
				}
				case 9:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val8 = source.ReadInt32();
					obj.hpRegen = val8;
					break;
				}
				case 10:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val9 = source.ReadInt32();
					obj.stamina = val9;
					break;
				}
				case 11:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val10 = source.ReadInt32();
					obj.critRating = val10;
					break;
				}
				case 12:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val11 = source.ReadInt32();
					obj.luckRating = val11;
					break;
				}
				case 13:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val12 = source.ReadInt32();
					obj.initiative = val12;
					break;
				}
				case 14:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val13 = source.ReadInt32();
					obj.dodge = val13;
					break;
				}
				case 15:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val14 = source.ReadInt32();
					obj.powerRegen = val14;
					break;
				}
				case 16:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					int val15 = source.ReadInt32();
					obj.parryModifier = val15;
					break;
				}
				// Field numbers this method does not know, such as 17, are skipped, so data from a
				// writer with extra stats still loads, minus those stats.
				default:
				{
					if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
					source.SkipField();
					break;
				}
			}
		}
		// When the stream holds no fields at all, an object is still created, which guarantees
		// callers a non-null result.
		if (obj == null) ProtoReader.NoteObject(obj = new Corgi.Spec.SpecCharacterLevelInfo(), source);
		return obj;
	}
}
