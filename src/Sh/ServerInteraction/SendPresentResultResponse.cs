/*
 * Defines an immutable lite protocol-buffer response reporting the outcome of a send: an optional
 * success flag, a list of integer ids and an optional group flag. It is linked to BaseResponse
 * through the static Cmd handle. Each boolean is paired with a presence flag so that false and
 * absent differ. The list is replaced by a cached empty collection whenever it would be null.
 * Field numbers 1, 2 and 3 are shared by the stream constructor, WriteTo and CalcSerializedSize,
 * which must stay in step.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SendPresentResultResponse : pb::GeneratedMessageLite<SendPresentResultResponse> {
    /// <summary>
    /// All three arguments are null, giving no flags present and an empty list.
    /// </summary>
    private static readonly SendPresentResultResponse defaultInstance = new SendPresentResultResponse(null, null, null);

    public const int CmdFieldNumber = 124;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.SendPresentResultResponse> Cmd;
    private readonly bool hasSuccess;
    private readonly bool success_;
    private readonly sco::ReadOnlyCollection<int> unAvailablePresents_;
    private readonly bool hasUnAvailableGroup;
    private readonly bool unAvailableGroup_;
    
    /// <summary>
    /// Each null nullable leaves its value and its presence flag false. A null list becomes the
    /// cached empty collection.
    /// </summary>
    public SendPresentResultResponse(bool? _success, scg::IList<int> _unAvailablePresents, bool? _unAvailableGroup) {
      if (_success!=null) {
        success_ = _success.Value;
        hasSuccess = true;
      }
      unAvailablePresents_ = _unAvailablePresents == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_unAvailablePresents);
      if (_unAvailableGroup!=null) {
        unAvailableGroup_ = _unAvailableGroup.Value;
        hasUnAvailableGroup = true;
      }
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint, 16 and 18 are field 2 unpacked and packed, and 24 is field 3
    /// as a varint.
    /// </summary>
    public SendPresentResultResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            // Presence is ReadBool's return value, and a repeated field overwrites the earlier
            // one.
            hasSuccess = input.ReadBool(out success_);
            break;
          }
          case 18:
          case 16: {
            // A later occurrence of field 2 replaces the collection read before it rather than
            // appending.
            unAvailablePresents_ = input.ReadInt32Array(tag);
            break;
          }
          case 24: {
            hasUnAvailableGroup = input.ReadBool(out unAvailableGroup_);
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
      // Guarantees a non-null list when field 2 never appeared.
      if (unAvailablePresents_ == null) {
        unAvailablePresents_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }

    static SendPresentResultResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SendPresentResultResponse(input, extensionRegistry);
    }
    
    public static SendPresentResultResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SendPresentResultResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool HasSuccess {
      get { return hasSuccess; }
    }
    public bool Success {
      get { return success_; }
    }
    
    public bool UnAvailablePresentsNullOrEmpty {
      get { return unAvailablePresents_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> UnAvailablePresentsList {
      get { return unAvailablePresents_; }
    }
    
    public bool HasUnAvailableGroup {
      get { return hasUnAvailableGroup; }
    }
    public bool UnAvailableGroup {
      get { return unAvailableGroup_; }
    }
    
    /// <summary>
    /// Each flag is written only when present, and the list only when it has entries, so the
    /// default instance writes nothing.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (hasSuccess) {
        output.WriteBool(1, success_);
      }
      if (unAvailablePresents_ != null && unAvailablePresents_.Count > 0) {
        output.WriteInt32Array(2, unAvailablePresents_);
      }
      if (hasUnAvailableGroup) {
        output.WriteBool(3, unAvailableGroup_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Adds two bytes per present flag, and for the list each varint plus one tag byte. With
    /// success=true, ids [7] and a present group flag the total is 2 + 2 + 2 = 6.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasSuccess) {
        size += pb::CodedOutputStream.ComputeBoolSize(1, success_);
      }
      {
        int dataSize = 0;
        foreach (int element in UnAvailablePresentsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * unAvailablePresents_.Count;
      }
      if (hasUnAvailableGroup) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, unAvailableGroup_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      SendPresentResultResponse other_ = obj as SendPresentResultResponse;
      if (other_ == null) {
        return false;
      }
      
      // Presence must match, and values are compared only where present. The list check compares
      // by reference first, then by count and elements in order.
      if(hasSuccess != other_.hasSuccess ||
          (hasSuccess && !success_.Equals(other_.success_))) return false;
      if(unAvailablePresents_ != other_.unAvailablePresents_) {
        if(unAvailablePresents_.Count != other_.unAvailablePresents_.Count) {
          return false;
        }
        for(int ix=0; ix < unAvailablePresents_.Count; ix++) {
          if(!unAvailablePresents_[ix].Equals(other_.unAvailablePresents_[ix])) {
            return false;
          }
        }
      }
      if(hasUnAvailableGroup != other_.hasUnAvailableGroup ||
          (hasUnAvailableGroup && !unAvailableGroup_.Equals(other_.unAvailableGroup_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Presence flags go to PrintField alongside the boolean values; the list is passed whole.
      PrintField("success", hasSuccess, success_, writer);
      PrintField("unAvailablePresents", unAvailablePresents_, writer);
      PrintField("unAvailableGroup", hasUnAvailableGroup, unAvailableGroup_, writer);
    }
    
  }
  #endregion
  
}
