/*
 * Converts several Corgi enums to and from protobuf varints for the CorgiSpecSerializer type
 * model. Each Write overload emits a field header for field 1 with the Variant wire type, then the
 * enum's integer value. Each Read overload reads only a raw int32, so the caller must already have
 * consumed that header. In both directions a switch maps enum members to integers one to one, and
 * any value not listed is reported through ThrowEnumException. Adding a member to one of these
 * enums therefore needs a matching case in its Write and in its Read, or that value is rejected.
 */
#pragma warning disable 1591, 0612, 3021, 8981
using ProtoBuf;

using Corgi;
using Corgi.Spec;
    #region Manual serializer
    using global::ProtoBuf.Meta;

    /// <summary>
    /// Serializer for CorgiSpec.proto
    /// </summary>
    public sealed partial class CorgiSpecSerializer : TypeModel
    {
        /// <summary>
        /// Decodes a PassiveEffectType from the reader. The unused first parameter only picks this
        /// overload, since C# overloads cannot differ by return type alone. The accepted keys are 0
        /// through 31 with no gaps: key 17 becomes (PassiveEffectType)17, while 32 or -1 fall to
        /// the default branch.
        /// </summary>
        private static Corgi.PassiveEffectType Read(Corgi.PassiveEffectType _, ProtoReader source)
        {
            // Initialized because the default branch ends in a method call rather than a throw
            // statement. Definite-assignment rules need a value on that path before the return.
            Corgi.PassiveEffectType result = default;
            // Only the varint payload is consumed here. No field header is read, so the reader
            // must already sit on the value, with the Variant header handled by the caller.
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.PassiveEffectType)0; break;
                case (int)1: result = (Corgi.PassiveEffectType)1; break;
                case (int)2: result = (Corgi.PassiveEffectType)2; break;
                case (int)3: result = (Corgi.PassiveEffectType)3; break;
                case (int)4: result = (Corgi.PassiveEffectType)4; break;
                case (int)5: result = (Corgi.PassiveEffectType)5; break;
                case (int)6: result = (Corgi.PassiveEffectType)6; break;
                case (int)7: result = (Corgi.PassiveEffectType)7; break;
                case (int)8: result = (Corgi.PassiveEffectType)8; break;
                case (int)9: result = (Corgi.PassiveEffectType)9; break;
                case (int)10: result = (Corgi.PassiveEffectType)10; break;
                case (int)11: result = (Corgi.PassiveEffectType)11; break;
                case (int)12: result = (Corgi.PassiveEffectType)12; break;
                case (int)13: result = (Corgi.PassiveEffectType)13; break;
                case (int)14: result = (Corgi.PassiveEffectType)14; break;
                case (int)15: result = (Corgi.PassiveEffectType)15; break;
                case (int)16: result = (Corgi.PassiveEffectType)16; break;
                case (int)17: result = (Corgi.PassiveEffectType)17; break;
                case (int)18: result = (Corgi.PassiveEffectType)18; break;
                case (int)19: result = (Corgi.PassiveEffectType)19; break;
                case (int)20: result = (Corgi.PassiveEffectType)20; break;
                case (int)21: result = (Corgi.PassiveEffectType)21; break;
                case (int)22: result = (Corgi.PassiveEffectType)22; break;
                case (int)23: result = (Corgi.PassiveEffectType)23; break;
                case (int)24: result = (Corgi.PassiveEffectType)24; break;
                case (int)25: result = (Corgi.PassiveEffectType)25; break;
                case (int)26: result = (Corgi.PassiveEffectType)26; break;
                case (int)27: result = (Corgi.PassiveEffectType)27; break;
                case (int)28: result = (Corgi.PassiveEffectType)28; break;
                case (int)29: result = (Corgi.PassiveEffectType)29; break;
                case (int)30: result = (Corgi.PassiveEffectType)30; break;
                case (int)31: result = (Corgi.PassiveEffectType)31; break;
                // Keys outside 0..31 are reported with the enum type and the offending key. They
                // are never cast straight into the enum, so data carrying an unlisted number fails
                // instead of producing an undefined member.
                default: source.ThrowEnumException(typeof(Corgi.PassiveEffectType), key); break;
            }

            // At this point the result equals the wire integer, because every listed case maps n
            // to (PassiveEffectType)n.
            return result;
        }

        /// <summary>
        /// Encodes a TutorialSceneType as field 1. In protobuf the key byte is (field &lt;&lt; 3) |
        /// wire type, so field 1 Variant is the single byte 08. Value 2 then becomes the two bytes
        /// 08 02.
        /// </summary>
        private static void Write(Corgi.TutorialSceneType value, ProtoWriter dest)
        {
            // The header is written before the value is checked. A value outside the listed cases
            // reaches the default branch with the header already in dest.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.TutorialSceneType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.TutorialSceneType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.TutorialSceneType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                // Any value other than 0, 1 or 2, such as an integer cast to (TutorialSceneType)3,
                // is reported through ProtoWriter. No payload follows the header in that case.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Reverses the TutorialSceneType writer without its header. With bytes 08 01, the caller
        /// takes 08 as the header, then this method reads key 1 and returns (TutorialSceneType)1.
        /// </summary>
        private static Corgi.TutorialSceneType Read(Corgi.TutorialSceneType _, ProtoReader source)
        {
            Corgi.TutorialSceneType result = default;
            // Reads a 32-bit varint. Keys above 2 or below 0 cannot map to a listed member.
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.TutorialSceneType)0; break;
                case (int)1: result = (Corgi.TutorialSceneType)1; break;
                case (int)2: result = (Corgi.TutorialSceneType)2; break;
                // Rejects keys outside 0..2 with the type and key, keeping the accepted set
                // identical to what the matching Write emits.
                default: source.ThrowEnumException(typeof(Corgi.TutorialSceneType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a TutorialCommandType. This is the widest enum here, with 44 cases from 0
        /// through 43. All of them are below 128, so after the 08 header each value takes one
        /// varint byte; for example, 43 is written as 08 2B.
        /// </summary>
        private static void Write(Corgi.TutorialCommandType value, ProtoWriter dest)
        {
            // Every writer in this class uses field number 1 with Variant. The matching reader's
            // caller must therefore expect the value under that field number.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.TutorialCommandType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.TutorialCommandType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.TutorialCommandType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.TutorialCommandType)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case (Corgi.TutorialCommandType)4:
                    ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case (Corgi.TutorialCommandType)5:
                    ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case (Corgi.TutorialCommandType)6:
                    ProtoWriter.WriteInt32((int)6, dest);
                    break;
                case (Corgi.TutorialCommandType)7:
                    ProtoWriter.WriteInt32((int)7, dest);
                    break;
                case (Corgi.TutorialCommandType)8:
                    ProtoWriter.WriteInt32((int)8, dest);
                    break;
                case (Corgi.TutorialCommandType)9:
                    ProtoWriter.WriteInt32((int)9, dest);
                    break;
                case (Corgi.TutorialCommandType)10:
                    ProtoWriter.WriteInt32((int)10, dest);
                    break;
                case (Corgi.TutorialCommandType)11:
                    ProtoWriter.WriteInt32((int)11, dest);
                    break;
                case (Corgi.TutorialCommandType)12:
                    ProtoWriter.WriteInt32((int)12, dest);
                    break;
                case (Corgi.TutorialCommandType)13:
                    ProtoWriter.WriteInt32((int)13, dest);
                    break;
                case (Corgi.TutorialCommandType)14:
                    ProtoWriter.WriteInt32((int)14, dest);
                    break;
                case (Corgi.TutorialCommandType)15:
                    ProtoWriter.WriteInt32((int)15, dest);
                    break;
                case (Corgi.TutorialCommandType)16:
                    ProtoWriter.WriteInt32((int)16, dest);
                    break;
                case (Corgi.TutorialCommandType)17:
                    ProtoWriter.WriteInt32((int)17, dest);
                    break;
                case (Corgi.TutorialCommandType)18:
                    ProtoWriter.WriteInt32((int)18, dest);
                    break;
                case (Corgi.TutorialCommandType)19:
                    ProtoWriter.WriteInt32((int)19, dest);
                    break;
                case (Corgi.TutorialCommandType)20:
                    ProtoWriter.WriteInt32((int)20, dest);
                    break;
                case (Corgi.TutorialCommandType)21:
                    ProtoWriter.WriteInt32((int)21, dest);
                    break;
                case (Corgi.TutorialCommandType)22:
                    ProtoWriter.WriteInt32((int)22, dest);
                    break;
                case (Corgi.TutorialCommandType)23:
                    ProtoWriter.WriteInt32((int)23, dest);
                    break;
                case (Corgi.TutorialCommandType)24:
                    ProtoWriter.WriteInt32((int)24, dest);
                    break;
                case (Corgi.TutorialCommandType)25:
                    ProtoWriter.WriteInt32((int)25, dest);
                    break;
                case (Corgi.TutorialCommandType)26:
                    ProtoWriter.WriteInt32((int)26, dest);
                    break;
                case (Corgi.TutorialCommandType)27:
                    ProtoWriter.WriteInt32((int)27, dest);
                    break;
                case (Corgi.TutorialCommandType)28:
                    ProtoWriter.WriteInt32((int)28, dest);
                    break;
                case (Corgi.TutorialCommandType)29:
                    ProtoWriter.WriteInt32((int)29, dest);
                    break;
                case (Corgi.TutorialCommandType)30:
                    ProtoWriter.WriteInt32((int)30, dest);
                    break;
                case (Corgi.TutorialCommandType)31:
                    ProtoWriter.WriteInt32((int)31, dest);
                    break;
                case (Corgi.TutorialCommandType)32:
                    ProtoWriter.WriteInt32((int)32, dest);
                    break;
                case (Corgi.TutorialCommandType)33:
                    ProtoWriter.WriteInt32((int)33, dest);
                    break;
                case (Corgi.TutorialCommandType)34:
                    ProtoWriter.WriteInt32((int)34, dest);
                    break;
                case (Corgi.TutorialCommandType)35:
                    ProtoWriter.WriteInt32((int)35, dest);
                    break;
                case (Corgi.TutorialCommandType)36:
                    ProtoWriter.WriteInt32((int)36, dest);
                    break;
                case (Corgi.TutorialCommandType)37:
                    ProtoWriter.WriteInt32((int)37, dest);
                    break;
                case (Corgi.TutorialCommandType)38:
                    ProtoWriter.WriteInt32((int)38, dest);
                    break;
                case (Corgi.TutorialCommandType)39:
                    ProtoWriter.WriteInt32((int)39, dest);
                    break;
                case (Corgi.TutorialCommandType)40:
                    ProtoWriter.WriteInt32((int)40, dest);
                    break;
                case (Corgi.TutorialCommandType)41:
                    ProtoWriter.WriteInt32((int)41, dest);
                    break;
                case (Corgi.TutorialCommandType)42:
                    ProtoWriter.WriteInt32((int)42, dest);
                    break;
                case (Corgi.TutorialCommandType)43:
                    ProtoWriter.WriteInt32((int)43, dest);
                    break;
                // Values beyond 43, or any gap a future enum might introduce, are not written and
                // are reported with the value instead.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a TutorialCommandType over keys 0 through 43. Its case list mirrors the writer
        /// above one for one, so a value that round-trips through Write always lands on a listed
        /// case here.
        /// </summary>
        private static Corgi.TutorialCommandType Read(Corgi.TutorialCommandType _, ProtoReader source)
        {
            Corgi.TutorialCommandType result = default;
            // The payload is a signed 32-bit varint. A negative key such as -1 passes decoding but
            // then falls to the default branch.
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.TutorialCommandType)0; break;
                case (int)1: result = (Corgi.TutorialCommandType)1; break;
                case (int)2: result = (Corgi.TutorialCommandType)2; break;
                case (int)3: result = (Corgi.TutorialCommandType)3; break;
                case (int)4: result = (Corgi.TutorialCommandType)4; break;
                case (int)5: result = (Corgi.TutorialCommandType)5; break;
                case (int)6: result = (Corgi.TutorialCommandType)6; break;
                case (int)7: result = (Corgi.TutorialCommandType)7; break;
                case (int)8: result = (Corgi.TutorialCommandType)8; break;
                case (int)9: result = (Corgi.TutorialCommandType)9; break;
                case (int)10: result = (Corgi.TutorialCommandType)10; break;
                case (int)11: result = (Corgi.TutorialCommandType)11; break;
                case (int)12: result = (Corgi.TutorialCommandType)12; break;
                case (int)13: result = (Corgi.TutorialCommandType)13; break;
                case (int)14: result = (Corgi.TutorialCommandType)14; break;
                case (int)15: result = (Corgi.TutorialCommandType)15; break;
                case (int)16: result = (Corgi.TutorialCommandType)16; break;
                case (int)17: result = (Corgi.TutorialCommandType)17; break;
                case (int)18: result = (Corgi.TutorialCommandType)18; break;
                case (int)19: result = (Corgi.TutorialCommandType)19; break;
                case (int)20: result = (Corgi.TutorialCommandType)20; break;
                case (int)21: result = (Corgi.TutorialCommandType)21; break;
                case (int)22: result = (Corgi.TutorialCommandType)22; break;
                case (int)23: result = (Corgi.TutorialCommandType)23; break;
                case (int)24: result = (Corgi.TutorialCommandType)24; break;
                case (int)25: result = (Corgi.TutorialCommandType)25; break;
                case (int)26: result = (Corgi.TutorialCommandType)26; break;
                case (int)27: result = (Corgi.TutorialCommandType)27; break;
                case (int)28: result = (Corgi.TutorialCommandType)28; break;
                case (int)29: result = (Corgi.TutorialCommandType)29; break;
                case (int)30: result = (Corgi.TutorialCommandType)30; break;
                case (int)31: result = (Corgi.TutorialCommandType)31; break;
                case (int)32: result = (Corgi.TutorialCommandType)32; break;
                case (int)33: result = (Corgi.TutorialCommandType)33; break;
                case (int)34: result = (Corgi.TutorialCommandType)34; break;
                case (int)35: result = (Corgi.TutorialCommandType)35; break;
                case (int)36: result = (Corgi.TutorialCommandType)36; break;
                case (int)37: result = (Corgi.TutorialCommandType)37; break;
                case (int)38: result = (Corgi.TutorialCommandType)38; break;
                case (int)39: result = (Corgi.TutorialCommandType)39; break;
                case (int)40: result = (Corgi.TutorialCommandType)40; break;
                case (int)41: result = (Corgi.TutorialCommandType)41; break;
                case (int)42: result = (Corgi.TutorialCommandType)42; break;
                case (int)43: result = (Corgi.TutorialCommandType)43; break;
                // Keys outside 0..43 are reported with the enum type, so an out-of-range number is
                // never turned into a TutorialCommandType.
                default: source.ThrowEnumException(typeof(Corgi.TutorialCommandType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a PhaseSwitchType as header 08 followed by 0, 1 or 2, so value 1 produces 08 01.
        /// </summary>
        private static void Write(Corgi.PhaseSwitchType value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.PhaseSwitchType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.PhaseSwitchType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.PhaseSwitchType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                // Anything other than the three listed values goes to ThrowEnumException with the
                // writer and the value.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a PhaseSwitchType. As with the other readers, the caller positions the reader on
        /// the payload after the header.
        /// </summary>
        private static Corgi.PhaseSwitchType Read(Corgi.PhaseSwitchType _, ProtoReader source)
        {
            Corgi.PhaseSwitchType result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.PhaseSwitchType)0; break;
                case (int)1: result = (Corgi.PhaseSwitchType)1; break;
                case (int)2: result = (Corgi.PhaseSwitchType)2; break;
                // Keys other than 0, 1 and 2 are rejected, matching the writer's range exactly.
                default: source.ThrowEnumException(typeof(Corgi.PhaseSwitchType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a PatternType over the range 0 through 8. Value 8, for example, is written as
        /// header 08 followed by payload 08.
        /// </summary>
        private static void Write(Corgi.PatternType value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.PatternType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.PatternType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.PatternType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.PatternType)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case (Corgi.PatternType)4:
                    ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case (Corgi.PatternType)5:
                    ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case (Corgi.PatternType)6:
                    ProtoWriter.WriteInt32((int)6, dest);
                    break;
                case (Corgi.PatternType)7:
                    ProtoWriter.WriteInt32((int)7, dest);
                    break;
                case (Corgi.PatternType)8:
                    ProtoWriter.WriteInt32((int)8, dest);
                    break;
                // A PatternType value above 8 or below 0 has no case and is reported rather than
                // written.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a PatternType. Key n maps to (PatternType)n for n in 0..8, so a round trip
        /// preserves the number.
        /// </summary>
        private static Corgi.PatternType Read(Corgi.PatternType _, ProtoReader source)
        {
            Corgi.PatternType result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.PatternType)0; break;
                case (int)1: result = (Corgi.PatternType)1; break;
                case (int)2: result = (Corgi.PatternType)2; break;
                case (int)3: result = (Corgi.PatternType)3; break;
                case (int)4: result = (Corgi.PatternType)4; break;
                case (int)5: result = (Corgi.PatternType)5; break;
                case (int)6: result = (Corgi.PatternType)6; break;
                case (int)7: result = (Corgi.PatternType)7; break;
                case (int)8: result = (Corgi.PatternType)8; break;
                // Keys such as 9 end here and are reported together with typeof(PatternType).
                default: source.ThrowEnumException(typeof(Corgi.PatternType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a PatternConType over 0 through 3. Value 3, for example, gives bytes 08 03.
        /// </summary>
        private static void Write(Corgi.PatternConType value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.PatternConType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.PatternConType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.PatternConType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.PatternConType)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                // Values outside 0..3 are reported and no payload is written.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a PatternConType. It accepts the same four keys its writer emits, 0 through 3.
        /// </summary>
        private static Corgi.PatternConType Read(Corgi.PatternConType _, ProtoReader source)
        {
            Corgi.PatternConType result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.PatternConType)0; break;
                case (int)1: result = (Corgi.PatternConType)1; break;
                case (int)2: result = (Corgi.PatternConType)2; break;
                case (int)3: result = (Corgi.PatternConType)3; break;
                // Any other key is rejected with the enum type and the key read.
                default: source.ThrowEnumException(typeof(Corgi.PatternConType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a LoginRewardType over 0 through 6. Value 6 becomes 08 06.
        /// </summary>
        private static void Write(Corgi.LoginRewardType value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.LoginRewardType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.LoginRewardType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.LoginRewardType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.LoginRewardType)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case (Corgi.LoginRewardType)4:
                    ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case (Corgi.LoginRewardType)5:
                    ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case (Corgi.LoginRewardType)6:
                    ProtoWriter.WriteInt32((int)6, dest);
                    break;
                // Values beyond the seven listed cases are reported rather than encoded.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a LoginRewardType, accepting keys 0 through 6 and mapping each to the member
        /// with the same number.
        /// </summary>
        private static Corgi.LoginRewardType Read(Corgi.LoginRewardType _, ProtoReader source)
        {
            Corgi.LoginRewardType result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.LoginRewardType)0; break;
                case (int)1: result = (Corgi.LoginRewardType)1; break;
                case (int)2: result = (Corgi.LoginRewardType)2; break;
                case (int)3: result = (Corgi.LoginRewardType)3; break;
                case (int)4: result = (Corgi.LoginRewardType)4; break;
                case (int)5: result = (Corgi.LoginRewardType)5; break;
                case (int)6: result = (Corgi.LoginRewardType)6; break;
                // Keys outside 0..6 are rejected, so an out-of-range number is never stored in the
                // enum.
                default: source.ThrowEnumException(typeof(Corgi.LoginRewardType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a PackageLimitType over 0 through 5, one payload byte after the 08 header.
        /// </summary>
        private static void Write(Corgi.PackageLimitType value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.PackageLimitType)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.PackageLimitType)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.PackageLimitType)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.PackageLimitType)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case (Corgi.PackageLimitType)4:
                    ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case (Corgi.PackageLimitType)5:
                    ProtoWriter.WriteInt32((int)5, dest);
                    break;
                // Values outside 0..5 are reported with the value and never written.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a PackageLimitType. Key 4, for example, returns (PackageLimitType)4.
        /// </summary>
        private static Corgi.PackageLimitType Read(Corgi.PackageLimitType _, ProtoReader source)
        {
            Corgi.PackageLimitType result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.PackageLimitType)0; break;
                case (int)1: result = (Corgi.PackageLimitType)1; break;
                case (int)2: result = (Corgi.PackageLimitType)2; break;
                case (int)3: result = (Corgi.PackageLimitType)3; break;
                case (int)4: result = (Corgi.PackageLimitType)4; break;
                case (int)5: result = (Corgi.PackageLimitType)5; break;
                // Keys other than 0 through 5 are reported with typeof(PackageLimitType).
                default: source.ThrowEnumException(typeof(Corgi.PackageLimitType), key); break;
            }

            return result;
        }

        /// <summary>
        /// Encodes a GuildAchievementCategory over 0 through 3. Value 0 is still written
        /// explicitly, giving 08 00, because this method does not skip default values.
        /// </summary>
        private static void Write(Corgi.GuildAchievementCategory value, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch(value)
            {
                case (Corgi.GuildAchievementCategory)0:
                    ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case (Corgi.GuildAchievementCategory)1:
                    ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case (Corgi.GuildAchievementCategory)2:
                    ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case (Corgi.GuildAchievementCategory)3:
                    ProtoWriter.WriteInt32((int)3, dest);
                    break;
                // Values outside 0..3 are reported and produce no payload.
                default: ProtoWriter.ThrowEnumException(dest, value); break;
            }
        }

        /// <summary>
        /// Decodes a GuildAchievementCategory over keys 0 through 3. An explicit 0 read from the
        /// wire yields the same member as the initial default.
        /// </summary>
        private static Corgi.GuildAchievementCategory Read(Corgi.GuildAchievementCategory _, ProtoReader source)
        {
            Corgi.GuildAchievementCategory result = default;
            int key = source.ReadInt32();
            switch(key)
            {
                case (int)0: result = (Corgi.GuildAchievementCategory)0; break;
                case (int)1: result = (Corgi.GuildAchievementCategory)1; break;
                case (int)2: result = (Corgi.GuildAchievementCategory)2; break;
                case (int)3: result = (Corgi.GuildAchievementCategory)3; break;
                // Keys outside 0..3 are rejected with the enum type and key.
                default: source.ThrowEnumException(typeof(Corgi.GuildAchievementCategory), key); break;
            }

            // The returned value is the listed member whose number equals the key read.
            return result;
        }
    }
    #endregion
#pragma warning restore 1591, 0612, 3021, 8981
