/*
 * Holds an optional nested ValueModifier as field 1, exposed as ReviveHealth and attached to
 * AbilityEntry as extension 103. A null reference marks the field as absent: the default instance
 * holds null, WriteTo and CalcSerializedSize skip it, and Equals treats two nulls as equal.
 * Instances come from the value constructor or from the stream constructor's tag loop.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReviveAbilityEntry :
      global::Google.ProtocolBuffers.GeneratedMessageLite<ReviveAbilityEntry> {
    public const int ExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.ReviveAbilityEntry> Ext;
    private ReviveAbilityEntry() { }
    private static readonly ReviveAbilityEntry defaultInstance = new ReviveAbilityEntry((global::Sh.Settings.ValueModifier) null);
    static ReviveAbilityEntry() {
      // As in the other settings messages, reading Abilities.Descriptor forces its static
      // initialization first.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public ReviveAbilityEntry(global::Sh.Settings.ValueModifier _reviveHealth) {
      // The reference is stored as given, so null leaves the field absent.
      reviveHealth_ = _reviveHealth;
    }
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ReviveAbilityEntry(input, extensionRegistry);
    }

    public ReviveAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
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
          // Tag 10 is field 1 with wire type 2, the length-delimited form used for nested
          // messages: (1 << 3) | 2 = 10.
          case 10: {
            // Each occurrence parses a new ValueModifier from ValueModifier.DefaultInstance and
            // assigns it, so if field 1 repeats, the last one read is kept.
            reviveHealth_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public static ReviveAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override ReviveAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.Settings.ValueModifier reviveHealth_;
    public global::Sh.Settings.ValueModifier ReviveHealth {
      get { return reviveHealth_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (reviveHealth_ != null) {
        output.WriteMessage(1, reviveHealth_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (reviveHealth_ != null) {
        // The size covers the tag, the length prefix and the nested message's own size.
        size += pb::CodedOutputStream.ComputeMessageSize(1, reviveHealth_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.ReviveAbilityEntry other = obj as global::Sh.Settings.ReviveAbilityEntry;
      if (other == null) {
        return false;
      }
      // Both null counts as equal; a null here against a non-null other fails the first test, and
      // a non-null here delegates to ValueModifier.Equals, which receives the other's value even
      // when that is null.
      if (reviveHealth_ == null && other.reviveHealth_ != null || reviveHealth_ != null && !reviveHealth_.Equals(other.reviveHealth_)) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("reviveHealth", true, reviveHealth_, writer);
    }
  }
  #endregion
  
}
