/*
 * Defines immutable protocol-buffer lite messages for trigger settings. Trigger holds a kind enum
 * and accepts extension fields, and each other class is a payload message that can be attached to
 * a Trigger under its own ExtFieldNumber. Every class is built either from plain values or by a
 * constructor that reads tags from a coded input stream. Readonly fields are set only during
 * construction and then drive WriteTo, SerializedSize, Equals and PrintTo. Optional scalars carry
 * a has-flag, and WriteTo, the size calculation, Equals and PrintTo all check that flag before
 * touching the value.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
#pragma warning disable CS1591, CS0612, CS3021
namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Root trigger message with one enum field (field 1) and extension support; the payload classes
  /// below attach to it by field number.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Trigger : pb::ExtendableMessageLite<Trigger> {
    /// <summary>
    /// Shared instance returned by DefaultInstance and DefaultInstanceForType; its kind is
    /// ON_START_GAME.
    /// </summary>
    private static readonly global::Sh.Settings.Trigger defaultInstance = new global::Sh.Settings.Trigger(Types.Type.ON_START_GAME);
    /// <summary>
    /// The initializer runs before every constructor body, so a parsed message with no field 1
    /// reports ON_START_GAME.
    /// </summary>
    private readonly global::Sh.Settings.Trigger.Types.Type type_ = global::Sh.Settings.Trigger.Types.Type.ON_START_GAME;
    static Trigger() {
      // Reading Descriptor forces the static initialization of Sh.Settings.Proto.Trigger before
      // this type is first used; the comparison result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    
    private Trigger() {}
    
    /// <summary>
    /// Builds a trigger of the given kind with no extensions set.
    /// </summary>
    public Trigger(global::Sh.Settings.Trigger.Types.Type _type) {
      type_ = _type;
    }
    /// <summary>
    /// Parsing happens in a constructor because only a constructor may pass the readonly type_
    /// field by ref. Tags are read until the stream has none left or an end-group tag closes this
    /// message.
    /// </summary>
    public Trigger(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // A tag of 0 never names a field, so the input is rejected.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is nested as a group; the remaining input
            // belongs to the enclosing message.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags this class does not handle, extension fields included, go to the base class
            // together with the registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 8 is field 1 in varint wire type, i.e. (1 << 3) | 0. The default branch is written
          // first, but C# picks cases by value, so this tag never reaches default.
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
        }
      }
      
      // Checks that the last tag read was 0, which holds when the loop stopped because the input
      // ran out.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Factory used through the message interface: it parses a new instance from the stream, and
    /// this instance's own state plays no part.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.Trigger(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.Trigger DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override global::Sh.Settings.Trigger DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    public global::Sh.Settings.Trigger.Types.Type Type {
      get { return type_; }
    }
    
    /// <summary>
    /// Writes field 1, then all extensions. Extension field numbers are all above 1, so the output
    /// stays in ascending field order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      pb::ExtendableMessageLite<global::Sh.Settings.Trigger>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      output.WriteEnum(1, (int) type_, type_);
      // 536870912 is 2^29, one past the largest legal field number, so every set extension is
      // written.
      extensionWriter.WriteUntil(536870912, output);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// For ON_BATTLE_END (3) the enum costs one tag byte plus one value byte, which is 2. The sizes
    /// of any extensions are added to that.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += ExtensionsSerializedSize;
      return size;
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// These numbers are the values carried on the wire, so changing one would alter how stored
      /// data is read. The defined values are 1 to 19, with 12 absent and none equal to 0.
      /// </summary>
      public enum Type {
        ON_START_GAME = 1,
        ON_CHEST_IN_STORAGE = 2,
        ON_BATTLE_END = 3,
        ON_CONSTRUCTION_COMPLETE = 4,
        ON_INVASION_EVENT = 5,
        ON_PVP_EXISTS = 6,
        ON_INCOMPLETE_TROOP = 7,
        ON_NEW_DEFENDS = 8,
        ON_PORTAL_OPEN = 9,
        ON_TOURNEY_OPEN = 10,
        ON_ITEM_BECAME_USELESS = 11,
        ON_ANY_AVAILABLE_PVE = 13,
        ON_START_FESTIVAL = 14,
        ON_PROMO_CRUSADE_AVAILABLE = 15,
        ON_FESTIVAL_ZONE_STARTED = 16,
        ON_BATTLE_MAP = 17,
        ON_GLOBAL_PROGRESS_COMPLETED = 18,
        ON_CASTLE_CUSTOMIZE_APPLIED = 19,
      }
      
    }
    #endregion
    
    public override int GetHashCode() {
      // Every instance hashes to 0, so the hash never disagrees with Equals. Hashed collections
      // then tell instances apart through Equals alone.
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.Trigger other = obj as global::Sh.Settings.Trigger;
      if (other == null) return false;
      // Compares the kind first, then defers to the base-class comparison. The payload classes
      // below do not call the base comparison.
      if (type_ != other.type_) return false;
      if (!base.Equals(other)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The kind is always printed; the base call prints what the base class holds.
      PrintField("type", true, type_, writer);
      base.PrintTo(writer);
    }
  }
  
  /// <summary>
  /// Payload for a battle-end trigger: a required result, an optional travel point type, and a
  /// repeated list of int ids (field 3).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerBattleEnd : pb::GeneratedMessageLite<TriggerBattleEnd> {
    private TriggerBattleEnd() {
      // The private constructor starts with the shared empty collection, so the list is never
      // null.
      travelPointIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// The default passes PVE as a real value, so the default instance has HasTravelPointType true
    /// and an empty id list.
    /// </summary>
    private static readonly global::Sh.Settings.TriggerBattleEnd defaultInstance = new global::Sh.Settings.TriggerBattleEnd(global::Sh.Settings.BattleResultType.WIN, global::Sh.Settings.TravelPoint.Types.Type.PVE, null);
    private readonly global::Sh.Settings.BattleResultType battleResult_ = global::Sh.Settings.BattleResultType.WIN;
    static TriggerBattleEnd() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    /// <summary>
    /// A null travel point type leaves the has-flag false and the value at PVE. A non-null id list
    /// is wrapped in a ReadOnlyCollection, which wraps rather than copies, so later changes to the
    /// caller's list show through. A null list becomes the shared empty collection.
    /// </summary>
    public TriggerBattleEnd(global::Sh.Settings.BattleResultType _battleResult, global::System.Nullable<global::Sh.Settings.TravelPoint.Types.Type> _travelPointType, scg::IList<int> _travelPointIds) {
      battleResult_ = _battleResult;
      if (_travelPointType != null) {
        travelPointType_ = _travelPointType.Value;
        hasTravelPointType = true;
      }
      travelPointIds_ = _travelPointIds != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_travelPointIds) : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    public TriggerBattleEnd(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 24 is field 3 as a single varint and tag 26 is field 3 length-delimited (packed);
          // both forms go to the same array reader.
          case 24:
          case 26: {
            travelPointIds_ = input.ReadInt32Array(tag);
            // continue skips the second switch, so the tag is not also treated as unknown.
            continue;
          }
        }
        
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
          case 8: {
            input.ReadEnum(ref battleResult_);
            break;
          }
          // Tag 16 is field 2; the has-flag is set only when ReadEnum reports success.
          case 16: {
            if (input.ReadEnum(ref travelPointType_)) {
              hasTravelPointType = true;
            }
            break;
          }
        }
      }
      // When the loop ends without any field-3 tag, the list becomes the shared empty collection,
      // so the list properties can read Count without a null check.
      if (travelPointIds_ == null) {
        travelPointIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerBattleEnd(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerBattleEnd DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerBattleEnd DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    /// <summary>
    /// Field number under which this payload is attached to a Trigger as an extension.
    /// </summary>
    public const int ExtFieldNumber = 102;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerBattleEnd> Ext;
    
    public global::Sh.Settings.BattleResultType BattleResult {
      get { return battleResult_; }
    }
    
    /// <summary>
    /// Set only when a travel point type was given or parsed successfully; TravelPointType
    /// otherwise still returns PVE.
    /// </summary>
    private readonly bool hasTravelPointType;
    private readonly global::Sh.Settings.TravelPoint.Types.Type travelPointType_ = global::Sh.Settings.TravelPoint.Types.Type.PVE;
    public bool HasTravelPointType {
      get { return hasTravelPointType; }
    }
    public global::Sh.Settings.TravelPoint.Types.Type TravelPointType {
      get { return travelPointType_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> travelPointIds_;
    /// <summary>
    /// Only Count is checked; this relies on every constructor leaving the list non-null.
    /// </summary>
    public bool TravelPointIdsNullOrEmpty {
      get { return travelPointIds_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> TravelPointIdsList {
      get { return travelPointIds_; }
    }
    
    /// <summary>
    /// Field 1 is always written, field 2 only when flagged, and field 3 only when the list has
    /// elements, keeping ascending field order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) battleResult_, battleResult_);
      if (hasTravelPointType) {
        output.WriteEnum(2, (int) travelPointType_, travelPointType_);
      }
      if (travelPointIds_ != null && travelPointIds_.Count > 0) {
        output.WriteInt32Array(3, travelPointIds_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// For WIN, no travel point type and ids [5, 300], the result is 2 for field 1, plus 1 + 2 for
    /// the varints of 5 and 300, plus 2 tag bytes, which gives 7.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) BattleResult);
      if (hasTravelPointType) {
        size += pb::CodedOutputStream.ComputeEnumSize(2, (int) TravelPointType);
      }
      {
        int dataSize = 0;
        foreach (int element in TravelPointIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one byte per element for the one-byte tag of field 3, which matches one tag per
        // element rather than a packed length prefix.
        size += this.travelPointIds_.Count;
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerBattleEnd other = obj as global::Sh.Settings.TriggerBattleEnd;
      if (other == null) return false;
      if (battleResult_ != other.battleResult_) return false;
      // Unequal flags mean unequal messages; the values are compared only when both flags are set.
      if (hasTravelPointType != other.hasTravelPointType || hasTravelPointType && !travelPointType_.Equals(other.travelPointType_)) return false;
      // The same collection instance skips the loop. Otherwise counts are compared, then elements
      // in order, so [1, 2] and [2, 1] differ.
      if (travelPointIds_ != other.travelPointIds_) {
        if (travelPointIds_.Count != other.travelPointIds_.Count) return false;
        for (int ix = 0; ix < travelPointIds_.Count; ix++)
        if (!travelPointIds_[ix].Equals(other.travelPointIds_[ix])) return false;
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleResult", true, battleResult_, writer);
      PrintField("travelPointType", hasTravelPointType, travelPointType_, writer);
      // The list is printed through the overload without a presence flag.
      PrintField("travelPointIds", travelPointIds_, writer);
    }
  }
  
  /// <summary>
  /// Payload for a construction-complete trigger: a required room type and optional room id and
  /// grade (fields 2 and 3).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerConstructionComplete : pb::GeneratedMessageLite<TriggerConstructionComplete> {
    private TriggerConstructionComplete() {
    }
    
    /// <summary>
    /// Passing 0 for both optionals sets both has-flags, so the default reports HasRoomId and
    /// HasRoomGrade as true with value 0.
    /// </summary>
    private static readonly global::Sh.Settings.TriggerConstructionComplete defaultInstance = new global::Sh.Settings.TriggerConstructionComplete(global::Sh.Settings.Room.Types.Type.ELEVATOR, 0, 0);
    /// <summary>
    /// A parsed message without field 1 keeps ELEVATOR from this initializer.
    /// </summary>
    private readonly global::Sh.Settings.Room.Types.Type roomType_ = global::Sh.Settings.Room.Types.Type.ELEVATOR;
    static TriggerConstructionComplete() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    /// <summary>
    /// Each nullable that is null leaves its has-flag false and its value 0.
    /// </summary>
    public TriggerConstructionComplete(global::Sh.Settings.Room.Types.Type _roomType, global::System.Nullable<int> _roomId, global::System.Nullable<int> _roomGrade) {
      roomType_ = _roomType;
      if (_roomId != null) {
        roomId_ = _roomId.Value;
        hasRoomId = true;
      }
      if (_roomGrade != null) {
        roomGrade_ = _roomGrade.Value;
        hasRoomGrade = true;
      }
    }
    public TriggerConstructionComplete(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadEnum(ref roomType_);
            break;
          }
          case 16: {
            // The read's boolean result becomes the has-flag directly.
            hasRoomId = input.ReadInt32(out roomId_);
            break;
          }
          case 24: {
            // Tag 24 is field 3 in varint form.
            hasRoomGrade = input.ReadInt32(out roomGrade_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerConstructionComplete(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerConstructionComplete DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerConstructionComplete DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    public const int ExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerConstructionComplete> Ext;
    
    public global::Sh.Settings.Room.Types.Type RoomType {
      get { return roomType_; }
    }
    
    private readonly bool hasRoomId;
    private readonly int roomId_;
    public bool HasRoomId {
      get { return hasRoomId; }
    }
    public int RoomId {
      get { return roomId_; }
    }
    
    private readonly bool hasRoomGrade;
    private readonly int roomGrade_;
    public bool HasRoomGrade {
      get { return hasRoomGrade; }
    }
    public int RoomGrade {
      get { return roomGrade_; }
    }
    
    /// <summary>
    /// Optional fields are written only when their flag is set, so a value of 0 with the flag set
    /// is still written.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) roomType_, roomType_);
      if (hasRoomId) {
        output.WriteInt32(2, roomId_);
      }
      if (hasRoomGrade) {
        output.WriteInt32(3, roomGrade_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// For room id 300 the field costs 1 tag byte plus 2 value bytes, which is 3. A negative id is
    /// written as a 10-byte varint and costs 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) RoomType);
      if (hasRoomId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RoomId);
      }
      if (hasRoomGrade) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, RoomGrade);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerConstructionComplete other = obj as global::Sh.Settings.TriggerConstructionComplete;
      if (other == null) return false;
      if (roomType_ != other.roomType_) return false;
      // Ids match only when both are absent, or both are present with the same value.
      if (hasRoomId != other.hasRoomId || hasRoomId && !roomId_.Equals(other.roomId_)) return false;
      if (hasRoomGrade != other.hasRoomGrade || hasRoomGrade && !roomGrade_.Equals(other.roomGrade_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomType", true, roomType_, writer);
      PrintField("roomId", hasRoomId, roomId_, writer);
      PrintField("roomGrade", hasRoomGrade, roomGrade_, writer);
    }
  }
  
  /// <summary>
  /// Payload for an invasion-event trigger with a single enum field; it parses like Trigger but has
  /// no extensions.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerInvasionEvent : pb::GeneratedMessageLite<TriggerInvasionEvent> {
    private TriggerInvasionEvent() {
    }
    
    /// <summary>
    /// The default and any parsed message without field 1 hold INVASION_STARTED.
    /// </summary>
    private static readonly global::Sh.Settings.TriggerInvasionEvent defaultInstance = new global::Sh.Settings.TriggerInvasionEvent(global::Sh.Settings.InvasionEventType.INVASION_STARTED);
    private readonly global::Sh.Settings.InvasionEventType type_ = global::Sh.Settings.InvasionEventType.INVASION_STARTED;
    static TriggerInvasionEvent() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    public TriggerInvasionEvent(global::Sh.Settings.InvasionEventType _type) {
      type_ = _type;
    }
    /// <summary>
    /// Same loop as Trigger: tag 8 fills type_, tag 0 throws, an end-group tag returns, and the
    /// rest go to ParseUnknownField.
    /// </summary>
    public TriggerInvasionEvent(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerInvasionEvent(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerInvasionEvent DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerInvasionEvent DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    public const int ExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerInvasionEvent> Ext;
    
    public global::Sh.Settings.InvasionEventType Type {
      get { return type_; }
    }
    
    /// <summary>
    /// The enum is always written, even when it equals the default.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerInvasionEvent other = obj as global::Sh.Settings.TriggerInvasionEvent;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
    }
  }
  
  /// <summary>
  /// Payload for an any-available-pve trigger: a repeated int list of point ids (field 1) and an
  /// optional cooldown in seconds (field 2).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerAnyAvailablePve : pb::GeneratedMessageLite<TriggerAnyAvailablePve> {
    /// <summary>
    /// Passing 0 sets the cooldown flag, so the default has HasCooldownSeconds true with 0 and an
    /// empty id list.
    /// </summary>
    private static readonly global::Sh.Settings.TriggerAnyAvailablePve defaultInstance = new global::Sh.Settings.TriggerAnyAvailablePve(null, 0);

    static TriggerAnyAvailablePve() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    /// <summary>
    /// The id list is wrapped, not copied; null becomes the shared empty collection. A null
    /// cooldown leaves its flag false and its value 0.
    /// </summary>
    public TriggerAnyAvailablePve(scg::IList<int> _pointIds, global::System.Nullable<int> _cooldownSeconds) {
      pointIds_ = _pointIds != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_pointIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      if (_cooldownSeconds != null) {
        cooldownSeconds_ = _cooldownSeconds.Value;
        hasCooldownSeconds = true;
      }
    }
    public TriggerAnyAvailablePve(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 8 is field 1 as a single varint and tag 10 is field 1 packed; both go to the array
          // reader.
          case 8:
          case 10: {
            pointIds_ = input.ReadInt32Array(tag);
            continue;
          }
        }
        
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
          case 16: {
            // Tag 16 is field 2; the read's result becomes the has-flag.
            hasCooldownSeconds = input.ReadInt32(out cooldownSeconds_);
            break;
          }
        }
      }
      // With no field-1 tag, the list becomes the shared empty collection so that Count is always
      // readable.
      if (pointIds_ == null) {
        pointIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerAnyAvailablePve(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerAnyAvailablePve DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerAnyAvailablePve DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    public const int ExtFieldNumber = 106;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerAnyAvailablePve> Ext;
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> pointIds_;
    /// <summary>
    /// Reads Count directly, relying on the list never being null.
    /// </summary>
    public bool PointIdsNullOrEmpty {
      get { return pointIds_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> PointIdsList {
      get { return pointIds_; }
    }
    
    private readonly bool hasCooldownSeconds;
    private readonly int cooldownSeconds_;
    public bool HasCooldownSeconds {
      get { return hasCooldownSeconds; }
    }
    public int CooldownSeconds {
      get { return cooldownSeconds_; }
    }
    
    /// <summary>
    /// An empty id list writes nothing for field 1; the cooldown is written only when flagged.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (pointIds_ != null && pointIds_.Count > 0) {
        output.WriteInt32Array(1, pointIds_);
      }
      if (hasCooldownSeconds) {
        output.WriteInt32(2, cooldownSeconds_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// For ids [1, 2, 3] and cooldown 60, the size is 3 value bytes plus 3 tag bytes, plus 2 for
    /// the cooldown, which gives 8.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (int element in PointIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // One tag byte per id, because field 1 has a one-byte tag.
        size += this.pointIds_.Count;
      }
      if (hasCooldownSeconds) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, CooldownSeconds);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerAnyAvailablePve other = obj as global::Sh.Settings.TriggerAnyAvailablePve;
      if (other == null) return false;
      // Same instance or same elements in the same order; the order of the ids matters.
      if (pointIds_ != other.pointIds_) {
        if (pointIds_.Count != other.pointIds_.Count) return false;
        for (int ix = 0; ix < pointIds_.Count; ix++)
        if (!pointIds_[ix].Equals(other.pointIds_[ix])) return false;
      }
      if (hasCooldownSeconds != other.hasCooldownSeconds || hasCooldownSeconds && !cooldownSeconds_.Equals(other.cooldownSeconds_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pointIds", pointIds_, writer);
      PrintField("cooldownSeconds", hasCooldownSeconds, cooldownSeconds_, writer);
    }
  }
  
  /// <summary>
  /// Payload for a start-festival trigger holding a single festival id in field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerStartFestival : pb::GeneratedMessageLite<TriggerStartFestival> {
    private TriggerStartFestival() {
    }
    
    private static readonly global::Sh.Settings.TriggerStartFestival defaultInstance = new global::Sh.Settings.TriggerStartFestival(0);
    /// <summary>
    /// There is no has-flag, so 0 cannot be told apart from an absent field.
    /// </summary>
    private readonly int festivalId_;
    static TriggerStartFestival() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    public TriggerStartFestival(int _festivalId) {
      festivalId_ = _festivalId;
    }
    public TriggerStartFestival(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            // The read's result is ignored; if field 1 never appears, the id stays 0.
            input.ReadInt32(out festivalId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerStartFestival(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerStartFestival DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerStartFestival DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    public const int ExtFieldNumber = 107;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerStartFestival> Ext;
    
    public int FestivalId {
      get { return festivalId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Always written, including 0.
      output.WriteInt32(1, festivalId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// An id of 0 costs one tag byte plus one value byte, which is 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, FestivalId);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerStartFestival other = obj as global::Sh.Settings.TriggerStartFestival;
      if (other == null) return false;
      if (festivalId_ != other.festivalId_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("festivalId", true, festivalId_, writer);
    }
  }
  
  /// <summary>
  /// Payload for a festival-zone-started trigger holding a single zone id in field 1; it works like
  /// TriggerStartFestival.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TriggerFestivalZoneEventStarted : pb::GeneratedMessageLite<TriggerFestivalZoneEventStarted> {
    private TriggerFestivalZoneEventStarted() {
    }
    
    private static readonly global::Sh.Settings.TriggerFestivalZoneEventStarted defaultInstance = new global::Sh.Settings.TriggerFestivalZoneEventStarted(0);
    /// <summary>
    /// There is no has-flag; 0 stands for both an explicit 0 and an absent field.
    /// </summary>
    private readonly int festivalZoneId_;
    static TriggerFestivalZoneEventStarted() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Trigger.Descriptor, null);
    }
    public TriggerFestivalZoneEventStarted(int _festivalZoneId) {
      festivalZoneId_ = _festivalZoneId;
    }
    public TriggerFestivalZoneEventStarted(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            // The read's result is ignored; a missing field leaves the id at 0.
            input.ReadInt32(out festivalZoneId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.TriggerFestivalZoneEventStarted(input, extensionRegistry);
    }
    
    public static global::Sh.Settings.TriggerFestivalZoneEventStarted DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.Settings.TriggerFestivalZoneEventStarted DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    public const int ExtFieldNumber = 108;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Trigger, global::Sh.Settings.TriggerFestivalZoneEventStarted> Ext;
    
    public int FestivalZoneId {
      get { return festivalZoneId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Always written, including 0.
      output.WriteInt32(1, festivalZoneId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// A zone id of 200 costs one tag byte plus two varint bytes, which is 3.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, FestivalZoneId);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.TriggerFestivalZoneEventStarted other = obj as global::Sh.Settings.TriggerFestivalZoneEventStarted;
      if (other == null) return false;
      if (festivalZoneId_ != other.festivalZoneId_) return false;
      // Equality depends only on the zone id.
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("festivalZoneId", true, festivalZoneId_, writer);
    }
  }
  #endregion
}
#pragma warning restore CS1591, CS0612, CS3021
