/*
 * Turns one SpecCharacterInfo into protobuf wire bytes by pushing its fields through ProtoWriter
 * into dest, in ascending field-number order from 2 to 24. Single values are written only when
 * they differ from a default: strings are skipped when null, numbers when zero, charType when
 * None, and type when Tank. Each list element gets its own field header, so repeated fields are
 * unpacked. Enum values are mapped to fixed wire numbers by comparing against each named member,
 * and a value matching no member goes to ThrowEnumException. JSONObject list elements are framed
 * with StartSubItem and EndSubItem around a call to the JSONObject overload of Write in this same
 * class, which nests their bytes as length-delimited sub-messages.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Writes obj's fields straight into dest, with no buffering or state of its own. Because
	/// obj.GetType() is called before anything else, a null obj fails at once with a
	/// NullReferenceException and nothing is written. Field number 1 is never emitted by this
	/// method, so the numbering here starts at 2.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecCharacterInfo obj, global::ProtoBuf.ProtoWriter dest)
	{
		// The check compares exact runtime types, not assignability. Any instance of a class
		// derived from SpecCharacterInfo goes to ThrowUnexpectedSubtype rather than being written
		// with only the fields listed below.
		Type type = obj.GetType();
		bool flag = type != typeof(global::Corgi.Spec.SpecCharacterInfo);
		if (flag)
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecCharacterInfo), obj.GetType());
		}
		// A null string means the field is absent and writes nothing. An empty string is not null,
		// so it is still written as a header plus a zero length. For example, name = "" yields tag
		// (2 << 3) | 2 = 18, then a length byte of 0.
		string name = obj.name;
		bool flag2 = name != null;
		if (flag2)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(name, dest);
		}
		// Same null-means-absent rule as name. Here the tag is (3 << 3) | 2 = 26, followed by the
		// length-prefixed text of modelName.
		string modelName = obj.modelName;
		bool flag3 = modelName != null;
		if (flag3)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(modelName, dest);
		}
		// None is treated as the default and is omitted. Records with no field 4 must therefore
		// load back as None.
		global::Corgi.CharacterType charType = obj.charType;
		// When present, the field 4 tag is (4 << 3) | 0 = 32, which fits in one byte. The chosen
		// wire number follows it as a varint.
		bool flag4 = charType != global::Corgi.CharacterType.None;
		if (flag4)
		{
			// The header goes out before the value is matched. If charType turns out to be a value
			// with no named member, ThrowEnumException fires after these header bytes are already
			// in dest.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			bool flag5 = charType == global::Corgi.CharacterType.None;
			if (flag5)
			{
				// Inside the outer check, charType can no longer be None, so this branch does
				// not run.
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			}
			else
			{
				// The chain compares against named members, not their numeric values, so the wire
				// number depends only on which member matches. Guardian through Monk map to 1
				// through 16 in the order tested. For example, Wizard writes 3 as one varint byte,
				// so the field costs two bytes in total.
				bool flag6 = charType == global::Corgi.CharacterType.Guardian;
				if (flag6)
				{
					global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				}
				else
				{
					bool flag7 = charType == global::Corgi.CharacterType.Assassin;
					if (flag7)
					{
						global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
					}
					else
					{
						bool flag8 = charType == global::Corgi.CharacterType.Wizard;
						if (flag8)
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
						}
						else
						{
							bool flag9 = charType == global::Corgi.CharacterType.Cleric;
							if (flag9)
							{
								global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
							}
							else
							{
								bool flag10 = charType == global::Corgi.CharacterType.Ranger;
								if (flag10)
								{
									global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
								}
								else
								{
									bool flag11 = charType == global::Corgi.CharacterType.Druid;
									if (flag11)
									{
										global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
									}
									else
									{
										bool flag12 = charType == global::Corgi.CharacterType.Paladin;
										if (flag12)
										{
											global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
										}
										else
										{
											bool flag13 = charType == global::Corgi.CharacterType.Berserker;
											if (flag13)
											{
												global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
											}
											else
											{
												bool flag14 = charType == global::Corgi.CharacterType.Reaver;
												if (flag14)
												{
													global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
												}
												else
												{
													bool flag15 = charType == global::Corgi.CharacterType.Warlock;
													if (flag15)
													{
														global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
													}
													else
													{
														bool flag16 = charType == global::Corgi.CharacterType.Illusionist;
														if (flag16)
														{
															global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
														}
														else
														{
															bool flag17 = charType == global::Corgi.CharacterType.Mystic;
															if (flag17)
															{
																global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
															}
															else
															{
																bool flag18 = charType == global::Corgi.CharacterType.Brigand;
																if (flag18)
																{
																	global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
																}
																else
																{
																	bool flag19 = charType == global::Corgi.CharacterType.Bard;
																	if (flag19)
																	{
																		global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
																	}
																	else
																	{
																		bool flag20 = charType == global::Corgi.CharacterType.Defiler;
																		if (flag20)
																		{
																			global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
																		}
																		else
																		{
																			bool flag21 = charType == global::Corgi.CharacterType.Monk;
																			if (flag21)
																			{
																				global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
																			}
																			else
																			{
																				bool flag22 = charType == global::Corgi.CharacterType.All;
																				if (flag22)
																				{
																					// All maps to 99, not 17. Wire values 17
																					// to 98 are unused for this field. 99 is below 128,
																					// so it still takes a single varint byte.
																					global::ProtoBuf.ProtoWriter.WriteInt32(99, dest);
																				}
																				else
																				{
																					// This is reached by any charType that equals none
																					// of None, Guardian through Monk, or All. An example
																					// is an integer cast to CharacterType that no member
																					// carries.
																					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, charType);
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Field 5 follows the same null-means-absent rule, with tag (5 << 3) | 2 = 42 and then the
		// length-prefixed combatModel text.
		string combatModel = obj.combatModel;
		bool flag23 = combatModel != null;
		if (flag23)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(combatModel, dest);
		}
		// Field 6 uses tag (6 << 3) | 2 = 50. A null portrait writes nothing, and an empty one
		// writes the tag and a zero length.
		string portrait = obj.portrait;
		bool flag24 = portrait != null;
		if (flag24)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(portrait, dest);
		}
		// Tank is the default that gets omitted, unlike charType, where None is the default.
		global::Corgi.CharRoleType type2 = obj.type;
		// Field 7 carries a Variant tag of (7 << 3) | 0 = 56. The value comes from the chain
		// below: None goes to -1, and Dealer, Heal and Support go to 1, 2 and 3.
		bool flag25 = type2 != global::Corgi.CharRoleType.Tank;
		if (flag25)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			// None is tested before anything else, so it is the only role mapped to a negative
			// number. Every other role that passes the outer check gets a small positive value.
			bool flag26 = type2 == global::Corgi.CharRoleType.None;
			if (flag26)
			{
				// None is sent as -1. WriteInt32 sign-extends negatives to 64 bits, so this
				// value takes ten varint bytes on the wire.
				global::ProtoBuf.ProtoWriter.WriteInt32(-1, dest);
			}
			else
			{
				// Inside the outer check, type2 can no longer be Tank, so this branch does not
				// run.
				bool flag27 = type2 == global::Corgi.CharRoleType.Tank;
				if (flag27)
				{
					global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				}
				else
				{
					// As with charType, the match is by member, not numeric value. For example,
					// Heal writes tag 56 and then 2, two bytes in all.
					bool flag28 = type2 == global::Corgi.CharRoleType.Dealer;
					if (flag28)
					{
						global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
					}
					else
					{
						bool flag29 = type2 == global::Corgi.CharRoleType.Heal;
						if (flag29)
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
						}
						else
						{
							bool flag30 = type2 == global::Corgi.CharRoleType.Support;
							if (flag30)
							{
								global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
							}
							else
							{
								// Any role that is not None, Tank, Dealer, Heal or Support ends
								// here, after the field 7 header has already been written.
								global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, type2);
							}
						}
					}
				}
			}
		}
		// A null list and an empty list both write nothing, so a reader cannot tell them apart.
		// Each element gets its own field 8 header, tag (8 << 3) | 0 = 64. For example, the list
		// {5, 7} becomes the bytes 64, 5, 64, 7. Elements are written in list order, duplicates
		// included.
		global::System.Collections.Generic.List<long> characterPassive = obj.characterPassive;
		bool flag31 = characterPassive != null;
		if (flag31)
		{
			foreach (long value in characterPassive)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(value, dest);
			}
		}
		// Each element of this list becomes its own field 9 entry, tag (9 << 3) | 0 = 72, carrying
		// a mapped stat number. There is no default to skip here, so an element equal to
		// StatType.All is still written, with value 0.
		global::System.Collections.Generic.List<global::Corgi.StatType> passiveEnhanceStat = obj.passiveEnhanceStat;
		bool flag32 = passiveEnhanceStat != null;
		if (flag32)
		{
			global::System.Collections.Generic.List<global::Corgi.StatType> list = passiveEnhanceStat;
			foreach (global::Corgi.StatType statType in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
				global::Corgi.StatType statType2 = statType;
				// StatType.All maps to 0 here, while CharacterType.All maps to 99 above, so the
				// two All members do not share a wire number. The remaining stats map to 1 through
				// 39 in the order tested. For example, Armor writes tag 72 and then 8.
				bool flag33 = statType2 == global::Corgi.StatType.All;
				if (flag33)
				{
					global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				}
				else
				{
					bool flag34 = statType2 == global::Corgi.StatType.CurHP;
					if (flag34)
					{
						global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
					}
					else
					{
						bool flag35 = statType2 == global::Corgi.StatType.MaxHP;
						if (flag35)
						{
							global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
						}
						else
						{
							bool flag36 = statType2 == global::Corgi.StatType.CurPower;
							if (flag36)
							{
								global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
							}
							else
							{
								bool flag37 = statType2 == global::Corgi.StatType.MaxPower;
								if (flag37)
								{
									global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
								}
								else
								{
									bool flag38 = statType2 == global::Corgi.StatType.HPRegen;
									if (flag38)
									{
										global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
									}
									else
									{
										bool flag39 = statType2 == global::Corgi.StatType.Initiative;
										if (flag39)
										{
											global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
										}
										else
										{
											bool flag40 = statType2 == global::Corgi.StatType.AttackPower;
											if (flag40)
											{
												global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
											}
											else
											{
												bool flag41 = statType2 == global::Corgi.StatType.Armor;
												if (flag41)
												{
													global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
												}
												else
												{
													bool flag42 = statType2 == global::Corgi.StatType.SpellPower;
													if (flag42)
													{
														global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
													}
													else
													{
														bool flag43 = statType2 == global::Corgi.StatType.SpellResist;
														if (flag43)
														{
															global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
														}
														else
														{
															bool flag44 = statType2 == global::Corgi.StatType.CritRating;
															if (flag44)
															{
																global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
															}
															else
															{
																bool flag45 = statType2 == global::Corgi.StatType.CritModifier;
																if (flag45)
																{
																	global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
																}
																else
																{
																	bool flag46 = statType2 == global::Corgi.StatType.LuckRating;
																	if (flag46)
																	{
																		global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
																	}
																	else
																	{
																		bool flag47 = statType2 == global::Corgi.StatType.PowerRegen;
																		if (flag47)
																		{
																			global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
																		}
																		else
																		{
																			bool flag48 = statType2 == global::Corgi.StatType.Dodge;
																			if (flag48)
																			{
																				global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
																			}
																			else
																			{
																				bool flag49 = statType2 == global::Corgi.StatType.HigherPower;
																				if (flag49)
																				{
																					global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
																				}
																				else
																				{
																					bool flag50 = statType2 == global::Corgi.StatType.BitterRating;
																					if (flag50)
																					{
																						global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
																					}
																					else
																					{
																						bool flag51 = statType2 == global::Corgi.StatType.CounterRating;
																						if (flag51)
																						{
																							global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
																						}
																						else
																						{
																							bool flag52 = statType2 == global::Corgi.StatType.PhysicalPenetrate;
																							if (flag52)
																							{
																								global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
																							}
																							else
																							{
																								bool flag53 = statType2 == global::Corgi.StatType.MagicalPenetrate;
																								if (flag53)
																								{
																									global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
																								}
																								else
																								{
																									bool flag54 = statType2 == global::Corgi.StatType.ParryRating;
																									if (flag54)
																									{
																										global::ProtoBuf.ProtoWriter.WriteInt32(21, dest);
																									}
																									else
																									{
																										bool flag55 = statType2 == global::Corgi.StatType.PhysicalMastery;
																										if (flag55)
																										{
																											global::ProtoBuf.ProtoWriter.WriteInt32(22, dest);
																										}
																										else
																										{
																											bool flag56 = statType2 == global::Corgi.StatType.ElementalMastery;
																											if (flag56)
																											{
																												global::ProtoBuf.ProtoWriter.WriteInt32(23, dest);
																											}
																											else
																											{
																												bool flag57 = statType2 == global::Corgi.StatType.MarksmanshipMastery;
																												if (flag57)
																												{
																													global::ProtoBuf.ProtoWriter.WriteInt32(24, dest);
																												}
																												else
																												{
																													bool flag58 = statType2 == global::Corgi.StatType.NatureMastery;
																													if (flag58)
																													{
																														global::ProtoBuf.ProtoWriter.WriteInt32(25, dest);
																													}
																													else
																													{
																														bool flag59 = statType2 == global::Corgi.StatType.ShadowMastery;
																														if (flag59)
																														{
																															global::ProtoBuf.ProtoWriter.WriteInt32(26, dest);
																														}
																														else
																														{
																															bool flag60 = statType2 == global::Corgi.StatType.HolyMastery;
																															if (flag60)
																															{
																																global::ProtoBuf.ProtoWriter.WriteInt32(27, dest);
																															}
																															else
																															{
																																bool flag61 = statType2 == global::Corgi.StatType.PrimalMastery;
																																if (flag61)
																																{
																																	global::ProtoBuf.ProtoWriter.WriteInt32(28, dest);
																																}
																																else
																																{
																																	bool flag62 = statType2 == global::Corgi.StatType.SpritMastery;
																																	if (flag62)
																																	{
																																		global::ProtoBuf.ProtoWriter.WriteInt32(29, dest);
																																	}
																																	else
																																	{
																																		bool flag63 = statType2 == global::Corgi.StatType.PowerConsumption;
																																		if (flag63)
																																		{
																																			global::ProtoBuf.ProtoWriter.WriteInt32(30, dest);
																																		}
																																		else
																																		{
																																			bool flag64 = statType2 == global::Corgi.StatType.Toughness;
																																			if (flag64)
																																			{
																																				global::ProtoBuf.ProtoWriter.WriteInt32(31, dest);
																																			}
																																			else
																																			{
																																				bool flag65 = statType2 == global::Corgi.StatType.MezResist;
																																				if (flag65)
																																				{
																																					global::ProtoBuf.ProtoWriter.WriteInt32(32, dest);
																																				}
																																				else
																																				{
																																					bool flag66 = statType2 == global::Corgi.StatType.ParryModifier;
																																					if (flag66)
																																					{
																																						global::ProtoBuf.ProtoWriter.WriteInt32(33, dest);
																																					}
																																					else
																																					{
																																						bool flag67 = statType2 == global::Corgi.StatType.MaxHpPercent;
																																						if (flag67)
																																						{
																																							global::ProtoBuf.ProtoWriter.WriteInt32(34, dest);
																																						}
																																						else
																																						{
																																							bool flag68 = statType2 == global::Corgi.StatType.MaxPowerPercent;
																																							if (flag68)
																																							{
																																								global::ProtoBuf.ProtoWriter.WriteInt32(35, dest);
																																							}
																																							else
																																							{
																																								bool flag69 = statType2 == global::Corgi.StatType.PowerRegenPercent;
																																								if (flag69)
																																								{
																																									global::ProtoBuf.ProtoWriter.WriteInt32(36, dest);
																																								}
																																								else
																																								{
																																									bool flag70 = statType2 == global::Corgi.StatType.AttackModifier;
																																									if (flag70)
																																									{
																																										global::ProtoBuf.ProtoWriter.WriteInt32(37, dest);
																																									}
																																									else
																																									{
																																										bool flag71 = statType2 == global::Corgi.StatType.EnhanceEarningGold;
																																										if (flag71)
																																										{
																																											global::ProtoBuf.ProtoWriter.WriteInt32(38, dest);
																																										}
																																										else
																																										{
																																											bool flag72 = statType2 == global::Corgi.StatType.EnhanceEarningExp;
																																											if (flag72)
																																											{
																																												global::ProtoBuf.ProtoWriter.WriteInt32(39, dest);
																																											}
																																											else
																																											{
																																												// An unmatched stat throws partway through the list.
																																												// By then, dest already holds the earlier elements
																																												// of the list and this element's field 9 header.
																																												global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, statType);
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Unlike the single int fields further down, zero elements are not skipped. Each value is
		// written under its own field 10 header, so a list such as {0, 0} produces two entries.
		global::System.Collections.Generic.List<int> passiveEnhanceStatPercent = obj.passiveEnhanceStatPercent;
		bool flag73 = passiveEnhanceStatPercent != null;
		if (flag73)
		{
			foreach (int value2 in passiveEnhanceStatPercent)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
			}
		}
		// Each element goes under its own field 11 header, tag 88, in list order. A null or empty
		// list emits nothing.
		global::System.Collections.Generic.List<int> passiveOpenGrade = obj.passiveOpenGrade;
		bool flag74 = passiveOpenGrade != null;
		if (flag74)
		{
			foreach (int value3 in passiveOpenGrade)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(value3, dest);
			}
		}
		// Each element goes under its own field 12 header, tag 96, using the same unpacked,
		// one-header-per-element layout as the other int lists.
		global::System.Collections.Generic.List<int> gradeReqLevel = obj.gradeReqLevel;
		bool flag75 = gradeReqLevel != null;
		if (flag75)
		{
			foreach (int value4 in gradeReqLevel)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(value4, dest);
			}
		}
		// Each JSONObject is written as a length-delimited sub-message under field 13.
		// StartSubItem opens the nested region and returns a token, the JSONObject overload of
		// Write fills it, and EndSubItem with that same token closes it and settles its length.
		// The three calls must stay paired and in this order for each element, or the framing of
		// everything after it is wrong.
		global::System.Collections.Generic.List<global::JSONObject> gradeReqSkill = obj.gradeReqSkill;
		bool flag76 = gradeReqSkill != null;
		if (flag76)
		{
			foreach (global::JSONObject jsonobject in gradeReqSkill)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(jsonobject, dest);
				global::CorgiSpecSerializer.Write(jsonobject, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		// Field 14 ints go one header per element, tag 112, and zero values are still written.
		global::System.Collections.Generic.List<int> upgradeGold = obj.upgradeGold;
		bool flag77 = upgradeGold != null;
		if (flag77)
		{
			foreach (int value5 in upgradeGold)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(value5, dest);
			}
		}
		// Field 15 uses the same sub-item framing as field 13. Each upgradeItem element is opened
		// with StartSubItem, filled by the JSONObject overload of Write, and closed with its own
		// token.
		global::System.Collections.Generic.List<global::JSONObject> upgradeItem = obj.upgradeItem;
		bool flag78 = upgradeItem != null;
		if (flag78)
		{
			foreach (global::JSONObject jsonobject2 in upgradeItem)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(jsonobject2, dest);
				global::CorgiSpecSerializer.Write(jsonobject2, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
			}
		}
		// A zero value is omitted, so a reader that finds no field 16 sees the same 0. From field
		// 16 on, the tag no longer fits in one byte: (16 << 3) | 0 = 128 encodes as the two varint
		// bytes 0x80 0x01.
		long normalAttack = obj.normalAttack;
		bool flag79 = normalAttack != 0L;
		if (flag79)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt64(normalAttack, dest);
		}
		// Field 17 writes one two-byte tag per element, since (17 << 3) | 0 = 136, followed by the
		// element as an Int64 varint.
		global::System.Collections.Generic.List<long> skillSlots = obj.skillSlots;
		bool flag80 = skillSlots != null;
		if (flag80)
		{
			foreach (long value6 in skillSlots)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(value6, dest);
			}
		}
		// Field 18 follows the same per-element layout as skillSlots, with tag (18 << 3) | 0 = 144
		// written before every value.
		global::System.Collections.Generic.List<long> equipmentSlots = obj.equipmentSlots;
		bool flag81 = equipmentSlots != null;
		if (flag81)
		{
			foreach (long value7 in equipmentSlots)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(value7, dest);
			}
		}
		// A level of 0 is omitted, like the other single numbers. Any other value, negative
		// included, goes out under field 19.
		int level = obj.level;
		bool flag82 = level != 0;
		if (flag82)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(level, dest);
		}
		// Each string goes under its own field 20 header, tag 162 (two varint bytes), as a
		// length-prefixed value. The list-level null check only covers the list itself, not its
		// elements.
		global::System.Collections.Generic.List<string> enhanceableStat = obj.enhanceableStat;
		bool flag83 = enhanceableStat != null;
		if (flag83)
		{
			foreach (string value8 in enhanceableStat)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(value8, dest);
			}
		}
		// A modelIndex of 0 is left out. Any other value is written under field 21 with
		// WriteInt32.
		int modelIndex = obj.modelIndex;
		bool flag84 = modelIndex != 0;
		if (flag84)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(modelIndex, dest);
		}
		// Field 22 writes every element, zero included, each under its own header with WriteInt64.
		global::System.Collections.Generic.List<long> characterGuildBuff = obj.characterGuildBuff;
		bool flag85 = characterGuildBuff != null;
		if (flag85)
		{
			foreach (long value9 in characterGuildBuff)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(value9, dest);
			}
		}
		// A bitterAttack of 0 is skipped. Any other value goes under field 23 as an Int64 varint.
		long bitterAttack = obj.bitterAttack;
		bool flag86 = bitterAttack != 0L;
		if (flag86)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt64(bitterAttack, dest);
		}
		// Field 24 is the last one written, and a zero counterAttack is left out. Once it is
		// written, the method returns with dest positioned after the final byte of this record.
		long counterAttack = obj.counterAttack;
		bool flag87 = counterAttack != 0L;
		if (flag87)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt64(counterAttack, dest);
		}
	}
}
