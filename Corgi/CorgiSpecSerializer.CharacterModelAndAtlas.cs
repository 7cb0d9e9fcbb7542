/*
 * Protocol-buffer encoding and decoding for several spec records (skin info, character model info,
 * atlas info, atlas match info and enhance stat info), written directly against protobuf-net's
 * ProtoReader and ProtoWriter. Write overloads emit one tagged field per member and skip members
 * that hold their default, so zero numbers, false flags, null strings and null lists never reach
 * the stream. Read overloads loop over field headers until the reader reports the end of the
 * current message, dispatch on the field number, create the target lazily and skip numbers they do
 * not know. Field numbering starts at 2 in every record shown, so field 1 is always treated as
 * unknown by these readers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {
	/// <summary>
	/// Decodes a SpecSkinInfo, filling the passed instance when one is given and otherwise building
	/// a new one. Recognised numbers are 2, 3, 4, 7, 8 and 9; anything else, including 5 and 6,
	/// falls into the skip branch. The nested inequality tests act as a switch: each level peels
	/// off one field number, and the innermost block handles every number not matched above it.
	/// </summary>
	static global::Corgi.Spec.SpecSkinInfo Read(global::Corgi.Spec.SpecSkinInfo instance, ProtoReader source) {
		int num;
		// ReadFieldHeader returns zero or less once the message or enclosing sub-item is
		// exhausted, which is the only way this loop ends besides an exception from the reader.
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num != 2) {
				if (num != 3) {
					if (num != 4) {
						if (num != 7) {
							if (num != 8) {
								if (num != 9) {
									// Even an unknown field forces the object into existence, so a
									// message made only of unrecognised fields still yields a
									// registered instance rather than reaching the final fallback
									// with nothing noted.
									if (instance == null) {
										global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
										// NoteObject registers the fresh object with the reader
										// before any field is stored, and every creation site in
										// this document repeats that order.
										ProtoReader.NoteObject(created, source);
										instance = created;
									}
									// Unknown fields are consumed according to their wire type so
									// the next ReadFieldHeader lands on a real header; leaving
									// this out would desynchronise the whole stream.
									source.SkipField();
									continue;
								}
								if (instance == null) {
									global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
									ProtoReader.NoteObject(created, source);
									instance = created;
								}
								// Field 9 is a plain int32 varint; a repeated occurrence
								// overwrites the earlier value, so the last one in the stream
								// wins.
								int inventoryAdded = source.ReadInt32();
								instance.inventoryAdded = inventoryAdded;
								continue;
							}
							if (instance == null) {
								global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
								ProtoReader.NoteObject(created, source);
								instance = created;
							}
							bool onSale = source.ReadBoolean();
							instance.onSale = onSale;
							continue;
						}
						if (instance == null) {
							global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
							ProtoReader.NoteObject(created, source);
							instance = created;
						}
						// Field 4 is read as int64 while fields 3 and 9 are int32, so the field
						// numbers here must agree with the writer's choice of width.
						long packageCode = source.ReadInt64();
						instance.packageCode = packageCode;
						continue;
					}
					if (instance == null) {
						global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
						ProtoReader.NoteObject(created, source);
						instance = created;
					}
					int goldAmount = source.ReadInt32();
					instance.goldAmount = goldAmount;
					continue;
				}
				if (instance == null) {
					global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
					ProtoReader.NoteObject(created, source);
					instance = created;
				}
				long skinCode = source.ReadInt64();
				instance.skinCode = skinCode;
				continue;
			}
			if (instance == null) {
				global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
				ProtoReader.NoteObject(created, source);
				instance = created;
			}
			// Field 2 is the last case in the chain, so no continue is needed; control simply
			// returns to the loop header.
			long characterCode = source.ReadInt64();
			instance.characterCode = characterCode;
		}
		// Reached with a null instance only when the message had no fields at all, for example a
		// zero-length payload, which still returns a new default object instead of null.
		if (instance == null) {
			global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
			ProtoReader.NoteObject(created, source);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Serialises a SpecCharacterModelInfo field by field in ascending field number from 2 to 16.
	/// The caller must pass a non-null instance, since GetType on null throws before anything is
	/// written.
	/// </summary>
	static void Write(global::Corgi.Spec.SpecCharacterModelInfo instance, ProtoWriter dest) {
		// Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype raise,
		// because this writer knows no fields beyond those of the base record.
		if (instance.GetType() != typeof(global::Corgi.Spec.SpecCharacterModelInfo)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecCharacterModelInfo), instance.GetType());
		}
		long characterCode = instance.characterCode;
		// Zero is omitted, so after a round trip the reader leaves characterCode at whatever the
		// target already held, which is zero for a new object.
		if (characterCode != 0L) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(characterCode, dest);
		}
		string model = instance.model;
		// A null string is skipped while an empty string is still written with a zero length, so
		// the two stay distinguishable after decoding.
		if (model != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(model, dest);
		}
		string portrait = instance.portrait;
		if (portrait != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(portrait, dest);
		}
		string skinIcon = instance.skinIcon;
		if (skinIcon != null) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(skinIcon, dest);
		}
		List<float> main = instance.main;
		// Float lists are written unpacked: each element gets its own field-6 header with a
		// Fixed32 body of four bytes. For main = [1.5, 2.0] the stream receives two field-6
		// entries in list order. An empty list writes nothing, exactly like a null one.
		if (main != null) {
			for (int i = 0; i < main.Count; i++) {
				float value = main[i];
				ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		List<float> shop = instance.shop;
		if (shop != null) {
			for (int j = 0; j < shop.Count; j++) {
				float value = shop[j];
				ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		List<float> upgrade = instance.upgrade;
		if (upgrade != null) {
			for (int k = 0; k < upgrade.Count; k++) {
				float value = upgrade[k];
				ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		List<float> combat = instance.combat;
		if (combat != null) {
			for (int l = 0; l < combat.Count; l++) {
				float value = combat[l];
				ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		List<float> combatScale = instance.combatScale;
		if (combatScale != null) {
			for (int m = 0; m < combatScale.Count; m++) {
				float value = combatScale[m];
				ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		bool onSkinShop = instance.onSkinShop;
		// Only true is written; false produces no bytes, so a reader cannot tell false from
		// absent.
		if (onSkinShop) {
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(onSkinShop, dest);
		}
		string classMark = instance.classMark;
		if (classMark != null) {
			ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
			ProtoWriter.WriteString(classMark, dest);
		}
		List<float> classMarkOffset = instance.classMarkOffset;
		if (classMarkOffset != null) {
			for (int n = 0; n < classMarkOffset.Count; n++) {
				float value = classMarkOffset[n];
				ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(value, dest);
			}
		}
		int combatStopFrame = instance.combatStopFrame;
		// combatStopFrame is a signed int32 varint; a negative value is encoded over ten bytes
		// under standard protobuf rules.
		if (combatStopFrame != 0) {
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
			ProtoWriter.WriteInt32(combatStopFrame, dest);
		}
		List<string> partName = instance.partName;
		// String lists are always written one header per item, since strings cannot be packed; a
		// null element would reach WriteString as is.
		if (partName != null) {
			for (int num = 0; num < partName.Count; num++) {
				string value = partName[num];
				ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
				ProtoWriter.WriteString(value, dest);
			}
		}
		string modelPrefab = instance.modelPrefab;
		if (modelPrefab != null) {
			ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
			ProtoWriter.WriteString(modelPrefab, dest);
		}
	}

	/// <summary>
	/// Decodes a SpecCharacterModelInfo into the given instance or a new one. Scalar fields
	/// overwrite; list fields append to any list already on the instance, so decoding into a
	/// populated object merges rather than replaces.
	/// </summary>
	static global::Corgi.Spec.SpecCharacterModelInfo Read(global::Corgi.Spec.SpecCharacterModelInfo instance, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num != 2) {
				if (num != 3) {
					if (num != 4) {
						if (num != 5) {
							if (num != 6) {
								if (num != 7) {
									if (num != 8) {
										if (num != 9) {
											if (num != 10) {
												if (num != 11) {
													if (num != 12) {
														if (num != 13) {
															if (num != 14) {
																if (num != 15) {
																	if (num != 16) {
																		// Any number outside 2 to 16 is skipped after the
																		// instance exists.
																		if (instance == null) {
																			global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
																			ProtoReader.NoteObject(created, source);
																			instance = created;
																		}
																		source.SkipField();
																		continue;
																	}
																	if (instance == null) {
																		global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
																		ProtoReader.NoteObject(created, source);
																		instance = created;
																	}
																	string modelPrefab = source.ReadString();
																	// The value is assigned only when ReadString returns
																	// non-null, so the field keeps its previous content
																	// otherwise.
																	if (modelPrefab != null) {
																		instance.modelPrefab = modelPrefab;
																	}
																	continue;
																}
																if (instance == null) {
																	global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
																	ProtoReader.NoteObject(created, source);
																	instance = created;
																}
																// Items are added to the existing list when there is
																// one, or to a fresh list that is attached only
																// afterwards.
																List<string> partNameExisting = instance.partName;
																List<string> partNameItems = partNameExisting ?? new List<string>();
																int partNameField = source.FieldNumber;
																// The first value belongs to the header already
																// read; TryReadFieldHeader then consumes the next
																// header only if it repeats field 15, leaving any
																// other header for the outer loop. Three consecutive
																// field-15 entries therefore become three items in
																// one pass.
																do {
																	partNameItems.Add(source.ReadString());
																} while (source.TryReadFieldHeader(partNameField));
																// If the items went into the instance's own list the
																// change is already visible, so nothing is
																// reassigned; only a newly created list is stored.
																List<string> partNameResult = (partNameExisting == partNameItems) ? null : partNameItems;
																if (partNameResult != null) {
																	instance.partName = partNameResult;
																}
																continue;
															}
															if (instance == null) {
																global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
																ProtoReader.NoteObject(created, source);
																instance = created;
															}
															int combatStopFrame = source.ReadInt32();
															instance.combatStopFrame = combatStopFrame;
															continue;
														}
														if (instance == null) {
															global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
															ProtoReader.NoteObject(created, source);
															instance = created;
														}
														// Same append-or-create scheme as partName, applied
														// to floats that may arrive in either of two
														// encodings.
														List<float> classMarkOffsetExisting = instance.classMarkOffset;
														List<float> classMarkOffsetResult = classMarkOffsetExisting;
														List<float> classMarkOffsetItems = classMarkOffsetExisting ?? new List<float>();
														// A non-length-delimited wire type means unpacked
														// Fixed32 values, read one per header while the
														// field number repeats. A length-delimited wire type
														// means a packed block, handled in the else branch.
														if (source.WireType != WireType.String) {
															int classMarkOffsetField = source.FieldNumber;
															do {
																classMarkOffsetItems.Add(source.ReadSingle());
															} while (source.TryReadFieldHeader(classMarkOffsetField));
														} else {
															// For a packed block the sub-item bounds the reads:
															// HasSubValue stays true while bytes remain inside
															// it, so a twelve-byte block yields three floats.
															// EndSubItem must be paired with this token to
															// restore the reader's position.
															SubItemToken classMarkOffsetToken = ProtoReader.StartSubItem(source);
															while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
																classMarkOffsetItems.Add(source.ReadSingle());
															}
															ProtoReader.EndSubItem(classMarkOffsetToken, source);
														}
														// Identity comparison again decides whether a newly
														// built list has to be attached; an in-place append
														// needs no assignment.
														classMarkOffsetResult = ((classMarkOffsetExisting != classMarkOffsetItems) ? classMarkOffsetItems : null);
														if (classMarkOffsetResult != null) {
															instance.classMarkOffset = classMarkOffsetResult;
														}
														continue;
													}
													if (instance == null) {
														global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
														ProtoReader.NoteObject(created, source);
														instance = created;
													}
													string classMark = source.ReadString();
													if (classMark != null) {
														instance.classMark = classMark;
													}
													continue;
												}
												if (instance == null) {
													global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
													ProtoReader.NoteObject(created, source);
													instance = created;
												}
												bool onSkinShop = source.ReadBoolean();
												instance.onSkinShop = onSkinShop;
												continue;
											}
											if (instance == null) {
												global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
												ProtoReader.NoteObject(created, source);
												instance = created;
											}
											// combatScale (field 10) follows the same
											// packed-or-unpacked merge as classMarkOffset.
											List<float> combatScaleExisting = instance.combatScale;
											List<float> combatScaleResult = combatScaleExisting;
											List<float> combatScaleItems = combatScaleExisting ?? new List<float>();
											if (source.WireType != WireType.String) {
												int combatScaleField = source.FieldNumber;
												do {
													combatScaleItems.Add(source.ReadSingle());
												} while (source.TryReadFieldHeader(combatScaleField));
											} else {
												SubItemToken combatScaleToken = ProtoReader.StartSubItem(source);
												while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
													combatScaleItems.Add(source.ReadSingle());
												}
												ProtoReader.EndSubItem(combatScaleToken, source);
											}
											combatScaleResult = ((combatScaleExisting != combatScaleItems) ? combatScaleItems : null);
											if (combatScaleResult != null) {
												instance.combatScale = combatScaleResult;
											}
											continue;
										}
										if (instance == null) {
											global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
											ProtoReader.NoteObject(created, source);
											instance = created;
										}
										// combat (field 9) is merged with the same logic; for
										// example an existing [1.0] plus a stream holding two
										// values ends as three items.
										List<float> combatExisting = instance.combat;
										List<float> combatResult = combatExisting;
										List<float> combatItems = combatExisting ?? new List<float>();
										if (source.WireType != WireType.String) {
											int combatField = source.FieldNumber;
											do {
												combatItems.Add(source.ReadSingle());
											} while (source.TryReadFieldHeader(combatField));
										} else {
											SubItemToken combatToken = ProtoReader.StartSubItem(source);
											while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
												combatItems.Add(source.ReadSingle());
											}
											ProtoReader.EndSubItem(combatToken, source);
										}
										combatResult = ((combatExisting != combatItems) ? combatItems : null);
										if (combatResult != null) {
											instance.combat = combatResult;
										}
										continue;
									}
									if (instance == null) {
										global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
										ProtoReader.NoteObject(created, source);
										instance = created;
									}
									// upgrade (field 8) uses the same two-encoding merge.
									List<float> upgradeExisting = instance.upgrade;
									List<float> upgradeResult = upgradeExisting;
									List<float> upgradeItems = upgradeExisting ?? new List<float>();
									if (source.WireType != WireType.String) {
										int upgradeField = source.FieldNumber;
										do {
											upgradeItems.Add(source.ReadSingle());
										} while (source.TryReadFieldHeader(upgradeField));
									} else {
										SubItemToken upgradeToken = ProtoReader.StartSubItem(source);
										while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
											upgradeItems.Add(source.ReadSingle());
										}
										ProtoReader.EndSubItem(upgradeToken, source);
									}
									upgradeResult = ((upgradeExisting != upgradeItems) ? upgradeItems : null);
									if (upgradeResult != null) {
										instance.upgrade = upgradeResult;
									}
									continue;
								}
								if (instance == null) {
									global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
									ProtoReader.NoteObject(created, source);
									instance = created;
								}
								// shop (field 7) uses the same two-encoding merge.
								List<float> shopExisting = instance.shop;
								List<float> shopResult = shopExisting;
								List<float> shopItems = shopExisting ?? new List<float>();
								if (source.WireType != WireType.String) {
									int shopField = source.FieldNumber;
									do {
										shopItems.Add(source.ReadSingle());
									} while (source.TryReadFieldHeader(shopField));
								} else {
									SubItemToken shopToken = ProtoReader.StartSubItem(source);
									while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
										shopItems.Add(source.ReadSingle());
									}
									ProtoReader.EndSubItem(shopToken, source);
								}
								shopResult = ((shopExisting != shopItems) ? shopItems : null);
								if (shopResult != null) {
									instance.shop = shopResult;
								}
								continue;
							}
							if (instance == null) {
								global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
								ProtoReader.NoteObject(created, source);
								instance = created;
							}
							// main (field 6) uses the same merge; the writer above always emits
							// the unpacked form, but this reader accepts both.
							List<float> mainExisting = instance.main;
							List<float> mainResult = mainExisting;
							List<float> mainItems = mainExisting ?? new List<float>();
							if (source.WireType != WireType.String) {
								int mainField = source.FieldNumber;
								do {
									mainItems.Add(source.ReadSingle());
								} while (source.TryReadFieldHeader(mainField));
							} else {
								SubItemToken mainToken = ProtoReader.StartSubItem(source);
								while (ProtoReader.HasSubValue(WireType.Fixed32, source)) {
									mainItems.Add(source.ReadSingle());
								}
								ProtoReader.EndSubItem(mainToken, source);
							}
							mainResult = ((mainExisting != mainItems) ? mainItems : null);
							if (mainResult != null) {
								instance.main = mainResult;
							}
							continue;
						}
						if (instance == null) {
							global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
							ProtoReader.NoteObject(created, source);
							instance = created;
						}
						string skinIcon = source.ReadString();
						if (skinIcon != null) {
							instance.skinIcon = skinIcon;
						}
						continue;
					}
					if (instance == null) {
						global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
						ProtoReader.NoteObject(created, source);
						instance = created;
					}
					string portrait = source.ReadString();
					if (portrait != null) {
						instance.portrait = portrait;
					}
					continue;
				}
				if (instance == null) {
					global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
					ProtoReader.NoteObject(created, source);
					instance = created;
				}
				string model = source.ReadString();
				if (model != null) {
					instance.model = model;
				}
				continue;
			}
			if (instance == null) {
				global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
				ProtoReader.NoteObject(created, source);
				instance = created;
			}
			// Field 2 is the final case and falls back to the loop without continue.
			long characterCode = source.ReadInt64();
			instance.characterCode = characterCode;
		}
		// An empty message still returns a new registered object, so callers never receive null
		// from this method.
		if (instance == null) {
			global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
			ProtoReader.NoteObject(created, source);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Serialises a SpecAtlasInfo: one optional string at field 2 followed by four flags at fields
	/// 3 to 6. An instance of any derived type is rejected before anything is written.
	/// </summary>
	static void Write(global::Corgi.Spec.SpecAtlasInfo instance, ProtoWriter dest) {
		if (instance.GetType() != typeof(global::Corgi.Spec.SpecAtlasInfo)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecAtlasInfo), instance.GetType());
		}
		string atlasName = instance.atlasName;
		if (atlasName != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(atlasName, dest);
		}
		bool disposeWhenCombatEnter = instance.disposeWhenCombatEnter;
		// Each flag is written only when true, so an all-false record with a null atlasName
		// encodes to zero bytes.
		if (disposeWhenCombatEnter) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(disposeWhenCombatEnter, dest);
		}
		bool disposeWhenCombatExit = instance.disposeWhenCombatExit;
		if (disposeWhenCombatExit) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(disposeWhenCombatExit, dest);
		}
		bool preload = instance.preload;
		if (preload) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(preload, dest);
		}
		bool guaranteedSetIcon = instance.guaranteedSetIcon;
		if (guaranteedSetIcon) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(guaranteedSetIcon, dest);
		}
	}

	/// <summary>
	/// Decodes a SpecAtlasInfo; flags are overwritten by each occurrence and the name is kept only
	/// when non-null.
	/// </summary>
	static global::Corgi.Spec.SpecAtlasInfo Read(global::Corgi.Spec.SpecAtlasInfo instance, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num != 2) {
				if (num != 3) {
					if (num != 4) {
						if (num != 5) {
							if (num != 6) {
								// Numbers other than 2 to 6 are skipped once the instance exists.
								if (instance == null) {
									global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
									ProtoReader.NoteObject(created, source);
									instance = created;
								}
								source.SkipField();
								continue;
							}
							if (instance == null) {
								global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
								ProtoReader.NoteObject(created, source);
								instance = created;
							}
							// ReadBoolean treats any non-zero varint as true under standard
							// protobuf decoding.
							bool guaranteedSetIcon = source.ReadBoolean();
							instance.guaranteedSetIcon = guaranteedSetIcon;
							continue;
						}
						if (instance == null) {
							global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
							ProtoReader.NoteObject(created, source);
							instance = created;
						}
						bool preload = source.ReadBoolean();
						instance.preload = preload;
						continue;
					}
					if (instance == null) {
						global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
						ProtoReader.NoteObject(created, source);
						instance = created;
					}
					bool disposeWhenCombatExit = source.ReadBoolean();
					instance.disposeWhenCombatExit = disposeWhenCombatExit;
					continue;
				}
				if (instance == null) {
					global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
					ProtoReader.NoteObject(created, source);
					instance = created;
				}
				bool disposeWhenCombatEnter = source.ReadBoolean();
				instance.disposeWhenCombatEnter = disposeWhenCombatEnter;
				continue;
			}
			if (instance == null) {
				global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
				ProtoReader.NoteObject(created, source);
				instance = created;
			}
			// Field 2 is the last case, so no continue is needed before the loop re-reads.
			string atlasName = source.ReadString();
			if (atlasName != null) {
				instance.atlasName = atlasName;
			}
		}
		// With no fields present the result is a fresh default SpecAtlasInfo.
		if (instance == null) {
			global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
			ProtoReader.NoteObject(created, source);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Serialises a SpecAtlasMatchInfo: two optional strings and an optional nested list of
	/// strings.
	/// </summary>
	static void Write(global::Corgi.Spec.SpecAtlasMatchInfo instance, ProtoWriter dest) {
		if (instance.GetType() != typeof(global::Corgi.Spec.SpecAtlasMatchInfo)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecAtlasMatchInfo), instance.GetType());
		}
		string atlasKey = instance.atlasKey;
		if (atlasKey != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(atlasKey, dest);
		}
		string defaultAtlasName = instance.defaultAtlasName;
		if (defaultAtlasName != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(defaultAtlasName, dest);
		}
		global::Corgi.NestedList<string> atlasMatchSet = instance.atlasMatchSet;
		if (atlasMatchSet != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			// The nested list goes out as a length-delimited sub-message: StartSubItem opens it,
			// the NestedList<string> overload writes its body, and EndSubItem closes it so the
			// length prefix covers exactly those bytes. The field-4 header has to be written
			// before StartSubItem.
			SubItemToken token = ProtoWriter.StartSubItem(atlasMatchSet, dest);
			Write(atlasMatchSet, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Decodes a SpecAtlasMatchInfo, handling fields 2 to 4 and skipping the rest.
	/// </summary>
	static global::Corgi.Spec.SpecAtlasMatchInfo Read(global::Corgi.Spec.SpecAtlasMatchInfo instance, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num != 2) {
				if (num != 3) {
					if (num != 4) {
						if (instance == null) {
							global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
							ProtoReader.NoteObject(created, source);
							instance = created;
						}
						source.SkipField();
						continue;
					}
					if (instance == null) {
						global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
						ProtoReader.NoteObject(created, source);
						instance = created;
					}
					// The current set is passed to the NestedList<string> reader together with the
					// opened sub-item, and the matching EndSubItem must follow that read before
					// the loop continues.
					global::Corgi.NestedList<string> atlasMatchSet = instance.atlasMatchSet;
					SubItemToken token = ProtoReader.StartSubItem(source);
					global::Corgi.NestedList<string> set = Read(atlasMatchSet, source);
					ProtoReader.EndSubItem(token, source);
					global::Corgi.NestedList<string> matchSet = set;
					// The returned set is stored only when non-null, so a null result leaves the
					// previous value on the instance.
					if (matchSet != null) {
						instance.atlasMatchSet = matchSet;
					}
					continue;
				}
				if (instance == null) {
					global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
					ProtoReader.NoteObject(created, source);
					instance = created;
				}
				string defaultAtlasName = source.ReadString();
				if (defaultAtlasName != null) {
					instance.defaultAtlasName = defaultAtlasName;
				}
				continue;
			}
			if (instance == null) {
				global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
				ProtoReader.NoteObject(created, source);
				instance = created;
			}
			string atlasKey = source.ReadString();
			if (atlasKey != null) {
				instance.atlasKey = atlasKey;
			}
		}
		// An empty message still yields a new, registered SpecAtlasMatchInfo.
		if (instance == null) {
			global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
			ProtoReader.NoteObject(created, source);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Serialises a SpecEnchanceStatInfo as six int32 varints at fields 2, 10, 11, 12, 15 and 16;
	/// any decoder has to use these same numbers. Each value is written only when non-zero, so a
	/// record with level 3 and everything else zero encodes just field 2.
	/// </summary>
	static void Write(global::Corgi.Spec.SpecEnchanceStatInfo instance, ProtoWriter dest) {
		if (instance.GetType() != typeof(global::Corgi.Spec.SpecEnchanceStatInfo)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecEnchanceStatInfo), instance.GetType());
		}
		int level = instance.level;
		// Zero values are omitted here and in the following checks; a negative value is still
		// written, taking ten bytes as a varint.
		if (level != 0) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
		}
		int maxEnchance = instance.maxEnchance;
		if (maxEnchance != 0) {
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(maxEnchance, dest);
		}
		int goldCost = instance.goldCost;
		if (goldCost != 0) {
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
			ProtoWriter.WriteInt32(goldCost, dest);
		}
		int goldCostIncrease = instance.goldCostIncrease;
		if (goldCostIncrease != 0) {
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
			ProtoWriter.WriteInt32(goldCostIncrease, dest);
		}
		int statValue = instance.statValue;
		if (statValue != 0) {
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
			ProtoWriter.WriteInt32(statValue, dest);
		}
		int enhanceValue = instance.enhanceValue;
		if (enhanceValue != 0) {
			ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
			ProtoWriter.WriteInt32(enhanceValue, dest);
		}
	}
}
