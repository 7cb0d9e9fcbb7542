/*
 * Reads and writes several skill-spec record types in protobuf wire format, as members of a
 * partial TypeModel. Each Write first rejects any object whose runtime type is not exactly the
 * declared type, then emits a field only when its value differs from that type's default, so zero,
 * false, null and an enum's zero member produce no bytes. Each Read loops over field headers,
 * assigns the fields it knows and skips the rest, and creates its instance lazily so the result is
 * never null. The field numbers and enum-to-integer tables in each Read must match those in the
 * paired Write, or data will land in the wrong members.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class CorgiSpecSerializer : TypeModel {
	/// <summary>
	/// Merges fields 2 (double) and 3 (bool) into the given instance, or into a new one when null;
	/// fields absent from the stream keep whatever value the passed instance already had.
	/// </summary>
	private static Corgi.Spec.SpecStatusSkillEffectObjectInfo Read(Corgi.Spec.SpecStatusSkillEffectObjectInfo instance, ProtoReader source)
	{
		int fieldNumber;
		// A header of zero or less marks the end of this message's fields and ends the loop.
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
					// Creation is repeated in every case so the object exists before the first
					// field is assigned, whichever field number comes first; NoteObject hands the
					// new object to the reader before any member is set.
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecStatusSkillEffectObjectInfo(), source);
					double num3 = source.ReadDouble();
					instance._animationSpeedRatio = num3;
					break;
				case 3:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecStatusSkillEffectObjectInfo(), source);
					bool num4 = source.ReadBoolean();
					instance._replaceCharacter = num4;
					break;
				// SkipField consumes the unknown field's payload according to its wire type,
				// keeping the reader aligned on the next header.
				default:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecStatusSkillEffectObjectInfo(), source);
					source.SkipField();
					break;
			}
		}
		// An empty message never enters the loop, so this line is what still produces a
		// default-valued object.
		if (instance == null)
			ProtoReader.NoteObject(instance = new Corgi.Spec.SpecStatusSkillEffectObjectInfo(), source);
		return instance;
	}
	/// <summary>
	/// Writes gameSpeed as field 2 in 8-byte Fixed64 form; for example 1.5 writes a header and
	/// eight bytes, while 0.0 writes nothing, and because -0.0 compares equal to 0.0 it is skipped
	/// too.
	/// </summary>
	private static void Write(Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo instance, ProtoWriter dest)
	{
		// A derived object is rejected through ThrowUnexpectedSubtype instead of being written
		// with only this type's fields.
		if (instance.GetType() != typeof(Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo))
			TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo), instance.GetType());
		double num3 = instance.gameSpeed;
		if (num3 != default(double)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, dest);
			ProtoWriter.WriteDouble(num3, dest);
		}
	}
	/// <summary>
	/// Only field 2 is read; any other field number is skipped, so gameSpeed stays at its current
	/// or default value if the stream omits it.
	/// </summary>
	private static Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo Read(Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo(), source);
					double num3 = source.ReadDouble();
					instance.gameSpeed = num3;
					break;
				default:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo(), source);
					source.SkipField();
					break;
			}
		}
		if (instance == null)
			ProtoReader.NoteObject(instance = new Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo(), source);
		return instance;
	}
	/// <summary>
	/// Writes fields 21 to 24 in number order: the camera effect as a varint, strength as a 4-byte
	/// float, the ease string, then the rollback flag.
	/// </summary>
	private static void Write(Corgi.Spec.SpecCameraSkillEffectObjectInfo instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(Corgi.Spec.SpecCameraSkillEffectObjectInfo))
			TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecCameraSkillEffectObjectInfo), instance.GetType());
		Corgi.CameraEffectType typeInstance = instance.cameraEffectType;
		// The enum's default value is never written, so `None` is never put on the wire by this
		// branch and a reader that sees no field 21 leaves the field at its default.
		if (typeInstance != default(Corgi.CameraEffectType)) {
			ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
			// Each member maps to a fixed wire integer, e.g. ZoomOutFromTarget writes header 21
			// then 2; a value cast from an integer outside the four named members falls to
			// ThrowEnumException.
			switch (typeInstance) {
				case Corgi.CameraEffectType.None:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case Corgi.CameraEffectType.ZoomInOnTarget:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case Corgi.CameraEffectType.ZoomOutFromTarget:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case Corgi.CameraEffectType.CameraShake:
					ProtoWriter.WriteInt32(3, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, typeInstance);
					break;
			}
			
		}
		// A strength of 0 is omitted, so the reader keeps its own default for it.
		float num30 = instance.effectStrength;
		if (num30 != default(float)) {
			ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(num30, dest);
		}
		// Only a null string is skipped; any non-null string, including a zero-length one, is
		// written with a length prefix.
		String num32 = instance.easeFunc;
		if (num32 != default(String)) {
			ProtoWriter.WriteFieldHeader(23, WireType.String, dest);
			ProtoWriter.WriteString(num32, dest);
		}
		bool num34 = instance.rollBack;
		if (num34 != default(bool)) {
			ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(num34, dest);
		}
	}
	/// <summary>
	/// typeInstance is declared outside the loop and overwritten on each field 21, so if the field
	/// repeats the last value wins.
	/// </summary>
	private static Corgi.Spec.SpecCameraSkillEffectObjectInfo Read(Corgi.Spec.SpecCameraSkillEffectObjectInfo instance, ProtoReader source)
	{
		Corgi.CameraEffectType typeInstance = default(Corgi.CameraEffectType);
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 21:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
					// The wire integer is mapped back through the same table used by Write, e.g. 3
					// becomes CameraShake; any integer without a member throws instead of storing
					// an unnamed enum value.
					int typeValue = source.ReadInt32();
					switch (typeValue) {
						case 0:
							typeInstance = Corgi.CameraEffectType.None;
							break;
						case 1:
							typeInstance = Corgi.CameraEffectType.ZoomInOnTarget;
							break;
						case 2:
							typeInstance = Corgi.CameraEffectType.ZoomOutFromTarget;
							break;
						case 3:
							typeInstance = Corgi.CameraEffectType.CameraShake;
							break;
						default:
							source.ThrowEnumException(typeof(Corgi.CameraEffectType), typeValue);
							break;
					}
					instance.cameraEffectType = typeInstance;
					break;
				case 22:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
					float num4 = source.ReadSingle();
					instance.effectStrength = num4;
					break;
				case 23:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
					// The null check means easeFunc keeps its existing value whenever ReadString
					// yields null.
					String num5 = source.ReadString();
					if (num5 != null)
						instance.easeFunc = num5;
					break;
				case 24:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
					bool num6 = source.ReadBoolean();
					instance.rollBack = num6;
					break;
				default:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
					source.SkipField();
					break;
			}
		}
		if (instance == null)
			ProtoReader.NoteObject(instance = new Corgi.Spec.SpecCameraSkillEffectObjectInfo(), source);
		return instance;
	}
	/// <summary>
	/// Writes level, exp and cost as varints in fields 2 to 4 and expType as a string in field 5;
	/// for example level 3, exp 0 and cost 120 writes fields 2 and 4 only, and the reader leaves
	/// exp at its default.
	/// </summary>
	private static void Write(Corgi.Spec.SpecSkillExpInfo instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(Corgi.Spec.SpecSkillExpInfo))
			TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSkillExpInfo), instance.GetType());
		int num3 = instance.level;
		if (num3 != default(int)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			// WriteInt32 uses plain varint encoding, so a negative level is still written but
			// takes ten bytes under the protobuf int32 rules.
			ProtoWriter.WriteInt32(num3, dest);
		}
		int num5 = instance.exp;
		if (num5 != default(int)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num5, dest);
		}
		int num7 = instance.cost;
		if (num7 != default(int)) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num7, dest);
		}
		String num9 = instance.expType;
		if (num9 != default(String)) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(num9, dest);
		}
	}
	/// <summary>
	/// Reads fields 2 to 5 into the matching members; a string field only replaces expType when
	/// ReadString returns a non-null value.
	/// </summary>
	private static Corgi.Spec.SpecSkillExpInfo Read(Corgi.Spec.SpecSkillExpInfo instance, ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
					int num3 = source.ReadInt32();
					instance.level = num3;
					break;
				case 3:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
					int num4 = source.ReadInt32();
					instance.exp = num4;
					break;
				case 4:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
					int num5 = source.ReadInt32();
					instance.cost = num5;
					break;
				case 5:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
					String num6 = source.ReadString();
					if (num6 != null)
						instance.expType = num6;
					break;
				default:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
					source.SkipField();
					break;
			}
		}
		if (instance == null)
			ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillExpInfo(), source);
		return instance;
	}
	/// <summary>
	/// Writes eight possible fields: desc (2), the feature type as a varint (3), two string
	/// parameters (4, 5), two float parameters (6, 7) and the condition code as a 64-bit varint
	/// (8).
	/// </summary>
	private static void Write(Corgi.Spec.SpecSkillFeatureInfo instance, ProtoWriter dest)
	{
		if (instance.GetType() != typeof(Corgi.Spec.SpecSkillFeatureInfo))
			TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSkillFeatureInfo), instance.GetType());
		String num3 = instance.desc;
		if (num3 != default(String)) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num3, dest);
		}
		Corgi.SkillFeatureType typeInstance = instance.type;
		// The default member is skipped, so `AmplifyingDamage` round-trips only because Read leaves the
		// field at its own default.
		if (typeInstance != default(Corgi.SkillFeatureType)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			// The wire values 0 to 5 follow member order here, e.g. DrainHP writes 2 and
			// AmountFactor writes 5; Read must use the same numbers.
			switch (typeInstance) {
				case Corgi.SkillFeatureType.AmplifyingDamage:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case Corgi.SkillFeatureType.Ignore:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case Corgi.SkillFeatureType.DrainHP:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case Corgi.SkillFeatureType.Force:
					ProtoWriter.WriteInt32(3, dest);
					break;
				case Corgi.SkillFeatureType.Enhance:
					ProtoWriter.WriteInt32(4, dest);
					break;
				case Corgi.SkillFeatureType.AmountFactor:
					ProtoWriter.WriteInt32(5, dest);
					break;
				default:
					ProtoWriter.ThrowEnumException(dest, typeInstance);
					break;
			}
			
		}
		String num11 = instance.param0;
		if (num11 != default(String)) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(num11, dest);
		}
		String num13 = instance.param1;
		if (num13 != default(String)) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			ProtoWriter.WriteString(num13, dest);
		}
		// Floats equal to 0 are omitted, so a zero parameter and an absent one read back the same.
		float num15 = instance.param2;
		if (num15 != default(float)) {
			ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(num15, dest);
		}
		float num17 = instance.param3;
		if (num17 != default(float)) {
			ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(num17, dest);
		}
		// activeConditionCode of 0 is skipped; any other value, including negatives, is written as
		// a varint.
		long num19 = instance.activeConditionCode;
		if (num19 != default(long)) {
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num19, dest);
		}
	}
	/// <summary>
	/// Fills desc, type, the four parameters and the condition code from fields 2 to 8, skipping
	/// any other number.
	/// </summary>
	private static Corgi.Spec.SpecSkillFeatureInfo Read(Corgi.Spec.SpecSkillFeatureInfo instance, ProtoReader source)
	{
		Corgi.SkillFeatureType typeInstance = default(Corgi.SkillFeatureType);
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 2:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					String num3 = source.ReadString();
					if (num3 != null)
						instance.desc = num3;
					break;
				case 3:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					// Maps 0 to 5 back to the six members, e.g. 4 becomes Enhance; any other
					// integer throws through ThrowEnumException.
					int typeValue = source.ReadInt32();
					switch (typeValue) {
						case 0:
							typeInstance = Corgi.SkillFeatureType.AmplifyingDamage;
							break;
						case 1:
							typeInstance = Corgi.SkillFeatureType.Ignore;
							break;
						case 2:
							typeInstance = Corgi.SkillFeatureType.DrainHP;
							break;
						case 3:
							typeInstance = Corgi.SkillFeatureType.Force;
							break;
						case 4:
							typeInstance = Corgi.SkillFeatureType.Enhance;
							break;
						case 5:
							typeInstance = Corgi.SkillFeatureType.AmountFactor;
							break;
						default:
							source.ThrowEnumException(typeof(Corgi.SkillFeatureType), typeValue);
							break;
					}
					instance.type = typeInstance;
					break;
				case 4:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					// As with desc, a null result leaves param0 unchanged rather than clearing it.
					String num4 = source.ReadString();
					if (num4 != null)
						instance.param0 = num4;
					break;
				case 5:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					String num5 = source.ReadString();
					if (num5 != null)
						instance.param1 = num5;
					break;
				case 6:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					float num6 = source.ReadSingle();
					instance.param2 = num6;
					break;
				case 7:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					float num7 = source.ReadSingle();
					instance.param3 = num7;
					break;
				case 8:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					// Reads the 64-bit varint written by Write's field 8; no range check is
					// applied to the value.
					long num8 = source.ReadInt64();
					instance.activeConditionCode = num8;
					break;
				default:
					if (instance == null)
						ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
					source.SkipField();
					break;
			}
		}
		// Guarantees a non-null result even when the message carried no fields at all.
		if (instance == null)
			ProtoReader.NoteObject(instance = new Corgi.Spec.SpecSkillFeatureInfo(), source);
		return instance;
	}
}
