public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Serialises a SpecSkillScrollInfo as fields 2 through 19 in ascending field order. A member
	/// that holds its default (0, false or null) is not written at all, so an all-default object
	/// produces no bytes. Each present scalar becomes a field header followed by its value, and
	/// each list element gets its own header. The Read method below accepts everything written here
	/// and also the packed list form.
	/// </summary>
	private static void Write(Corgi.Spec.SpecSkillScrollInfo obj, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted. An instance of any subclass makes
		// ThrowUnexpectedSubtype throw before anything is written, because the fields listed here
		// cover only this type's members.
		if (object.ReferenceEquals(obj.GetType(), typeof(Corgi.Spec.SpecSkillScrollInfo)) == false)
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSkillScrollInfo), obj.GetType());
		}
		Corgi.SkillType skillType = obj.skillType;
		// A zero skillType is left out entirely. When reading, the target object then keeps
		// whatever skillType it already holds.
		if (skillType != ((Corgi.SkillType)0))
		{
			// Enums are written as varints holding their underlying integer. For example,
			// skillType 4 is written as the field 2 header followed by the varint 4.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			Corgi.SkillType skillTypeValue = skillType;
			// Each known member maps to the same integer. Because the cases are explicit, any
			// value outside 0 to 6, such as a cast 7, reaches the default branch and throws
			// instead of being written.
			switch (skillTypeValue)
			{
				case ((Corgi.SkillType)0):
				{
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				}
				case ((Corgi.SkillType)1):
				{
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				}
				case ((Corgi.SkillType)2):
				{
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				}
				case ((Corgi.SkillType)3):
				{
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				}
				case ((Corgi.SkillType)4):
				{
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				}
				case ((Corgi.SkillType)5):
				{
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				}
				case ((Corgi.SkillType)6):
				{
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				}
				default:
				{
					// This check runs after the field 2 header has already gone to the writer.
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, skillTypeValue);
					break;
				}
			}
		}
		Corgi.SkillSchoolType school = obj.school;
		// School uses the same scheme on field 3, with known values 0 through 9; anything else
		// throws through ThrowEnumException.
		if (school != ((Corgi.SkillSchoolType)0))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			Corgi.SkillSchoolType schoolValue = school;
			switch (schoolValue)
			{
				case ((Corgi.SkillSchoolType)0):
				{
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)1):
				{
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)2):
				{
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)3):
				{
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)4):
				{
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)5):
				{
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)6):
				{
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)7):
				{
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)8):
				{
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				}
				case ((Corgi.SkillSchoolType)9):
				{
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				}
				default:
				{
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, schoolValue);
					break;
				}
			}
		}
		string iconName = obj.iconName;
		// Only null is skipped. An empty string is not null, so it is still written as a
		// zero-length field 4.
		if (iconName != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(iconName, writer);
		}
		long baseSkillCode = obj.baseSkillCode;
		// Longs are written as plain varints rather than zigzag. A negative value such as -1
		// therefore takes the full ten-byte varint form.
		if (baseSkillCode != 0L)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt64(baseSkillCode, writer);
		}
		int skillGrade = obj.skillGrade;
		// Ints follow the same rule: zero is omitted, and a negative value also becomes a ten-byte
		// varint.
		if (skillGrade != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(skillGrade, writer);
		}
		bool maxSkillGrade = obj.maxSkillGrade;
		// A boolean is written only when true, so on the wire false and absent look the same.
		if (maxSkillGrade)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(maxSkillGrade, writer);
		}
		int enhanceCost = obj.enhanceCost;
		if (enhanceCost != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(enhanceCost, writer);
		}
		System.Collections.Generic.List<long> enhancerCodes = obj.enhancerCodes;
		// Lists are written unpacked, with every element repeating the field 9 header, so [10, 20]
		// becomes header, 10, header, 20. A null list and an empty list both write nothing, and a
		// reader cannot tell them apart.
		if (enhancerCodes != null)
		{
			System.Collections.Generic.List<long> codeList = enhancerCodes;
			for (int i = 0; i < codeList.Count; i++)
			{
				long code = codeList[i];
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(code, writer);
			}
		}
		System.Collections.Generic.List<int> enhancerCount = obj.enhancerCount;
		// enhancerCount goes to field 10 independently. Nothing here ties its length to
		// enhancerCodes; each list is written, and later read, on its own.
		if (enhancerCount != null)
		{
			System.Collections.Generic.List<int> countList = enhancerCount;
			for (int i = 0; i < countList.Count; i++)
			{
				int count = countList[i];
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(count, writer);
			}
		}
		int maxSkillLevel = obj.maxSkillLevel;
		if (maxSkillLevel != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(maxSkillLevel, writer);
		}
		int materialExp = obj.materialExp;
		if (materialExp != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(materialExp, writer);
		}
		bool inscribable = obj.inscribable;
		// Like maxSkillGrade, inscribable is written only when true, on field 13.
		if (inscribable)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(inscribable, writer);
		}
		System.Collections.Generic.List<Corgi.CharacterType> enableChar = obj.enableChar;
		// Each character value is written in list order, each with its own field 14 header, after
		// being validated by the switch below.
		if (enableChar != null)
		{
			System.Collections.Generic.List<Corgi.CharacterType> charList = enableChar;
			for (int i = 0; i < charList.Count; i++)
			{
				Corgi.CharacterType character = charList[i];
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
				Corgi.CharacterType characterValue = character;
				// Here continue moves on to the next list element. It acts like break because
				// nothing follows the switch inside the loop.
				switch (characterValue)
				{
					case ((Corgi.CharacterType)0):
					{
						ProtoBuf.ProtoWriter.WriteInt32(0, writer);
						continue;
					}
					case ((Corgi.CharacterType)1):
					{
						ProtoBuf.ProtoWriter.WriteInt32(1, writer);
						continue;
					}
					case ((Corgi.CharacterType)2):
					{
						ProtoBuf.ProtoWriter.WriteInt32(2, writer);
						continue;
					}
					case ((Corgi.CharacterType)3):
					{
						ProtoBuf.ProtoWriter.WriteInt32(3, writer);
						continue;
					}
					case ((Corgi.CharacterType)4):
					{
						ProtoBuf.ProtoWriter.WriteInt32(4, writer);
						continue;
					}
					case ((Corgi.CharacterType)5):
					{
						ProtoBuf.ProtoWriter.WriteInt32(5, writer);
						continue;
					}
					case ((Corgi.CharacterType)6):
					{
						ProtoBuf.ProtoWriter.WriteInt32(6, writer);
						continue;
					}
					case ((Corgi.CharacterType)7):
					{
						ProtoBuf.ProtoWriter.WriteInt32(7, writer);
						continue;
					}
					case ((Corgi.CharacterType)8):
					{
						ProtoBuf.ProtoWriter.WriteInt32(8, writer);
						continue;
					}
					case ((Corgi.CharacterType)9):
					{
						ProtoBuf.ProtoWriter.WriteInt32(9, writer);
						continue;
					}
					case ((Corgi.CharacterType)10):
					{
						ProtoBuf.ProtoWriter.WriteInt32(10, writer);
						continue;
					}
					case ((Corgi.CharacterType)11):
					{
						ProtoBuf.ProtoWriter.WriteInt32(11, writer);
						continue;
					}
					case ((Corgi.CharacterType)12):
					{
						ProtoBuf.ProtoWriter.WriteInt32(12, writer);
						continue;
					}
					case ((Corgi.CharacterType)13):
					{
						ProtoBuf.ProtoWriter.WriteInt32(13, writer);
						continue;
					}
					case ((Corgi.CharacterType)14):
					{
						ProtoBuf.ProtoWriter.WriteInt32(14, writer);
						continue;
					}
					case ((Corgi.CharacterType)15):
					{
						ProtoBuf.ProtoWriter.WriteInt32(15, writer);
						continue;
					}
					case ((Corgi.CharacterType)16):
					{
						ProtoBuf.ProtoWriter.WriteInt32(16, writer);
						continue;
					}
					// 99 is accepted alongside 0 through 16. Values 17 to 98 fall to the default
					// branch and throw.
					case ((Corgi.CharacterType)99):
					{
						ProtoBuf.ProtoWriter.WriteInt32(99, writer);
						continue;
					}
					default:
					{
						// This throw happens after the field 14 header for this element has been
						// written, and after any earlier elements.
						ProtoBuf.ProtoWriter.ThrowEnumException(writer, characterValue);
						continue;
					}
				}
			}
		}
		int sellingPrice = obj.sellingPrice;
		if (sellingPrice != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(sellingPrice, writer);
		}
		string skillExpTable = obj.skillExpTable;
		// skillExpTable follows the iconName rule: it is skipped only when null.
		if (skillExpTable != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(skillExpTable, writer);
		}
		bool awakenable = obj.awakenable;
		if (awakenable)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(awakenable, writer);
		}
		int awakenCost = obj.awakenCost;
		if (awakenCost != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(awakenCost, writer);
		}
		int neededScrollCount = obj.neededScrollCount;
		// Field 19 is the last one written. No field 1 is ever emitted, and Read skips one if it
		// appears.
		if (neededScrollCount != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(neededScrollCount, writer);
		}
	}
	/// <summary>
	/// Fills obj from the reader's current message, or builds a new instance when obj is null, and
	/// returns it. Each field number selects one member. If a scalar field appears more than once,
	/// the last occurrence wins. List fields append to any list the object already has. The result
	/// is never null, even for an empty message.
	/// </summary>
	private static Corgi.Spec.SpecSkillScrollInfo Read(Corgi.Spec.SpecSkillScrollInfo obj, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		// ReadFieldHeader returns 0 or less at the end of the message or of the enclosing
		// sub-message, and that ends the loop.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 2:
				{
					// The instance is created lazily on the first field and passed to NoteObject
					// at once, so the reader records it before any member is set. Every case
					// repeats this guard because any field may come first.
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// The varint is checked against the known SkillType values. For example, 3
					// sets skillType to 3, while 9 throws through ThrowEnumException instead of
					// storing an undefined enum value. An explicit 0 is honoured here even though
					// Write never emits it.
					int value = reader.ReadInt32();
					switch (value)
					{
						case (int)((Corgi.SkillType)0):
						{
							obj.skillType = (Corgi.SkillType)0;
							break;
						}
						case (int)((Corgi.SkillType)1):
						{
							obj.skillType = (Corgi.SkillType)1;
							break;
						}
						case (int)((Corgi.SkillType)2):
						{
							obj.skillType = (Corgi.SkillType)2;
							break;
						}
						case (int)((Corgi.SkillType)3):
						{
							obj.skillType = (Corgi.SkillType)3;
							break;
						}
						case (int)((Corgi.SkillType)4):
						{
							obj.skillType = (Corgi.SkillType)4;
							break;
						}
						case (int)((Corgi.SkillType)5):
						{
							obj.skillType = (Corgi.SkillType)5;
							break;
						}
						case (int)((Corgi.SkillType)6):
						{
							obj.skillType = (Corgi.SkillType)6;
							break;
						}
						default:
						{
							reader.ThrowEnumException(typeof(Corgi.SkillType), value);
							break;
						}
					}
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// School is validated the same way, with values 0 through 9.
					int value = reader.ReadInt32();
					switch (value)
					{
						case (int)((Corgi.SkillSchoolType)0):
						{
							obj.school = (Corgi.SkillSchoolType)0;
							break;
						}
						case (int)((Corgi.SkillSchoolType)1):
						{
							obj.school = (Corgi.SkillSchoolType)1;
							break;
						}
						case (int)((Corgi.SkillSchoolType)2):
						{
							obj.school = (Corgi.SkillSchoolType)2;
							break;
						}
						case (int)((Corgi.SkillSchoolType)3):
						{
							obj.school = (Corgi.SkillSchoolType)3;
							break;
						}
						case (int)((Corgi.SkillSchoolType)4):
						{
							obj.school = (Corgi.SkillSchoolType)4;
							break;
						}
						case (int)((Corgi.SkillSchoolType)5):
						{
							obj.school = (Corgi.SkillSchoolType)5;
							break;
						}
						case (int)((Corgi.SkillSchoolType)6):
						{
							obj.school = (Corgi.SkillSchoolType)6;
							break;
						}
						case (int)((Corgi.SkillSchoolType)7):
						{
							obj.school = (Corgi.SkillSchoolType)7;
							break;
						}
						case (int)((Corgi.SkillSchoolType)8):
						{
							obj.school = (Corgi.SkillSchoolType)8;
							break;
						}
						case (int)((Corgi.SkillSchoolType)9):
						{
							obj.school = (Corgi.SkillSchoolType)9;
							break;
						}
						default:
						{
							reader.ThrowEnumException(typeof(Corgi.SkillSchoolType), value);
							break;
						}
					}
					break;
				}
				case 4:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// A null result leaves iconName as it was; any string that is read replaces
					// the current value.
					string iconName = reader.ReadString();
					if (iconName != null)
					{
						obj.iconName = iconName;
					}
					break;
				}
				case 5:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// Scalars are assigned as soon as they are read. If field 5 appears twice, the
					// second value replaces the first.
					long baseSkillCode = reader.ReadInt64();
					obj.baseSkillCode = baseSkillCode;
					break;
				}
				case 6:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int skillGrade = reader.ReadInt32();
					obj.skillGrade = skillGrade;
					break;
				}
				// A false read here does overwrite the member, even though Write never produces a
				// false.
				case 7:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					bool maxSkillGrade = reader.ReadBoolean();
					obj.maxSkillGrade = maxSkillGrade;
					break;
				}
				case 8:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int enhanceCost = reader.ReadInt32();
					obj.enhanceCost = enhanceCost;
					break;
				}
				case 9:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// The object's existing list is kept and appended to, so reading into a
					// pre-filled object merges the elements. replacement remembers the original
					// reference so the code can later decide whether the member needs to be
					// assigned.
					System.Collections.Generic.List<long> list = obj.enhancerCodes;
					System.Collections.Generic.List<long> replacement = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<long>();
					}
					// Both list encodings are accepted. A varint wire type means one element per
					// header, while the length-delimited String wire type means the packed form.
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						// The field number is saved so TryReadFieldHeader can consume the headers
						// of field 9 that follow directly and keep reading. It stops at the first
						// header of a different field, which the outer loop then handles. For
						// example, field 9 = 5, field 9 = 6, field 10 = 1 gives [5, 6] here and
						// leaves field 10 for the outer switch.
						int field = reader.FieldNumber;
						do
						{
							list.Add(reader.ReadInt64());
						}
						while (reader.TryReadFieldHeader(field));
					}
					else
					{
						// In the packed form, StartSubItem reads the length prefix, HasSubValue
						// reports whether varints remain inside that region, and EndSubItem closes
						// it. Each StartSubItem must be matched by EndSubItem with its token
						// before the outer loop reads another header.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							list.Add(reader.ReadInt64());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					// If the member's own list was appended to, replacement becomes null and no
					// assignment is needed. Only a newly created list is stored back on obj.
					replacement = object.ReferenceEquals(replacement, list) ? null : list;
					if (replacement != null)
					{
						obj.enhancerCodes = replacement;
					}
					break;
				}
				case 10:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// Field 10 follows the same list scheme with int elements, in either the
					// packed or the unpacked form.
					System.Collections.Generic.List<int> list = obj.enhancerCount;
					System.Collections.Generic.List<int> replacement = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<int>();
					}
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int field = reader.FieldNumber;
						do
						{
							list.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(field));
					}
					else
					{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							list.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					replacement = object.ReferenceEquals(replacement, list) ? null : list;
					if (replacement != null)
					{
						obj.enhancerCount = replacement;
					}
					break;
				}
				case 11:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int maxSkillLevel = reader.ReadInt32();
					obj.maxSkillLevel = maxSkillLevel;
					break;
				}
				case 12:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int materialExp = reader.ReadInt32();
					obj.materialExp = materialExp;
					break;
				}
				case 13:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					bool inscribable = reader.ReadBoolean();
					obj.inscribable = inscribable;
					break;
				}
				case 14:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// Field 14 merges into enableChar like the other lists, but each element
					// passes the CharacterType check before it is added.
					System.Collections.Generic.List<Corgi.CharacterType> list = obj.enableChar;
					System.Collections.Generic.List<Corgi.CharacterType> replacement = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<Corgi.CharacterType>();
					}
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int field = reader.FieldNumber;
						do
						{
							System.Collections.Generic.List<Corgi.CharacterType> target = list;
							// Valid values are 0 through 16 and 99. For example, 5 appends
							// CharacterType 5, while 17 throws and ends the whole read.
							int value = reader.ReadInt32();
							switch (value)
							{
								case (int)((Corgi.CharacterType)0):
								{
									target.Add((Corgi.CharacterType)0);
									break;
								}
								case (int)((Corgi.CharacterType)1):
								{
									target.Add((Corgi.CharacterType)1);
									break;
								}
								case (int)((Corgi.CharacterType)2):
								{
									target.Add((Corgi.CharacterType)2);
									break;
								}
								case (int)((Corgi.CharacterType)3):
								{
									target.Add((Corgi.CharacterType)3);
									break;
								}
								case (int)((Corgi.CharacterType)4):
								{
									target.Add((Corgi.CharacterType)4);
									break;
								}
								case (int)((Corgi.CharacterType)5):
								{
									target.Add((Corgi.CharacterType)5);
									break;
								}
								case (int)((Corgi.CharacterType)6):
								{
									target.Add((Corgi.CharacterType)6);
									break;
								}
								case (int)((Corgi.CharacterType)7):
								{
									target.Add((Corgi.CharacterType)7);
									break;
								}
								case (int)((Corgi.CharacterType)8):
								{
									target.Add((Corgi.CharacterType)8);
									break;
								}
								case (int)((Corgi.CharacterType)9):
								{
									target.Add((Corgi.CharacterType)9);
									break;
								}
								case (int)((Corgi.CharacterType)10):
								{
									target.Add((Corgi.CharacterType)10);
									break;
								}
								case (int)((Corgi.CharacterType)11):
								{
									target.Add((Corgi.CharacterType)11);
									break;
								}
								case (int)((Corgi.CharacterType)12):
								{
									target.Add((Corgi.CharacterType)12);
									break;
								}
								case (int)((Corgi.CharacterType)13):
								{
									target.Add((Corgi.CharacterType)13);
									break;
								}
								case (int)((Corgi.CharacterType)14):
								{
									target.Add((Corgi.CharacterType)14);
									break;
								}
								case (int)((Corgi.CharacterType)15):
								{
									target.Add((Corgi.CharacterType)15);
									break;
								}
								case (int)((Corgi.CharacterType)16):
								{
									target.Add((Corgi.CharacterType)16);
									break;
								}
								case (int)((Corgi.CharacterType)99):
								{
									target.Add((Corgi.CharacterType)99);
									break;
								}
								default:
								{
									reader.ThrowEnumException(typeof(Corgi.CharacterType), value);
									break;
								}
							}
						}
						while (reader.TryReadFieldHeader(field));
					}
					else
					{
						// The packed branch runs the same per-element check, but inside the
						// length-delimited region.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							System.Collections.Generic.List<Corgi.CharacterType> target = list;
							int value = reader.ReadInt32();
							switch (value)
							{
								case (int)((Corgi.CharacterType)0):
								{
									target.Add((Corgi.CharacterType)0);
									break;
								}
								case (int)((Corgi.CharacterType)1):
								{
									target.Add((Corgi.CharacterType)1);
									break;
								}
								case (int)((Corgi.CharacterType)2):
								{
									target.Add((Corgi.CharacterType)2);
									break;
								}
								case (int)((Corgi.CharacterType)3):
								{
									target.Add((Corgi.CharacterType)3);
									break;
								}
								case (int)((Corgi.CharacterType)4):
								{
									target.Add((Corgi.CharacterType)4);
									break;
								}
								case (int)((Corgi.CharacterType)5):
								{
									target.Add((Corgi.CharacterType)5);
									break;
								}
								case (int)((Corgi.CharacterType)6):
								{
									target.Add((Corgi.CharacterType)6);
									break;
								}
								case (int)((Corgi.CharacterType)7):
								{
									target.Add((Corgi.CharacterType)7);
									break;
								}
								case (int)((Corgi.CharacterType)8):
								{
									target.Add((Corgi.CharacterType)8);
									break;
								}
								case (int)((Corgi.CharacterType)9):
								{
									target.Add((Corgi.CharacterType)9);
									break;
								}
								case (int)((Corgi.CharacterType)10):
								{
									target.Add((Corgi.CharacterType)10);
									break;
								}
								case (int)((Corgi.CharacterType)11):
								{
									target.Add((Corgi.CharacterType)11);
									break;
								}
								case (int)((Corgi.CharacterType)12):
								{
									target.Add((Corgi.CharacterType)12);
									break;
								}
								case (int)((Corgi.CharacterType)13):
								{
									target.Add((Corgi.CharacterType)13);
									break;
								}
								case (int)((Corgi.CharacterType)14):
								{
									target.Add((Corgi.CharacterType)14);
									break;
								}
								case (int)((Corgi.CharacterType)15):
								{
									target.Add((Corgi.CharacterType)15);
									break;
								}
								case (int)((Corgi.CharacterType)16):
								{
									target.Add((Corgi.CharacterType)16);
									break;
								}
								case (int)((Corgi.CharacterType)99):
								{
									target.Add((Corgi.CharacterType)99);
									break;
								}
								default:
								{
									reader.ThrowEnumException(typeof(Corgi.CharacterType), value);
									break;
								}
							}
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					replacement = object.ReferenceEquals(replacement, list) ? null : list;
					if (replacement != null)
					{
						obj.enableChar = replacement;
					}
					break;
				}
				case 15:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int sellingPrice = reader.ReadInt32();
					obj.sellingPrice = sellingPrice;
					break;
				}
				case 16:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// skillExpTable is read like iconName: only a non-null string replaces the
					// current value.
					string skillExpTable = reader.ReadString();
					if (skillExpTable != null)
					{
						obj.skillExpTable = skillExpTable;
					}
					break;
				}
				case 17:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					bool awakenable = reader.ReadBoolean();
					obj.awakenable = awakenable;
					break;
				}
				case 18:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int awakenCost = reader.ReadInt32();
					obj.awakenCost = awakenCost;
					break;
				}
				case 19:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					int neededScrollCount = reader.ReadInt32();
					obj.neededScrollCount = neededScrollCount;
					break;
				}
				// Any other field number, including 1 and any number above 19, is passed to
				// SkipField, which steps over it according to its wire type. A message that
				// carries extra fields therefore still reads.
				default:
				{
					if (obj == null)
					{
						obj = new Corgi.Spec.SpecSkillScrollInfo();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					reader.SkipField();
					break;
				}
			}
		}
		// An empty message never enters the switch, so the instance is created here instead; that
		// is why callers always get a non-null object.
		if (obj == null)
		{
			obj = new Corgi.Spec.SpecSkillScrollInfo();
			ProtoBuf.ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}
}
