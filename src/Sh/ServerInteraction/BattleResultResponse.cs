/*
 * Carries an optional OpponentChanges message for the attacker and an optional boolean with its
 * own presence flag, sent as the BaseResponse extension at field 401. An instance is built either
 * from values or from a protobuf stream, and it is not changed afterwards. A null bool? argument
 * leaves the boolean unset. WriteTo and CalcSerializedSize test the same presence conditions in
 * the same order, so the computed size matches the bytes written. As with the other responses, the
 * static constructor triggers BattleResponses so that the Cmd extension exists before use.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Sh.ServerInteraction.Proto;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class BattleResultResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<BattleResultResponse> {
        private BattleResultResponse() {}
        /// <summary>
        /// Passing false rather than null means the default instance reports HasAdsAvailable as
        /// true with AdsAvailable false, so field 2 is serialized even for the default.
        /// </summary>
        private static readonly BattleResultResponse defaultInstance = new BattleResultResponse(default(OpponentChanges),
            false);

        /// <summary>
        /// Runs after defaultInstance is assigned, then forces BattleResponses' static constructor
        /// to run so Cmd gets created.
        /// </summary>
        static BattleResultResponse() {
            object.ReferenceEquals(BattleResponses.Descriptor, null);
        }
    
        public const int CmdFieldNumber = 401;
        public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse,
            global::Sh.ServerInteraction.BattleResultResponse> Cmd;
      
        
        /// <summary>
        /// A null _adsAvailable leaves both hasAdsAvailable and adsAvailable_ false.
        /// attackerChanges_ is stored as given, and its presence is later judged by a null check
        /// rather than a flag.
        /// </summary>
        public BattleResultResponse(OpponentChanges _attackerChanges, bool? _adsAvailable) {
          attackerChanges_ = _attackerChanges;
          if (_adsAvailable != null) {
            adsAvailable_ = _adsAvailable.Value;
            hasAdsAvailable = true;
          }
        }
        private readonly OpponentChanges attackerChanges_;

        private readonly bool hasAdsAvailable;
        private readonly bool adsAvailable_;

        override public pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new BattleResultResponse(input, extensionRegistry);
        }

        /// <summary>
        /// Chains to the private parameterless constructor so every field starts at its default
        /// before any tag is read.
        /// </summary>
        public BattleResultResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
            uint tag;
            while (input.ReadTag(out tag)) {
                switch (tag) {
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
                    // Tag 10 is field 1, length-delimited (1 << 3 | 2). A repeated occurrence
                    // replaces the earlier message.
                    case 10: {
                        attackerChanges_ = input.ReadMessage(OpponentChanges.DefaultInstance, extensionRegistry);
                        break;
                    }
                    // Tag 16 is field 2 with varint wire type (2 << 3 | 0). The presence flag
                    // takes ReadBool's return value, so it is set only when the read reports
                    // success.
                    case 16: {
                        hasAdsAvailable = input.ReadBool(out adsAvailable_);
                        break;
                    }
                }
            }

            input.CheckLastTagZero();
        }

        public static BattleResultResponse DefaultInstance {
            get { return defaultInstance; }
        }

        override public BattleResultResponse DefaultInstanceForType {
            get { return DefaultInstance; }
        }

        public OpponentChanges AttackerChanges {
          get { return attackerChanges_; }
        }
        
        public bool HasAdsAvailable {
          get { return hasAdsAvailable; }
        }
        public bool AdsAvailable {
          get { return adsAvailable_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
            var size = SerializedSize;

            if (attackerChanges_ != null) {
              output.WriteMessage(1, attackerChanges_);
            }
            if (hasAdsAvailable) {
              output.WriteBool(2, adsAvailable_);
            }
        }
        
        override public int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Example: with attackerChanges_ null and the flag set, the size is ComputeBoolSize, which
        /// is 1 tag byte plus 1 value byte, giving 2. A present OpponentChanges adds 1 tag byte,
        /// its length as a varint, and its body.
        /// </summary>
        private int CalcSerializedSize() {
          var size = 0;
          if (attackerChanges_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, attackerChanges_);
          }
          if (hasAdsAvailable) {
            size += pb::CodedOutputStream.ComputeBoolSize(2, adsAvailable_);
          }
          return size;
        }
        override public int GetHashCode() {
            return 0;
        }
      
        override public bool Equals(object obj) {
            var other = obj as BattleResultResponse;
            if (other == null) return false;

            if (attackerChanges_ == null && other.attackerChanges_ != null
                || attackerChanges_ != null && !attackerChanges_.Equals(other.attackerChanges_)) return false;

            // Unset flags on both sides compare equal whatever bool is stored. The values are
            // compared only when both flags are set.
            if (hasAdsAvailable != other.hasAdsAvailable
                || hasAdsAvailable && !adsAvailable_.Equals(other.adsAvailable_)) return false;

            return true;
        }
      
        override public void PrintTo(global::System.Text.StringBuilder writer) {
          // attackerChanges is printed with a presence argument of true even when it is null,
          // while adsAvailable follows its flag.
          PrintField("attackerChanges", true, attackerChanges_, writer);
          PrintField("adsAvailable", hasAdsAvailable, adsAvailable_, writer);
        }
    }
}
