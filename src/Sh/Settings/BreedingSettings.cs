/*
 * Defines immutable breeding settings: three integer times plus a list of per-throne-grade
 * entries, each entry an immutable pair of a grade and a pregnancy cooldown in seconds. Both
 * classes are built either from constructor arguments or by reading a protocol buffer stream tag
 * by tag, and they write, measure, compare and print their fields in field-number order. The outer
 * message keeps its list as a read-only collection that is never null once constructed, so callers
 * can count and iterate it without checks.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BreedingSettings : pb::GeneratedMessageLite<BreedingSettings> {
    /// <summary>
    /// All three times are zero, and the null list makes the constructor substitute the collection
    /// from ReadOnlyCollectionsCache.
    /// </summary>
    private static readonly BreedingSettings defaultInstance = new BreedingSettings(0, 0, 0, null);

    private readonly int standTime_;
    private readonly int talkTime_;
    private readonly int breedingTime_;
    /// <summary>
    /// This is never null once construction finishes: the initializer covers the private
    /// constructor, the public constructor replaces a null argument, and the stream constructor
    /// repairs a null after its loop.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade> settingsByThroneGrade_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade>();

    private BreedingSettings() { }
    /// <summary>
    /// The list is wrapped in a ReadOnlyCollection and not copied, so later changes the caller
    /// makes to the passed list show through this message; pass a list that will not be modified
    /// again.
    /// </summary>
    public BreedingSettings(int _standTime, int _talkTime, int _breedingTime, scg::IList<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade> _settingsByThroneGrade) {
      standTime_ = _standTime;
      talkTime_ = _talkTime;
      breedingTime_ = _breedingTime;
      settingsByThroneGrade_ = _settingsByThroneGrade != null ? new sco::ReadOnlyCollection<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade>(_settingsByThroneGrade) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade>();
    }

    public BreedingSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
      : this() {
      uint tag;
      // Tags 8, 16 and 24 are fields 1, 2 and 3 as varints (number << 3 | 0), and 34 is field 4 as
      // a length-delimited message (4 << 3 | 2). Any other tag goes to ParseUnknownField, tag 0
      // throws, and an end-group tag returns early.
      while (input.ReadTag(out tag)) {
      switch(tag) {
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
        case 8: {
          input.ReadInt32(out standTime_);
          break;
        }
        case 16: {
          input.ReadInt32(out talkTime_);
          break;
        }
        case 24: {
          input.ReadInt32(out breedingTime_);
          break;
        }
        case 34: {
          // This is an assignment, not an append, so if tag 34 turns up again the list holds only
          // what the latest call returned.
          settingsByThroneGrade_ = input.ReadMessageArray(tag, global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      // This restores the never-null rule if the loop left the field null, which
      // SettingsByThroneGradeNullOrEmpty depends on because it reads Count directly.
      if (settingsByThroneGrade_ == null) settingsByThroneGrade_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade>();
      input.CheckLastTagZero();
    }

    static BreedingSettings() {
      // Reading Proto.BreedingSettings.Descriptor makes that class's static constructor run first,
      // and the comparison result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.BreedingSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new BreedingSettings(input, extensionRegistry); }
    public static BreedingSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override BreedingSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int StandTime {
      get { return standTime_; }
    }

    public int TalkTime {
      get { return talkTime_; }
    }

    public int BreedingTime {
      get { return breedingTime_; }
    }

    public bool SettingsByThroneGradeNullOrEmpty {
      // The list is never null, so this is true exactly when there are no entries.
      get { return settingsByThroneGrade_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade> SettingsByThroneGradeList {
      get { return settingsByThroneGrade_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, standTime_);
      output.WriteInt32(2, talkTime_);
      output.WriteInt32(3, breedingTime_);
      // Scalars are written even when zero, but the list is skipped when empty, so the default
      // instance still writes fields 1 to 3.
      if (settingsByThroneGrade_ != null && settingsByThroneGrade_.Count > 0) {
        output.WriteMessageArray(4, settingsByThroneGrade_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Each scalar costs one tag byte plus its varint bytes, and each list element costs a tag, a
    /// length prefix and its body. For example, a standTime_ of 300 takes 1 + 2 = 3 bytes and a
    /// zero time takes 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, standTime_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, talkTime_);
      size += pb::CodedOutputStream.ComputeInt32Size(3, breedingTime_);
      if (settingsByThroneGrade_ != null) {
        foreach (global::Sh.Settings.BreedingSettings.Types.SettingsForThroneGrade element in settingsByThroneGrade_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      // Every instance gives the same value, which keeps it consistent with Equals.
      return 0;
    }

    public override bool Equals(object obj) {
      BreedingSettings other = obj as BreedingSettings;
      if (other == null) {
        return false;
      }
      if (standTime_ != other.standTime_) return false;
      if (talkTime_ != other.talkTime_) return false;
      if (breedingTime_ != other.breedingTime_) return false;
      // The reference check skips the loop when both sides share one collection. Otherwise the
      // counts must match and elements are compared pairwise in order, so the same entries in a
      // different order are unequal.
      if(settingsByThroneGrade_ != other.settingsByThroneGrade_) {
        if(settingsByThroneGrade_.Count != other.settingsByThroneGrade_.Count) {
          return false;
        }
        for(int ix=0; ix < settingsByThroneGrade_.Count; ix++) {
          if(!settingsByThroneGrade_[ix].Equals(other.settingsByThroneGrade_[ix])) return false;
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("standTime", true, standTime_, writer);
      PrintField("talkTime", true, talkTime_, writer);
      PrintField("breedingTime", true, breedingTime_, writer);
      PrintField("settingsByThroneGrade", settingsByThroneGrade_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      #region Messages
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SettingsForThroneGrade : pb::GeneratedMessageLite<SettingsForThroneGrade> {
        /// <summary>
        /// The default has both grade and cooldown set to zero.
        /// </summary>
        private static readonly SettingsForThroneGrade defaultInstance = new SettingsForThroneGrade(0, 0);

        private readonly int throneGrade_;
        private readonly int pregnancyCooldownSec_;

        private SettingsForThroneGrade() { }
        public SettingsForThroneGrade(int _throneGrade, int _pregnancyCooldownSec) {
          throneGrade_ = _throneGrade;
          pregnancyCooldownSec_ = _pregnancyCooldownSec;
        }

        public SettingsForThroneGrade(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
          : this() {
          uint tag;
          // Tags 8 and 16 are fields 1 and 2 as varints, and other tags follow the same
          // unknown-field, zero-tag and end-group handling as the outer message.
          while (input.ReadTag(out tag)) {
          switch(tag) {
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
            case 8: {
              input.ReadInt32(out throneGrade_);
              break;
            }
            case 16: {
              input.ReadInt32(out pregnancyCooldownSec_);
              break;
            }
          }
          }
          input.CheckLastTagZero();
        }

        static SettingsForThroneGrade() {
          // This reads the same descriptor as the outer class, so either class triggers
          // Proto.BreedingSettings' static constructor.
          object.ReferenceEquals(global::Sh.Settings.Proto.BreedingSettings.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new SettingsForThroneGrade(input, extensionRegistry); }
        public static SettingsForThroneGrade DefaultInstance {
          get { return defaultInstance; }
        }

        public override SettingsForThroneGrade DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        public int ThroneGrade {
          get { return throneGrade_; }
        }

        public int PregnancyCooldownSec {
          get { return pregnancyCooldownSec_; }
        }

        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, throneGrade_);
          output.WriteInt32(2, pregnancyCooldownSec_);
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }

        /// <summary>
        /// For example, throneGrade_ 3 and pregnancyCooldownSec_ 3600 take 1 + 1 and 1 + 2 bytes, 5
        /// in total.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, throneGrade_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, pregnancyCooldownSec_);
          return size;
        }
        public override int GetHashCode() {
          // The constant value stays consistent with the two-field Equals.
          return 0;
        }

        public override bool Equals(object obj) {
          SettingsForThroneGrade other = obj as SettingsForThroneGrade;
          if (other == null) {
            return false;
          }
          if (throneGrade_ != other.throneGrade_) return false;
          if (pregnancyCooldownSec_ != other.pregnancyCooldownSec_) return false;
          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("throneGrade", true, throneGrade_, writer);
          PrintField("pregnancyCooldownSec", true, pregnancyCooldownSec_, writer);
        }
      }

      #endregion
      
    }
    #endregion
    
  }

  #endregion
  
}

#endregion Designer generated code
