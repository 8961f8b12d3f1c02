/*
 * Defines an immutable lite protocol-buffer response listing disabled push notification types plus
 * an optional iOS permission flag. It is attached to BaseResponse through the static Cmd handle.
 * The boolean is kept as a value plus a separate presence flag, so false and absent stay distinct
 * through parsing, writing, equality and printing. The list is never null after construction,
 * which lets WriteTo and CalcSerializedSize read its Count directly. The stream constructor and
 * both writers use the same field numbers: 1 for the list and 2 for the flag.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PushNotificationSettingsResponse : pb::GeneratedMessageLite<PushNotificationSettingsResponse> {
    /// <summary>
    /// A null list and a null flag give empty types and no permission value present.
    /// </summary>
    private static readonly PushNotificationSettingsResponse defaultInstance = new PushNotificationSettingsResponse(null, (bool?) null);

    public const int CmdFieldNumber = 121;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.PushNotificationSettingsResponse> Cmd;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.PushNotificationType> disabledTypes_;
    private readonly bool hasIosPermissionGranted;
    private readonly bool iosPermissionGranted_;
    
    /// <summary>
    /// A null nullable leaves both iosPermissionGranted_ and its presence flag false.
    /// </summary>
    public PushNotificationSettingsResponse(scg::IList<global::Sh.Settings.PushNotificationType> _disabledTypes, bool? _iosPermissionGranted) {
      disabledTypes_ = _disabledTypes == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.PushNotificationType>() : new sco::ReadOnlyCollection<global::Sh.Settings.PushNotificationType>(_disabledTypes);
      if (_iosPermissionGranted!=null) {
        iosPermissionGranted_ = _iosPermissionGranted.Value;
        hasIosPermissionGranted = true;
      }
    }

    /// <summary>
    /// Tag 8 is field 1 as a single varint and tag 10 is its packed form; tag 16 is field 2 as a
    /// varint.
    /// </summary>
    public PushNotificationSettingsResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8:
          case 10: {
            disabledTypes_ = input.ReadEnumArray<global::Sh.Settings.PushNotificationType>(tag);
            break;
          }
          case 16: {
            // Presence is taken from ReadBool's return value, and a repeated field overwrites the
            // earlier one.
            hasIosPermissionGranted = input.ReadBool(out iosPermissionGranted_);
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
      // An absent list is replaced with the cached empty collection so Count never meets null.
      if (disabledTypes_ == null) {
        disabledTypes_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.PushNotificationType>();
      }
      input.CheckLastTagZero();
    }

    static PushNotificationSettingsResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PushNotificationSettingsResponse(input, extensionRegistry);
    }
    
    public static PushNotificationSettingsResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PushNotificationSettingsResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool DisabledTypesNullOrEmpty {
      get { return disabledTypes_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.PushNotificationType> DisabledTypesList {
      get { return disabledTypes_; }
    }
    
    public bool HasIosPermissionGranted {
      get { return hasIosPermissionGranted; }
    }
    public bool IosPermissionGranted {
      get { return iosPermissionGranted_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      // No null check is needed because both constructors guarantee a non-null list.
      if (disabledTypes_.Count > 0) {
        output.WriteEnumArray(1, disabledTypes_);
      }
      if (hasIosPermissionGranted) {
        output.WriteBool(2, iosPermissionGranted_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Each enum costs its varint size plus one tag byte, and the flag adds its tagged size only
    /// when present. Two enums with values 1 and 2 plus a present flag give 2 + 2 + 2 = 6.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        if (disabledTypes_.Count > 0) {
          foreach (global::Sh.Settings.PushNotificationType element in disabledTypes_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += 1 * disabledTypes_.Count;
        }
      }
      if (hasIosPermissionGranted) {
        size += pb::CodedOutputStream.ComputeBoolSize(2, iosPermissionGranted_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      PushNotificationSettingsResponse other_ = obj as PushNotificationSettingsResponse;
      if (other_ == null) {
        return false;
      }
      
      if(disabledTypes_ != other_.disabledTypes_) {
        if(disabledTypes_.Count != other_.disabledTypes_.Count) {
          return false;
        }
        for(int ix=0; ix < disabledTypes_.Count; ix++) {
          if(!disabledTypes_[ix].Equals(other_.disabledTypes_[ix])) {
            return false;
          }
        }
      }
      // Presence must agree, and the stored value is compared only when both sides have it, so two
      // absent flags always match.
      if(hasIosPermissionGranted != other_.hasIosPermissionGranted ||
          (hasIosPermissionGranted && !iosPermissionGranted_.Equals(other_.iosPermissionGranted_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("disabledTypes", disabledTypes_, writer);
      // The presence flag tells PrintField whether the value counts as set.
      PrintField("iosPermissionGranted", hasIosPermissionGranted, iosPermissionGranted_, writer);
    }
    
  }
  #endregion
  
}
