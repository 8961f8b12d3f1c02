/*
 * Immutable protobuf-lite messages for battle settings. MobWave holds SpecificMob entries;
 * BattleSettings holds a float default duration plus BattleDuration entries, each pairing a
 * BattleType with an int; TutorialBattleOpponent holds TutorialUnit entries with a name, a sex,
 * stats and two int id lists. Each type is built either from values through a public constructor
 * or from an ICodedInputStream, whose constructor reads wire tags in a loop, stores fields by tag
 * and replaces missing lists with cached empty collections. WriteTo and CalcSerializedSize emit
 * and measure the same fields, and every static constructor touches the BattleSettings descriptor
 * before the type is first used.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Text;
namespace Sh.Settings {
  /// <summary>
  /// Message whose only field is field 2, a repeated list of SpecificMob. It has no presence flags,
  /// and its default instance carries an empty list.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MobWave : pb::GeneratedMessageLite<MobWave> {

    /// <summary>
    /// Wraps the caller's list in a ReadOnlyCollection instead of copying it, so later changes to
    /// that list show through this message. A null list becomes the cached empty collection, which
    /// SpecificMobsNullOrEmpty relies on because it reads Count without a null check.
    /// </summary>
    public MobWave(scg::IList<global::Sh.Settings.MobWave.Types.SpecificMob> _specificMobs) {
      specificMobs_ = _specificMobs == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MobWave.Types.SpecificMob>() : new sco::ReadOnlyCollection<global::Sh.Settings.MobWave.Types.SpecificMob>(_specificMobs);
    }

    /// <summary>
    /// Reads fields until ReadTag reports no more input. Tag 18 is field 2 with wire type 2 (2
    /// &lt;&lt; 3 | 2), one length-delimited SpecificMob. C# matches case labels by value, not by
    /// position, so the default branch placed before case 18 still handles only tags that no case
    /// lists.
    /// </summary>
    public MobWave(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // Tag 0 never names a valid field, because protobuf field numbers start at 1, so it is
            // reported as a malformed stream.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was embedded as a group and its contents are
            // over. Parsing stops here so it does not read into the enclosing message.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this type does not define go to ParseUnknownField, so data for other fields
            // does not stop the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 18: {
            specificMobs_ = input.ReadMessageArray<global::Sh.Settings.MobWave.Types.SpecificMob>(tag, global::Sh.Settings.MobWave.Types.SpecificMob.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If no field 2 appeared, the field would still be null. The empty collection keeps the
      // non-null invariant that the Count-based members depend on.
      if (specificMobs_ == null) specificMobs_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MobWave.Types.SpecificMob>();
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new MobWave(input, extensionRegistry);
    }

    /// <summary>
    /// Built from a null list, so DefaultInstance always has an empty SpecificMobsList.
    /// </summary>
    private static readonly MobWave defaultInstance = new MobWave((scg::IList<global::Sh.Settings.MobWave.Types.SpecificMob>) null);
    static MobWave() {
      // The comparison result is discarded. Reading the Descriptor property only forces the proto
      // class's type initializer to run before this type is used, and the other static
      // constructors here do the same.
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }
    public static MobWave DefaultInstance {
      get { return defaultInstance; }
    }

    public override MobWave DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SpecificMob : pb::GeneratedMessageLite<SpecificMob> {
        private SpecificMob() { }

        /// <summary>
        /// MobLevel may be null, and a null MobLevel means field 1 is left out on write. A null
        /// boss leaves HasBoss false; any non-null value, false included, sets HasBoss true.
        /// </summary>
        public SpecificMob(global::Sh.Settings.MobLevel _mobLevel, bool? _boss) {
          mobLevel_ = _mobLevel;
          if (_boss != null) {
            boss_ = _boss.Value;
            hasBoss = true;
          }
        }

        /// <summary>
        /// Tag 10 is field 1, length-delimited (1 &lt;&lt; 3 | 2), and carries a MobLevel message.
        /// Tag 16 is field 2 as a varint (2 &lt;&lt; 3 | 0) and carries the boss flag.
        /// </summary>
        public SpecificMob(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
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
              case 10: {
                // The 'as' cast turns a result of another type into null rather than throwing,
                // which leaves MobLevel absent.
                mobLevel_ = input.ReadMessage(global::Sh.Settings.MobLevel.DefaultInstance, extensionRegistry) as global::Sh.Settings.MobLevel;
                break;
              }
              case 16: {
                // HasBoss takes the return value of ReadBool, so presence is set by the read
                // itself, not by the bool value that was read.
                hasBoss = input.ReadBool(out boss_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SpecificMob(input, extensionRegistry);
        }

        /// <summary>
        /// Passing false, not null, for the nullable boss flag takes the constructor's non-null
        /// branch. The default instance therefore has HasBoss true and Boss false, so it writes
        /// field 2 and compares unequal to a SpecificMob built with a null boss.
        /// </summary>
        private static readonly SpecificMob defaultInstance = new SpecificMob(null, false);
        static SpecificMob() {
          object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
        }
        public static SpecificMob DefaultInstance {
          get { return defaultInstance; }
        }

        public override SpecificMob DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        private readonly global::Sh.Settings.MobLevel mobLevel_;
        public global::Sh.Settings.MobLevel MobLevel {
          get { return mobLevel_; }
        }

        /// <summary>
        /// HasBoss tells an explicit false apart from no value. Boss alone cannot do that, since
        /// both cases return false.
        /// </summary>
        public bool HasBoss { get { return hasBoss; } }
        private readonly bool hasBoss;
        private readonly bool boss_;
        public bool Boss {
          get { return boss_; }
        }
        /// <summary>
        /// Field 1 is written only when MobLevel is non-null, and field 2 only when HasBoss is set.
        /// These are the same conditions CalcSerializedSize checks, so the written bytes and the
        /// computed size stay in step.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = CalcSerializedSize();
          if (mobLevel_ != null) {
            output.WriteMessage(1, mobLevel_);
          }
          if (hasBoss) {
            output.WriteBool(2, boss_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Example: with only the boss flag set, the size is 1 tag byte plus 1 byte for the bool,
        /// giving 2. A MobLevel adds its tag, its length prefix and its body.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (mobLevel_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, mobLevel_);
          }{
            if (hasBoss) {
              size += pb::CodedOutputStream.ComputeBoolSize(2, boss_);
            }
          }
          return size;
        }

        /// <summary>
        /// Every instance hashes to 0, as in the other types here. Equal messages therefore always
        /// share a hash, and hash-keyed collections tell entries apart only through Equals.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Equal when both MobLevels are null or equal by MobLevel.Equals, and the boss flags have
        /// the same presence. Boss values are compared only when both are present.
        /// </summary>
        public override bool Equals(object obj) {
          SpecificMob other = obj as SpecificMob;
          if (other == null) return false;
          if (mobLevel_ == null) {
            if (other.mobLevel_ != null) return false;
          } else if (!mobLevel_.Equals(other.mobLevel_)) return false;
          if (hasBoss != other.hasBoss || (hasBoss && !boss_.Equals(other.boss_))) return false;
          return true;
        }

        public override void PrintTo(StringBuilder writer) {
          // MobLevel is passed to PrintField with a presence flag of true, so it goes through even
          // when null. Boss is printed according to HasBoss.
          PrintField("mobLevel", true, mobLevel_, writer);
          PrintField("boss", hasBoss, boss_, writer);
        }
      }

    }
    #endregion

    /// <summary>
    /// Reads Count directly, so it depends on the constructors never leaving specificMobs_ null.
    /// </summary>
    public bool SpecificMobsNullOrEmpty { get { return specificMobs_.Count == 0; } }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.MobWave.Types.SpecificMob> specificMobs_;
    public sco::ReadOnlyCollection<global::Sh.Settings.MobWave.Types.SpecificMob> SpecificMobsList {
      get { return specificMobs_; }
    }

    /// <summary>
    /// An empty list writes nothing, so an empty MobWave serializes to zero bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (specificMobs_ != null && specificMobs_.Count > 0) {
        output.WriteMessageArray(2, specificMobs_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each element costs its tag, its length prefix and its body through ComputeMessageSize.
    /// Example: two boss-only entries of body size 2 give 2 × (1 + 1 + 2) = 8 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (specificMobs_ != null) {
        foreach (global::Sh.Settings.MobWave.Types.SpecificMob element in specificMobs_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// The lists match when they are the same reference, or when they have equal counts and are
    /// pairwise equal in order. The same entries in another order compare unequal.
    /// </summary>
    public override bool Equals(object obj) {
      MobWave other = obj as MobWave;
      if (other == null) return false;
      if (this.specificMobs_ != other.specificMobs_
          && (this.specificMobs_ == null || other.specificMobs_ == null || this.specificMobs_.Count != other.specificMobs_.Count)) return false;
      else {
        for (int ix = 0; ix < specificMobs_.Count; ix++) {
          if (!specificMobs_[ix].Equals(other.specificMobs_[ix])) return false;
        }
      }
      return true;
    }

    public override void PrintTo(StringBuilder writer) {
      PrintField("specificMobs", specificMobs_, writer);
    }
  }

  /// <summary>
  /// Message with a float default duration as field 5 and a repeated BattleDuration list as field
  /// 6.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleSettings : pb::GeneratedMessageLite<BattleSettings> {
    /// <summary>
    /// Leaves defaultBattleDuration_ at 0 and sets the list to the cached empty collection.
    /// </summary>
    private BattleSettings() {
      battleDurations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleDuration>();
    }

    /// <summary>
    /// Same ownership rule as MobWave: the list is wrapped rather than copied, and null gives the
    /// cached empty collection.
    /// </summary>
    public BattleSettings(float _defaultBattleDuration, scg::IList<global::Sh.Settings.BattleDuration> _battleDurations) {
      defaultBattleDuration_ = _defaultBattleDuration;
      battleDurations_ = _battleDurations == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleDuration>() : new sco::ReadOnlyCollection<global::Sh.Settings.BattleDuration>(_battleDurations);
    }

    /// <summary>
    /// Tag 45 is field 5 with wire type 5 (5 &lt;&lt; 3 | 5), a fixed 4-byte float. Tag 50 is field
    /// 6 with wire type 2 (6 &lt;&lt; 3 | 2), one length-delimited BattleDuration.
    /// </summary>
    public BattleSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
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
          case 45: {
            // If the float never appears in the stream, the field stays 0, the same value the
            // default instance holds.
            input.ReadFloat(out defaultBattleDuration_);
            break;
          }
          case 50: {
            battleDurations_ = input.ReadMessageArray<global::Sh.Settings.BattleDuration>(tag, global::Sh.Settings.BattleDuration.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      if (battleDurations_ == null) battleDurations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleDuration>();
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleSettings(input, extensionRegistry);
    }

    /// <summary>
    /// The default instance uses 0 and an empty list. Field 5 has no presence flag, so a value of 0
    /// cannot be told apart from a missing value.
    /// </summary>
    private static readonly BattleSettings defaultInstance = new BattleSettings(0F, (scg::IList<global::Sh.Settings.BattleDuration>) null);
    static BattleSettings() {
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }
    public static BattleSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly float defaultBattleDuration_;
    public float DefaultBattleDuration {
      get { return defaultBattleDuration_; }
    }

    public bool BattleDurationsNullOrEmpty { get { return battleDurations_.Count == 0; } }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.BattleDuration> battleDurations_;
    public sco::ReadOnlyCollection<global::Sh.Settings.BattleDuration> BattleDurationsList {
      get { return battleDurations_; }
    }

    /// <summary>
    /// DefaultBattleDuration is written on every call, 0 included. The list is written only when it
    /// is non-empty.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      output.WriteFloat(5, defaultBattleDuration_);
      if (battleDurations_ != null && battleDurations_.Count > 0) {
        output.WriteMessageArray(6, battleDurations_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// The float always costs 5 bytes: 1 tag byte plus 4 data bytes. Example: two BattleDuration
    /// entries with 5-byte bodies add 2 × (1 + 1 + 5) = 14, for 19 bytes in total.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(5, defaultBattleDuration_);
      if (battleDurations_ != null) {
        foreach (global::Sh.Settings.BattleDuration element in battleDurations_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BattleSettings other = obj as BattleSettings;
      if (other == null) return false;
      // Floats are compared with !=, so a NaN duration makes a message unequal even to itself,
      // while 0 and -0 count as equal.
      if (defaultBattleDuration_ != other.defaultBattleDuration_) return false;
      if (this.battleDurations_ != other.battleDurations_
          && (this.battleDurations_ == null || other.battleDurations_ == null || this.battleDurations_.Count != other.battleDurations_.Count)) return false;
      else {
        for (int ix = 0; ix < battleDurations_.Count; ix++) {
          if (!battleDurations_[ix].Equals(other.battleDurations_[ix])) return false;
        }
      }
      return true;
    }

    public override void PrintTo(StringBuilder writer) {
      PrintField("defaultBattleDuration", true, defaultBattleDuration_, writer);
      PrintField("battleDurations", battleDurations_, writer);
    }
  }

  /// <summary>
  /// Pairs a BattleType enum (field 1) with an int duration (field 2). Neither field has a presence
  /// flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleDuration : pb::GeneratedMessageLite<BattleDuration> {
    private BattleDuration() { }

    public BattleDuration(global::Sh.Settings.BattleType _battleType, int _duration) {
      battleType_ = _battleType;
      duration_ = _duration;
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint enum, and tag 16 is field 2 as a varint int32. A field that
    /// never appears keeps its zero default.
    /// </summary>
    public BattleDuration(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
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
            input.ReadEnum(ref battleType_);
            break;
          }
          case 16: {
            input.ReadInt32(out duration_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleDuration(input, extensionRegistry);
    }

    /// <summary>
    /// The default pairs UNKNOWN_BATTLE_TYPE with a duration of 0.
    /// </summary>
    private static readonly BattleDuration defaultInstance = new BattleDuration(global::Sh.Settings.BattleType.UNKNOWN_BATTLE_TYPE, 0);
    static BattleDuration() {
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }
    public static BattleDuration DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleDuration DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.Settings.BattleType battleType_;
    public global::Sh.Settings.BattleType BattleType {
      get { return battleType_; }
    }

    private readonly int duration_;
    public int Duration {
      get { return duration_; }
    }

    /// <summary>
    /// Both fields are written unconditionally, so even the default instance serializes to a
    /// non-empty message.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      output.WriteEnum(1, (int) battleType_, battleType_);
      output.WriteInt32(2, duration_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: enum value 1 with duration 300 costs 1 + 1 bytes for field 1, and 1 + 2 bytes for
    /// field 2 because 300 needs a two-byte varint, giving 5. A negative duration is sign-extended
    /// and takes 10 bytes as an int32 varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) this.BattleType);
      size += pb::CodedOutputStream.ComputeInt32Size(2, duration_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BattleDuration other = obj as BattleDuration;
      if (other == null) return false;
      if (battleType_ != other.battleType_) return false;
      if (!duration_.Equals(other.duration_)) return false;
      return true;
    }

    public override void PrintTo(StringBuilder writer) {
      PrintField("battleType", true, battleType_, writer);
      PrintField("duration", true, duration_, writer);
    }
  }

  /// <summary>
  /// Message holding only a repeated TutorialUnit list, read under tag 18 and written as field 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialBattleOpponent : pb::GeneratedMessageLite<TutorialBattleOpponent> {

    /// <summary>
    /// Same ownership rule as the other list constructors: the list is wrapped, and null yields the
    /// cached empty collection.
    /// </summary>
    public TutorialBattleOpponent(scg::IList<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit> _units) {
      units_ = _units == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit>() : new sco::ReadOnlyCollection<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit>(_units);
    }

    public TutorialBattleOpponent(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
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
          case 18: {
            units_ = input.ReadMessageArray<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit>(tag, global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      if (units_ == null) units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit>();
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialBattleOpponent(input, extensionRegistry);
    }

    private static readonly TutorialBattleOpponent defaultInstance = new TutorialBattleOpponent((scg::IList<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit>) null);
    static TutorialBattleOpponent() {
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }
    public static TutorialBattleOpponent DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialBattleOpponent DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Unit description with a name (field 1), a sex enum (field 2), a UnitStatValue list (field
      /// 4) and two int lists: default equipment ids (field 5) and equipment ids (field 6). Field 3
      /// is neither read nor written, so when parsed it goes to ParseUnknownField.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class TutorialUnit : pb::GeneratedMessageLite<TutorialUnit> {
        private TutorialUnit() {
          stats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
          defaultEquipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          equipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
        }

        public TutorialUnit(string _name, global::Sh.Settings.Sex _sex, scg::IList<global::Sh.Settings.UnitStatValue> _stats, scg::IList<int> _defaultEquipmentIds, scg::IList<int> _equipmentIds) {
          name_ = _name;
          sex_ = _sex;
          stats_ = _stats == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>() : new sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_stats);
          defaultEquipmentIds_ = _defaultEquipmentIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_defaultEquipmentIds);
          equipmentIds_ = _equipmentIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_equipmentIds);
        }

        /// <summary>
        /// Each int list accepts two tags. 40 and 48 are fields 5 and 6 sent as one varint per tag,
        /// while 42 and 50 are the same fields sent packed in one length-delimited block. Both
        /// forms go to ReadInt32Array together with the tag that was seen.
        /// </summary>
        public TutorialUnit(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 40:
              case 42: {
                defaultEquipmentIds_ = input.ReadInt32Array(tag);
                break;
              }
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
              case 10: {
                // Tag 10 is the length-delimited name. If it never appears, Name stays null, as in
                // the default instance.
                input.ReadString(out name_);
                break;
              }
              case 16: {
                // Without tag 16, sex_ keeps its initializer value of MALE.
                input.ReadEnum(ref sex_);
                break;
              }
              case 34: {
                // Tag 34 is field 4, length-delimited (4 << 3 | 2), holding UnitStatValue
                // messages.
                stats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
                break;
              }
              case 48:
              case 50: {
                equipmentIds_ = input.ReadInt32Array(tag);
                break;
              }
            }
          }
          // All three lists are made non-null here, which the three NullOrEmpty properties and
          // Equals rely on.
          if (stats_ == null) stats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
          if (defaultEquipmentIds_ == null) defaultEquipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          if (equipmentIds_ == null) equipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          input.CheckLastTagZero();
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new TutorialUnit(input, extensionRegistry);
        }

        /// <summary>
        /// The default instance has a null Name, sex MALE and three empty lists.
        /// </summary>
        private static readonly TutorialUnit defaultInstance = new TutorialUnit(null, global::Sh.Settings.Sex.MALE, (scg::IList<global::Sh.Settings.UnitStatValue>) null, (scg::IList<int>) null, (scg::IList<int>) null);
        static TutorialUnit() {
          object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
        }
        public static TutorialUnit DefaultInstance {
          get { return defaultInstance; }
        }

        public override TutorialUnit DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        private readonly string name_;
        public string Name {
          get { return name_; }
        }

        /// <summary>
        /// The initializer gives MALE to every constructor that does not assign sex_, including the
        /// private one and the parsing one.
        /// </summary>
        private readonly global::Sh.Settings.Sex sex_ = global::Sh.Settings.Sex.MALE;
        public global::Sh.Settings.Sex Sex {
          get { return sex_; }
        }

        public bool StatsNullOrEmpty { get { return stats_.Count == 0; } }
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> stats_;
        public sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> StatsList {
          get { return stats_; }
        }

        public bool DefaultEquipmentIdsNullOrEmpty { get { return defaultEquipmentIds_.Count == 0; } }
        private readonly sco::ReadOnlyCollection<int> defaultEquipmentIds_;
        public sco::ReadOnlyCollection<int> DefaultEquipmentIdsList {
          get { return defaultEquipmentIds_; }
        }

        public bool EquipmentIdsNullOrEmpty { get { return equipmentIds_.Count == 0; } }
        private readonly sco::ReadOnlyCollection<int> equipmentIds_;
        public sco::ReadOnlyCollection<int> EquipmentIdsList {
          get { return equipmentIds_; }
        }

        /// <summary>
        /// Name and sex are written every time, while each list is written only when it has
        /// elements.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = CalcSerializedSize();
          output.WriteString(1, name_);
          output.WriteEnum(2, (int) sex_, sex_);
          if (stats_ != null && stats_.Count > 0) {
            output.WriteMessageArray(4, stats_);
          }
          if (defaultEquipmentIds_ != null && defaultEquipmentIds_.Count > 0) {
            output.WriteInt32Array(5, defaultEquipmentIds_);
          }
          if (equipmentIds_ != null && equipmentIds_.Count > 0) {
            output.WriteInt32Array(6, equipmentIds_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// For each int list, the size adds every element's varint length plus one byte per
        /// element, which matches one single-byte tag per value; fields 5 and 6 fit in one byte.
        /// Example: equipment ids 3 and 200 give data of 1 + 2 = 3 bytes plus 2 tag bytes, so 5.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeStringSize(1, name_);
          size += pb::CodedOutputStream.ComputeEnumSize(2, (int) this.Sex);
          if (stats_ != null) {
            foreach (global::Sh.Settings.UnitStatValue element in stats_) {
              size += pb::CodedOutputStream.ComputeMessageSize(4, element);
            }
          }
          {
            int dataSize = 0;
            foreach (int element in DefaultEquipmentIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * defaultEquipmentIds_.Count;
          }{
            int dataSize = 0;
            foreach (int element in EquipmentIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * equipmentIds_.Count;
          }
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Name is compared by string value and sex by enum value. Then each of the three lists
        /// must have the same count and equal elements in the same order, so the same ids in
        /// another order make the units unequal.
        /// </summary>
        public override bool Equals(object obj) {
          TutorialUnit other = obj as TutorialUnit;
          if (other == null) return false;
          if (name_ != other.name_) return false;
          if (sex_ != other.sex_) return false;
          if (this.stats_ != other.stats_
              && (this.stats_ == null || other.stats_ == null || this.stats_.Count != other.stats_.Count)) return false;
          else {
            for (int ix = 0; ix < stats_.Count; ix++) {
              if (!stats_[ix].Equals(other.stats_[ix])) return false;
            }
          }
          if (this.defaultEquipmentIds_ != other.defaultEquipmentIds_
              && (this.defaultEquipmentIds_ == null || other.defaultEquipmentIds_ == null || this.defaultEquipmentIds_.Count != other.defaultEquipmentIds_.Count)) return false;
          else {
            for (int ix = 0; ix < defaultEquipmentIds_.Count; ix++) {
              if (!defaultEquipmentIds_[ix].Equals(other.defaultEquipmentIds_[ix])) return false;
            }
          }
          if (this.equipmentIds_ != other.equipmentIds_
              && (this.equipmentIds_ == null || other.equipmentIds_ == null || this.equipmentIds_.Count != other.equipmentIds_.Count)) return false;
          else {
            for (int ix = 0; ix < equipmentIds_.Count; ix++) {
              if (!equipmentIds_[ix].Equals(other.equipmentIds_[ix])) return false;
            }
          }
          return true;
        }

        /// <summary>
        /// Name and sex are printed with presence true, so a null Name is still passed to
        /// PrintField.
        /// </summary>
        public override void PrintTo(StringBuilder writer) {
          PrintField("name", true, name_, writer);
          PrintField("sex", true, sex_, writer);
          PrintField("stats", stats_, writer);
          PrintField("defaultEquipmentIds", defaultEquipmentIds_, writer);
          PrintField("equipmentIds", equipmentIds_, writer);
        }
      }

    }
    #endregion

    /// <summary>
    /// Reads Count without a null check; both constructors make sure units_ is set.
    /// </summary>
    public bool UnitsNullOrEmpty { get { return units_.Count == 0; } }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit> units_;
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit> UnitsList {
      get { return units_; }
    }

    /// <summary>
    /// Units go out as field 2, matching tag 18 in the parsing constructor. An empty list writes
    /// nothing.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (units_ != null && units_.Count > 0) {
        output.WriteMessageArray(2, units_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each unit adds ComputeMessageSize for field 2, which counts the tag, the length prefix and
    /// the unit's body.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (units_ != null) {
        foreach (global::Sh.Settings.TutorialBattleOpponent.Types.TutorialUnit element in units_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Equal when the unit lists match pairwise in order under TutorialUnit.Equals.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialBattleOpponent other = obj as TutorialBattleOpponent;
      if (other == null) return false;
      if (this.units_ != other.units_
          && (this.units_ == null || other.units_ == null || this.units_.Count != other.units_.Count)) return false;
      else {
        for (int ix = 0; ix < units_.Count; ix++) {
          if (!units_[ix].Equals(other.units_[ix])) return false;
        }
      }
      return true;
    }

    public override void PrintTo(StringBuilder writer) {
      PrintField("units", units_, writer);
    }
  }

}

#endregion Designer generated code
