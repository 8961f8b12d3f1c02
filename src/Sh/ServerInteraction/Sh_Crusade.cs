/*
 * Two read-only protocol-buffer lite message types. CrusadeState holds int counters, an optional
 * nested CrusadeBattleShop, seven repeated sub-message lists and an optional bool.
 * CrusadeUnitState holds two ints and a float. Each type is built in one of two ways: from
 * constructor arguments, or by reading a tagged input stream, where each case label is the
 * standard wire tag (field number shifted left by three, plus the wire type). Both WriteTo and
 * SerializedSize go through CalcSerializedSize. Equals compares field by field, while GetHashCode
 * returns a constant.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {
  /// <summary>
  /// Message whose list fields are kept non-null by the public constructors. The size, write and
  /// compare methods below depend on that, because they read Count without extra checks.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CrusadeState : pb::GeneratedMessageLite<CrusadeState> {
    /// <summary>
    /// Leaves every scalar at zero and every list at the collection from
    /// ReadOnlyCollectionsCache.Get, so the NullOrEmpty properties can read Count right away.
    /// </summary>
    private CrusadeState() {
      units_ = pb::ReadOnlyCollectionsCache.Get<CrusadeUnit>();
      activeUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      reserveUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      activeSpells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      reserveSpells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      opponents_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeOpponent>();
      battleReplays_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeBattleReplay>();
    }
    
    /// <summary>
    /// Builds a message from values. A ReadOnlyCollection wraps the caller's list instead of
    /// copying it, so later changes to that list show through this message. A null list argument
    /// becomes the cached read-only collection, so no list field is left null.
    /// </summary>
    public CrusadeState(int _battleNum, int _throne, int _avgFighterStat, CrusadeBattleShop _shopState, int _maxActivePreparedSpellsCount, int _maxActivePurchasedSpellsCount, int _maxActiveUnitsCount, scg::IList<global::Sh.ServerInteraction.CrusadeUnit> _units, scg::IList<global::Sh.ServerInteraction.CrusadeUnitState> _activeUnits, scg::IList<global::Sh.ServerInteraction.CrusadeUnitState> _reserveUnits, scg::IList<global::Sh.ServerInteraction.CrusadeSpell> _activeSpells, scg::IList<global::Sh.ServerInteraction.CrusadeSpell> _reserveSpells, scg::IList<global::Sh.ServerInteraction.CrusadeOpponent> _opponents, scg::IList<global::Sh.ServerInteraction.CrusadeBattleReplay> _battleReplays, bool? _isPromo) {
      this.battleNum_ = _battleNum;
      this.units_ = _units != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnit>(_units) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnit>();
      this.activeUnits_ = _activeUnits != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState>(_activeUnits) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      this.reserveUnits_ = _reserveUnits != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState>(_reserveUnits) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      this.activeSpells_ = _activeSpells != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell>(_activeSpells) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      this.reserveSpells_ = _reserveSpells != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell>(_reserveSpells) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      this.opponents_ = _opponents != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeOpponent>(_opponents) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeOpponent>();
      this.throne_ = _throne;
      this.avgFighterStat_ = _avgFighterStat;
      this.shopState_ = _shopState;
      this.maxActivePreparedSpellsCount_ = _maxActivePreparedSpellsCount;
      this.maxActivePurchasedSpellsCount_ = _maxActivePurchasedSpellsCount;
      this.maxActiveUnitsCount_ = _maxActiveUnitsCount;
      this.battleReplays_ = _battleReplays != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeBattleReplay>(_battleReplays) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeBattleReplay>();
      // A null _isPromo leaves hasIsPromo false, so field 15 is neither written nor sized. Any
      // non-null value, including false, marks the field present.
      if (_isPromo != null)
      {
        this.isPromo_ = _isPromo.Value;
        hasIsPromo = true;
      }
    }

    
    /// <summary>
    /// Reads tags until ReadTag returns false or an end-group tag appears. Each known tag fills one
    /// field. Any other tag goes to ParseUnknownField, and tag 0 throws.
    /// </summary>
    public CrusadeState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    #region ctor
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A tag of 0 cannot be a valid field key, so parsing fails here with InvalidTag.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // An end-group tag returns from the constructor at once. That return comes before the
          // null-to-cached substitution after the loop, so any list not yet read stays null on
          // this path.
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 8 is field 1 with wire type 0 (varint), because 1 << 3 = 8. The same rule gives
          // 64, 72, 88, 96, 104 and 120 for fields 8, 9, 11, 12, 13 and 15.
          case 8: {
            input.ReadInt32(out this.battleNum_);
            break;
          }
          // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 = 16, plus 2. The result
          // of ReadMessageArray is assigned to units_, replacing whatever the field held before.
          case 18: {
            units_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeUnit.DefaultInstance, extensionRegistry); 
            break;
          }
          case 26: {
            activeUnits_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeUnitState.DefaultInstance, extensionRegistry); 
            break;
          }
          case 34: {
            reserveUnits_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeUnitState.DefaultInstance, extensionRegistry); 
            break;
          }
          case 42: {
            activeSpells_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeSpell.DefaultInstance, extensionRegistry); 
            break;
          }
          case 50: {
            reserveSpells_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeSpell.DefaultInstance, extensionRegistry); 
            break;
          }
          case 58: {
            opponents_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeOpponent.DefaultInstance, extensionRegistry); 
            break;
          }
          case 64: {
            input.ReadInt32(out this.throne_);
            break;
          }
          case 72: {
            input.ReadInt32(out this.avgFighterStat_);
            break;
          }
          // Tag 82 is field 10 (80) plus wire type 2. The shop sub-message is read using
          // CrusadeBattleShop's default instance as its prototype.
          case 82: {
            shopState_ = input.ReadMessage(global::Sh.ServerInteraction.CrusadeBattleShop.DefaultInstance, extensionRegistry);
            break;
          }
          case 88: {
            input.ReadInt32(out this.maxActivePreparedSpellsCount_);
            break;
          }
          case 96: {
            input.ReadInt32(out this.maxActivePurchasedSpellsCount_);
            break;
          }
          case 104: {
            input.ReadInt32(out this.maxActiveUnitsCount_);
            break;
          }
          case 114: {
            battleReplays_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.CrusadeBattleReplay.DefaultInstance, extensionRegistry); 
            break;
          }
          // Presence of isPromo is taken from ReadBool's return value, so hasIsPromo is set only
          // when field 15 actually appears in the input.
          case 120: {
            hasIsPromo = input.ReadBool(out isPromo_);
            break;
          }
        }
      }
      
      // Any list whose tag never appeared is still null at this point. Each one is set to the
      // cached read-only collection, which keeps the non-null rule the accessors rely on.
      if (units_ == null) {
        this.units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnit>();
      }
      if (activeUnits_ == null) {
        this.activeUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      }
      if (reserveUnits_ == null) {
        this.reserveUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeUnitState>();
      }
      if (activeSpells_ == null) {
        this.activeSpells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      }
      if (reserveSpells_ == null) {
        this.reserveSpells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeSpell>();
      }
      if (opponents_ == null) {
        this.opponents_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeOpponent>();
      }
      if (battleReplays_ == null) {
        this.battleReplays_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CrusadeBattleReplay>();
      }
      input.CheckLastTagZero();
    #endregion
    }
    
    
    

    /// <summary>
    /// Lets the library parse a new CrusadeState through an existing instance, such as
    /// DefaultInstance, by delegating to the stream constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CrusadeState(input, extensionRegistry);
    }

    /// <summary>
    /// All scalars are zero, the shop is null and every list is the cached collection. Because
    /// false is passed rather than null, this instance has HasIsPromo true and IsPromo false, so
    /// WriteTo emits field 15 even for the default.
    /// </summary>
    private static readonly CrusadeState defaultInstance = new CrusadeState(0, 0, 0, (global::Sh.ServerInteraction.CrusadeBattleShop) null, 0, 0, 0, (scg::IList<global::Sh.ServerInteraction.CrusadeUnit>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeUnitState>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeUnitState>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeSpell>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeSpell>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeOpponent>) null, (scg::IList<global::Sh.ServerInteraction.CrusadeBattleReplay>) null, false);
    
    /// <summary>
    /// The comparison result is discarded. Its only effect is to read Crusade.Descriptor, which
    /// runs the Crusade type's static initialization before this type is used. The defaultInstance
    /// field initializer runs before this body.
    /// </summary>
    static CrusadeState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Crusade.Descriptor, null);
    }
    
    public static CrusadeState DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CrusadeState DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private int battleNum_;
    public int BattleNum {
      get { return battleNum_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnit> units_;
    /// <summary>
    /// Checks only Count, so it relies on units_ never being null. The same holds for the other
    /// NullOrEmpty properties.
    /// </summary>
    public bool UnitsNullOrEmpty { get { return units_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnit> UnitsList {
      get { return units_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState> activeUnits_;
    public bool ActiveUnitsNullOrEmpty { get { return activeUnits_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState> ActiveUnitsList {
      get { return activeUnits_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState> reserveUnits_;
    public bool ReserveUnitsNullOrEmpty { get { return reserveUnits_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeUnitState> ReserveUnitsList {
      get { return reserveUnits_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell> activeSpells_;
    public bool ActiveSpellsNullOrEmpty { get { return activeSpells_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell> ActiveSpellsList {
      get { return activeSpells_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell> reserveSpells_;
    public bool ReserveSpellsNullOrEmpty { get { return reserveSpells_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeSpell> ReserveSpellsList {
      get { return reserveSpells_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeOpponent> opponents_;
    public bool OpponentsNullOrEmpty { get { return opponents_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeOpponent> OpponentsList {
      get { return opponents_; }
    }
    
    private int throne_;
    public int Throne {
      get { return throne_; }
    }
    
    private int avgFighterStat_;
    public int AvgFighterStat {
      get { return avgFighterStat_; }
    }
    
    private global::Sh.ServerInteraction.CrusadeBattleShop shopState_;
    public global::Sh.ServerInteraction.CrusadeBattleShop ShopState {
      get { return shopState_; }
    }
    
    private int maxActivePreparedSpellsCount_;
    public int MaxActivePreparedSpellsCount {
      get { return maxActivePreparedSpellsCount_; }
    }
    
    private int maxActivePurchasedSpellsCount_;
    public int MaxActivePurchasedSpellsCount {
      get { return maxActivePurchasedSpellsCount_; }
    }
    
    private int maxActiveUnitsCount_;
    public int MaxActiveUnitsCount {
      get { return maxActiveUnitsCount_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeBattleReplay> battleReplays_;
    public bool BattleReplaysNullOrEmpty { get { return battleReplays_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CrusadeBattleReplay> BattleReplaysList {
      get { return battleReplays_; }
    }
    
    /// <summary>
    /// hasIsPromo separates "sent as false" from "not sent". Both fields are readonly, so they can
    /// only be set in constructors.
    /// </summary>
    private readonly bool hasIsPromo;
    private readonly bool isPromo_;
    public bool HasIsPromo {
      get { return hasIsPromo; }
    }
    public bool IsPromo {
      get { return isPromo_; }
    }
    

    /// <summary>
    /// Writes fields in number order, 1 through 15. Int fields are always written, even when zero.
    /// Lists are written only when non-empty, the shop only when non-null, and isPromo only when
    /// present.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // A zero still costs bytes. For example, battleNum_ = 0 becomes one tag byte plus one value
      // byte. A negative value such as -1 is sign-extended to a 10-byte varint, so it takes 11
      // bytes.
      output.WriteInt32(1, battleNum_);
      // An empty list writes nothing, matching CalcSerializedSize, where iterating an empty list
      // adds 0.
      if (units_ != null && units_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeUnit>(2, units_);
      }
      if (activeUnits_ != null && activeUnits_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeUnitState>(3, activeUnits_);
      }
      if (reserveUnits_ != null && reserveUnits_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeUnitState>(4, reserveUnits_);
      }
      if (activeSpells_ != null && activeSpells_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeSpell>(5, activeSpells_);
      }
      if (reserveSpells_ != null && reserveSpells_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeSpell>(6, reserveSpells_);
      }
      if (opponents_ != null && opponents_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeOpponent>(7, opponents_);
      }
      output.WriteInt32(8, throne_);
      output.WriteInt32(9, avgFighterStat_);
      // Writes through the ShopState property, which returns the same shopState_ just checked for
      // null.
      if (shopState_ != null) {
        output.WriteMessage(10, ShopState);
      }
      output.WriteInt32(11, maxActivePreparedSpellsCount_);
      output.WriteInt32(12, maxActivePurchasedSpellsCount_);
      output.WriteInt32(13, maxActiveUnitsCount_);
      if (battleReplays_ != null && battleReplays_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.CrusadeBattleReplay>(14, battleReplays_);
      }
      // When isPromo is present, a value of false is still written, because the check is on
      // presence and not on the value.
      if (hasIsPromo) {
        output.WriteBool(15, IsPromo);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds up the encoded size of each field, using the same presence rules as WriteTo. Example:
    /// battleNum 1, throne 0, avgFighterStat 0, three max counts of 0, no lists, no shop and
    /// isPromo absent gives six int fields at 2 bytes each, so 12.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, battleNum_);
      // Each list element is counted as its own tagged, length-prefixed entry. So a list of three
      // units adds three ComputeMessageSize(2, ...) results: each is one tag byte, plus the varint
      // length, plus that unit's own size.
      if (units_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeUnit element in UnitsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (activeUnits_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeUnitState element in ActiveUnitsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (reserveUnits_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeUnitState element in ReserveUnitsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (activeSpells_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeSpell element in ActiveSpellsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (reserveSpells_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeSpell element in ReserveSpellsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (opponents_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeOpponent element in OpponentsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(7, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(8, throne_);
      size += pb::CodedOutputStream.ComputeInt32Size(9, avgFighterStat_);
      if (shopState_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(10, ShopState);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(11, maxActivePreparedSpellsCount_);
      size += pb::CodedOutputStream.ComputeInt32Size(12, maxActivePurchasedSpellsCount_);
      size += pb::CodedOutputStream.ComputeInt32Size(13, maxActiveUnitsCount_);
      if (battleReplays_ != null) {
        foreach (global::Sh.ServerInteraction.CrusadeBattleReplay element in BattleReplaysList) {
          size += pb::CodedOutputStream.ComputeMessageSize(14, element);
        }
      }
      // A present bool in field 15 adds 2 bytes: a one-byte tag (120) and a one-byte value.
      if (hasIsPromo) {
        size += pb::CodedOutputStream.ComputeBoolSize(15, IsPromo);
      }
      return size;
    }
    
    /// <summary>
    /// A constant hash agrees with Equals for every pair of instances. It also places every
    /// instance under the same hash in hashed collections.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares every field in the same order as the wire layout. The list fields are dereferenced
    /// without null checks, so this relies on the non-null rule for lists.
    /// </summary>
    public override bool Equals(object obj) {
      CrusadeState other = obj as CrusadeState;
      if (other == null) return false;
      if (battleNum_ != other.battleNum_) return false;
      // When both messages hold the same collection object, for example the cached one in two
      // empty messages, the element loop is skipped. Otherwise the counts must match, and then
      // each element must match at the same index.
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) return false;
        for (int i = 0; i < units_.Count; i++) {
          if (!units_[i].Equals(other.units_[i])) return false;
        }
      }
      if (activeUnits_ != other.activeUnits_) {
        if (activeUnits_.Count != other.activeUnits_.Count) return false;
        for (int i = 0; i < activeUnits_.Count; i++) {
          if (!activeUnits_[i].Equals(other.activeUnits_[i])) return false;
        }
      }
      if (reserveUnits_ != other.reserveUnits_) {
        if (reserveUnits_.Count != other.reserveUnits_.Count) return false;
        for (int i = 0; i < reserveUnits_.Count; i++) {
          if (!reserveUnits_[i].Equals(other.reserveUnits_[i])) return false;
        }
      }
      if (activeSpells_ != other.activeSpells_) {
        if (activeSpells_.Count != other.activeSpells_.Count) return false;
        for (int i = 0; i < activeSpells_.Count; i++) {
          if (!activeSpells_[i].Equals(other.activeSpells_[i])) return false;
        }
      }
      if (reserveSpells_ != other.reserveSpells_) {
        if (reserveSpells_.Count != other.reserveSpells_.Count) return false;
        for (int i = 0; i < reserveSpells_.Count; i++) {
          if (!reserveSpells_[i].Equals(other.reserveSpells_[i])) return false;
        }
      }
      if (opponents_ != other.opponents_) {
        if (opponents_.Count != other.opponents_.Count) return false;
        for (int i = 0; i < opponents_.Count; i++) {
          if (!opponents_[i].Equals(other.opponents_[i])) return false;
        }
      }
      if (throne_ != other.throne_) return false;
      if (avgFighterStat_ != other.avgFighterStat_) return false;
      // object.Equals treats two null shops as equal and a null shop against a non-null one as
      // unequal, before it calls the shop's own Equals.
      if (!object.Equals(shopState_, other.shopState_)) return false;
      if (maxActivePreparedSpellsCount_ != other.maxActivePreparedSpellsCount_) return false;
      if (maxActivePurchasedSpellsCount_ != other.maxActivePurchasedSpellsCount_) return false;
      if (maxActiveUnitsCount_ != other.maxActiveUnitsCount_) return false;
      if (battleReplays_ != other.battleReplays_) {
        if (battleReplays_.Count != other.battleReplays_.Count) return false;
        for (int i = 0; i < battleReplays_.Count; i++) {
          if (!battleReplays_[i].Equals(other.battleReplays_[i])) return false;
        }
      }
      // Presence must match. The stored bool values are compared only when both messages have
      // isPromo, so two messages that both lack it are equal whatever isPromo_ holds.
      if (hasIsPromo != other.hasIsPromo || (hasIsPromo && !isPromo_.Equals(other.isPromo_))) return false;
      return true;
    }
    
    
    /// <summary>
    /// Passes true as the presence flag for every int field and for the shop. isPromo passes
    /// hasIsPromo, so only that field's printing depends on whether it was set.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleNum", true, battleNum_, writer);
      PrintField("units", units_, writer);
      PrintField("activeUnits", activeUnits_, writer);
      PrintField("reserveUnits", reserveUnits_, writer);
      PrintField("activeSpells", activeSpells_, writer);
      PrintField("reserveSpells", reserveSpells_, writer);
      PrintField("opponents", opponents_, writer);
      PrintField("throne", true, throne_, writer);
      PrintField("avgFighterStat", true, avgFighterStat_, writer);
      PrintField("shopState", true, shopState_, writer);
      PrintField("maxActivePreparedSpellsCount", true, maxActivePreparedSpellsCount_, writer);
      PrintField("maxActivePurchasedSpellsCount", true, maxActivePurchasedSpellsCount_, writer);
      PrintField("maxActiveUnitsCount", true, maxActiveUnitsCount_, writer);
      PrintField("battleReplays", battleReplays_, writer);
      PrintField("isPromo", hasIsPromo, isPromo_, writer);
    }
    
  }
  
  /// <summary>
  /// Flat message of three scalars with no optional fields and no lists. Every instance writes all
  /// three fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CrusadeUnitState : pb::GeneratedMessageLite<CrusadeUnitState> {
    private CrusadeUnitState() {
    }
    
    /// <summary>
    /// No presence flags are kept, so a zero index or zero health cannot be told apart from one
    /// that was never set.
    /// </summary>
    public CrusadeUnitState(int _unitId, int _index, float _unitHealth) {
      this.unitId_ = _unitId;
      this.index_ = _index;
      this.unitHealth_ = _unitHealth;
    }

    
    public CrusadeUnitState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    #region ctor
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
            input.ReadInt32(out this.unitId_);
            break;
          }
          case 16: {
            input.ReadInt32(out this.index_);
            break;
          }
          // Tag 29 is field 3 (24) plus wire type 5 (32-bit fixed), the standard encoding for a
          // float.
          case 29: {
            input.ReadFloat(out this.unitHealth_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    #endregion
    }
    
    
    
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CrusadeUnitState(input, extensionRegistry);
    }

    /// <summary>
    /// Default instance with all three fields zero. Its WriteTo still emits all three.
    /// </summary>
    private static readonly CrusadeUnitState defaultInstance = new CrusadeUnitState(0, 0, 0F);
    
    static CrusadeUnitState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Crusade.Descriptor, null);
    }
    
    public static CrusadeUnitState DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CrusadeUnitState DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    private int index_;
    public int Index {
      get { return index_; }
    }
    
    private float unitHealth_;
    public float UnitHealth {
      get { return unitHealth_; }
    }
    

    /// <summary>
    /// Always writes all three fields, with no presence checks.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
      output.WriteInt32(2, index_);
      output.WriteFloat(3, unitHealth_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Fixed total for small non-negative ids. Example: unitId 5 and index 2 take 2 bytes each, and
    /// the float takes 5 (tag plus four bytes), so the total is 9. A negative id or index would
    /// take 11 bytes instead of 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, index_);
      size += pb::CodedOutputStream.ComputeFloatSize(3, unitHealth_);
      return size;
    }
    
    /// <summary>
    /// Constant hash that agrees with Equals, as in CrusadeState.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Plain field-by-field comparison. The float uses !=, so 0.0 and -0.0 count as equal health.
    /// </summary>
    public override bool Equals(object obj) {
      CrusadeUnitState other = obj as CrusadeUnitState;
      if (other == null) return false;
      if (unitId_ != other.unitId_) return false;
      if (index_ != other.index_) return false;
      if (unitHealth_ != other.unitHealth_) return false;
      return true;
    }
    
    
    /// <summary>
    /// All three fields print with a presence flag of true, because this message keeps no presence
    /// state.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
      PrintField("index", true, index_, writer);
      PrintField("unitHealth", true, unitHealth_, writer);
    }
    
  }
  
}
