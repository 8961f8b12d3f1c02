/*
 * Holds one optional BattleResult and carries it as the BaseResponse extension at field 402. An
 * instance is built either from a value or by reading a protobuf stream, and replay_ does not
 * change afterwards. The static constructor touches BattleResponses.Descriptor, which creates the
 * shared Cmd extension before it is used. WriteTo and CalcSerializedSize both include field 1 only
 * when replay_ is non-null, so the computed size matches the bytes written.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Sh.ServerInteraction.Proto;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class BattleReplayResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<BattleReplayResponse> {
        private static readonly BattleReplayResponse defaultInstance = new BattleReplayResponse(default(global::Sh.ServerInteraction.BattleResult));

        /// <summary>
        /// Static field initializers run before this body, so defaultInstance already exists when
        /// BattleResponses' static constructor reads DefaultInstance to build Cmd.
        /// </summary>
        static BattleReplayResponse() {
          object.ReferenceEquals(BattleResponses.Descriptor, null);
        }
    
        public const int CmdFieldNumber = 402;
        /// <summary>
        /// Assigned only by BattleResponses' static constructor, so it stays null until that
        /// constructor has run.
        /// </summary>
        public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse,
            global::Sh.ServerInteraction.BattleReplayResponse> Cmd;
    
        public BattleReplayResponse(global::Sh.ServerInteraction.BattleResult _replay) {
          replay_ = _replay;
        }
        private readonly global::Sh.ServerInteraction.BattleResult replay_;
        
        override public pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.BattleReplayResponse(input, extensionRegistry);
        }
        
        public BattleReplayResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            uint tag;
            while (input.ReadTag(out tag)) {
              switch (tag) {
                case 0: {
                  throw pb::InvalidProtocolBufferException.InvalidTag();
                }
                // Case order does not matter in a C# switch, so default catches every tag other
                // than 0 and 10. An end-group tag ends this message early; any other unmatched
                // field is handed to ParseUnknownField along with the registry.
                default: {
                  if (pb::WireFormat.IsEndGroupTag(tag)) {
                    input.CheckLastTagZero();
                    return;
                  }
                  ParseUnknownField(input, extensionRegistry, tag);
                  break;
                }
                // Tag 10 is field 1 with wire type 2 (1 << 3 | 2), a length-delimited embedded
                // BattleResult. If field 1 appears twice, the later read replaces the earlier one.
                case 10: {
                  replay_ = input.ReadMessage(global::Sh.ServerInteraction.BattleResult.DefaultInstance, extensionRegistry);
                  break;
                }
              }
            }

            input.CheckLastTagZero();
        }
        
        public static BattleReplayResponse DefaultInstance {
          get { return defaultInstance; }
        }
        
        override public BattleReplayResponse DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public bool HasReplay {
          get { return replay_ != null; }
        }
        public global::Sh.ServerInteraction.BattleResult Replay {
          get { return replay_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;

          if (replay_ != null) {
            output.WriteMessage(1, replay_);
          }
        }
        
        override public int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          if (replay_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, replay_);
          }
          return size;
        }

        override public int GetHashCode() {
            return 0;
        }
      
        override public bool Equals(object obj) {
            var other = obj as BattleReplayResponse;
            if (other == null)
                return false;

            // The first test rejects a null replay compared with a non-null one. The second lets
            // replay_.Equals decide, so two null replays compare equal.
            if (replay_ == null && other.replay_ != null || replay_ != null && !replay_.Equals(other.replay_))
                return false;

            return true;
        }
      
        override public void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("replay", replay_ != null, replay_, writer);
        }
    }
}
