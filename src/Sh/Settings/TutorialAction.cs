/*
 * Immutable protocol-buffer messages for tutorial steps, each tied to TutorialAction as an
 * extension through its Ext field and ExtFieldNumber (112 to 116). An instance is built either
 * from constructor arguments, where a null nullable argument leaves that optional field absent, or
 * by the stream constructor, which reads tags in a loop, fills matching fields and hands every
 * other tag to ParseUnknownField. CalcSerializedSize and WriteTo go over the same fields in the
 * same order under the same presence tests, so a field change has to be repeated in both, and in
 * Equals and PrintTo. Optional fields keep their presence in separate has-flags, not in their
 * values. Every field is readonly and is assigned only inside constructors.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  
  #region Messages
  /// <summary>
  /// Message with two plain ints, room id and grade, which carry no presence flag, plus one
  /// optional bool; it extends TutorialAction under field number 112.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialForceUpgrade : pb::GeneratedMessageLite<TutorialForceUpgrade> {
    /// <summary>
    /// The default passes false, not null, as the third argument, so HasWithoutForce is true on it
    /// and WriteTo emits field 3; a message built with null there is not Equal to it.
    /// </summary>
    private static readonly TutorialForceUpgrade defaultInstance = new TutorialForceUpgrade(0, 0, false);

    public const int ExtFieldNumber = 112;
    /// <summary>
    /// Typed as an extension of TutorialAction carrying this message; ExtFieldNumber is its field
    /// number.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialForceUpgrade> Ext;

    static TutorialForceUpgrade() {
      // Reading Proto.Tutorial.Descriptor makes that class run its static initialization before
      // this type is used; the comparison's result is thrown away.
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private TutorialForceUpgrade() {}

    /// <summary>
    /// A null _withoutForce leaves the flag false and the value at its default; any value, false
    /// included, sets the flag.
    /// </summary>
    public TutorialForceUpgrade(
        int _roomId,
        int _grade,
        bool? _withoutForce) {
      roomId_ = _roomId;
      grade_ = _grade;
      if (_withoutForce != null) {
        withoutForce_ = _withoutForce.Value;
        hasWithoutForce = true;
      }
    }

    public TutorialForceUpgrade(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returns false at the end of input, which ends the loop. A tag is (field number <<
      // 3) | wire type, so 8, 16 and 24 are fields 1, 2 and 3 as varints.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag zero is never valid in protobuf, so it is rejected instead of being treated as an
          // unknown field.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // Case order in a C# switch does not matter; this default still catches only tags that
          // no case below matches.
          default: {
            // An end-group tag means this message was read as a group and is complete, so parsing
            // stops here; any other unknown tag goes to ParseUnknownField with the extension
            // registry.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            // No flag is kept for room id or grade, so when their tags are absent both read as 0.
            input.ReadInt32(out roomId_);
            break;
          }
          case 16: {
            input.ReadInt32(out grade_);
            break;
          }
          case 24: {
            // ReadBool's return value becomes the presence flag, so the flag is set only when a
            // value was read.
            hasWithoutForce = input.ReadBool(out withoutForce_);
            break;
          }
        }
      }
      // Both exits, end of input here and the end-group return above, call CheckLastTagZero.
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      return new TutorialForceUpgrade(input, extensionRegistry);
    }

    public static TutorialForceUpgrade DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialForceUpgrade DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int roomId_;
    public int RoomId {
      get { return roomId_; }
    }

    private readonly int grade_;
    public int Grade {
      get { return grade_; }
    }

    private readonly bool hasWithoutForce;
    private readonly bool withoutForce_;
    public bool HasWithoutForce {
      get { return hasWithoutForce; }
    }
    public bool WithoutForce {
      get { return withoutForce_; }
    }
    /// <summary>
    /// Fields 1 and 2 are always written, even when 0; field 3 only when its flag is set. Example:
    /// room id 5, grade 2, no flag gives tag 8 value 5 and tag 16 value 2, four bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, roomId_);
      output.WriteInt32(2, grade_);
      if (hasWithoutForce) {
        output.WriteBool(3, WithoutForce);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Same tests as WriteTo. Example: room id 300 costs 1 tag byte plus 2 varint bytes = 3, grade
    /// 1 costs 2, a present bool costs 2, total 7; a negative int32 costs 11, because its varint
    /// takes 10 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, grade_);
      if (hasWithoutForce) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, WithoutForce);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Plain fields must match directly; the optional bool matches when neither side has it, or
    /// both have it with equal values, so a stored value without its flag is ignored.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialForceUpgrade other = obj as TutorialForceUpgrade;
      if (other == null) return false;
      if (roomId_ != other.roomId_) return false;
      if (grade_ != other.grade_) return false;
      if (hasWithoutForce != other.hasWithoutForce ||
          (hasWithoutForce && !withoutForce_.Equals(other.withoutForce_))) return false;
      return true;
    }

    /// <summary>
    /// Fields without a flag pass true for presence; the optional one passes its flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomId", true, roomId_, writer);
      PrintField("grade", true, grade_, writer);
      PrintField("withoutForce", hasWithoutForce, withoutForce_, writer);
    }
  }

  /// <summary>
  /// Same layout as TutorialForceUpgrade: a category enum and shop good id without presence flags,
  /// plus an optional bool, on extension field 113.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialBuyShopGood : pb::GeneratedMessageLite<TutorialBuyShopGood> {
    /// <summary>
    /// Passing false rather than null makes HasSkipfNotAvailable true on the default instance.
    /// </summary>
    private static readonly TutorialBuyShopGood defaultInstance = new TutorialBuyShopGood(global::Sh.Settings.CategoryType.ECONOMY_CATEGORY, 0, false);

    public const int ExtFieldNumber = 113;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialBuyShopGood> Ext;

    static TutorialBuyShopGood() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private TutorialBuyShopGood() {}

    public TutorialBuyShopGood(
        global::Sh.Settings.CategoryType _categoryType,
        int _shopGoodId,
        bool? _skipfNotAvailable) {
      categoryType_ = _categoryType;
      shopGoodId_ = _shopGoodId;
      if (_skipfNotAvailable != null) {
        skipfNotAvailable_ = _skipfNotAvailable.Value;
        hasSkipfNotAvailable = true;
      }
    }

    public TutorialBuyShopGood(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // ReadEnum writes into categoryType_ by ref and its return value is not used; if tag 8
            // never appears, the field keeps ECONOMY_CATEGORY from its initializer.
            input.ReadEnum<global::Sh.Settings.CategoryType>(ref categoryType_);
            break;
          }
          case 16: {
            input.ReadInt32(out shopGoodId_);
            break;
          }
          case 24: {
            // The flag is ReadBool's result, as in TutorialForceUpgrade.
            hasSkipfNotAvailable = input.ReadBool(out skipfNotAvailable_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      return new TutorialBuyShopGood(input, extensionRegistry);
    }

    public static TutorialBuyShopGood DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialBuyShopGood DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// The initializer runs before any constructor body, so the stream constructor starts from
    /// ECONOMY_CATEGORY.
    /// </summary>
    private readonly CategoryType categoryType_ = global::Sh.Settings.CategoryType.ECONOMY_CATEGORY;
    public CategoryType CategoryType {
      get { return categoryType_; }
    }

    private readonly int shopGoodId_;
    public int ShopGoodId {
      get { return shopGoodId_; }
    }

    private readonly bool hasSkipfNotAvailable;
    private readonly bool skipfNotAvailable_;
    public bool HasSkipfNotAvailable {
      get { return hasSkipfNotAvailable; }
    }
    public bool SkipfNotAvailable {
      get { return skipfNotAvailable_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Field 1 is always written, passing the enum both as its int value and as the typed value.
      output.WriteEnum(1, (int) categoryType_, categoryType_);
      output.WriteInt32(2, shopGoodId_);
      if (hasSkipfNotAvailable) {
        output.WriteBool(3, SkipfNotAvailable);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      // Example: a shop good id of 1000 costs 1 tag byte plus a 2-byte varint = 3; the enum's size
      // depends on its int value.
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) CategoryType);
      size += pb::CodedOutputStream.ComputeInt32Size(2, shopGoodId_);
      if (hasSkipfNotAvailable) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, SkipfNotAvailable);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Category and id compare directly; the optional bool counts only when both sides have it.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialBuyShopGood other = obj as TutorialBuyShopGood;
      if (other == null) return false;
      if (categoryType_ != other.categoryType_) return false;
      if (shopGoodId_ != other.shopGoodId_) return false;
      if (hasSkipfNotAvailable != other.hasSkipfNotAvailable ||
          (hasSkipfNotAvailable && !skipfNotAvailable_.Equals(other.skipfNotAvailable_))) return false;
      return true;
    }

    /// <summary>
    /// Optional field printed with its flag, the others with true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("categoryType", true, categoryType_, writer);
      PrintField("shopGoodId", true, shopGoodId_, writer);
      PrintField("skipfNotAvailable", hasSkipfNotAvailable, skipfNotAvailable_, writer);
    }
  }

  /// <summary>
  /// Message with a single int, a travel point id, on extension field 114; with no flag, an absent
  /// value reads as 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialGoToPve : pb::GeneratedMessageLite<TutorialGoToPve> {
    private static readonly TutorialGoToPve defaultInstance = new TutorialGoToPve(0);

    public const int ExtFieldNumber = 114;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialGoToPve> Ext;

    static TutorialGoToPve() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private TutorialGoToPve() {}

    public TutorialGoToPve(
        int _travelPointId) {
      travelPointId_ = _travelPointId;
    }

    public TutorialGoToPve(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // The only recognised tag, 8, is field 1 as a varint.
            input.ReadInt32(out travelPointId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      return new TutorialGoToPve(input, extensionRegistry);
    }

    public static TutorialGoToPve DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialGoToPve DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int travelPointId_;
    public int TravelPointId {
      get { return travelPointId_; }
    }
    /// <summary>
    /// Always written, 0 included. Example: 127 fits one varint byte, so 2 bytes with the tag; 128
    /// needs two, so 3.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, travelPointId_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, travelPointId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Equal exactly when the travel point ids match.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialGoToPve other = obj as TutorialGoToPve;
      if (other == null) return false;
      if (travelPointId_ != other.travelPointId_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("travelPointId", true, travelPointId_, writer);
    }
  }

  /// <summary>
  /// Message with a room type that is always written, plus optional room id, room grade and a
  /// CompareType for the grade, on extension field 115.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialSelectCustomRoom : pb::GeneratedMessageLite<TutorialSelectCustomRoom> {
    /// <summary>
    /// The default passes 0, 0 and EQUAL as non-null values, so HasRoomId, HasRoomGrade and
    /// HasRoomGradeCompare are all true on it.
    /// </summary>
    private static readonly TutorialSelectCustomRoom defaultInstance = new TutorialSelectCustomRoom(global::Sh.Settings.Room.Types.Type.ELEVATOR, 0, 0, global::Sh.Settings.CompareType.EQUAL);

    public const int ExtFieldNumber = 115;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialSelectCustomRoom> Ext;

    static TutorialSelectCustomRoom() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private TutorialSelectCustomRoom() {}

    /// <summary>
    /// Each nullable argument decides its own flag; only _roomType has no null case.
    /// </summary>
    public TutorialSelectCustomRoom(
        global::Sh.Settings.Room.Types.Type _roomType,
        int? _roomId,
        int? _roomGrade,
        global::Sh.Settings.CompareType? _roomGradeCompare) {
      roomType_ = _roomType;
      if (_roomId != null) {
        roomId_ = _roomId.Value;
        hasRoomId = true;
      }
      if (_roomGrade != null) {
        roomGrade_ = _roomGrade.Value;
        hasRoomGrade = true;
      }
      if (_roomGradeCompare != null) {
        roomGradeCompare_ = _roomGradeCompare.Value;
        hasRoomGradeCompare = true;
      }
    }

    public TutorialSelectCustomRoom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // The return value of ReadEnum is ignored here, so the room type stays ELEVATOR from
            // its initializer unless a read replaces it.
            input.ReadEnum<global::Sh.Settings.Room.Types.Type>(ref roomType_);
            break;
          }
          case 16: {
            // Tags 16 and 24 are fields 2 and 3 as varints; ReadInt32's result becomes each flag.
            hasRoomId = input.ReadInt32(out roomId_);
            break;
          }
          case 24: {
            hasRoomGrade = input.ReadInt32(out roomGrade_);
            break;
          }
          case 32: {
            // Tag 32 is field 4 as a varint; the flag is set only when ReadEnum returns true.
            if (input.ReadEnum<global::Sh.Settings.CompareType>(ref roomGradeCompare_)) {
              hasRoomGradeCompare = true;
            }
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      return new TutorialSelectCustomRoom(input, extensionRegistry);
    }

    public static TutorialSelectCustomRoom DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialSelectCustomRoom DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly Room.Types.Type roomType_ = global::Sh.Settings.Room.Types.Type.ELEVATOR;
    public Room.Types.Type RoomType {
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

    private readonly bool hasRoomGradeCompare;
    /// <summary>
    /// EQUAL is what RoomGradeCompare returns whenever the field was not supplied.
    /// </summary>
    private readonly CompareType roomGradeCompare_ = global::Sh.Settings.CompareType.EQUAL;
    public bool HasRoomGradeCompare {
      get { return hasRoomGradeCompare; }
    }
    public CompareType RoomGradeCompare {
      get { return roomGradeCompare_; }
    }
    /// <summary>
    /// Field order 1 to 4; field 1 unconditionally, the rest by flag.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) roomType_, roomType_);
      if (hasRoomId) {
        output.WriteInt32(2, RoomId);
      }
      if (hasRoomGrade) {
        output.WriteInt32(3, RoomGrade);
      }
      if (hasRoomGradeCompare) {
        output.WriteEnum(4, (int) RoomGradeCompare, RoomGradeCompare);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Example: room type plus room id 3 and grade 2, no compare: two optional ints at 2 bytes each
    /// add 4 to the enum's size.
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
      if (hasRoomGradeCompare) {
        size += pb::CodedOutputStream.ComputeEnumSize(4, (int) RoomGradeCompare);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Room type compares directly; each optional field matches only when both sides agree on
    /// presence and, if present, on value.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialSelectCustomRoom other = obj as TutorialSelectCustomRoom;
      if (other == null) return false;
      if (roomType_ != other.roomType_) return false;
      if (hasRoomId != other.hasRoomId ||
          (hasRoomId && !roomId_.Equals(other.roomId_))) return false;
      if (hasRoomGrade != other.hasRoomGrade ||
          (hasRoomGrade && !roomGrade_.Equals(other.roomGrade_))) return false;
      if (hasRoomGradeCompare != other.hasRoomGradeCompare ||
          (hasRoomGradeCompare && !roomGradeCompare_.Equals(other.roomGradeCompare_))) return false;
      return true;
    }

    /// <summary>
    /// Each optional field prints with its flag; room type with true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomType", true, roomType_, writer);
      PrintField("roomId", hasRoomId, roomId_, writer);
      PrintField("roomGrade", hasRoomGrade, roomGrade_, writer);
      PrintField("roomGradeCompare", hasRoomGradeCompare, roomGradeCompare_, writer);
    }
  }

  /// <summary>
  /// Message with two repeated lists, battle types and excluded point ids, and three optional
  /// scalars for arrow scale, invasions and arrow time, on extension field 116.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialGoToAvailableBattle : pb::GeneratedMessageLite<TutorialGoToAvailableBattle> {
    /// <summary>
    /// Null lists are replaced in the constructor; 1F, true and 0F are non-null, so all three
    /// scalar flags are true on the default instance.
    /// </summary>
    private static readonly TutorialGoToAvailableBattle defaultInstance = new TutorialGoToAvailableBattle(null, 1F, true, 0F, null);

    public const int ExtFieldNumber = 116;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialGoToAvailableBattle> Ext;

    static TutorialGoToAvailableBattle() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    public TutorialGoToAvailableBattle(
        scg::IList<global::Sh.Settings.TravelPoint.Types.Type> _battleTypes,
        float? _arrowScale,
        bool? _includeInvasions,
        float? _showArrowSeconds,
        scg::IList<int> _exceptionsPointId) {
      // ReadOnlyCollection wraps the caller's list without copying, so later changes to that list
      // show through; a null argument takes a collection from ReadOnlyCollectionsCache instead.
      battleTypes_ = _battleTypes != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TravelPoint.Types.Type>(_battleTypes) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TravelPoint.Types.Type>();
      if (_arrowScale != null) {
        arrowScale_ = _arrowScale.Value;
        hasArrowScale = true;
      }
      if (_includeInvasions != null) {
        includeInvasions_ = _includeInvasions.Value;
        hasIncludeInvasions = true;
      }
      if (_showArrowSeconds != null) {
        showArrowSeconds_ = _showArrowSeconds.Value;
        hasShowArrowSeconds = true;
      }
      exceptionsPointId_ = _exceptionsPointId != null ? new sco::ReadOnlyCollection<int>(_exceptionsPointId) : pb::ReadOnlyCollectionsCache.Get<int>();
    }

    public TutorialGoToAvailableBattle(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 as one varint and 10 is field 1 length-delimited; both go to
          // ReadEnumArray, which gets the tag to tell them apart. Each assignment replaces the
          // collection held so far.
          case 8:
          case 10: {
            battleTypes_ = input.ReadEnumArray<global::Sh.Settings.TravelPoint.Types.Type>(tag);
            break;
          }
          // Tag 21 is field 2 with wire type 5, a 4-byte float; 37 below is field 4 the same way.
          // ReadFloat's result becomes the flag.
          case 21: {
            hasArrowScale = input.ReadFloat(out arrowScale_);
            break;
          }
          case 24: {
            hasIncludeInvasions = input.ReadBool(out includeInvasions_);
            break;
          }
          case 37: {
            hasShowArrowSeconds = input.ReadFloat(out showArrowSeconds_);
            break;
          }
          // Tags 40 and 42 are field 5 as a varint and as length-delimited, handled like battle
          // types.
          case 40:
          case 42: {
            exceptionsPointId_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      // After reading to end of input, lists never seen are filled from the cache so Count can be
      // read; the end-group return above leaves before this point.
      if (battleTypes_ == null) {
        battleTypes_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TravelPoint.Types.Type>();
      }
      if (exceptionsPointId_ == null) {
        exceptionsPointId_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      return new TutorialGoToAvailableBattle(input, extensionRegistry);
    }

    public static TutorialGoToAvailableBattle DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialGoToAvailableBattle DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TravelPoint.Types.Type> battleTypes_;
    /// <summary>
    /// Reads Count directly, so it depends on battleTypes_ holding a collection.
    /// </summary>
    public bool BattleTypesNullOrEmpty {
      get { return battleTypes_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.TravelPoint.Types.Type> BattleTypesList {
      get { return battleTypes_; }
    }

    private readonly bool hasArrowScale;
    /// <summary>
    /// These initializers, 1F here and true below, apply in every constructor, so they are what the
    /// getters return when the field is absent.
    /// </summary>
    private readonly float arrowScale_ = 1F;
    public bool HasArrowScale {
      get { return hasArrowScale; }
    }
    public float ArrowScale {
      get { return arrowScale_; }
    }

    private readonly bool hasIncludeInvasions;
    private readonly bool includeInvasions_ = true;
    public bool HasIncludeInvasions {
      get { return hasIncludeInvasions; }
    }
    public bool IncludeInvasions {
      get { return includeInvasions_; }
    }

    private readonly bool hasShowArrowSeconds;
    private readonly float showArrowSeconds_;
    public bool HasShowArrowSeconds {
      get { return hasShowArrowSeconds; }
    }
    public float ShowArrowSeconds {
      get { return showArrowSeconds_; }
    }

    private readonly sco::ReadOnlyCollection<int> exceptionsPointId_;
    public bool ExceptionsPointIdNullOrEmpty {
      get { return exceptionsPointId_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> ExceptionsPointIdList {
      get { return exceptionsPointId_; }
    }
    /// <summary>
    /// Lists are written only when they have elements; scalars only when flagged.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (battleTypes_.Count > 0) {
        output.WriteEnumArray(1, battleTypes_);
      }
      if (hasArrowScale) {
        output.WriteFloat(2, ArrowScale);
      }
      if (hasIncludeInvasions) {
        output.WriteBool(3, IncludeInvasions);
      }
      if (hasShowArrowSeconds) {
        output.WriteFloat(4, ShowArrowSeconds);
      }
      if (exceptionsPointId_ != null && exceptionsPointId_.Count > 0) {
        output.WriteInt32Array(5, exceptionsPointId_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Scalars use their flags as in WriteTo. For the lists, the varint sizes of the elements are
    /// summed, then one byte per element is added.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        if (battleTypes_.Count > 0) {
          foreach (var element in battleTypes_) {
            // Example: battle types with int values 1 and 3 each take one varint byte, so dataSize
            // is 2 and the block adds 2 + 2 = 4.
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += battleTypes_.Count;
        }
      }
      if (hasArrowScale) {
        // A present float costs 5 bytes: 1 tag byte plus 4 data bytes; a present bool costs 2.
        size += pb::CodedOutputStream.ComputeFloatSize(2, ArrowScale);
      }
      if (hasIncludeInvasions) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, IncludeInvasions);
      }
      if (hasShowArrowSeconds) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, ShowArrowSeconds);
      }
      {
        int dataSize = 0;
        // Runs for an empty list too, adding 0. Example: ids 5 and 300 take 1 + 2 = 3 payload
        // bytes, plus 1 per element, 5 in all.
        foreach (var element in ExceptionsPointIdList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * exceptionsPointId_.Count;
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Lists with the same reference skip the loop; otherwise counts must match and elements must
    /// match in order. Floats compare with Equals, under which NaN equals NaN.
    /// </summary>
    public override bool Equals(object obj) {
      TutorialGoToAvailableBattle other = obj as TutorialGoToAvailableBattle;
      if (other == null) return false;
      if(battleTypes_ != other.battleTypes_) {
        if (battleTypes_.Count != other.battleTypes_.Count) return false;
        for (int i = 0; i < battleTypes_.Count; i++) {
          if (battleTypes_[i] != other.battleTypes_[i]) return false;
        }
      }
      if (hasArrowScale != other.hasArrowScale ||
          (hasArrowScale && !arrowScale_.Equals(other.arrowScale_))) return false;
      if (hasIncludeInvasions != other.hasIncludeInvasions ||
          (hasIncludeInvasions && !includeInvasions_.Equals(other.includeInvasions_))) return false;
      if (hasShowArrowSeconds != other.hasShowArrowSeconds ||
          (hasShowArrowSeconds && !showArrowSeconds_.Equals(other.showArrowSeconds_))) return false;
      if(exceptionsPointId_ != other.exceptionsPointId_) {
        if (exceptionsPointId_.Count != other.exceptionsPointId_.Count) return false;
        for (int i = 0; i < exceptionsPointId_.Count; i++) {
          if (exceptionsPointId_[i] != other.exceptionsPointId_[i]) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Lists use the overload without a presence flag; the scalars pass theirs.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleTypes", battleTypes_, writer);
      PrintField("arrowScale", hasArrowScale, arrowScale_, writer);
      PrintField("includeInvasions", hasIncludeInvasions, includeInvasions_, writer);
      PrintField("showArrowSeconds", hasShowArrowSeconds, showArrowSeconds_, writer);
      PrintField("exceptionsPointId", exceptionsPointId_, writer);
    }
  }

  #endregion
  
}
