/*
 * Immutable message recording a production room entry: a Resources value called storing, an int32
 * start-production timestamp and a Rational produced remainder. It is declared as an extension of
 * RoomEntry under field number 101. The two nested messages are optional, with null meaning absent
 * and skipped on write. The timestamp has no presence tracking and is always serialized. Equals
 * compares all three fields by value.
 */
using System;
using System.Text;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ProductionRoomEntry : GeneratedMessageLite<ProductionRoomEntry> {
        /// <summary>
        /// Default instance with both nested messages null and timestamp 0; it serializes to 2
        /// bytes because the timestamp field is always written.
        /// </summary>
        private static readonly ProductionRoomEntry defaultInstance = new ProductionRoomEntry(null, 0, null);

        #region Construction
        private readonly Sh.Settings.Resources storing_;
        private readonly int startProductionTimestamp_;
        private readonly Sh.Settings.Rational producedRemainder_;

        private ProductionRoomEntry() { }

        public ProductionRoomEntry(Sh.Settings.Resources _storing, int _startProductionTimestamp, Sh.Settings.Rational _producedRemainder) {
            storing_ = _storing;
            startProductionTimestamp_ = _startProductionTimestamp;
            producedRemainder_ = _producedRemainder;
        }

        public ProductionRoomEntry(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            uint tag;
            // Tag 10 is field 1 (Resources), 16 is field 2 as a varint, and 26 is field 3
            // (Rational) as a length-delimited message ((3 << 3) | 2 = 26).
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
                        storing_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 16: {
                        // Read straight into the readonly field through out; if tag 16 never
                        // appears, the timestamp stays 0.
                        input.ReadInt32(out startProductionTimestamp_);
                        break;
                    }
                    case 26: {
                        producedRemainder_ = input.ReadMessage(global::Sh.Settings.Rational.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            input.CheckLastTagZero();
        }

        #region Extensions
        /// <summary>
        /// Field number under which this message is attached to a RoomEntry as an extension.
        /// </summary>
        public const int ExtFieldNumber = 101;
        /// <summary>
        /// Extension descriptor typed with RoomEntry as the extended message and
        /// ProductionRoomEntry as the value.
        /// </summary>
        public static pb::GeneratedExtensionLite<RoomEntry, ProductionRoomEntry> Ext;
        #endregion

        static ProductionRoomEntry() {
            // Forces the Location class's static initialization before this type is used; the
            // comparison result is unused.
            object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override IMessageLite
            Create(ICodedInputStream input, ExtensionRegistry extensionRegistry) {
            return new ProductionRoomEntry(input, extensionRegistry);
        }

        public static ProductionRoomEntry DefaultInstance {
            get { return defaultInstance; }
        }

        public override ProductionRoomEntry DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        
        public Sh.Settings.Resources Storing {
            get { return storing_; }
        }
        public int StartProductionTimestamp {
            get { return startProductionTimestamp_; }
        }
        public Sh.Settings.Rational ProducedRemainder {
            get { return producedRemainder_; }
        }
        #endregion
        
        public override void WriteTo(ICodedOutputStream output) {
            int size = SerializedSize;
            if (storing_ != null) {
                output.WriteMessage(1, storing_);
            }
            // Written even when 0, so a parsed entry always carries field 2. A timestamp of 0
            // costs 2 bytes: 1 for the tag and 1 for the value.
            output.WriteInt32(2, startProductionTimestamp_);
            if (producedRemainder_ != null) {
                output.WriteMessage(3, producedRemainder_);
            }
        }
        
        public override int SerializedSize {
            get {
                return CalcSerializedSize();
            }
        }

        private int CalcSerializedSize() {
            int size = 0;
            if (storing_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(1, storing_);
            }
            // Must match WriteTo's unconditional write. A positive timestamp such as 1000000 adds
            // 1 tag byte plus 3 varint bytes, 4 in all.
            size += pb::CodedOutputStream.ComputeInt32Size(2, startProductionTimestamp_);
            if (producedRemainder_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(3, producedRemainder_);
            }
            return size;
        }
        
        public override int GetHashCode() {
            return 0;
        }

        public override bool Equals(object obj) {
            ProductionRoomEntry oth = obj as ProductionRoomEntry;
            if (oth == null) {
                return false;
            }
            // A null nested message equals only another null; otherwise the nested Equals decides,
            // and the same rule applies to producedRemainder_ below.
            if ((storing_ == null && oth.storing_ != null) || (storing_ != null && !storing_.Equals(oth.storing_))) {
                return false;
            }
            if (startProductionTimestamp_ != oth.startProductionTimestamp_) {
                return false;
            }
            if ((producedRemainder_ == null && oth.producedRemainder_ != null) || (producedRemainder_ != null && !producedRemainder_.Equals(oth.producedRemainder_))) {
                return false;
            }
            return true;
        }

        public override void PrintTo(StringBuilder writer) {
            PrintField("storing", true, storing_, writer);
            PrintField("startProductionTimestamp", true, startProductionTimestamp_, writer);
            PrintField("producedRemainder", true, producedRemainder_, writer);
        }
    }
}
