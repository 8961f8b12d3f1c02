// Generated-style messages: the tutorial action extensions that
// Sh/Tutorial/TutorialStepBuilder.cs builds (arrow on a UI element, a unit or a room, click on a
// room, an NPC with a text). Fields are the builder's constructor arguments.
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Arrow pointing at a UI element named by nameUI, with an orientation, an optional offset, an
  /// optional scale and an optional game state. Two fields are always written and three only when
  /// present. Instances don't change after construction: every field is readonly and set only in a
  /// constructor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialShowArrowUI : pb::GeneratedMessageLite<TutorialShowArrowUI> {
    /// <summary>
    /// Default: no name, DOWN, and none of the optional fields set, so none of fields 3 to 5 is
    /// written.
    /// </summary>
    private static readonly TutorialShowArrowUI defaultInstance = new TutorialShowArrowUI((string) null, global::Sh.Settings.ArrowOrientation.DOWN, null, null, null);

    /// <summary>
    /// Field number under which this message is an extension of TutorialAction. Each of the five
    /// messages here uses its own number, from 107 to 111.
    /// </summary>
    public const int ExtFieldNumber = 110;
    /// <summary>
    /// Typed handle pairing TutorialAction with this message, for the extension at field 110.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialShowArrowUI> Ext;

    static TutorialShowArrowUI() {
      // Reading Proto.Tutorial.Descriptor makes that class's static initialization run before this
      // type's members are used. The comparison's result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private readonly string nameUI_;
    private readonly global::Sh.Settings.ArrowOrientation orientation_ = global::Sh.Settings.ArrowOrientation.DOWN;
    /// <summary>
    /// Presence flag for skipFailOnStateChange_, because an enum field has no null to mark absence.
    /// WriteTo, SerializedSize and PrintTo all test it.
    /// </summary>
    private readonly bool hasSkipFailOnStateChange;
    private readonly global::Sh.Settings.TutorialGameStateId skipFailOnStateChange_;
    /// <summary>
    /// Presence of the offset is its being non-null.
    /// </summary>
    private readonly global::Sh.Settings.Pair offset_;
    /// <summary>
    /// Presence flag for scale_, since a float has no null; 0 set on purpose still counts as
    /// present.
    /// </summary>
    private readonly bool hasScale;
    private readonly float scale_;

    private TutorialShowArrowUI() { }

    /// <summary>
    /// Nullable arguments map to presence. Null leaves the has-flag false and the value at its
    /// default, so _scale = null means field 5 is neither written nor counted in SerializedSize.
    /// </summary>
    public TutorialShowArrowUI(string _nameUI, global::Sh.Settings.ArrowOrientation _orientation, global::Sh.Settings.TutorialGameStateId? _skipFailOnStateChange, global::Sh.Settings.Pair _offset, float? _scale) {
      nameUI_ = _nameUI;
      orientation_ = _orientation;
      if (_skipFailOnStateChange != null) {
        skipFailOnStateChange_ = _skipFailOnStateChange.Value;
        hasSkipFailOnStateChange = true;
      }
      offset_ = _offset;
      if (_scale != null) {
        scale_ = _scale.Value;
        hasScale = true;
      }
    }

    /// <summary>
    /// Parses from a stream. Each tag is (field number &lt;&lt; 3) | wire type, and ReadTag returns
    /// false at the end of the input, which ends the loop. Fields absent from the input keep their
    /// initial values, so orientation_ stays DOWN from its initializer.
    /// </summary>
    public TutorialShowArrowUI(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never valid in the protobuf wire format, so it aborts the parse with an
          // exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag (wire type 4) ends this message when it is read inside a group. Any
            // other unknown tag goes to ParseUnknownField, so a field this class doesn't know
            // doesn't stop the read.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // 10 = field 1 << 3 | wire type 2 (length-delimited): the UI element's name.
          case 10: {
            input.ReadString(out nameUI_);
            break;
          }
          // 16 = field 2, varint: the orientation.
          case 16: {
            input.ReadEnum<global::Sh.Settings.ArrowOrientation>(ref orientation_);
            break;
          }
          // 24 = field 3, varint. The presence flag takes the result that ReadEnum returns.
          case 24: {
            hasSkipFailOnStateChange = input.ReadEnum<global::Sh.Settings.TutorialGameStateId>(ref skipFailOnStateChange_);
            break;
          }
          // 34 = field 4, length-delimited: the offset, read as a nested Pair message with the
          // same extension registry.
          case 34: {
            offset_ = input.ReadMessage(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
          // 45 = field 5 << 3 | wire type 5 (fixed 32 bits), which is how a float is encoded.
          case 45: {
            hasScale = input.ReadFloat(out scale_);
            break;
          }
        }
      }
      // Reached when the input runs out rather than at an end-group tag.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Parses a fresh instance from the stream rather than filling this one.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialShowArrowUI(input, extensionRegistry);
    }

    public static TutorialShowArrowUI DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialShowArrowUI DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Fields are written in number order: 1 and 2 unconditionally, 3 to 5 only when present.
    /// SerializedSize below must follow the same branches, or the computed length won't match the
    /// bytes written.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      output.WriteString(1, nameUI_);
      // The enum goes out as its numeric value.
      output.WriteEnum(2, (int) orientation_, orientation_);
      if (hasSkipFailOnStateChange) {
        output.WriteEnum(3, (int) skipFailOnStateChange_, skipFailOnStateChange_);
      }
      if (offset_ != null) {
        output.WriteMessage(4, offset_);
      }
      if (hasScale) {
        output.WriteFloat(5, scale_);
      }
    }

    /// <summary>
    /// Sum of the per-field sizes that WriteTo produces. With no optional fields set, it is the
    /// sizes of fields 1 and 2 only.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = 0;
        size += pb::CodedOutputStream.ComputeStringSize(1, nameUI_);
        size += pb::CodedOutputStream.ComputeEnumSize(2, (int) orientation_);
        if (hasSkipFailOnStateChange) {
          size += pb::CodedOutputStream.ComputeEnumSize(3, (int) skipFailOnStateChange_);
        }
        if (offset_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, offset_);
        }
        if (hasScale) {
          size += pb::CodedOutputStream.ComputeFloatSize(5, scale_);
        }
        return size;
      }
    }

    /// <summary>
    /// Text dump for debugging: fields 1 and 2 always print, the rest only when their presence test
    /// passes.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("nameUI", true, nameUI_, writer);
      PrintField("orientation", true, orientation_, writer);
      PrintField("skipFailOnStateChange", hasSkipFailOnStateChange, skipFailOnStateChange_, writer);
      PrintField("offset", offset_ != null, offset_, writer);
      PrintField("scale", hasScale, scale_, writer);
    }
  }

  /// <summary>
  /// Arrow over one unit, given by its id. The single field is always written, so the default
  /// instance still writes unitId 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialShowArrowUnit : pb::GeneratedMessageLite<TutorialShowArrowUnit> {
    private static readonly TutorialShowArrowUnit defaultInstance = new TutorialShowArrowUnit(0);

    /// <summary>
    /// Extension field 111 of TutorialAction.
    /// </summary>
    public const int ExtFieldNumber = 111;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialShowArrowUnit> Ext;

    static TutorialShowArrowUnit() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private readonly int unitId_;

    private TutorialShowArrowUnit() { }

    public TutorialShowArrowUnit(int _unitId) {
      unitId_ = _unitId;
    }

    /// <summary>
    /// Same parse loop as the other messages here, with one known tag.
    /// </summary>
    public TutorialShowArrowUnit(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 8 = field 1 << 3 | wire type 0 (varint): the unit id.
          case 8: {
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialShowArrowUnit(input, extensionRegistry);
    }

    public static TutorialShowArrowUnit DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialShowArrowUnit DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      output.WriteInt32(1, unitId_);
    }

    /// <summary>
    /// Matches WriteTo's one int32 field. For example, unitId 5 takes a 1-byte tag plus a 1-byte
    /// varint, which makes 2. A negative id takes 10 bytes for the value alone.
    /// </summary>
    public override int SerializedSize {
      get { return pb::CodedOutputStream.ComputeInt32Size(1, unitId_); }
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }
  }

  /// <summary>
  /// Arrow over a room, given by its id, with an orientation. Both fields are always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialShowArrowRoom : pb::GeneratedMessageLite<TutorialShowArrowRoom> {
    /// <summary>
    /// Default: room 0 with the arrow DOWN.
    /// </summary>
    private static readonly TutorialShowArrowRoom defaultInstance = new TutorialShowArrowRoom(0, global::Sh.Settings.ArrowOrientation.DOWN);

    /// <summary>
    /// Extension field 109 of TutorialAction.
    /// </summary>
    public const int ExtFieldNumber = 109;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialShowArrowRoom> Ext;

    static TutorialShowArrowRoom() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private readonly int roomId_;
    /// <summary>
    /// The initializer is what a parsed message keeps when field 2 is absent.
    /// </summary>
    private readonly global::Sh.Settings.ArrowOrientation orientation_ = global::Sh.Settings.ArrowOrientation.DOWN;

    private TutorialShowArrowRoom() { }

    public TutorialShowArrowRoom(int _roomId, global::Sh.Settings.ArrowOrientation _orientation) {
      roomId_ = _roomId;
      orientation_ = _orientation;
    }

    public TutorialShowArrowRoom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 8 = field 1, varint: the room id.
          case 8: {
            input.ReadInt32(out roomId_);
            break;
          }
          // 16 = field 2, varint: the orientation.
          case 16: {
            input.ReadEnum<global::Sh.Settings.ArrowOrientation>(ref orientation_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialShowArrowRoom(input, extensionRegistry);
    }

    public static TutorialShowArrowRoom DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialShowArrowRoom DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      output.WriteInt32(1, roomId_);
      output.WriteEnum(2, (int) orientation_, orientation_);
    }

    /// <summary>
    /// Both fields always count. For example, room 3 with an orientation value under 128 takes 2 +
    /// 2 = 4 bytes.
    /// </summary>
    public override int SerializedSize {
      get { return pb::CodedOutputStream.ComputeInt32Size(1, roomId_) + pb::CodedOutputStream.ComputeEnumSize(2, (int) orientation_); }
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomId", true, roomId_, writer);
      PrintField("orientation", true, orientation_, writer);
    }
  }

  /// <summary>
  /// Click on a room, given by its id. It has the same layout as the unit arrow, with one field 1
  /// that is always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialClickRoom : pb::GeneratedMessageLite<TutorialClickRoom> {
    private static readonly TutorialClickRoom defaultInstance = new TutorialClickRoom(0);

    /// <summary>
    /// Extension field 108 of TutorialAction.
    /// </summary>
    public const int ExtFieldNumber = 108;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialClickRoom> Ext;

    static TutorialClickRoom() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    private readonly int roomId_;

    private TutorialClickRoom() { }

    public TutorialClickRoom(int _roomId) {
      roomId_ = _roomId;
    }

    public TutorialClickRoom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 8 = field 1, varint: the room id.
          case 8: {
            input.ReadInt32(out roomId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialClickRoom(input, extensionRegistry);
    }

    public static TutorialClickRoom DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialClickRoom DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      output.WriteInt32(1, roomId_);
    }

    public override int SerializedSize {
      get { return pb::CodedOutputStream.ComputeInt32Size(1, roomId_); }
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomId", true, roomId_, writer);
    }
  }

  /// <summary>
  /// An NPC's bubble: the text id, the NPC, the side it stands on, its name id, the text id of its
  /// button and whether the text may be skipped (TutorialBubble.SetDialog / TutorialView.ShowButton).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialShowNPC : pb::GeneratedMessageLite<TutorialShowNPC> {
    /// <summary>
    /// Default: no text or NPC, LEFT, and every optional field absent.
    /// </summary>
    private static readonly TutorialShowNPC defaultInstance = new TutorialShowNPC((string) null, null, global::Sh.Settings.TutorialShowNPC.Types.Anchor.LEFT, null, null, null, null);

    /// <summary>
    /// Extension field 107 of TutorialAction.
    /// </summary>
    public const int ExtFieldNumber = 107;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialShowNPC> Ext;

    static TutorialShowNPC() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }

    /// <summary>
    /// text_ and npc_ are always written. nameId_ and buttonTextId_ are optional and count as
    /// present only when not null.
    /// </summary>
    private readonly string text_;
    private readonly string npc_;
    /// <summary>
    /// Anchor has no member for 0, so this initializer gives LEFT whenever field 3 is absent on
    /// parse, rather than the enum's unnamed default 0.
    /// </summary>
    private readonly global::Sh.Settings.TutorialShowNPC.Types.Anchor anchor_ = global::Sh.Settings.TutorialShowNPC.Types.Anchor.LEFT;
    private readonly string nameId_;
    private readonly string buttonTextId_;
    /// <summary>
    /// Presence flags for the two bools, because a bool has no null. A false value that was set on
    /// purpose is still written.
    /// </summary>
    private readonly bool hasSkip;
    private readonly bool skip_;
    private readonly bool hasAlwaysShow;
    private readonly bool alwaysShow_;

    private TutorialShowNPC() { }

    /// <summary>
    /// Optional bools map null to absent. For example, _skip = false still sets hasSkip, so field 6
    /// is written with false.
    /// </summary>
    public TutorialShowNPC(string _text, string _npc, global::Sh.Settings.TutorialShowNPC.Types.Anchor _anchor, string _nameId, string _buttonTextId, bool? _skip, bool? _alwaysShow) {
      text_ = _text;
      npc_ = _npc;
      anchor_ = _anchor;
      nameId_ = _nameId;
      buttonTextId_ = _buttonTextId;
      if (_skip != null) {
        skip_ = _skip.Value;
        hasSkip = true;
      }
      if (_alwaysShow != null) {
        alwaysShow_ = _alwaysShow.Value;
        hasAlwaysShow = true;
      }
    }

    /// <summary>
    /// Same parse loop as above; tags 10 to 56 are fields 1 to 7.
    /// </summary>
    public TutorialShowNPC(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10 = field 1 and 18 = field 2, both length-delimited strings: the text and the NPC.
          case 10: {
            input.ReadString(out text_);
            break;
          }
          case 18: {
            input.ReadString(out npc_);
            break;
          }
          // 24 = field 3, varint: the anchor.
          case 24: {
            input.ReadEnum<global::Sh.Settings.TutorialShowNPC.Types.Anchor>(ref anchor_);
            break;
          }
          // 34 and 42 = fields 4 and 5, strings. Reading one makes it non-null and thus present.
          case 34: {
            input.ReadString(out nameId_);
            break;
          }
          case 42: {
            input.ReadString(out buttonTextId_);
            break;
          }
          // 48 and 56 = fields 6 and 7, varint bools. Each presence flag takes ReadBool's result.
          case 48: {
            hasSkip = input.ReadBool(out skip_);
            break;
          }
          case 56: {
            hasAlwaysShow = input.ReadBool(out alwaysShow_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialShowNPC(input, extensionRegistry);
    }

    public static TutorialShowNPC DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialShowNPC DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Fields 1 to 3 are always written, 4 and 5 when non-null, and 6 and 7 when their flag is set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      output.WriteString(1, text_);
      output.WriteString(2, npc_);
      output.WriteEnum(3, (int) anchor_, anchor_);
      if (nameId_ != null) {
        output.WriteString(4, nameId_);
      }
      if (buttonTextId_ != null) {
        output.WriteString(5, buttonTextId_);
      }
      if (hasSkip) {
        output.WriteBool(6, skip_);
      }
      if (hasAlwaysShow) {
        output.WriteBool(7, alwaysShow_);
      }
    }

    /// <summary>
    /// Each branch mirrors WriteTo's, so the size matches the bytes written for every mix of
    /// optional fields.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = 0;
        size += pb::CodedOutputStream.ComputeStringSize(1, text_);
        size += pb::CodedOutputStream.ComputeStringSize(2, npc_);
        size += pb::CodedOutputStream.ComputeEnumSize(3, (int) anchor_);
        if (nameId_ != null) {
          size += pb::CodedOutputStream.ComputeStringSize(4, nameId_);
        }
        if (buttonTextId_ != null) {
          size += pb::CodedOutputStream.ComputeStringSize(5, buttonTextId_);
        }
        if (hasSkip) {
          size += pb::CodedOutputStream.ComputeBoolSize(6, skip_);
        }
        if (hasAlwaysShow) {
          size += pb::CodedOutputStream.ComputeBoolSize(7, alwaysShow_);
        }
        return size;
      }
    }

    /// <summary>
    /// Optional fields print only when present, using the same tests as WriteTo.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("text", true, text_, writer);
      PrintField("npc", true, npc_, writer);
      PrintField("anchor", true, anchor_, writer);
      PrintField("nameId", nameId_ != null, nameId_, writer);
      PrintField("buttonTextId", buttonTextId_ != null, buttonTextId_, writer);
      PrintField("skip", hasSkip, skip_, writer);
      PrintField("alwaysShow", hasAlwaysShow, alwaysShow_, writer);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// LEFT = 1 and RIGHT = 2 are the values that appear in field 3; there is no member for 0.
      /// </summary>
      public enum Anchor {
        LEFT = 1,
        RIGHT = 2,
      }
    }
    #endregion
  }
  #endregion
}

#endregion Designer generated code
