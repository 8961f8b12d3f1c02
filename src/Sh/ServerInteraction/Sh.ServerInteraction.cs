/*
 * Defines immutable protocol-buffer lite messages for battle actions: a stat modifier, a base
 * action that holds a type code and accepts extensions, and typed payloads for unit creation, move
 * start, move end and ability use, which attach to the base action as extensions 101 to 104. Each
 * message is built either from constructor arguments or by a stream constructor that reads tags
 * until the input ends or an end-group tag appears. WriteTo and the private size method walk the
 * same fields in field-number order and must stay in step. Optional scalars keep a separate
 * has-flag, while the optional nested message counts as present when it is non-null.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  /// <summary>
  /// Pairs a unit stat with a float amount. Both fields are required, so WriteTo always emits field
  /// 1 (enum) and field 2 (float), and the default instance carries UNKNOWN_UNIT_STAT with 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuffModifier : pb::GeneratedMessageLite<BuffModifier> {
    private BuffModifier() {
    }
    
    /// <summary>
    /// Builds a fully populated modifier; no has-flags are needed because both fields are always
    /// written.
    /// </summary>
    public BuffModifier(global::Sh.Settings.UnitStat _stat, float _value) {
      stat_ = _stat;
      value_ = _value;
    }
    
    /// <summary>
    /// Shared empty message returned by DefaultInstance and DefaultInstanceForType; since the type
    /// is immutable, one instance serves every caller.
    /// </summary>
    private static readonly BuffModifier defaultInstance = new BuffModifier(global::Sh.Settings.UnitStat.UNKNOWN_UNIT_STAT, 0F);
    static BuffModifier() {
      // Reading a static member of Battle makes that type's static initializer run before
      // BuffModifier is used; the comparison result is not needed.
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    /// <summary>
    /// Factory reached through the default instance to parse a new message from a stream; it
    /// forwards to the parsing constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new BuffModifier(input,extensionRegistry);
    }

    private readonly global::Sh.Settings.UnitStat stat_;

    private readonly float value_;
    
    public static BuffModifier DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BuffModifier DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>field is required</summary>
    public global::Sh.Settings.UnitStat Stat {
      get { return stat_; }
    }
    
    /// <summary>field is required</summary>
    public float Value {
      get { return value_; }
    }

    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) stat_, stat_);
      output.WriteFloat(2, value_);
    }
    
    /// <summary>
    /// Recomputed on every read, with no cached value.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums tag plus payload sizes. A float always takes 4 bytes plus a 1-byte tag here, so the
    /// total is 5 plus the enum field's size, e.g. 7 bytes when the stat's integer value is below
    /// 128.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Stat);
      size += pb::CodedOutputStream.ComputeFloatSize(2, value_);
      return size;
    }

    /// <summary>
    /// Each tag is the field number shifted left by 3 plus the wire type: 8 is field 1 as a varint
    /// and 21 is field 2 as a fixed 32-bit value. The readonly fields can be filled through ref and
    /// out here only because C# allows that inside a constructor. Fields absent from the input keep
    /// their zero values.
    /// </summary>
    public BuffModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never valid in the wire format, so parsing aborts.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group; any other
            // unrecognised tag goes to ParseUnknownField instead of failing.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadEnum(ref stat_);
            break;
          }
          case 21: {
            input.ReadFloat(out value_);
            break;
          }
        }
      }
      // Confirms the last tag read was zero, meaning the loop stopped at end of input rather than
      // inside a group.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Every instance hashes to 0, which keeps equal messages at equal hashes; hashed collections
    /// then tell instances apart only through Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field; because != on float is true for NaN, a modifier whose value is NaN
    /// is not equal even to itself.
    /// </summary>
    public override bool Equals(object obj) {
      BuffModifier other = obj as BuffModifier;
      if (other == null) return false;
      if (stat_ != other.stat_) return false;
      if (value_ != other.value_) return false;
      return true;
    }

    /// <summary>
    /// Both fields are required, so each is printed unconditionally.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("stat", true, stat_, writer);
      PrintField("value", true, value_, writer);
    }
  }

  /// <summary>
  /// Envelope for one battle action: a Type code in field 1 plus extension fields that carry the
  /// typed payload, such as UnitCreateAction at 101 or UseAbilityAction at 104.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BaseAction : pb::ExtendableMessageLite<BaseAction> {
    private BaseAction() {
    }
    
    /// <summary>
    /// The default action has type NO_ACTION and no extensions.
    /// </summary>
    private static readonly BaseAction defaultInstance = new BaseAction(global::Sh.ServerInteraction.BaseAction.Types.Type.NO_ACTION);
    static BaseAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new BaseAction(input,extensionRegistry);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Action kinds; these numbers are the values written to field 1, so existing ones must keep
      /// their values for encoded data to stay readable.
      /// </summary>
      public enum Type {
        NO_ACTION = 0,
        UNIT_CREATE = 1,
        MOVE_BEGIN = 2,
        MOVE_DONE = 3,
        USE_ABILITY = 4,
        ABILITY_RESULT = 5,
        UNIT_DEATH = 6,
        BUFF = 7,
        WAIT_ACTION = 8,
        ABILITY_RESULT_BEGIN = 9,
        CHANGE_ZONE = 10,
        DROP_ABILITY = 11,
        ABILITY_RESULT_END = 12,
        UNIT_DESTROY = 13,
        SET_GLOBAL_DEBUFF = 14,
        UNIT_MAX_HEALTH = 15,
        SHOW_CUSTOM_EFFECT = 16,
      }
      
    }
    #endregion

    /// <summary>
    /// Set once, either by the typed constructor or, during parsing, through ref.
    /// </summary>
    private readonly global::Sh.ServerInteraction.BaseAction.Types.Type type_;
    
    /// <summary>
    /// Builds an action holding only its type; this constructor sets no extension payload.
    /// </summary>
    public BaseAction(global::Sh.ServerInteraction.BaseAction.Types.Type _type) {
      type_ = _type;
    }
    
    public static BaseAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BaseAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>field is optional</summary>
    public global::Sh.ServerInteraction.BaseAction.Types.Type Type {
      get { return type_; }
    }

    /// <summary>
    /// Writes field 1, then every extension whose field number is below 536870912, which is 2 to
    /// the power 29, one past the largest legal protobuf field number, so all set extensions are
    /// written.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      pb::ExtendableMessageLite<global::Sh.ServerInteraction.BaseAction>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      output.WriteEnum(1, (int) type_, type_);
      extensionWriter.WriteUntil(536870912, output);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds the extensions' size to field 1's; it must match what WriteTo emits.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += ExtensionsSerializedSize;
      return size;
    }

    /// <summary>
    /// Only tag 8 (field 1, varint) is handled directly; every other tag, including extension
    /// fields 101 and up, goes to ParseUnknownField together with the caller's registry.
    /// </summary>
    public BaseAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum(ref type_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Checks the type first, then lets base.Equals compare what the base class holds.
    /// </summary>
    public override bool Equals(object obj) {
      BaseAction other = obj as BaseAction;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      if(!base.Equals(other)) return false;
      return true;
    }

    /// <summary>
    /// Prints the type, then whatever the base class prints after it.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      base.PrintTo(writer);
    }
  }

  /// <summary>
  /// Payload for creating a unit, extension 101 of BaseAction: position, prototype id and side are
  /// required, while caster id and static flag are optional and tracked by has-flags.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitCreateAction : pb::GeneratedMessageLite<UnitCreateAction> {
    private UnitCreateAction() {
    }
    
    /// <summary>
    /// A null caster id or static flag leaves the matching has-flag false, so that field is skipped
    /// on write and treated as absent by Equals; any non-null value, including 0 or false, marks it
    /// present.
    /// </summary>
    public UnitCreateAction(float _xPos, float _yPos, int _protoId, global::Sh.ServerInteraction.BattleObject.Types.Side _side, int? _casterId, bool? _isStatic) {
      xPos_ = _xPos;
      yPos_ = _yPos;
      protoId_ = _protoId;
      if(_casterId!=null) {
        casterId_ = _casterId.Value;
        hasCasterId = true;
      }
      side_ = _side;
      if(_isStatic!=null) {
        isStatic_ = _isStatic.Value;
        hasIsStatic = true;
      }
    }
    
    /// <summary>
    /// Because 0 and false are passed rather than null, the default instance reports HasCasterId
    /// and HasIsStatic as true, and writing it emits fields 4 and 6.
    /// </summary>
    private static readonly UnitCreateAction defaultInstance = new UnitCreateAction(0F, 0F, 0, global::Sh.ServerInteraction.BattleObject.Types.Side.NO_SIDE, 0, false);
    static UnitCreateAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new UnitCreateAction(input,extensionRegistry);
    }

    /// <summary>
    /// Field number of this payload inside BaseAction; it must differ from the other actions'
    /// numbers 102 to 104.
    /// </summary>
    public const int ExtFieldNumber = 101;
    /// <summary>
    /// Extension descriptor linking this type to BaseAction; as a static field without an
    /// initializer it is null until something assigns it.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.UnitCreateAction> Ext;

    private readonly float xPos_;

    private readonly float yPos_;

    private readonly int protoId_;

    /// <summary>
    /// Presence flag for casterId_; when false, casterId_ is 0 and is ignored by WriteTo, the size
    /// sum and Equals.
    /// </summary>
    private readonly bool hasCasterId;
    private readonly int casterId_;

    private readonly global::Sh.ServerInteraction.BattleObject.Types.Side side_;

    private readonly bool hasIsStatic;
    private readonly bool isStatic_;
    
    public static UnitCreateAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override UnitCreateAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>field is required</summary>
    public float XPos {
      get { return xPos_; }
    }
    
    /// <summary>field is required</summary>
    public float YPos {
      get { return yPos_; }
    }
    
    /// <summary>field is required</summary>
    public int ProtoId {
      get { return protoId_; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasCasterId {
      get { return hasCasterId; }
    }
    public int CasterId {
      get { return casterId_; }
    }
    
    /// <summary>field is required</summary>
    public global::Sh.ServerInteraction.BattleObject.Types.Side Side {
      get { return side_; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasIsStatic {
      get { return hasIsStatic; }
    }
    public bool IsStatic {
      get { return isStatic_; }
    }
    
    /// <summary>
    /// Optional fields 4 and 6 are written only when their has-flag is set; required fields are
    /// always written, even when zero.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, xPos_);
      output.WriteFloat(2, yPos_);
      output.WriteInt32(3, protoId_);
      if (hasCasterId) {
        output.WriteInt32(4, casterId_);
      }
      output.WriteEnum(5, (int) side_, side_);
      if (hasIsStatic) {
        output.WriteBool(6, isStatic_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Mirrors WriteTo branch for branch. Example: caster id 7 and no static flag give 5 + 5 for
    /// the two floats, 1 plus the varint of protoId, 2 for caster id 7, and 1 plus the varint of
    /// the side.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, xPos_);
      size += pb::CodedOutputStream.ComputeFloatSize(2, yPos_);
      size += pb::CodedOutputStream.ComputeInt32Size(3, protoId_);
      if (hasCasterId) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, casterId_);
      }
      size += pb::CodedOutputStream.ComputeEnumSize(5, (int) Side);
      if (hasIsStatic) {
        size += pb::CodedOutputStream.ComputeBoolSize(6, isStatic_);
      }
      return size;
    }

    /// <summary>
    /// Tags 13 and 21 are fields 1 and 2 as fixed 32-bit floats; 24, 32, 40 and 48 are fields 3 to
    /// 6 as varints. A repeated tag overwrites the earlier value.
    /// </summary>
    public UnitCreateAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            input.ReadFloat(out xPos_);
            break;
          }
          case 21: {
            input.ReadFloat(out yPos_);
            break;
          }
          case 24: {
            input.ReadInt32(out protoId_);
            break;
          }
          case 32: {
            // Presence comes from the read's return value, so HasCasterId becomes true only once
            // tag 32 has been read.
            hasCasterId = input.ReadInt32(out casterId_);
            break;
          }
          case 40: {
            input.ReadEnum(ref side_);
            break;
          }
          case 48: {
            hasIsStatic = input.ReadBool(out isStatic_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Optional fields match only when both sides agree on presence and, if present, on value; an
    /// absent caster id on one side and a present 0 on the other are unequal.
    /// </summary>
    public override bool Equals(object obj) {
      UnitCreateAction other = obj as UnitCreateAction;
      if (other == null) return false;
      if (xPos_ != other.xPos_) return false;
      if (yPos_ != other.yPos_) return false;
      if (protoId_ != other.protoId_) return false;
      if (hasCasterId != other.hasCasterId || (hasCasterId && !casterId_.Equals(other.casterId_))) return false;
      if (side_ != other.side_) return false;
      if (hasIsStatic != other.hasIsStatic || (hasIsStatic && !isStatic_.Equals(other.isStatic_))) return false;
      return true;
    }

    /// <summary>
    /// Optional fields pass their has-flag so PrintField can leave out absent values; required ones
    /// pass true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("xPos", true, xPos_, writer);
      PrintField("yPos", true, yPos_, writer);
      PrintField("protoId", true, protoId_, writer);
      PrintField("casterId", hasCasterId, casterId_, writer);
      PrintField("side", true, side_, writer);
      PrintField("isStatic", hasIsStatic, isStatic_, writer);
    }
  }

  /// <summary>
  /// Start of a move, extension 102 of BaseAction: a position, a direction as x and y components, a
  /// speed and an optional teleport flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MoveBeginAction : pb::GeneratedMessageLite<MoveBeginAction> {
    private MoveBeginAction() {
    }
    
    /// <summary>
    /// Null for teleport leaves HasTeleport false; true or false sets it.
    /// </summary>
    public MoveBeginAction(float _xPos, float _yPos, float _xDir, float _yDir, float _speed, bool? _teleport) {
      xPos_ = _xPos;
      yPos_ = _yPos;
      xDir_ = _xDir;
      yDir_ = _yDir;
      speed_ = _speed;
      if(_teleport!=null) {
        teleport_ = _teleport.Value;
        hasTeleport = true;
      }
    }
    
    /// <summary>
    /// Since false rather than null is passed for teleport, the default instance has HasTeleport
    /// true.
    /// </summary>
    private static readonly MoveBeginAction defaultInstance = new MoveBeginAction(0F, 0F, 0F, 0F, 0F, false);
    static MoveBeginAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new MoveBeginAction(input,extensionRegistry);
    }

    public const int ExtFieldNumber = 102;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.MoveBeginAction> Ext;

    private readonly float xPos_;

    private readonly float yPos_;

    private readonly float xDir_;

    private readonly float yDir_;

    private readonly float speed_;

    private readonly bool hasTeleport;
    private readonly bool teleport_;
    
    public static MoveBeginAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MoveBeginAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>field is required</summary>
    public float XPos {
      get { return xPos_; }
    }
    
    /// <summary>field is required</summary>
    public float YPos {
      get { return yPos_; }
    }
    
    /// <summary>field is required</summary>
    public float XDir {
      get { return xDir_; }
    }
    
    /// <summary>field is required</summary>
    public float YDir {
      get { return yDir_; }
    }
    
    /// <summary>field is required</summary>
    public float Speed {
      get { return speed_; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasTeleport {
      get { return hasTeleport; }
    }
    public bool Teleport {
      get { return teleport_; }
    }
    
    /// <summary>
    /// Five required floats, then the teleport flag only when present; with teleport absent the
    /// output is always 25 bytes, five 1-byte tags each followed by 4 bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, xPos_);
      output.WriteFloat(2, yPos_);
      output.WriteFloat(3, xDir_);
      output.WriteFloat(4, yDir_);
      output.WriteFloat(5, speed_);
      if (hasTeleport) {
        output.WriteBool(6, teleport_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Must match WriteTo: 25 bytes for the floats plus 2 when teleport is present (1-byte tag,
    /// 1-byte bool), giving 27.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, xPos_);
      size += pb::CodedOutputStream.ComputeFloatSize(2, yPos_);
      size += pb::CodedOutputStream.ComputeFloatSize(3, xDir_);
      size += pb::CodedOutputStream.ComputeFloatSize(4, yDir_);
      size += pb::CodedOutputStream.ComputeFloatSize(5, speed_);
      if (hasTeleport) {
        size += pb::CodedOutputStream.ComputeBoolSize(6, teleport_);
      }
      return size;
    }

    /// <summary>
    /// Tags 13, 21, 29, 37 and 45 are fields 1 to 5 as fixed 32-bit floats, and 48 is field 6 as a
    /// varint bool.
    /// </summary>
    public MoveBeginAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            input.ReadFloat(out xPos_);
            break;
          }
          case 21: {
            input.ReadFloat(out yPos_);
            break;
          }
          case 29: {
            input.ReadFloat(out xDir_);
            break;
          }
          case 37: {
            input.ReadFloat(out yDir_);
            break;
          }
          case 45: {
            input.ReadFloat(out speed_);
            break;
          }
          case 48: {
            // The has-flag comes from whether the bool was read, not from its value, so a
            // transmitted false still counts as present.
            hasTeleport = input.ReadBool(out teleport_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Position, direction and speed are compared exactly with no tolerance, and teleport only when
    /// both messages carry it.
    /// </summary>
    public override bool Equals(object obj) {
      MoveBeginAction other = obj as MoveBeginAction;
      if (other == null) return false;
      if (xPos_ != other.xPos_) return false;
      if (yPos_ != other.yPos_) return false;
      if (xDir_ != other.xDir_) return false;
      if (yDir_ != other.yDir_) return false;
      if (speed_ != other.speed_) return false;
      if (hasTeleport != other.hasTeleport || (hasTeleport && !teleport_.Equals(other.teleport_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("xPos", true, xPos_, writer);
      PrintField("yPos", true, yPos_, writer);
      PrintField("xDir", true, xDir_, writer);
      PrintField("yDir", true, yDir_, writer);
      PrintField("speed", true, speed_, writer);
      PrintField("teleport", hasTeleport, teleport_, writer);
    }
  }

  /// <summary>
  /// End of a move, extension 103 of BaseAction: the final position and an optional teleport flag,
  /// which sits at field 3 here rather than field 6 as in MoveBeginAction.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MoveDoneAction : pb::GeneratedMessageLite<MoveDoneAction> {
    private MoveDoneAction() {
    }
    
    public MoveDoneAction(float _xPos, float _yPos, bool? _teleport) {
      xPos_ = _xPos;
      yPos_ = _yPos;
      if(_teleport!=null) {
        teleport_ = _teleport.Value;
        hasTeleport = true;
      }
    }
    
    /// <summary>
    /// Passing false rather than null sets HasTeleport on the default instance.
    /// </summary>
    private static readonly MoveDoneAction defaultInstance = new MoveDoneAction(0F, 0F, false);
    static MoveDoneAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new MoveDoneAction(input,extensionRegistry);
    }

    public const int ExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.MoveDoneAction> Ext;

    private readonly float xPos_;

    private readonly float yPos_;

    private readonly bool hasTeleport;
    private readonly bool teleport_;
    
    public static MoveDoneAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MoveDoneAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>field is required</summary>
    public float XPos {
      get { return xPos_; }
    }
    
    /// <summary>field is required</summary>
    public float YPos {
      get { return yPos_; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasTeleport {
      get { return hasTeleport; }
    }
    public bool Teleport {
      get { return teleport_; }
    }
    
    /// <summary>
    /// Emits 10 bytes for the two positions, plus 2 more when teleport is present.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, xPos_);
      output.WriteFloat(2, yPos_);
      if (hasTeleport) {
        output.WriteBool(3, teleport_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, xPos_);
      size += pb::CodedOutputStream.ComputeFloatSize(2, yPos_);
      if (hasTeleport) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, teleport_);
      }
      return size;
    }

    /// <summary>
    /// Tag 24 here is field 3 as a varint, the teleport flag; in MoveBeginAction the same flag
    /// arrives as tag 48.
    /// </summary>
    public MoveDoneAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            input.ReadFloat(out xPos_);
            break;
          }
          case 21: {
            input.ReadFloat(out yPos_);
            break;
          }
          case 24: {
            hasTeleport = input.ReadBool(out teleport_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      MoveDoneAction other = obj as MoveDoneAction;
      if (other == null) return false;
      if (xPos_ != other.xPos_) return false;
      if (yPos_ != other.yPos_) return false;
      if (hasTeleport != other.hasTeleport || (hasTeleport && !teleport_.Equals(other.teleport_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("xPos", true, xPos_, writer);
      PrintField("yPos", true, yPos_, writer);
      PrintField("teleport", hasTeleport, teleport_, writer);
    }
  }

  /// <summary>
  /// Ability use, extension 104 of BaseAction: a required ability id, an optional target unit id
  /// and an optional target position message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UseAbilityAction : pb::GeneratedMessageLite<UseAbilityAction> {
    private UseAbilityAction() {
    }
    
    /// <summary>
    /// Parameter order differs from field order: abilityId is field 3 while targetId and targetPos
    /// are fields 1 and 2. A null targetPos means no position; a non-null targetId, even 0, marks
    /// the id present.
    /// </summary>
    public UseAbilityAction(int _abilityId, int? _targetId, global::Sh.Settings.Pair _targetPos) {
      if(_targetId!=null) {
        targetId_ = _targetId.Value;
        hasTargetId = true;
      }
      targetPos_ = _targetPos;
      abilityId_ = _abilityId;
    }
    
    /// <summary>
    /// The default passes 0 for targetId, so HasTargetId is true, and null for the position, so
    /// HasTargetPos is false.
    /// </summary>
    private static readonly UseAbilityAction defaultInstance = new UseAbilityAction(0, 0, null);
    static UseAbilityAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input,pb::ExtensionRegistry extensionRegistry) {
      return new UseAbilityAction(input,extensionRegistry);
    }

    public const int ExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.UseAbilityAction> Ext;

    private readonly bool hasTargetId;
    private readonly int targetId_;

    /// <summary>
    /// Optional nested message; null doubles as its absence marker, so it has no separate has-flag.
    /// </summary>
    private readonly global::Sh.Settings.Pair targetPos_;

    private readonly int abilityId_;
    
    public static UseAbilityAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override UseAbilityAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasTargetId {
      get { return hasTargetId; }
    }
    public int TargetId {
      get { return targetId_; }
    }
    
    /// <summary>field is optional</summary>
    public bool HasTargetPos {
      get { return targetPos_ != null; }
    }
    public global::Sh.Settings.Pair TargetPos {
      get { return targetPos_; }
    }
    
    /// <summary>field is required</summary>
    public int AbilityId {
      get { return abilityId_; }
    }
    
    /// <summary>
    /// Fields go out in number order 1, 2, 3; the position is written as a length-delimited nested
    /// message only when non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasTargetId) {
        output.WriteInt32(1, targetId_);
      }
      if (targetPos_ != null) {
        output.WriteMessage(2, targetPos_);
      }
      output.WriteInt32(3, abilityId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: target id 5, no position and ability id 300 give 2 bytes for field 1, then a 1-byte
    /// tag and 2 varint bytes for 300, so 5 in total.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasTargetId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, targetId_);
      }
      if (targetPos_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, targetPos_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, abilityId_);
      return size;
    }

    /// <summary>
    /// Tag 18 is field 2 with the length-delimited wire type, read as a nested Pair using the same
    /// registry; 8 and 24 are fields 1 and 3 as varints.
    /// </summary>
    public UseAbilityAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            hasTargetId = input.ReadInt32(out targetId_);
            break;
          }
          case 18: {
            // The result is assigned, not merged, so a second field 2 replaces the earlier
            // position.
            targetPos_ = input.ReadMessage(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            input.ReadInt32(out abilityId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// object.Equals handles the nested position: two nulls are equal, one null is not, and
    /// otherwise Pair's own Equals decides.
    /// </summary>
    public override bool Equals(object obj) {
      UseAbilityAction other = obj as UseAbilityAction;
      if (other == null) return false;
      if (hasTargetId != other.hasTargetId || (hasTargetId && !targetId_.Equals(other.targetId_))) return false;
      if (!object.Equals(targetPos_, other.targetPos_)) return false;
      if (abilityId_ != other.abilityId_) return false;
      return true;
    }

    /// <summary>
    /// The position is printed only when non-null, matching HasTargetPos.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("targetId", hasTargetId, targetId_, writer);
      PrintField("targetPos", targetPos_ != null, targetPos_, writer);
      PrintField("abilityId", true, abilityId_, writer);
    }
  }
}
