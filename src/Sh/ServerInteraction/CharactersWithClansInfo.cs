/*
 * Immutable message holding two repeated lists: character entries, each a Character with an
 * optional int clan id, and a list of ClanInfo records. Both lists are ReadOnlyCollection
 * instances that are never null after construction. A null argument, or a field absent from the
 * stream, is replaced by an empty collection from ReadOnlyCollectionsCache. This lets the
 * Count-based properties and Equals skip null checks. Serialization writes characters as field 1
 * and clan infos as field 2 and omits empty lists. The nested CharacterWithClan tracks whether its
 * clan id is present with a separate flag, since an int cannot be null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class CharactersWithClansInfo : GeneratedMessageLite<CharactersWithClansInfo> {
        /// <summary>
        /// Default instance built from two null lists, which the constructor turns into empty
        /// cached collections; it serializes to zero bytes.
        /// </summary>
        private static readonly CharactersWithClansInfo defaultInstance = new CharactersWithClansInfo((IList<CharactersWithClansInfo.Types.CharacterWithClan>)null, (IList<ClanInfo>)null);

        #region Constructors
        /// <summary>
        /// Invariant: both collections are non-null once any constructor finishes, and the members
        /// below rely on this.
        /// </summary>
        private readonly ReadOnlyCollection<CharactersWithClansInfo.Types.CharacterWithClan> characters_;
        private readonly ReadOnlyCollection<ClanInfo> clanInfo_;

        public CharactersWithClansInfo(IList<CharactersWithClansInfo.Types.CharacterWithClan> _characters, IList<ClanInfo> _clanInfo) {
            // ReadOnlyCollection wraps the given list rather than copying it. A caller that keeps
            // and changes that list therefore changes what this message reports and serializes.
            characters_ = _characters != null ? new ReadOnlyCollection<CharactersWithClansInfo.Types.CharacterWithClan>(_characters) : ReadOnlyCollectionsCache.Get<CharactersWithClansInfo.Types.CharacterWithClan>();
            clanInfo_ = _clanInfo != null ? new ReadOnlyCollection<ClanInfo>(_clanInfo) : ReadOnlyCollectionsCache.Get<ClanInfo>();
        }

        public CharactersWithClansInfo(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            uint tag;
            // Tag 10 is field 1 and tag 18 is field 2, both length-delimited ((1 << 3) | 2 = 10,
            // (2 << 3) | 2 = 18).
            while (input.ReadTag(out tag)) {
                switch (tag) {
                    case 0:
                        throw InvalidProtocolBufferException.InvalidTag();
                    default: {
                        if (WireFormat.IsEndGroupTag(tag)) {
    input.CheckLastTagZero();
    return;
}
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    }
                    case 10: {
                        // Each time tag 10 is seen, characters_ is replaced by the result of
                        // ReadMessageArray, so the latest read for the field is kept.
                        characters_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CharactersWithClansInfo.Types.CharacterWithClan.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 18: {
                        clanInfo_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.ClanInfo.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            
            // A stream with no tag 10 or 18 leaves the matching field null after the loop. These
            // checks restore the non-null invariant with empty collections.
            if (characters_ == null) {
                characters_ = ReadOnlyCollectionsCache.Get<CharactersWithClansInfo.Types.CharacterWithClan>();
            }
            if (clanInfo_ == null) {
                clanInfo_ = ReadOnlyCollectionsCache.Get<ClanInfo>();
            }
            input.CheckLastTagZero();
        }
        
        static CharactersWithClansInfo() {
            // Touches the Location descriptor only to force its static initialization first; the
            // comparison result is unused.
            object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override IMessageLite
            Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            return new CharactersWithClansInfo(input, extensionRegistry);
        }

        public static CharactersWithClansInfo DefaultInstance {
            get { return defaultInstance; }
        }

        public override CharactersWithClansInfo DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        #endregion
        
        #region Characters
        /// <summary>
        /// Only Count is checked because the list is never null; the property is true exactly when
        /// the list is empty.
        /// </summary>
        public bool CharactersNullOrEmpty {
            get { return characters_.Count == 0; }
        }
        public ReadOnlyCollection<CharactersWithClansInfo.Types.CharacterWithClan> CharactersList {
            get { return characters_; }
        }
        #endregion
        #region ClanInfo
        public bool ClanInfoNullOrEmpty {
            get { return clanInfo_.Count == 0; }
        }
        public ReadOnlyCollection<ClanInfo> ClanInfoList {
            get { return clanInfo_; }
        }
        #endregion
        
        public override void WriteTo(ICodedOutputStream output) {
            int size = SerializedSize;
            // An empty list writes nothing at all, not even a tag, so an empty message writes zero
            // bytes.
            if (characters_ != null && characters_.Count > 0) {
                output.WriteMessageArray(1, characters_);
            }
            if (clanInfo_ != null && clanInfo_.Count > 0) {
                output.WriteMessageArray(2, clanInfo_);
            }
        }
        
        public override int SerializedSize {
            get {
                return CalcSerializedSize();
            }
        }

        /// <summary>
        /// Each element adds its tag, length prefix and body, so an empty list adds 0, matching
        /// what WriteTo emits. Example: two characters whose bodies are 5 bytes each give 2 × (1 +
        /// 1 + 5) = 14.
        /// </summary>
        private int CalcSerializedSize() {
            int size = 0;
            if (characters_ != null) {
                foreach(CharactersWithClansInfo.Types.CharacterWithClan element in characters_) {
                    size += pb::CodedOutputStream.ComputeMessageSize(1, element);
                }
            }
            if (clanInfo_ != null) {
                foreach(ClanInfo element in clanInfo_) {
                    size += pb::CodedOutputStream.ComputeMessageSize(2, element);
                }
            }
            return size;
        }
        
        public override int GetHashCode() {
            return 0;
        }
        
        public override bool Equals(object obj) {
            CharactersWithClansInfo oth = obj as CharactersWithClansInfo;
            if (oth == null) {
                return false;
            }
            // Identical collection references skip the element walk. Otherwise lists must match in
            // length and element by element in order, so [A, B] and [B, A] are unequal.
            if (characters_ != oth.characters_) {
                if (characters_.Count != oth.characters_.Count) {
                    return false;
                }
                for (int i = 0; i < characters_.Count; i++) {
                    if (!characters_[i].Equals(oth.characters_[i])) {
                        return false;
                    }
                }
            }
            if (clanInfo_ != oth.clanInfo_) {
                if (clanInfo_.Count != oth.clanInfo_.Count) {
                    return false;
                }
                for (int i = 0; i < clanInfo_.Count; i++) {
                    if (!clanInfo_[i].Equals(oth.clanInfo_[i])) {
                        return false;
                    }
                }
            }
            return true;
        }

        public override void PrintTo(StringBuilder writer) {
            // Uses the list overload of PrintField, so each element is printed under the same
            // field name.
            PrintField("characters", characters_, writer);
            PrintField("clanInfo", clanInfo_, writer);
        }
        #region Nested types
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sealed class CharacterWithClan : GeneratedMessageLite<CharacterWithClan> {
                /// <summary>
                /// Default entry with no character and no clan id: hasClanId stays false and
                /// clanId_ stays 0.
                /// </summary>
                private static readonly CharactersWithClansInfo.Types.CharacterWithClan defaultInstance = new CharacterWithClan(null, (int?)null);

                #region Construction
                private readonly Character character_;
                /// <summary>
                /// Marks whether clanId_ holds a real value, since 0 alone cannot tell "no clan"
                /// from "clan 0".
                /// </summary>
                private readonly bool hasClanId;
                private readonly int clanId_;

                private CharacterWithClan() { }

                /// <summary>
                /// The flag is set only when the nullable argument has a value. A null id leaves
                /// hasClanId false and clanId_ at 0.
                /// </summary>
                public CharacterWithClan(Character _character, int? _clanId) {
                    character_ = _character;
                    if (_clanId.HasValue) {
                        clanId_ = _clanId.Value;
                        hasClanId = true;
                    }
                }

                public CharacterWithClan(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
                    uint tag;
                    while (input.ReadTag(out tag)) {
                        switch (tag) {
                            case 0:
                                throw InvalidProtocolBufferException.InvalidTag();
                            default: {
                                if (WireFormat.IsEndGroupTag(tag)) {
    input.CheckLastTagZero();
    return;
}
                                ParseUnknownField(input, extensionRegistry, tag);
                                break;
                            }
                            // Tag 10 is field 1 as a length-delimited message; tag 16 is field 2
                            // as a varint ((2 << 3) | 0 = 16).
                            case 10: {
                                character_ = input.ReadMessage(global::Sh.ServerInteraction.Character.DefaultInstance, extensionRegistry);
                                break;
                            }
                            case 16: {
                                // The bool returned by ReadInt32 becomes the presence flag, while
                                // the value is written straight into clanId_ through the out
                                // parameter.
                                hasClanId = input.ReadInt32(out clanId_);
                                break;
                            }
                        }
                    }
                    input.CheckLastTagZero();
                }
                
                static CharacterWithClan() {
                    object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
                }
                
                public override IMessageLite
                    Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
                    return new CharacterWithClan(input, extensionRegistry);
                }

                public static CharacterWithClan DefaultInstance {
                    get { return defaultInstance; }
                }

                public override CharacterWithClan DefaultInstanceForType {
                    get { return DefaultInstance; }
                }
                
                public Character Character {
                    get { return character_; }
                }
                public bool HasClanId {
                    get { return hasClanId; }
                }
                public int ClanId {
                    get { return clanId_; }
                }
                #endregion
                
                public override void WriteTo(ICodedOutputStream output) {
                    int size = SerializedSize;
                    if (character_ != null) {
                        output.WriteMessage(1, character_);
                    }
                    // Written whenever the flag is set, so an id of 0 with HasClanId true is still
                    // sent and survives a round trip.
                    if (hasClanId) {
                        output.WriteInt32(2, clanId_);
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
                    if (hasClanId) {
                        // Example: an id of 7 costs 1 tag byte plus 1 value byte, 2 in all. A
                        // negative int32 is sign-extended to a 10-byte varint, giving 11.
                        size += pb::CodedOutputStream.ComputeInt32Size(2, clanId_);
                    }
                    return size;
                }
                
                public override int GetHashCode() {
                    return 0;
                }

                public override bool Equals(object obj) {
                    CharactersWithClansInfo.Types.CharacterWithClan oth = obj as CharactersWithClansInfo.Types.CharacterWithClan;
                    if (oth == null) {
                        return false;
                    }
                    if ((character_ == null && oth.character_ != null) || (character_ != null && !character_.Equals(oth.character_))) {
                        return false;
                    }
                    // Presence must match first. The values are compared only when both entries
                    // carry an id.
                    if (hasClanId != oth.hasClanId || hasClanId && !clanId_.Equals(oth.clanId_)) {
                        return false;
                    }
                    return true;
                }

                public override void PrintTo(StringBuilder writer) {
                    PrintField("character", true, character_, writer);
                    // Passing hasClanId as the presence argument keeps an absent id out of the
                    // printed text.
                    PrintField("clanId", hasClanId, clanId_, writer);
                }
            }
            
        }
        #endregion
        
    }
    
}
