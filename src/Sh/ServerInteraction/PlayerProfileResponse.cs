/*
 * Defines an immutable lite protocol-buffer response holding two optional nested messages: player
 * profile data in field 1 and character-with-clan information in field 2. It is linked to
 * BaseResponse through the static Cmd extension handle. Instances come from the value constructor
 * or from the stream constructor, which reads each nested message against that type's default
 * instance. A null field means absent, and WriteTo, CalcSerializedSize and Equals each skip or
 * compare nulls explicitly.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PlayerProfileResponse : pb::GeneratedMessageLite<PlayerProfileResponse> {
    /// <summary>
    /// Both fields are null, so the default instance writes nothing and has size 0.
    /// </summary>
    private static readonly PlayerProfileResponse defaultInstance = new PlayerProfileResponse((global::Sh.ServerInteraction.PlayerProfileData) null, (global::Sh.ServerInteraction.CharacterWithClanInfo) null);

    public const int CmdFieldNumber = 122;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.PlayerProfileResponse> Cmd;
    private readonly global::Sh.ServerInteraction.PlayerProfileData profileData_;
    private readonly global::Sh.ServerInteraction.CharacterWithClanInfo characterWithClanInfo_;
    private PlayerProfileResponse() { }
    
    public PlayerProfileResponse(global::Sh.ServerInteraction.PlayerProfileData _profileData, global::Sh.ServerInteraction.CharacterWithClanInfo _characterWithClanInfo) {
      profileData_ = _profileData;
      characterWithClanInfo_ = _characterWithClanInfo;
    }

    /// <summary>
    /// Tags 10 and 18 are fields 1 and 2, both length-delimited. A repeated field replaces the
    /// earlier nested message instead of merging into it.
    /// </summary>
    public PlayerProfileResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 10: {
            profileData_ = input.ReadMessage<global::Sh.ServerInteraction.PlayerProfileData>(global::Sh.ServerInteraction.PlayerProfileData.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            characterWithClanInfo_ = input.ReadMessage<global::Sh.ServerInteraction.CharacterWithClanInfo>(global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
            break;
          }
          default: {
            // An end-group tag ends this message early; other unknown tags go to
            // ParseUnknownField.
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

    /// <summary>
    /// Touching SystemResponses.Descriptor makes that type's static initialization run before this
    /// one is used.
    /// </summary>
    static PlayerProfileResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PlayerProfileResponse(input, extensionRegistry);
    }
    
    public static PlayerProfileResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PlayerProfileResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public global::Sh.ServerInteraction.PlayerProfileData ProfileData {
      get { return profileData_; }
    }
    
    public global::Sh.ServerInteraction.CharacterWithClanInfo CharacterWithClanInfo {
      get { return characterWithClanInfo_; }
    }
    
    /// <summary>
    /// Only non-null fields are written, in field-number order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (profileData_ != null) {
        output.WriteMessage(1, profileData_);
      }
      if (characterWithClanInfo_ != null) {
        output.WriteMessage(2, characterWithClanInfo_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Each present field adds its tag, length prefix and nested size; with both fields null the
    /// result is 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (profileData_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, profileData_);
      }
      if (characterWithClanInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, characterWithClanInfo_);
      }
      return size;
    }
    /// <summary>
    /// A constant hash stays consistent with the content-based Equals below.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Two nulls match and a null against a non-null fails. Otherwise the nested messages' own
    /// Equals decides.
    /// </summary>
    public override bool Equals(object obj) {
      PlayerProfileResponse other_ = obj as PlayerProfileResponse;
      if (other_ == null) {
        return false;
      }
      
      if (profileData_ == null) {
        if (other_.profileData_ != null) return false;
      } else if (!profileData_.Equals(other_.profileData_)) return false;
      if (characterWithClanInfo_ == null) {
        if (other_.characterWithClanInfo_ != null) return false;
      } else if (!characterWithClanInfo_.Equals(other_.characterWithClanInfo_)) return false;
      return true;
    }

    /// <summary>
    /// The true flag passes presence to PrintField, and null fields are handed over unchanged.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("profileData", true, profileData_, writer);
      PrintField("characterWithClanInfo", true, characterWithClanInfo_, writer);
    }
    
  }
  #endregion
  
}
