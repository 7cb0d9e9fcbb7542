/*
 * Turns six spec record types to and from the protobuf wire format with protobuf-net's ProtoReader
 * and ProtoWriter. Every type here has a Read that fills it, and five of them also have a Write
 * that emits it. Field numbers start at 2. Each Write leaves out fields that hold zero, false or
 * null. Each Read builds its object only when it first needs it, merges whatever fields show up
 * into an instance passed in, and skips field numbers it does not know, so a stream can carry more
 * fields than these types declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges a SpecRewardSetInfo from the reader into obj, or into a new instance when obj is
    /// null. The loop runs until ReadFieldHeader returns 0, which marks the end of the message or
    /// of the enclosing sub-item.
    /// </summary>
    private static global::Corgi.Spec.SpecRewardSetInfo Read(global::Corgi.Spec.SpecRewardSetInfo obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				// Unknown field numbers, field 1 among them, are skipped rather than treated as
				// errors. The object is still created first, so the result is never null.
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				// Every case creates and registers the instance lazily with NoteObject, because no
				// field is guaranteed to come first.
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int gold = reader.ReadInt32();
				// When field 2 repeats, each later value overwrites the earlier one, so the last
				// occurrence wins.
				obj.gold = gold;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int gem = reader.ReadInt32();
				obj.gem = gem;
				break;
			}
			case 4:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// itemList is a nested message. The current list goes to the NestedList<long> Read
				// overload so it is merged rather than replaced. StartSubItem and EndSubItem must
				// bracket that call with the same token, or the reader's position is corrupted.
				global::Corgi.NestedList<long> oldList = obj.itemList;
				SubItemToken itemListSubToken = ProtoReader.StartSubItem(reader);
				global::Corgi.NestedList<long> list = CorgiSpecSerializer.Read(oldList, reader);
				ProtoReader.EndSubItem(itemListSubToken, reader);
				global::Corgi.NestedList<long> itemList = list;
				// A null result from the nested Read keeps whatever list obj already had.
				if(itemList != null) obj.itemList = itemList;
				break;
			}
			case 5:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// A repeated int64 field can arrive unpacked, with one header per element, or
				// packed, as one length-delimited block. Both forms append to the same list.
				global::System.Collections.Generic.List<long> oldField = obj.skillList;
				global::System.Collections.Generic.List<long> newField = oldField;
				// oldField now names the list that gets filled. newField still holds the original
				// reference, so the code can later tell whether a new list was made.
				if(oldField == null) oldField = new global::System.Collections.Generic.List<long>();
				// WireType.String means length-delimited here, which for a repeated varint field
				// is the packed form.
				if(reader.WireType != WireType.String)
				{
					int arrayFieldNumber = reader.FieldNumber;
					// The first element's header has already been read. TryReadFieldHeader
					// consumes the next header only if it carries the same field number, so any
					// other field is left for the outer loop.
					do {oldField.Add(reader.ReadInt64());} while(reader.TryReadFieldHeader(arrayFieldNumber));
				}
				else
				{
					SubItemToken arraySubToken = ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant, reader)) oldField.Add(reader.ReadInt64());
					ProtoReader.EndSubItem(arraySubToken, reader);
				}
				// newField ends up non-null only when a fresh list was created. For example, if
				// skillList was null and three values arrive, the new three-element list is
				// assigned. If an existing list was appended to in place, no assignment is needed.
				newField = oldField == newField ? null : oldField;
				
				if(newField != null) obj.skillList = newField;
				break;
			}
			case 6:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// Same handling as field 5, for equipList. Values are appended, and duplicates are
				// kept.
				global::System.Collections.Generic.List<long> oldField = obj.equipList;
				global::System.Collections.Generic.List<long> newField = oldField;
				if(oldField == null) oldField = new global::System.Collections.Generic.List<long>();
				if(reader.WireType != WireType.String)
				{
					int arrayFieldNumber = reader.FieldNumber;
					do {oldField.Add(reader.ReadInt64());} while(reader.TryReadFieldHeader(arrayFieldNumber));
				}
				else
				{
					SubItemToken arraySubToken = ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant, reader)) oldField.Add(reader.ReadInt64());
					ProtoReader.EndSubItem(arraySubToken, reader);
				}
				newField = oldField == newField ? null : oldField;
				
				if(newField != null) obj.equipList = newField;
				break;
			}
			case 7:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// Same handling as field 5, for ticketList.
				global::System.Collections.Generic.List<long> oldField = obj.ticketList;
				global::System.Collections.Generic.List<long> newField = oldField;
				if(oldField == null) oldField = new global::System.Collections.Generic.List<long>();
				if(reader.WireType != WireType.String)
				{
					int arrayFieldNumber = reader.FieldNumber;
					do {oldField.Add(reader.ReadInt64());} while(reader.TryReadFieldHeader(arrayFieldNumber));
				}
				else
				{
					SubItemToken arraySubToken = ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant, reader)) oldField.Add(reader.ReadInt64());
					ProtoReader.EndSubItem(arraySubToken, reader);
				}
				newField = oldField == newField ? null : oldField;
				
				if(newField != null) obj.ticketList = newField;
				break;
			}
			case 8:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// Same handling as field 5, for addItem.
				global::System.Collections.Generic.List<long> oldField = obj.addItem;
				global::System.Collections.Generic.List<long> newField = oldField;
				if(oldField == null) oldField = new global::System.Collections.Generic.List<long>();
				if(reader.WireType != WireType.String)
				{
					int arrayFieldNumber = reader.FieldNumber;
					do {oldField.Add(reader.ReadInt64());} while(reader.TryReadFieldHeader(arrayFieldNumber));
				}
				else
				{
					SubItemToken arraySubToken = ProtoReader.StartSubItem(reader);
					while(ProtoReader.HasSubValue(WireType.Variant, reader)) oldField.Add(reader.ReadInt64());
					ProtoReader.EndSubItem(arraySubToken, reader);
				}
				newField = oldField == newField ? null : oldField;
				
				if(newField != null) obj.addItem = newField;
				break;
			}
		}
		// A message with no fields at all still yields a fresh instance, so callers never get null
		// back.
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecRewardSetInfo(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }
    /// <summary>
    /// Writes a SpecShopGoldGachaInfo. obj must not be null, since GetType is called on it. A
    /// subtype is rejected, because only this exact type's fields would be written.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopGoldGachaInfo obj, ProtoBuf.ProtoWriter dest)
    {
		Type type = obj.GetType();
		if(type != typeof(global::Corgi.Spec.SpecShopGoldGachaInfo))
		{
			ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopGoldGachaInfo), type);
		}
		
		// A null string is left out entirely, but an empty string is written. Read keeps the
		// target's current value when the field is absent.
		string productType = obj.productType;
		if(null != (productType))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(productType, dest);
		}
		
		int itemAmount = obj.itemAmount;
		// Zero is not written, so a reader merging into an existing object keeps that object's
		// value. A negative int32 is sign-extended as a varint and takes ten bytes.
		if(itemAmount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(itemAmount, dest);
		}
		
		int amountModifier = obj.amountModifier;
		if(amountModifier != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(amountModifier, dest);
		}
		
		
	}
	/// <summary>
	/// Reads a SpecShopGoldGachaInfo with the same lazy-create, skip-unknown and last-wins rules as
	/// the reward-set Read.
	/// </summary>
	private static global::Corgi.Spec.SpecShopGoldGachaInfo Read(global::Corgi.Spec.SpecShopGoldGachaInfo obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldGachaInfo(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldGachaInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string productType = reader.ReadString();
				// The null check means a read string never clears a value already on obj.
				if (productType != null) obj.productType = productType;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldGachaInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int itemAmount = reader.ReadInt32();
				obj.itemAmount = itemAmount;
				break;
			}
			case 4:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldGachaInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int amountModifier = reader.ReadInt32();
				obj.amountModifier = amountModifier;
				break;
			}
		}
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldGachaInfo(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }
    /// <summary>
    /// Writes a SpecShopGoldPriceInfo as two optional varints, count in field 2 and price in field
    /// 3, each left out when zero.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopGoldPriceInfo obj, ProtoBuf.ProtoWriter dest)
    {
		Type type = obj.GetType();
		if(type != typeof(global::Corgi.Spec.SpecShopGoldPriceInfo))
		{
			ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopGoldPriceInfo), type);
		}
		
		int count = obj.count;
		if(count != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(count, dest);
		}
		
		int price = obj.price;
		if(price != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(price, dest);
		}
		
		
	}
	/// <summary>
	/// Reads a SpecShopGoldPriceInfo. A zero that is absent from the stream leaves the target's
	/// current count or price unchanged.
	/// </summary>
	private static global::Corgi.Spec.SpecShopGoldPriceInfo Read(global::Corgi.Spec.SpecShopGoldPriceInfo obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldPriceInfo(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldPriceInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int count = reader.ReadInt32();
				obj.count = count;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldPriceInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int price = reader.ReadInt32();
				obj.price = price;
				break;
			}
		}
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopGoldPriceInfo(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }
    /// <summary>
    /// Writes a SpecLoginReward. The local that holds the enum is named type, so the runtime type
    /// check uses objType instead.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecLoginReward obj, ProtoBuf.ProtoWriter dest)
    {
		Type objType = obj.GetType();
		if(objType != typeof(global::Corgi.Spec.SpecLoginReward))
		{
			ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecLoginReward), objType);
		}
		
		int count = obj.count;
		if(count != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(count, dest);
		}
		
		string icon = obj.icon;
		if(null != (icon))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(icon, dest);
		}
		
		// The enum field is written only when it differs from the type's default value.
		global::Corgi.LoginRewardType type = obj.type;
		if(type != default(global::Corgi.LoginRewardType))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			// Each named member maps to a fixed wire number, so the stream does not depend on the
			// enum's underlying values. For example, Ticket is written as 5. Any unnamed value
			// throws through ThrowEnumException.
			switch(type)
			{
				case global::Corgi.LoginRewardType.None:
					ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
					break;
				case global::Corgi.LoginRewardType.Gold:
					ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
					break;
				case global::Corgi.LoginRewardType.Gem:
					ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
					break;
				case global::Corgi.LoginRewardType.Fp:
					ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
					break;
				case global::Corgi.LoginRewardType.Item:
					ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
					break;
				case global::Corgi.LoginRewardType.Ticket:
					ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
					break;
				case global::Corgi.LoginRewardType.Stamina:
					ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(dest, type);
					break;
			}
		}
		
		// itemCode is a 64-bit varint, left out when zero.
		long itemCode = obj.itemCode;
		if(itemCode != default(long))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(itemCode, dest);
		}
		
		int amount = obj.amount;
		if(amount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(amount, dest);
		}
		
		
	}
	/// <summary>
	/// Reads a SpecLoginReward, merging into obj when one is supplied.
	/// </summary>
	private static global::Corgi.Spec.SpecLoginReward Read(global::Corgi.Spec.SpecLoginReward obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				
				int count = reader.ReadInt32();
				obj.count = count;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				
				string icon = reader.ReadString();
				if (icon != null) obj.icon = icon;
				break;
			}
			case 4:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				
				// Maps wire numbers 0 through 6 back to named members, the inverse of the Write
				// table. For example, 3 becomes Fp, while a value like 7 makes ThrowEnumException
				// throw.
				global::Corgi.LoginRewardType type = default(global::Corgi.LoginRewardType);
				int value = reader.ReadInt32();
				switch(value)
				{
					case 0: type = global::Corgi.LoginRewardType.None; break;
					case 1: type = global::Corgi.LoginRewardType.Gold; break;
					case 2: type = global::Corgi.LoginRewardType.Gem; break;
					case 3: type = global::Corgi.LoginRewardType.Fp; break;
					case 4: type = global::Corgi.LoginRewardType.Item; break;
					case 5: type = global::Corgi.LoginRewardType.Ticket; break;
					case 6: type = global::Corgi.LoginRewardType.Stamina; break;
					default:
						reader.ThrowEnumException(typeof(global::Corgi.LoginRewardType), value); break;
				}
				obj.type = type;
				break;
			}
			case 5:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				
				long itemCode = reader.ReadInt64();
				obj.itemCode = itemCode;
				break;
			}
			case 6:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
				
				int amount = reader.ReadInt32();
				obj.amount = amount;
				break;
			}
		}
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecLoginReward(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }
    /// <summary>
    /// Writes a SpecShopTicketSetInfo as two optional strings, ticketCode in field 2 and icon in
    /// field 3.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopTicketSetInfo obj, ProtoBuf.ProtoWriter dest)
    {
		Type type = obj.GetType();
		if(type != typeof(global::Corgi.Spec.SpecShopTicketSetInfo))
		{
			ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopTicketSetInfo), type);
		}
		
		string ticketCode = obj.ticketCode;
		if(null != (ticketCode))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(ticketCode, dest);
		}
		
		string icon = obj.icon;
		if(null != (icon))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(icon, dest);
		}
		
		
	}
	/// <summary>
	/// Reads a SpecShopTicketSetInfo. Fields other than 2 and 3 are skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecShopTicketSetInfo Read(global::Corgi.Spec.SpecShopTicketSetInfo obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopTicketSetInfo(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopTicketSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string ticketCode = reader.ReadString();
				if (ticketCode != null) obj.ticketCode = ticketCode;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopTicketSetInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string icon = reader.ReadString();
				if (icon != null) obj.icon = icon;
				break;
			}
		}
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopTicketSetInfo(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }
    /// <summary>
    /// Writes a SpecShopStaminaPotionInfo in field order 2 through 8, leaving out each null string,
    /// each zero number and a false flag.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopStaminaPotionInfo obj, ProtoBuf.ProtoWriter dest)
    {
		Type type = obj.GetType();
		if(type != typeof(global::Corgi.Spec.SpecShopStaminaPotionInfo))
		{
			ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopStaminaPotionInfo), type);
		}
		
		string productType = obj.productType;
		if(null != (productType))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(productType, dest);
		}
		
		string icon = obj.icon;
		if(null != (icon))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(icon, dest);
		}
		
		int amount = obj.amount;
		if(amount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(amount, dest);
		}
		
		long itemCode = obj.itemCode;
		if(itemCode != default(long))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(itemCode, dest);
		}
		
		string effectRange = obj.effectRange;
		if(null != (effectRange))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(effectRange, dest);
		}
		
		int priority = obj.priority;
		if(priority != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(priority, dest);
		}
		
		// A false flag is never written, so on read an absent field 8 leaves reservedStamina at
		// its current value.
		bool reservedStamina = obj.reservedStamina;
		if(reservedStamina != default(bool))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(reservedStamina, dest);
		}
		
		
	}
	/// <summary>
	/// Reads a SpecShopStaminaPotionInfo, with field numbers matching the Write above.
	/// </summary>
	private static global::Corgi.Spec.SpecShopStaminaPotionInfo Read(global::Corgi.Spec.SpecShopStaminaPotionInfo obj, ProtoBuf.ProtoReader reader)
    {
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
		{
			default: 
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				reader.SkipField();
				break;
			}
			case 2:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string productType = reader.ReadString();
				if (productType != null) obj.productType = productType;
				break;
			}
			case 3:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string icon = reader.ReadString();
				if (icon != null) obj.icon = icon;
				break;
			}
			case 4:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int amount = reader.ReadInt32();
				obj.amount = amount;
				break;
			}
			case 5:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				long itemCode = reader.ReadInt64();
				obj.itemCode = itemCode;
				break;
			}
			case 6:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				string effectRange = reader.ReadString();
				if (effectRange != null) obj.effectRange = effectRange;
				break;
			}
			case 7:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				int priority = reader.ReadInt32();
				obj.priority = priority;
				break;
			}
			case 8:
			{
				if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
				
				// ReadBoolean decodes the varint that Write produced with WriteBoolean.
				bool reservedStamina = reader.ReadBoolean();
				obj.reservedStamina = reservedStamina;
				break;
			}
		}
		// Ensures a non-null result even when the message held no fields.
		if(null == (obj)) { obj = new global::Corgi.Spec.SpecShopStaminaPotionInfo(); ProtoReader.NoteObject(obj, reader); }
		
		return obj;
    }

}
