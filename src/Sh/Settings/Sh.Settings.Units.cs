/*
 * Defines four immutable protocol-buffer lite messages about unit stats: a stat's description with
 * display text and optional limits, a stat paired with a value, a stat paired with a coefficient,
 * and a stat modifier with an optional relative flag. Each class is built either from explicit
 * values or by reading tagged fields from an ICodedInputStream. WriteTo writes the same field
 * numbers back, and CalcSerializedSize gives the matching byte count. Optional fields carry a
 * separate has-flag that decides whether they are written, sized, compared and printed. All fields
 * are readonly, so an instance never changes once its constructor returns.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitStatDescription : pb::GeneratedMessageLite<UnitStatDescription> {
    /// <summary>
    /// Shared empty instance with an unknown stat, a zero minimum, null strings and every optional
    /// has-flag false; DefaultInstance and DefaultInstanceForType return it.
    /// </summary>
    private static readonly UnitStatDescription defaultInstance = new UnitStatDescription(UnitStat.UNKNOWN_UNIT_STAT, null, 0F, null, null, null, null, null);

    /// <summary>
    /// Reads Proto.Unit.Descriptor only to touch that type, so its static initialization runs
    /// before this class is used; the comparison result is discarded.
    /// </summary>
    static UnitStatDescription() {
      object.ReferenceEquals(Proto.Unit.Descriptor, null);
    }

    private UnitStatDescription() {}

    /// <summary>
    /// Argument order differs from field-number order: minValue is third here but is field 4, and
    /// hasCurrent is field 3. A null for hasCurrent, maxValue or scale leaves that value at its
    /// default and its has-flag false, so the field is then neither written nor compared. Strings
    /// are stored as given, including null.
    /// </summary>
    public UnitStatDescription(UnitStat _type, string _name, float _minValue, bool? _hasCurrent, float? _maxValue, string _icon, int? _scale, string _description) {
      type_ = _type;
      name_ = _name;
      if (_hasCurrent != null) {
        hasCurrent_ = _hasCurrent.Value;
        hasHasCurrent = true;
      }
      minValue_ = _minValue;
      if (_maxValue != null) {
        maxValue_ = _maxValue.Value;
        hasMaxValue = true;
      }
      icon_ = _icon;
      if (_scale != null) {
        scale_ = _scale.Value;
        hasScale = true;
      }
      description_ = _description;
    }

    /// <summary>
    /// Reads tags until the stream ends or an end-group tag appears. Each tag is the field number
    /// shifted left three bits plus the wire type, so 8 is field 1 as a varint and 18 is field 2
    /// length-delimited. Fields never seen keep their defaults, a repeated field keeps the last
    /// value read, and unknown tags go to ParseUnknownField.
    /// </summary>
    public UnitStatDescription(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch (tag) {
        case 0: {
          // Tag 0 is not a valid field key, so parsing stops with an exception.
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          // An end-group tag ends this message when it is nested as a group, so parsing returns
          // without reading further.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 8: {
            input.ReadEnum<UnitStat>(ref type_);
            break;
          }
        case 18: {
            input.ReadString(out name_);
            break;
          }
        case 24: {
            // The has-flag takes the read's return value, so presence is recorded only when the
            // read reports success; maxValue and scale follow the same pattern.
            hasHasCurrent = input.ReadBool(out hasCurrent_);
            break;
          }
        // 4 << 3 | 5 = 37: field 4 with wire type 5, a fixed four-byte float.
        case 37: {
            input.ReadFloat(out minValue_);
            break;
          }
        case 45: {
            hasMaxValue = input.ReadFloat(out maxValue_);
            break;
          }
        case 50: {
            input.ReadString(out icon_);
            break;
          }
        case 56: {
            hasScale = input.ReadInt32(out scale_);
            break;
          }
        case 66: {
            input.ReadString(out description_);
            break;
          }
      }
    }
    input.CheckLastTagZero();
    }


    public static UnitStatDescription DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitStatDescription DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Lets the library build a new instance from a stream through the default instance, using the
    /// parsing constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitStatDescription(input, extensionRegistry);
    }

    private readonly UnitStat type_;

    public UnitStat Type {
      get { return type_; }
    }

    private readonly string name_;

    public string Name {
      get { return name_; }
    }

    /// <summary>
    /// Presence flag for the hasCurrent field; when false, hasCurrent_ stays false and WriteTo,
    /// CalcSerializedSize, Equals and PrintTo skip it.
    /// </summary>
    private readonly bool hasHasCurrent;

    public bool HasHasCurrent {
      get { return hasHasCurrent; }
    }

    private readonly bool hasCurrent_;

    public bool HasCurrent {
      get { return hasCurrent_; }
    }

    private readonly float minValue_;

    /// <summary>
    /// Always treated as present: there is no has-flag, so a zero minimum is still written.
    /// </summary>
    public float MinValue {
      get { return minValue_; }
    }

    private readonly bool hasMaxValue;

    public bool HasMaxValue {
      get { return hasMaxValue; }
    }

    private readonly float maxValue_;

    public float MaxValue {
      get { return maxValue_; }
    }

    private readonly string icon_;

    public string Icon {
      get { return icon_; }
    }

    private readonly bool hasScale;

    public bool HasScale {
      get { return hasScale; }
    }

    private readonly int scale_;

    public int Scale {
      get { return scale_; }
    }

    private readonly string description_;

    public string Description {
      get { return description_; }
    }

    /// <summary>
    /// Writes fields in field-number order. Fields 1, 2, 4, 6 and 8 are always emitted, while 3, 5
    /// and 7 appear only when their has-flag is set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteEnum(1, (int) type_, type_);
      output.WriteString(2, name_);
      if (hasHasCurrent) {
      output.WriteBool(3, hasCurrent_);
      }
      output.WriteFloat(4, minValue_);
      if (hasMaxValue) {
      output.WriteFloat(5, maxValue_);
      }
      output.WriteString(6, icon_);
      if (hasScale) {
      output.WriteInt32(7, scale_);
      }
      output.WriteString(8, description_);
    }
    

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums tag and payload sizes for exactly the fields WriteTo emits. Each float field costs five
    /// bytes, one for the tag and four for the value. Scale 3 in field 7 adds two bytes, one tag
    /// byte and one varint byte. The total is recomputed on every SerializedSize read.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;

      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeStringSize(2, Name);
      if (hasHasCurrent) {
      size += pb::CodedOutputStream.ComputeBoolSize(3, HasCurrent);
      }
      size += pb::CodedOutputStream.ComputeFloatSize(4, MinValue);
      if (hasMaxValue) {
      size += pb::CodedOutputStream.ComputeFloatSize(5, MaxValue);
      }
      size += pb::CodedOutputStream.ComputeStringSize(6, Icon);
      if (hasScale) {
      size += pb::CodedOutputStream.ComputeInt32Size(7, Scale);
      }
      size += pb::CodedOutputStream.ComputeStringSize(8, Description);
      return size;
    }

    /// <summary>
    /// Every instance returns 0, so instances that Equals treats as equal always share a hash code.
    /// A hashed collection must therefore rely on Equals alone to tell instances apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field, and an optional field counts only when both sides have it. Two
    /// instances that both lack maxValue are equal whatever maxValue_ holds. minValue uses !=,
    /// where NaN never equals NaN, while the optional floats use float.Equals, where NaN equals
    /// NaN. Strings compare by value.
    /// </summary>
    public override bool Equals(object obj) {
      UnitStatDescription other = obj as UnitStatDescription;
      if (other == null) {
        return false;
      }
      if (type_ != other.type_) return false;
      if (name_ != other.name_) return false;
      if (hasHasCurrent != other.hasHasCurrent || 
        hasHasCurrent && !hasCurrent_.Equals(other.hasCurrent_)) return false;
      if (minValue_ != other.minValue_) return false;
      if (hasMaxValue != other.hasMaxValue || 
        hasMaxValue && !maxValue_.Equals(other.maxValue_)) return false;
      if (icon_ != other.icon_) return false;
      if (hasScale != other.hasScale || 
        hasScale && !scale_.Equals(other.scale_)) return false;
      if (description_ != other.description_) return false;
      return true;
    }

    /// <summary>
    /// The second argument is true for the always-present fields and the has-flag for the optional
    /// ones, matching the set of fields WriteTo emits.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("name", true, name_, writer);
      PrintField("hasCurrent", hasHasCurrent, hasCurrent_, writer);
      PrintField("minValue", true, minValue_, writer);
      PrintField("maxValue", hasMaxValue, maxValue_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("scale", hasScale, scale_, writer);
      PrintField("description", true, description_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitStatValue : pb::GeneratedMessageLite<UnitStatValue> {
    /// <summary>
    /// Default pairs the unknown stat with value 0; both fields count as present.
    /// </summary>
    private static readonly UnitStatValue defaultInstance = new UnitStatValue(UnitStat.UNKNOWN_UNIT_STAT, 0F);

    static UnitStatValue() {
      object.ReferenceEquals(Proto.Unit.Descriptor, null);
    }

    private UnitStatValue() {}

    /// <summary>
    /// Neither field has a has-flag, so a zero value is still written.
    /// </summary>
    public UnitStatValue(UnitStat _type, float _value) {
      type_ = _type;
      value_ = _value;
    }

    /// <summary>
    /// Recognizes only tag 8, field 1 as a varint enum, and tag 21, field 2 as a fixed four-byte
    /// float (2 &lt;&lt; 3 | 5). Any other nonzero tag that is not an end group goes to
    /// ParseUnknownField.
    /// </summary>
    public UnitStatValue(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum<UnitStat>(ref type_);
            break;
          }
        case 21: {
            input.ReadFloat(out value_);
            break;
          }
      }
    }
    input.CheckLastTagZero();
    }


    public static UnitStatValue DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitStatValue DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitStatValue(input, extensionRegistry);
    }

    private readonly UnitStat type_;

    public UnitStat Type {
      get { return type_; }
    }

    private readonly float value_;

    public float Value {
      get { return value_; }
    }

    /// <summary>
    /// Always writes both fields, so the output is the enum's tag and varint followed by five bytes
    /// for the float.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteEnum(1, (int) type_, type_);
      output.WriteFloat(2, value_);
    }
    

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// For a stat enum value below 128 the total is 7 bytes. Field 1 takes one tag byte and a
    /// one-byte varint, and field 2 takes one tag byte and four bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;

      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeFloatSize(2, Value);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Uses != on the float, so an instance whose value is NaN is not equal even to itself.
    /// </summary>
    public override bool Equals(object obj) {
      UnitStatValue other = obj as UnitStatValue;
      if (other == null) {
        return false;
      }
      if (type_ != other.type_) return false;
      if (value_ != other.value_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("value", true, value_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitStatInfluence : pb::GeneratedMessageLite<UnitStatInfluence> {
    /// <summary>
    /// Same layout as UnitStatValue, with the second field named coefficient instead of value.
    /// </summary>
    private static readonly UnitStatInfluence defaultInstance = new UnitStatInfluence(UnitStat.UNKNOWN_UNIT_STAT, 0F);

    static UnitStatInfluence() {
      object.ReferenceEquals(Proto.Unit.Descriptor, null);
    }

    private UnitStatInfluence() {}

    public UnitStatInfluence(UnitStat _stat, float _coefficient) {
      stat_ = _stat;
      coefficient_ = _coefficient;
    }

    /// <summary>
    /// Reads tag 8 as the enum and tag 21 as the float, exactly as UnitStatValue does, so bytes
    /// written by one class parse as the other.
    /// </summary>
    public UnitStatInfluence(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum<UnitStat>(ref stat_);
            break;
          }
        case 21: {
            input.ReadFloat(out coefficient_);
            break;
          }
      }
    }
    input.CheckLastTagZero();
    }


    public static UnitStatInfluence DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitStatInfluence DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitStatInfluence(input, extensionRegistry);
    }

    private readonly UnitStat stat_;

    public UnitStat Stat {
      get { return stat_; }
    }

    private readonly float coefficient_;

    public float Coefficient {
      get { return coefficient_; }
    }

    /// <summary>
    /// Both fields are always written; a zero coefficient still costs five bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteEnum(1, (int) stat_, stat_);
      output.WriteFloat(2, coefficient_);
    }
    

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;

      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Stat);
      size += pb::CodedOutputStream.ComputeFloatSize(2, Coefficient);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares floats exactly, so coefficients that differ only by rounding make instances
    /// unequal.
    /// </summary>
    public override bool Equals(object obj) {
      UnitStatInfluence other = obj as UnitStatInfluence;
      if (other == null) {
        return false;
      }
      if (stat_ != other.stat_) return false;
      if (coefficient_ != other.coefficient_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("stat", true, stat_, writer);
      PrintField("coefficient", true, coefficient_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitStatModifier : pb::GeneratedMessageLite<UnitStatModifier> {
    /// <summary>
    /// The default passes false for isRelative, and false is not null. The default instance
    /// therefore has the relative flag present with value false. It does not equal a modifier built
    /// with that argument omitted.
    /// </summary>
    private static readonly UnitStatModifier defaultInstance = new UnitStatModifier(UnitStat.UNKNOWN_UNIT_STAT, 0F, false);

    static UnitStatModifier() {
      object.ReferenceEquals(Proto.Unit.Descriptor, null);
    }

    private UnitStatModifier() {}

    /// <summary>
    /// Omitting isRelative leaves the has-flag false, so field 4 is not written. Passing false sets
    /// the flag, and field 4 is written with value false.
    /// </summary>
    public UnitStatModifier(UnitStat _stat, float _value, bool? _isRelative = null) {
      stat_ = _stat;
      value_ = _value;
      if (_isRelative != null) {
        isRelative_ = _isRelative.Value;
        hasIsRelative = true;
      }
    }

    /// <summary>
    /// Tag 32 is field 4 as a varint (4 &lt;&lt; 3 | 0). No field 3 is read here, so a field 3 in
    /// the input goes to ParseUnknownField.
    /// </summary>
    public UnitStatModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum<UnitStat>(ref stat_);
            break;
          }
        case 21: {
            input.ReadFloat(out value_);
            break;
          }
        case 32: {
            hasIsRelative = input.ReadBool(out isRelative_);
            break;
          }
      }
    }
    input.CheckLastTagZero();
    }


    public static UnitStatModifier DefaultInstance {
      get { return defaultInstance; }
    }

    public override UnitStatModifier DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitStatModifier(input, extensionRegistry);
    }

    private readonly UnitStat stat_;

    public UnitStat Stat {
      get { return stat_; }
    }

    private readonly float value_;

    public float Value {
      get { return value_; }
    }

    private readonly bool hasIsRelative;

    public bool HasIsRelative {
      get { return hasIsRelative; }
    }

    private readonly bool isRelative_;

    public bool IsRelative {
      get { return isRelative_; }
    }

    /// <summary>
    /// Field 4 is written only when present and adds two bytes, one for the tag and one for the
    /// bool.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteEnum(1, (int) stat_, stat_);
      output.WriteFloat(2, value_);
      if (hasIsRelative) {
      output.WriteBool(4, isRelative_);
      }
    }
    

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Mirrors WriteTo: enum and float always, plus two bytes when isRelative is present.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;

      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Stat);
      size += pb::CodedOutputStream.ComputeFloatSize(2, Value);
      if (hasIsRelative) {
      size += pb::CodedOutputStream.ComputeBoolSize(4, IsRelative);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// A modifier with isRelative present and false does not equal one without it, even though
    /// IsRelative reads false on both.
    /// </summary>
    public override bool Equals(object obj) {
      UnitStatModifier other = obj as UnitStatModifier;
      if (other == null) {
        return false;
      }
      if (stat_ != other.stat_) return false;
      if (value_ != other.value_) return false;
      if (hasIsRelative != other.hasIsRelative || 
        hasIsRelative && !isRelative_.Equals(other.isRelative_)) return false;
      return true;
    }

    /// <summary>
    /// isRelative is passed with its has-flag, so presence controls it as in WriteTo.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("stat", true, stat_, writer);
      PrintField("value", true, value_, writer);
      PrintField("isRelative", hasIsRelative, isRelative_, writer);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
