/*
 * Holds an immutable protocol-buffer message that carries one InboundGift, the nested type from
 * GiftsStateResponse, in field 3, and travels inside BaseResponse through the Cmd extension. It is
 * built from a gift reference or by the stream constructor; a missing gift stays null, which
 * HasInboundGift reports and WriteTo skips.
 */
using System;
using System.Text;
using Google.ProtocolBuffers;
using pb = global::Google.ProtocolBuffers;

namespace Sh {
namespace ServerInteraction {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCode]
  public sealed class NewGiftWasDeliveredResponse : pb::GeneratedMessageLite<NewGiftWasDeliveredResponse> {
    /// <summary>
    /// With a null gift the default instance reports HasInboundGift as false and serializes to zero
    /// bytes.
    /// </summary>
    private static readonly NewGiftWasDeliveredResponse defaultInstance =
    (new NewGiftWasDeliveredResponse(
      /* _inboundGift = */ (global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift)null
    ));
    // This static single instance object is directly publicly available.
    public static NewGiftWasDeliveredResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    public override NewGiftWasDeliveredResponse DefaultInstanceForType {
      get {
        return defaultInstance;
      }
    }
    public const int CmdFieldNumber = 225;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.NewGiftWasDeliveredResponse> Cmd;

    #region Constructors
    /// <summary>
    /// Stores the reference as given; null is allowed and means the gift is absent.
    /// </summary>
    public NewGiftWasDeliveredResponse(
        global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift _inboundGift) {
      inboundGift_ = _inboundGift;
    }
    public NewGiftWasDeliveredResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 26 is field 3 with wire type 2; the gift is parsed with
          // InboundGift.DefaultInstance as prototype, and a repeated tag overwrites the earlier
          // gift.
          case 26: {
            inboundGift_ = input.ReadMessage(global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    #endregion
    
    /// <summary>
    /// Touching LocationResponses.Descriptor when this type is first used makes that class run its
    /// static initialization; the comparison result is unused.
    /// </summary>
    static NewGiftWasDeliveredResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new NewGiftWasDeliveredResponse(input, extensionRegistry);
    }

    #region Fields
    private readonly global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift inboundGift_;
    public bool HasInboundGift {
      get {
        return inboundGift_ != null;
      }
    }
    public global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift InboundGift {
      get {
        return inboundGift_;
      }
    }
    #endregion
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (inboundGift_ != null) {
        output.WriteMessage(3, inboundGift_);
      }
    }
    
    /// <summary>
    /// Counts the tag, the length prefix and the gift's size, or 0 when no gift is set.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (inboundGift_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, inboundGift_);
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
    /// Null matches only null; otherwise InboundGift.Equals compares the two gifts field by field.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.NewGiftWasDeliveredResponse other = obj as global::Sh.ServerInteraction.NewGiftWasDeliveredResponse;
      if (other == null) return false;
      if (inboundGift_ == null) {
        if (other.inboundGift_ != null) return false;
      } else if (!inboundGift_.Equals(other.inboundGift_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("inboundGift", inboundGift_ != null, inboundGift_, writer);
    }
  }

  #endregion
  
}
}
