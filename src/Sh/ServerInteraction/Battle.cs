/*
 * Defines two immutable protocol-buffer-lite messages for battle data: BattleUnit carries a
 * combatant's stats, equipment, appearance and optional identifiers, and Damage carries a damage
 * type, an amount and an optional critical flag. Each message is built either from explicit values
 * or by a constructor that reads an ICodedInputStream tag by tag, and WriteTo turns it back into
 * bytes. CalcSerializedSize picks exactly the fields that WriteTo writes. Fields are readonly and
 * set only in constructors, and each type keeps one static default instance. Optional scalars have
 * a separate has-flag that controls writing, size, equality and printing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Holds wire fields 1 to 17, six of them repeated messages kept as ReadOnlyCollection. Every
  /// constructor that finishes its body leaves these collections non-null, so the NullOrEmpty
  /// properties and Equals read Count without a null check.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleUnit : pb::GeneratedMessageLite<BattleUnit> {
    /// <summary>
    /// Built once in the static constructor and returned by both DefaultInstance and
    /// DefaultInstanceForType; because every field is readonly, one instance can be handed to all
    /// callers.
    /// </summary>
    private static readonly BattleUnit defaultInstance;
    
    /// <summary>
    /// Sets every repeated field to the cached empty collection and leaves scalars at their field
    /// initializers, for example skeleton "man" and scale 0.6, with all has-flags false.
    /// </summary>
    private BattleUnit() {
      baseStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      battleStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEquipmentSlot>();
      defaultItems_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      damageModifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamage>();
      statModifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifier>();
    }

    /// <summary>
    /// Wraps each non-null list in a ReadOnlyCollection, which is a view over the caller's list
    /// rather than a copy, and uses the cached empty collection for null. A nullable argument sets
    /// its has-flag only when it holds a value, while plain arguments such as _skeleton overwrite
    /// the field initializer even when null.
    /// </summary>
    public BattleUnit(Sh.Settings.Sex _sex, string _skeleton, float _skeletonScale, scg::IList<global::Sh.Settings.UnitStatValue> _baseStats, scg::IList<global::Sh.Settings.UnitStatValue> _battleStats, scg::IList<global::Sh.ServerInteraction.UnitEquipmentSlot> _slots, scg::IList<global::Sh.Settings.EquipmentEntry> _defaultItems, string _name, scg::IList<global::Sh.Settings.VariableDamage> _damageModifiers, float? _baseEffectsScale, Sh.Settings.CreatureBehavior _creatureBehavior, string _deathSound, int? _sourceId, scg::IList<global::Sh.Settings.StatValueModifier> _statModifiers, Sh.ServerInteraction.BattleUnit.Types.Type? _type, int? _mobLevel, bool? _nameIsLid) {
      baseStats_ = _baseStats != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_baseStats) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      battleStats_ = _battleStats != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_battleStats) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      slots_ = _slots != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot>(_slots) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEquipmentSlot>();
      defaultItems_ = _defaultItems != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.EquipmentEntry>(_defaultItems) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      sex_ = _sex;
      name_ = _name;
      damageModifiers_ = _damageModifiers != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage>(_damageModifiers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamage>();
      skeleton_ = _skeleton;
      skeletonScale_ = _skeletonScale;
      if (_baseEffectsScale != null) { baseEffectsScale_ = _baseEffectsScale.Value; hasBaseEffectsScale = true; }
      creatureBehavior_ = _creatureBehavior;
      deathSound_ = _deathSound;
      if (_sourceId != null) { sourceId_ = _sourceId.Value; hasSourceId = true; }
      statModifiers_ = _statModifiers != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.StatValueModifier>(_statModifiers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifier>();
      if (_type != null) { type_ = _type.Value; hasType = true; }
      if (_mobLevel != null) { mobLevel_ = _mobLevel.Value; hasMobLevel = true; }
      if (_nameIsLid != null) { nameIsLid_ = _nameIsLid.Value; hasNameIsLid = true; }
    }
    /// <summary>
    /// Reads tags until ReadTag reports no more input. Each tag is the field number shifted left
    /// three bits plus the wire type, so 10 is field 1 length-delimited and 77 is field 9 as a
    /// fixed 32-bit value (9 &lt;&lt; 3 | 5). Fields missing from the stream keep their
    /// initializers: sex MALE, skeleton "man", scale 0.6, effects scale 1 with its flag false.
    /// </summary>
    public BattleUnit(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 cannot encode any field number, so it is rejected as corrupt input.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags for field numbers not listed in this switch go to ParseUnknownField instead of
            // ending the loop.
            ParseUnknownField(input, extensionRegistry, tag);
            continue;
          }
          case 10: {
            // Repeated field 1: the array returned by ReadMessageArray is assigned to the field,
            // and each element is parsed with UnitStatValue.DefaultInstance as its prototype.
            baseStats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
            continue;
          }
          case 18: {
            battleStats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
            continue;
          }
          case 26: {
            slots_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEquipmentSlot>(tag, global::Sh.ServerInteraction.UnitEquipmentSlot.DefaultInstance, extensionRegistry);
            continue;
          }
          case 34: {
            defaultItems_ = input.ReadMessageArray<global::Sh.Settings.EquipmentEntry>(tag, global::Sh.Settings.EquipmentEntry.DefaultInstance, extensionRegistry);
            continue;
          }
          case 40: {
            // Enum field 5, tag 40 (5 << 3 | 0); the return value is ignored, because sex has no
            // presence flag.
            input.ReadEnum(ref sex_);
            continue;
          }
          case 50: {
            input.ReadString(out name_);
            continue;
          }
          case 58: {
            damageModifiers_ = input.ReadMessageArray<global::Sh.Settings.VariableDamage>(tag, global::Sh.Settings.VariableDamage.DefaultInstance, extensionRegistry);
            continue;
          }
          case 66: {
            input.ReadString(out skeleton_);
            continue;
          }
          case 77: {
            // Field 9 discards the read result, so a skeleton scale has no presence flag and is
            // always written back.
            input.ReadFloat(out skeletonScale_);
            continue;
          }
          case 85: {
            // Field 10 as fixed32 (tag 85 = 10 << 3 | 5); here the read result becomes the
            // presence flag.
            hasBaseEffectsScale = input.ReadFloat(out baseEffectsScale_);
            continue;
          }
          case 90: {
            // A single embedded message is assigned directly, so a later occurrence replaces an
            // earlier one rather than merging with it.
            creatureBehavior_ = input.ReadMessage<global::Sh.Settings.CreatureBehavior>(global::Sh.Settings.CreatureBehavior.DefaultInstance, extensionRegistry);
            continue;
          }
          case 98: {
            input.ReadString(out deathSound_);
            continue;
          }
          case 104: {
            hasSourceId = input.ReadInt32(out sourceId_);
            continue;
          }
          case 114: {
            statModifiers_ = input.ReadMessageArray<global::Sh.Settings.StatValueModifier>(tag, global::Sh.Settings.StatValueModifier.DefaultInstance, extensionRegistry);
            continue;
          }
          case 120: {
            // hasType is set only when ReadEnum reports success, so an unreadable value leaves the
            // field marked absent.
            if (input.ReadEnum(ref type_)) {
              hasType = true;
            }
            continue;
          }
          case 128: {
            // Field 16 uses tag 128, which takes two varint bytes on the wire, while fields 1 to
            // 15 fit their tag in one byte.
            hasMobLevel = input.ReadInt32(out mobLevel_);
            continue;
          }
          case 136: {
            hasNameIsLid = input.ReadBool(out nameIsLid_);
            continue;
          }
        }
      }
      
      // Any repeated field not seen in the stream is still null here; the shared empty collection
      // replaces it so Count-based members never meet null.
      if (baseStats_ == null) baseStats_ = pb::ReadOnlyCollectionsCache.Get<Sh.Settings.UnitStatValue>();
      if (battleStats_ == null) battleStats_ = pb::ReadOnlyCollectionsCache.Get<Sh.Settings.UnitStatValue>();
      if (slots_ == null) slots_ = pb::ReadOnlyCollectionsCache.Get<Sh.ServerInteraction.UnitEquipmentSlot>();
      if (defaultItems_ == null) defaultItems_ = pb::ReadOnlyCollectionsCache.Get<Sh.Settings.EquipmentEntry>();
      if (damageModifiers_ == null) damageModifiers_ = pb::ReadOnlyCollectionsCache.Get<Sh.Settings.VariableDamage>();
      if (statModifiers_ == null) statModifiers_ = pb::ReadOnlyCollectionsCache.Get<Sh.Settings.StatValueModifier>();
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The default instance differs from a parsed empty message. It passes null for the skeleton,
    /// which overrides "man". It also marks baseEffectsScale, sourceId, type, mobLevel and
    /// nameIsLid as present, with the values 1, 0, CUSTOM, 0 and false, so WriteTo emits those
    /// fields for it.
    /// </summary>
    static BattleUnit() {
      defaultInstance = new BattleUnit(Sh.Settings.Sex.MALE, null, 0.6F, null, null, null, null, null, null, 1F, null, null, 0, null, Sh.ServerInteraction.BattleUnit.Types.Type.CUSTOM, 0, false);
      // Reads Battle.Descriptor only to trigger that class's static initialization; the result of
      // the comparison is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Values of wire field 15; they are written as their integer values, so the numbers must
      /// stay fixed for encoded data to decode the same way.
      /// </summary>
      public enum Type {
        CUSTOM = 0,
        UNIT = 1,
        MOB = 2,
      }
      
    }
    #endregion

    /// <summary>
    /// Builds a new instance from the stream rather than changing this one; the receiver's own
    /// field values take no part.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Sh.ServerInteraction.BattleUnit(input, extensionRegistry);
    }
    public static Sh.ServerInteraction.BattleUnit DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Sh.ServerInteraction.BattleUnit DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue> baseStats_;
    /// <summary>
    /// True for an empty list; no null check is needed because the constructors always store a
    /// collection.
    /// </summary>
    public bool BaseStatsNullOrEmpty {
      get { return baseStats_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue> BaseStatsList {
      get { return baseStats_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue> battleStats_;
    public bool BattleStatsNullOrEmpty {
      get { return battleStats_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.UnitStatValue> BattleStatsList {
      get { return battleStats_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot> slots_;
    public bool SlotsNullOrEmpty {
      get { return slots_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEquipmentSlot> SlotsList {
      get { return slots_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> defaultItems_;
    public bool DefaultItemsNullOrEmpty {
      get { return defaultItems_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> DefaultItemsList {
      get { return defaultItems_; }
    }

    /// <summary>
    /// This initializer matters only when parsing a stream without field 5; the value-taking
    /// constructor always overwrites it.
    /// </summary>
    private readonly global::Sh.Settings.Sex sex_ = Sh.Settings.Sex.MALE;
    public global::Sh.Settings.Sex Sex {
      get { return sex_; }
    }

    private readonly string name_;
    public string Name {
      get { return name_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage> damageModifiers_;
    public bool DamageModifiersNullOrEmpty {
      get { return damageModifiers_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage> DamageModifiersList {
      get { return damageModifiers_; }
    }

    /// <summary>
    /// "man" is kept only when a parsed stream lacks field 8; the default instance stores null
    /// here.
    /// </summary>
    private readonly string skeleton_ = "man";
    public string Skeleton {
      get { return skeleton_; }
    }

    private readonly float skeletonScale_ = 0.6F;
    public float SkeletonScale {
      get { return skeletonScale_; }
    }

    /// <summary>
    /// Presence flag for field 10. BaseEffectsScale still returns 1 when the flag is false, so
    /// callers need HasBaseEffectsScale to tell an absent value from an explicit 1.
    /// </summary>
    private readonly bool hasBaseEffectsScale;
    private readonly float baseEffectsScale_ = 1F;
    public bool HasBaseEffectsScale {
      get { return hasBaseEffectsScale; }
    }
    public float BaseEffectsScale {
      get { return baseEffectsScale_; }
    }

    private readonly global::Sh.Settings.CreatureBehavior creatureBehavior_;
    /// <summary>
    /// Field 11 has no separate flag; its presence is a non-null value.
    /// </summary>
    public bool HasCreatureBehavior {
      get { return creatureBehavior_ != null; }
    }
    public global::Sh.Settings.CreatureBehavior CreatureBehavior {
      get { return creatureBehavior_; }
    }

    private readonly string deathSound_;
    public string DeathSound {
      get { return deathSound_; }
    }

    /// <summary>
    /// When hasSourceId is false, SourceId reads 0, the same as an explicit 0.
    /// </summary>
    private readonly bool hasSourceId;
    private readonly int sourceId_;
    public bool HasSourceId {
      get { return hasSourceId; }
    }
    public int SourceId {
      get { return sourceId_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.StatValueModifier> statModifiers_;
    public bool StatModifiersNullOrEmpty {
      get { return statModifiers_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.StatValueModifier> StatModifiersList {
      get { return statModifiers_; }
    }

    private readonly bool hasType;
    private readonly global::Sh.ServerInteraction.BattleUnit.Types.Type type_;
    public bool HasType {
      get { return hasType; }
    }
    public global::Sh.ServerInteraction.BattleUnit.Types.Type Type {
      get { return type_; }
    }

    private readonly bool hasMobLevel;
    private readonly int mobLevel_;
    public bool HasMobLevel {
      get { return hasMobLevel; }
    }
    public int MobLevel {
      get { return mobLevel_; }
    }

    private readonly bool hasNameIsLid;
    private readonly bool nameIsLid_;
    public bool HasNameIsLid {
      get { return hasNameIsLid; }
    }
    public bool NameIsLid {
      get { return nameIsLid_; }
    }

    /// <summary>
    /// Writes fields in ascending order, 1 to 17. Sex, name, skeleton, skeletonScale and deathSound
    /// are written every time. Flagged scalars are written only when present, creatureBehavior only
    /// when non-null, and repeated fields only when they have elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (baseStats_ != null && baseStats_.Count > 0) {
        output.WriteMessageArray(1, baseStats_);
      }
      if (battleStats_ != null && battleStats_.Count > 0) {
        output.WriteMessageArray(2, battleStats_);
      }
      if (slots_ != null && slots_.Count > 0) {
        output.WriteMessageArray(3, slots_);
      }
      if (defaultItems_ != null && defaultItems_.Count > 0) {
        output.WriteMessageArray(4, defaultItems_);
      }
      output.WriteEnum(5, (int) sex_, sex_);
      output.WriteString(6, Name);
      if (damageModifiers_ != null && damageModifiers_.Count > 0) {
        output.WriteMessageArray(7, damageModifiers_);
      }
      output.WriteString(8, Skeleton);
      output.WriteFloat(9, SkeletonScale);
      if (hasBaseEffectsScale) {
        output.WriteFloat(10, BaseEffectsScale);
      }
      if (creatureBehavior_ != null) {
        output.WriteMessage(11, CreatureBehavior);
      }
      output.WriteString(12, DeathSound);
      if (hasSourceId) {
        output.WriteInt32(13, SourceId);
      }
      if (statModifiers_ != null && statModifiers_.Count > 0) {
        output.WriteMessageArray(14, statModifiers_);
      }
      if (hasType) {
        output.WriteEnum(15, (int) type_, type_);
      }
      if (hasMobLevel) {
        output.WriteInt32(16, MobLevel);
      }
      if (hasNameIsLid) {
        output.WriteBool(17, NameIsLid);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Must count exactly the fields WriteTo writes, or a length prefix computed from it would
    /// disagree with the bytes that follow. It is recomputed on every call. Example: skeletonScale
    /// costs 5 bytes (one tag byte plus four float bytes), and a present mobLevel of 5 costs 3
    /// bytes (two tag bytes plus one value byte).
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (baseStats_ != null) {
        // Each element costs its tag, its length varint and its own size. An empty list adds
        // nothing, which matches the Count > 0 check in WriteTo.
        foreach(global::Sh.Settings.UnitStatValue element in baseStats_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (battleStats_ != null) {
        foreach(global::Sh.Settings.UnitStatValue element in battleStats_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (slots_ != null) {
        foreach(global::Sh.ServerInteraction.UnitEquipmentSlot element in slots_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (defaultItems_ != null) {
        foreach(global::Sh.Settings.EquipmentEntry element in defaultItems_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      size += pb::CodedOutputStream.ComputeEnumSize(5, (int) Sex);
      size += pb::CodedOutputStream.ComputeStringSize(6, Name);
      if (damageModifiers_ != null) {
        foreach(global::Sh.Settings.VariableDamage element in damageModifiers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(7, element);
        }
      }
      size += pb::CodedOutputStream.ComputeStringSize(8, Skeleton);
      size += pb::CodedOutputStream.ComputeFloatSize(9, SkeletonScale);
      if (hasBaseEffectsScale) {
        size += pb::CodedOutputStream.ComputeFloatSize(10, BaseEffectsScale);
      }
      if (creatureBehavior_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, CreatureBehavior);
      }
      size += pb::CodedOutputStream.ComputeStringSize(12, DeathSound);
      if (hasSourceId) {
        size += pb::CodedOutputStream.ComputeInt32Size(13, SourceId);
      }
      if (statModifiers_ != null) {
        foreach(global::Sh.Settings.StatValueModifier element in statModifiers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(14, element);
        }
      }
      if (hasType) {
        size += pb::CodedOutputStream.ComputeEnumSize(15, (int) Type);
      }
      if (hasMobLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(16, MobLevel);
      }
      if (hasNameIsLid) {
        size += pb::CodedOutputStream.ComputeBoolSize(17, NameIsLid);
      }
      return size;
    }
    
    /// <summary>
    /// Every BattleUnit returns the same hash. This stays consistent with Equals, but hashed
    /// lookups then depend entirely on Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares every field in declaration order and returns false at the first difference.
    /// </summary>
    public override bool Equals(object obj) {
      Sh.ServerInteraction.BattleUnit other = obj as Sh.ServerInteraction.BattleUnit;
      if (other == null) return false;
      // When both sides refer to the same list, for example the shared empty collection, the
      // element loop is skipped. Otherwise the lengths must match, and then the elements are
      // compared pair by pair in order.
      if (baseStats_ != other.baseStats_) {
        if (baseStats_.Count != other.baseStats_.Count) { return false; }
        for (int ix = 0; ix < baseStats_.Count; ix++) {
          if (!baseStats_[ix].Equals(other.baseStats_[ix])) return false;
        }
      }
      if (battleStats_ != other.battleStats_) {
        if (battleStats_.Count != other.battleStats_.Count) { return false; }
        for (int ix = 0; ix < battleStats_.Count; ix++) {
          if (!battleStats_[ix].Equals(other.battleStats_[ix])) return false;
        }
      }
      if (slots_ != other.slots_) {
        if (slots_.Count != other.slots_.Count) { return false; }
        for (int ix = 0; ix < slots_.Count; ix++) {
          if (!slots_[ix].Equals(other.slots_[ix])) return false;
        }
      }
      if (defaultItems_ != other.defaultItems_) {
        if (defaultItems_.Count != other.defaultItems_.Count) { return false; }
        for (int ix = 0; ix < defaultItems_.Count; ix++) {
          if (!defaultItems_[ix].Equals(other.defaultItems_[ix])) return false;
        }
      }
      if (sex_ != other.sex_) return false;
      // String != compares contents, so equal names built separately match, and two nulls count as
      // equal.
      if (name_ != other.name_) return false;
      if (damageModifiers_ != other.damageModifiers_) {
        if (damageModifiers_.Count != other.damageModifiers_.Count) { return false; }
        for (int ix = 0; ix < damageModifiers_.Count; ix++) {
          if (!damageModifiers_[ix].Equals(other.damageModifiers_[ix])) return false;
        }
      }
      if (skeleton_ != other.skeleton_) return false;
      // Float != follows IEEE rules, so a NaN scale never equals itself, while 0.0 equals -0.0.
      if (skeletonScale_ != other.skeletonScale_) return false;
      // The presence flags must match first. Values are compared only when both are present, so
      // two absent fields holding different stored values still count as equal.
      if (hasBaseEffectsScale != other.hasBaseEffectsScale || (hasBaseEffectsScale && !baseEffectsScale_.Equals(other.baseEffectsScale_))) return false;
      // object.Equals handles a null on either side before calling the CreatureBehavior
      // comparison.
      if (!object.Equals(creatureBehavior_, other.creatureBehavior_)) return false;
      if (deathSound_ != other.deathSound_) return false;
      if (hasSourceId != other.hasSourceId || (hasSourceId && !sourceId_.Equals(other.sourceId_))) return false;
      if (statModifiers_ != other.statModifiers_) {
        if (statModifiers_.Count != other.statModifiers_.Count) { return false; }
        for (int ix = 0; ix < statModifiers_.Count; ix++) {
          if (!statModifiers_[ix].Equals(other.statModifiers_[ix])) return false;
        }
      }
      if (hasType != other.hasType || (hasType && !type_.Equals(other.type_))) return false;
      if (hasMobLevel != other.hasMobLevel || (hasMobLevel && !mobLevel_.Equals(other.mobLevel_))) return false;
      if (hasNameIsLid != other.hasNameIsLid || (hasNameIsLid && !nameIsLid_.Equals(other.nameIsLid_))) return false;
      return true;
    }
    
    /// <summary>
    /// The boolean argument controls printing. Fields that are always written pass true, optional
    /// scalars pass their presence flag, and creatureBehavior passes its non-null test.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("baseStats", baseStats_, writer);
      PrintField("battleStats", battleStats_, writer);
      PrintField("slots", slots_, writer);
      PrintField("defaultItems", defaultItems_, writer);
      PrintField("sex", true, sex_, writer);
      PrintField("name", true, name_, writer);
      PrintField("damageModifiers", damageModifiers_, writer);
      PrintField("skeleton", true, skeleton_, writer);
      PrintField("skeletonScale", true, skeletonScale_, writer);
      PrintField("baseEffectsScale", hasBaseEffectsScale, baseEffectsScale_, writer);
      PrintField("creatureBehavior", creatureBehavior_ != null, creatureBehavior_, writer);
      PrintField("deathSound", true, deathSound_, writer);
      PrintField("sourceId", hasSourceId, sourceId_, writer);
      PrintField("statModifiers", statModifiers_, writer);
      PrintField("type", hasType, type_, writer);
      PrintField("mobLevel", hasMobLevel, mobLevel_, writer);
      PrintField("nameIsLid", hasNameIsLid, nameIsLid_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class Damage : pb::GeneratedMessageLite<Damage> {
    /// <summary>
    /// Shared Damage prototype. In this message, field 1 (type) and field 2 (value) are always
    /// written, and field 3 (critical) only when flagged.
    /// </summary>
    private static readonly Damage defaultInstance;

    static Damage() {
      // The default instance holds type UNKNOWN_DAMAGE, value 0 and a critical argument of false.
      defaultInstance = new Sh.ServerInteraction.Damage(global::Sh.Settings.DamageType.UNKNOWN_DAMAGE, 0, false);
      // Same static-initialization trigger as in BattleUnit.
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Sh.ServerInteraction.Damage(input, extensionRegistry);
    }
    public static Sh.ServerInteraction.Damage DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Sh.ServerInteraction.Damage DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    

    private readonly global::Sh.Settings.DamageType type_;
    public global::Sh.Settings.DamageType Type {
      get { return type_; }
    }

    private readonly int value_;
    public int Value {
      get { return value_; }
    }

    /// <summary>
    /// With HasCritical false nothing is written for field 3; an explicit false still writes the
    /// field.
    /// </summary>
    private readonly bool hasCritical;
    private readonly bool critical_;
    public bool HasCritical {
      get { return hasCritical; }
    }
    public bool Critical {
      get { return critical_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Type and value are written even at their defaults, so every serialized Damage contains at
      // least these two fields.
      output.WriteEnum(1, (int) type_, type_);
      output.WriteInt32(2, Value);
      if (hasCritical) {
        output.WriteBool(3, Critical);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: type 0 and value 300 without a critical flag give 2 + 3 = 5 bytes (tag and one byte
    /// for the enum, then tag and two varint bytes for 300). A present critical flag adds 2 more,
    /// and a negative value takes ten varint bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeInt32Size(2, Value);
      if (hasCritical) {
        size += pb::CodedOutputStream.ComputeBoolSize(3, Critical);
      }
      return size;
    }
    /// <summary>
    /// Always 0, as in BattleUnit, so hashed lookups depend on Equals alone.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      Sh.ServerInteraction.Damage other = obj as Sh.ServerInteraction.Damage;
      // Casting to object makes this a plain reference null test that no overloaded == operator
      // can change.
      if ((object) other == null) return false;
      if (type_ != other.type_) return false;
      if (value_ != other.value_) return false;
      // Same presence-first rule as in BattleUnit: critical values are compared only when both
      // sides have the flag.
      if (hasCritical != other.hasCritical || (hasCritical && !critical_.Equals(other.critical_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("value", true, value_, writer);
      PrintField("critical", hasCritical, critical_, writer);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
