/*
 * Defines two lite protocol-buffer response messages about offers, and neither can change after
 * construction. Each message links to BaseResponse through a static Cmd extension handle under its
 * own field number. OfferChangesResponse carries a list of offer states and a list of integer ids,
 * and OfferApplicationFailedResponse carries a single integer id. Each is built either from values
 * or by a constructor that reads tags from a coded input stream until the stream ends or an
 * end-group tag appears. SerializedSize and WriteTo both depend on CalcSerializedSize and on the
 * field numbers the parsing constructor expects, so a change to one must be matched in the others.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class OfferChangesResponse : pb::GeneratedMessageLite<OfferChangesResponse> {
    /// <summary>
    /// Shared empty instance: passing null for both lists makes the constructor substitute cached
    /// empty collections, so DefaultInstance never holds null lists.
    /// </summary>
    private static readonly OfferChangesResponse defaultInstance = new OfferChangesResponse((scg::IList<global::Sh.ServerInteraction.OfferState>) null, (scg::IList<int>) null);

    /// <summary>
    /// Field number under which this message appears as an extension of BaseResponse, paired with
    /// the Cmd handle below.
    /// </summary>
    public const int CmdFieldNumber = 119;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.OfferChangesResponse> Cmd;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState> newOffers_;
    private readonly sco::ReadOnlyCollection<int> disabledOfferIds_;
    
    /// <summary>
    /// ReadOnlyCollection wraps the given list, so later changes the caller makes to that list show
    /// through. A null argument becomes a cached empty collection, so later Count calls need no
    /// null checks.
    /// </summary>
    public OfferChangesResponse(scg::IList<global::Sh.ServerInteraction.OfferState> _newOffers, scg::IList<int> _disabledOfferIds) {
      newOffers_ = _newOffers == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.OfferState>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState>(_newOffers);
      disabledOfferIds_ = _disabledOfferIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_disabledOfferIds);
    }

    /// <summary>
    /// Parses wire tags until ReadTag reports the end of input. Each tag is the field number
    /// shifted left three bits plus the wire type, so 10 is field 1, length-delimited.
    /// </summary>
    public OfferChangesResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // A zero tag is never valid in the wire format, so parsing stops with an exception.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case  10: {
            newOffers_ = input.ReadMessageArray<global::Sh.ServerInteraction.OfferState>(tag, global::Sh.ServerInteraction.OfferState.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 2 arrives either packed (tag 18, wire type 2) or as separate varints (tag 16),
          // and both forms go to ReadInt32Array. A later occurrence replaces the collection read
          // before it.
          case  18:
          case  16: {
            disabledOfferIds_ = input.ReadInt32Array(tag);
            break;
          }
          default: {
            // An end-group tag ends this message when it is nested as a group. Unrecognised tags
            // are handed to ParseUnknownField.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
        }
      }
      // Fields absent from the input leave the lists null, so they are replaced with the cached
      // empty collections to keep the non-null invariant the accessors rely on.
      if (newOffers_ == null) {
        newOffers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.OfferState>();
      }
      if (disabledOfferIds_ == null) {
        disabledOfferIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading SystemResponses.Descriptor forces that type's static initializer to run before this
    /// type is first used; the comparison result is discarded.
    /// </summary>
    static OfferChangesResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new OfferChangesResponse(input, extensionRegistry);
    }
    
    public static OfferChangesResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override OfferChangesResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Both lists are non-null after either constructor, so this only tests for zero elements.
    /// </summary>
    public bool NewOffersNullOrEmpty {
      get { return newOffers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState> NewOffersList {
      get { return newOffers_; }
    }
    
    public bool DisabledOfferIdsNullOrEmpty {
      get { return disabledOfferIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> DisabledOfferIdsList {
      get { return disabledOfferIds_; }
    }
    
    /// <summary>
    /// Empty lists are skipped, so a message with no entries writes zero bytes. Field numbers 1 and
    /// 2 match the tags the parsing constructor accepts.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (newOffers_ != null && newOffers_.Count > 0) {
        output.WriteMessageArray(1, newOffers_);
      }
      if (disabledOfferIds_ != null && disabledOfferIds_.Count > 0) {
        output.WriteInt32Array(2, disabledOfferIds_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Sums each offer's tagged, length-prefixed size, then adds the id varints plus one tag byte
    /// per id. For ids [3, 300] that is 1 + 2 varint bytes plus 2 tag bytes, giving 5.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (newOffers_ != null) {
        foreach (global::Sh.ServerInteraction.OfferState element in newOffers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      {
        int dataSize = 0;
        foreach (int element in DisabledOfferIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * disabledOfferIds_.Count;
      }
      return size;
    }
    /// <summary>
    /// A constant hash keeps equal messages hashing alike whatever their contents, since Equals
    /// compares contents.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Lists that are the same instance, such as two cached empty collections, count as equal
    /// without a scan. Otherwise the counts must match, and then the elements in order.
    /// </summary>
    public override bool Equals(object obj) {
      OfferChangesResponse other_ = obj as OfferChangesResponse;
      if (other_ == null) {
        return false;
      }
      
      if(newOffers_ != other_.newOffers_) {
        if(newOffers_.Count != other_.newOffers_.Count) {
          return false;
        }
        for(int ix=0; ix < newOffers_.Count; ix++) {
          if(!newOffers_[ix].Equals(other_.newOffers_[ix])) {
            return false;
          }
        }
      }
      if(disabledOfferIds_ != other_.disabledOfferIds_) {
        if(disabledOfferIds_.Count != other_.disabledOfferIds_.Count) {
          return false;
        }
        for(int ix=0; ix < disabledOfferIds_.Count; ix++) {
          if(!disabledOfferIds_[ix].Equals(other_.disabledOfferIds_[ix])) {
            return false;
          }
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("newOffers", newOffers_, writer);
      PrintField("disabledOfferIds", disabledOfferIds_, writer);
    }
    
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class OfferApplicationFailedResponse : pb::GeneratedMessageLite<OfferApplicationFailedResponse> {
    /// <summary>
    /// The default instance carries offer id 0.
    /// </summary>
    private static readonly OfferApplicationFailedResponse defaultInstance = new OfferApplicationFailedResponse(0);

    public const int CmdFieldNumber = 120;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.OfferApplicationFailedResponse> Cmd;
    private readonly int offerId_;
    private OfferApplicationFailedResponse() { }
    
    public OfferApplicationFailedResponse(int _offerId) {
      offerId_ = _offerId;
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint. If the field appears more than once the last value wins, since
    /// each read overwrites offerId_.
    /// </summary>
    public OfferApplicationFailedResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            input.ReadInt32(out offerId_);
            break;
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static OfferApplicationFailedResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new OfferApplicationFailedResponse(input, extensionRegistry);
    }
    
    public static OfferApplicationFailedResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override OfferApplicationFailedResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int OfferId {
      get { return offerId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      // The id has no presence flag, so it is written even when 0, costing two bytes for ids 0 to
      // 127.
      output.WriteInt32(1, offerId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// For offerId 5 this gives one tag byte plus one varint byte, so 2. A negative id takes ten
    /// varint bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, offerId_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      OfferApplicationFailedResponse other_ = obj as OfferApplicationFailedResponse;
      if (other_ == null) {
        return false;
      }
      
      if(offerId_ != other_.offerId_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The true flag marks the id as always present for printing.
      PrintField("offerId", true, offerId_, writer);
    }
    
  }
  #endregion
  
}
