/*
 * Holds an optional disable duration as float field 1, attached to AbilityEntry as extension 104.
 * A separate flag records whether the duration was set, either by a non-null constructor argument
 * or by reading the field from a stream. That flag decides what WriteTo, CalcSerializedSize,
 * Equals and PrintTo do with the value.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DisableAbilityEntry :
      global::Google.ProtocolBuffers.GeneratedMessageLite<DisableAbilityEntry> {
    public const int ExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.DisableAbilityEntry> Ext;
    /// <summary>
    /// The default has no duration set, so it writes no field and equals an entry built with null.
    /// </summary>
    private static readonly DisableAbilityEntry defaultInstance = new DisableAbilityEntry(null);
    static DisableAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Only a non-null argument sets the flag, so an entry built with 0f differs from one built
    /// with null: it has HasDisableDuration true and writes field 1.
    /// </summary>
    public DisableAbilityEntry(float? _disableDuration) {
      if (_disableDuration != null) {
        disableDuration_ = _disableDuration.Value;
        hasDisableDuration = true;
      }
    }
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DisableAbilityEntry(input, extensionRegistry);
    }

    public DisableAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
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
          // Tag 13 is field 1 with wire type 5 (32-bit fixed): (1 << 3) | 5 = 13.
          case 13: {
            hasDisableDuration = input.ReadFloat(out disableDuration_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public static DisableAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override DisableAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// When the flag is false, disableDuration_ keeps its default of 0, so DisableDuration returns
    /// 0.
    /// </summary>
    private readonly bool hasDisableDuration;
    private readonly float disableDuration_;
    public bool HasDisableDuration {
      get { return hasDisableDuration; }
    }
    public float DisableDuration {
      get { return disableDuration_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasDisableDuration) {
        output.WriteFloat(1, DisableDuration);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (hasDisableDuration) {
        // A float field takes 5 bytes here: a 1-byte tag plus 4 fixed bytes.
        size += pb::CodedOutputStream.ComputeFloatSize(1, DisableDuration);
      }
      return size;
    }

    /// <summary>
    /// Constant 0 for every instance, which stays consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.DisableAbilityEntry other = obj as global::Sh.Settings.DisableAbilityEntry;
      if (other == null) {
        return false;
      }
      // Two entries are equal when neither has a duration, or both have one and float.Equals
      // agrees; float.Equals treats NaN as equal to NaN, so two NaN durations match.
      if (hasDisableDuration != other.hasDisableDuration || hasDisableDuration && !disableDuration_.Equals(other.disableDuration_)) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("disableDuration", hasDisableDuration, disableDuration_, writer);
    }
  }
  #endregion
  
}
