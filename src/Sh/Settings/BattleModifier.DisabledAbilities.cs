/*
 * Carries an immutable, ordered list of integer ids and converts it to and from the protocol
 * buffer wire format as repeated field 1. The stream constructor accepts both unpacked (tag 8) and
 * packed (tag 10) encodings and concatenates every occurrence. If none appeared, it substitutes a
 * shared empty collection, so abilities_ is non-null after either constructor and the Count-based
 * members can rely on that. WriteTo omits the field entirely when the list is empty, and the size
 * calculation counts one tag byte per element plus each id's varint width.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sh.Settings {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class DisableAbilitiesModifier : pb::GeneratedMessageLite<DisableAbilitiesModifier> {

        /// <summary>
        /// Built from null, so the default instance holds the shared empty collection.
        /// </summary>
        private static readonly DisableAbilitiesModifier defaultInstance = new DisableAbilitiesModifier(null);
        public const int ExtFieldNumber = 103;
        public static pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier,global::Sh.Settings.DisableAbilitiesModifier> Ext;

        static DisableAbilitiesModifier() {
            object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new DisableAbilitiesModifier(input, extensionRegistry); }
        public static DisableAbilitiesModifier DefaultInstance { get { return defaultInstance; } }
        public override DisableAbilitiesModifier DefaultInstanceForType { get { return DefaultInstance; } }

        private readonly ReadOnlyCollection<int> abilities_;
        public DisableAbilitiesModifier(scg::IList<int> _abilities) {
            // ReadOnlyCollection wraps the caller's list without copying it, so later changes to
            // that list show through this message.
            abilities_ = _abilities != null ? new ReadOnlyCollection<int>(_abilities) : pb::ReadOnlyCollectionsCache.Get<int>();
        }
        public DisableAbilitiesModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            uint tag;
            while (input.ReadTag(out tag)) {
                switch (tag) {
                    case 8:
                    // Tag 8 is field 1 as a single varint and tag 10 is field 1 as a
                    // length-delimited packed run; both go to ReadInt32Array along with the tag
                    // that was read.
                    case 10: {
                        // Each occurrence is appended to the ids read so far.
                        var read = input.ReadInt32Array(tag);
                        if (abilities_ == null) {
                            abilities_ = read;
                        } else {
                            // Later occurrences copy the current ids into a new list and append
                            // the new ones; for example, [1, 2] followed by [3] gives [1, 2, 3].
                            var merged = new scg::List<int>(abilities_);
                            merged.AddRange(read);
                            abilities_ = new ReadOnlyCollection<int>(merged);
                        }
                        break;
                    }
                    default: {
                        if (tag == 0) {
                            throw pb::InvalidProtocolBufferException.InvalidTag();
                        }
                        if (pb::WireFormat.IsEndGroupTag(tag)) {
                            input.CheckLastTagZero();
                            return;
                        }
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    }
                }
            }
            // With no field 1 in the input the list is still null here. The shared empty
            // collection keeps AbilitiesNullOrEmpty, Equals and CalcSerializedSize from
            // dereferencing null.
            if (abilities_ == null) {
                abilities_ = pb::ReadOnlyCollectionsCache.Get<int>();
            }
            input.CheckLastTagZero();
        }
        public bool AbilitiesNullOrEmpty {
            // Checks only Count, relying on both constructors leaving abilities_ non-null.
            get { return abilities_.Count == 0; }
        }

        public ReadOnlyCollection<int> AbilitiesList {
            get { return abilities_; }
        }

        public override void WriteTo(pb::ICodedOutputStream output) {
            CalcSerializedSize();
            // An empty list writes nothing, so empty and absent look the same on the wire.
            if (abilities_ != null && abilities_.Count > 0) {
                output.WriteInt32Array(1, abilities_);
            }
        }

        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }

        private int CalcSerializedSize() {
            int size = 0;
            {
                int dataSize = 0;
                // Sums the varint width of each id: [5, 300] gives 1 + 2 = 3 data bytes, and any
                // negative id takes 10.
                foreach (int element in AbilitiesList) {
                    dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // Adds one byte per element for its field-1 tag, so [5, 300] totals 3 + 2 = 5
                // bytes.
                size += abilities_.Count;
            }
            return size;
        }

        public override int GetHashCode() {
            return 0;
        }

        public override bool Equals(object obj) {
            DisableAbilitiesModifier other = obj as DisableAbilitiesModifier;
            if (other == null) return false;
            // Reference-equal lists short-circuit. Otherwise the lists match only with the same
            // length and the same ids in the same order, so [1, 2] and [2, 1] differ.
            if (abilities_ != other.abilities_) {
                if (abilities_.Count != other.abilities_.Count) return false;
                for (int ix = 0; ix < abilities_.Count; ix++) {
                    if (abilities_[ix] != other.abilities_[ix]) return false;
                }
            }
            return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("abilities", abilities_, writer);
        }
    }
    #endregion

}

#endregion Designer generated code
