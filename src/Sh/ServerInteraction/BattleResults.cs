/*
 * Defines two immutable lite protocol-buffer messages that carry the outcome of a battle,
 * BattleResult and ClientBattleResult, plus the nested UnitHealth record that both hold as a
 * repeated field. Each message is built either from explicit constructor arguments or by reading
 * tags one by one from an ICodedInputStream, and its readonly fields do not change afterwards.
 * WriteTo emits only the fields that count as present, and SerializedSize recomputes the byte
 * count under the same presence rules. Constructors replace a missing list with a shared cached
 * empty read-only collection, which the NullOrEmpty properties, Equals and the size loops rely on.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.ServerInteraction {
  #region Messages

  /// <summary>
  /// Full battle result message: optional initial state at field 1, a result type defaulting to WIN
  /// at field 2, repeated turns at field 5, optional attacker and defender changes at 10 and 11,
  /// optional statistics at 12 and repeated unit health entries at 13.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleResult : pb::GeneratedMessageLite<BattleResult> {
    private BattleResult() { }
    /// <summary>
    /// Shared empty instance built once in the static constructor and returned by both
    /// DefaultInstance and DefaultInstanceForType.
    /// </summary>
    private static readonly BattleResult defaultInstance;

    static BattleResult() {
      // All-null arguments give empty turn and unit-health lists, no optional messages and the
      // result WIN.
      defaultInstance = new BattleResult(null, global::Sh.Settings.BattleResultType.WIN, null, null, null, null, null);
      // The comparison result is discarded; the line's only effect is reading Battle.Descriptor,
      // which makes the runtime run Battle's static initialization if it has not run yet.
      object.ReferenceEquals(Battle.Descriptor, null);
    }

    public static BattleResult DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Builds a fresh instance through the stream constructor, so code holding only a prototype
    /// such as DefaultInstance can parse a new message.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleResult(input, extensionRegistry);
    }


    private readonly BattleInitialState initialState_;
    public BattleInitialState InitialState {
      get { return initialState_; }
    }

    /// <summary>
    /// Starts at WIN so a stream without field 2 still yields a defined result; the parsing
    /// constructor overwrites it in place through ref.
    /// </summary>
    private readonly Sh.Settings.BattleResultType result_ = Sh.Settings.BattleResultType.WIN;
    public Sh.Settings.BattleResultType Result {
      get { return result_; }
    }

    /// <summary>
    /// Starts as the cached empty collection rather than null, so TurnsNullOrEmpty can read Count
    /// directly.
    /// </summary>
    private readonly sco::ReadOnlyCollection<ObjectTurn> turns_ = pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
    public bool TurnsNullOrEmpty {
      get { return turns_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ObjectTurn> TurnsList {
      get { return turns_; }
    }

    /// <summary>
    /// Presence of each optional message field is tracked by null alone, unlike the scalar power
    /// fields of ClientBattleResult, which need separate flags.
    /// </summary>
    private readonly OpponentChanges attackerChanges_;
    public bool HasAttackerChanges {
      get { return attackerChanges_ != null; }
    }
    public OpponentChanges AttackerChanges {
      get { return attackerChanges_; }
    }

    private readonly OpponentChanges defenderChanges_;
    public bool HasDefenderChanges {
      get { return defenderChanges_ != null; }
    }
    public OpponentChanges DefenderChanges {
      get { return defenderChanges_; }
    }

    private readonly ClientBattleStatistic stats_;
    public bool HasStats {
      get { return stats_ != null; }
    }
    public ClientBattleStatistic Stats {
      get { return stats_; }
    }

    /// <summary>
    /// Reuses the UnitHealth type nested in ClientBattleResult, so both messages share one
    /// definition of a unit health entry.
    /// </summary>
    private readonly sco::ReadOnlyCollection<Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> unitsHealth_ = pb::ReadOnlyCollectionsCache.Get<Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
    public bool UnitsHealthNullOrEmpty {
      get { return unitsHealth_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> UnitsHealthList {
      get { return unitsHealth_; }
    }

    /// <summary>
    /// Wraps the given lists in ReadOnlyCollection views rather than copying them, so later changes
    /// a caller makes to those lists show through; a null list becomes the cached empty collection.
    /// </summary>
    public BattleResult(BattleInitialState _initialState, global::Sh.Settings.BattleResultType _result, scg::IList<ObjectTurn> _turns, OpponentChanges _attackerChanges, OpponentChanges _defenderChanges, ClientBattleStatistic _stats, scg::IList<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> _unitsHealth) {
      initialState_ = _initialState;
      result_ = _result;
      turns_ = _turns != null ? new sco::ReadOnlyCollection<ObjectTurn>(_turns) : pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
      attackerChanges_ = _attackerChanges;
      defenderChanges_ = _defenderChanges;
      stats_ = _stats;
      unitsHealth_ = _unitsHealth != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(_unitsHealth) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
    }
    /// <summary>
    /// Each tag is the field number shifted left three bits, ORed with the wire type: case 10 is
    /// field 1 length-delimited (1&lt;&lt;3|2), 16 is field 2 varint (2&lt;&lt;3|0) and 42 is field
    /// 5 length-delimited (5&lt;&lt;3|2).
    /// </summary>
    public BattleResult(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returning false ends the loop; fields may arrive in any order, and each case only
      // assigns its own field.
      while (input.ReadTag(out tag)) {
      switch(tag) {
        // A zero tag would mean field number 0, which the wire format does not allow, so parsing
        // fails with an exception.
        case 0: {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        // An end-group tag means this message was embedded as a group and that group has closed,
        // so parsing returns at once; any other unrecognised tag is handed to ParseUnknownField.
        default: {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 10: {
          initialState_ = input.ReadMessage<global::Sh.ServerInteraction.BattleInitialState>(global::Sh.ServerInteraction.BattleInitialState.DefaultInstance, extensionRegistry);
          break;
        }
        case 16: {
          // A constructor may pass a readonly field by ref, which is what lets ReadEnum store into
          // result_ here.
          input.ReadEnum(ref result_);
          break;
        }
        // Each occurrence of tag 42 reassigns turns_ with whatever ReadMessageArray returns for
        // that tag.
        case 42: {
          turns_ = input.ReadMessageArray<global::Sh.ServerInteraction.ObjectTurn>(tag, global::Sh.ServerInteraction.ObjectTurn.DefaultInstance, extensionRegistry);
          break;
        }
        // Tags 82, 90, 98 and 106 follow the same rule for fields 10, 11, 12 and 13 with wire type
        // 2, for example 10<<3|2 = 82.
        case 82: {
          attackerChanges_ = input.ReadMessage<global::Sh.ServerInteraction.OpponentChanges>(global::Sh.ServerInteraction.OpponentChanges.DefaultInstance, extensionRegistry);
          break;
        }
        case 90: {
          defenderChanges_ = input.ReadMessage<global::Sh.ServerInteraction.OpponentChanges>(global::Sh.ServerInteraction.OpponentChanges.DefaultInstance, extensionRegistry);
          break;
        }
        case 98: {
          stats_ = input.ReadMessage<global::Sh.ServerInteraction.ClientBattleStatistic>(global::Sh.ServerInteraction.ClientBattleStatistic.DefaultInstance, extensionRegistry);
          break;
        }
        case 106: {
          unitsHealth_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(tag, global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      // If a read left a list null, fall back to the cached empty collection so that Count can be
      // read later without a null check.
      if (turns_ == null) {
        turns_ = pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
      }
      if (unitsHealth_ == null) {
        unitsHealth_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Writes fields in ascending field-number order; optional messages go out only when non-null
    /// and lists only when non-empty, while the result enum is written every time, even when it is
    /// WIN.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (initialState_ != null) {
        output.WriteMessage(1, initialState_);
      }
      output.WriteEnum(2, (int) result_, result_);
      if (turns_ != null && turns_.Count > 0) {
        output.WriteMessageArray<ObjectTurn>(5, turns_);
      }
      if (attackerChanges_ != null) {
        output.WriteMessage(10, attackerChanges_);
      }
      if (defenderChanges_ != null) {
        output.WriteMessage(11, defenderChanges_);
      }
      if (stats_ != null) {
        output.WriteMessage(12, stats_);
      }
      if (unitsHealth_ != null && unitsHealth_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(13, unitsHealth_);
      }
    }

    /// <summary>
    /// Not cached: each read walks every field and list element again, so the cost grows with the
    /// number of turns and unit health entries.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums per-field sizes under the same presence rules as WriteTo; each list element adds its
    /// own tag, length prefix and body, and an empty list adds nothing, matching WriteTo skipping
    /// it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (initialState_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, initialState_);
      }
      // The enum is always counted, mirroring the unconditional WriteEnum; it reads through the
      // Result property, which returns the same field.
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Result);
      if (turns_ != null) {
        foreach (ObjectTurn element in turns_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (attackerChanges_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(10, attackerChanges_);
      }
      if (defenderChanges_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, defenderChanges_);
      }
      if (stats_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(12, stats_);
      }
      if (unitsHealth_ != null) {
        foreach (global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth element in unitsHealth_) {
          size += pb::CodedOutputStream.ComputeMessageSize(13, element);
        }
      }
      return size;
    }

    /// <summary>
    /// A constant value never depends on the fields that Equals compares, so equal instances always
    /// hash equally.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field and stops at the first difference; a null argument or one that is
    /// not a BattleResult is unequal.
    /// </summary>
    public override bool Equals(object obj) {
      BattleResult other = obj as BattleResult;
      if (other == null) return false;
      // If both are null the check passes, and null here with the other set fails; otherwise the
      // result comes from this field's own Equals, given the other message's value.
      if (initialState_ == null && other.initialState_ != null || initialState_ != null && !initialState_.Equals(other.initialState_)) return false;
      if (result_ != other.result_) return false;
      // Lists that are the same object, such as both being the cached empty collection, match
      // without a walk; otherwise the counts must match and the elements must agree position by
      // position, so order matters.
      if (turns_ != other.turns_) {
        if (turns_.Count != other.turns_.Count) return false;
        for (int i = 0; i < turns_.Count; i++) {
          if (!turns_[i].Equals(other.turns_[i])) return false;
        }
      }
      if (attackerChanges_ == null && other.attackerChanges_ != null || attackerChanges_ != null && !attackerChanges_.Equals(other.attackerChanges_)) return false;
      if (defenderChanges_ == null && other.defenderChanges_ != null || defenderChanges_ != null && !defenderChanges_.Equals(other.defenderChanges_)) return false;
      if (stats_ == null && other.stats_ != null || stats_ != null && !stats_.Equals(other.stats_)) return false;
      if (unitsHealth_ != other.unitsHealth_) {
        if (unitsHealth_.Count != other.unitsHealth_.Count) return false;
        for (int i = 0; i < unitsHealth_.Count; i++) {
          if (!unitsHealth_[i].Equals(other.unitsHealth_[i])) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Optional messages pass non-null as their presence flag, the result passes true, and lists
    /// are handed over whole for PrintField to walk.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("initialState", true, initialState_, writer);
      PrintField("result", true, result_, writer);
      PrintField<ObjectTurn>("turns", turns_, writer);
      PrintField("attackerChanges", attackerChanges_ != null, attackerChanges_, writer);
      PrintField("defenderChanges", defenderChanges_ != null, defenderChanges_, writer);
      PrintField("stats", stats_ != null, stats_, writer);
      PrintField<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>("unitsHealth", unitsHealth_, writer);
    }
  }

  /// <summary>
  /// Client-side battle result: result at field 1, turns at 2, optional attacker and defender power
  /// as plain ints at 3 and 4, statistics at 11 and unit health at 12. Shared data sits under other
  /// numbers than in BattleResult; for example, statistics are field 12 there and 11 here.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClientBattleResult : pb::GeneratedMessageLite<ClientBattleResult> {
    private ClientBattleResult() { }
    private static readonly ClientBattleResult defaultInstance;

    /// <summary>
    /// The default holds WIN, no turns, no power values, no statistics and no unit health; the
    /// Battle.Descriptor access has the same effect as in BattleResult.
    /// </summary>
    static ClientBattleResult() {
      defaultInstance = new ClientBattleResult(global::Sh.Settings.BattleResultType.WIN, null, null, null, null, null);
      object.ReferenceEquals(Battle.Descriptor, null);
    }

    public static ClientBattleResult DefaultInstance {
      get { return defaultInstance; }
    }

    public override ClientBattleResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClientBattleResult(input, extensionRegistry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One unit's health entry: an int id, the side the unit fought on and an int value, at
      /// fields 1 to 3, all varint-encoded. None of the three has a presence flag, so zero values
      /// are written like any other.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class UnitHealth : pb::GeneratedMessageLite<UnitHealth> {
        private UnitHealth() { }
        private static readonly UnitHealth defaultInstance;

        /// <summary>
        /// The default is id 0, side NO_SIDE and value 0.
        /// </summary>
        static UnitHealth() {
          defaultInstance = new UnitHealth(0, global::Sh.ServerInteraction.BattleObject.Types.Side.NO_SIDE, 0);
          object.ReferenceEquals(Battle.Descriptor, null);
        }

        public static UnitHealth DefaultInstance {
          get { return defaultInstance; }
        }

        public override UnitHealth DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new UnitHealth(input, extensionRegistry);
        }


        private readonly int id_;
        public int Id {
          get { return id_; }
        }

        private readonly global::Sh.ServerInteraction.BattleObject.Types.Side battleSide_;
        public global::Sh.ServerInteraction.BattleObject.Types.Side BattleSide {
          get { return battleSide_; }
        }

        private readonly int value_;
        public int Value {
          get { return value_; }
        }

        public UnitHealth(int _id, global::Sh.ServerInteraction.BattleObject.Types.Side _battleSide, int _value) {
          id_ = _id;
          battleSide_ = _battleSide;
          value_ = _value;
        }
        /// <summary>
        /// Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0; if a tag repeats, the later
        /// read overwrites the earlier value.
        /// </summary>
        public UnitHealth(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 16: {
              input.ReadEnum(ref battleSide_);
              break;
            }
            case 24: {
              input.ReadInt32(out value_);
              break;
            }
          }
          }
          input.CheckLastTagZero();
        }

        /// <summary>
        /// Writes all three fields on every call, with no skip for zero or NO_SIDE.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, id_);
          output.WriteEnum(2, (int) battleSide_, battleSide_);
          output.WriteInt32(3, value_);
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }

        /// <summary>
        /// Each int32 costs one tag byte plus its varint: id 5 gives 1 + 1 = 2 bytes, value 300
        /// gives 1 + 2 = 3 bytes, and any negative value takes 1 + 10 = 11 bytes because int32 is
        /// sign-extended to 64 bits before varint encoding.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
          size += pb::CodedOutputStream.ComputeEnumSize(2, (int) BattleSide);
          size += pb::CodedOutputStream.ComputeInt32Size(3, value_);
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Equal only when id, side and value all match; reference identity is not required.
        /// </summary>
        public override bool Equals(object obj) {
          UnitHealth other = obj as UnitHealth;
          if (other == null) return false;
          if (id_ != other.id_) return false;
          if (battleSide_ != other.battleSide_) return false;
          if (value_ != other.value_) return false;
          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("id", true, id_, writer);
          PrintField("battleSide", true, battleSide_, writer);
          PrintField("value", true, value_, writer);
        }
      }

    }

    /// <summary>
    /// Starts at WIN; unlike the power fields it has no presence flag and is always written.
    /// </summary>
    private readonly Sh.Settings.BattleResultType result_ = Sh.Settings.BattleResultType.WIN;
    public Sh.Settings.BattleResultType Result {
      get { return result_; }
    }

    private readonly sco::ReadOnlyCollection<ObjectTurn> turns_ = pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
    public bool TurnsNullOrEmpty {
      get { return turns_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ObjectTurn> TurnsList {
      get { return turns_; }
    }

    /// <summary>
    /// An int cannot be null, so presence is held in a separate flag; without it a stored 0 could
    /// not be told apart from a field that was never set.
    /// </summary>
    private readonly bool hasAttackerPower;
    private readonly int attackerPower_;
    public bool HasAttackerPower {
      get { return hasAttackerPower; }
    }
    public int AttackerPower {
      get { return attackerPower_; }
    }

    private readonly bool hasDefenderPower;
    private readonly int defenderPower_;
    public bool HasDefenderPower {
      get { return hasDefenderPower; }
    }
    public int DefenderPower {
      get { return defenderPower_; }
    }

    private readonly ClientBattleStatistic stats_;
    public bool HasStats {
      get { return stats_ != null; }
    }
    public ClientBattleStatistic Stats {
      get { return stats_; }
    }

    private readonly sco::ReadOnlyCollection<Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> unitsHealth_ = pb::ReadOnlyCollectionsCache.Get<Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
    public bool UnitsHealthNullOrEmpty {
      get { return unitsHealth_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> UnitsHealthList {
      get { return unitsHealth_; }
    }

    /// <summary>
    /// A null power leaves its flag false and its value 0; any supplied value, 0 included, sets the
    /// flag so that the value gets written.
    /// </summary>
    public ClientBattleResult(global::Sh.Settings.BattleResultType _result, scg::IList<ObjectTurn> _turns, int? _attackerPower, int? _defenderPower, ClientBattleStatistic _stats, scg::IList<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth> _unitsHealth) {
      result_ = _result;
      turns_ = _turns != null ? new sco::ReadOnlyCollection<ObjectTurn>(_turns) : pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
      if (_attackerPower != null) {
        attackerPower_ = _attackerPower.Value;
        hasAttackerPower = true;
      }
      if (_defenderPower != null) {
        defenderPower_ = _defenderPower.Value;
        hasDefenderPower = true;
      }
      stats_ = _stats;
      unitsHealth_ = _unitsHealth != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(_unitsHealth) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
    }
    /// <summary>
    /// Same loop as BattleResult's reader, with this message's numbering: 8 is field 1 varint, 18
    /// is field 2 length-delimited, 24 and 32 are fields 3 and 4 varint, and 90 and 98 are fields
    /// 11 and 12 length-delimited.
    /// </summary>
    public ClientBattleResult(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          input.ReadEnum(ref result_);
          break;
        }
        case 18: {
          turns_ = input.ReadMessageArray<global::Sh.ServerInteraction.ObjectTurn>(tag, global::Sh.ServerInteraction.ObjectTurn.DefaultInstance, extensionRegistry);
          break;
        }
        case 24: {
          // The flag takes ReadInt32's return value, so the power counts as present exactly when
          // the read reports success.
          hasAttackerPower = input.ReadInt32(out attackerPower_);
          break;
        }
        case 32: {
          hasDefenderPower = input.ReadInt32(out defenderPower_);
          break;
        }
        // Case 90 here is statistics at field 11, whereas in BattleResult 90 is defenderChanges; a
        // tag only has meaning within its own message.
        case 90: {
          stats_ = input.ReadMessage<global::Sh.ServerInteraction.ClientBattleStatistic>(global::Sh.ServerInteraction.ClientBattleStatistic.DefaultInstance, extensionRegistry);
          break;
        }
        case 98: {
          unitsHealth_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(tag, global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      if (turns_ == null) {
        turns_ = pb::ReadOnlyCollectionsCache.Get<ObjectTurn>();
      }
      if (unitsHealth_ == null) {
        unitsHealth_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Power values are written only when flagged, so an unset power is left out, while a power set
    /// to 0 still costs 2 bytes (tag plus a one-byte varint).
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) result_, result_);
      if (turns_ != null && turns_.Count > 0) {
        output.WriteMessageArray<ObjectTurn>(2, turns_);
      }
      if (hasAttackerPower) {
        output.WriteInt32(3, attackerPower_);
      }
      if (hasDefenderPower) {
        output.WriteInt32(4, defenderPower_);
      }
      if (stats_ != null) {
        output.WriteMessage(11, stats_);
      }
      if (unitsHealth_ != null && unitsHealth_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>(12, unitsHealth_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Mirrors WriteTo's presence checks; for example, a result plus attackerPower 5 and nothing
    /// else adds the enum's size plus 1 + 1 = 2 bytes for field 3.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Result);
      if (turns_ != null) {
        foreach (ObjectTurn element in turns_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (hasAttackerPower) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, attackerPower_);
      }
      if (hasDefenderPower) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, defenderPower_);
      }
      if (stats_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, stats_);
      }
      if (unitsHealth_ != null) {
        foreach (global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth element in unitsHealth_) {
          size += pb::CodedOutputStream.ComputeMessageSize(12, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Same field-by-field comparison as BattleResult, with flags instead of null checks for the
    /// two power values.
    /// </summary>
    public override bool Equals(object obj) {
      ClientBattleResult other = obj as ClientBattleResult;
      if (other == null) return false;
      if (result_ != other.result_) return false;
      if (turns_ != other.turns_) {
        if (turns_.Count != other.turns_.Count) return false;
        for (int i = 0; i < turns_.Count; i++) {
          if (!turns_[i].Equals(other.turns_[i])) return false;
        }
      }
      // The presence flags must match first, and the values are compared only when the power is
      // set.
      if (hasAttackerPower != other.hasAttackerPower || hasAttackerPower && !attackerPower_.Equals(other.attackerPower_)) return false;
      if (hasDefenderPower != other.hasDefenderPower || hasDefenderPower && !defenderPower_.Equals(other.defenderPower_)) return false;
      if (stats_ == null && other.stats_ != null || stats_ != null && !stats_.Equals(other.stats_)) return false;
      if (unitsHealth_ != other.unitsHealth_) {
        if (unitsHealth_.Count != other.unitsHealth_.Count) return false;
        for (int i = 0; i < unitsHealth_.Count; i++) {
          if (!unitsHealth_[i].Equals(other.unitsHealth_[i])) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The power fields print according to their flags, not according to whether the value is
    /// non-zero.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("result", true, result_, writer);
      PrintField<ObjectTurn>("turns", turns_, writer);
      PrintField("attackerPower", hasAttackerPower, attackerPower_, writer);
      PrintField("defenderPower", hasDefenderPower, defenderPower_, writer);
      PrintField("stats", stats_ != null, stats_, writer);
      PrintField<global::Sh.ServerInteraction.ClientBattleResult.Types.UnitHealth>("unitsHealth", unitsHealth_, writer);
    }
  }

  #endregion

}

#endregion Designer generated code
