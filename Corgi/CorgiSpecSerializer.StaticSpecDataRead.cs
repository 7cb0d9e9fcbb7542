/*
 * Reads one StaticSpecData from a protobuf-net stream and picks its concrete subtype from the
 * wire. Field 1 carries the base's code as a 64-bit integer, and each listed tag from 101 to 220
 * carries the body of one subtype as a nested message. When a subtype tag arrives after an object
 * already exists, a new instance of that subtype is created, registered with the reader and filled
 * from the current object through ProtoReader.Merge. Only then does the typed Read overload of the
 * same class consume the nested message. Unlisted tags are skipped, and an object is created
 * before returning, so the caller never gets null back.
 */
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// obj is the instance to merge into and may be null. The method returns whatever instance ends
	/// up holding the data, which can be a new object of a subtype rather than obj itself, so
	/// callers must use the return value. Reading stops when ReadFieldHeader yields zero or less,
	/// which protobuf-net does at the end of the stream or at the end of the enclosing sub-item.
	/// Because of that, the same method serves both top-level reads and reads nested inside another
	/// message.
	/// </summary>
	private static global::Corgi.Spec.StaticSpecData Read(global::Corgi.Spec.StaticSpecData obj, global::ProtoBuf.ProtoReader source)
	{
		// num holds the field tag of the header just read. Each pass of the loop compares it
		// against the known tags until one matches.
		int num;
		// Each pass consumes exactly one field: either a nested subtype message, the code value,
		// or a skipped unknown field. The reader therefore always sits on a header when the
		// condition is tested again.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Field 1 is handled in the else branch at the bottom. Every other tag is tested
			// against the subtype tags in ascending order, and the first match ends the pass
			// through continue, so a high tag such as 220 fails 112 comparisons before it matches.
			if (num != 1)
			{
				// Tag 101 selects SpecAchievementStepInfo. Tag 194 further down selects the same
				// class, so either tag produces an object of that type.
				if (num == 101)
				{
					// The swap happens only when an object already exists and is not yet this
					// subtype. A null obj has nothing to carry over. If obj already is a
					// SpecAchievementStepInfo, for example after an earlier tag-101 block, the new
					// block merges into that object instead of replacing it.
					if (obj != null && !(obj is global::Corgi.Spec.SpecAchievementStepInfo))
					{
						// The new instance comes from the parameterless constructor. It replaces
						// obj once the earlier data has been copied into it.
						global::Corgi.Spec.SpecAchievementStepInfo created = new global::Corgi.Spec.SpecAchievementStepInfo();
						// NoteObject registers the new instance with the reader before it is
						// filled. This matches how the base instance is registered on the field-1
						// and skip paths.
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						// Merge writes the existing object out through the reader's model and
						// reads that data into created; its result, cast back to the base type,
						// becomes obj. Example: after field 1 set code to 7 on a base
						// StaticSpecData, obj here becomes a SpecAchievementStepInfo whose code is
						// 7.
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					// The cast succeeds whether obj is null, the freshly merged instance, or an
					// existing object of this subtype. A null obj stays null and is handed on as
					// such.
					global::Corgi.Spec.SpecAchievementStepInfo specAchievementStepInfo = (global::Corgi.Spec.SpecAchievementStepInfo)obj;
					// StartSubItem bounds the reader to the nested message, so the inner read
					// stops at its end instead of running into the outer fields. The returned
					// token must go to the matching EndSubItem.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Overload resolution sends this call to the Read overload for
					// SpecAchievementStepInfo in the same class, not back into this method. Its
					// return value replaces obj, so whatever instance that overload hands back is
					// the one carried forward.
					obj = Read(specAchievementStepInfo, source);
					// EndSubItem restores the outer limit and checks that the inner read stopped
					// at the nested message's end. Without it, the reader would stay bounded to
					// the inner message and the outer loop would stop early.
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					// continue skips the remaining tag tests and the skip path, going straight to
					// the next header.
					continue;
				}
				// Tag 102 selects SpecAchievementInfo. When obj is already of another subtype,
				// such as SpecAchievementStepInfo from tag 101, that object is not reused: a new
				// SpecAchievementInfo is created and the old object only feeds Merge.
				if (num == 102)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAchievementInfo))
					{
						global::Corgi.Spec.SpecAchievementInfo created = new global::Corgi.Spec.SpecAchievementInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAchievementInfo specAchievementInfo = (global::Corgi.Spec.SpecAchievementInfo)obj;
					global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAchievementInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
					continue;
				}
				// Tag 103 selects SpecModelInfo. Tag 104 has no branch of its own, so a 104 header
				// fails every test and reaches the skip path at the bottom.
				if (num == 103)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecModelInfo))
					{
						global::Corgi.Spec.SpecModelInfo created = new global::Corgi.Spec.SpecModelInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecModelInfo specModelInfo = (global::Corgi.Spec.SpecModelInfo)obj;
					global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specModelInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
					continue;
				}
				// Tag 105 selects SpecBroadcastListInfo. Tag 106 is also unlisted and is skipped
				// with the other unknown tags.
				if (num == 105)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecBroadcastListInfo))
					{
						global::Corgi.Spec.SpecBroadcastListInfo created = new global::Corgi.Spec.SpecBroadcastListInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecBroadcastListInfo specBroadcastListInfo = (global::Corgi.Spec.SpecBroadcastListInfo)obj;
					global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specBroadcastListInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
					continue;
				}
				// Tag 107 selects SpecCharacterInfo. Example: in a stream holding only a tag-107
				// message, this branch is reached with obj null, so no instance is created here
				// and the typed overload receives null.
				if (num == 107)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecCharacterInfo))
					{
						global::Corgi.Spec.SpecCharacterInfo created = new global::Corgi.Spec.SpecCharacterInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecCharacterInfo specCharacterInfo = (global::Corgi.Spec.SpecCharacterInfo)obj;
					global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specCharacterInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token5, source);
					continue;
				}
				// Tag 108 selects SpecCharacterLevelInfo. A second tag-108 block in the same
				// stream finds obj already of this type, bypasses the creation step and reads into
				// the same object again.
				if (num == 108)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecCharacterLevelInfo))
					{
						global::Corgi.Spec.SpecCharacterLevelInfo created = new global::Corgi.Spec.SpecCharacterLevelInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecCharacterLevelInfo specCharacterLevelInfo = (global::Corgi.Spec.SpecCharacterLevelInfo)obj;
					global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specCharacterLevelInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token6, source);
					continue;
				}
				// Tag 109 selects SpecConfig. The test uses is, so an object whose class derives
				// from SpecConfig would also pass and be kept without a new instance.
				if (num == 109)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecConfig))
					{
						global::Corgi.Spec.SpecConfig created = new global::Corgi.Spec.SpecConfig();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecConfig specConfig = (global::Corgi.Spec.SpecConfig)obj;
					global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specConfig, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
					continue;
				}
				// Tag 110 selects SpecConfigCharacterEnhance. It is a separate branch from
				// SpecConfig at tag 109, and the two tags create different classes.
				if (num == 110)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecConfigCharacterEnhance))
					{
						global::Corgi.Spec.SpecConfigCharacterEnhance created = new global::Corgi.Spec.SpecConfigCharacterEnhance();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecConfigCharacterEnhance specConfigCharacterEnhance = (global::Corgi.Spec.SpecConfigCharacterEnhance)obj;
					global::ProtoBuf.SubItemToken token8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specConfigCharacterEnhance, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token8, source);
					continue;
				}
				// Tag 111 selects SpecDungeonGroupInfo. Example: with field 1 holding code 3
				// followed by tag 111, field 1 first creates a base object holding 3. This branch
				// then replaces it with a SpecDungeonGroupInfo that carries code 3 through Merge,
				// and the typed overload fills in the rest.
				if (num == 111)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecDungeonGroupInfo))
					{
						global::Corgi.Spec.SpecDungeonGroupInfo created = new global::Corgi.Spec.SpecDungeonGroupInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecDungeonGroupInfo specDungeonGroupInfo = (global::Corgi.Spec.SpecDungeonGroupInfo)obj;
					global::ProtoBuf.SubItemToken token9 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specDungeonGroupInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token9, source);
					continue;
				}
				// Tag 112 selects SpecDungeonInfo. Only the header number decides the branch; the
				// bytes inside the nested message are read solely by the typed overload.
				if (num == 112)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecDungeonInfo))
					{
						global::Corgi.Spec.SpecDungeonInfo created = new global::Corgi.Spec.SpecDungeonInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecDungeonInfo specDungeonInfo = (global::Corgi.Spec.SpecDungeonInfo)obj;
					global::ProtoBuf.SubItemToken token10 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specDungeonInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token10, source);
					continue;
				}
				// Tag 113 selects SpecEquipEnhanceInfo. This is a different class from
				// SpecEquipEnhanceInfoS2, which is reached through tag 216.
				if (num == 113)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipEnhanceInfo))
					{
						global::Corgi.Spec.SpecEquipEnhanceInfo created = new global::Corgi.Spec.SpecEquipEnhanceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipEnhanceInfo specEquipEnhanceInfo = (global::Corgi.Spec.SpecEquipEnhanceInfo)obj;
					global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipEnhanceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token11, source);
					continue;
				}
				// Tag 114 selects SpecEquipGradeInfo. As in every branch here, the sub-item token
				// is local to the block and is closed before continue, so no token stays open
				// across loop passes.
				if (num == 114)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipGradeInfo))
					{
						global::Corgi.Spec.SpecEquipGradeInfo created = new global::Corgi.Spec.SpecEquipGradeInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipGradeInfo specEquipGradeInfo = (global::Corgi.Spec.SpecEquipGradeInfo)obj;
					global::ProtoBuf.SubItemToken token12 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipGradeInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token12, source);
					continue;
				}
				// Tag 115 selects SpecEquipInfo. If the nested message is truncated or malformed,
				// the exception from the reader or the typed overload leaves this method uncaught,
				// since nothing here handles it.
				if (num == 115)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipInfo))
					{
						global::Corgi.Spec.SpecEquipInfo created = new global::Corgi.Spec.SpecEquipInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipInfo specEquipInfo = (global::Corgi.Spec.SpecEquipInfo)obj;
					global::ProtoBuf.SubItemToken token13 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token13, source);
					continue;
				}
				// Tag 116 selects SpecFeatInfo. Tag 117 has no branch and goes to SkipField.
				if (num == 116)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecFeatInfo))
					{
						global::Corgi.Spec.SpecFeatInfo created = new global::Corgi.Spec.SpecFeatInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecFeatInfo specFeatInfo = (global::Corgi.Spec.SpecFeatInfo)obj;
					global::ProtoBuf.SubItemToken token14 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specFeatInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token14, source);
					continue;
				}
				// Tag 118 selects SpecGuideInfo, the next listed tag after the unlisted 117.
				if (num == 118)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuideInfo))
					{
						global::Corgi.Spec.SpecGuideInfo created = new global::Corgi.Spec.SpecGuideInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuideInfo specGuideInfo = (global::Corgi.Spec.SpecGuideInfo)obj;
					global::ProtoBuf.SubItemToken token15 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuideInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token15, source);
					continue;
				}
				// Tag 119 selects SpecInitInfo. Switching to this subtype keeps what was read so
				// far, because Merge moves the current object's data into the new one before the
				// nested read adds to it.
				if (num == 119)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecInitInfo))
					{
						global::Corgi.Spec.SpecInitInfo created = new global::Corgi.Spec.SpecInitInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecInitInfo specInitInfo = (global::Corgi.Spec.SpecInitInfo)obj;
					global::ProtoBuf.SubItemToken token16 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specInitInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token16, source);
					continue;
				}
				// Tag 120 selects SpecItemInfo. When the caller's object is a different class, it
				// is replaced here, so the reference the caller passed in and the one returned can
				// differ.
				if (num == 120)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecItemInfo))
					{
						global::Corgi.Spec.SpecItemInfo created = new global::Corgi.Spec.SpecItemInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecItemInfo specItemInfo = (global::Corgi.Spec.SpecItemInfo)obj;
					global::ProtoBuf.SubItemToken token17 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specItemInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token17, source);
					continue;
				}
				// Tag 121 selects SpecLangInfo. The following tag, 122, is unlisted and is
				// skipped.
				if (num == 121)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecLangInfo))
					{
						global::Corgi.Spec.SpecLangInfo created = new global::Corgi.Spec.SpecLangInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecLangInfo specLangInfo = (global::Corgi.Spec.SpecLangInfo)obj;
					global::ProtoBuf.SubItemToken token18 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specLangInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token18, source);
					continue;
				}
				// Tag 123 selects SpecMapInfo. A field-1 header read after this block writes code
				// onto the SpecMapInfo itself, because obj is then non-null and the else branch
				// only assigns code.
				if (num == 123)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecMapInfo))
					{
						global::Corgi.Spec.SpecMapInfo created = new global::Corgi.Spec.SpecMapInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecMapInfo specMapInfo = (global::Corgi.Spec.SpecMapInfo)obj;
					global::ProtoBuf.SubItemToken token19 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specMapInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token19, source);
					continue;
				}
				// Tag 124 selects SpecMonsterFormationInfo. After EndSubItem, the reader sits just
				// past the nested message and is ready for the next header.
				if (num == 124)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecMonsterFormationInfo))
					{
						global::Corgi.Spec.SpecMonsterFormationInfo created = new global::Corgi.Spec.SpecMonsterFormationInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecMonsterFormationInfo specMonsterFormationInfo = (global::Corgi.Spec.SpecMonsterFormationInfo)obj;
					global::ProtoBuf.SubItemToken token20 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specMonsterFormationInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token20, source);
					continue;
				}
				// Tag 125 selects SpecMonsterPresetInfo. Tag 126 after it has no branch and is
				// skipped.
				if (num == 125)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecMonsterPresetInfo))
					{
						global::Corgi.Spec.SpecMonsterPresetInfo created = new global::Corgi.Spec.SpecMonsterPresetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecMonsterPresetInfo specMonsterPresetInfo = (global::Corgi.Spec.SpecMonsterPresetInfo)obj;
					global::ProtoBuf.SubItemToken token21 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specMonsterPresetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token21, source);
					continue;
				}
				// Tag 127 selects SpecRaidDungeonInfo. It is a separate class from
				// SpecGuildRaidDungeon, which is handled by tag 178.
				if (num == 127)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRaidDungeonInfo))
					{
						global::Corgi.Spec.SpecRaidDungeonInfo created = new global::Corgi.Spec.SpecRaidDungeonInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRaidDungeonInfo specRaidDungeonInfo = (global::Corgi.Spec.SpecRaidDungeonInfo)obj;
					global::ProtoBuf.SubItemToken token22 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRaidDungeonInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token22, source);
					continue;
				}
				// Tag 128 selects SpecSetInfo. From here, the listed tags run without a gap up to
				// 146.
				if (num == 128)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSetInfo))
					{
						global::Corgi.Spec.SpecSetInfo created = new global::Corgi.Spec.SpecSetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSetInfo specSetInfo = (global::Corgi.Spec.SpecSetInfo)obj;
					global::ProtoBuf.SubItemToken token23 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token23, source);
					continue;
				}
				// Tag 129 selects SpecShopCharacterPriceInfo, the first of a run of classes named
				// SpecShop that continues through tag 136.
				if (num == 129)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopCharacterPriceInfo))
					{
						global::Corgi.Spec.SpecShopCharacterPriceInfo created = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopCharacterPriceInfo specShopCharacterPriceInfo = (global::Corgi.Spec.SpecShopCharacterPriceInfo)obj;
					global::ProtoBuf.SubItemToken token24 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopCharacterPriceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token24, source);
					continue;
				}
				// Tag 130 selects SpecShopCharacterSellInfo. Example: with tags 129 and then 130
				// in one stream, obj first becomes a SpecShopCharacterPriceInfo. This branch then
				// builds a SpecShopCharacterSellInfo and passes the earlier object to Merge as the
				// source.
				if (num == 130)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopCharacterSellInfo))
					{
						global::Corgi.Spec.SpecShopCharacterSellInfo created = new global::Corgi.Spec.SpecShopCharacterSellInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopCharacterSellInfo specShopCharacterSellInfo = (global::Corgi.Spec.SpecShopCharacterSellInfo)obj;
					global::ProtoBuf.SubItemToken token25 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopCharacterSellInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token25, source);
					continue;
				}
				// Tag 131 selects SpecShopGachaItemInfo. Each time the subtype changes, Merge
				// writes the current object out and reads it back, so a stream that keeps
				// switching tags repeats that copy once per switch.
				if (num == 131)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopGachaItemInfo))
					{
						global::Corgi.Spec.SpecShopGachaItemInfo created = new global::Corgi.Spec.SpecShopGachaItemInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopGachaItemInfo specShopGachaItemInfo = (global::Corgi.Spec.SpecShopGachaItemInfo)obj;
					global::ProtoBuf.SubItemToken token26 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopGachaItemInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token26, source);
					continue;
				}
				// Tag 132 selects SpecShopGachaPriceInfo. When obj is already a
				// SpecShopGachaPriceInfo, neither NoteObject nor Merge runs; only the nested read
				// happens.
				if (num == 132)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopGachaPriceInfo))
					{
						global::Corgi.Spec.SpecShopGachaPriceInfo created = new global::Corgi.Spec.SpecShopGachaPriceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopGachaPriceInfo specShopGachaPriceInfo = (global::Corgi.Spec.SpecShopGachaPriceInfo)obj;
					global::ProtoBuf.SubItemToken token27 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopGachaPriceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token27, source);
					continue;
				}
				// Tag 133 selects SpecShopProductEtcInfo. The nested body is length-bounded by
				// StartSubItem, so extra fields the typed overload does not handle stay inside
				// this sub-item and do not leak into the outer loop.
				if (num == 133)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopProductEtcInfo))
					{
						global::Corgi.Spec.SpecShopProductEtcInfo created = new global::Corgi.Spec.SpecShopProductEtcInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopProductEtcInfo specShopProductEtcInfo = (global::Corgi.Spec.SpecShopProductEtcInfo)obj;
					global::ProtoBuf.SubItemToken token28 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopProductEtcInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token28, source);
					continue;
				}
				// Tag 134 selects SpecShopProductGemInfo. The created local is scoped to the inner
				// block, which is why the same name can be reused in every branch.
				if (num == 134)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopProductGemInfo))
					{
						global::Corgi.Spec.SpecShopProductGemInfo created = new global::Corgi.Spec.SpecShopProductGemInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopProductGemInfo specShopProductGemInfo = (global::Corgi.Spec.SpecShopProductGemInfo)obj;
					global::ProtoBuf.SubItemToken token29 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopProductGemInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token29, source);
					continue;
				}
				// Tag 135 selects SpecShopTokenEquipInfo. Like the other branches, it does nothing
				// with field 1 data directly; code reaches the new object only through Merge.
				if (num == 135)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopTokenEquipInfo))
					{
						global::Corgi.Spec.SpecShopTokenEquipInfo created = new global::Corgi.Spec.SpecShopTokenEquipInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopTokenEquipInfo specShopTokenEquipInfo = (global::Corgi.Spec.SpecShopTokenEquipInfo)obj;
					global::ProtoBuf.SubItemToken token30 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopTokenEquipInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token30, source);
					continue;
				}
				// Tag 136 selects SpecShopTokenTierTextInfo, the last tag of the SpecShop run that
				// began at 129.
				if (num == 136)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopTokenTierTextInfo))
					{
						global::Corgi.Spec.SpecShopTokenTierTextInfo created = new global::Corgi.Spec.SpecShopTokenTierTextInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopTokenTierTextInfo specShopTokenTierTextInfo = (global::Corgi.Spec.SpecShopTokenTierTextInfo)obj;
					global::ProtoBuf.SubItemToken token31 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopTokenTierTextInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token31, source);
					continue;
				}
				// Tag 137 selects SpecSkillConditionInfo, the first of a run of classes named
				// SpecSkill that continues through tag 145.
				if (num == 137)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillConditionInfo))
					{
						global::Corgi.Spec.SpecSkillConditionInfo created = new global::Corgi.Spec.SpecSkillConditionInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillConditionInfo specSkillConditionInfo = (global::Corgi.Spec.SpecSkillConditionInfo)obj;
					global::ProtoBuf.SubItemToken token32 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillConditionInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token32, source);
					continue;
				}
				// Tag 138 selects SpecSkillContinuousInfo. Example: a stream of tag 137 and then
				// tag 138 ends with obj of this class, because the second tag replaces the
				// SpecSkillConditionInfo built for the first.
				if (num == 138)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillContinuousInfo))
					{
						global::Corgi.Spec.SpecSkillContinuousInfo created = new global::Corgi.Spec.SpecSkillContinuousInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillContinuousInfo specSkillContinuousInfo = (global::Corgi.Spec.SpecSkillContinuousInfo)obj;
					global::ProtoBuf.SubItemToken token33 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillContinuousInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token33, source);
					continue;
				}
				// Tag 139 selects SpecSkillEffectObjectInfo. If obj is null when this tag arrives,
				// the typed overload is called with null, and whatever it returns becomes obj.
				if (num == 139)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillEffectObjectInfo))
					{
						global::Corgi.Spec.SpecSkillEffectObjectInfo created = new global::Corgi.Spec.SpecSkillEffectObjectInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillEffectObjectInfo specSkillEffectObjectInfo = (global::Corgi.Spec.SpecSkillEffectObjectInfo)obj;
					global::ProtoBuf.SubItemToken token34 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillEffectObjectInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token34, source);
					continue;
				}
				// Tag 140 selects SpecSkillExpInfo. The tag order in the stream decides the final
				// class, since each new subtype tag can replace the object built so far.
				if (num == 140)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillExpInfo))
					{
						global::Corgi.Spec.SpecSkillExpInfo created = new global::Corgi.Spec.SpecSkillExpInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillExpInfo specSkillExpInfo = (global::Corgi.Spec.SpecSkillExpInfo)obj;
					global::ProtoBuf.SubItemToken token35 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillExpInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token35, source);
					continue;
				}
				// Tag 141 selects SpecSkillFeatureInfo. Reading the nested message is recursive
				// through the typed overload, so deeply nested data uses stack in proportion to
				// its depth.
				if (num == 141)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillFeatureInfo))
					{
						global::Corgi.Spec.SpecSkillFeatureInfo created = new global::Corgi.Spec.SpecSkillFeatureInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillFeatureInfo specSkillFeatureInfo = (global::Corgi.Spec.SpecSkillFeatureInfo)obj;
					global::ProtoBuf.SubItemToken token36 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillFeatureInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token36, source);
					continue;
				}
				// Tag 142 selects SpecSkillInfo. Example: with field 1 holding code 12 followed by
				// tag 142, the base object holding 12 is swapped for a SpecSkillInfo that also
				// holds 12, and the nested message then fills the subtype's own fields.
				if (num == 142)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillInfo))
					{
						global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillInfo specSkillInfo = (global::Corgi.Spec.SpecSkillInfo)obj;
					global::ProtoBuf.SubItemToken token37 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token37, source);
					continue;
				}
				// Tag 143 selects SpecSkillOnActiveInfo. The type check runs before every nested
				// read, so two consecutive 143 blocks share one object while 143 then 144 does
				// not.
				if (num == 143)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillOnActiveInfo))
					{
						global::Corgi.Spec.SpecSkillOnActiveInfo created = new global::Corgi.Spec.SpecSkillOnActiveInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillOnActiveInfo specSkillOnActiveInfo = (global::Corgi.Spec.SpecSkillOnActiveInfo)obj;
					global::ProtoBuf.SubItemToken token38 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillOnActiveInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token38, source);
					continue;
				}
				// Tag 144 selects SpecSkillOnPassiveInfo. It is a distinct class from
				// SpecSkillOnActiveInfo at tag 143, so the two are never merged into one object by
				// the type check.
				if (num == 144)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillOnPassiveInfo))
					{
						global::Corgi.Spec.SpecSkillOnPassiveInfo created = new global::Corgi.Spec.SpecSkillOnPassiveInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillOnPassiveInfo specSkillOnPassiveInfo = (global::Corgi.Spec.SpecSkillOnPassiveInfo)obj;
					global::ProtoBuf.SubItemToken token39 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillOnPassiveInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token39, source);
					continue;
				}
				// Tag 145 selects SpecSkillScrollInfo, the last of the SpecSkill run that began at
				// 137.
				if (num == 145)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkillScrollInfo))
					{
						global::Corgi.Spec.SpecSkillScrollInfo created = new global::Corgi.Spec.SpecSkillScrollInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkillScrollInfo specSkillScrollInfo = (global::Corgi.Spec.SpecSkillScrollInfo)obj;
					global::ProtoBuf.SubItemToken token40 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkillScrollInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token40, source);
					continue;
				}
				// Tag 146 selects SpecStageInfo. Tag 147 after it has no branch and reaches
				// SkipField.
				if (num == 146)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecStageInfo))
					{
						global::Corgi.Spec.SpecStageInfo created = new global::Corgi.Spec.SpecStageInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecStageInfo specStageInfo = (global::Corgi.Spec.SpecStageInfo)obj;
					global::ProtoBuf.SubItemToken token41 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specStageInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token41, source);
					continue;
				}
				// Tag 148 selects SpecTutorialInfo. From here, the listed tags again run without a
				// gap up to 192.
				if (num == 148)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecTutorialInfo))
					{
						global::Corgi.Spec.SpecTutorialInfo created = new global::Corgi.Spec.SpecTutorialInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecTutorialInfo specTutorialInfo = (global::Corgi.Spec.SpecTutorialInfo)obj;
					global::ProtoBuf.SubItemToken token42 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specTutorialInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token42, source);
					continue;
				}
				// Tag 149 selects SpecUnitInfo. The classes at tags 150 and 151 have related names
				// but are separate branches, each creating its own class.
				if (num == 149)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecUnitInfo))
					{
						global::Corgi.Spec.SpecUnitInfo created = new global::Corgi.Spec.SpecUnitInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecUnitInfo specUnitInfo = (global::Corgi.Spec.SpecUnitInfo)obj;
					global::ProtoBuf.SubItemToken token43 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specUnitInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token43, source);
					continue;
				}
				// Tag 150 selects SpecUnitPatternInfo. When obj already is of this type, the cast
				// is a plain reference conversion and no copy is made.
				if (num == 150)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecUnitPatternInfo))
					{
						global::Corgi.Spec.SpecUnitPatternInfo created = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo = (global::Corgi.Spec.SpecUnitPatternInfo)obj;
					global::ProtoBuf.SubItemToken token44 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specUnitPatternInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token44, source);
					continue;
				}
				// Tag 151 selects SpecUnitPatternPhaseInfo. As elsewhere, the new instance is
				// registered with NoteObject before Merge writes into it.
				if (num == 151)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecUnitPatternPhaseInfo))
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo created = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo = (global::Corgi.Spec.SpecUnitPatternPhaseInfo)obj;
					global::ProtoBuf.SubItemToken token45 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specUnitPatternPhaseInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token45, source);
					continue;
				}
				// Tag 152 selects SpecVipBonusInfo. It is a separate class from SpecVipRewardInfo
				// at tag 197.
				if (num == 152)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecVipBonusInfo))
					{
						global::Corgi.Spec.SpecVipBonusInfo created = new global::Corgi.Spec.SpecVipBonusInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecVipBonusInfo specVipBonusInfo = (global::Corgi.Spec.SpecVipBonusInfo)obj;
					global::ProtoBuf.SubItemToken token46 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specVipBonusInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token46, source);
					continue;
				}
				// Tag 153 selects SpecDungeonBGInfo. Example: tag 112 followed by tag 153 first
				// builds a SpecDungeonInfo, then replaces it with a SpecDungeonBGInfo filled from
				// it through Merge.
				if (num == 153)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecDungeonBGInfo))
					{
						global::Corgi.Spec.SpecDungeonBGInfo created = new global::Corgi.Spec.SpecDungeonBGInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecDungeonBGInfo specDungeonBGInfo = (global::Corgi.Spec.SpecDungeonBGInfo)obj;
					global::ProtoBuf.SubItemToken token47 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specDungeonBGInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token47, source);
					continue;
				}
				// Tag 154 selects SpecRankingRewardInfo. The same name pattern appears at tags
				// 170, 173 and 181, but each of those tags creates its own class.
				if (num == 154)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRankingRewardInfo))
					{
						global::Corgi.Spec.SpecRankingRewardInfo created = new global::Corgi.Spec.SpecRankingRewardInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRankingRewardInfo specRankingRewardInfo = (global::Corgi.Spec.SpecRankingRewardInfo)obj;
					global::ProtoBuf.SubItemToken token48 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRankingRewardInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token48, source);
					continue;
				}
				// Tag 155 selects SpecRewardSetInfo. A zero-length nested message still enters and
				// leaves the sub-item cleanly, and the typed overload sees an immediate end of
				// sub-item.
				if (num == 155)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRewardSetInfo))
					{
						global::Corgi.Spec.SpecRewardSetInfo created = new global::Corgi.Spec.SpecRewardSetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRewardSetInfo specRewardSetInfo = (global::Corgi.Spec.SpecRewardSetInfo)obj;
					global::ProtoBuf.SubItemToken token49 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRewardSetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token49, source);
					continue;
				}
				// Tag 156 selects SpecShopGoldGachaInfo. The nested body is consumed entirely
				// between StartSubItem and EndSubItem before the next header is read.
				if (num == 156)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopGoldGachaInfo))
					{
						global::Corgi.Spec.SpecShopGoldGachaInfo created = new global::Corgi.Spec.SpecShopGoldGachaInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopGoldGachaInfo specShopGoldGachaInfo = (global::Corgi.Spec.SpecShopGoldGachaInfo)obj;
					global::ProtoBuf.SubItemToken token50 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopGoldGachaInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token50, source);
					continue;
				}
				// Tag 157 selects SpecShopGoldPriceInfo. It is a separate branch from
				// SpecShopGoldGachaInfo at tag 156.
				if (num == 157)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopGoldPriceInfo))
					{
						global::Corgi.Spec.SpecShopGoldPriceInfo created = new global::Corgi.Spec.SpecShopGoldPriceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopGoldPriceInfo specShopGoldPriceInfo = (global::Corgi.Spec.SpecShopGoldPriceInfo)obj;
					global::ProtoBuf.SubItemToken token51 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopGoldPriceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token51, source);
					continue;
				}
				// Tag 158 selects SpecLoginReward. The branch works the same way as the others
				// even though this class name lacks the Info suffix; only the tag number matters.
				if (num == 158)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecLoginReward))
					{
						global::Corgi.Spec.SpecLoginReward created = new global::Corgi.Spec.SpecLoginReward();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecLoginReward specLoginReward = (global::Corgi.Spec.SpecLoginReward)obj;
					global::ProtoBuf.SubItemToken token52 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specLoginReward, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token52, source);
					continue;
				}
				// Tag 159 selects SpecShopTicketSetInfo. If the typed overload throws, the
				// sub-item token is never closed and the exception propagates to the caller of
				// this method.
				if (num == 159)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopTicketSetInfo))
					{
						global::Corgi.Spec.SpecShopTicketSetInfo created = new global::Corgi.Spec.SpecShopTicketSetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopTicketSetInfo specShopTicketSetInfo = (global::Corgi.Spec.SpecShopTicketSetInfo)obj;
					global::ProtoBuf.SubItemToken token53 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopTicketSetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token53, source);
					continue;
				}
				// Tag 160 selects SpecShopStaminaPotionInfo. When obj arrives here as another
				// class, the created instance is noted, merged and then read into, in that order.
				if (num == 160)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopStaminaPotionInfo))
					{
						global::Corgi.Spec.SpecShopStaminaPotionInfo created = new global::Corgi.Spec.SpecShopStaminaPotionInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopStaminaPotionInfo specShopStaminaPotionInfo = (global::Corgi.Spec.SpecShopStaminaPotionInfo)obj;
					global::ProtoBuf.SubItemToken token54 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopStaminaPotionInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token54, source);
					continue;
				}
				// Tag 161 selects SpecCharacterSoundInfo. It is a separate class from
				// SpecCharacterInfo at tag 107 and from SpecCharacterModelInfo at tag 202.
				if (num == 161)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecCharacterSoundInfo))
					{
						global::Corgi.Spec.SpecCharacterSoundInfo created = new global::Corgi.Spec.SpecCharacterSoundInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecCharacterSoundInfo specCharacterSoundInfo = (global::Corgi.Spec.SpecCharacterSoundInfo)obj;
					global::ProtoBuf.SubItemToken token55 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specCharacterSoundInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token55, source);
					continue;
				}
				// Tag 162 selects SpecChapterTitleInfo. Example: a stream holding only field 1
				// with code 4 never reaches this branch, and the caller gets a base StaticSpecData
				// with code 4.
				if (num == 162)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecChapterTitleInfo))
					{
						global::Corgi.Spec.SpecChapterTitleInfo created = new global::Corgi.Spec.SpecChapterTitleInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecChapterTitleInfo specChapterTitleInfo = (global::Corgi.Spec.SpecChapterTitleInfo)obj;
					global::ProtoBuf.SubItemToken token56 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specChapterTitleInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token56, source);
					continue;
				}
				// Tag 163 selects SpecDefaultGraphicQuality. Only an exact match on 163 enters
				// here; nearby numbers go to their own branches or to the skip path.
				if (num == 163)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecDefaultGraphicQuality))
					{
						global::Corgi.Spec.SpecDefaultGraphicQuality created = new global::Corgi.Spec.SpecDefaultGraphicQuality();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecDefaultGraphicQuality specDefaultGraphicQuality = (global::Corgi.Spec.SpecDefaultGraphicQuality)obj;
					global::ProtoBuf.SubItemToken token57 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specDefaultGraphicQuality, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token57, source);
					continue;
				}
				// Tag 164 selects SpecShopPackageInfo. Data written before this tag survives the
				// switch through Merge, and data after it lands in the new object.
				if (num == 164)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopPackageInfo))
					{
						global::Corgi.Spec.SpecShopPackageInfo created = new global::Corgi.Spec.SpecShopPackageInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopPackageInfo specShopPackageInfo = (global::Corgi.Spec.SpecShopPackageInfo)obj;
					global::ProtoBuf.SubItemToken token58 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopPackageInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token58, source);
					continue;
				}
				// Tag 165 selects SpecConfigArray. It is distinct from SpecConfig at tag 109 and
				// from SpecGuildConfig at tag 182.
				if (num == 165)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecConfigArray))
					{
						global::Corgi.Spec.SpecConfigArray created = new global::Corgi.Spec.SpecConfigArray();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecConfigArray specConfigArray = (global::Corgi.Spec.SpecConfigArray)obj;
					global::ProtoBuf.SubItemToken token59 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specConfigArray, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token59, source);
					continue;
				}
				// Tag 166 selects SpecAdditionalGrindingInfo. The typed overload reads inside the
				// bounds that StartSubItem set, so it cannot consume the header that follows this
				// message.
				if (num == 166)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAdditionalGrindingInfo))
					{
						global::Corgi.Spec.SpecAdditionalGrindingInfo created = new global::Corgi.Spec.SpecAdditionalGrindingInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAdditionalGrindingInfo specAdditionalGrindingInfo = (global::Corgi.Spec.SpecAdditionalGrindingInfo)obj;
					global::ProtoBuf.SubItemToken token60 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAdditionalGrindingInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token60, source);
					continue;
				}
				// Tag 167 selects SpecAbyssDungeonInfo. It pairs by name with SpecAbyssBGInfo at
				// tag 168, but the two tags create different classes.
				if (num == 167)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAbyssDungeonInfo))
					{
						global::Corgi.Spec.SpecAbyssDungeonInfo created = new global::Corgi.Spec.SpecAbyssDungeonInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAbyssDungeonInfo specAbyssDungeonInfo = (global::Corgi.Spec.SpecAbyssDungeonInfo)obj;
					global::ProtoBuf.SubItemToken token61 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAbyssDungeonInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token61, source);
					continue;
				}
				// Tag 168 selects SpecAbyssBGInfo. Example: tag 167 then tag 168 ends with obj
				// built for 168, which was filled from the tag-167 object through Merge.
				if (num == 168)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAbyssBGInfo))
					{
						global::Corgi.Spec.SpecAbyssBGInfo created = new global::Corgi.Spec.SpecAbyssBGInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAbyssBGInfo specAbyssBGInfo = (global::Corgi.Spec.SpecAbyssBGInfo)obj;
					global::ProtoBuf.SubItemToken token62 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAbyssBGInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token62, source);
					continue;
				}
				// Tag 169 selects SpecRankingInfo. When obj is already a SpecRankingInfo, a
				// repeated 169 block merges more data into it rather than starting afresh.
				if (num == 169)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRankingInfo))
					{
						global::Corgi.Spec.SpecRankingInfo created = new global::Corgi.Spec.SpecRankingInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRankingInfo specRankingInfo = (global::Corgi.Spec.SpecRankingInfo)obj;
					global::ProtoBuf.SubItemToken token63 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRankingInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token63, source);
					continue;
				}
				// Tag 170 selects SpecRankingRewardSetInfo. It is a different class from
				// SpecRankingRewardInfo at tag 154.
				if (num == 170)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRankingRewardSetInfo))
					{
						global::Corgi.Spec.SpecRankingRewardSetInfo created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRankingRewardSetInfo specRankingRewardSetInfo = (global::Corgi.Spec.SpecRankingRewardSetInfo)obj;
					global::ProtoBuf.SubItemToken token64 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRankingRewardSetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token64, source);
					continue;
				}
				// Tag 171 selects SpecScrollSynthesisInfo. It is a separate class from
				// SpecSkillScrollInfo at tag 145.
				if (num == 171)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecScrollSynthesisInfo))
					{
						global::Corgi.Spec.SpecScrollSynthesisInfo created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecScrollSynthesisInfo specScrollSynthesisInfo = (global::Corgi.Spec.SpecScrollSynthesisInfo)obj;
					global::ProtoBuf.SubItemToken token65 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specScrollSynthesisInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token65, source);
					continue;
				}
				// Tag 172 selects SpecJewelInfo. The flow is the same as in every branch: optional
				// swap, cast, bounded nested read, close, then the next header.
				if (num == 172)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecJewelInfo))
					{
						global::Corgi.Spec.SpecJewelInfo created = new global::Corgi.Spec.SpecJewelInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecJewelInfo specJewelInfo = (global::Corgi.Spec.SpecJewelInfo)obj;
					global::ProtoBuf.SubItemToken token66 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specJewelInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token66, source);
					continue;
				}
				// Tag 173 selects SpecTermRankingRewardInfo. Because the tags are tested in
				// ascending order, this test runs only after all lower listed tags have failed.
				if (num == 173)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecTermRankingRewardInfo))
					{
						global::Corgi.Spec.SpecTermRankingRewardInfo created = new global::Corgi.Spec.SpecTermRankingRewardInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecTermRankingRewardInfo specTermRankingRewardInfo = (global::Corgi.Spec.SpecTermRankingRewardInfo)obj;
					global::ProtoBuf.SubItemToken token67 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specTermRankingRewardInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token67, source);
					continue;
				}
				// Tag 174 selects SpecGuildMark, the first of many classes named SpecGuild in the
				// range running up to 192.
				if (num == 174)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildMark))
					{
						global::Corgi.Spec.SpecGuildMark created = new global::Corgi.Spec.SpecGuildMark();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildMark specGuildMark = (global::Corgi.Spec.SpecGuildMark)obj;
					global::ProtoBuf.SubItemToken token68 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildMark, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token68, source);
					continue;
				}
				// Tag 175 selects SpecGuildPolicy. A null obj reaches the typed overload
				// unchanged, because the creation step requires an existing object.
				if (num == 175)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildPolicy))
					{
						global::Corgi.Spec.SpecGuildPolicy created = new global::Corgi.Spec.SpecGuildPolicy();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildPolicy specGuildPolicy = (global::Corgi.Spec.SpecGuildPolicy)obj;
					global::ProtoBuf.SubItemToken token69 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildPolicy, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token69, source);
					continue;
				}
				// Tag 176 selects SpecGuildEXP. The class name is used as it stands. The branch
				// creates, merges and reads exactly like its neighbours.
				if (num == 176)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildEXP))
					{
						global::Corgi.Spec.SpecGuildEXP created = new global::Corgi.Spec.SpecGuildEXP();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildEXP specGuildEXP = (global::Corgi.Spec.SpecGuildEXP)obj;
					global::ProtoBuf.SubItemToken token70 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildEXP, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token70, source);
					continue;
				}
				// Tag 177 selects SpecGuildRaidGroup, the first of four guild raid classes at tags
				// 177 to 180.
				if (num == 177)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildRaidGroup))
					{
						global::Corgi.Spec.SpecGuildRaidGroup created = new global::Corgi.Spec.SpecGuildRaidGroup();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildRaidGroup specGuildRaidGroup = (global::Corgi.Spec.SpecGuildRaidGroup)obj;
					global::ProtoBuf.SubItemToken token71 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildRaidGroup, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token71, source);
					continue;
				}
				// Tag 178 selects SpecGuildRaidDungeon. Example: tag 177 followed by tag 178
				// builds a SpecGuildRaidGroup and then replaces it with a SpecGuildRaidDungeon
				// merged from it.
				if (num == 178)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildRaidDungeon))
					{
						global::Corgi.Spec.SpecGuildRaidDungeon created = new global::Corgi.Spec.SpecGuildRaidDungeon();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildRaidDungeon specGuildRaidDungeon = (global::Corgi.Spec.SpecGuildRaidDungeon)obj;
					global::ProtoBuf.SubItemToken token72 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildRaidDungeon, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token72, source);
					continue;
				}
				// Tag 179 selects SpecGuildRaidStageInfo. The reader's depth returns to the outer
				// message after EndSubItem, so the next header belongs to StaticSpecData again.
				if (num == 179)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildRaidStageInfo))
					{
						global::Corgi.Spec.SpecGuildRaidStageInfo created = new global::Corgi.Spec.SpecGuildRaidStageInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildRaidStageInfo specGuildRaidStageInfo = (global::Corgi.Spec.SpecGuildRaidStageInfo)obj;
					global::ProtoBuf.SubItemToken token73 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildRaidStageInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token73, source);
					continue;
				}
				// Tag 180 selects SpecGuildRaidRewardInfo, the last of the guild raid classes that
				// began at 177.
				if (num == 180)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildRaidRewardInfo))
					{
						global::Corgi.Spec.SpecGuildRaidRewardInfo created = new global::Corgi.Spec.SpecGuildRaidRewardInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildRaidRewardInfo specGuildRaidRewardInfo = (global::Corgi.Spec.SpecGuildRaidRewardInfo)obj;
					global::ProtoBuf.SubItemToken token74 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildRaidRewardInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token74, source);
					continue;
				}
				// Tag 181 selects SpecGuildRankingRewardInfo. It is a different class from
				// SpecRankingRewardInfo at tag 154 and SpecTermRankingRewardInfo at tag 173.
				if (num == 181)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildRankingRewardInfo))
					{
						global::Corgi.Spec.SpecGuildRankingRewardInfo created = new global::Corgi.Spec.SpecGuildRankingRewardInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildRankingRewardInfo specGuildRankingRewardInfo = (global::Corgi.Spec.SpecGuildRankingRewardInfo)obj;
					global::ProtoBuf.SubItemToken token75 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildRankingRewardInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token75, source);
					continue;
				}
				// Tag 182 selects SpecGuildConfig. When this tag appears after field 1, the base
				// object with its code is merged into the new SpecGuildConfig first.
				if (num == 182)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildConfig))
					{
						global::Corgi.Spec.SpecGuildConfig created = new global::Corgi.Spec.SpecGuildConfig();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildConfig specGuildConfig = (global::Corgi.Spec.SpecGuildConfig)obj;
					global::ProtoBuf.SubItemToken token76 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildConfig, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token76, source);
					continue;
				}
				// Tag 183 selects SpecGuildAuthority. A repeated 183 block keeps the same
				// instance, because the is check passes on the second occurrence.
				if (num == 183)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildAuthority))
					{
						global::Corgi.Spec.SpecGuildAuthority created = new global::Corgi.Spec.SpecGuildAuthority();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildAuthority specGuildAuthority = (global::Corgi.Spec.SpecGuildAuthority)obj;
					global::ProtoBuf.SubItemToken token77 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildAuthority, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token77, source);
					continue;
				}
				// Tag 184 selects SpecSubStoryDungeonGroupInfo. It is a separate class from
				// SpecDungeonGroupInfo at tag 111.
				if (num == 184)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSubStoryDungeonGroupInfo))
					{
						global::Corgi.Spec.SpecSubStoryDungeonGroupInfo created = new global::Corgi.Spec.SpecSubStoryDungeonGroupInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSubStoryDungeonGroupInfo specSubStoryDungeonGroupInfo = (global::Corgi.Spec.SpecSubStoryDungeonGroupInfo)obj;
					global::ProtoBuf.SubItemToken token78 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSubStoryDungeonGroupInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token78, source);
					continue;
				}
				// Tag 185 selects SpecPresetCharaInfo. The class name is used as written; the
				// branch follows the same create, merge and read steps.
				if (num == 185)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecPresetCharaInfo))
					{
						global::Corgi.Spec.SpecPresetCharaInfo created = new global::Corgi.Spec.SpecPresetCharaInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecPresetCharaInfo specPresetCharaInfo = (global::Corgi.Spec.SpecPresetCharaInfo)obj;
					global::ProtoBuf.SubItemToken token79 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specPresetCharaInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token79, source);
					continue;
				}
				// Tag 186 selects SpecGuildContribution. The object passed to the typed overload
				// is the one just produced by Merge when a swap occurred, or the unchanged obj
				// otherwise.
				if (num == 186)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildContribution))
					{
						global::Corgi.Spec.SpecGuildContribution created = new global::Corgi.Spec.SpecGuildContribution();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildContribution specGuildContribution = (global::Corgi.Spec.SpecGuildContribution)obj;
					global::ProtoBuf.SubItemToken token80 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildContribution, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token80, source);
					continue;
				}
				// Tag 187 selects SpecGuildBenefit. Every field of the nested message belongs to
				// this subtype's overload; this method sees only its outer header.
				if (num == 187)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildBenefit))
					{
						global::Corgi.Spec.SpecGuildBenefit created = new global::Corgi.Spec.SpecGuildBenefit();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildBenefit specGuildBenefit = (global::Corgi.Spec.SpecGuildBenefit)obj;
					global::ProtoBuf.SubItemToken token81 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildBenefit, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token81, source);
					continue;
				}
				// Tag 188 selects SpecGuildMissionInfo. Tags 189, 190 and 191 carry related class
				// names but each creates its own class.
				if (num == 188)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildMissionInfo))
					{
						global::Corgi.Spec.SpecGuildMissionInfo created = new global::Corgi.Spec.SpecGuildMissionInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildMissionInfo specGuildMissionInfo = (global::Corgi.Spec.SpecGuildMissionInfo)obj;
					global::ProtoBuf.SubItemToken token82 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildMissionInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token82, source);
					continue;
				}
				// Tag 189 selects SpecGuildMissionStepInfo. Example: tag 188 then tag 189 leaves
				// obj as the object built for 189, merged from the SpecGuildMissionInfo.
				if (num == 189)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildMissionStepInfo))
					{
						global::Corgi.Spec.SpecGuildMissionStepInfo created = new global::Corgi.Spec.SpecGuildMissionStepInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildMissionStepInfo specGuildMissionStepInfo = (global::Corgi.Spec.SpecGuildMissionStepInfo)obj;
					global::ProtoBuf.SubItemToken token83 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildMissionStepInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token83, source);
					continue;
				}
				// Tag 190 selects SpecGuildPersonalMissionInfo. It is a different class from
				// SpecGuildMissionInfo at tag 188.
				if (num == 190)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildPersonalMissionInfo))
					{
						global::Corgi.Spec.SpecGuildPersonalMissionInfo created = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildPersonalMissionInfo specGuildPersonalMissionInfo = (global::Corgi.Spec.SpecGuildPersonalMissionInfo)obj;
					global::ProtoBuf.SubItemToken token84 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildPersonalMissionInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token84, source);
					continue;
				}
				// Tag 191 selects SpecGuildPersonalMissionStepInfo. As in the other branches, its
				// sub-item token is opened and closed within this block.
				if (num == 191)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildPersonalMissionStepInfo))
					{
						global::Corgi.Spec.SpecGuildPersonalMissionStepInfo created = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildPersonalMissionStepInfo specGuildPersonalMissionStepInfo = (global::Corgi.Spec.SpecGuildPersonalMissionStepInfo)obj;
					global::ProtoBuf.SubItemToken token85 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildPersonalMissionStepInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token85, source);
					continue;
				}
				// Tag 192 selects SpecGuildShop. Tag 193 after it has no branch and is skipped.
				if (num == 192)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildShop))
					{
						global::Corgi.Spec.SpecGuildShop created = new global::Corgi.Spec.SpecGuildShop();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildShop specGuildShop = (global::Corgi.Spec.SpecGuildShop)obj;
					global::ProtoBuf.SubItemToken token86 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildShop, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token86, source);
					continue;
				}
				// Tag 194 selects SpecAchievementStepInfo, the same class as tag 101. Because the
				// is check passes for both, tags 101 and 194 in one stream read into a single
				// object.
				if (num == 194)
				{
					// If obj became a SpecAchievementStepInfo through tag 101, this check fails
					// and no second instance is created.
					if (obj != null && !(obj is global::Corgi.Spec.SpecAchievementStepInfo))
					{
						global::Corgi.Spec.SpecAchievementStepInfo created = new global::Corgi.Spec.SpecAchievementStepInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAchievementStepInfo specAchievementStepInfo = (global::Corgi.Spec.SpecAchievementStepInfo)obj;
					global::ProtoBuf.SubItemToken token87 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAchievementStepInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token87, source);
					continue;
				}
				// Tag 195 selects SpecBlessingInfo. Reaching this test means all 94 earlier tag
				// comparisons have failed.
				if (num == 195)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecBlessingInfo))
					{
						global::Corgi.Spec.SpecBlessingInfo created = new global::Corgi.Spec.SpecBlessingInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecBlessingInfo specBlessingInfo = (global::Corgi.Spec.SpecBlessingInfo)obj;
					global::ProtoBuf.SubItemToken token88 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specBlessingInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token88, source);
					continue;
				}
				// Tag 196 selects SpecGuildLanguage. It is a separate class from SpecLangInfo at
				// tag 121.
				if (num == 196)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildLanguage))
					{
						global::Corgi.Spec.SpecGuildLanguage created = new global::Corgi.Spec.SpecGuildLanguage();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildLanguage specGuildLanguage = (global::Corgi.Spec.SpecGuildLanguage)obj;
					global::ProtoBuf.SubItemToken token89 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildLanguage, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token89, source);
					continue;
				}
				// Tag 197 selects SpecVipRewardInfo. Example: tag 152 then tag 197 builds a
				// SpecVipBonusInfo and then replaces it with a SpecVipRewardInfo merged from it.
				if (num == 197)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecVipRewardInfo))
					{
						global::Corgi.Spec.SpecVipRewardInfo created = new global::Corgi.Spec.SpecVipRewardInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecVipRewardInfo specVipRewardInfo = (global::Corgi.Spec.SpecVipRewardInfo)obj;
					global::ProtoBuf.SubItemToken token90 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specVipRewardInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token90, source);
					continue;
				}
				// Tag 198 selects SpecStatValue. The branch does not depend on what was read
				// before, except for choosing whether to create a new instance.
				if (num == 198)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecStatValue))
					{
						global::Corgi.Spec.SpecStatValue created = new global::Corgi.Spec.SpecStatValue();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecStatValue specStatValue = (global::Corgi.Spec.SpecStatValue)obj;
					global::ProtoBuf.SubItemToken token91 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specStatValue, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token91, source);
					continue;
				}
				// Tag 199 selects SpecGuildAchievementInfo. It is a different class from
				// SpecAchievementInfo at tag 102.
				if (num == 199)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildAchievementInfo))
					{
						global::Corgi.Spec.SpecGuildAchievementInfo created = new global::Corgi.Spec.SpecGuildAchievementInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildAchievementInfo specGuildAchievementInfo = (global::Corgi.Spec.SpecGuildAchievementInfo)obj;
					global::ProtoBuf.SubItemToken token92 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildAchievementInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token92, source);
					continue;
				}
				// Tag 200 selects SpecGuildAchievementStepInfo. It is a different class from
				// SpecAchievementStepInfo at tags 101 and 194.
				if (num == 200)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecGuildAchievementStepInfo))
					{
						global::Corgi.Spec.SpecGuildAchievementStepInfo created = new global::Corgi.Spec.SpecGuildAchievementStepInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecGuildAchievementStepInfo specGuildAchievementStepInfo = (global::Corgi.Spec.SpecGuildAchievementStepInfo)obj;
					global::ProtoBuf.SubItemToken token93 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specGuildAchievementStepInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token93, source);
					continue;
				}
				// Tag 201 selects SpecSkinInfo. When obj is null on entry, the cast yields null
				// and the typed overload decides what to return.
				if (num == 201)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSkinInfo))
					{
						global::Corgi.Spec.SpecSkinInfo created = new global::Corgi.Spec.SpecSkinInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSkinInfo specSkinInfo = (global::Corgi.Spec.SpecSkinInfo)obj;
					global::ProtoBuf.SubItemToken token94 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSkinInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token94, source);
					continue;
				}
				// Tag 202 selects SpecCharacterModelInfo. It is a separate class from
				// SpecModelInfo at tag 103.
				if (num == 202)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecCharacterModelInfo))
					{
						global::Corgi.Spec.SpecCharacterModelInfo created = new global::Corgi.Spec.SpecCharacterModelInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecCharacterModelInfo specCharacterModelInfo = (global::Corgi.Spec.SpecCharacterModelInfo)obj;
					global::ProtoBuf.SubItemToken token95 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specCharacterModelInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token95, source);
					continue;
				}
				// Tag 203 selects SpecAtlasInfo. The following tag, 204, selects a separate class
				// with a related name.
				if (num == 203)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAtlasInfo))
					{
						global::Corgi.Spec.SpecAtlasInfo created = new global::Corgi.Spec.SpecAtlasInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAtlasInfo specAtlasInfo = (global::Corgi.Spec.SpecAtlasInfo)obj;
					global::ProtoBuf.SubItemToken token96 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAtlasInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token96, source);
					continue;
				}
				// Tag 204 selects SpecAtlasMatchInfo. Example: tag 203 followed by tag 204
				// replaces the SpecAtlasInfo with a SpecAtlasMatchInfo filled from it through
				// Merge.
				if (num == 204)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecAtlasMatchInfo))
					{
						global::Corgi.Spec.SpecAtlasMatchInfo created = new global::Corgi.Spec.SpecAtlasMatchInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecAtlasMatchInfo specAtlasMatchInfo = (global::Corgi.Spec.SpecAtlasMatchInfo)obj;
					global::ProtoBuf.SubItemToken token97 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specAtlasMatchInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token97, source);
					continue;
				}
				// Tag 205 selects SpecEnchanceStatInfo; the class name is used as written.
				if (num == 205)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEnchanceStatInfo))
					{
						global::Corgi.Spec.SpecEnchanceStatInfo created = new global::Corgi.Spec.SpecEnchanceStatInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEnchanceStatInfo specEnchanceStatInfo = (global::Corgi.Spec.SpecEnchanceStatInfo)obj;
					global::ProtoBuf.SubItemToken token98 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEnchanceStatInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token98, source);
					continue;
				}
				// Tag 206 selects SpecSmeltInfo, the first of three classes named SpecSmelt at
				// tags 206 to 208.
				if (num == 206)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSmeltInfo))
					{
						global::Corgi.Spec.SpecSmeltInfo created = new global::Corgi.Spec.SpecSmeltInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSmeltInfo specSmeltInfo = (global::Corgi.Spec.SpecSmeltInfo)obj;
					global::ProtoBuf.SubItemToken token99 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSmeltInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token99, source);
					continue;
				}
				// Tag 207 selects SpecSmeltStatInfo. A repeat of 207 merges into the same object;
				// a switch to 206 or 208 creates a new one.
				if (num == 207)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSmeltStatInfo))
					{
						global::Corgi.Spec.SpecSmeltStatInfo created = new global::Corgi.Spec.SpecSmeltStatInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSmeltStatInfo specSmeltStatInfo = (global::Corgi.Spec.SpecSmeltStatInfo)obj;
					global::ProtoBuf.SubItemToken token100 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSmeltStatInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token100, source);
					continue;
				}
				// Tag 208 selects SpecSmeltResetInfo, the last of the SpecSmelt classes.
				if (num == 208)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSmeltResetInfo))
					{
						global::Corgi.Spec.SpecSmeltResetInfo created = new global::Corgi.Spec.SpecSmeltResetInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSmeltResetInfo specSmeltResetInfo = (global::Corgi.Spec.SpecSmeltResetInfo)obj;
					global::ProtoBuf.SubItemToken token101 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSmeltResetInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token101, source);
					continue;
				}
				// Tag 209 selects SpecRelicInfo. It is a separate class from SpecRelicEnhanceInfo
				// at tag 212.
				if (num == 209)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRelicInfo))
					{
						global::Corgi.Spec.SpecRelicInfo created = new global::Corgi.Spec.SpecRelicInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRelicInfo specRelicInfo = (global::Corgi.Spec.SpecRelicInfo)obj;
					global::ProtoBuf.SubItemToken token102 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRelicInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token102, source);
					continue;
				}
				// Tag 210 selects SpecExploreInfo. The nested read is bounded, so a short or empty
				// body ends the inner read without touching outer fields.
				if (num == 210)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecExploreInfo))
					{
						global::Corgi.Spec.SpecExploreInfo created = new global::Corgi.Spec.SpecExploreInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecExploreInfo specExploreInfo = (global::Corgi.Spec.SpecExploreInfo)obj;
					global::ProtoBuf.SubItemToken token103 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specExploreInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token103, source);
					continue;
				}
				// Tag 211 selects SpecLuxuryInfo. It is a separate class from
				// SpecLuxuryAdvanceInfo at tag 213.
				if (num == 211)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecLuxuryInfo))
					{
						global::Corgi.Spec.SpecLuxuryInfo created = new global::Corgi.Spec.SpecLuxuryInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecLuxuryInfo specLuxuryInfo = (global::Corgi.Spec.SpecLuxuryInfo)obj;
					global::ProtoBuf.SubItemToken token104 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specLuxuryInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token104, source);
					continue;
				}
				// Tag 212 selects SpecRelicEnhanceInfo. Example: tag 209 then tag 212 builds a
				// SpecRelicInfo, then replaces it with a SpecRelicEnhanceInfo merged from it.
				if (num == 212)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecRelicEnhanceInfo))
					{
						global::Corgi.Spec.SpecRelicEnhanceInfo created = new global::Corgi.Spec.SpecRelicEnhanceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecRelicEnhanceInfo specRelicEnhanceInfo = (global::Corgi.Spec.SpecRelicEnhanceInfo)obj;
					global::ProtoBuf.SubItemToken token105 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specRelicEnhanceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token105, source);
					continue;
				}
				// Tag 213 selects SpecLuxuryAdvanceInfo. The new object is registered before
				// Merge, just as in the other branches.
				if (num == 213)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecLuxuryAdvanceInfo))
					{
						global::Corgi.Spec.SpecLuxuryAdvanceInfo created = new global::Corgi.Spec.SpecLuxuryAdvanceInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecLuxuryAdvanceInfo specLuxuryAdvanceInfo = (global::Corgi.Spec.SpecLuxuryAdvanceInfo)obj;
					global::ProtoBuf.SubItemToken token106 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specLuxuryAdvanceInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token106, source);
					continue;
				}
				// Tag 214 selects SpecEquipGachaLevelInfo, the first of four classes named
				// SpecEquip at tags 214 to 217.
				if (num == 214)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipGachaLevelInfo))
					{
						global::Corgi.Spec.SpecEquipGachaLevelInfo created = new global::Corgi.Spec.SpecEquipGachaLevelInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipGachaLevelInfo specEquipGachaLevelInfo = (global::Corgi.Spec.SpecEquipGachaLevelInfo)obj;
					global::ProtoBuf.SubItemToken token107 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipGachaLevelInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token107, source);
					continue;
				}
				// Tag 215 selects SpecEquipBonusStatInfo. Only the header tag matters for choosing
				// this branch.
				if (num == 215)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipBonusStatInfo))
					{
						global::Corgi.Spec.SpecEquipBonusStatInfo created = new global::Corgi.Spec.SpecEquipBonusStatInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipBonusStatInfo specEquipBonusStatInfo = (global::Corgi.Spec.SpecEquipBonusStatInfo)obj;
					global::ProtoBuf.SubItemToken token108 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipBonusStatInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token108, source);
					continue;
				}
				// Tag 216 selects SpecEquipEnhanceInfoS2. It is a different class from
				// SpecEquipEnhanceInfo at tag 113, so tag 113 followed by tag 216 creates a new
				// instance.
				if (num == 216)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipEnhanceInfoS2))
					{
						global::Corgi.Spec.SpecEquipEnhanceInfoS2 created = new global::Corgi.Spec.SpecEquipEnhanceInfoS2();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipEnhanceInfoS2 specEquipEnhanceInfoS = (global::Corgi.Spec.SpecEquipEnhanceInfoS2)obj;
					global::ProtoBuf.SubItemToken token109 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipEnhanceInfoS, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token109, source);
					continue;
				}
				// Tag 217 selects SpecEquipSubTypeInfo, the last of the SpecEquip run that began
				// at 214.
				if (num == 217)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecEquipSubTypeInfo))
					{
						global::Corgi.Spec.SpecEquipSubTypeInfo created = new global::Corgi.Spec.SpecEquipSubTypeInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecEquipSubTypeInfo specEquipSubTypeInfo = (global::Corgi.Spec.SpecEquipSubTypeInfo)obj;
					global::ProtoBuf.SubItemToken token110 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specEquipSubTypeInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token110, source);
					continue;
				}
				// Tag 218 selects SpecSoulStoneInfo. The class at tag 219 has a related name but
				// is created by its own branch.
				if (num == 218)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSoulStoneInfo))
					{
						global::Corgi.Spec.SpecSoulStoneInfo created = new global::Corgi.Spec.SpecSoulStoneInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSoulStoneInfo specSoulStoneInfo = (global::Corgi.Spec.SpecSoulStoneInfo)obj;
					global::ProtoBuf.SubItemToken token111 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSoulStoneInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token111, source);
					continue;
				}
				// Tag 219 selects SpecSoulStoneStackCountInfo. Example: tag 218 then tag 219
				// leaves obj as the object built for 219, merged from the SpecSoulStoneInfo.
				if (num == 219)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecSoulStoneStackCountInfo))
					{
						global::Corgi.Spec.SpecSoulStoneStackCountInfo created = new global::Corgi.Spec.SpecSoulStoneStackCountInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecSoulStoneStackCountInfo specSoulStoneStackCountInfo = (global::Corgi.Spec.SpecSoulStoneStackCountInfo)obj;
					global::ProtoBuf.SubItemToken token112 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specSoulStoneStackCountInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token112, source);
					continue;
				}
				// Tag 220 selects SpecShopBossRaidInfo, the highest listed tag. Any tag above 220
				// falls through to the skip path below.
				if (num == 220)
				{
					if (obj != null && !(obj is global::Corgi.Spec.SpecShopBossRaidInfo))
					{
						global::Corgi.Spec.SpecShopBossRaidInfo created = new global::Corgi.Spec.SpecShopBossRaidInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = (global::Corgi.Spec.StaticSpecData)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
					}
					global::Corgi.Spec.SpecShopBossRaidInfo specShopBossRaidInfo = (global::Corgi.Spec.SpecShopBossRaidInfo)obj;
					global::ProtoBuf.SubItemToken token113 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					obj = Read(specShopBossRaidInfo, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token113, source);
					continue;
				}
				// This path is reached for tags with no branch: 2 to 100, the gaps 104, 106, 117,
				// 122, 126, 147 and 193, and anything above 220. Creating the base object first
				// means even a stream made only of unknown fields yields a registered object.
				if (obj == null)
				{
					// The base class is used here because an unlisted tag gives no indication of a
					// subtype.
					obj = new global::Corgi.Spec.StaticSpecData();
					// The object is registered here just as in the subtype branches, so the reader
					// also knows of this instance.
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// SkipField consumes the field's payload according to its wire type and leaves the
				// reader on the next header. Without it, the next loop pass would treat payload
				// bytes as a header.
				source.SkipField();
			}
			else
			{
				// Field 1 needs an object to write into. When none exists yet, the base class is
				// created, and a later subtype tag can still swap it for a subtype through Merge.
				if (obj == null)
				{
					obj = new global::Corgi.Spec.StaticSpecData();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// code is read as a signed 64-bit value. If field 1 appears more than once, each
				// read overwrites the previous one, so the last value wins; for example, code 5
				// followed by code 9 leaves 9.
				obj.code = source.ReadInt64();
			}
		}
		// obj is still null here if the stream was empty, or if the last typed overload returned
		// null with no later field 1 or unknown field. Creating the base object at this point
		// ensures the method returns an object rather than null.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.StaticSpecData();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		// The returned reference may be the caller's obj, a new base object, or a subtype instance
		// created above. Callers must use this value rather than the reference they passed in.
		return obj;
	}
}
