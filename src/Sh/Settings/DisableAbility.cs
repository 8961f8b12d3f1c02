/*
 * Holds an immutable disable-ability setting: a list of FloatRandom grades as field 1 and a target
 * effect prefab string as field 2, attached to Ability as extension 104. Instances come either
 * from the value constructor or from the stream constructor, which loops over wire tags until
 * input ends. WriteTo and SerializedSize share CalcSerializedSize, and Equals compares the grade
 * list element by element and the prefab by value.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.Settings {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DisableAbility :
      global::Google.ProtocolBuffers.GeneratedMessageLite<DisableAbility> {
    public const int ExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.DisableAbility> Ext;
    private static readonly DisableAbility defaultInstance = new DisableAbility((scg::IList<global::Sh.Settings.FloatRandom>) null, (string) null);
    static DisableAbility() {
      // Reading Abilities.Descriptor forces that type's static initialization before this class is
      // used; the comparison result itself is discarded.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public DisableAbility(scg::IList<global::Sh.Settings.FloatRandom> _disableDurationGrades, string _targetEffectPrefab) {
      // A null list is replaced by the shared cached empty collection, so values built here never
      // hold a null list; a non-null list is wrapped, not copied, so later changes to the caller's
      // list show through.
      disableDurationGrades_ = _disableDurationGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_disableDurationGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DisableAbility(input, extensionRegistry);
    }

    public DisableAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
      uint tag;
      // ReadTag returns false at end of input, which ends the loop.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Field number 0 is invalid in the wire format, so a zero tag means corrupt input.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group, and the method
            // returns at once.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other tag is handed to the inherited ParseUnknownField.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
          case 10: {
            disableDurationGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 18 is field 2, also length-delimited: (2 << 3) | 2 = 18.
          case 18: {
            input.ReadString(out targetEffectPrefab_);
            break;
          }
        }
      }
      // Input with no field 1 leaves the list null, so it is set to the cached empty collection to
      // match the value constructor.
      if (disableDurationGrades_ == null) {
        disableDurationGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      input.CheckLastTagZero();
    }

    public static DisableAbility DefaultInstance {
      get { return defaultInstance; }
    }

    public override DisableAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool DisableDurationGradesNullOrEmpty {
      get { return disableDurationGrades_.Count == 0; }
    }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> disableDurationGrades_;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> DisableDurationGradesList {
      get { return disableDurationGrades_; }
    }
    private readonly string targetEffectPrefab_;
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (disableDurationGrades_ != null && disableDurationGrades_.Count > 0) {
        // An empty list writes nothing, and parsing that back yields the empty collection again.
        output.WriteMessageArray(1, disableDurationGrades_);
      }
      // Unlike field 1, the prefab string is written with no presence check.
      output.WriteString(2, TargetEffectPrefab);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (disableDurationGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in disableDurationGrades_) {
          // Each element adds its own tag, length prefix and body size; for example two elements
          // of 5 body bytes each give 2 × (1 + 1 + 5) = 14.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      size += pb::CodedOutputStream.ComputeStringSize(2, TargetEffectPrefab);
      return size;
    }

    public override int GetHashCode() {
      // Returning 0 for every instance keeps hashing consistent with Equals, which compares
      // contents.
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.DisableAbility other = obj as global::Sh.Settings.DisableAbility;
      if (other == null) {
        return false;
      }
      // Reference-equal lists, such as two holders of the shared empty collection, skip the
      // element loop.
      if (disableDurationGrades_ != other.disableDurationGrades_) {
        if (disableDurationGrades_.Count != other.disableDurationGrades_.Count) return false;
        for (int ix = 0; ix < disableDurationGrades_.Count; ix++) {
          if (!disableDurationGrades_[ix].Equals(other.disableDurationGrades_[ix])) return false;
        }
      }
      // The C# string != operator compares contents, and two nulls count as equal.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("disableDurationGrades", disableDurationGrades_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }
  #endregion
  
}
