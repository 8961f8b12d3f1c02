/*
 * Defines read-only message types for ability activation triggers, ability references, target
 * settings and stop triggers, each readable from and writable to the protocol-buffer wire format.
 * Each type is filled in one of two ways: a constructor that takes nullable optional values, or a
 * constructor that reads tags from a coded input stream until it runs out. Both set a presence
 * flag next to each optional field. WriteTo emits fields in field-number order and skips unset
 * optional ones, and CalcSerializedSize repeats those same choices to count bytes. Each type keeps
 * a static default instance, and its static constructor also reads Abilities.Descriptor, which
 * runs that type's static initialization.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  
  #region Messages
  /// <summary>
  /// Describes when an ability activates. It holds an activate type that is always present, a list
  /// of ability ids, and seven optional fields, each paired with a has-flag that records whether a
  /// value was supplied or read.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ActivateAbilityTrigger : pb::GeneratedMessageLite<ActivateAbilityTrigger> {
    private static readonly ActivateAbilityTrigger defaultInstance;
    
    /// <summary>
    /// Field 1 has no presence flag, so it is always compared, printed and written, even when it
    /// holds its default value.
    /// </summary>
    private readonly ActivateType activateType_;
    /// <summary>
    /// Field 2. The constructors substitute a shared empty collection when no list is given, or
    /// when the parse loop finishes without reading one.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> abilityIds_;
    private readonly bool hasType;
    private readonly global::Sh.Settings.Ability.Types.Type type_;
    private readonly bool hasSelf;
    private readonly bool self_;
    private readonly bool hasTeam;
    private readonly global::Sh.Settings.TargetTypeTeam team_;

    private readonly bool hasMinDependedValue;
    private readonly int minDependedValue_;

    private readonly bool hasPlayer;
    private readonly bool player_;
    private readonly bool hasUnitCount;
    /// <summary>
    /// The initializers here and on unitCountComparer_ give the values seen when the field is
    /// absent, 0 and EQUAL, whether the instance was built from nullable arguments or parsed.
    /// </summary>
    private readonly int unitCount_ = 0;
    private readonly bool hasUnitCountComparer;
    private readonly global::Sh.Settings.CompareType unitCountComparer_ = global::Sh.Settings.CompareType.EQUAL;
    /// <summary>
    /// Leaves every optional flag false and points the id list at the cached empty collection.
    /// </summary>
    private ActivateAbilityTrigger() {
      abilityIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    /// <summary>
    /// Each non-null argument sets its field and flag; a null argument leaves the flag false and
    /// the field at its initializer or type default. For example, passing null for _unitCount and
    /// _unitCountComparer gives UnitCount 0 and UnitCountComparer EQUAL, with both Has flags false.
    /// </summary>
    public ActivateAbilityTrigger(ActivateType _activateType, scg::IList<int> _abilityIds, global::System.Nullable<global::Sh.Settings.Ability.Types.Type> _type, global::System.Nullable<bool> _self, global::System.Nullable<global::Sh.Settings.TargetTypeTeam> _team, global::System.Nullable<int> _minDependedValue, global::System.Nullable<bool> _player, global::System.Nullable<int> _unitCount, global::System.Nullable<global::Sh.Settings.CompareType> _unitCountComparer) {
      activateType_ = _activateType;
      // Wraps the caller's list without copying it, so later edits to that list show through this
      // message; a null list maps to the cached empty collection.
      abilityIds_ = _abilityIds != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_abilityIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      if (_type != null) {
        type_ = _type.Value;
        hasType = true;
      }
      if (_self != null) {
        self_ = _self.Value;
        hasSelf = true;
      }
      if (_team != null) {
        team_ = _team.Value;
        hasTeam = true;
      }
      if (_minDependedValue != null) {
        minDependedValue_ = _minDependedValue.Value;
        hasMinDependedValue = true;
      }
      if (_player != null) {
        player_ = _player.Value;
        hasPlayer = true;
      }
      if (_unitCount != null) {
        unitCount_ = _unitCount.Value;
        hasUnitCount = true;
      }
      if (_unitCountComparer != null) {
        unitCountComparer_ = _unitCountComparer.Value;
        hasUnitCountComparer = true;
      }
    }

    /// <summary>
    /// Reads tags until the stream has no more. Each tag packs the field number and wire type as
    /// field * 8 + wire type, so 8 is field 1 as a varint, 24 is field 3 and 72 is field 9.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActivateAbilityTrigger(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is not a valid field key, so the parse stops with an exception.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            // An end-group tag ends this message at once; fields not yet read keep their
            // initializer or default values.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any tag not matched below goes to ParseUnknownField along with the extension
            // registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8: {
            // Reads into the readonly field by reference, which C# permits inside a constructor;
            // no flag is set because field 1 has none.
            input.ReadEnum(ref activateType_);
            break;
          }
          // Field 2 arrives as tag 16 (varint wire type) or tag 18 (length-delimited wire type),
          // and both cases hand that tag to ReadInt32Array.
          case 16:
          case 18: {
            abilityIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 24: {
            // The flag is set only when ReadEnum returns true; otherwise HasType stays false. Tags
            // 40 and 72 follow the same rule.
            if (input.ReadEnum(ref type_)) {
              hasType = true;
            }
            break;
          }
          case 32: {
            // The flag takes ReadBool's return value directly, the same pattern used for every
            // optional bool and int32 field in this loop.
            hasSelf = input.ReadBool(out self_);
            break;
          }
          case 40: {
            if (input.ReadEnum(ref team_)) {
              hasTeam = true;
            }
            break;
          }
          case 48: {
            hasMinDependedValue = input.ReadInt32(out minDependedValue_);
            break;
          }
          case 56: {
            hasPlayer = input.ReadBool(out player_);
            break;
          }
          case 64: {
            hasUnitCount = input.ReadInt32(out unitCount_);
            break;
          }
          case 72: {
            if (input.ReadEnum(ref unitCountComparer_)) {
              hasUnitCountComparer = true;
            }
            break;
          }
        }
      }
      // Substitutes the shared empty collection when the loop read no field 2, so AbilityIdsList
      // returns a collection after a full parse.
      if (abilityIds_ == null) {
        abilityIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    /// <summary>
    /// Builds the default with every optional argument supplied. As a result the default instance
    /// reports HasType, HasSelf, HasTeam, HasMinDependedValue, HasPlayer, HasUnitCount and
    /// HasUnitCountComparer as true, and writes those fields.
    /// </summary>
    static ActivateAbilityTrigger() {
      defaultInstance = new ActivateAbilityTrigger(global::Sh.Settings.ActivateType.DEFAULT_ACTIVATE, null, global::Sh.Settings.Ability.Types.Type.DEFAULT_ATTACK, false, global::Sh.Settings.TargetTypeTeam.NO_TEAM, 0, false, 0, global::Sh.Settings.CompareType.EQUAL);
      // Reading Abilities.Descriptor triggers that type's static initialization; the comparison
      // result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Returns a fresh instance parsed from the stream, so an existing instance such as
    /// DefaultInstance can be used to parse others.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ActivateAbilityTrigger(input, extensionRegistry);
    }
    
    public static ActivateAbilityTrigger DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    public override ActivateAbilityTrigger DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return DefaultInstance; }
    }
    
    #region Properties
    public ActivateType ActivateType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return activateType_; }
    }
    
    /// <summary>
    /// Reads Count with no null check, so it relies on the constructors' empty-collection fallback.
    /// </summary>
    public bool AbilityIdsNullOrEmpty {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return abilityIds_.Count == 0; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> AbilityIdsList {
      get { return abilityIds_; }
    }
    
    public bool HasType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasType; }
    }
    public global::Sh.Settings.Ability.Types.Type Type {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return type_; }
    }
    
    public bool HasSelf {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasSelf; }
    }
    public bool Self {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return self_; }
    }
    
    public bool HasTeam {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasTeam; }
    }
    public global::Sh.Settings.TargetTypeTeam Team {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return team_; }
    }
    
    public bool HasMinDependedValue {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasMinDependedValue; }
    }
    public int MinDependedValue {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return minDependedValue_; }
    }
    
    public bool HasPlayer {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasPlayer; }
    }
    public bool Player {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return player_; }
    }
    
    public bool HasUnitCount {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasUnitCount; }
    }
    public int UnitCount {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return unitCount_; }
    }
    
    public bool HasUnitCountComparer {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasUnitCountComparer; }
    }
    public global::Sh.Settings.CompareType UnitCountComparer {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return unitCountComparer_; }
    }
    #endregion
    
    /// <summary>
    /// Writes fields in ascending number order: field 1 always, field 2 only when it has elements,
    /// and fields 3 to 9 only when their flags are set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) activateType_, activateType_);
      // A null or empty list writes nothing for field 2.
      if (abilityIds_ != null && abilityIds_.Count > 0) {
        output.WriteInt32Array(2, abilityIds_);
      }
      if (hasType) {
        output.WriteEnum(3, (int) type_, type_);
      }
      if (hasSelf) {
        output.WriteBool(4, self_);
      }
      if (hasTeam) {
        output.WriteEnum(5, (int) team_, team_);
      }
      if (hasMinDependedValue) {
        output.WriteInt32(6, minDependedValue_);
      }
      if (hasPlayer) {
        output.WriteBool(7, player_);
      }
      if (hasUnitCount) {
        output.WriteInt32(8, unitCount_);
      }
      if (hasUnitCountComparer) {
        output.WriteEnum(9, (int) unitCountComparer_, unitCountComparer_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Must make the same include-or-skip choice as WriteTo for each field, or the reported size
    /// will not match the bytes written.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) ActivateType);
      {
        int dataSize = 0;
        foreach (int element in AbilityIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += abilityIds_.Count;
      }
      if (hasType) {
        size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Type);
      }
      if (hasSelf) {
        size += pb::CodedOutputStream.ComputeBoolSize(4, self_);
      }
      if (hasTeam) {
        size += pb::CodedOutputStream.ComputeEnumSize(5, (int) Team);
      }
      if (hasMinDependedValue) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, minDependedValue_);
      }
      if (hasPlayer) {
        size += pb::CodedOutputStream.ComputeBoolSize(7, player_);
      }
      if (hasUnitCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, unitCount_);
      }
      if (hasUnitCountComparer) {
        size += pb::CodedOutputStream.ComputeEnumSize(9, (int) UnitCountComparer);
      }
      return size;
    }

    /// <summary>
    /// Returns the same constant for every instance, which keeps hash codes equal for any pair that
    /// Equals reports equal.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Always compares activateType_, but compares each optional field only when it is set; a value
    /// held in an unset field is ignored. Two instances that differ only in unset fields are
    /// therefore equal.
    /// </summary>
    public override bool Equals(object obj) {
      ActivateAbilityTrigger other = obj as ActivateAbilityTrigger;
      if (other == null) return false;
      if (activateType_ != other.activateType_) return false;
      // Identical list references skip the element loop; otherwise the lengths must match and then
      // each element in order.
      if (abilityIds_ != other.abilityIds_) {
        if (abilityIds_.Count != other.abilityIds_.Count) return false;
        for (int ix = 0; ix < abilityIds_.Count; ix++) {
          if (!abilityIds_[ix].Equals(other.abilityIds_[ix])) return false;
        }
      }
      if (hasType != other.hasType || (hasType && !type_.Equals(other.type_))) return false;
      if (hasSelf != other.hasSelf || (hasSelf && !self_.Equals(other.self_))) return false;
      if (hasTeam != other.hasTeam || (hasTeam && !team_.Equals(other.team_))) return false;
      if (hasMinDependedValue != other.hasMinDependedValue || (hasMinDependedValue && !minDependedValue_.Equals(other.minDependedValue_))) return false;
      if (hasPlayer != other.hasPlayer || (hasPlayer && !player_.Equals(other.player_))) return false;
      if (hasUnitCount != other.hasUnitCount || (hasUnitCount && !unitCount_.Equals(other.unitCount_))) return false;
      if (hasUnitCountComparer != other.hasUnitCountComparer || (hasUnitCountComparer && !unitCountComparer_.Equals(other.unitCountComparer_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes true as the presence argument for activateType, which has no flag, and each field's
    /// own flag for the others.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("activateType", true, activateType_, writer);
      PrintField("abilityIds", abilityIds_, writer);
      PrintField("type", hasType, type_, writer);
      PrintField("self", hasSelf, self_, writer);
      PrintField("team", hasTeam, team_, writer);
      PrintField("minDependedValue", hasMinDependedValue, minDependedValue_, writer);
      PrintField("player", hasPlayer, player_, writer);
      PrintField("unitCount", hasUnitCount, unitCount_, writer);
      PrintField("unitCountComparer", hasUnitCountComparer, unitCountComparer_, writer);
    }
  }

  /// <summary>
  /// References an ability by an id that is always present and an optional grade whose unset value
  /// is 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityRef : pb::GeneratedMessageLite<AbilityRef> {
    private static readonly AbilityRef defaultInstance;
    
    private readonly int id_;
    private readonly bool hasGrade;
    /// <summary>
    /// The initializer 1 is the grade seen when the field is absent, both after the nullable
    /// constructor receives null and after parsing a stream with no tag 16.
    /// </summary>
    private readonly int grade_ = 1;
    private AbilityRef() {
    }
    public AbilityRef(int _id, global::System.Nullable<int> _grade) {
      id_ = _id;
      if (_grade != null) {
        grade_ = _grade.Value;
        hasGrade = true;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AbilityRef(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8: {
            // Id has no flag, so the read's return value is not used.
            input.ReadInt32(out id_);
            break;
          }
          case 16: {
            hasGrade = input.ReadInt32(out grade_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static AbilityRef() {
      // Passes grade 1 explicitly, so the default instance has HasGrade true and writes field 2.
      // An instance built with a null grade also reports Grade 1 but has HasGrade false, and
      // Equals treats the two as different.
      defaultInstance = new AbilityRef(0, 1);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityRef(input, extensionRegistry);
    }
    
    public static AbilityRef DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    public override AbilityRef DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return DefaultInstance; }
    }
    
    #region Properties
    public int Id {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return id_; }
    }
    
    public bool HasGrade {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasGrade; }
    }
    public int Grade {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return grade_; }
    }
    #endregion
    
    /// <summary>
    /// Field 1 is always written, even when the id is 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (hasGrade) {
        output.WriteInt32(2, grade_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (hasGrade) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, grade_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      AbilityRef other = obj as AbilityRef;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (hasGrade != other.hasGrade || (hasGrade && !grade_.Equals(other.grade_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("grade", hasGrade, grade_, writer);
    }
  }
  
  /// <summary>
  /// Holds targeting options: four fields that are always present (self, type, team and grade), an
  /// optional weapon role with a flag, and an optional nested Pair position whose presence is
  /// simply a non-null reference.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TargetSettings : pb::GeneratedMessageLite<TargetSettings> {
    private static readonly TargetSettings defaultInstance;
    
    private readonly bool self_;
    private readonly global::Sh.Settings.TargetType type_;
    private readonly global::Sh.Settings.TargetTypeTeam team_;
    private readonly global::Sh.Settings.TargetTypeGrade typeGrade_;
    private readonly bool hasWeaponRole;
    private readonly global::Sh.Settings.WeaponRole weaponRole_;
    /// <summary>
    /// Has no separate flag; null means absent, which HasPos, WriteTo, CalcSerializedSize, Equals
    /// and PrintTo all test.
    /// </summary>
    private readonly global::Sh.Settings.Pair pos_;
    private TargetSettings() {
    }
    /// <summary>
    /// Only the weapon role is nullable; pass null for _pos to leave the position unset.
    /// </summary>
    public TargetSettings(bool _self, global::Sh.Settings.TargetType _type, global::Sh.Settings.TargetTypeTeam _team, global::Sh.Settings.TargetTypeGrade _typeGrade, global::System.Nullable<global::Sh.Settings.WeaponRole> _weaponRole, global::Sh.Settings.Pair _pos) {
      self_ = _self;
      type_ = _type;
      team_ = _team;
      typeGrade_ = _typeGrade;
      if (_weaponRole != null) {
        weaponRole_ = _weaponRole.Value;
        hasWeaponRole = true;
      }
      pos_ = _pos;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TargetSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8: {
            input.ReadBool(out self_);
            break;
          }
          case 16: {
            input.ReadEnum(ref type_);
            break;
          }
          case 24: {
            input.ReadEnum(ref team_);
            break;
          }
          case 32: {
            input.ReadEnum(ref typeGrade_);
            break;
          }
          case 40: {
            if (input.ReadEnum(ref weaponRole_)) {
              hasWeaponRole = true;
            }
            break;
          }
          // Tag 50 is field 6 with the length-delimited wire type; the nested message is read
          // using Pair's default instance and the same extension registry.
          case 50: {
            pos_ = input.ReadMessage<global::Sh.Settings.Pair>(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static TargetSettings() {
      // Supplies UNKNOWN_ROLE as the weapon role, so the default instance has HasWeaponRole true,
      // and null as the position, so HasPos is false.
      defaultInstance = new TargetSettings(false, global::Sh.Settings.TargetType.NO_TARGET, global::Sh.Settings.TargetTypeTeam.NO_TEAM, global::Sh.Settings.TargetTypeGrade.NO_GRADE, global::Sh.Settings.WeaponRole.UNKNOWN_ROLE, null);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TargetSettings(input, extensionRegistry);
    }
    
    public static TargetSettings DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    public override TargetSettings DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return DefaultInstance; }
    }
    
    #region Properties
    public bool Self {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return self_; }
    }
    public global::Sh.Settings.TargetType Type {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return type_; }
    }
    public global::Sh.Settings.TargetTypeTeam Team {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return team_; }
    }
    public global::Sh.Settings.TargetTypeGrade TypeGrade {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return typeGrade_; }
    }
    
    public bool HasWeaponRole {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasWeaponRole; }
    }
    public global::Sh.Settings.WeaponRole WeaponRole {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return weaponRole_; }
    }
    
    public bool HasPos {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return pos_ != null; }
    }
    public global::Sh.Settings.Pair Pos {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return pos_; }
    }
    #endregion
    
    /// <summary>
    /// Fields 1 to 4 are written even when they hold zero or default values; field 5 depends on its
    /// flag and field 6 on pos_ being non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteBool(1, self_);
      output.WriteEnum(2, (int) type_, type_);
      output.WriteEnum(3, (int) team_, team_);
      output.WriteEnum(4, (int) typeGrade_, typeGrade_);
      if (hasWeaponRole) {
        output.WriteEnum(5, (int) weaponRole_, weaponRole_);
      }
      if (pos_ != null) {
        output.WriteMessage(6, pos_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeBoolSize(1, self_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Type);
      size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Team);
      size += pb::CodedOutputStream.ComputeEnumSize(4, (int) TypeGrade);
      if (hasWeaponRole) {
        size += pb::CodedOutputStream.ComputeEnumSize(5, (int) WeaponRole);
      }
      if (pos_ != null) {
        // ComputeMessageSize counts the nested Pair's own size together with its tag and length
        // prefix.
        size += pb::CodedOutputStream.ComputeMessageSize(6, pos_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TargetSettings other = obj as TargetSettings;
      if (other == null) return false;
      if (self_ != other.self_) return false;
      if (type_ != other.type_) return false;
      if (team_ != other.team_) return false;
      if (typeGrade_ != other.typeGrade_) return false;
      if (hasWeaponRole != other.hasWeaponRole || (hasWeaponRole && !weaponRole_.Equals(other.weaponRole_))) return false;
      // Both positions must be present or both absent; when both are present, Pair.Equals decides.
      if ((pos_ != null) != (other.pos_ != null)) return false;
      if (pos_ != null && !pos_.Equals(other.pos_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("self", true, self_, writer);
      PrintField("type", true, type_, writer);
      PrintField("team", true, team_, writer);
      PrintField("typeGrade", true, typeGrade_, writer);
      PrintField("weaponRole", hasWeaponRole, weaponRole_, writer);
      PrintField("pos", pos_ != null, pos_, writer);
    }
  }
  
  /// <summary>
  /// Describes when an ability stops: a stop type that is always present and an optional count
  /// whose unset value is 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityStopTrigger : pb::GeneratedMessageLite<AbilityStopTrigger> {
    private static readonly AbilityStopTrigger defaultInstance;
    
    private readonly global::Sh.Settings.AbilityStopType type_;
    private readonly bool hasCount;
    private readonly int count_ = 0;
    private AbilityStopTrigger() {}

    public AbilityStopTrigger(AbilityStopType _type, global::System.Nullable<int> _count) {
      type_ = _type;
      if (_count != null) {
        count_ = _count.Value;
        hasCount = true;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AbilityStopTrigger(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          case 16: {
            // Sets both the count and its flag from the read; a stream without tag 16 leaves Count
            // at its initializer 0 and HasCount false.
            hasCount = input.ReadInt32(out count_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static AbilityStopTrigger() {
      // Passes count 0 explicitly, so the default instance has HasCount true. An instance built
      // with a null count also reports Count 0 but has HasCount false, and Equals and WriteTo tell
      // these two apart.
      defaultInstance = new AbilityStopTrigger(global::Sh.Settings.AbilityStopType.APPLY_DEFAULT_ATTACK, 0);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityStopTrigger(input, extensionRegistry);
    }
    
    public static AbilityStopTrigger DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    public override AbilityStopTrigger DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return DefaultInstance; }
    }
    
    #region Properties
    public AbilityStopType Type {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return type_; }
    }
    
    public bool HasCount {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return hasCount; }
    }
    public int Count {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return count_; }
    }
    #endregion
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
      if (hasCount) {
        output.WriteInt32(2, count_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      if (hasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, count_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      AbilityStopTrigger other = obj as AbilityStopTrigger;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      if (hasCount != other.hasCount || (hasCount && !count_.Equals(other.count_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("count", hasCount, count_, writer);
    }
  }
  #endregion
}
#endregion Designer generated code
