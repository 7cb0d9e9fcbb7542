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
	private static global::Corgi.ActionType Read(global::Corgi.ActionType a, global::ProtoBuf.ProtoReader b)
	{
		// This default is never returned for bad input, because ThrowEnumException throws. It only
		// satisfies definite assignment.
		global::Corgi.ActionType result = default(global::Corgi.ActionType);
		// Wire numbers run 0 to 5. Any other number, including a negative one, ends in
		// ThrowEnumException.
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActionType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActionType.Melee;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActionType.Ranged;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActionType.Spell;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.ActionType.Item;
						}
						else
						{
							if (num == 5)
							{
								result = global::Corgi.ActionType.Move;
							}
							else
							{
								// An unknown number means the data holds a member this build does
								// not know, so reading stops rather than guessing a value.
								b.ThrowEnumException(typeof(global::Corgi.ActionType), num);
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes an ActionActivateType as field 1 followed by its wire number. The numbers 0 to 6 are
	/// part of the stored format: changing or reusing one makes old data load as a different
	/// activation mode.
	/// </summary>
	private static void Write(global::Corgi.ActionActivateType a, global::ProtoBuf.ProtoWriter b)
	{
		// The header goes out before the value is checked, so a value with no mapping leaves a
		// header with no value in the stream before the throw. The stream should be thrown away
		// when this fails.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		// Matching by member rather than by casting keeps the wire number independent of the
		// enum's declared numbering.
		if (a == global::Corgi.ActionActivateType.None)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.ActionActivateType.Self)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.ActionActivateType.Target)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.ActionActivateType.SelfGround)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						if (a == global::Corgi.ActionActivateType.TargetGround)
						{
							ProtoWriter.WriteInt32(4, b);
						}
						else
						{
							if (a == global::Corgi.ActionActivateType.TargetProjectile)
							{
								ProtoWriter.WriteInt32(5, b);
							}
							else
							{
								if (a == global::Corgi.ActionActivateType.Position)
								{
									ProtoWriter.WriteInt32(6, b);
								}
								else
								{
									// Reached only by a value outside the named members, such as
									// an integer cast to the enum. Writing it would produce data
									// that the matching Read rejects.
									ProtoWriter.ThrowEnumException(b, (object)a);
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
	private static global::Corgi.ActionActivateType Read(global::Corgi.ActionActivateType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.ActionActivateType result = default(global::Corgi.ActionActivateType);
		// Only 0 to 6 are accepted. For example, 6 comes back as Position, and 7 throws.
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActionActivateType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActionActivateType.Self;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActionActivateType.Target;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActionActivateType.SelfGround;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.ActionActivateType.TargetGround;
						}
						else
						{
							if (num == 5)
							{
								result = global::Corgi.ActionActivateType.TargetProjectile;
							}
							else
							{
								if (num == 6)
								{
									result = global::Corgi.ActionActivateType.Position;
								}
								else
								{
									b.ThrowEnumException(typeof(global::Corgi.ActionActivateType), num);
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes a TargetType. There is no None member here, so wire number 0 means Self, not
	/// "nothing".
	/// </summary>
	private static void Write(global::Corgi.TargetType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		// Self takes 0, the protobuf default value. A reader that treats a missing field as 0
		// therefore sees Self.
		if (a == global::Corgi.TargetType.Self)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.TargetType.Target)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.TargetType.Area)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.TargetType.Ground)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						// Values outside Self, Target, Area and Ground throw after the header has
						// already been written.
						ProtoWriter.ThrowEnumException(b, (object)a);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetType from wire numbers 0 to 3. Both 0 and an omitted value read as Self, so
	/// Self cannot be told apart from "not set".
	/// </summary>
	private static global::Corgi.TargetType Read(global::Corgi.TargetType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.TargetType result = default(global::Corgi.TargetType);
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.TargetType.Self;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.TargetType.Target;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.TargetType.Area;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetType.Ground;
					}
					else
					{
						b.ThrowEnumException(typeof(global::Corgi.TargetType), num);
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
	private static void Write(global::Corgi.TargetRelationType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		if (a == global::Corgi.TargetRelationType.None)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.TargetRelationType.Ally)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.TargetRelationType.Enemy)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.TargetRelationType.Neutral)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						if (a == global::Corgi.TargetRelationType.Other)
						{
							ProtoWriter.WriteInt32(4, b);
						}
						else
						{
							ProtoWriter.ThrowEnumException(b, (object)a);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetRelationType. The pairs must stay identical to the writer above: 4 is Other
	/// and 3 is Neutral.
	/// </summary>
	private static global::Corgi.TargetRelationType Read(global::Corgi.TargetRelationType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.TargetRelationType result = default(global::Corgi.TargetRelationType);
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.TargetRelationType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.TargetRelationType.Ally;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.TargetRelationType.Enemy;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetRelationType.Neutral;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.TargetRelationType.Other;
						}
						else
						{
							b.ThrowEnumException(typeof(global::Corgi.TargetRelationType), num);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes a TargetAliveType. Unlike the other enums here, None is not 0: Alive is 0 and None is
	/// 4. Both methods depend on this order, so "None" must not be moved to 0 in one without the
	/// other.
	/// </summary>
	private static void Write(global::Corgi.TargetAliveType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		// Alive takes the default wire value 0, so an absent or zero value reads as Alive.
		if (a == global::Corgi.TargetAliveType.Alive)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.TargetAliveType.Dead)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.TargetAliveType.Corpse)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.TargetAliveType.Any)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						if (a == global::Corgi.TargetAliveType.None)
						{
							ProtoWriter.WriteInt32(4, b);
						}
						else
						{
							ProtoWriter.ThrowEnumException(b, (object)a);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a TargetAliveType. 4 maps to None and 3 maps to Any. Swapping either one changes which
	/// targets a loaded rule accepts.
	/// </summary>
	private static global::Corgi.TargetAliveType Read(global::Corgi.TargetAliveType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.TargetAliveType result = default(global::Corgi.TargetAliveType);
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.TargetAliveType.Alive;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.TargetAliveType.Dead;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.TargetAliveType.Corpse;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.TargetAliveType.Any;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.TargetAliveType.None;
						}
						else
						{
							b.ThrowEnumException(typeof(global::Corgi.TargetAliveType), num);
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
	private static void Write(global::Corgi.ActiveEffectType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		// None is 0, so an effect that was never set writes the protobuf default.
		if (a == global::Corgi.ActiveEffectType.None)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.ActiveEffectType.AbsoluteDamage)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.ActiveEffectType.AbsoluteHealing)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.ActiveEffectType.Damage)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						if (a == global::Corgi.ActiveEffectType.PercentDamage)
						{
							ProtoWriter.WriteInt32(4, b);
						}
						else
						{
							if (a == global::Corgi.ActiveEffectType.Healing)
							{
								ProtoWriter.WriteInt32(5, b);
							}
							else
							{
								if (a == global::Corgi.ActiveEffectType.PercentHealing)
								{
									ProtoWriter.WriteInt32(6, b);
								}
								else
								{
									if (a == global::Corgi.ActiveEffectType.Restore)
									{
										ProtoWriter.WriteInt32(7, b);
									}
									else
									{
										if (a == global::Corgi.ActiveEffectType.SetActionCount)
										{
											ProtoWriter.WriteInt32(8, b);
										}
										else
										{
											if (a == global::Corgi.ActiveEffectType.RestoreActionCount)
											{
												ProtoWriter.WriteInt32(9, b);
											}
											else
											{
												if (a == global::Corgi.ActiveEffectType.ActionTimeFactor)
												{
													ProtoWriter.WriteInt32(10, b);
												}
												else
												{
													if (a == global::Corgi.ActiveEffectType.Aggro)
													{
														ProtoWriter.WriteInt32(11, b);
													}
													else
													{
														if (a == global::Corgi.ActiveEffectType.RestoreAggro)
														{
															ProtoWriter.WriteInt32(12, b);
														}
														else
														{
															if (a == global::Corgi.ActiveEffectType.AggroTarget)
															{
																ProtoWriter.WriteInt32(13, b);
															}
															else
															{
																if (a == global::Corgi.ActiveEffectType.Threat)
																{
																	ProtoWriter.WriteInt32(14, b);
																}
																else
																{
																	if (a == global::Corgi.ActiveEffectType.Velocity)
																	{
																		ProtoWriter.WriteInt32(15, b);
																	}
																	else
																	{
																		if (a == global::Corgi.ActiveEffectType.Impulse)
																		{
																			ProtoWriter.WriteInt32(16, b);
																		}
																		else
																		{
																			if (a == global::Corgi.ActiveEffectType.AddBuff)
																			{
																				ProtoWriter.WriteInt32(17, b);
																			}
																			else
																			{
																				if (a == global::Corgi.ActiveEffectType.RemoveBuff)
																				{
																					ProtoWriter.WriteInt32(18, b);
																				}
																				else
																				{
																					if (a == global::Corgi.ActiveEffectType.AddBuffs)
																					{
																						ProtoWriter.WriteInt32(19, b);
																					}
																					else
																					{
																						if (a == global::Corgi.ActiveEffectType.RemoveBuffs)
																						{
																							ProtoWriter.WriteInt32(20, b);
																						}
																						else
																						{
																							if (a == global::Corgi.ActiveEffectType.AddDebuff)
																							{
																								ProtoWriter.WriteInt32(21, b);
																							}
																							else
																							{
																								if (a == global::Corgi.ActiveEffectType.RemoveDebuff)
																								{
																									ProtoWriter.WriteInt32(22, b);
																								}
																								else
																								{
																									if (a == global::Corgi.ActiveEffectType.AddDebuffs)
																									{
																										ProtoWriter.WriteInt32(23, b);
																									}
																									else
																									{
																										if (a == global::Corgi.ActiveEffectType.RemoveDebuffs)
																										{
																											ProtoWriter.WriteInt32(24, b);
																										}
																										else
																										{
																											if (a == global::Corgi.ActiveEffectType.AddStatus)
																											{
																												ProtoWriter.WriteInt32(25, b);
																											}
																											else
																											{
																												if (a == global::Corgi.ActiveEffectType.RemoveStatus)
																												{
																													ProtoWriter.WriteInt32(26, b);
																												}
																												else
																												{
																													if (a == global::Corgi.ActiveEffectType.AddIdol)
																													{
																														ProtoWriter.WriteInt32(27, b);
																													}
																													else
																													{
																														if (a == global::Corgi.ActiveEffectType.RemoveIdol)
																														{
																															ProtoWriter.WriteInt32(28, b);
																														}
																														else
																														{
																															if (a == global::Corgi.ActiveEffectType.AddIdols)
																															{
																																ProtoWriter.WriteInt32(29, b);
																															}
																															else
																															{
																																if (a == global::Corgi.ActiveEffectType.RemoveIdols)
																																{
																																	ProtoWriter.WriteInt32(30, b);
																																}
																																else
																																{
																																	if (a == global::Corgi.ActiveEffectType.Stop)
																																	{
																																		ProtoWriter.WriteInt32(31, b);
																																	}
																																	else
																																	{
																																		if (a == global::Corgi.ActiveEffectType.Path)
																																		{
																																			ProtoWriter.WriteInt32(32, b);
																																		}
																																		else
																																		{
																																			if (a == global::Corgi.ActiveEffectType.PathToPosition)
																																			{
																																				ProtoWriter.WriteInt32(33, b);
																																			}
																																			else
																																			{
																																				if (a == global::Corgi.ActiveEffectType.Chase)
																																				{
																																					ProtoWriter.WriteInt32(34, b);
																																				}
																																				else
																																				{
																																					if (a == global::Corgi.ActiveEffectType.Dislocation)
																																					{
																																						ProtoWriter.WriteInt32(35, b);
																																					}
																																					else
																																					{
																																						if (a == global::Corgi.ActiveEffectType.Transpose)
																																						{
																																							ProtoWriter.WriteInt32(36, b);
																																						}
																																						else
																																						{
																																							// Any value beyond Transpose, or an unnamed cast
																																							// value, throws here. Adding a member to the enum
																																							// without extending this chain makes writing that
																																							// member fail.
																																							ProtoWriter.ThrowEnumException(b, (object)a);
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
	/// For example, 17 is AddBuff, 21 is AddDebuff, and 36 is Transpose.
	/// </summary>
	private static global::Corgi.ActiveEffectType Read(global::Corgi.ActiveEffectType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.ActiveEffectType result = default(global::Corgi.ActiveEffectType);
		// A value in the range 0 to 36 always maps to a member. Anything else throws, including
		// data written by a build with more effects.
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActiveEffectType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveEffectType.AbsoluteDamage;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveEffectType.AbsoluteHealing;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActiveEffectType.Damage;
					}
					else
					{
						if (num == 4)
						{
							result = global::Corgi.ActiveEffectType.PercentDamage;
						}
						else
						{
							if (num == 5)
							{
								result = global::Corgi.ActiveEffectType.Healing;
							}
							else
							{
								if (num == 6)
								{
									result = global::Corgi.ActiveEffectType.PercentHealing;
								}
								else
								{
									if (num == 7)
									{
										result = global::Corgi.ActiveEffectType.Restore;
									}
									else
									{
										if (num == 8)
										{
											result = global::Corgi.ActiveEffectType.SetActionCount;
										}
										else
										{
											if (num == 9)
											{
												result = global::Corgi.ActiveEffectType.RestoreActionCount;
											}
											else
											{
												if (num == 10)
												{
													result = global::Corgi.ActiveEffectType.ActionTimeFactor;
												}
												else
												{
													if (num == 11)
													{
														result = global::Corgi.ActiveEffectType.Aggro;
													}
													else
													{
														if (num == 12)
														{
															result = global::Corgi.ActiveEffectType.RestoreAggro;
														}
														else
														{
															if (num == 13)
															{
																result = global::Corgi.ActiveEffectType.AggroTarget;
															}
															else
															{
																if (num == 14)
																{
																	result = global::Corgi.ActiveEffectType.Threat;
																}
																else
																{
																	if (num == 15)
																	{
																		result = global::Corgi.ActiveEffectType.Velocity;
																	}
																	else
																	{
																		if (num == 16)
																		{
																			result = global::Corgi.ActiveEffectType.Impulse;
																		}
																		else
																		{
																			if (num == 17)
																			{
																				result = global::Corgi.ActiveEffectType.AddBuff;
																			}
																			else
																			{
																				if (num == 18)
																				{
																					result = global::Corgi.ActiveEffectType.RemoveBuff;
																				}
																				else
																				{
																					if (num == 19)
																					{
																						result = global::Corgi.ActiveEffectType.AddBuffs;
																					}
																					else
																					{
																						if (num == 20)
																						{
																							result = global::Corgi.ActiveEffectType.RemoveBuffs;
																						}
																						else
																						{
																							if (num == 21)
																							{
																								result = global::Corgi.ActiveEffectType.AddDebuff;
																							}
																							else
																							{
																								if (num == 22)
																								{
																									result = global::Corgi.ActiveEffectType.RemoveDebuff;
																								}
																								else
																								{
																									if (num == 23)
																									{
																										result = global::Corgi.ActiveEffectType.AddDebuffs;
																									}
																									else
																									{
																										if (num == 24)
																										{
																											result = global::Corgi.ActiveEffectType.RemoveDebuffs;
																										}
																										else
																										{
																											if (num == 25)
																											{
																												result = global::Corgi.ActiveEffectType.AddStatus;
																											}
																											else
																											{
																												if (num == 26)
																												{
																													result = global::Corgi.ActiveEffectType.RemoveStatus;
																												}
																												else
																												{
																													if (num == 27)
																													{
																														result = global::Corgi.ActiveEffectType.AddIdol;
																													}
																													else
																													{
																														if (num == 28)
																														{
																															result = global::Corgi.ActiveEffectType.RemoveIdol;
																														}
																														else
																														{
																															if (num == 29)
																															{
																																result = global::Corgi.ActiveEffectType.AddIdols;
																															}
																															else
																															{
																																if (num == 30)
																																{
																																	result = global::Corgi.ActiveEffectType.RemoveIdols;
																																}
																																else
																																{
																																	if (num == 31)
																																	{
																																		result = global::Corgi.ActiveEffectType.Stop;
																																	}
																																	else
																																	{
																																		if (num == 32)
																																		{
																																			result = global::Corgi.ActiveEffectType.Path;
																																		}
																																		else
																																		{
																																			if (num == 33)
																																			{
																																				result = global::Corgi.ActiveEffectType.PathToPosition;
																																			}
																																			else
																																			{
																																				if (num == 34)
																																				{
																																					result = global::Corgi.ActiveEffectType.Chase;
																																				}
																																				else
																																				{
																																					if (num == 35)
																																					{
																																						result = global::Corgi.ActiveEffectType.Dislocation;
																																					}
																																					else
																																					{
																																						if (num == 36)
																																						{
																																							result = global::Corgi.ActiveEffectType.Transpose;
																																						}
																																						else
																																						{
																																							b.ThrowEnumException(typeof(global::Corgi.ActiveEffectType), num);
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
		return result;
	}

	/// <summary>
	/// Writes an ActiveAmountType: None is 0, Constant is 1, Percentage is 2. This is the smallest
	/// enum here, and any addition must take 3.
	/// </summary>
	private static void Write(global::Corgi.ActiveAmountType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		if (a == global::Corgi.ActiveAmountType.None)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.ActiveAmountType.Constant)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.ActiveAmountType.Percentage)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					ProtoWriter.ThrowEnumException(b, (object)a);
				}
			}
		}
	}

	/// <summary>
	/// Reads an ActiveAmountType. Only 0 to 2 are valid.
	/// </summary>
	private static global::Corgi.ActiveAmountType Read(global::Corgi.ActiveAmountType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.ActiveAmountType result = default(global::Corgi.ActiveAmountType);
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActiveAmountType.None;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveAmountType.Constant;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveAmountType.Percentage;
				}
				else
				{
					b.ThrowEnumException(typeof(global::Corgi.ActiveAmountType), num);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes an ActiveAggroTargetType. There is no None member, so AllCasted takes 0 and is what
	/// an unset value reads as.
	/// </summary>
	private static void Write(global::Corgi.ActiveAggroTargetType a, global::ProtoBuf.ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		if (a == global::Corgi.ActiveAggroTargetType.AllCasted)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.ActiveAggroTargetType.MainCasted)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.ActiveAggroTargetType.AllSpecified)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.ActiveAggroTargetType.MainSpecified)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						ProtoWriter.ThrowEnumException(b, (object)a);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads an ActiveAggroTargetType from 0 to 3. 0 is AllCasted, so a missing value selects all
	/// casted targets.
	/// </summary>
	private static global::Corgi.ActiveAggroTargetType Read(global::Corgi.ActiveAggroTargetType a, global::ProtoBuf.ProtoReader b)
	{
		global::Corgi.ActiveAggroTargetType result = default(global::Corgi.ActiveAggroTargetType);
		int num = b.ReadInt32();
		if (num == 0)
		{
			result = global::Corgi.ActiveAggroTargetType.AllCasted;
		}
		else
		{
			if (num == 1)
			{
				result = global::Corgi.ActiveAggroTargetType.MainCasted;
			}
			else
			{
				if (num == 2)
				{
					result = global::Corgi.ActiveAggroTargetType.AllSpecified;
				}
				else
				{
					if (num == 3)
					{
						result = global::Corgi.ActiveAggroTargetType.MainSpecified;
					}
					else
					{
						b.ThrowEnumException(typeof(global::Corgi.ActiveAggroTargetType), num);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Writes a PassiveEffectType as 0 to 31, with None at 0. These numbers are separate from
	/// ActiveEffectType, so the same name (Damage, Healing, Aggro) has different wire numbers in
	/// the two enums. For example, Damage is 3 there but 19 here.
	/// </summary>
	private static void Write(global::Corgi.PassiveEffectType a, global::ProtoBuf.ProtoWriter b)
	{
		// As with the other writers, field 1 with varint encoding is written first, and the value
		// follows only if it is a named member.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		if (a == global::Corgi.PassiveEffectType.None)
		{
			ProtoWriter.WriteInt32(0, b);
		}
		else
		{
			if (a == global::Corgi.PassiveEffectType.Attributes)
			{
				ProtoWriter.WriteInt32(1, b);
			}
			else
			{
				if (a == global::Corgi.PassiveEffectType.Vitals)
				{
					ProtoWriter.WriteInt32(2, b);
				}
				else
				{
					if (a == global::Corgi.PassiveEffectType.VitalRegenerations)
					{
						ProtoWriter.WriteInt32(3, b);
					}
					else
					{
						if (a == global::Corgi.PassiveEffectType.Attacks)
						{
							ProtoWriter.WriteInt32(4, b);
						}
						else
						{
							if (a == global::Corgi.PassiveEffectType.Defends)
							{
								ProtoWriter.WriteInt32(5, b);
							}
							else
							{
								if (a == global::Corgi.PassiveEffectType.Tags)
								{
									ProtoWriter.WriteInt32(6, b);
								}
								else
								{
									if (a == global::Corgi.PassiveEffectType.AbsoluteTags)
									{
										ProtoWriter.WriteInt32(7, b);
									}
									else
									{
										if (a == global::Corgi.PassiveEffectType.Immunities)
										{
											ProtoWriter.WriteInt32(8, b);
										}
										else
										{
											if (a == global::Corgi.PassiveEffectType.AbsoluteImmunities)
											{
												ProtoWriter.WriteInt32(9, b);
											}
											else
											{
												if (a == global::Corgi.PassiveEffectType.Weaknesses)
												{
													ProtoWriter.WriteInt32(10, b);
												}
												else
												{
													if (a == global::Corgi.PassiveEffectType.AbsoluteWeaknesses)
													{
														ProtoWriter.WriteInt32(11, b);
													}
													else
													{
														if (a == global::Corgi.PassiveEffectType.Resistances)
														{
															ProtoWriter.WriteInt32(12, b);
														}
														else
														{
															if (a == global::Corgi.PassiveEffectType.AbsoluteResistances)
															{
																ProtoWriter.WriteInt32(13, b);
															}
															else
															{
																if (a == global::Corgi.PassiveEffectType.Equipment)
																{
																	ProtoWriter.WriteInt32(14, b);
																}
																else
																{
																	if (a == global::Corgi.PassiveEffectType.EquipmentTags)
																	{
																		ProtoWriter.WriteInt32(15, b);
																	}
																	else
																	{
																		if (a == global::Corgi.PassiveEffectType.Buff)
																		{
																			ProtoWriter.WriteInt32(16, b);
																		}
																		else
																		{
																			if (a == global::Corgi.PassiveEffectType.Debuff)
																			{
																				ProtoWriter.WriteInt32(17, b);
																			}
																			else
																			{
																				if (a == global::Corgi.PassiveEffectType.Status)
																				{
																					ProtoWriter.WriteInt32(18, b);
																				}
																				else
																				{
																					if (a == global::Corgi.PassiveEffectType.Damage)
																					{
																						ProtoWriter.WriteInt32(19, b);
																					}
																					else
																					{
																						if (a == global::Corgi.PassiveEffectType.Healing)
																						{
																							ProtoWriter.WriteInt32(20, b);
																						}
																						else
																						{
																							if (a == global::Corgi.PassiveEffectType.TimeRestore)
																							{
																								ProtoWriter.WriteInt32(21, b);
																							}
																							else
																							{
																								if (a == global::Corgi.PassiveEffectType.Restores)
																								{
																									ProtoWriter.WriteInt32(22, b);
																								}
																								else
																								{
																									if (a == global::Corgi.PassiveEffectType.Death)
																									{
																										ProtoWriter.WriteInt32(23, b);
																									}
																									else
																									{
																										if (a == global::Corgi.PassiveEffectType.CollectOnDeath)
																										{
																											ProtoWriter.WriteInt32(24, b);
																										}
																										else
																										{
																											if (a == global::Corgi.PassiveEffectType.Yield)
																											{
																												ProtoWriter.WriteInt32(25, b);
																											}
																											else
																											{
																												if (a == global::Corgi.PassiveEffectType.PathFind)
																												{
																													ProtoWriter.WriteInt32(26, b);
																												}
																												else
																												{
																													if (a == global::Corgi.PassiveEffectType.PathChase)
																													{
																														ProtoWriter.WriteInt32(27, b);
																													}
																													else
																													{
																														if (a == global::Corgi.PassiveEffectType.PathStop)
																														{
																															ProtoWriter.WriteInt32(28, b);
																														}
																														else
																														{
																															if (a == global::Corgi.PassiveEffectType.Speed)
																															{
																																ProtoWriter.WriteInt32(29, b);
																															}
																															else
																															{
																																if (a == global::Corgi.PassiveEffectType.Flying)
																																{
																																	ProtoWriter.WriteInt32(30, b);
																																}
																																else
																																{
																																	if (a == global::Corgi.PassiveEffectType.Aggro)
																																	{
																																		ProtoWriter.WriteInt32(31, b);
																																	}
																																	else
																																	{
																																		// Aggro, at 31, is the last mapped member. Unmapped
																																		// values throw with the header already written.
																																		ProtoWriter.ThrowEnumException(b, (object)a);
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
