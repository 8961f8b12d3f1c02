/*
 * Defines immutable protocol-buffer-lite messages for a client version record and its nested
 * server-properties record, plus a static holder that creates and registers the battle action
 * extensions of BaseAction. Each message is built either from constructor arguments, where a null
 * nullable bool leaves that field absent, or by a parsing constructor whose tag loop fills the
 * readonly fields from a coded input stream. Writing, sizing, equality and printing all follow the
 * same presence rules: strings are always included, bools only when their flag is set, and the
 * nested message only when it is non-null. Battle's type initializer builds each extension object,
 * and RegisterAllExtensions adds them to an ExtensionRegistry that callers then pass to the
 * parsing constructors.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClientVersionInfo : pb::GeneratedMessageLite<ClientVersionInfo> {
    /// <summary>
    /// Shared empty instance: every argument is null, so both bool flags stay false,
    /// HasServerPropertiesState is false and both strings are null.
    /// </summary>
    private static readonly ClientVersionInfo defaultInstance = new ClientVersionInfo(null, null, null, null, null);
    private readonly string resourcesUrl_;
    private readonly string dynamicSettings_;
    /// <summary>
    /// Each bool field is paired with a presence flag, because a plain bool cannot tell an absent
    /// field apart from one that was sent as false.
    /// </summary>
    private readonly bool hasUnsupported;
    private readonly bool unsupported_;
    private readonly bool hasUpdateAvailable;
    private readonly bool updateAvailable_;
    /// <summary>
    /// Has no separate flag; a null reference means absent, which is what HasServerPropertiesState,
    /// WriteTo and CalcSerializedSize test.
    /// </summary>
    private readonly ClientVersionInfo.Types.ServerPropertiesState serverPropertiesState_;

    /// <summary>
    /// A bool argument with a value sets both the value and its presence flag, while null leaves
    /// the field absent; the strings and the nested message are stored as given.
    /// </summary>
    public ClientVersionInfo(string _resourcesUrl, string _dynamicSettings, bool? _unsupported, bool? _updateAvailable, ClientVersionInfo.Types.ServerPropertiesState _serverPropertiesState) {
      this.resourcesUrl_ = _resourcesUrl;
      this.dynamicSettings_ = _dynamicSettings;
      if (_unsupported.HasValue) {
        this.unsupported_ = _unsupported.Value;
        this.hasUnsupported = true;
      }
      if (_updateAvailable.HasValue) {
        this.updateAvailable_ = _updateAvailable.Value;
        this.hasUpdateAvailable = true;
      }
      this.serverPropertiesState_ = _serverPropertiesState;
    }

    /// <summary>
    /// Reads tags until the stream reports no more; each case assigns a readonly field through an
    /// out argument, which C# allows only inside a constructor.
    /// </summary>
    public ClientVersionInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A tag of zero is never a valid field key, so it is rejected with an exception instead
          // of being treated as a field.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // C# matches cases by value, so placing default first does not change which tags reach
          // the numbered cases below. An end-group tag stops parsing early; any other unrecognised
          // tag is handed to ParseUnknownField with the registry.
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // A key is the field number shifted left three bits plus the wire type, so 10 is field 1
          // (1<<3 = 8) with wire type 2, length-delimited.
          case 10: {
            input.ReadString(out this.resourcesUrl_);
            break;
          }
          // 18 is field 2 (2<<3 = 16) with wire type 2.
          case 18: {
            input.ReadString(out this.dynamicSettings_);
            break;
          }
          // 24 is field 3 with wire type 0 (varint); the return value of ReadBool becomes the
          // presence flag.
          case 24: {
            this.hasUnsupported = input.ReadBool(out this.unsupported_);
            break;
          }
          // 32 is field 4 with wire type 0.
          case 32: {
            this.hasUpdateAvailable = input.ReadBool(out this.updateAvailable_);
            break;
          }
          // 42 is field 5 (5<<3 = 40) with wire type 2. Because the result is assigned rather than
          // merged, a second occurrence of field 5 replaces the first.
          case 42: {
            this.serverPropertiesState_ = input.ReadMessage(global::Sh.ServerInteraction.ClientVersionInfo.Types.ServerPropertiesState.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading Authorization.Descriptor forces that class's static initialization to run before
    /// this type is first used; the comparison result itself is discarded.
    /// </summary>
    static ClientVersionInfo() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Authorization.Descriptor, null);
    }
    /// <summary>
    /// Factory that lets the library parse a fresh instance through the parsing constructor.
    /// </summary>
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new ClientVersionInfo(input, extensionRegistry);
    }
    
    public static ClientVersionInfo DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override ClientVersionInfo DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }

    public string ResourcesUrl {
      get {
        return resourcesUrl_;
      }
    }

    public string DynamicSettings {
      get {
        return dynamicSettings_;
      }
    }

    public bool HasUnsupported {
      get {
        return hasUnsupported;
      }
    }

    public bool Unsupported {
      get {
        return unsupported_;
      }
    }

    public bool HasUpdateAvailable {
      get {
        return hasUpdateAvailable;
      }
    }

    public bool UpdateAvailable {
      get {
        return updateAvailable_;
      }
    }

    /// <summary>
    /// Presence is derived from the reference: a non-null nested message counts as set.
    /// </summary>
    public bool HasServerPropertiesState {
      get {
        return serverPropertiesState_ != null;
      }
    }

    public ClientVersionInfo.Types.ServerPropertiesState ServerPropertiesState {
      get {
        return serverPropertiesState_;
      }
    }

    /// <summary>
    /// Fields are written in ascending field-number order. The size returned by the first call is
    /// not used here.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Both strings are written unconditionally, unlike the bool and message fields below, which
      // depend on their presence.
      output.WriteString(1, resourcesUrl_);
      output.WriteString(2, dynamicSettings_);
      if (hasUnsupported) {
        output.WriteBool(3, unsupported_);
      }
      if (hasUpdateAvailable) {
        output.WriteBool(4, updateAvailable_);
      }
      if (serverPropertiesState_ != null) {
        output.WriteMessage(5, serverPropertiesState_);
      }
    }
    
    /// <summary>
    /// Recomputed on every read; no size is cached.
    /// </summary>
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Adds each present field's key and payload size. For example, with only field 3 set to true,
    /// ComputeBoolSize gives 1 key byte plus 1 value byte, so the bool adds 2. A nested state of
    /// size 2 adds 1 key byte, 1 length byte and 2, which is 4.
    /// </summary>
    private int CalcSerializedSize() {
      int ret = 0;
      ret += pb::CodedOutputStream.ComputeStringSize(1, resourcesUrl_);
      ret += pb::CodedOutputStream.ComputeStringSize(2, dynamicSettings_);
      if (hasUnsupported) {
        ret += pb::CodedOutputStream.ComputeBoolSize(3, unsupported_);
      }
      if (hasUpdateAvailable) {
        ret += pb::CodedOutputStream.ComputeBoolSize(4, updateAvailable_);
      }
      if (serverPropertiesState_ != null) {
        ret += pb::CodedOutputStream.ComputeMessageSize(5, serverPropertiesState_);
      }
      return ret;
    }

    /// <summary>
    /// Every instance returns the same hash, so hash-based collections fall back entirely on Equals
    /// to tell instances apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ClientVersionInfo other = obj as ClientVersionInfo;
      if (other == null) return false;
      // String inequality here compares contents, not references.
      if (resourcesUrl_ != other.resourcesUrl_) return false;
        if (dynamicSettings_ != other.dynamicSettings_) return false;
        // The stored bools are compared only when both sides mark them present; differing flags
        // alone make the messages unequal.
        if (hasUnsupported != other.hasUnsupported || hasUnsupported && !unsupported_.Equals(other.unsupported_)) return false;
        if (hasUpdateAvailable != other.hasUpdateAvailable || hasUpdateAvailable && !updateAvailable_.Equals(other.updateAvailable_)) return false;
        // If both nested messages are null, this passes. If only the other one is null, the nested
        // Equals returns false because its cast yields null.
        if (serverPropertiesState_ == null && other.serverPropertiesState_ != null || serverPropertiesState_ != null && !serverPropertiesState_.Equals(other.serverPropertiesState_)) return false;
      return true;
    }

    /// <summary>
    /// Strings are always printed, since their flag is passed as true; the other fields are printed
    /// only when present.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("resourcesUrl", true, resourcesUrl_, writer);
      PrintField("dynamicSettings", true, dynamicSettings_, writer);
      PrintField("unsupported", hasUnsupported, unsupported_, writer);
      PrintField("updateAvailable", hasUpdateAvailable, updateAvailable_, writer);
      PrintField("serverPropertiesState", serverPropertiesState_ != null, serverPropertiesState_, writer);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ServerPropertiesState : pb::GeneratedMessageLite<ServerPropertiesState> {
        /// <summary>
        /// Because false is passed rather than null, the default instance marks the field present:
        /// HasClanRoleColonelEnabled is true and WriteTo emits field 1 with value false.
        /// </summary>
        private static readonly ServerPropertiesState defaultInstance = new ServerPropertiesState(false);
        private readonly bool hasClanRoleColonelEnabled;
        private readonly bool clanRoleColonelEnabled_;

        /// <summary>
        /// Same rule as the outer constructor: only a non-null argument sets the value and its
        /// presence flag.
        /// </summary>
        public ServerPropertiesState(bool? _clanRoleColonelEnabled) {
          if (_clanRoleColonelEnabled.HasValue) {
            this.clanRoleColonelEnabled_ = _clanRoleColonelEnabled.Value;
            this.hasClanRoleColonelEnabled = true;
          }
        }

        /// <summary>
        /// Same tag loop as the outer message, with a single known field.
        /// </summary>
        public ServerPropertiesState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // 8 is field 1 (1<<3) with wire type 0; the presence flag comes from the return
              // value of ReadBool.
              case 8: {
                this.hasClanRoleColonelEnabled = input.ReadBool(out this.clanRoleColonelEnabled_);
                break;
              }
            }
          }

          input.CheckLastTagZero();
        }

        static ServerPropertiesState() {
          object.ReferenceEquals(global::Sh.ServerInteraction.Authorization.Descriptor, null);
        }
        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new ServerPropertiesState(input, extensionRegistry);
        }
        
        public static ServerPropertiesState DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override ServerPropertiesState DefaultInstanceForType {
          get {
            return DefaultInstance;
          }
        }

        public bool HasClanRoleColonelEnabled {
          get {
            return hasClanRoleColonelEnabled;
          }
        }

        public bool ClanRoleColonelEnabled {
          get {
            return clanRoleColonelEnabled_;
          }
        }

        /// <summary>
        /// Writes nothing when the flag is clear, so an absent field produces an empty payload.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (hasClanRoleColonelEnabled) {
            output.WriteBool(1, clanRoleColonelEnabled_);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }

        /// <summary>
        /// The size is either 0 when absent or 2 when present: 1 key byte plus 1 varint byte for
        /// the bool.
        /// </summary>
        private int CalcSerializedSize() {
          int ret = 0;
          if (hasClanRoleColonelEnabled) {
            ret += pb::CodedOutputStream.ComputeBoolSize(1, clanRoleColonelEnabled_);
          }
          return ret;
        }

        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Two instances are equal when both lack the field, or when both have it with the same
        /// value.
        /// </summary>
        public override bool Equals(object obj) {
          ServerPropertiesState other = obj as ServerPropertiesState;
          if (other == null) return false;
          if (hasClanRoleColonelEnabled != other.hasClanRoleColonelEnabled || hasClanRoleColonelEnabled && !clanRoleColonelEnabled_.Equals(other.clanRoleColonelEnabled_)) return false;
          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("clanRoleColonelEnabled", hasClanRoleColonelEnabled, clanRoleColonelEnabled_, writer);
        }
      }
      
    }
    #endregion
    
  }

  #region Commands
  /// <summary>
  /// Holds the extension objects under which action messages attach to BaseAction, and fills an
  /// ExtensionRegistry with them.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Battle {
    #region Extensions
    /// <summary>
    /// Always set to null in the static constructor below.
    /// </summary>
    internal static readonly object Descriptor;
    /// <summary>
    /// Runs before any member of Battle is used, so every Ext field has been assigned by the time
    /// RegisterAllExtensions reads it.
    /// </summary>
    static Battle() {
      Descriptor = null;
        // Each extension gets its name, BaseAction's default instance as the containing type, the
        // action's default instance as its default value, the field number from the action class's
        // ExtFieldNumber, and the Message field type.
        UnitCreateAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.UnitCreateAction>("Sh.ServerInteraction.UnitCreateAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.UnitCreateAction.DefaultInstance, null, global::Sh.ServerInteraction.UnitCreateAction.ExtFieldNumber, pbd::FieldType.Message);
        MoveBeginAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.MoveBeginAction>("Sh.ServerInteraction.MoveBeginAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.MoveBeginAction.DefaultInstance, null, global::Sh.ServerInteraction.MoveBeginAction.ExtFieldNumber, pbd::FieldType.Message);
        MoveDoneAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.MoveDoneAction>("Sh.ServerInteraction.MoveDoneAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.MoveDoneAction.DefaultInstance, null, global::Sh.ServerInteraction.MoveDoneAction.ExtFieldNumber, pbd::FieldType.Message);
        UseAbilityAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.UseAbilityAction>("Sh.ServerInteraction.UseAbilityAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.UseAbilityAction.DefaultInstance, null, global::Sh.ServerInteraction.UseAbilityAction.ExtFieldNumber, pbd::FieldType.Message);
        AbilityResultAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultAction>("Sh.ServerInteraction.AbilityResultAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultAction.ExtFieldNumber, pbd::FieldType.Message);
        AbilityResultEndAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultEndAction>("Sh.ServerInteraction.AbilityResultEndAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultEndAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultEndAction.ExtFieldNumber, pbd::FieldType.Message);
        BuffAbilityAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.BuffAbilityAction>("Sh.ServerInteraction.BuffAbilityAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.BuffAbilityAction.DefaultInstance, null, global::Sh.ServerInteraction.BuffAbilityAction.ExtFieldNumber, pbd::FieldType.Message);
        AbilityResultBeginAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultBeginAction>("Sh.ServerInteraction.AbilityResultBeginAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultBeginAction.DefaultInstance, null, global::Sh.ServerInteraction.AbilityResultBeginAction.ExtFieldNumber, pbd::FieldType.Message);
        ChangeZoneAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.ChangeZoneAction>("Sh.ServerInteraction.ChangeZoneAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.ChangeZoneAction.DefaultInstance, null, global::Sh.ServerInteraction.ChangeZoneAction.ExtFieldNumber, pbd::FieldType.Message);
        DropAbilityAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.DropAbilityAction>("Sh.ServerInteraction.DropAbilityAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.DropAbilityAction.DefaultInstance, null, global::Sh.ServerInteraction.DropAbilityAction.ExtFieldNumber, pbd::FieldType.Message);
        SetGlobalDebuffAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.SetGlobalDebuffAction>("Sh.ServerInteraction.SetGlobalDebuffAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.SetGlobalDebuffAction.DefaultInstance, null, global::Sh.ServerInteraction.SetGlobalDebuffAction.ExtFieldNumber, pbd::FieldType.Message);
        UnitMaxHealthChangedAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.UnitMaxHealthChangedAction>("Sh.ServerInteraction.UnitMaxHealthChangedAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.UnitMaxHealthChangedAction.DefaultInstance, null, global::Sh.ServerInteraction.UnitMaxHealthChangedAction.ExtFieldNumber, pbd::FieldType.Message);
        ShowCustomEffectAction.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.ShowCustomEffectAction>("Sh.ServerInteraction.ShowCustomEffectAction.ext", global::Sh.ServerInteraction.BaseAction.DefaultInstance, null, global::Sh.ServerInteraction.ShowCustomEffectAction.DefaultInstance, null, global::Sh.ServerInteraction.ShowCustomEffectAction.ExtFieldNumber, pbd::FieldType.Message);
    }
    #endregion
    /// <summary>
    /// Adds all thirteen extensions, in the same order they were created. A registry built this way
    /// is what callers hand to the parsing constructors and to ParseUnknownField.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Sh.ServerInteraction.UnitCreateAction.Ext);
      registry.Add(global::Sh.ServerInteraction.MoveBeginAction.Ext);
      registry.Add(global::Sh.ServerInteraction.MoveDoneAction.Ext);
      registry.Add(global::Sh.ServerInteraction.UseAbilityAction.Ext);
      registry.Add(global::Sh.ServerInteraction.AbilityResultAction.Ext);
      registry.Add(global::Sh.ServerInteraction.AbilityResultEndAction.Ext);
      registry.Add(global::Sh.ServerInteraction.BuffAbilityAction.Ext);
      registry.Add(global::Sh.ServerInteraction.AbilityResultBeginAction.Ext);
      registry.Add(global::Sh.ServerInteraction.ChangeZoneAction.Ext);
      registry.Add(global::Sh.ServerInteraction.DropAbilityAction.Ext);
      registry.Add(global::Sh.ServerInteraction.SetGlobalDebuffAction.Ext);
      registry.Add(global::Sh.ServerInteraction.UnitMaxHealthChangedAction.Ext);
      registry.Add(global::Sh.ServerInteraction.ShowCustomEffectAction.Ext);
    }
  }
  #endregion
  
}

#endregion Designer generated code
