/*
 * Holds an immutable protocol-buffer message whose only content is a list of
 * LivingRoomEntry.Types.Pair messages in field 1, carried inside BaseResponse through the Cmd
 * extension. It is built from a list or by the stream constructor, which collects field-1 entries
 * and falls back on a cached empty collection when the input runs to its end with none; WriteTo
 * then emits each pair as its own field-1 message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Google.ProtocolBuffers;
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;

namespace Sh {
namespace ServerInteraction {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCode]
  public sealed class LivingRoomPairsResponse : pb::GeneratedMessageLite<LivingRoomPairsResponse> {
    /// <summary>
    /// The null list becomes the cached empty collection, so the default instance has no pairs and
    /// serializes to zero bytes.
    /// </summary>
    private static readonly LivingRoomPairsResponse defaultInstance =
    (new LivingRoomPairsResponse(
      /* _pairs = */ (global::System.Collections.Generic.IList<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair>)null
    ));
    // This static single instance object is directly publicly available.
    public static LivingRoomPairsResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    public override LivingRoomPairsResponse DefaultInstanceForType {
      get {
        return defaultInstance;
      }
    }
    public const int CmdFieldNumber = 226;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.LivingRoomPairsResponse> Cmd;

    #region Constructors
    /// <summary>
    /// A non-null list is wrapped rather than copied, so changes to the caller's list show through.
    /// </summary>
    public LivingRoomPairsResponse(
        IList<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair> _pairs) {
      pairs_ = _pairs != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair>(_pairs) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair>();
    }
    public LivingRoomPairsResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 10 is field 1 with wire type 2; entries are parsed using Pair.DefaultInstance as
          // prototype, and the result replaces the field.
          case 10: {
            pairs_ = input.ReadMessageArray<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair>(tag, global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // With no field-1 tag the list is still null; the empty collection replaces it so
      // PairsNullOrEmpty and Equals can read Count.
      if (pairs_ == null) {
        pairs_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair>();
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    /// <summary>
    /// Touching LocationResponses.Descriptor when this type is first used makes that class run its
    /// static initialization; the comparison result is unused.
    /// </summary>
    static LivingRoomPairsResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new LivingRoomPairsResponse(input, extensionRegistry);
    }

    #region Fields
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair> pairs_;
    public bool PairsNullOrEmpty {
      get {
        return pairs_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair> PairsList {
      get {
        return pairs_;
      }
    }
    #endregion
    
    /// <summary>
    /// Nothing is written for an empty list, so a message without pairs has no bytes on the wire.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (pairs_ != null && pairs_.Count > 0) {
        output.WriteMessageArray(1, pairs_);
      }
    }
    
    /// <summary>
    /// Each pair adds its tag byte, its length prefix and its own size; with no pairs the total is
    /// 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (pairs_ != null) {
        foreach (global::Sh.ServerInteraction.LivingRoomEntry.Types.Pair element in pairs_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Same-object lists match at once; otherwise counts and then each pair in order must be equal.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.LivingRoomPairsResponse other = obj as global::Sh.ServerInteraction.LivingRoomPairsResponse;
      if (other == null) return false;
      if (pairs_ != other.pairs_) {
        if (pairs_.Count != other.pairs_.Count) {
          return false;
        }
        for (int ix = 0; ix < pairs_.Count; ix++) {
          if (!pairs_[ix].Equals(other.pairs_[ix])) {
            return false;
          }
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pairs", pairs_, writer);
    }
  }

  #endregion
  
}
}
