/*
 * Immutable protocol-buffer message that pairs one Character with an optional ClanInfo. Each is
 * stored as a nested message, and null means the field is absent. An instance is built either from
 * two objects or by parsing a coded stream. It serializes back as field 1 for the character and
 * field 2 for the clan info, skipping any null field. SerializedSize is recomputed on every read,
 * and Equals compares both nested messages by value.
 */
using System;
using System.Text;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class CharacterWithClanInfo : GeneratedMessageLite<CharacterWithClanInfo> {
        /// <summary>
        /// Shared empty instance with both fields null, so it serializes to zero bytes;
        /// DefaultInstance and DefaultInstanceForType both return it.
        /// </summary>
        private static readonly CharacterWithClanInfo defaultInstance = new CharacterWithClanInfo((Character)null, (ClanInfo)null);

        #region Construction
        private readonly Character character_;
        private readonly ClanInfo clanInfo_;

        private CharacterWithClanInfo() { }

        public CharacterWithClanInfo(Character _character, ClanInfo _clanInfo) {
            character_ = _character;
            clanInfo_ = _clanInfo;
        }

        public CharacterWithClanInfo(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            uint tag;
            // A tag is (field number << 3) | wire type, so 10 is field 1 and 18 is field 2, both
            // length-delimited (type 2). A repeated tag overwrites the value read earlier, so the
            // last occurrence wins.
            while (input.ReadTag(out tag)) {
                switch (tag) {
                    case 0:
                        throw InvalidProtocolBufferException.InvalidTag();
                    default: {
                        // An end-group tag closes this message when it is embedded as a group, so
                        // parsing stops here instead of handing the tag to ParseUnknownField.
                        if (WireFormat.IsEndGroupTag(tag)) {
    input.CheckLastTagZero();
    return;
}
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    }
                    case 10: {
                        character_ = input.ReadMessage(global::Sh.ServerInteraction.Character.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 18: {
                        clanInfo_ = input.ReadMessage(global::Sh.ServerInteraction.ClanInfo.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            input.CheckLastTagZero();
        }

        static CharacterWithClanInfo() {
            // Only the access to the Location descriptor matters: it forces that class's static
            // initialization to run before this type is used, and the comparison result is
            // discarded.
            object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override IMessageLite
            Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            return new CharacterWithClanInfo(input, extensionRegistry);
        }

        public static CharacterWithClanInfo DefaultInstance {
            get { return defaultInstance; }
        }

        public override CharacterWithClanInfo DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        
        public Character Character {
            get { return character_; }
        }
        public bool HasClanInfo {
            // Presence is signalled by null alone; no separate flag is kept, and Character has no
            // matching Has property.
            get { return clanInfo_ != null; }
        }
        public ClanInfo ClanInfo {
            get { return clanInfo_; }
        }
        #endregion
        
        public override void WriteTo(ICodedOutputStream output) {
            int size = SerializedSize;
            if (character_ != null) {
                output.WriteMessage(1, character_);
            }
            if (clanInfo_ != null) {
                output.WriteMessage(2, clanInfo_);
            }
        }
        
        public override int SerializedSize {
            get {
                return CalcSerializedSize();
            }
        }

        private int CalcSerializedSize() {
            int size = 0;
            if (character_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(1, character_);
            }
            if (clanInfo_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(2, clanInfo_);
            }
            return size;
        }
        
        public override int GetHashCode() {
            // Every instance hashes to 0, so equal instances always share a hash whatever their
            // content.
            return 0;
        }

        public override bool Equals(object obj) {
            CharacterWithClanInfo oth = obj as CharacterWithClanInfo;
            if (oth == null) {
                return false;
            }
            // A null field equals only another null field; otherwise the nested message's own
            // Equals decides.
            if ((character_ == null && oth.character_ != null) || (character_ != null && !character_.Equals(oth.character_))) {
                return false;
            }
            if ((clanInfo_ == null && oth.clanInfo_ != null) || (clanInfo_ != null && !clanInfo_.Equals(oth.clanInfo_))) {
                return false;
            }
            return true;
        }

        public override void PrintTo(StringBuilder writer) {
            PrintField("character", true, character_, writer);
            PrintField("clanInfo", clanInfo_ != null, clanInfo_, writer);
        }
    }
}
