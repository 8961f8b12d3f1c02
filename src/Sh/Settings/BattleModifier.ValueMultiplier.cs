/*
 * Holds two optional float multipliers, one for the attacker and one for the defender, and
 * converts them to and from the protocol buffer wire format as fields 1 and 2. Each value is
 * paired with a presence flag, which the nullable-argument constructor and the stream constructor
 * set only when that value is supplied or read; an unset value reads as 1. WriteTo, the size
 * calculation, Equals and PrintTo all consult the flags. As a result, an unset field is neither
 * written nor compared, and a 1 given explicitly differs from one left unset.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;

namespace Sh.Settings {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ValueMultiplierModifier : pb::GeneratedMessageLite<ValueMultiplierModifier> {
        private ValueMultiplierModifier() { }
        /// <summary>
        /// Passing 1 for both values makes the default instance report both as present. Unlike an
        /// empty parse, it therefore writes both fields (10 bytes).
        /// </summary>
        private static readonly ValueMultiplierModifier defaultInstance = new ValueMultiplierModifier(1F, 1F);
        public const int ExtFieldNumber = 105;
        public static pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier,global::Sh.Settings.ValueMultiplierModifier> Ext;

        static ValueMultiplierModifier() {
            object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new ValueMultiplierModifier(input, extensionRegistry); }
        public static ValueMultiplierModifier DefaultInstance { get { return defaultInstance; } }
        public override ValueMultiplierModifier DefaultInstanceForType { get { return DefaultInstance; } }

        /// <summary>
        /// Presence flags are kept apart from the values because the values default to 1; a false
        /// flag means that 1 was never supplied.
        /// </summary>
        private readonly bool hasAttackerValue;
        private readonly float attackerValue_ = 1F;
        private readonly bool hasDefenderValue;
        private readonly float defenderValue_ = 1F;

        /// <summary>
        /// A null argument leaves that value at 1 and its flag false; for example, (2.5, null)
        /// writes only field 1.
        /// </summary>
        public ValueMultiplierModifier(float? _attackerValue, float? _defenderValue) {
            if (_attackerValue != null) {
                attackerValue_ = _attackerValue.Value;
                hasAttackerValue = true;
            }
            if (_defenderValue != null) {
                defenderValue_ = _defenderValue.Value;
                hasDefenderValue = true;
            }
        }
        public ValueMultiplierModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            uint tag;
            while (input.ReadTag(out tag)) {
                switch (tag) {
                    // Tag 0 cannot name a field and is rejected.
                    case 0: {
                        throw pb::InvalidProtocolBufferException.InvalidTag();
                    }
                    default: {
                        if (pb::WireFormat.IsEndGroupTag(tag)) {
                            input.CheckLastTagZero();
                            return;
                        }
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    }
                    // Tag 13 is field 1 and tag 21 is field 2, both with 32-bit wire type; each
                    // flag takes ReadFloat's return value.
                    case 13: {
                        hasAttackerValue = input.ReadFloat(out attackerValue_);
                        break;
                    }
                    case 21: {
                        hasDefenderValue = input.ReadFloat(out defenderValue_);
                        break;
                    }
                }
            }
            input.CheckLastTagZero();
        }
        public bool HasAttackerValue {
            get { return hasAttackerValue; }
        }

        public float AttackerValue {
            get { return attackerValue_; }
        }

        public bool HasDefenderValue {
            get { return hasDefenderValue; }
        }

        public float DefenderValue {
            get { return defenderValue_; }
        }

        public override void WriteTo(pb::ICodedOutputStream output) {
            CalcSerializedSize();
            if (hasAttackerValue) {
                output.WriteFloat(1, attackerValue_);
            }
            if (hasDefenderValue) {
                output.WriteFloat(2, defenderValue_);
            }
        }

        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }

        private int CalcSerializedSize() {
            int size = 0;
            // Each present value costs 5 bytes (a tag byte plus a four-byte float): both present
            // gives 10, none gives 0.
            if (hasAttackerValue) {
                size += pb::CodedOutputStream.ComputeFloatSize(1, attackerValue_);
            }
            if (hasDefenderValue) {
                size += pb::CodedOutputStream.ComputeFloatSize(2, defenderValue_);
            }
            return size;
        }

        public override int GetHashCode() {
            return 0;
        }

        public override bool Equals(object obj) {
            ValueMultiplierModifier other = obj as ValueMultiplierModifier;
            if (other == null) return false;
            // Values are compared only when both sides have them, so two instances with a false
            // flag are equal whatever floats they store. float.Equals treats NaN as equal to NaN.
            if (hasAttackerValue != other.hasAttackerValue || (hasAttackerValue && !attackerValue_.Equals(other.attackerValue_))) return false;
            if (hasDefenderValue != other.hasDefenderValue || (hasDefenderValue && !defenderValue_.Equals(other.defenderValue_))) return false;
            return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("attackerValue", hasAttackerValue, attackerValue_, writer);
            PrintField("defenderValue", hasDefenderValue, defenderValue_, writer);
        }
    }
    #endregion

}

#endregion Designer generated code
