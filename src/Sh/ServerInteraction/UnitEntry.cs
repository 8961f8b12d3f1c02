/*
 * Holds a unit's state as an immutable protocol buffers lite message, plus six nested sub-message
 * types built on the same pattern. A stream constructor decodes tags one at a time into readonly
 * fields, then turns any absent repeated field into an empty collection; the other constructors
 * take values directly. WriteTo emits fields in ascending field number, and CalcSerializedSize
 * tests the same conditions so that size and output agree on which fields are present. Each type
 * builds its shared default instance in its static constructor, which first touches the Proto.Unit
 * descriptor so that class is initialized before use.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  /// <summary>
  /// Unit message with sixteen fields numbered 1 to 17. No field 12 is read or written, so any tag
  /// for field 12 falls through to the unknown-field path when parsing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitEntry : pb::GeneratedMessageLite<UnitEntry> {
    /// <summary>
    /// Built once in the static constructor and returned by DefaultInstance and
    /// DefaultInstanceForType; because it is readonly, every caller shares this one object.
    /// </summary>
    private static readonly UnitEntry defaultInstance;

    /// <summary>
    /// Leaves every scalar at its default and points all five repeated fields at empty collections,
    /// which keeps the rule that no collection field is null.
    /// </summary>
    private UnitEntry() {
      baseStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      currentStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEquipmentSlot>();
      baseEquipments_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      acceptedSlots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot>();
    }
    
    /// <summary>
    /// Full constructor where each argument maps to one field. The two nullable ints set their
    /// presence flag only when they carry a value. Null lists become empty collections. Null
    /// sub-messages stay null, and HasChildState, HasPregnancy, HasQueueState and
    /// HasPregnancyCooldown then report them as absent.
    /// </summary>
    public UnitEntry(int _id, global::Sh.Settings.Sex _sex, bool _accepted, string _name, int _potentialId, scg::IList<global::Sh.Settings.UnitStatValue> _baseStats, global::Sh.ServerInteraction.UnitEntry.Types.ChildState _childState, int? _workingRoomId, global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState _pregnancy, scg::IList<global::Sh.Settings.UnitStatValue> _currentStats, scg::IList<global::Sh.ServerInteraction.UnitEquipmentSlot> _slots, scg::IList<global::Sh.Settings.EquipmentEntry> _baseEquipments, int? _lastHealTimeStamp, global::Sh.ServerInteraction.UnitEntry.Types.QueueState _queueState, scg::IList<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot> _acceptedSlots, global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown _pregnancyCooldown) {
      id_ = _id;
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
      // list show through this message. A null list falls back to an empty collection, so Count
      // never dereferences null.
      baseStats_ = _baseStats != null
          ? new sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_baseStats)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      sex_ = _sex;childState_ = _childState;
      accepted_ = _accepted;
      // With workingRoomId null the flag stays false and WorkingRoomId reads 0. With 7 the flag
      // becomes true, WriteTo emits field 6, and Equals compares the value.
      if (_workingRoomId != null) {
        workingRoomId_ = _workingRoomId.Value;
        hasWorkingRoomId = true;
      }
      name_ = _name;pregnancy_ = _pregnancy;
      currentStats_ = _currentStats != null
          ? new sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_currentStats)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      slots_ = _slots != null
          ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot>(_slots)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEquipmentSlot>();
      baseEquipments_ = _baseEquipments != null
          ? new sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry>(_baseEquipments)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      // Same presence pattern as the working room: only a non-null timestamp sets
      // hasLastHealTimeStamp, and that flag gates field 13 in WriteTo, CalcSerializedSize, Equals
      // and PrintTo.
      if (_lastHealTimeStamp != null) {
        lastHealTimeStamp_ = _lastHealTimeStamp.Value;
        hasLastHealTimeStamp = true;
      }
      queueState_ = _queueState;
      potentialId_ = _potentialId;
      acceptedSlots_ = _acceptedSlots != null
          ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot>(_acceptedSlots)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot>();
      pregnancyCooldown_ = _pregnancyCooldown;
    }
    /// <summary>
    /// The short form the unit generators call: fields after the base stats are optional and
    /// named as they name them (locationId is the working room, equipmentSlots the slots). A unit
    /// built this way is not queued, so queueCount leaves the queue state unset.
    /// </summary>
    public UnitEntry(int id, global::Sh.Settings.Sex sex, bool accepted, string name, int potentialId, scg::IList<global::Sh.Settings.UnitStatValue> baseStats, global::Sh.ServerInteraction.UnitEntry.Types.ChildState childState = null, int? locationId = null, global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState pregnancy = null, scg::IList<global::Sh.Settings.UnitStatValue> currentStats = null, scg::IList<global::Sh.ServerInteraction.UnitEquipmentSlot> equipmentSlots = null, scg::IList<global::Sh.Settings.EquipmentEntry> baseEquipments = null, int? lastHealTimeStamp = null, int queueCount = 0, scg::IList<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot> acceptedSlots = null, global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown pregnancyCooldown = null)
        : this(id, sex, accepted, name, potentialId, baseStats, childState, locationId, pregnancy, currentStats, equipmentSlots, baseEquipments, lastHealTimeStamp, null, acceptedSlots, pregnancyCooldown) {
    }
    /// <summary>
    /// Decodes a message from the stream. Each tag is the field number shifted left three bits,
    /// ORed with the wire type, so the switch matches whole tags: 8 is field 1 as a varint, and 18
    /// is field 2 length-delimited. Readonly fields can be filled through out and ref here only
    /// because this code runs in a constructor.
    /// </summary>
    public UnitEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returns false at the end of the input, which ends the loop normally; an end-group
      // tag leaves through the default branch instead.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never valid in the wire format, so it is rejected rather than treated as
          // field 0.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          // Each repeated field is assigned the collection ReadMessageArray returns rather than
          // appended to, so the field holds whatever the last read for that tag produced.
          case 18: {
            baseStats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
            break;
          }
          // 24 is field 3 as a varint. ReadEnum writes through ref, so when this tag never appears
          // sex_ keeps the MALE set by its field initializer.
          case 24: {
            input.ReadEnum<global::Sh.Settings.Sex>(ref sex_);
            break;
          }
          // 34 is field 4 length-delimited, and the ChildState default instance is handed over to
          // build the nested message. A second occurrence is assigned over the first rather than
          // merged into it.
          case 34: {
            childState_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.ChildState>(global::Sh.ServerInteraction.UnitEntry.Types.ChildState.DefaultInstance, extensionRegistry);
            break;
          }
          case 40: {
            input.ReadBool(out accepted_);
            break;
          }
          case 48: {
            // 48 is field 6 as a varint. The boolean that ReadInt32 returns becomes the presence
            // flag, so only a successful read marks the room as set.
            hasWorkingRoomId = input.ReadInt32(out workingRoomId_);
            break;
          }
          case 58: {
            input.ReadString(out name_);
            break;
          }
          case 66: {
            pregnancy_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState>(global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            currentStats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
            break;
          }
          case 82: {
            slots_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEquipmentSlot>(tag, global::Sh.ServerInteraction.UnitEquipmentSlot.DefaultInstance, extensionRegistry);
            break;
          }
          case 90: {
            baseEquipments_ = input.ReadMessageArray<global::Sh.Settings.EquipmentEntry>(tag, global::Sh.Settings.EquipmentEntry.DefaultInstance, extensionRegistry);
            break;
          }
          // 104 is 13 << 3, field 13 as a varint, which is assigned to the heal timestamp together
          // with its flag in the same way as field 6.
          case 104: {
            hasLastHealTimeStamp = input.ReadInt32(out lastHealTimeStamp_);
            break;
          }
          case 114: {
            queueState_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.QueueState>(global::Sh.ServerInteraction.UnitEntry.Types.QueueState.DefaultInstance, extensionRegistry);
            break;
          }
          case 120: {
            input.ReadInt32(out potentialId_);
            break;
          }
          // 130 is 16 << 3 | 2. Tags above 127 take two bytes on the wire, but ReadTag yields the
          // decoded number, so the case still matches a plain value.
          case 130: {
            acceptedSlots_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot>(tag, global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot.DefaultInstance, extensionRegistry);
            break;
          }
          case 138: {
            pregnancyCooldown_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown>(global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown.DefaultInstance, extensionRegistry);
            break;
          }
          // An end-group tag stops parsing right here and returns. Any other unrecognised tag,
          // including every field 12 tag, is handed to ParseUnknownField.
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
      // Absent repeated fields are filled with empty collections after the loop. This restores the
      // non-null rule that the NullOrEmpty properties and Equals rely on when they read Count.
      if (baseStats_ == null) {
        baseStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      }
      if (currentStats_ == null) {
        currentStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      }
      if (slots_ == null) {
        slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEquipmentSlot>();
      }
      if (baseEquipments_ == null) {
        baseEquipments_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      }
      if (acceptedSlots_ == null) {
        acceptedSlots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot>();
      }
      input.CheckLastTagZero();
    }
    /// <summary>
    /// Runs once before the first use of the type. The defaults are zeros and nulls; the null list
    /// arguments still become empty collections through the full constructor.
    /// </summary>
    static UnitEntry() {
        defaultInstance = new UnitEntry(0, global::Sh.Settings.Sex.MALE, false, null, 0, null, null, 0, null, null, null, null, 0, null, null, null);
        // Only the access to Descriptor matters here: reading a static member makes Proto.Unit
        // finish its static initialization before any UnitEntry is handed out.
        object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
    }
    
    /// <summary>
    /// Lets code that holds only an instance, such as DefaultInstance, parse a new UnitEntry by
    /// running the stream constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitEntry(input, extensionRegistry);
    }

    public static UnitEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    

    #region Nested types
    /// <summary>
    /// Static holder for the nested message types. They are used by UnitEntry's fields or, for
    /// FatherInfo, by PregnancyState's. Each one repeats the outer pattern of readonly fields, a
    /// stream constructor and a static default instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
    /// <summary>
    /// Sub-message stored in UnitEntry field 8, with seven fields of its own. Its stats are a
    /// repeated message field and its fatherInfo is another nested message, so parsing, sizing and
    /// Equals all recurse into them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class PregnancyState : pb::GeneratedMessageLite<PregnancyState> {
      private static readonly PregnancyState defaultInstance;

      private PregnancyState() {
        stats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      }
      
      /// <summary>
      /// Null stats become an empty collection. A null fatherInfo stays null, and WriteTo and
      /// CalcSerializedSize then skip it.
      /// </summary>
      public PregnancyState(int _startTime, global::Sh.Settings.Sex _sex, int _potentialId, int _duration, global::Sh.ServerInteraction.UnitEntry.Types.FatherInfo _fatherInfo, string _name, scg::IList<global::Sh.Settings.UnitStatValue> _stats) {
        startTime_ = _startTime;
        stats_ = _stats != null
            ? new sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_stats)
            : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
        sex_ = _sex;
        potentialId_ = _potentialId;
        duration_ = _duration;
        fatherInfo_ = _fatherInfo;
        name_ = _name;
      }
      /// <summary>
      /// Same decoding loop as UnitEntry's, with these tags: 8 startTime, 18 stats, 24 sex, 32
      /// potentialId, 40 duration, 50 fatherInfo and 58 name. Each tag is the field number times
      /// eight plus the wire type.
      /// </summary>
      public PregnancyState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadInt32(out startTime_);
              break;
            }
            case 18: {
              stats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
              break;
            }
            case 24: {
              input.ReadEnum<global::Sh.Settings.Sex>(ref sex_);
              break;
            }
            case 32: {
              input.ReadInt32(out potentialId_);
              break;
            }
            case 40: {
              input.ReadInt32(out duration_);
              break;
            }
            // 50 is 6 << 3 | 2. The FatherInfo default instance is handed over to build the nested
            // message, and a later occurrence replaces an earlier one.
            case 50: {
              fatherInfo_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.FatherInfo>(global::Sh.ServerInteraction.UnitEntry.Types.FatherInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 58: {
              input.ReadString(out name_);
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
        // Restores the empty-collection rule for stats when field 2 never appeared, so
        // StatsNullOrEmpty can read Count.
        if (stats_ == null) {
          stats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
        }
        input.CheckLastTagZero();
      }
      static PregnancyState() {
          defaultInstance = new PregnancyState(0, global::Sh.Settings.Sex.MALE, 0, 0, null, null, null);
          // Touches the descriptor so Proto.Unit is initialized first.
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new PregnancyState(input, extensionRegistry);
      }

      public static PregnancyState DefaultInstance {
        get { return defaultInstance; }
      }

      public override PregnancyState DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly int startTime_;
      public int StartTime {
        get { return startTime_; }
      }

      private readonly sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> stats_;
      /// <summary>
      /// Tests Count only, so it depends on stats_ never being null, which every constructor
      /// ensures.
      /// </summary>
      public bool StatsNullOrEmpty {
        get { return stats_.Count == 0; }
      }
      public sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> StatsList {
        get { return stats_; }
      }
      

      /// <summary>
      /// The initializer runs before any constructor body, so a parsed message without tag 24 keeps
      /// MALE.
      /// </summary>
      private readonly global::Sh.Settings.Sex sex_ = global::Sh.Settings.Sex.MALE;
      public global::Sh.Settings.Sex Sex {
        get { return sex_; }
      }

      private readonly int potentialId_;
      public int PotentialId {
        get { return potentialId_; }
      }

      private readonly int duration_;
      public int Duration {
        get { return duration_; }
      }

      private readonly global::Sh.ServerInteraction.UnitEntry.Types.FatherInfo fatherInfo_;
      public global::Sh.ServerInteraction.UnitEntry.Types.FatherInfo FatherInfo {
        get { return fatherInfo_; }
      }

      private readonly string name_;
      public string Name {
        get { return name_; }
      }

      /// <summary>
      /// Scalars are written unconditionally, even when they are zero. Stats are written only when
      /// the list is non-empty, and fatherInfo only when it is set.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, startTime_);
        if (stats_ != null && stats_.Count > 0) {
          output.WriteMessageArray(2, stats_);
        }
        output.WriteEnum(3, (int) sex_, sex_);
        output.WriteInt32(4, potentialId_);
        output.WriteInt32(5, duration_);
        if (fatherInfo_ != null) {
          output.WriteMessage(6, fatherInfo_);
        }
        output.WriteString(7, name_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      /// <summary>
      /// Adds tag plus payload size for each field WriteTo would write. With an empty stats list
      /// the loop adds nothing, which matches WriteTo skipping field 2.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
        if (stats_ != null) {
          foreach (global::Sh.Settings.UnitStatValue element in stats_) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, element);
          }
        }
        size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Sex);
        size += pb::CodedOutputStream.ComputeInt32Size(4, potentialId_);
        size += pb::CodedOutputStream.ComputeInt32Size(5, duration_);
        if (fatherInfo_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, fatherInfo_);
        }
        size += pb::CodedOutputStream.ComputeStringSize(7, name_);
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Compares field by field and returns at the first difference. Stats compare element by
      /// element in order, so the same stats in a different order are unequal.
      /// </summary>
      public override bool Equals(object obj) {
        PregnancyState other = obj as PregnancyState;
        if (other == null) return false;
        if (startTime_ != other.startTime_) return false;
        // When both sides hold the same collection instance, the element loop is skipped.
        // Otherwise the counts must match before the elements are compared.
        if (stats_ != other.stats_) {
          if (stats_.Count != other.stats_.Count) return false;
          for (int i = 0; i < stats_.Count; i++) {
            if (!stats_[i].Equals(other.stats_[i])) return false;
          }
        }
        if (sex_ != other.sex_) return false;
        if (potentialId_ != other.potentialId_) return false;
        if (duration_ != other.duration_) return false;
        // Null against null passes and null against a set FatherInfo fails. Set against null also
        // fails, because FatherInfo.Equals returns false when the as cast of its argument yields
        // null.
        if (fatherInfo_ == null && other.fatherInfo_ != null || fatherInfo_ != null && !fatherInfo_.Equals(other.fatherInfo_)) return false;
        // C# compares strings by value with !=, so two null names are equal, but null against an
        // empty string is not.
        if (name_ != other.name_) return false;

        return true;
      }

      /// <summary>
      /// Scalars pass true as the presence flag, and stats use the collection overload of
      /// PrintField.
      /// </summary>
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("startTime", true, startTime_, writer);
        PrintField("stats", stats_, writer);
        PrintField("sex", true, sex_, writer);
        PrintField("potentialId", true, potentialId_, writer);
        PrintField("duration", true, duration_, writer);
        PrintField("fatherInfo", true, fatherInfo_, writer);
        PrintField("name", true, name_, writer);
      }
    }

    /// <summary>
    /// Nested message inside PregnancyState holding an id, a name and a repeated list. The list
    /// holds plain ints rather than messages, which changes how it is parsed and sized.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class FatherInfo : pb::GeneratedMessageLite<FatherInfo> {
      private static readonly FatherInfo defaultInstance;

      private FatherInfo() {
        baseEquipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      
      /// <summary>
      /// A null id list becomes an empty collection; a non-null list is wrapped as it is.
      /// </summary>
      public FatherInfo(int _id, string _name, scg::IList<int> _baseEquipmentIds) {
        id_ = _id;
        name_ = _name;
        baseEquipmentIds_ = _baseEquipmentIds != null
            ? new sco::ReadOnlyCollection<int>(_baseEquipmentIds)
            : pb::ReadOnlyCollectionsCache.Get<int>();
      }
      /// <summary>
      /// Field 1 arrives as tag 8 and field 2 as tag 18. Field 3 arrives either as tag 24, one
      /// varint per element, or as tag 26, a length-delimited packed run.
      /// </summary>
      public FatherInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadInt32(out id_);
              break;
            }
            case 18: {
              input.ReadString(out name_);
              break;
            }
            // Both wire forms of field 3 reach the same ReadInt32Array call, which is given the
            // tag that was read; its result replaces any earlier list.
            case 24:
            case 26: {
              baseEquipmentIds_ = input.ReadInt32Array(tag);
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
        // Restores the empty list when field 3 never appeared.
        if (baseEquipmentIds_ == null) {
          baseEquipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
        }
        input.CheckLastTagZero();
      }
      static FatherInfo() {
          defaultInstance = new FatherInfo(0, null, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new FatherInfo(input, extensionRegistry);
      }

      public static FatherInfo DefaultInstance {
        get { return defaultInstance; }
      }

      public override FatherInfo DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly int id_;
      public int Id {
        get { return id_; }
      }

      private readonly string name_;
      public string Name {
        get { return name_; }
      }

      private readonly sco::ReadOnlyCollection<int> baseEquipmentIds_;
      public bool BaseEquipmentIdsNullOrEmpty {
        get { return baseEquipmentIds_.Count == 0; }
      }
      public sco::ReadOnlyCollection<int> BaseEquipmentIdsList {
        get { return baseEquipmentIds_; }
      }
      

      /// <summary>
      /// The id and name are always written; field 3 is written only when the list has elements.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, id_);
        output.WriteString(2, name_);
        if (baseEquipmentIds_ != null && baseEquipmentIds_.Count > 0) {
          output.WriteInt32Array(3, baseEquipmentIds_);
        }
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      /// <summary>
      /// Sizes field 3 in the unpacked form, as one varint per element plus one tag byte each. For
      /// example, ids 5 and 300 give data bytes 1 + 2 = 3 and tag bytes 2, so the field costs 5
      /// bytes.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
        size += pb::CodedOutputStream.ComputeStringSize(2, name_);
        {
          int dataSize = 0;
          foreach (int element in BaseEquipmentIdsList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Adds one byte per element for tag 24, which fits in a single byte; an empty list adds
          // nothing.
          size += baseEquipmentIds_.Count;
        }
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Compares the id lists one element at a time in order, so lists of equal length holding the
      /// same numbers in another order are unequal.
      /// </summary>
      public override bool Equals(object obj) {
        FatherInfo other = obj as FatherInfo;
        if (other == null) return false;
        if (id_ != other.id_) return false;
        if (name_ != other.name_) return false;
        if (baseEquipmentIds_ != other.baseEquipmentIds_) {
          if (baseEquipmentIds_.Count != other.baseEquipmentIds_.Count) return false;
          for (int i = 0; i < baseEquipmentIds_.Count; i++) {
            if (baseEquipmentIds_[i] != other.baseEquipmentIds_[i]) return false;
          }
        }

        return true;
      }

      /// <summary>
      /// The id and name always print, and the list goes through the collection overload.
      /// </summary>
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("id", true, id_, writer);
        PrintField("name", true, name_, writer);
        PrintField("baseEquipmentIds", baseEquipmentIds_, writer);
      }
    }

    /// <summary>
    /// Stored in UnitEntry field 14 as a pair of ints, with startTime as field 1 and duration as
    /// field 2, both always written. ChildState and PregnancyCooldown repeat the same two-int
    /// layout.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class QueueState : pb::GeneratedMessageLite<QueueState> {
      private static readonly QueueState defaultInstance;

      private QueueState() {
      }
      
      public QueueState(int _startTime, int _duration) {
        startTime_ = _startTime;
        duration_ = _duration;
      }
      /// <summary>
      /// 8 is field 1 and 16 is field 2, both varints; a missing tag leaves its field at 0.
      /// </summary>
      public QueueState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadInt32(out startTime_);
              break;
            }
            case 16: {
              input.ReadInt32(out duration_);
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
      /// <summary>
      /// The default holds zero for both values. Presence is decided by the parent's null check, so
      /// a UnitEntry holding this zeroed default still reports HasQueueState true.
      /// </summary>
      static QueueState() {
          defaultInstance = new QueueState(0, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new QueueState(input, extensionRegistry);
      }

      public static QueueState DefaultInstance {
        get { return defaultInstance; }
      }

      public override QueueState DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly int startTime_;
      public int StartTime {
        get { return startTime_; }
      }

      private readonly int duration_;
      public int Duration {
        get { return duration_; }
      }

      /// <summary>
      /// Both fields are written even when zero, so CalcSerializedSize always counts two tagged
      /// values. With startTime 0 and duration 0, each costs 2 bytes, 4 in total.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, startTime_);
        output.WriteInt32(2, duration_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
        size += pb::CodedOutputStream.ComputeInt32Size(2, duration_);
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Equal exactly when both ints match, since there is no presence state to compare.
      /// </summary>
      public override bool Equals(object obj) {
        QueueState other = obj as QueueState;
        if (other == null) return false;
        if (startTime_ != other.startTime_) return false;
        if (duration_ != other.duration_) return false;

        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("startTime", true, startTime_, writer);
        PrintField("duration", true, duration_, writer);
      }
    }

    /// <summary>
    /// Stored in UnitEntry field 4, with the same startTime and duration pair and the same encoding
    /// as QueueState. The two are still distinct types, so comparing one with the other returns
    /// false because the as cast yields null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ChildState : pb::GeneratedMessageLite<ChildState> {
      private static readonly ChildState defaultInstance;

      private ChildState() {
      }
      
      public ChildState(int _startTime, int _duration) {
        startTime_ = _startTime;
        duration_ = _duration;
      }
      /// <summary>
      /// Decodes tags 8 and 16 into startTime and duration; any other tag goes to the unknown-field
      /// path.
      /// </summary>
      public ChildState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadInt32(out startTime_);
              break;
            }
            case 16: {
              input.ReadInt32(out duration_);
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
      static ChildState() {
          defaultInstance = new ChildState(0, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new ChildState(input, extensionRegistry);
      }

      public static ChildState DefaultInstance {
        get { return defaultInstance; }
      }

      public override ChildState DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly int startTime_;
      public int StartTime {
        get { return startTime_; }
      }

      private readonly int duration_;
      public int Duration {
        get { return duration_; }
      }

      /// <summary>
      /// Writes both values unconditionally, in field order.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, startTime_);
        output.WriteInt32(2, duration_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
        size += pb::CodedOutputStream.ComputeInt32Size(2, duration_);
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Compares only the two ints.
      /// </summary>
      public override bool Equals(object obj) {
        ChildState other = obj as ChildState;
        if (other == null) return false;
        if (startTime_ != other.startTime_) return false;
        if (duration_ != other.duration_) return false;

        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("startTime", true, startTime_, writer);
        PrintField("duration", true, duration_, writer);
      }
    }

    /// <summary>
    /// Stored in UnitEntry field 17; again a startTime and duration pair, encoded as fields 1 and
    /// 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class PregnancyCooldown : pb::GeneratedMessageLite<PregnancyCooldown> {
      private static readonly PregnancyCooldown defaultInstance;

      private PregnancyCooldown() {
      }
      
      public PregnancyCooldown(int _startTime, int _duration) {
        startTime_ = _startTime;
        duration_ = _duration;
      }
      public PregnancyCooldown(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadInt32(out startTime_);
              break;
            }
            case 16: {
              input.ReadInt32(out duration_);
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
      static PregnancyCooldown() {
          defaultInstance = new PregnancyCooldown(0, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new PregnancyCooldown(input, extensionRegistry);
      }

      public static PregnancyCooldown DefaultInstance {
        get { return defaultInstance; }
      }

      public override PregnancyCooldown DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly int startTime_;
      public int StartTime {
        get { return startTime_; }
      }

      private readonly int duration_;
      public int Duration {
        get { return duration_; }
      }

      /// <summary>
      /// Matches the sizes counted by CalcSerializedSize. For example, a duration of 300 takes a
      /// two-byte varint after its one-byte tag, so that field costs 3 bytes.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, startTime_);
        output.WriteInt32(2, duration_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
        size += pb::CodedOutputStream.ComputeInt32Size(2, duration_);
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Compares only the two ints.
      /// </summary>
      public override bool Equals(object obj) {
        PregnancyCooldown other = obj as PregnancyCooldown;
        if (other == null) return false;
        if (startTime_ != other.startTime_) return false;
        if (duration_ != other.duration_) return false;

        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("startTime", true, startTime_, writer);
        PrintField("duration", true, duration_, writer);
      }
    }

    /// <summary>
    /// Element type of UnitEntry's acceptedSlots list, holding an equipment type enum as field 1
    /// and a slot index as field 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class EquipmentSlot : pb::GeneratedMessageLite<EquipmentSlot> {
      private static readonly EquipmentSlot defaultInstance;

      private EquipmentSlot() {
      }
      
      public EquipmentSlot(global::Sh.Settings.EquipmentType _equipmentType, int _slotIndex) {
        equipmentType_ = _equipmentType;
        slotIndex_ = _slotIndex;
      }
      /// <summary>
      /// Tag 8 decodes the enum through ReadEnum by ref, so when it is missing the field keeps the
      /// default value of the enum type; tag 16 is the slot index.
      /// </summary>
      public EquipmentSlot(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            case 8: {
              input.ReadEnum<global::Sh.Settings.EquipmentType>(ref equipmentType_);
              break;
            }
            case 16: {
              input.ReadInt32(out slotIndex_);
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
      static EquipmentSlot() {
          // The default pairs UNKNOWN_EQUIPMENT with slot 0.
          defaultInstance = new EquipmentSlot(global::Sh.Settings.EquipmentType.UNKNOWN_EQUIPMENT, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Unit.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new EquipmentSlot(input, extensionRegistry);
      }

      public static EquipmentSlot DefaultInstance {
        get { return defaultInstance; }
      }

      public override EquipmentSlot DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      private readonly global::Sh.Settings.EquipmentType equipmentType_;
      public global::Sh.Settings.EquipmentType EquipmentType {
        get { return equipmentType_; }
      }

      private readonly int slotIndex_;
      public int SlotIndex {
        get { return slotIndex_; }
      }

      /// <summary>
      /// Writes the enum as its int value on field 1, then the index on field 2, both
      /// unconditionally.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteEnum(1, (int) equipmentType_, equipmentType_);
        output.WriteInt32(2, slotIndex_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }

      /// <summary>
      /// Sizes the enum from the EquipmentType property, which returns the same field that WriteTo
      /// writes.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeEnumSize(1, (int) EquipmentType);
        size += pb::CodedOutputStream.ComputeInt32Size(2, slotIndex_);
        return size;
      }
      public override int GetHashCode() {
        unchecked {
          return 0;
        }
      }

      /// <summary>
      /// Two slots are equal when both type and index match; this is how acceptedSlots elements are
      /// compared inside UnitEntry.Equals.
      /// </summary>
      public override bool Equals(object obj) {
        EquipmentSlot other = obj as EquipmentSlot;
        if (other == null) return false;
        if (equipmentType_ != other.equipmentType_) return false;
        if (slotIndex_ != other.slotIndex_) return false;

        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("equipmentType", true, equipmentType_, writer);
        PrintField("slotIndex", true, slotIndex_, writer);
      }
    }
    
    }
    #endregion

    /// <summary>
    /// Field 1, always written even when it is 0.
    /// </summary>
    private readonly int id_;
    public int Id {
      get { return id_; }
    }
    
    /// <summary>
    /// Field 2, which is never null after any constructor, so its Count can always be read.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> baseStats_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public bool BaseStatsNullOrEmpty {
      get { return baseStats_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> BaseStatsList {
      get { return baseStats_; }
    }
     
    /// <summary>
    /// Field 3; the initializer keeps MALE when a parsed stream omits tag 24.
    /// </summary>
    private readonly global::Sh.Settings.Sex sex_ = global::Sh.Settings.Sex.MALE;
    public global::Sh.Settings.Sex Sex {
      get { return sex_; }
    }
    
    /// <summary>
    /// Field 4, where presence is the reference itself: null means absent, and any instance, even a
    /// zeroed one, counts as present.
    /// </summary>
    private readonly global::Sh.ServerInteraction.UnitEntry.Types.ChildState childState_;
    public bool HasChildState {
      get { return childState_ != null; }
    }
    public global::Sh.ServerInteraction.UnitEntry.Types.ChildState ChildState {
      get { return childState_; }
    }
    
    private readonly bool accepted_;
    public bool Accepted {
      get { return accepted_; }
    }
    
    /// <summary>
    /// Field 6 keeps an explicit flag beside the int, so that absence can be told apart from a
    /// stored value of 0.
    /// </summary>
    private readonly bool hasWorkingRoomId;
    private readonly int workingRoomId_;
    public bool HasWorkingRoomId {
      get { return hasWorkingRoomId; }
    }
    /// <summary>
    /// Returns 0 when HasWorkingRoomId is false, so check the flag before using this value.
    /// </summary>
    public int WorkingRoomId {
      get { return workingRoomId_; }
    }
    
    private readonly string name_;
    public string Name {
      get { return name_; }
    }
    
    /// <summary>
    /// Field 8, which is absent when null.
    /// </summary>
    private readonly global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState pregnancy_;
    public bool HasPregnancy {
      get { return pregnancy_ != null; }
    }
    public global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState Pregnancy {
      get { return pregnancy_; }
    }
    
    /// <summary>
    /// Field 9, with the same empty-not-null rule as baseStats_.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> currentStats_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public bool CurrentStatsNullOrEmpty {
      get { return currentStats_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> CurrentStatsList {
      get { return currentStats_; }
    }
    
    /// <summary>
    /// Field 10, with the same empty-not-null rule.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot> slots_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public bool SlotsNullOrEmpty {
      get { return slots_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot> SlotsList {
      get { return slots_; }
    }
    
    /// <summary>
    /// Field 11, with the same empty-not-null rule.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> baseEquipments_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public bool BaseEquipmentsNullOrEmpty {
      get { return baseEquipments_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> BaseEquipmentsList {
      get { return baseEquipments_; }
    }
    
    /// <summary>
    /// Field 13 follows the same flag-plus-value scheme as the working room.
    /// </summary>
    private readonly bool hasLastHealTimeStamp;
    private readonly int lastHealTimeStamp_;
    public bool HasLastHealTimeStamp {
      get { return hasLastHealTimeStamp; }
    }
    public int LastHealTimeStamp {
      get { return lastHealTimeStamp_; }
    }
    
    /// <summary>
    /// Field 14, which is absent when null.
    /// </summary>
    private readonly global::Sh.ServerInteraction.UnitEntry.Types.QueueState queueState_;
    public bool HasQueueState {
      get { return queueState_ != null; }
    }
    public global::Sh.ServerInteraction.UnitEntry.Types.QueueState QueueState {
      get { return queueState_; }
    }
    
    /// <summary>
    /// Field 15, always written.
    /// </summary>
    private readonly int potentialId_;
    public int PotentialId {
      get { return potentialId_; }
    }
    
    /// <summary>
    /// Field 16, a list of EquipmentSlot messages compared in order.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot> acceptedSlots_;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public bool AcceptedSlotsNullOrEmpty {
      get { return acceptedSlots_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot> AcceptedSlotsList {
      get { return acceptedSlots_; }
    }
    
    /// <summary>
    /// Field 17, which is absent when null.
    /// </summary>
    private readonly global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown pregnancyCooldown_;
    public bool HasPregnancyCooldown {
      get { return pregnancyCooldown_ != null; }
    }
    public global::Sh.ServerInteraction.UnitEntry.Types.PregnancyCooldown PregnancyCooldown {
      get { return pregnancyCooldown_; }
    }
    
    /// <summary>
    /// Writes fields in ascending number. Id, sex, accepted, name and potentialId are always
    /// written. Sub-messages go out only when non-null, flagged ints only when their flag is set,
    /// and lists only when they are non-empty.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      // A zero-length list writes nothing, and a parser reading these bytes back refills baseStats
      // with an empty collection, so an empty list round-trips.
      if (baseStats_ != null && baseStats_.Count > 0) {
        output.WriteMessageArray(2, baseStats_);
      }
      output.WriteEnum(3, (int) sex_, sex_);
      if (childState_ != null) {
        output.WriteMessage(4, childState_);
      }
      output.WriteBool(5, accepted_);
      // A room id is written only when its flag is set, so an entry built without one round-trips
      // with HasWorkingRoomId false.
      if (hasWorkingRoomId) {
        output.WriteInt32(6, workingRoomId_);
      }
      output.WriteString(7, name_);
      if (pregnancy_ != null) {
        output.WriteMessage(8, pregnancy_);
      }
      if (currentStats_ != null && currentStats_.Count > 0) {
        output.WriteMessageArray(9, currentStats_);
      }
      if (slots_ != null && slots_.Count > 0) {
        output.WriteMessageArray(10, slots_);
      }
      if (baseEquipments_ != null && baseEquipments_.Count > 0) {
        output.WriteMessageArray(11, baseEquipments_);
      }
      if (hasLastHealTimeStamp) {
        output.WriteInt32(13, lastHealTimeStamp_);
      }
      if (queueState_ != null) {
        output.WriteMessage(14, queueState_);
      }
      // Field 15's tag, 120, still fits in a single byte.
      output.WriteInt32(15, potentialId_);
      if (acceptedSlots_ != null && acceptedSlots_.Count > 0) {
        output.WriteMessageArray(16, acceptedSlots_);
      }
      if (pregnancyCooldown_ != null) {
        output.WriteMessage(17, pregnancyCooldown_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums the tagged sizes of exactly the fields WriteTo emits. Each element of a repeated
    /// message field contributes its own tag, length prefix and body.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      // Looping over an empty list adds 0, which matches WriteTo skipping the field.
      if (baseStats_ != null) {
        foreach (global::Sh.Settings.UnitStatValue element in baseStats_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Sex);
      if (childState_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, childState_);
      }
      size += pb::CodedOutputStream.ComputeBoolSize(5, accepted_);
      // Tests the same flag as WriteTo, which keeps size and output in step.
      if (hasWorkingRoomId) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, workingRoomId_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(7, name_);
      if (pregnancy_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(8, pregnancy_);
      }
      if (currentStats_ != null) {
        foreach (global::Sh.Settings.UnitStatValue element in currentStats_) {
          size += pb::CodedOutputStream.ComputeMessageSize(9, element);
        }
      }
      if (slots_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEquipmentSlot element in slots_) {
          size += pb::CodedOutputStream.ComputeMessageSize(10, element);
        }
      }
      if (baseEquipments_ != null) {
        foreach (global::Sh.Settings.EquipmentEntry element in baseEquipments_) {
          size += pb::CodedOutputStream.ComputeMessageSize(11, element);
        }
      }
      if (hasLastHealTimeStamp) {
        size += pb::CodedOutputStream.ComputeInt32Size(13, lastHealTimeStamp_);
      }
      if (queueState_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(14, queueState_);
      }
      // potentialId is always counted, just as WriteTo always writes it.
      size += pb::CodedOutputStream.ComputeInt32Size(15, potentialId_);
      if (acceptedSlots_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEntry.Types.EquipmentSlot element in acceptedSlots_) {
          size += pb::CodedOutputStream.ComputeMessageSize(16, element);
        }
      }
      if (pregnancyCooldown_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(17, pregnancyCooldown_);
      }
      return size;
    }
    public override int GetHashCode() {
      unchecked {
        return 0;
      }
    }

    /// <summary>
    /// Compares every field in declaration order and returns at the first difference. Repeated
    /// fields compare element by element in order, sub-messages through null-aware Equals, and
    /// flagged ints only when both are set.
    /// </summary>
    public override bool Equals(object obj) {
      UnitEntry other = obj as UnitEntry;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      // When both sides hold the same instance the loop is skipped; different instances need equal
      // counts and pairwise equal elements.
      if (baseStats_ != other.baseStats_) {
        if (baseStats_.Count != other.baseStats_.Count) return false;
        for (int i = 0; i < baseStats_.Count; i++) {
          if (!baseStats_[i].Equals(other.baseStats_[i])) return false;
        }
      }
      if (sex_ != other.sex_) return false;
      // Both null is equal and null against set fails. Set against null also fails, because
      // ChildState.Equals rejects an argument that does not cast.
      if (childState_ == null && other.childState_ != null || childState_ != null && !childState_.Equals(other.childState_)) return false;
      if (accepted_ != other.accepted_) return false;
      // The flags must agree, and values are compared only when both are set, so two entries
      // without a room are equal whatever workingRoomId_ holds.
      if (hasWorkingRoomId != other.hasWorkingRoomId || (hasWorkingRoomId && !workingRoomId_.Equals(other.workingRoomId_))) return false;
      if (name_ != other.name_) return false;
      if (pregnancy_ == null && other.pregnancy_ != null || pregnancy_ != null && !pregnancy_.Equals(other.pregnancy_)) return false;
      if (currentStats_ != other.currentStats_) {
        if (currentStats_.Count != other.currentStats_.Count) return false;
        for (int i = 0; i < currentStats_.Count; i++) {
          if (!currentStats_[i].Equals(other.currentStats_[i])) return false;
        }
      }
      if (slots_ != other.slots_) {
        if (slots_.Count != other.slots_.Count) return false;
        for (int i = 0; i < slots_.Count; i++) {
          if (!slots_[i].Equals(other.slots_[i])) return false;
        }
      }
      if (baseEquipments_ != other.baseEquipments_) {
        if (baseEquipments_.Count != other.baseEquipments_.Count) return false;
        for (int i = 0; i < baseEquipments_.Count; i++) {
          if (!baseEquipments_[i].Equals(other.baseEquipments_[i])) return false;
        }
      }
      // Uses the same flag-then-value comparison for the heal timestamp.
      if (hasLastHealTimeStamp != other.hasLastHealTimeStamp || (hasLastHealTimeStamp && !lastHealTimeStamp_.Equals(other.lastHealTimeStamp_))) return false;
      if (queueState_ == null && other.queueState_ != null || queueState_ != null && !queueState_.Equals(other.queueState_)) return false;
      if (potentialId_ != other.potentialId_) return false;
      if (acceptedSlots_ != other.acceptedSlots_) {
        if (acceptedSlots_.Count != other.acceptedSlots_.Count) return false;
        for (int i = 0; i < acceptedSlots_.Count; i++) {
          if (!acceptedSlots_[i].Equals(other.acceptedSlots_[i])) return false;
        }
      }
      if (pregnancyCooldown_ == null && other.pregnancyCooldown_ != null || pregnancyCooldown_ != null && !pregnancyCooldown_.Equals(other.pregnancyCooldown_)) return false;

      return true;
    }

    /// <summary>
    /// Sub-messages and flagged ints pass their presence test as the flag argument, scalars pass
    /// true, and lists use the collection overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("baseStats", baseStats_, writer);
      PrintField("sex", true, sex_, writer);
      PrintField("childState", childState_ != null, childState_, writer);
      PrintField("accepted", true, accepted_, writer);
      PrintField("workingRoomId", hasWorkingRoomId, workingRoomId_, writer);
      PrintField("name", true, name_, writer);
      PrintField("pregnancy", pregnancy_ != null, pregnancy_, writer);
      PrintField("currentStats", currentStats_, writer);
      PrintField("slots", slots_, writer);
      PrintField("baseEquipments", baseEquipments_, writer);
      PrintField("lastHealTimeStamp", hasLastHealTimeStamp, lastHealTimeStamp_, writer);
      PrintField("queueState", queueState_ != null, queueState_, writer);
      PrintField("potentialId", true, potentialId_, writer);
      PrintField("acceptedSlots", acceptedSlots_, writer);
      PrintField("pregnancyCooldown", pregnancyCooldown_ != null, pregnancyCooldown_, writer);
    }
  }

}

#endregion


#pragma warning restore 1591, 0612, 3021
