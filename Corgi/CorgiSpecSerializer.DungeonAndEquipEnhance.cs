/*
 * Serializes and deserializes dungeon, sub-story dungeon, equipment-enhance and equipment-grade
 * spec records in the protobuf wire format for a protobuf-net TypeModel. Each Write emits only the
 * fields that differ from their zero, false or null value, tagging each with a fixed field number.
 * Each Read loops over incoming field headers and creates its target object only when the first
 * field arrives, registering it with the reader through NoteObject. SpecSubStoryDungeonInfo
 * travels inside its base SpecDungeonInfo message as a nested sub-message under field 100, and the
 * base Read recurses into the subtype Read to decode it.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
public sealed partial class CorgiSpecSerializer  : ProtoBuf.Meta.TypeModel {    private static void Write(Corgi.Spec.SpecDungeonInfo value, ProtoBuf.ProtoWriter writer){
// The subtype's own fields go out first as a length-prefixed sub-message under field 100. Control
// then falls through, so the inherited base fields are still written at the outer level. Any other
// subclass type makes the next check throw.
if (value is Corgi.Spec.SpecSubStoryDungeonInfo) {
ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, writer);
// The token brackets the nested message; EndSubItem closes it so the reader can tell where the
// sub-message ends.
ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
Write((Corgi.Spec.SpecSubStoryDungeonInfo)value, writer);
ProtoBuf.ProtoWriter.EndSubItem(subToken, writer);
}
else if (value.GetType() != typeof(Corgi.Spec.SpecDungeonInfo))
	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecDungeonInfo), value.GetType());
// The list is written unpacked, with one field-2 header per element, so [5, 7] becomes two
// separate field-2 entries. A null or empty list writes nothing.
System.Collections.Generic.List<long> stages = value.stages;
if (stages != null) {
System.Collections.Generic.List<long>.Enumerator stageEnumerator = stages.GetEnumerator();
try {	while(stageEnumerator.MoveNext()) {
long stage = stageEnumerator.Current;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt64((long)stage, writer);
}
} finally {
stageEnumerator.Dispose();}
}
// Zero is skipped. On read, a missing field leaves the property at whatever the instance already
// holds.
int stamina = (int)value.stamina;
if (stamina != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)stamina, writer);
}
int rewardExp = (int)value.rewardExp;
if (rewardExp != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)rewardExp, writer);
}
int rewardGold = (int)value.rewardGold;
if (rewardGold != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)rewardGold, writer);
}
int recommendedLevel = (int)value.recommendedLevel;
if (recommendedLevel != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)recommendedLevel, writer);
}
// Only null is skipped, so an empty string is still written as a zero-length field 7.
string rankingReward = value.rankingReward;
if (rankingReward != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString((string)rankingReward, writer);
}
int recommendedCS = (int)value.recommendedCS;
if (recommendedCS != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)recommendedCS, writer);
}
int reqCS = (int)value.reqCS;
if (reqCS != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)reqCS, writer);
}
int rankLimit = (int)value.rankLimit;
if (rankLimit != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)rankLimit, writer);
}
// Unlike the other numeric fields, sequence is a 64-bit value and is written with WriteInt64.
long sequence = (long)value.sequence;
if (sequence != (long)0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt64((long)sequence, writer);
}
int rewardGold2 = (int)value.rewardGold2;
if (rewardGold2 != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)rewardGold2, writer);
}
int rewardGold3 = (int)value.rewardGold3;
if (rewardGold3 != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)rewardGold3, writer);
}
int maxFriendCS = (int)value.maxFriendCS;
if (maxFriendCS != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)maxFriendCS, writer);
}
Corgi.DungeonGrade grade = value.grade;
// The default grade is omitted. Each named member is then mapped to an explicit wire number,
// Normal=1, Heroic=2 and Legendary=3, and any other value (for example a cast of 7 to
// DungeonGrade) reaches ThrowEnumException.
if (grade != default(Corgi.DungeonGrade)) {
ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
Corgi.DungeonGrade gradeValue = grade;
if (gradeValue == default(Corgi.DungeonGrade))
	ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
else if (gradeValue == Corgi.DungeonGrade.Normal)
	ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
else if (gradeValue == Corgi.DungeonGrade.Heroic)
	ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
else if (gradeValue == Corgi.DungeonGrade.Legendary)
	ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
else ProtoBuf.ProtoWriter.ThrowEnumException(writer, gradeValue);
}
// Like rankingReward, the icon and ranking strings are skipped only when null.
string titleIcon = value.titleIcon;
if (titleIcon != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString((string)titleIcon, writer);
}
string rewardIcon = value.rewardIcon;
if (rewardIcon != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString((string)rewardIcon, writer);
}
string ranking = value.ranking;
if (ranking != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString((string)ranking, writer);
}
}    private static Corgi.Spec.SpecDungeonInfo Read(Corgi.Spec.SpecDungeonInfo value, ProtoBuf.ProtoReader reader){
// ReadFieldHeader returns 0 at the end of the message or the current sub-item, which ends the
// loop.
while (reader.ReadFieldHeader() > 0) {
switch (reader.FieldNumber) {
case 2: {
// The instance is created lazily on the first recognised field and registered with the reader
// before any property is set.
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
System.Collections.Generic.List<long> stages = value.stages;
System.Collections.Generic.List<long> oldStages = stages;
if (stages == null) stages = new System.Collections.Generic.List<long>();
// Both encodings are accepted. A length-delimited (String) header means a packed run, and varints
// are read until that sub-item is used up.
if (reader.WireType == global::ProtoBuf.WireType.String) {
ProtoBuf.SubItemToken packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
stages.Add((long)reader.ReadInt64());
}
ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
}
else {
// This is the unpacked form. It reads the current element, then keeps taking immediately following
// headers with the same field number, so [2:5][2:7] adds both values in one pass.
int fieldNumber = reader.FieldNumber;
do {
stages.Add((long)reader.ReadInt64());
} while (reader.TryReadFieldHeader(fieldNumber));
}
// Elements are appended to any existing list. The property is reassigned only when a new list had
// to be created because it was null.
oldStages = ((oldStages == (stages)) ? (null) : (stages));
if(oldStages != null) value.stages = oldStages;
break; }
case 3: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.stamina = (int)(reader.ReadInt32());
break; }
case 4: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.rewardExp = (int)(reader.ReadInt32());
break; }
case 5: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.rewardGold = (int)(reader.ReadInt32());
break; }
case 6: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.recommendedLevel = (int)(reader.ReadInt32());
break; }
case 7: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
// A null result from the reader does not overwrite an existing value.
var rankingReward = reader.ReadString();
if (rankingReward != null)
	value.rankingReward = rankingReward;
break; }
case 8: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.recommendedCS = (int)(reader.ReadInt32());
break; }
case 9: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.reqCS = (int)(reader.ReadInt32());
break; }
case 10: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.rankLimit = (int)(reader.ReadInt32());
break; }
case 11: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.sequence = (long)(reader.ReadInt64());
break; }
case 12: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.rewardGold2 = (int)(reader.ReadInt32());
break; }
case 13: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.rewardGold3 = (int)(reader.ReadInt32());
break; }
case 14: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
value.maxFriendCS = (int)(reader.ReadInt32());
break; }
case 15: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
// Wire numbers 0 to 3 map back to the default grade, Normal, Heroic and Legendary. Any other
// number, for example 4, throws an enum exception.
int gradeNumber = reader.ReadInt32();
switch (gradeNumber) {
case (int)(0): {
value.grade = default(Corgi.DungeonGrade);
break; }
case (int)1: {
value.grade = Corgi.DungeonGrade.Normal;
break; }
case (int)2: {
value.grade = Corgi.DungeonGrade.Heroic;
break; }
case (int)3: {
value.grade = Corgi.DungeonGrade.Legendary;
break; }
default:
	reader.ThrowEnumException(typeof(Corgi.DungeonGrade), gradeNumber);
	break;
}
break; }
case 16: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
var titleIcon = reader.ReadString();
if (titleIcon != null)
	value.titleIcon = titleIcon;
break; }
case 17: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
var rewardIcon = reader.ReadString();
if (rewardIcon != null)
	value.rewardIcon = rewardIcon;
break; }
case 18: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
var ranking = reader.ReadString();
if (ranking != null)
	value.ranking = ranking;
break; }
// If an earlier field such as stamina already created a plain SpecDungeonInfo, a
// SpecSubStoryDungeonInfo is created and Merge copies the base data into it. That new object then
// replaces value.
case 100: {
if (value != null && !(value is Corgi.Spec.SpecSubStoryDungeonInfo)) {
	Corgi.Spec.SpecSubStoryDungeonInfo subStoryTarget = new Corgi.Spec.SpecSubStoryDungeonInfo();
	ProtoBuf.ProtoReader.NoteObject(subStoryTarget, reader);
	value = (Corgi.Spec.SpecDungeonInfo)ProtoBuf.ProtoReader.Merge(reader, value, subStoryTarget);
}
// When value is still null the cast gives null, and the subtype Read creates the instance itself.
Corgi.Spec.SpecSubStoryDungeonInfo subStory = (Corgi.Spec.SpecSubStoryDungeonInfo)value;
ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoReader.StartSubItem(reader);
// The returned subtype object becomes value, so base fields that arrive after field 100 land on
// the same instance.
value = Read(subStory, reader);
ProtoBuf.ProtoReader.EndSubItem(subToken, reader);
break; }
// Unknown field numbers are skipped rather than rejected, but they still force an instance to
// exist.
default:
	if (value == null)
		ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
	reader.SkipField();
	break;
}
}
// An empty message still yields a new SpecDungeonInfo, so this method never returns null.
if(value == null) ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecDungeonInfo(), reader);
return value;
}    private static void Write(Corgi.Spec.SpecSubStoryDungeonInfo value, ProtoBuf.ProtoWriter writer){
// This type is checked for an exact match, so only SpecSubStoryDungeonInfo itself is accepted. Its
// field numbers 9 and 10 live inside the field-100 sub-message, so they do not clash with the base
// fields 9 and 10.
if (value.GetType() != typeof(Corgi.Spec.SpecSubStoryDungeonInfo))
	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSubStoryDungeonInfo), value.GetType());
// Like the base stages list, presetChar is written unpacked, one field-9 header per element, and a
// null list is skipped.
System.Collections.Generic.List<int> presetChar = value.presetChar;
if (presetChar != null) {
System.Collections.Generic.List<int>.Enumerator presetEnumerator = presetChar.GetEnumerator();
try {	while(presetEnumerator.MoveNext()) {
int preset = presetEnumerator.Current;
ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)preset, writer);
}
} finally {
presetEnumerator.Dispose();}
}
bool openedEpisode = (bool)value.openedEpisode;
// false is the default and is not written. A missing field 10 therefore leaves openedEpisode
// unchanged on read.
if (openedEpisode) {
ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteBoolean((bool)openedEpisode, writer);
}
}    private static Corgi.Spec.SpecSubStoryDungeonInfo Read(Corgi.Spec.SpecSubStoryDungeonInfo value, ProtoBuf.ProtoReader reader){
// When called from the base Read, this loop runs inside the field-100 sub-item and stops at its
// end.
while (reader.ReadFieldHeader() > 0) {
switch (reader.FieldNumber) {
// Like the stages case, this reads packed or unpacked data and appends it to any existing list.
case 9: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecSubStoryDungeonInfo(), reader);
System.Collections.Generic.List<int> presetChar = value.presetChar;
System.Collections.Generic.List<int> oldPresetChar = presetChar;
if (presetChar == null) presetChar = new System.Collections.Generic.List<int>();
if (reader.WireType == global::ProtoBuf.WireType.String) {
ProtoBuf.SubItemToken packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
presetChar.Add((int)reader.ReadInt32());
}
ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
}
else {
int fieldNumber = reader.FieldNumber;
do {
presetChar.Add((int)reader.ReadInt32());
} while (reader.TryReadFieldHeader(fieldNumber));
}
// The list is assigned back only when a new one replaced a null property.
oldPresetChar = ((oldPresetChar == (presetChar)) ? (null) : (presetChar));
if(oldPresetChar != null) value.presetChar = oldPresetChar;
break; }
case 10: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecSubStoryDungeonInfo(), reader);
value.openedEpisode = (bool)(reader.ReadBoolean());
break; }
default:
	if (value == null)
		ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecSubStoryDungeonInfo(), reader);
	reader.SkipField();
	break;
}
}
// A sub-message with no fields still produces a SpecSubStoryDungeonInfo.
if(value == null) ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecSubStoryDungeonInfo(), reader);
return value;
}    private static void Write(Corgi.Spec.SpecEquipEnhanceInfo value, ProtoBuf.ProtoWriter writer){
// SpecEquipEnhanceInfo accepts no subclasses, so a derived instance throws here.
if (value.GetType() != typeof(Corgi.Spec.SpecEquipEnhanceInfo))
	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecEquipEnhanceInfo), value.GetType());
int goldCost = (int)value.goldCost;
if (goldCost != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)goldCost, writer);
}
int dustCountModifier = (int)value.dustCountModifier;
if (dustCountModifier != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)dustCountModifier, writer);
}
int valueIncrease = (int)value.valueIncrease;
if (valueIncrease != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)valueIncrease, writer);
}
// dustRatio is written as a 4-byte Fixed32 float. The test is an exact float comparison, so -0f
// equals 0f and is omitted, while NaN is unequal to 0f and is written.
float dustRatio = (float)value.dustRatio;
if (dustRatio != 0f) {
ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
ProtoBuf.ProtoWriter.WriteSingle((float)dustRatio, writer);
}
int valueIncreaseT6 = (int)value.valueIncreaseT6;
if (valueIncreaseT6 != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)valueIncreaseT6, writer);
}
int enhanceExp = (int)value.enhanceExp;
if (enhanceExp != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)enhanceExp, writer);
}
}    private static Corgi.Spec.SpecEquipEnhanceInfo Read(Corgi.Spec.SpecEquipEnhanceInfo value, ProtoBuf.ProtoReader reader){
// Fields are decoded by number in any order. A repeated field number simply overwrites the earlier
// value.
while (reader.ReadFieldHeader() > 0) {
switch (reader.FieldNumber) {
case 2: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
value.goldCost = (int)(reader.ReadInt32());
break; }
case 3: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
value.dustCountModifier = (int)(reader.ReadInt32());
break; }
case 4: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
value.valueIncrease = (int)(reader.ReadInt32());
break; }
case 5: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
// This reads the Fixed32 float written as field 5.
value.dustRatio = (float)(reader.ReadSingle());
break; }
case 6: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
value.valueIncreaseT6 = (int)(reader.ReadInt32());
break; }
case 7: {
if (value == null)
	ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
value.enhanceExp = (int)(reader.ReadInt32());
break; }
default:
	if (value == null)
		ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
	reader.SkipField();
	break;
}
}
// A message with no fields still returns a new SpecEquipEnhanceInfo, never null.
if(value == null) ProtoBuf.ProtoReader.NoteObject(value = new Corgi.Spec.SpecEquipEnhanceInfo(), reader);
return value;
}    private static void Write(Corgi.Spec.SpecEquipGradeInfo value, ProtoBuf.ProtoWriter writer){
// Only the exact SpecEquipGradeInfo type is accepted.
if (value.GetType() != typeof(Corgi.Spec.SpecEquipGradeInfo))
	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecEquipGradeInfo), value.GetType());
// Like dustRatio, valueFactor is a Fixed32 float that is omitted only when it compares equal to
// 0f.
float valueFactor = (float)value.valueFactor;
if (valueFactor != 0f) {
ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
ProtoBuf.ProtoWriter.WriteSingle((float)valueFactor, writer);
}
Corgi.EquipGrade grade = value.grade;
// The grade is written with explicit numbers: Common=1, Rare=2, Epic=3, Fabled=4 and Legendary=5.
// The default is omitted, and any unnamed value throws.
if (grade != default(Corgi.EquipGrade)) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
Corgi.EquipGrade gradeValue = grade;
if (gradeValue == default(Corgi.EquipGrade))
	ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
else if (gradeValue == Corgi.EquipGrade.Common)
	ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
else if (gradeValue == Corgi.EquipGrade.Rare)
	ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
else if (gradeValue == Corgi.EquipGrade.Epic)
	ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
else if (gradeValue == Corgi.EquipGrade.Fabled)
	ProtoBuf.ProtoWriter.WriteInt32((int)4, writer);
else if (gradeValue == Corgi.EquipGrade.Legendary)
	ProtoBuf.ProtoWriter.WriteInt32((int)5, writer);
else ProtoBuf.ProtoWriter.ThrowEnumException(writer, gradeValue);
}
// Only true is written. false matches the default and is left out.
bool bindable = (bool)value.bindable;
if (bindable) {
ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteBoolean((bool)bindable, writer);
}
// Only null is skipped here, so an empty string is still written.
string clearBindType = value.clearBindType;
if (clearBindType != null) {
ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString((string)clearBindType, writer);
}
int clearBindCost = (int)value.clearBindCost;
if (clearBindCost != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)clearBindCost, writer);
}
int maxEnhance = (int)value.maxEnhance;
if (maxEnhance != 0) {
ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)maxEnhance, writer);
}
// fuseItemValue follows the same exact-zero rule as the other floats.
float fuseItemValue = (float)value.fuseItemValue;
if (fuseItemValue != 0f) {
ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
ProtoBuf.ProtoWriter.WriteSingle((float)fuseItemValue, writer);
}
// enhancerCodes and enhancerCount are written as two independent repeated fields, 9 and 10, each
// element under its own header. The two lists are not compared or paired here.
System.Collections.Generic.List<int> enhancerCodes = value.enhancerCodes;
if (enhancerCodes != null) {
System.Collections.Generic.List<int>.Enumerator codeEnumerator = enhancerCodes.GetEnumerator();
try {	while(codeEnumerator.MoveNext()) {
int code = codeEnumerator.Current;
ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)code, writer);
}
} finally {
// Disposing in finally releases the enumerator even if a write throws partway through the list.
codeEnumerator.Dispose();}
}
// A null enhancerCount writes nothing, whatever enhancerCodes contains.
System.Collections.Generic.List<int> enhancerCount = value.enhancerCount;
if (enhancerCount != null) {
System.Collections.Generic.List<int>.Enumerator countEnumerator = enhancerCount.GetEnumerator();
try {	while(countEnumerator.MoveNext()) {
int count = countEnumerator.Current;
ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32((int)count, writer);
}
} finally {
countEnumerator.Dispose();}
}
}
}
