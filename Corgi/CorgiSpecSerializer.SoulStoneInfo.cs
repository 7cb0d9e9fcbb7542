public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
#pragma warning disable 1591
	#region Read ConcreteTypes
	// ConcreteType: Corgi.Spec.SpecEquipSubTypeInfo
	private static Corgi.Spec.SpecEquipSubTypeInfo Read(Corgi.Spec.SpecEquipSubTypeInfo instance, ProtoBuf.ProtoReader source)
	{
		int num;
		// Reads field headers until ReadFieldHeader returns zero, which marks the end of this
		// message; each pass handles one field and loops back, so fields may arrive in any order
		// and a repeated scalar field simply overwrites the earlier value.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Only field numbers 2, 3 and 4 are handled; any other number, including 1, falls out
			// of the switch and is skipped below.
			switch (num)
			{

			// Field 2: subType
			case 2:
				// The object is created lazily on the first field seen, so a caller may pass null
				// and still get an instance back; NoteObject registers the new object with the
				// reader before any field is stored on it.
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecEquipSubTypeInfo(), source);
				}

				{
					int subType_2 = source.ReadInt32();
					// Accepts only raw values 0 through 19 for EquipSubType; for example a stored
					// 20 or -1 goes to ThrowEnumException instead of being cast, so a new enum
					// member needs this bound widened here.
					if (subType_2 < 0 || subType_2 > 19)
						source.ThrowEnumException(typeof(Corgi.EquipSubType), subType_2);
					instance.subType = (Corgi.EquipSubType)subType_2;
				}
				continue;

			// Field 3: statValueList
			case 3:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecEquipSubTypeInfo(), source);
				}

				// Keeps the list already on the instance so incoming items are appended to it
				// rather than replacing it, and keeps a second reference to detect below whether a
				// new list had to be made.
				System.Collections.Generic.List<float> statValueList_3 = instance.statValueList;
				System.Collections.Generic.List<float> statValueList_3_ = statValueList_3;
				if (statValueList_3 == null)
					statValueList_3 = new System.Collections.Generic.List<float>();
				// A non-String wire type means the unpacked form, one header per float; the String
				// wire type means the packed form, a single length-prefixed block holding every
				// value, so both encodings of the same list are accepted.
				if (source.WireType != ProtoBuf.WireType.String)
				{
					int num2 = source.FieldNumber;
					// The first value's header has already been read, so the do-loop reads one
					// value before checking; TryReadFieldHeader consumes the next header only if
					// it carries the same field number, so a run of consecutive entries is read in
					// one go and any other header is left for the outer loop.
					do
					{
						statValueList_3.Add(source.ReadSingle());
					} while (source.TryReadFieldHeader(num2));
				}
				else
				{
					// packed
					ProtoBuf.SubItemToken subItemToken_3 = ProtoBuf.ProtoReader.StartSubItem(source);
					// Inside the packed block each float is a fixed 4-byte value, so HasSubValue
					// is asked about Fixed32 and returns false once the block's length is used up;
					// a 12-byte block yields three floats.
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, source))
					{
						statValueList_3.Add(source.ReadSingle());
					}
					// EndSubItem must be given the token from StartSubItem so the reader leaves
					// the packed block and resumes reading the enclosing message.
					ProtoBuf.ProtoReader.EndSubItem(subItemToken_3, source);
				}
				// If the list was the instance's own, it was filled in place and the marker
				// becomes null so nothing is reassigned; if the instance had null and a new list
				// was made, the marker holds that new list and it is stored next.
				statValueList_3_ = (object)statValueList_3_ == (object)statValueList_3 ? null : statValueList_3;
				if (statValueList_3_ != null)
				{
					instance.statValueList = statValueList_3_;
				}
				continue;

			// Field 4: statTypeList
			case 4:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecEquipSubTypeInfo(), source);
				}

				System.Collections.Generic.List<Corgi.StatType> statTypeList_4 = instance.statTypeList;
				System.Collections.Generic.List<Corgi.StatType> statTypeList_4_ = statTypeList_4;
				if (statTypeList_4 == null)
					statTypeList_4 = new System.Collections.Generic.List<Corgi.StatType>();
				// Same two-form handling as field 3, but here each element is a varint holding a
				// StatType value.
				if (source.WireType != ProtoBuf.WireType.String)
				{
					int num2 = source.FieldNumber;
					do
					{
						int statType_4 = source.ReadInt32();
						// StatType accepts raw values 0 through 39; anything outside throws, and
						// an error part way through the list leaves the items added so far in it.
						if (statType_4 < 0 || statType_4 > 39)
							source.ThrowEnumException(typeof(Corgi.StatType), statType_4);
						statTypeList_4.Add((Corgi.StatType)statType_4);
					} while (source.TryReadFieldHeader(num2));
				}
				else
				{
					// packed
					ProtoBuf.SubItemToken subItemToken_4 = ProtoBuf.ProtoReader.StartSubItem(source);
					// Packed enum values are varints, so the loop asks about Variant rather than
					// Fixed32 and the number of items depends on their encoded sizes, not on the
					// block length alone.
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
					{
						int statType_4 = source.ReadInt32();
						if (statType_4 < 0 || statType_4 > 39)
							source.ThrowEnumException(typeof(Corgi.StatType), statType_4);
						statTypeList_4.Add((Corgi.StatType)statType_4);
					}
					ProtoBuf.ProtoReader.EndSubItem(subItemToken_4, source);
				}
				statTypeList_4_ = (object)statTypeList_4_ == (object)statTypeList_4 ? null : statTypeList_4;
				if (statTypeList_4_ != null)
				{
					instance.statTypeList = statTypeList_4_;
				}
				continue;
			}

			// Reached only for unhandled field numbers; the instance is still created so that a
			// message made only of unknown fields still returns an object.
			if (instance == null)
			{
				ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecEquipSubTypeInfo(), source);
			}

			// SkipField uses the current wire type to step over the value, so unknown fields are
			// dropped rather than stored.
			source.SkipField();
		}

		// An empty message never enters the loop; this creates the instance so the method never
		// returns null.
		if (instance == null)
		{
			ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecEquipSubTypeInfo(), source);
		}

		return instance;
	}

	// ConcreteType: Corgi.Spec.SpecSoulStoneInfo
	private static Corgi.Spec.SpecSoulStoneInfo Read(Corgi.Spec.SpecSoulStoneInfo instance, ProtoBuf.ProtoReader source)
	{
		int num;
		// Same read loop for the soul stone spec, handling fields 2 through 6 and skipping any
		// other number.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{

			// Field 2: reqLevelList
			case 2:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
				}

				// The level list follows the same reuse-or-create rule as the lists above: items
				// are appended to an existing list, and a new list is stored only when the
				// instance had none.
				System.Collections.Generic.List<int> reqLevelList_2 = instance.reqLevelList;
				System.Collections.Generic.List<int> reqLevelList_2_ = reqLevelList_2;
				if (reqLevelList_2 == null)
					reqLevelList_2 = new System.Collections.Generic.List<int>();
				// Both unpacked and packed forms are read, and the packed items are varints read
				// as 32-bit integers.
				if (source.WireType != ProtoBuf.WireType.String)
				{
					int num2 = source.FieldNumber;
					do
					{
						reqLevelList_2.Add(source.ReadInt32());
					} while (source.TryReadFieldHeader(num2));
				}
				else
				{
					// packed
					ProtoBuf.SubItemToken subItemToken_2 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
					{
						reqLevelList_2.Add(source.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(subItemToken_2, source);
				}
				reqLevelList_2_ = (object)reqLevelList_2_ == (object)reqLevelList_2 ? null : reqLevelList_2;
				if (reqLevelList_2_ != null)
				{
					instance.reqLevelList = reqLevelList_2_;
				}
				continue;

			// Field 3: reqSkillList
			case 3:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
				}

				System.Collections.Generic.List<long> reqSkillList_3 = instance.reqSkillList;
				System.Collections.Generic.List<long> reqSkillList_3_ = reqSkillList_3;
				if (reqSkillList_3 == null)
					reqSkillList_3 = new System.Collections.Generic.List<long>();
				// The skill list uses the same logic with 64-bit values read by ReadInt64, in both
				// unpacked and packed form.
				if (source.WireType != ProtoBuf.WireType.String)
				{
					int num2 = source.FieldNumber;
					do
					{
						reqSkillList_3.Add(source.ReadInt64());
					} while (source.TryReadFieldHeader(num2));
				}
				else
				{
					// packed
					ProtoBuf.SubItemToken subItemToken_3 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
					{
						reqSkillList_3.Add(source.ReadInt64());
					}
					ProtoBuf.ProtoReader.EndSubItem(subItemToken_3, source);
				}
				reqSkillList_3_ = (object)reqSkillList_3_ == (object)reqSkillList_3 ? null : reqSkillList_3;
				if (reqSkillList_3_ != null)
				{
					instance.reqSkillList = reqSkillList_3_;
				}
				continue;

			// Field 4: soulStoneFusionGold
			case 4:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
				}

				// A plain int field; if it is absent from the data the instance keeps whatever
				// value it had, which for a new instance is zero.
				instance.soulStoneFusionGold = source.ReadInt32();
				continue;

			// Field 5: soulStoneExpType
			case 5:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
				}

				{
					string s = source.ReadString();
					// A null result leaves the existing string in place; an empty string is stored
					// as empty.
					if (s != null) instance.soulStoneExpType = s;
				}
				continue;

			// Field 6: iconName
			case 6:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
				}

				{
					string s = source.ReadString();
					if (s != null) instance.iconName = s;
				}
				continue;
			}

			if (instance == null)
			{
				ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
			}

			source.SkipField();
		}

		if (instance == null)
		{
			ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneInfo(), source);
		}

		return instance;
	}

	// ConcreteType: Corgi.Spec.SpecSoulStoneStackCountInfo
	private static Corgi.Spec.SpecSoulStoneStackCountInfo Read(Corgi.Spec.SpecSoulStoneStackCountInfo instance, ProtoBuf.ProtoReader source)
	{
		int num;
		// Reads level, stackCount and cost as plain ints and type as a string; a field that does
		// not appear keeps the instance's current value.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{

			// Field 2: level
			case 2:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
				}

				instance.level = source.ReadInt32();
				continue;

			// Field 3: stackCount
			case 3:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
				}

				instance.stackCount = source.ReadInt32();
				continue;

			// Field 4: cost
			case 4:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
				}

				instance.cost = source.ReadInt32();
				continue;

			// Field 5: type
			case 5:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
				}

				{
					string s = source.ReadString();
					// As with the other string fields, only a non-null read replaces the stored
					// value.
					if (s != null) instance.type = s;
				}
				continue;
			}

			if (instance == null)
			{
				ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
			}

			source.SkipField();
		}

		if (instance == null)
		{
			ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSoulStoneStackCountInfo(), source);
		}

		return instance;
	}

	// ConcreteType: Corgi.Spec.SpecShopBossRaidInfo
	private static Corgi.Spec.SpecShopBossRaidInfo Read(Corgi.Spec.SpecShopBossRaidInfo instance, ProtoBuf.ProtoReader source)
	{
		int num;
		// Reads the product type string and the int price; any other field number is skipped.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{

			// Field 2: productType
			case 2:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecShopBossRaidInfo(), source);
				}

				{
					string s = source.ReadString();
					if (s != null) instance.productType = s;
				}
				continue;

			// Field 3: price
			case 3:
				if (instance == null)
				{
					ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecShopBossRaidInfo(), source);
				}

				instance.price = source.ReadInt32();
				continue;
			}

			if (instance == null)
			{
				ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecShopBossRaidInfo(), source);
			}

			source.SkipField();
		}

		if (instance == null)
		{
			ProtoBuf.ProtoReader.NoteObject(instance = new Corgi.Spec.SpecShopBossRaidInfo(), source);
		}

		return instance;
	}
	#endregion

	#region Write Methods
	// ConcreteType: Corgi.Spec.SpecSoulStoneInfo
	private static void Write(Corgi.Spec.SpecSoulStoneInfo instance, ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type is accepted; an instance of a derived type is rejected through
		// ThrowUnexpectedSubtype before any bytes are written.
		if (((object)instance).GetType() != typeof(Corgi.Spec.SpecSoulStoneInfo))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSoulStoneInfo), ((object)instance).GetType());
		}

		// Field 2: reqLevelList
		{
			// A null list writes nothing, and so does an empty list, so on reading both come back
			// as an absent field.
			System.Collections.Generic.List<int> value = instance.reqLevelList;
			if (value != null)
			{
				System.Collections.Generic.List<int>.Enumerator enumerator = value.GetEnumerator();
				while (enumerator.MoveNext())
				{
						int member = enumerator.Current;
					// Each element gets its own header in the unpacked varint form, which the
					// reader above accepts alongside the packed form; under the protobuf varint
					// rules a negative int takes ten bytes.
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(member, dest);
				}
			}
		}

		// Field 3: reqSkillList
		{
			System.Collections.Generic.List<long> value = instance.reqSkillList;
			if (value != null)
			{
				System.Collections.Generic.List<long>.Enumerator enumerator = value.GetEnumerator();
				while (enumerator.MoveNext())
				{
						long member = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(member, dest);
				}
			}
		}

		// Field 4: soulStoneFusionGold
		{
			int value = instance.soulStoneFusionGold;
			// Zero is the default and is not written, so reading it back leaves the field at its
			// default; for example a gold value of 0 produces no bytes for field 4.
			if (value != default(int))
				{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteInt32(value, dest);
			}
		}

		// Field 5: soulStoneExpType
		{
			// Only null is skipped; an empty string is still written as a zero-length field.
			string value = instance.soulStoneExpType; if (value != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value, dest);
			}
		}

		// Field 6: iconName
		{
			string value = instance.iconName; if (value != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value, dest);
			}
		}
	}

	// ConcreteType: Corgi.Spec.SpecSoulStoneStackCountInfo
	private static void Write(Corgi.Spec.SpecSoulStoneStackCountInfo instance, ProtoBuf.ProtoWriter dest)
	{
		// Same exact-type check, followed by the three int fields, each written only when nonzero.
		if (((object)instance).GetType() != typeof(Corgi.Spec.SpecSoulStoneStackCountInfo))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSoulStoneStackCountInfo), ((object)instance).GetType());
		}

		// Field 2: level
		if(instance.level != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.level, dest);
		}

		// Field 3: stackCount
		if(instance.stackCount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.stackCount, dest);
		}

		// Field 4: cost
		if(instance.cost != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.cost, dest);
		}

		// Field 5: type
		{
			// The type string is written only when not null, under field 5 with the
			// length-prefixed String wire type.
			string value = instance.type; if (value != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value, dest);
			}
		}
	}

	// ConcreteType: Corgi.Spec.SpecShopBossRaidInfo
	private static void Write(Corgi.Spec.SpecShopBossRaidInfo instance, ProtoBuf.ProtoWriter dest)
	{
		// Writes productType when not null and price when nonzero, after the same exact-type
		// check.
		if (((object)instance).GetType() != typeof(Corgi.Spec.SpecShopBossRaidInfo))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecShopBossRaidInfo), ((object)instance).GetType());
		}

		// Field 2: productType
		{
			string value = instance.productType; if (value != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value, dest);
			}
		}

		// Field 3: price
		if(instance.price != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.price, dest);
		}
	}

	// ConcreteType: Corgi.Spec.SpecGuildEXP
	private static void Write(Corgi.Spec.SpecGuildEXP instance, ProtoBuf.ProtoWriter dest)
	{
		// Same exact-type check; the four int fields are written only when they are nonzero.
		if (((object)instance).GetType() != typeof(Corgi.Spec.SpecGuildEXP))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildEXP), ((object)instance).GetType());
		}

		// Field 2: level
		if(instance.level != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.level, dest);
		}

		// Field 3: exp
		if(instance.exp != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.exp, dest);
		}

		// Field 4: memberCount
		if(instance.memberCount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.memberCount, dest);
		}

		// Field 5: officerCount
		if(instance.officerCount != default(int))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(instance.officerCount, dest);
		}

		// Field 6: permissionBenefitCode
		{
			// The benefit code list is written one varint entry per element under field 6, and
			// nothing is written when the list is null or empty.
			System.Collections.Generic.List<long> value = instance.permissionBenefitCode;
			if (value != null)
			{
				System.Collections.Generic.List<long>.Enumerator enumerator = value.GetEnumerator();
				while (enumerator.MoveNext())
				{
						long member = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt64(member, dest);
				}
			}
		}
	}
	#endregion

#pragma warning restore 1591
}
