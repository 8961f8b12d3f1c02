/*
 * Defines immutable protocol-buffer-lite messages for an object taking part in a battle.
 * BattleObject holds an id, a side, a list of abilities, a list of drop settings, an optional wave
 * number and summoner id, and a unit or defence payload; ObjectAbility and AbilityDropSettings are
 * nested messages stored in its two lists. Each message is built either from plain constructor
 * arguments or by a constructor that reads tagged fields from an ICodedInputStream, and every
 * field is readonly after that. Optional scalars keep a separate has-flag so that an absent value
 * and an explicit zero stay distinct through WriteTo, CalcSerializedSize, Equals and PrintTo.
 * WriteTo and CalcSerializedSize walk the same fields with the same numbers and conditions, so a
 * change to one needs the same change in the other.
 */
#pragma warning disable 1591, 0612, 0618, 0162, 0219, 0414, 0168
namespace Sh.ServerInteraction {

  using pb = global::Google.ProtocolBuffers;

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleObject : pb::GeneratedMessageLite<BattleObject> {
    /// <summary>
    /// Built once by the static constructor and returned by DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly BattleObject defaultInstance;
    private readonly int id_;
    public int Id { get { return id_; } }

    private readonly global::Sh.ServerInteraction.BattleObject.Types.Side side_;
    public global::Sh.ServerInteraction.BattleObject.Types.Side Side { get { return side_; } }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility> abilities_;
    /// <summary>
    /// Only checks Count, so it relies on abilities_ holding a collection; the constructors fall
    /// back to the cached empty collection for that reason.
    /// </summary>
    public bool AbilitiesNullOrEmpty { get { return abilities_.Count == 0; } }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility> AbilitiesList {
      get { return abilities_; }
    }

    /// <summary>
    /// hasWaveNum separates "not sent" from "sent as 0"; WaveNum on its own returns 0 in both
    /// cases.
    /// </summary>
    private readonly bool hasWaveNum;
    private readonly int waveNum_;
    public bool HasWaveNum { get { return hasWaveNum; } }
    public int WaveNum { get { return waveNum_; } }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings> abilitiesDropSettings_;
    public bool AbilitiesDropSettingsNullOrEmpty { get { return abilitiesDropSettings_.Count == 0; } }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings> AbilitiesDropSettingsList {
      get { return abilitiesDropSettings_; }
    }

    private readonly bool hasSummonerId;
    private readonly int summonerId_;
    public bool HasSummonerId { get { return hasSummonerId; } }
    public int SummonerId { get { return summonerId_; } }

    private readonly global::Sh.ServerInteraction.BattleUnit unit_;
    /// <summary>
    /// HasUnit and HasDefence are plain null checks; nothing in this type stops both references
    /// being set, or both being null.
    /// </summary>
    public bool HasUnit { get { return unit_ != null; } }
    public global::Sh.ServerInteraction.BattleUnit Unit { get { return unit_; } }

    private readonly global::Sh.ServerInteraction.DefenceObject defence_;
    public bool HasDefence { get { return defence_ != null; } }
    public global::Sh.ServerInteraction.DefenceObject Defence { get { return defence_; } }

    private BattleObject() {
      abilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility>();
      abilitiesDropSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings>();
    }
    /// <summary>
    /// Nullable arguments map onto has-flags: a null _waveNum leaves waveNum_ at 0 with hasWaveNum
    /// false, while an explicit 0 sets the flag, so the two instances serialize and compare
    /// differently.
    /// </summary>
    public BattleObject(int _id, global::Sh.ServerInteraction.BattleObject.Types.Side _side, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility> _abilities, int? _waveNum, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings> _abilitiesDropSettings, int? _summonerId, global::Sh.ServerInteraction.BattleUnit _unit, global::Sh.ServerInteraction.DefenceObject _defence) {
      this.id_ = _id;
      this.side_ = _side;
      if (_abilities != null) {
        // ReadOnlyCollection wraps the given list without copying it, so the list stays shared
        // with the caller and later changes made through it show here.
        this.abilities_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility>(_abilities);
      } else {
        // A null list becomes the shared empty collection from ReadOnlyCollectionsCache, so the
        // Count checks and foreach loops below need no null guard.
        this.abilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility>();
      }
      if (_waveNum != null) {
        this.waveNum_ = _waveNum.Value;
        this.hasWaveNum = true;
      }
      if (_abilitiesDropSettings != null) {
        this.abilitiesDropSettings_ = new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings>(_abilitiesDropSettings);
      } else {
        this.abilitiesDropSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings>();
      }
      if (_summonerId != null) {
        this.summonerId_ = _summonerId.Value;
        this.hasSummonerId = true;
      }
      this.unit_ = _unit;
      this.defence_ = _defence;
    }
    /// <summary>
    /// Reads tag after tag until ReadTag returns false or an end-group tag arrives; fields never
    /// seen keep 0, NO_SIDE or null. Each tag is the field number shifted left three bits, ORed
    /// with the wire type: 8 is field 1 as a varint, and 26 is field 3 length-delimited.
    /// </summary>
    public BattleObject(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
        case 0: {
          // A tag of 0 is not valid in the protobuf wire format, so the input is rejected here.
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          // An end-group tag closes a message that was embedded as a group; returning stops this
          // message before the enclosing one's fields.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          // Tags with unlisted numbers or wire types are handed to ParseUnknownField, so they do
          // not throw here.
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 8: {
          input.ReadInt32(out id_);
          break;
        }
        case 16: {
          input.ReadEnum(ref side_);
          break;
        }
        case 26: {
          // Field 3 holds the repeated ability messages; ObjectAbility.DefaultInstance is passed
          // as the prototype from which ReadMessageArray builds the elements.
          abilities_= input.ReadMessageArray(tag, global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility.DefaultInstance, extensionRegistry);
          break;
        }
        case 32: {
          // ReadInt32's bool result becomes the has-flag, so field 4 counts as present only when a
          // value was actually read.
          hasWaveNum = input.ReadInt32(out waveNum_);
          break;
        }
        case 42: {
          abilitiesDropSettings_= input.ReadMessageArray(tag, global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings.DefaultInstance, extensionRegistry);
          break;
        }
        case 48: {
          hasSummonerId = input.ReadInt32(out summonerId_);
          break;
        }
        // Tags 82 and 90 are (10 << 3) | 2 and (11 << 3) | 2: fields 10 and 11 as length-delimited
        // nested messages.
        case 82: {
          unit_ = input.ReadMessage(global::Sh.ServerInteraction.BattleUnit.DefaultInstance, extensionRegistry);
          break;
        }
        case 90: {
          defence_ = input.ReadMessage(global::Sh.ServerInteraction.DefenceObject.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      // A list that never appeared in the input is still null after the loop; it is swapped for
      // the cached empty collection so that AbilitiesNullOrEmpty and Equals can read Count.
      if (abilities_ == null) {
        abilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility>();
      }
      if (abilitiesDropSettings_ == null) {
        abilitiesDropSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings>();
      }
      input.CheckLastTagZero();
    }
    static BattleObject() {
      // Passes 0 rather than null for waveNum and summonerId, so the default instance reports
      // HasWaveNum and HasSummonerId as true, with value 0; its lists are the cached empty ones,
      // and unit and defence are null.
      defaultInstance = new BattleObject(0, global::Sh.ServerInteraction.BattleObject.Types.Side.NO_SIDE, null, 0, null, 0, null, null);
      // Reads Battle.Descriptor only so that Battle's static initialization runs before this type
      // is used; the comparison result is thrown away.
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    /// <summary>
    /// Lets code that holds only an instance, such as DefaultInstance, parse a new message of this
    /// type through the stream constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleObject(input, extensionRegistry);
    }
    public static BattleObject DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleObject DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = this.CalcSerializedSize();
      // Fields 1 and 2 are written even when they are 0 and NO_SIDE. Repeated fields are written
      // only when non-empty, and optional scalars only when their has-flag is set.
      output.WriteInt32(1, id_);
      output.WriteEnum(2, (int) side_, side_);
      if (abilities_ != null && abilities_.Count > 0) {
        output.WriteMessageArray(3, abilities_);
      }
      if (hasWaveNum) {
        output.WriteInt32(4, waveNum_);
      }
      if (abilitiesDropSettings_ != null && abilitiesDropSettings_.Count > 0) {
        output.WriteMessageArray(5, abilitiesDropSettings_);
      }
      if (hasSummonerId) {
        output.WriteInt32(6, summonerId_);
      }
      // Unit and defence are checked independently, so an instance holding both writes both.
      if (unit_ != null) {
        output.WriteMessage(10, unit_);
      }
      if (defence_ != null) {
        output.WriteMessage(11, defence_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums the same fields under the same conditions as WriteTo. For the default instance, id,
    /// side, waveNum and summonerId each take one tag byte and one varint byte for value 0, which
    /// gives 8; its empty lists and null messages add nothing.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      // A negative id is encoded as a ten-byte varint, so this term becomes 11 instead of 2 for
      // small non-negative ids.
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Side);
      if (abilities_ != null) {
        // Each element is counted separately, with its own field-3 tag and length prefix, so three
        // abilities add three message sizes.
        foreach (global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility element in abilities_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (hasWaveNum) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, waveNum_);
      }
      if (abilitiesDropSettings_ != null) {
        foreach (global::Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings element in abilitiesDropSettings_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (hasSummonerId) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, summonerId_);
      }
      if (unit_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(10, unit_);
      }
      if (defence_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, defence_);
      }
      return size;
    }

    /// <summary>
    /// Every instance returns 0, so equal instances always share a hash code, as Equals requires.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Returns false at the first field that differs. An optional scalar matches only when both
    /// has-flags agree and, if they are set, the values agree, so a missing waveNum differs from
    /// waveNum 0.
    /// </summary>
    public override bool Equals(object obj) {
      BattleObject other = obj as BattleObject;
      if (other == null) {
      return false;
      }
      if (id_ != other.id_) return false;
      if (side_ != other.side_) return false;
      // When both sides point at the same collection, such as the shared empty one, the element
      // loop is skipped. Otherwise the lengths must match and elements are compared in order, so
      // [a, b] and [b, a] are unequal.
      if(abilities_ != other.abilities_) {
      if(abilities_.Count != other.abilities_.Count) return false;
      for(int ix=0; ix < abilities_.Count; ix++) {
        if(!abilities_[ix].Equals(other.abilities_[ix])) return false;
      }
      } if (hasWaveNum != other.hasWaveNum || hasWaveNum && !waveNum_.Equals(other.waveNum_)) return false;
      if(abilitiesDropSettings_ != other.abilitiesDropSettings_) {
      if(abilitiesDropSettings_.Count != other.abilitiesDropSettings_.Count) return false;
      for(int ix=0; ix < abilitiesDropSettings_.Count; ix++) {
        if(!abilitiesDropSettings_[ix].Equals(other.abilitiesDropSettings_[ix])) return false;
      }
      } if (hasSummonerId != other.hasSummonerId || hasSummonerId && !summonerId_.Equals(other.summonerId_)) return false;
      // A null unit equals only another null unit; otherwise the nested message's Equals decides.
      // Defence follows the same rule.
      if (unit_ == null) { if (other.unit_ != null) return false; }
      else if (!unit_.Equals(other.unit_)) return false;
      if (defence_ == null) { if (other.defence_ != null) return false; }
      else if (!defence_.Equals(other.defence_)) return false;
      return true;
    }

    /// <summary>
    /// Id and side are passed a true flag every time; the optional scalars pass their has-flags,
    /// and unit and defence pass a null check, so PrintField is told whether each field is present.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("side", true, side_, writer);
      PrintField("abilities", abilities_, writer);
      PrintField("waveNum", hasWaveNum, waveNum_, writer);
      PrintField("abilitiesDropSettings", abilitiesDropSettings_, writer);
      PrintField("summonerId", hasSummonerId, summonerId_, writer);
      PrintField("unit", unit_ != null, unit_, writer);
      PrintField("defence", defence_ != null, defence_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
    /// <summary>
    /// USER and NOBODY share the value 0 with NO_SIDE, so comparisons and switches on Side cannot
    /// tell these three apart; only ATTACKER and DEFENDER are distinct values.
    /// </summary>
    public enum Side {
      NO_SIDE = 0,
      ATTACKER = 1,
      DEFENDER = 2,
      // A unit shown outside a battle, and a zone change that nobody won.
      USER = NO_SIDE,
      NOBODY = NO_SIDE,
    }

    // What the object is: a unit (Unit set) or a defence (Defence set).
    public enum Type {
      UNIT = 0,
      DEFENCE = 1,
    }

    /// <summary>
    /// One ability held by a battle object. The id is a plain int, the ability entry's presence is
    /// a null check, and useLimit, parentAbilityId and sourceType carry has-flags like
    /// BattleObject's optional scalars.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ObjectAbility : pb::GeneratedMessageLite<ObjectAbility> {
      private static readonly ObjectAbility defaultInstance;
      private readonly int id_;
      public int Id { get { return id_; } }

      private readonly global::Sh.Settings.AbilityEntry ability_;
      public global::Sh.Settings.AbilityEntry Ability { get { return ability_; } }

      /// <summary>
      /// When hasUseLimit is false, UseLimit still returns 0, so callers must check HasUseLimit to
      /// tell "no limit given" from a limit of 0.
      /// </summary>
      private readonly bool hasUseLimit;
      private readonly int useLimit_;
      public bool HasUseLimit { get { return hasUseLimit; } }
      public int UseLimit { get { return useLimit_; } }

      private readonly bool hasParentAbilityId;
      private readonly int parentAbilityId_;
      public bool HasParentAbilityId { get { return hasParentAbilityId; } }
      public int ParentAbilityId { get { return parentAbilityId_; } }

      private readonly bool hasSourceType;
      private readonly global::Sh.ServerInteraction.BattleObject.Types.AbilitySourceType sourceType_;
      public bool HasSourceType { get { return hasSourceType; } }
      public global::Sh.ServerInteraction.BattleObject.Types.AbilitySourceType SourceType { get { return sourceType_; } }

      private ObjectAbility() {}
      /// <summary>
      /// A null _ability is allowed; field 2 is then neither written nor counted in the size, and
      /// Equals treats two nulls as equal.
      /// </summary>
      public ObjectAbility(int _id, global::Sh.Settings.AbilityEntry _ability, int? _useLimit, int? _parentAbilityId, global::Sh.ServerInteraction.BattleObject.Types.AbilitySourceType? _sourceType) {
        this.id_ = _id;
        this.ability_ = _ability;
        if (_useLimit != null) {
          this.useLimit_ = _useLimit.Value;
          this.hasUseLimit = true;
        }
        if (_parentAbilityId != null) {
          this.parentAbilityId_ = _parentAbilityId.Value;
          this.hasParentAbilityId = true;
        }
        if (_sourceType != null) {
          this.sourceType_ = _sourceType.Value;
          this.hasSourceType = true;
        }
      }
      /// <summary>
      /// Tag 18 is field 2 as a nested message, and 24, 32 and 40 are fields 3, 4 and 5 as varints.
      /// With no list fields, no empty-collection fallback is needed after the loop.
      /// </summary>
      public ObjectAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            ability_ = input.ReadMessage(global::Sh.Settings.AbilityEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            hasUseLimit = input.ReadInt32(out useLimit_);
            break;
          }
          case 32: {
            hasParentAbilityId = input.ReadInt32(out parentAbilityId_);
            break;
          }
          case 40: {
            // ReadEnum fills sourceType_ by ref and reports success; hasSourceType is set only
            // when it returns true.
            if (input.ReadEnum(ref sourceType_)) {
              hasSourceType = true;
            }
            break;
          }
        }
        }
        input.CheckLastTagZero();
      }
      static ObjectAbility() {
        // Sets all three optional flags, with values 0, 0 and PRIMARY, and leaves the ability
        // entry null.
        defaultInstance = new ObjectAbility(0, null, 0, 0, global::Sh.ServerInteraction.BattleObject.Types.AbilitySourceType.PRIMARY);
        object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
      }
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new ObjectAbility(input, extensionRegistry);
      }
      public static ObjectAbility DefaultInstance {
        get { return defaultInstance; }
      }

      public override ObjectAbility DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      public override void WriteTo(pb::ICodedOutputStream output) {
        int size = this.CalcSerializedSize();
        // Id is written every time; the other four fields only when present.
        output.WriteInt32(1, id_);
        if (ability_ != null) {
          output.WriteMessage(2, ability_);
        }
        if (hasUseLimit) {
          output.WriteInt32(3, useLimit_);
        }
        if (hasParentAbilityId) {
          output.WriteInt32(4, parentAbilityId_);
        }
        if (hasSourceType) {
          output.WriteEnum(5, (int) sourceType_, sourceType_);
        }
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }
      /// <summary>
      /// Example: an instance with id 5, a null ability, useLimit 3 and nothing else takes 2 + 2 =
      /// 4 bytes, one tag byte and one varint byte per field.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
        if (ability_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, ability_);
        }
        if (hasUseLimit) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, useLimit_);
        }
        if (hasParentAbilityId) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, parentAbilityId_);
        }
        if (hasSourceType) {
          size += pb::CodedOutputStream.ComputeEnumSize(5, (int) SourceType);
        }
        return size;
      }

      public override int GetHashCode() {
        return 0;
      }

      public override bool Equals(object obj) {
        ObjectAbility other = obj as ObjectAbility;
        if (other == null) {
        return false;
        }
        if (id_ != other.id_) return false;
        if (ability_ == null) { if (other.ability_ != null) return false; }
        else if (!ability_.Equals(other.ability_)) return false;
        if (hasUseLimit != other.hasUseLimit || hasUseLimit && !useLimit_.Equals(other.useLimit_)) return false;
        if (hasParentAbilityId != other.hasParentAbilityId || hasParentAbilityId && !parentAbilityId_.Equals(other.parentAbilityId_)) return false;
        if (hasSourceType != other.hasSourceType || hasSourceType && !sourceType_.Equals(other.sourceType_)) return false;
        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("id", true, id_, writer);
        PrintField("ability", true, ability_, writer);
        PrintField("useLimit", hasUseLimit, useLimit_, writer);
        PrintField("parentAbilityId", hasParentAbilityId, parentAbilityId_, writer);
        PrintField("sourceType", hasSourceType, sourceType_, writer);
      }
    }

    /// <summary>
    /// PRIMARY is 0, so only hasSourceType separates an explicit PRIMARY from an absent source
    /// type.
    /// </summary>
    public enum AbilitySourceType {
      PRIMARY = 0,
      LOCATION = 1,
      PORTAL = 2,
      CRUSADE_PREPARED = 3,
      CRUSADE_PURCHASED = 4,
    }

    /// <summary>
    /// Per-ability drop settings with four plain fields and no has-flags, so after parsing a zero
    /// value cannot be told apart from one that was never sent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class AbilityDropSettings : pb::GeneratedMessageLite<AbilityDropSettings> {
      private static readonly AbilityDropSettings defaultInstance;
      private readonly int objectAbilityId_;
      public int ObjectAbilityId { get { return objectAbilityId_; } }

      private readonly int capacityLimit_;
      public int CapacityLimit { get { return capacityLimit_; } }

      private readonly float bossDropChance_;
      public float BossDropChance { get { return bossDropChance_; } }

      private readonly float mobDropChance_;
      public float MobDropChance { get { return mobDropChance_; } }

      private AbilityDropSettings() {}
      public AbilityDropSettings(int _objectAbilityId, int _capacityLimit, float _bossDropChance, float _mobDropChance) {
        this.objectAbilityId_ = _objectAbilityId;
        this.capacityLimit_ = _capacityLimit;
        this.bossDropChance_ = _bossDropChance;
        this.mobDropChance_ = _mobDropChance;
      }
      /// <summary>
      /// Tags 29 and 37 are (3 &lt;&lt; 3) | 5 and (4 &lt;&lt; 3) | 5: fields 3 and 4 as fixed
      /// 32-bit floats.
      /// </summary>
      public AbilityDropSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out objectAbilityId_);
            break;
          }
          case 16: {
            input.ReadInt32(out capacityLimit_);
            break;
          }
          case 29: {
            input.ReadFloat(out bossDropChance_);
            break;
          }
          case 37: {
            input.ReadFloat(out mobDropChance_);
            break;
          }
        }
        }
        input.CheckLastTagZero();
      }
      static AbilityDropSettings() {
        defaultInstance = new AbilityDropSettings(0, 0, 0f, 0f);
        object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
      }
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new AbilityDropSettings(input, extensionRegistry);
      }
      public static AbilityDropSettings DefaultInstance {
        get { return defaultInstance; }
      }

      public override AbilityDropSettings DefaultInstanceForType {
        get { return DefaultInstance; }
      }

      public override void WriteTo(pb::ICodedOutputStream output) {
        int size = this.CalcSerializedSize();
        // All four fields are written even when they are zero.
        output.WriteInt32(1, objectAbilityId_);
        output.WriteInt32(2, capacityLimit_);
        output.WriteFloat(3, bossDropChance_);
        output.WriteFloat(4, mobDropChance_);
      }

      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }
      /// <summary>
      /// Each float costs 5 bytes, one tag byte and four data bytes. The default instance therefore
      /// totals 2 + 2 + 5 + 5 = 14 bytes, and the int fields grow with their varint length.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, objectAbilityId_);
        size += pb::CodedOutputStream.ComputeInt32Size(2, capacityLimit_);
        size += pb::CodedOutputStream.ComputeFloatSize(3, bossDropChance_);
        size += pb::CodedOutputStream.ComputeFloatSize(4, mobDropChance_);
        return size;
      }

      public override int GetHashCode() {
        return 0;
      }

      public override bool Equals(object obj) {
        AbilityDropSettings other = obj as AbilityDropSettings;
        if (other == null) {
        return false;
        }
        if (objectAbilityId_ != other.objectAbilityId_) return false;
        if (capacityLimit_ != other.capacityLimit_) return false;
        // Floats are compared with !=, so a NaN chance makes an instance unequal even to itself,
        // while 0f and -0f compare equal.
        if (bossDropChance_ != other.bossDropChance_) return false;
        if (mobDropChance_ != other.mobDropChance_) return false;
        return true;
      }

      public override void PrintTo(global::System.Text.StringBuilder writer) {
        // Every field is passed a true flag, since this message keeps no has-flags.
        PrintField("objectAbilityId", true, objectAbilityId_, writer);
        PrintField("capacityLimit", true, capacityLimit_, writer);
        PrintField("bossDropChance", true, bossDropChance_, writer);
        PrintField("mobDropChance", true, mobDropChance_, writer);
      }
    }

    }
    #endregion

  }
  #endregion

}

#pragma warning restore 1591, 0612, 0618, 0162, 0219, 0414, 0168
