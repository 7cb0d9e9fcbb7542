/*
 * Maps Corgi enums to and from fixed protobuf varint numbers for the CorgiSpecSerializer type
 * model. Each writer emits field 1 with the varint wire type, compares the value against named
 * members in a fixed order and writes that member's number. Each reader reads only the number and
 * walks the same order back to a member. A writer and reader for one enum share no state, only a
 * numbering table kept in step by hand, so both sides must change together. Any value without a
 * pair, on either side, ends in ThrowEnumException rather than a fallback value.
 */
using Corgi;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Turns the wire number back into an ActionType. The reader must already sit just past the
	/// field header, because this method reads only the value. Each wire number is fixed to one
	/// member by name, not by the enum's declared value, so data written earlier still loads if the
	/// enum is reordered.
	/// </summary>
	private static global::Corgi.ActionType Read(global::Corgi.ActionType _, global::ProtoBuf.ProtoReader source)
	{
		// This default is never returned for bad input, because ThrowEnumException throws. It only
		// satisfies definite assignment.
		global::Corgi.ActionType result = default(global::Corgi.ActionType);
		// Wire numbers run 0 to 5. Any other number, including a negative one, ends in
		// ThrowEnumException.
		int num = source.ReadInt32();
		// The tests run in ascending order, so a number is matched after at most six comparisons.
		// For example, a stored 3 fails the tests for 0, 1 and 2 and then sets Attack.
		if (num == 0)
		{
			// Wire 0 maps to None, so an explicitly written 0 comes back as None. The method never
			// leaves the default value in place for this case.
			result = global::Corgi.ActionType.None;
		}
		else
		{
			if (num == 1)
			{
				// Hold is paired with 1. The pairing depends only on this branch, not on Hold's
				// position in the enum declaration.
				result = global::Corgi.ActionType.Hold;
			}
			else
			{
				if (num == 2)
				{
					// Skip is paired with 2. Swapping this with the Hold branch would silently
					// exchange the two actions in all stored data.
					result = global::Corgi.ActionType.Skip;
				}
				else
				{
					if (num == 3)
					{
						// Attack is paired with 3.
						result = global::Corgi.ActionType.Attack;
					}
					else
					{
						if (num == 4)
						{
							// Skill is paired with 4.
							result = global::Corgi.ActionType.Skill;
						}
						else
						{
							if (num == 5)
							{
								// SkillInst, at 5, is the highest ActionType number. A new member
								// needs the next number, 6, added as another branch before the
								// throw.
								result = global::Corgi.ActionType.SkillInst;
							}
							else
							{
								// An unknown number means the data holds a member this build does
								// not know, so reading stops rather than guessing a value.
								source.ThrowEnumException(typeof(global::Corgi.ActionType), num);
							}
						}
					}
				}
			}
		}
		// The method reaches this return only after a branch has assigned a named member.
		return result;
	}

	/// <summary>
	/// Writes an ActionActivateType as field 1 followed by its wire number. The numbers 0 to 6 are
	/// part of the stored format: changing or reusing one makes old data load as a different
	/// activation mode.
	/// </summary>
	private static void Write(global::Corgi.ActionActivateType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header goes out before the value is checked, so a value with no mapping leaves a
		// header with no value in the stream before the throw. The stream should be thrown away
		// when this fails.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// Matching by member rather than by casting keeps the wire number independent of the
		// enum's declared numbering.
		if (value == global::Corgi.ActionActivateType.None)
		{
			// None is paired with 0, and the ActionActivateType reader turns 0 back into None, so
			// this pair round-trips unchanged.
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			// Active is paired with 1. The comparisons are ordinary enum equality, so each branch
			// matches exactly one member.
			if (value == global::Corgi.ActionActivateType.Active)
			{
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				// Passive is paired with 2.
				if (value == global::Corgi.ActionActivateType.Passive)
				{
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					// Toggle is paired with 3.
					if (value == global::Corgi.ActionActivateType.Toggle)
					{
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						// Channeling is paired with 4.
						if (value == global::Corgi.ActionActivateType.Channeling)
						{
							ProtoWriter.WriteInt32(4, dest);
						}
						else
						{
							// Blank5 is written as 5. The wire number matches the digit in this
							// name only by coincidence of position.
							if (value == global::Corgi.ActionActivateType.Blank5)
							{
								ProtoWriter.WriteInt32(5, dest);
							}
							else
							{
								// Blank10 is written as 6, not 10. The wire number comes from this
								// branch's place in the chain, and the reader turns 6 back into
								// Blank10.
								if (value == global::Corgi.ActionActivateType.Blank10)
								{
									ProtoWriter.WriteInt32(6, dest);
								}
								else
								{
									// Reached only by a value outside the named members, such as
									// an integer cast to the enum. Writing it would produce data
									// that the matching Read rejects.
									ProtoWriter.ThrowEnumException(dest, (object)value);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The counterpart of the ActionActivateType writer. The number-to-member pairs must stay in
	/// step with that method, or a round trip changes the value.
	/// </summary>
	private static global::Corgi.ActionActivateType Read(global::Corgi.ActionActivateType _, global::ProtoBuf.ProtoReader source)
	{
		// This initializer is needed only because, on the throw path, the compiler cannot see that
		// result goes unused.
		global::Corgi.ActionActivateType result = default(global::Corgi.ActionActivateType);
		// Only 0 to 6 are accepted. For example, 6 comes back as Blank10, and 7 throws.
		int num = source.ReadInt32();
		// The tests follow the writer's order. For example, a stored 4 fails the first four tests
		// and returns Channeling.
		if (num == 0)
		{
			result = global::Corgi.ActionActivateType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActionActivateType.Active;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActionActivateType.Passive;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActionActivateType.Toggle;
					}
					else
					{
						if (num == 4)
						{
							// A stored 4 lands here as Channeling, the same pair the writer uses.
							result = global::Corgi.ActionActivateType.Channeling;
						}
						else
						{
							if (num == 5)
							{
								result = global::Corgi.ActionActivateType.Blank5;
							}
							else
							{
								if (num == 6)
								{
									// 6 is the highest accepted number. The reader rejects
									// anything the writer could not have produced.
									result = global::Corgi.ActionActivateType.Blank10;
								}
								else
								{
									// A number outside 0 to 6 stops the read here, so no unknown
									// activation mode reaches the loaded object.
									source.ThrowEnumException(typeof(global::Corgi.ActionActivateType), num);
								}
							}
						}
					}
				}
			}
		}
		// The method returns only after one of the seven branches has assigned a member.
		return result;
	}

	/// <summary>
	/// Writes a TargetType. There is no None member here, so wire number 0 means Self, not
	/// "nothing".
	/// </summary>
	private static void Write(global::Corgi.TargetType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header and the varint that follows form one complete field 1 record. Both must be
		// written for the reader to find a value.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// Self takes 0, the protobuf default value. A reader that treats a missing field as 0
		// therefore sees Self.
		if (value == global::Corgi.TargetType.None)
		{
			// None is paired with 0, and the TargetType reader maps 0 back to None.
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.TargetType.Targeting)
			{
				// Targeting is paired with 1.
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.TargetType.All)
				{
					// All is paired with 2.
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.TargetType.Random)
					{
						// Random, at 3, is the last TargetType member in the chain. Any other
						// value falls through to the throw.
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						// Values outside Self, Target, All and Random throw after the header has
						// already been written.
						ProtoWriter.ThrowEnumException(dest, (object)value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetType from wire numbers 0 to 3. Both 0 and an omitted value read as Self, so
	/// Self cannot be told apart from "not set".
	/// </summary>
	private static global::Corgi.TargetType Read(global::Corgi.TargetType _, global::ProtoBuf.ProtoReader source)
	{
		// The default is overwritten by every branch that does not throw.
		global::Corgi.TargetType result = default(global::Corgi.TargetType);
		int num = source.ReadInt32();
		// The pairs mirror the writer: 0 None, 1 Targeting, 2 All, 3 Random. For example, a stored
		// 2 returns All.
		if (num == 0)
		{
			result = global::Corgi.TargetType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.TargetType.Targeting;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.TargetType.All;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetType.Random;
					}
					else
					{
						// A number outside 0 to 3, including a negative one, throws here.
						source.ThrowEnumException(typeof(global::Corgi.TargetType), num);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes a TargetRelationType using 0 to 4, with None at 0. New relations must take new
	/// numbers after 4 so that stored values keep their meaning.
	/// </summary>
	private static void Write(global::Corgi.TargetRelationType value, global::ProtoBuf.ProtoWriter dest)
	{
		// As in every writer here, field number 1 with the varint wire type is written before the
		// value is checked.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// The TargetRelationType pairs are None 0, All 1, Friend 2, Enemy 3 and Self 4.
		if (value == global::Corgi.TargetRelationType.None)
		{
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.TargetRelationType.All)
			{
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.TargetRelationType.Friend)
				{
					// Friend is paired with 2.
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.TargetRelationType.Enemy)
					{
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						if (value == global::Corgi.TargetRelationType.Self)
						{
							// Self takes 4, the highest relation number. It comes after Enemy even
							// though both describe who is targeted.
							ProtoWriter.WriteInt32(4, dest);
						}
						else
						{
							// An integer cast to TargetRelationType with no named member reaches
							// this throw after five failed comparisons.
							ProtoWriter.ThrowEnumException(dest, (object)value);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetRelationType. The pairs must stay identical to the writer above: 4 is Self
	/// and 3 is Enemy.
	/// </summary>
	private static global::Corgi.TargetRelationType Read(global::Corgi.TargetRelationType _, global::ProtoBuf.ProtoReader source)
	{
		global::Corgi.TargetRelationType result = default(global::Corgi.TargetRelationType);
		int num = source.ReadInt32();
		// A stored 3 fails the tests for 0, 1 and 2 and returns Enemy. A stored 5 fails all five
		// tests and throws.
		if (num == 0)
		{
			result = global::Corgi.TargetRelationType.None;
		}
		else
		{
			if (num == 1)
			{
				// 1 returns All, the same pair the writer uses.
				result = global::Corgi.TargetRelationType.All;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.TargetRelationType.Friend;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetRelationType.Enemy;
					}
					else
					{
						if (num == 4)
						{
							// 4 returns Self, the last accepted relation.
							result = global::Corgi.TargetRelationType.Self;
						}
						else
						{
							// Numbers above 4 or below 0 end the read here.
							source.ThrowEnumException(typeof(global::Corgi.TargetRelationType), num);
						}
					}
				}
			}
		}
		// The method returns only after a branch has matched one of the five accepted numbers.
		return result;
	}

	/// <summary>
	/// Writes a TargetAliveType. Unlike the other enums here, None is not 0: Alive is 0 and None is
	/// 4. Both methods depend on this order, so "None" must not be moved to 0 in one without the
	/// other.
	/// </summary>
	private static void Write(global::Corgi.TargetAliveType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header is written before the alive-state value is matched.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// None takes the default wire value 0, so an absent or zero value reads as None.
		if (value == global::Corgi.TargetAliveType.None)
		{
			// TargetAliveType keeps None at 0, like most enums here. Alive is 2 and Dead is 4.
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.TargetAliveType.All)
			{
				// All is paired with 1.
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.TargetAliveType.Alive)
				{
					// Alive is paired with 2.
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.TargetAliveType.Available)
					{
						// Available is paired with 3.
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						if (value == global::Corgi.TargetAliveType.Dead)
						{
							// Dead, at 4, is the last TargetAliveType pair.
							ProtoWriter.WriteInt32(4, dest);
						}
						else
						{
							// Any value outside None, All, Alive, Available and Dead throws here.
							ProtoWriter.ThrowEnumException(dest, (object)value);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetAliveType. 4 maps to None and 3 maps to Available. Swapping either one changes which
	/// targets a loaded rule accepts.
	/// </summary>
	private static global::Corgi.TargetAliveType Read(global::Corgi.TargetAliveType _, global::ProtoBuf.ProtoReader source)
	{
		global::Corgi.TargetAliveType result = default(global::Corgi.TargetAliveType);
		int num = source.ReadInt32();
		// The accepted numbers are 0 None, 1 All, 2 Alive, 3 Available and 4 Dead.
		if (num == 0)
		{
			result = global::Corgi.TargetAliveType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.TargetAliveType.All;
			}
			else
			{
				if (num == 2)
				{
					// 2 returns Alive, the same pair the writer uses.
					result = global::Corgi.TargetAliveType.Alive;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetAliveType.Available;
					}
					else
					{
						if (num == 4)
						{
							// 4 returns Dead, the writer's last pair.
							result = global::Corgi.TargetAliveType.Dead;
						}
						else
						{
							// A number above 4 or below 0 throws, so no unknown alive state is
							// loaded.
							source.ThrowEnumException(typeof(global::Corgi.TargetAliveType), num);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes an ActiveEffectType as wire numbers 0 to 36, in a fixed order. Stored effects depend
	/// on each number, so a new effect must be added after 36 here and in Read at the same time.
	/// </summary>
	private static void Write(global::Corgi.ActiveEffectType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header is written first, so a value that later fails to match still leaves this
		// header in the stream.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// None is 0, so an effect that was never set writes the protobuf default.
		if (value == global::Corgi.ActiveEffectType.None)
		{
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			// InstantDamage is paired with 1, the first real effect after None.
			if (value == global::Corgi.ActiveEffectType.InstantDamage)
			{
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				// DamageCurHPPercent takes 2 and DamageMaxHPPercent takes 3. Each percentage
				// damage keeps its own number.
				if (value == global::Corgi.ActiveEffectType.DamageCurHPPercent)
				{
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.ActiveEffectType.DamageMaxHPPercent)
					{
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						if (value == global::Corgi.ActiveEffectType.DamageCurPowerPercent)
						{
							ProtoWriter.WriteInt32(4, dest);
						}
						else
						{
							if (value == global::Corgi.ActiveEffectType.InstantHeal)
							{
								// InstantHeal is paired with 5.
								ProtoWriter.WriteInt32(5, dest);
							}
							else
							{
								if (value == global::Corgi.ActiveEffectType.InstantAggro)
								{
									ProtoWriter.WriteInt32(6, dest);
								}
								else
								{
									if (value == global::Corgi.ActiveEffectType.DrainHPDamagePercent)
									{
										ProtoWriter.WriteInt32(7, dest);
									}
									else
									{
										if (value == global::Corgi.ActiveEffectType.Resurrection)
										{
											ProtoWriter.WriteInt32(8, dest);
										}
										else
										{
											if (value == global::Corgi.ActiveEffectType.DispelBuff)
											{
												// The dispel effects take the consecutive numbers 9
												// to 14: DispelBuff, DispelDebuff, DispelContinuous,
												// DispelSelfContinuous, DispelOwnContinuous and
												// DispelMez.
												ProtoWriter.WriteInt32(9, dest);
											}
											else
											{
												if (value == global::Corgi.ActiveEffectType.DispelDebuff)
												{
													ProtoWriter.WriteInt32(10, dest);
												}
												else
												{
													if (value == global::Corgi.ActiveEffectType.DispelContinuous)
													{
														ProtoWriter.WriteInt32(11, dest);
													}
													else
													{
														if (value == global::Corgi.ActiveEffectType.DispelSelfContinuous)
														{
															ProtoWriter.WriteInt32(12, dest);
														}
														else
														{
															if (value == global::Corgi.ActiveEffectType.DispelOwnContinuous)
															{
																ProtoWriter.WriteInt32(13, dest);
															}
															else
															{
																if (value == global::Corgi.ActiveEffectType.DispelMez)
																{
																	ProtoWriter.WriteInt32(14, dest);
																}
																else
																{
																	if (value == global::Corgi.ActiveEffectType.HealMaxHPPercent)
																	{
																		ProtoWriter.WriteInt32(15, dest);
																	}
																	else
																	{
																		if (value == global::Corgi.ActiveEffectType.HealDamagePercent)
																		{
																			ProtoWriter.WriteInt32(16, dest);
																		}
																		else
																		{
																			if (value == global::Corgi.ActiveEffectType.InstantKill)
																			{
																				// InstantKill is paired with 17.
																				ProtoWriter.WriteInt32(17, dest);
																			}
																			else
																			{
																				if (value == global::Corgi.ActiveEffectType.AggroPercent)
																				{
																					// The aggro effects take 18 to 20: AggroPercent,
																					// AggroPercentOnMe and AggroCurTarget.
																					ProtoWriter.WriteInt32(18, dest);
																				}
																				else
																				{
																					if (value == global::Corgi.ActiveEffectType.AggroPercentOnMe)
																					{
																						ProtoWriter.WriteInt32(19, dest);
																					}
																					else
																					{
																						if (value == global::Corgi.ActiveEffectType.AggroCurTarget)
																						{
																							ProtoWriter.WriteInt32(20, dest);
																						}
																						else
																						{
																							if (value == global::Corgi.ActiveEffectType.ReduceCooldown)
																							{
																								// The cooldown effects take 21 to 24:
																								// ReduceCooldown, ReduceCooldownSelf,
																								// ReduceCooldownAll and ResetCooldown.
																								ProtoWriter.WriteInt32(21, dest);
																							}
																							else
																							{
																								if (value == global::Corgi.ActiveEffectType.ReduceCooldownSelf)
																								{
																									ProtoWriter.WriteInt32(22, dest);
																								}
																								else
																								{
																									if (value == global::Corgi.ActiveEffectType.ReduceCooldownAll)
																									{
																										ProtoWriter.WriteInt32(23, dest);
																									}
																									else
																									{
																										if (value == global::Corgi.ActiveEffectType.ResetCooldown)
																										{
																											ProtoWriter.WriteInt32(24, dest);
																										}
																										else
																										{
																											if (value == global::Corgi.ActiveEffectType.ReflectDamage)
																											{
																												ProtoWriter.WriteInt32(25, dest);
																											}
																											else
																											{
																												if (value == global::Corgi.ActiveEffectType.ResetAggroList)
																												{
																													ProtoWriter.WriteInt32(26, dest);
																												}
																												else
																												{
																													if (value == global::Corgi.ActiveEffectType.SwitchAggro)
																													{
																														ProtoWriter.WriteInt32(27, dest);
																													}
																													else
																													{
																														if (value == global::Corgi.ActiveEffectType.RestorePower)
																														{
																															// The power-restoring effects take 28 to 30:
																															// RestorePower, RestoreCurPowerPercent and
																															// RestorePowerRegenPercent.
																															ProtoWriter.WriteInt32(28, dest);
																														}
																														else
																														{
																															if (value == global::Corgi.ActiveEffectType.RestoreCurPowerPercent)
																															{
																																ProtoWriter.WriteInt32(29, dest);
																															}
																															else
																															{
																																if (value == global::Corgi.ActiveEffectType.RestorePowerRegenPercent)
																																{
																																	ProtoWriter.WriteInt32(30, dest);
																																}
																																else
																																{
																																	if (value == global::Corgi.ActiveEffectType.Interrupt)
																																	{
																																		// Interrupt is paired with 31, and Infection with
																																		// 32.
																																		ProtoWriter.WriteInt32(31, dest);
																																	}
																																	else
																																	{
																																		if (value == global::Corgi.ActiveEffectType.Infection)
																																		{
																																			ProtoWriter.WriteInt32(32, dest);
																																		}
																																		else
																																		{
																																			if (value == global::Corgi.ActiveEffectType.ResetContinuous)
																																			{
																																				ProtoWriter.WriteInt32(33, dest);
																																			}
																																			else
																																			{
																																				if (value == global::Corgi.ActiveEffectType.ConsumePower)
																																				{
																																					ProtoWriter.WriteInt32(34, dest);
																																				}
																																				else
																																				{
																																					if (value == global::Corgi.ActiveEffectType.DamageSkillOutput)
																																					{
																																						// DamageSkillOutput is paired with 35.
																																						ProtoWriter.WriteInt32(35, dest);
																																					}
																																					else
																																					{
																																						if (value == global::Corgi.ActiveEffectType.HealSkillOutput)
																																						{
																																							// HealSkillOutput, at 36, is matched only after 36
																																							// failed comparisons, which makes it the costliest
																																							// member to write.
																																							ProtoWriter.WriteInt32(36, dest);
																																						}
																																						else
																																						{
																																							// Any value beyond Transpose, or an unnamed cast
																																							// value, throws here. Adding a member to the enum
																																							// without extending this chain makes writing that
																																							// member fail.
																																							ProtoWriter.ThrowEnumException(dest, (object)value);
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

	/// <summary>
	/// Reads an ActiveEffectType. This must mirror the writer one-for-one across all 37 numbers.
	/// For example, 17 is InstantKill, 21 is ReduceCooldown, and 36 is HealSkillOutput.
	/// </summary>
	private static global::Corgi.ActiveEffectType Read(global::Corgi.ActiveEffectType _, global::ProtoBuf.ProtoReader source)
	{
		// The default is replaced on every path that returns.
		global::Corgi.ActiveEffectType result = default(global::Corgi.ActiveEffectType);
		// A value in the range 0 to 36 always maps to a member. Anything else throws, including
		// data written by a build with more effects.
		int num = source.ReadInt32();
		// The chain holds up to 37 tests. For example, a stored 28 fails the tests for 0 through
		// 27 and returns RestorePower.
		if (num == 0)
		{
			result = global::Corgi.ActiveEffectType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveEffectType.InstantDamage;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveEffectType.DamageCurHPPercent;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActiveEffectType.DamageMaxHPPercent;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.ActiveEffectType.DamageCurPowerPercent;
						}
						else
						{
							if (num == 5)
							{
								result = global::Corgi.ActiveEffectType.InstantHeal;
							}
							else
							{
								if (num == 6)
								{
									result = global::Corgi.ActiveEffectType.InstantAggro;
								}
								else
								{
									if (num == 7)
									{
										result = global::Corgi.ActiveEffectType.DrainHPDamagePercent;
									}
									else
									{
										if (num == 8)
										{
											result = global::Corgi.ActiveEffectType.Resurrection;
										}
										else
										{
											if (num == 9)
											{
												result = global::Corgi.ActiveEffectType.DispelBuff;
											}
											else
											{
												if (num == 10)
												{
													result = global::Corgi.ActiveEffectType.DispelDebuff;
												}
												else
												{
													if (num == 11)
													{
														result = global::Corgi.ActiveEffectType.DispelContinuous;
													}
													else
													{
														if (num == 12)
														{
															result = global::Corgi.ActiveEffectType.DispelSelfContinuous;
														}
														else
														{
															if (num == 13)
															{
																result = global::Corgi.ActiveEffectType.DispelOwnContinuous;
															}
															else
															{
																if (num == 14)
																{
																	result = global::Corgi.ActiveEffectType.DispelMez;
																}
																else
																{
																	if (num == 15)
																	{
																		result = global::Corgi.ActiveEffectType.HealMaxHPPercent;
																	}
																	else
																	{
																		if (num == 16)
																		{
																			result = global::Corgi.ActiveEffectType.HealDamagePercent;
																		}
																		else
																		{
																			if (num == 17)
																			{
																				// 17 returns InstantKill, the writer's pair.
																				result = global::Corgi.ActiveEffectType.InstantKill;
																			}
																			else
																			{
																				if (num == 18)
																				{
																					result = global::Corgi.ActiveEffectType.AggroPercent;
																				}
																				else
																				{
																					if (num == 19)
																					{
																						result = global::Corgi.ActiveEffectType.AggroPercentOnMe;
																					}
																					else
																					{
																						if (num == 20)
																						{
																							result = global::Corgi.ActiveEffectType.AggroCurTarget;
																						}
																						else
																						{
																							if (num == 21)
																							{
																								result = global::Corgi.ActiveEffectType.ReduceCooldown;
																							}
																							else
																							{
																								if (num == 22)
																								{
																									result = global::Corgi.ActiveEffectType.ReduceCooldownSelf;
																								}
																								else
																								{
																									if (num == 23)
																									{
																										result = global::Corgi.ActiveEffectType.ReduceCooldownAll;
																									}
																									else
																									{
																										if (num == 24)
																										{
																											result = global::Corgi.ActiveEffectType.ResetCooldown;
																										}
																										else
																										{
																											if (num == 25)
																											{
																												result = global::Corgi.ActiveEffectType.ReflectDamage;
																											}
																											else
																											{
																												if (num == 26)
																												{
																													result = global::Corgi.ActiveEffectType.ResetAggroList;
																												}
																												else
																												{
																													if (num == 27)
																													{
																														result = global::Corgi.ActiveEffectType.SwitchAggro;
																													}
																													else
																													{
																														if (num == 28)
																														{
																															// 28 returns RestorePower, the first of the three
																															// power-restoring numbers.
																															result = global::Corgi.ActiveEffectType.RestorePower;
																														}
																														else
																														{
																															if (num == 29)
																															{
																																result = global::Corgi.ActiveEffectType.RestoreCurPowerPercent;
																															}
																															else
																															{
																																if (num == 30)
																																{
																																	result = global::Corgi.ActiveEffectType.RestorePowerRegenPercent;
																																}
																																else
																																{
																																	if (num == 31)
																																	{
																																		result = global::Corgi.ActiveEffectType.Interrupt;
																																	}
																																	else
																																	{
																																		if (num == 32)
																																		{
																																			result = global::Corgi.ActiveEffectType.Infection;
																																		}
																																		else
																																		{
																																			if (num == 33)
																																			{
																																				result = global::Corgi.ActiveEffectType.ResetContinuous;
																																			}
																																			else
																																			{
																																				if (num == 34)
																																				{
																																					result = global::Corgi.ActiveEffectType.ConsumePower;
																																				}
																																				else
																																				{
																																					if (num == 35)
																																					{
																																						result = global::Corgi.ActiveEffectType.DamageSkillOutput;
																																					}
																																					else
																																					{
																																						if (num == 36)
																																						{
																																							// 36 returns HealSkillOutput, the highest accepted
																																							// effect number.
																																							result = global::Corgi.ActiveEffectType.HealSkillOutput;
																																						}
																																						else
																																						{
																																							// A number above 36 or below 0 throws, so no unknown
																																							// effect enters the loaded data.
																																							source.ThrowEnumException(typeof(global::Corgi.ActiveEffectType), num);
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
		// The method returns only after one of the 37 branches has matched.
		return result;
	}

	/// <summary>
	/// Writes an ActiveAmountType: None is 0, Physical is 1, Magical is 2. This is the smallest
	/// enum here, and any addition must take 3.
	/// </summary>
	private static void Write(global::Corgi.ActiveAmountType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header and value written here form one field 1 varint record.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		if (value == global::Corgi.ActiveAmountType.None)
		{
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.ActiveAmountType.Physical)
			{
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.ActiveAmountType.Magical)
				{
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					// Any value other than None, Physical or Magical throws after the header is
					// written.
					ProtoWriter.ThrowEnumException(dest, (object)value);
				}
			}
		}
	}

	/// <summary>
	/// Reads an ActiveAmountType. Only 0 to 2 are valid.
	/// </summary>
	private static global::Corgi.ActiveAmountType Read(global::Corgi.ActiveAmountType _, global::ProtoBuf.ProtoReader source)
	{
		global::Corgi.ActiveAmountType result = default(global::Corgi.ActiveAmountType);
		// For example, a stored 2 returns Magical, while 3 or any negative number throws.
		int num = source.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActiveAmountType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveAmountType.Physical;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveAmountType.Magical;
				}
				else
				{
					// The read stops here for numbers outside 0 to 2.
					source.ThrowEnumException(typeof(global::Corgi.ActiveAmountType), num);
				}
			}
		}
		// The method returns only after one of the three branches has matched.
		return result;
	}

	/// <summary>
	/// Writes an ActiveAggroTargetType. There is no None member, so Caster takes 0 and is what
	/// an unset value reads as.
	/// </summary>
	private static void Write(global::Corgi.ActiveAggroTargetType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// For this enum, Caster takes 0 and None takes 1. Here wire 0 does not mean None.
		if (value == global::Corgi.ActiveAggroTargetType.Caster)
		{
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.ActiveAggroTargetType.None)
			{
				// None is written as 1, unlike the other enums here, where None is 0.
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.ActiveAggroTargetType.Self)
				{
					// Self is paired with 2.
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.ActiveAggroTargetType.Attacker)
					{
						// Attacker, at 3, is the last pair.
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						// Values outside the four named members throw after the header has been
						// written.
						ProtoWriter.ThrowEnumException(dest, (object)value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads an ActiveAggroTargetType from 0 to 3. 0 is Caster, so a missing value selects all
	/// casted targets.
	/// </summary>
	private static global::Corgi.ActiveAggroTargetType Read(global::Corgi.ActiveAggroTargetType _, global::ProtoBuf.ProtoReader source)
	{
		global::Corgi.ActiveAggroTargetType result = default(global::Corgi.ActiveAggroTargetType);
		// The pairs mirror the writer: 0 Caster, 1 None, 2 Self, 3 Attacker. For example, a stored
		// 1 returns None, not Caster.
		int num = source.ReadInt32();
		if (num == 0)
		{
			// 0 returns Caster, the writer's first pair.
			result = global::Corgi.ActiveAggroTargetType.Caster;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveAggroTargetType.None;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveAggroTargetType.Self;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActiveAggroTargetType.Attacker;
					}
					else
					{
						// Numbers outside 0 to 3 throw here.
						source.ThrowEnumException(typeof(global::Corgi.ActiveAggroTargetType), num);
					}
				}
			}
		}
		// The method returns only after one of the four branches has matched.
		return result;
	}

	/// <summary>
	/// Writes a PassiveEffectType as 0 to 31, with None at 0. These numbers are separate from
	/// ActiveEffectType, so the same name (Damage, Healing, Aggro) has different wire numbers in
	/// the two enums. For example, Damage is 3 there but 19 here.
	/// </summary>
	private static void Write(global::Corgi.PassiveEffectType value, global::ProtoBuf.ProtoWriter dest)
	{
		// As with the other writers, field 1 with varint encoding is written first, and the value
		// follows only if it is a named member.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// Stat takes 0 here, and the chain runs from Stat to IgnoreStatMezResist at 0 to 31.
		if (value == global::Corgi.PassiveEffectType.Stat)
		{
			ProtoWriter.WriteInt32(0, dest);
		}
		else
		{
			if (value == global::Corgi.PassiveEffectType.Enhance)
			{
				// Enhance is paired with 1, and DisableEnhance with 2.
				ProtoWriter.WriteInt32(1, dest);
			}
			else
			{
				if (value == global::Corgi.PassiveEffectType.DisableEnhance)
				{
					ProtoWriter.WriteInt32(2, dest);
				}
				else
				{
					if (value == global::Corgi.PassiveEffectType.DisableTarget)
					{
						ProtoWriter.WriteInt32(3, dest);
					}
					else
					{
						if (value == global::Corgi.PassiveEffectType.Duration)
						{
							ProtoWriter.WriteInt32(4, dest);
						}
						else
						{
							if (value == global::Corgi.PassiveEffectType.MezGrade)
							{
								ProtoWriter.WriteInt32(5, dest);
							}
							else
							{
								if (value == global::Corgi.PassiveEffectType.Barrier)
								{
									// Barrier is paired with 6 and Mez with 7. The chain places
									// these two next to each other in this order.
									ProtoWriter.WriteInt32(6, dest);
								}
								else
								{
									if (value == global::Corgi.PassiveEffectType.Mez)
									{
										ProtoWriter.WriteInt32(7, dest);
									}
									else
									{
										if (value == global::Corgi.PassiveEffectType.Taunt)
										{
											ProtoWriter.WriteInt32(8, dest);
										}
										else
										{
											if (value == global::Corgi.PassiveEffectType.Targeting)
											{
												ProtoWriter.WriteInt32(9, dest);
											}
											else
											{
												if (value == global::Corgi.PassiveEffectType.IgnoreArmor)
												{
													ProtoWriter.WriteInt32(10, dest);
												}
												else
												{
													if (value == global::Corgi.PassiveEffectType.IgnoreInitial)
													{
														ProtoWriter.WriteInt32(11, dest);
													}
													else
													{
														if (value == global::Corgi.PassiveEffectType.Immune)
														{
															// Immune is paired with 12.
															ProtoWriter.WriteInt32(12, dest);
														}
														else
														{
															if (value == global::Corgi.PassiveEffectType.EnableMez)
															{
																ProtoWriter.WriteInt32(13, dest);
															}
															else
															{
																if (value == global::Corgi.PassiveEffectType.PowerCost)
																{
																	ProtoWriter.WriteInt32(14, dest);
																}
																else
																{
																	if (value == global::Corgi.PassiveEffectType.SaveFromDeath)
																	{
																		ProtoWriter.WriteInt32(15, dest);
																	}
																	else
																	{
																		if (value == global::Corgi.PassiveEffectType.HoldTarget)
																		{
																			ProtoWriter.WriteInt32(16, dest);
																		}
																		else
																		{
																			if (value == global::Corgi.PassiveEffectType.AdditionalSkillComp)
																			{
																				ProtoWriter.WriteInt32(17, dest);
																			}
																			else
																			{
																				if (value == global::Corgi.PassiveEffectType.SwitchAttack)
																				{
																					ProtoWriter.WriteInt32(18, dest);
																				}
																				else
																				{
																					if (value == global::Corgi.PassiveEffectType.CloneAction)
																					{
																						// CloneAction is paired with 19.
																						ProtoWriter.WriteInt32(19, dest);
																					}
																					else
																					{
																						if (value == global::Corgi.PassiveEffectType.Unique)
																						{
																							ProtoWriter.WriteInt32(20, dest);
																						}
																						else
																						{
																							if (value == global::Corgi.PassiveEffectType.TransferDamage)
																							{
																								// TransferDamage is paired with 21, and TransferHeal
																								// with 22.
																								ProtoWriter.WriteInt32(21, dest);
																							}
																							else
																							{
																								if (value == global::Corgi.PassiveEffectType.TransferHeal)
																								{
																									ProtoWriter.WriteInt32(22, dest);
																								}
																								else
																								{
																									if (value == global::Corgi.PassiveEffectType.AccumulateDamage)
																									{
																										// AccumulateDamage is paired with 23, and
																										// AccDamageHP with 24.
																										ProtoWriter.WriteInt32(23, dest);
																									}
																									else
																									{
																										if (value == global::Corgi.PassiveEffectType.AccDamageHP)
																										{
																											ProtoWriter.WriteInt32(24, dest);
																										}
																										else
																										{
																											if (value == global::Corgi.PassiveEffectType.Amount)
																											{
																												ProtoWriter.WriteInt32(25, dest);
																											}
																											else
																											{
																												if (value == global::Corgi.PassiveEffectType.Salvation)
																												{
																													ProtoWriter.WriteInt32(26, dest);
																												}
																												else
																												{
																													if (value == global::Corgi.PassiveEffectType.AdditionalAttackToHoldTarget)
																													{
																														ProtoWriter.WriteInt32(27, dest);
																													}
																													else
																													{
																														if (value == global::Corgi.PassiveEffectType.ClonePassiveTargetSkill)
																														{
																															// ClonePassiveTargetSkill is paired with 28.
																															ProtoWriter.WriteInt32(28, dest);
																														}
																														else
																														{
																															if (value == global::Corgi.PassiveEffectType.ChangeActionWaste)
																															{
																																ProtoWriter.WriteInt32(29, dest);
																															}
																															else
																															{
																																if (value == global::Corgi.PassiveEffectType.ChangeCastingTurn)
																																{
																																	ProtoWriter.WriteInt32(30, dest);
																																}
																																else
																																{
																																	if (value == global::Corgi.PassiveEffectType.IgnoreStatMezResist)
																																	{
																																		// IgnoreStatMezResist, at 31, is the last mapped
																																		// member. A new member needs 32 added before the
																																		// throw below.
																																		ProtoWriter.WriteInt32(31, dest);
																																	}
																																	else
																																	{
																																		// Aggro, at 31, is the last mapped member. Unmapped
																																		// values throw with the header already written.
																																		ProtoWriter.ThrowEnumException(dest, (object)value);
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
