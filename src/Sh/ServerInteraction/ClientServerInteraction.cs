#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetGlobalDebuffAction : pb::GeneratedMessageLite<SetGlobalDebuffAction> {
    private SetGlobalDebuffAction() { }
    /// <summary>
    /// Shared instance returned by DefaultInstance and DefaultInstanceForType, built through the
    /// value constructor with NO_SIDE and a zero multiplier.
    /// </summary>
    private static readonly SetGlobalDebuffAction defaultInstance = new SetGlobalDebuffAction(BattleObject.Types.Side.NO_SIDE, 0F);

    public static pb::GeneratedExtensionLite<BaseAction, global::Sh.ServerInteraction.SetGlobalDebuffAction> Ext;
    public const int ExtFieldNumber = 113;

        private readonly BattleObject.Types.Side debuffedSide_;
        private readonly float multiplier_;

        public SetGlobalDebuffAction(BattleObject.Types.Side _debuffedSide, float _multiplier) {
            debuffedSide_ = _debuffedSide;
            multiplier_ = _multiplier;
        }
        /// <summary>
        /// Reads tags until ReadTag reports no more. A tag packs field number and wire type as
        /// (field &lt;&lt; 3) | type. So 8 is field 1 as a varint, and 21 is field 2 (2 &lt;&lt; 3
        /// = 16) with wire type 5, the fixed 32-bit encoding a float uses. A field seen twice keeps
        /// the last value read. A field never seen keeps its C# default.
        /// </summary>
        public SetGlobalDebuffAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
          // Tag 0 is never a valid field key, so it ends parsing with an exception rather than
          // being treated as a field.
          if(tag == 0) {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
            switch (tag) {
              default: {
                // An end-group tag means this message was read as a nested group, so parsing stops
                // here and control returns to the enclosing reader.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                // Any tag not matched by a case below is passed to ParseUnknownField with the
                // registry, so unrecognised fields do not fail the parse here.
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadEnum(ref debuffedSide_);
                break;
              }
              case 21: {
                input.ReadFloat(out multiplier_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        /// <summary>
        /// Lets a caller holding any instance, such as DefaultInstance, parse a new message of the
        /// same type from a stream.
        /// </summary>
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SetGlobalDebuffAction(input, extensionRegistry);
        }

    public static SetGlobalDebuffAction DefaultInstance {
      get { return defaultInstance; }
    }

    public override SetGlobalDebuffAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public BattleObject.Types.Side DebuffedSide {
      get { return debuffedSide_; }
    }
    public float Multiplier {
      get { return multiplier_; }
    }
    /// <summary>
    /// Reads Battle.Descriptor and discards the comparison, so that Battle's static initialisation
    /// runs before this type is first used.
    /// </summary>
    static SetGlobalDebuffAction() {
      object.ReferenceEquals(Battle.Descriptor, null);
    }
    /// <summary>
    /// Writes both fields on every call, zero values included: field 1 as an enum varint, then
    /// field 2 as a 4-byte float.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) debuffedSide_, debuffedSide_);
      output.WriteFloat(2, multiplier_);
    }
    public override int SerializedSize {
        get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: a side whose integer value is 1 costs one tag byte plus one varint byte, and the
    /// float costs one tag byte plus four. The total is 7.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) DebuffedSide);
      size += pb::CodedOutputStream.ComputeFloatSize(2, multiplier_);
      return size;
    }
    /// <summary>
    /// Returns 0 for every instance. This stays consistent with Equals, since equal messages always
    /// share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field. A null or an object of another type gives false. The multiplier is
    /// compared exactly, with no tolerance.
    /// </summary>
    public override bool Equals(object obj) {
      SetGlobalDebuffAction other = obj as SetGlobalDebuffAction;
      if (other == null) return false;
      if (debuffedSide_ != other.debuffedSide_) return false;
      if (multiplier_ != other.multiplier_) return false;
      return true;
    }

    /// <summary>
    /// Passes true as the presence flag for each field, so both fields always appear in the printed
    /// text.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("debuffedSide", true, debuffedSide_, writer);
      PrintField("multiplier", true, multiplier_, writer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitMaxHealthChangedAction : pb::GeneratedMessageLite<UnitMaxHealthChangedAction> {
    private UnitMaxHealthChangedAction() { }
    /// <summary>
    /// Default instance carries a maxHealth of 0.
    /// </summary>
    private static readonly UnitMaxHealthChangedAction defaultInstance = new UnitMaxHealthChangedAction(0);

    public static pb::GeneratedExtensionLite<BaseAction, global::Sh.ServerInteraction.UnitMaxHealthChangedAction> Ext;
    public const int ExtFieldNumber = 114;

        private readonly int maxHealth_;

        public UnitMaxHealthChangedAction(int _maxHealth) {
            maxHealth_ = _maxHealth;
        }
        /// <summary>
        /// Same tag loop as the other messages, with one known tag: 8, field 1 as a varint, read as
        /// a signed 32-bit integer.
        /// </summary>
        public UnitMaxHealthChangedAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
          if(tag == 0) {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
            switch (tag) {
              default: {
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out maxHealth_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new UnitMaxHealthChangedAction(input, extensionRegistry);
        }

    public static UnitMaxHealthChangedAction DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitMaxHealthChangedAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int MaxHealth {
      get { return maxHealth_; }
    }
    static UnitMaxHealthChangedAction() {
      object.ReferenceEquals(Battle.Descriptor, null);
    }
    /// <summary>
    /// The single field is written whatever its value, so even a zero maxHealth costs two bytes on
    /// the wire.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, maxHealth_);
    }
    public override int SerializedSize {
        get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Under standard protobuf encoding a negative int32 takes a 10-byte varint. So a maxHealth of
    /// -1 costs 11 bytes with its tag, while 100 costs 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, maxHealth_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Equal only when the other object is the same type with the same maxHealth.
    /// </summary>
    public override bool Equals(object obj) {
      UnitMaxHealthChangedAction other = obj as UnitMaxHealthChangedAction;
      if (other == null) return false;
      if (maxHealth_ != other.maxHealth_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("maxHealth", true, maxHealth_, writer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ShowCustomEffectAction : pb::GeneratedMessageLite<ShowCustomEffectAction> {
    private ShowCustomEffectAction() { }
    /// <summary>
    /// Default instance pairs objectId 0 with the CHARGED_ATTACK effect type.
    /// </summary>
    private static readonly ShowCustomEffectAction defaultInstance = new ShowCustomEffectAction(0, global::Sh.Settings.CustomEffectType.CHARGED_ATTACK);

    public static pb::GeneratedExtensionLite<BaseAction, global::Sh.ServerInteraction.ShowCustomEffectAction> Ext;
    public const int ExtFieldNumber = 115;

        private readonly int objectId_;
        private readonly global::Sh.Settings.CustomEffectType type_;

        public ShowCustomEffectAction(int _objectId, global::Sh.Settings.CustomEffectType _type) {
            objectId_ = _objectId;
            type_ = _type;
        }
        /// <summary>
        /// Tag 16 is field 2 with wire type 0 (2 &lt;&lt; 3 | 0), because the enum travels as a
        /// varint, unlike the float field 2 in SetGlobalDebuffAction.
        /// </summary>
        public ShowCustomEffectAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
          if(tag == 0) {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
            switch (tag) {
              default: {
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out objectId_);
                break;
              }
              case 16: {
                input.ReadEnum(ref type_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new ShowCustomEffectAction(input, extensionRegistry);
        }

    public static ShowCustomEffectAction DefaultInstance {
      get { return defaultInstance; }
    }

    public override ShowCustomEffectAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int ObjectId {
      get { return objectId_; }
    }
    public global::Sh.Settings.CustomEffectType Type {
      get { return type_; }
    }
    static ShowCustomEffectAction() {
      object.ReferenceEquals(Battle.Descriptor, null);
    }
    /// <summary>
    /// Writes objectId as field 1 and then the effect type as field 2, cast to its integer for the
    /// varint.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, objectId_);
      output.WriteEnum(2, (int) type_, type_);
    }
    public override int SerializedSize {
        get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: objectId 5 with an effect type whose integer is 0 gives 2 + 2 = 4 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, objectId_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Type);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Both the object id and the effect type must match for two instances to be equal.
    /// </summary>
    public override bool Equals(object obj) {
      ShowCustomEffectAction other = obj as ShowCustomEffectAction;
      if (other == null) return false;
      if (objectId_ != other.objectId_) return false;
      if (type_ != other.type_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("objectId", true, objectId_, writer);
      PrintField("type", true, type_, writer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefenceObject : pb::GeneratedMessageLite<DefenceObject> {
    private DefenceObject() { }
    /// <summary>
    /// Default instance holds id 0 and grade 0.
    /// </summary>
    private static readonly DefenceObject defaultInstance = new DefenceObject(0, 0);

        private readonly int id_;
        private readonly int grade_;

        public DefenceObject(int _id, int _grade) {
            id_ = _id;
            grade_ = _grade;
        }
        /// <summary>
        /// Tags 8 and 16 map to id and grade. A stream holding only tag 8 leaves grade at 0.
        /// </summary>
        public DefenceObject(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
          if(tag == 0) {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
            switch (tag) {
              default: {
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out id_);
                break;
              }
              case 16: {
                input.ReadInt32(out grade_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new DefenceObject(input, extensionRegistry);
        }

    public static DefenceObject DefaultInstance {
      get { return defaultInstance; }
    }

    public override DefenceObject DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int Id {
      get { return id_; }
    }
    public int Grade {
      get { return grade_; }
    }
    static DefenceObject() {
      object.ReferenceEquals(Battle.Descriptor, null);
    }
    /// <summary>
    /// Example: id 3 and grade 2 encode as the bytes 08 03 10 02, four bytes, which matches
    /// CalcSerializedSize.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteInt32(2, grade_);
    }
    public override int SerializedSize {
        get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, grade_);
      return size;
    }
    /// <summary>
    /// Constant hash, as in the other messages. Equality still depends on both fields.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Two defence objects are equal only when id and grade both match.
    /// </summary>
    public override bool Equals(object obj) {
      DefenceObject other = obj as DefenceObject;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (grade_ != other.grade_) return false;
      return true;
    }

    /// <summary>
    /// Prints id and then grade, each marked present, in the same order as WriteTo.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("grade", true, grade_, writer);
    }
  }

  #endregion
}

#endregion Designer generated code
