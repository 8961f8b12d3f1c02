/*
 * Immutable message listing Pair entries, each holding four int32 values: a start time, a
 * duration, a male id and a female id. LivingRoomEntry is declared as an extension of RoomEntry
 * under field number 100. Its pairs live in a ReadOnlyCollection that is never null, falling back
 * to an empty cached collection when no list is given or none is parsed. Pair has no presence
 * tracking: all four fields are always written, even when zero, and equality compares them one by
 * one.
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
    public sealed class LivingRoomEntry : GeneratedMessageLite<LivingRoomEntry> {
        /// <summary>
        /// Default instance from a null list, which becomes an empty cached collection; it
        /// serializes to zero bytes.
        /// </summary>
        private static readonly LivingRoomEntry defaultInstance = new LivingRoomEntry(null);

        #region Constructors
        /// <summary>
        /// Invariant: never null once a constructor finishes, so PairsNullOrEmpty and Equals read
        /// Count directly.
        /// </summary>
        private readonly ReadOnlyCollection<LivingRoomEntry.Types.Pair> pairs_;

        public LivingRoomEntry(IList<LivingRoomEntry.Types.Pair> _pairs) {
            // The given list is wrapped, not copied, so later changes to it show through this
            // message.
            pairs_ = _pairs != null ? new ReadOnlyCollection<LivingRoomEntry.Types.Pair>(_pairs) : ReadOnlyCollectionsCache.Get<LivingRoomEntry.Types.Pair>();
        }

        public LivingRoomEntry(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            uint tag;
            // The only known tag is 10, field 1 as a length-delimited message ((1 << 3) | 2); any
            // other nonzero, non-end-group tag goes to ParseUnknownField.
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
                        // Each occurrence of tag 10 replaces pairs_ with the result of
                        // ReadMessageArray.
                        pairs_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            
            // With no tag 10 in the input, pairs_ is still null here and is set to the empty
            // cached collection to keep the invariant.
            if (pairs_ == null) {
                pairs_ = ReadOnlyCollectionsCache.Get<LivingRoomEntry.Types.Pair>();
            }
            input.CheckLastTagZero();
        }

        #region Extensions
        /// <summary>
        /// Field number under which LivingRoomEntry is attached to a RoomEntry as an extension.
        /// </summary>
        public const int ExtFieldNumber = 100;
        /// <summary>
        /// Extension descriptor typed with RoomEntry as the extended message and LivingRoomEntry as
        /// the value.
        /// </summary>
        public static pb::GeneratedExtensionLite<RoomEntry, LivingRoomEntry> Ext;
        #endregion

        static LivingRoomEntry() {
            // Forces the Location class's static initialization before this type is used; the
            // comparison itself is discarded.
            object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override IMessageLite
            Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            return new LivingRoomEntry(input, extensionRegistry);
        }

        public static LivingRoomEntry DefaultInstance {
            get { return defaultInstance; }
        }

        public override LivingRoomEntry DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        #endregion
        
        #region Pairs
        /// <summary>
        /// True exactly when the list is empty; the name's null case cannot occur because of the
        /// invariant.
        /// </summary>
        public bool PairsNullOrEmpty {
            get { return pairs_.Count == 0; }
        }
        public ReadOnlyCollection<LivingRoomEntry.Types.Pair> PairsList {
            get { return pairs_; }
        }
        #endregion
        
        public override void WriteTo(ICodedOutputStream output) {
            int size = SerializedSize;
            // An empty list emits nothing, matching the zero that CalcSerializedSize returns for
            // it.
            if (pairs_ != null && pairs_.Count > 0) {
                output.WriteMessageArray(1, pairs_);
            }
        }
        
        public override int SerializedSize {
            get {
                return CalcSerializedSize();
            }
        }

        /// <summary>
        /// Each pair adds its tag byte, length prefix and body. Example: two Pair(0, 0, 0, 0)
        /// bodies are 8 bytes each, so each adds 1 + 1 + 8 = 10, and the total is 20.
        /// </summary>
        private int CalcSerializedSize() {
            int size = 0;
            if (pairs_ != null) {
                foreach(LivingRoomEntry.Types.Pair element in pairs_) {
                    size += pb::CodedOutputStream.ComputeMessageSize(1, element);
                }
            }
            return size;
        }
        
        public override int GetHashCode() {
            return 0;
        }
        
        public override bool Equals(object obj) {
            LivingRoomEntry oth = obj as LivingRoomEntry;
            if (oth == null) {
                return false;
            }
            // The same collection reference short-circuits. Otherwise lengths and then elements
            // are compared in order, so reordered pairs make the messages unequal.
            if (pairs_ != oth.pairs_) {
                if (pairs_.Count != oth.pairs_.Count) {
                    return false;
                }
                for (int i = 0; i < pairs_.Count; i++) {
                    if (!pairs_[i].Equals(oth.pairs_[i])) {
                        return false;
                    }
                }
            }
            return true;
        }

        public override void PrintTo(StringBuilder writer) {
            PrintField("pairs", pairs_, writer);
        }
        #region Nested types
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sealed class Pair : GeneratedMessageLite<Pair> {
                /// <summary>
                /// All-zero default pair; because Pair always writes every field, it still
                /// serializes to 8 bytes, not zero.
                /// </summary>
                private static readonly LivingRoomEntry.Types.Pair defaultInstance = new Pair(0, 0, 0, 0);

                #region Construction
                /// <summary>
                /// Plain ints with no presence flags, so a missing field and an explicit 0 look the
                /// same after parsing.
                /// </summary>
                private readonly int startTime_;
                private readonly int duration_;
                private readonly int maleId_;
                private readonly int femaleId_;

                private Pair() { }

                public Pair(int _startTime, int _duration, int _maleId, int _femaleId) {
                    startTime_ = _startTime;
                    duration_ = _duration;
                    maleId_ = _maleId;
                    femaleId_ = _femaleId;
                }

                public Pair(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
                    uint tag;
                    // Tags 8, 16, 24 and 32 are fields 1 to 4, all varints ((n << 3) | 0).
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
                            case 8: {
                                // The value is read straight into the readonly field through the
                                // out parameter, which C# allows inside a constructor. A field
                                // absent from the stream stays 0.
                                input.ReadInt32(out startTime_);
                                break;
                            }
                            case 16: {
                                input.ReadInt32(out duration_);
                                break;
                            }
                            case 24: {
                                input.ReadInt32(out maleId_);
                                break;
                            }
                            case 32: {
                                input.ReadInt32(out femaleId_);
                                break;
                            }
                        }
                    }
                    input.CheckLastTagZero();
                }
                
                static Pair() {
                    object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
                }
                
                public override IMessageLite
                    Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
                    return new LivingRoomEntry.Types.Pair(input, extensionRegistry);
                }

                public static LivingRoomEntry.Types.Pair DefaultInstance {
                    get { return defaultInstance; }
                }

                public override LivingRoomEntry.Types.Pair DefaultInstanceForType {
                    get { return DefaultInstance; }
                }
                
                public int StartTime {
                    get { return startTime_; }
                }
                public int Duration {
                    get { return duration_; }
                }
                public int MaleId {
                    get { return maleId_; }
                }
                public int FemaleId {
                    get { return femaleId_; }
                }
                #endregion
                
                public override void WriteTo(ICodedOutputStream output) {
                    int size = SerializedSize;
                    // All four fields are written unconditionally, in field-number order,
                    // including zeros.
                    output.WriteInt32(1, startTime_);
                    output.WriteInt32(2, duration_);
                    output.WriteInt32(3, maleId_);
                    output.WriteInt32(4, femaleId_);
                }
                
                public override int SerializedSize {
                    get {
                        return CalcSerializedSize();
                    }
                }

                /// <summary>
                /// Example: start time 300 costs 1 tag byte plus 2 varint bytes, 3 in all. A
                /// negative value is sign-extended to 10 varint bytes, giving 11.
                /// </summary>
                private int CalcSerializedSize() {
                    int size = 0;
                    size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
                    size += pb::CodedOutputStream.ComputeInt32Size(2, duration_);
                    size += pb::CodedOutputStream.ComputeInt32Size(3, maleId_);
                    size += pb::CodedOutputStream.ComputeInt32Size(4, femaleId_);
                    return size;
                }
                
                /// <summary>
                /// Every pair hashes to 0, so equal pairs always share a hash.
                /// </summary>
                public override int GetHashCode() {
                    return 0;
                }

                public override bool Equals(object obj) {
                    LivingRoomEntry.Types.Pair oth = obj as LivingRoomEntry.Types.Pair;
                    if (oth == null) {
                        return false;
                    }
                    // Pairs are equal only when all four ints match; the first difference returns
                    // false.
                    if (startTime_ != oth.startTime_) {
                        return false;
                    }
                    if (duration_ != oth.duration_) {
                        return false;
                    }
                    if (maleId_ != oth.maleId_) {
                        return false;
                    }
                    if (femaleId_ != oth.femaleId_) {
                        return false;
                    }
                    return true;
                }

                public override void PrintTo(StringBuilder writer) {
                    // Presence is passed as true for every field, so each one is always printed,
                    // zeros included.
                    PrintField("startTime", true, startTime_, writer);
                    PrintField("duration", true, duration_, writer);
                    PrintField("maleId", true, maleId_, writer);
                    PrintField("femaleId", true, femaleId_, writer);
                }
            }
            
        }
        #endregion
        
    }
    
}
