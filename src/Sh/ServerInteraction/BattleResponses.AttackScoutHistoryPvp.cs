/*
 * Defines the lite protocol-buffer messages for an attack result, an attack failure, a scouting
 * view of another player, a battle history list and PvP point info. Each of the five responses has
 * its own extension number on BaseResponse. Every message is immutable: its fields are readonly
 * and are filled either by the field-by-field constructor or by the stream constructor, which
 * switches on each tag until input ends. WriteTo and CalcSerializedSize walk the same fields under
 * the same numbers the stream constructor reads, so what one instance writes is what the parser
 * reads back. Equals compares field by field, while GetHashCode returns one constant for every
 * instance.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Response carrying the battle state for an attack; its only field is the nested battle message
  /// under field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AttackResultResponse : pb::GeneratedMessageLite<AttackResultResponse> {
    /// <summary>
    /// Shared instance built once by the static constructor; DefaultInstance and
    /// DefaultInstanceForType both return this object.
    /// </summary>
    static readonly AttackResultResponse defaultInstance;
    /// <summary>
    /// Extension number of this response inside BaseResponse; the sibling responses below use 404
    /// to 407, so each type has its own slot.
    /// </summary>
    public const int CmdFieldNumber = 403;

#pragma warning disable 1591
    /// <summary>
    /// Typed extension handle that pairs BaseResponse with AttackResultResponse.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.AttackResultResponse> Cmd;
#pragma warning restore 1591

    #region Constructors
    /// <summary>
    /// Kept private so instances come only from the field constructor or from parsing.
    /// </summary>
    private AttackResultResponse() { }
    
    #endregion
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public AttackResultResponse(global::Sh.ServerInteraction.BattleInitialState _battle) {
      battle_ = _battle;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public AttackResultResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch(tag) {
            case 0: {
              // Tag 0 is never a valid field key, so parsing aborts with an exception.
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends this message's body, so parsing returns here instead of
              // running on to the end of the stream.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                input.CheckLastTagZero();
                return;
              }
              // Any other tag, including field numbers this class has no case for, goes to
              // ParseUnknownField instead of being treated as an error here.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 10: {
              // The result is assigned, not merged, so a second field 1 in the stream replaces the
              // first.
              battle_ = input.ReadMessage<global::Sh.ServerInteraction.BattleInitialState>(global::Sh.ServerInteraction.BattleInitialState.DefaultInstance, extensionRegistry);
              break;
            }
          }
        }
        
        input.CheckLastTagZero();
    }
    static AttackResultResponse() {
      // The default carries a null battle, so CalcSerializedSize returns 0 and WriteTo writes
      // nothing for it.
      defaultInstance = new AttackResultResponse((global::Sh.ServerInteraction.BattleInitialState) null);
      // Reading BattleResponses.Descriptor makes the runtime initialize that type during this
      // static constructor; the comparison result itself is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
    }
    /// <summary>
    /// Lets any instance, such as DefaultInstance, act as a parsing factory; it returns a new
    /// object and never changes this one.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AttackResultResponse(input, extensionRegistry);
    }

    public static AttackResultResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AttackResultResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.ServerInteraction.BattleInitialState battle_;
    public global::Sh.ServerInteraction.BattleInitialState Battle {
      get { return battle_; }
    }

    /// <summary>
    /// Writes field 1 only when a battle is set, the same condition CalcSerializedSize uses, so a
    /// null battle gives an empty body.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (battle_ != null) {
        output.WriteMessage(1, battle_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums the encoded length of each present field. SerializedSize calls this on every read and
    /// nothing is cached.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (battle_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, battle_);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Returns the same value for every instance. That stays consistent with Equals whatever the
      // fields hold, but hashed collections can tell instances apart only through Equals.
      return 0;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      // Anything that is not an AttackResultResponse, null included, compares unequal.
      AttackResultResponse other = obj as AttackResultResponse;
      if (other == null) {
        return false;
      }
      
      // Two null battles match and a null battle here against a set one there fails; otherwise the
      // nested message's Equals decides.
      if ((this.battle_ == null && other.battle_ != null) || (this.battle_ != null && !this.battle_.Equals(other.battle_))) {
        return false;
      }
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Passes true as the presence flag, so battle is handed to PrintField even when it is null.
      PrintField("battle", true, battle_, writer);
    }
  }
  
  /// <summary>
  /// Response carrying only the reason an attack was refused, as an enum in field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AttackFailResponse : pb::GeneratedMessageLite<AttackFailResponse> {
    static readonly AttackFailResponse defaultInstance;
    /// <summary>
    /// Extension number for the failure response, one above AttackResultResponse.
    /// </summary>
    public const int CmdFieldNumber = 404;

#pragma warning disable 1591
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.AttackFailResponse> Cmd;
#pragma warning restore 1591

    #region Constructors
    private AttackFailResponse() { }
    
    #endregion
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public AttackFailResponse(global::Sh.ServerInteraction.EAttackFailReason _reason) {
      reason_ = _reason;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public AttackFailResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // ReadEnum fills reason_ through ref, which C# allows on a readonly field only
              // inside a constructor. If field 1 never appears, reason_ keeps the enum type's
              // default value of 0.
              input.ReadEnum<global::Sh.ServerInteraction.EAttackFailReason>(ref reason_);
              break;
            }
          }
        }
        
        input.CheckLastTagZero();
    }
    static AttackFailResponse() {
      // The default instance reports UNKNOWN_FAIL as its reason.
      defaultInstance = new AttackFailResponse(global::Sh.ServerInteraction.EAttackFailReason.UNKNOWN_FAIL);
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AttackFailResponse(input, extensionRegistry);
    }

    public static AttackFailResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AttackFailResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.ServerInteraction.EAttackFailReason reason_;
    public global::Sh.ServerInteraction.EAttackFailReason Reason {
      get { return reason_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // No presence test: the reason goes out on every call. The int cast supplies the wire value
      // and the enum itself is passed alongside.
      output.WriteEnum(1, (int) reason_, reason_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Reason returns the same reason_ that WriteTo encodes, so the computed size and the written
      // bytes agree.
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Reason);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      return 0;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      AttackFailResponse other = obj as AttackFailResponse;
      if (other == null) {
        return false;
      }
      
      // Two failures are equal exactly when their reasons match; there is no other field.
      if (this.Reason != other.Reason) {
        return false;
      }
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The reason is always marked present when printed.
      PrintField("reason", true, reason_, writer);
    }
  }
  
  /// <summary>
  /// Response describing a scouted target: location, server time, attacker units, PvP points, an
  /// optional revenge start time and optional attacker, trophy and customization messages.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ScoutPlayerResponse : pb::GeneratedMessageLite<ScoutPlayerResponse> {
    static readonly ScoutPlayerResponse defaultInstance;
    /// <summary>
    /// Extension number for the scouting response.
    /// </summary>
    public const int CmdFieldNumber = 405;

#pragma warning disable 1591
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ScoutPlayerResponse> Cmd;
#pragma warning restore 1591

    #region Constructors
    private ScoutPlayerResponse() {
      // Starts the unit list as the shared empty read-only collection so that it is not null.
      attackerUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
    }
    
    #endregion
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public ScoutPlayerResponse(global::Sh.ServerInteraction.Location _location, int _currentTime, global::Sh.ServerInteraction.PvpPointInfo _pvpPointInfo, scg::IList<global::Sh.ServerInteraction.UnitEntry> _attackerUnits, int? _revengedBattleStartTime, global::Sh.ServerInteraction.VisitorLocationInfo _attackerInfo, global::Sh.ServerInteraction.TrophiesInfo _defenderTrophiesInfo, global::Sh.ServerInteraction.CurrentCustomizeItems _customizeItems) {
      location_ = _location;
      currentTime_ = _currentTime;
      // ReadOnlyCollection wraps the caller's list as a view, not a copy, so the caller must not
      // change that list after handing it over.
      attackerUnits_ = _attackerUnits != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry>(_attackerUnits) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      pvpPointInfo_ = _pvpPointInfo;
      // Only a supplied value sets the presence flag; otherwise both fields keep their defaults of
      // false and 0.
      if (_revengedBattleStartTime != null) {
        revengedBattleStartTime_ = _revengedBattleStartTime.Value;
        hasRevengedBattleStartTime = true;
      }
      attackerInfo_ = _attackerInfo;
      defenderTrophiesInfo_ = _defenderTrophiesInfo;
      customizeItems_ = _customizeItems;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public ScoutPlayerResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 10: {
              location_ = input.ReadMessage<global::Sh.ServerInteraction.Location>(global::Sh.ServerInteraction.Location.DefaultInstance, extensionRegistry);
              break;
            }
            case 16: {
              // The read result is ignored because currentTime has no presence flag; an absent
              // field simply leaves 0.
              input.ReadInt32(out currentTime_);
              break;
            }
            case 26: {
              // Passes the current tag and the entry prototype to ReadMessageArray; the collection
              // it returns replaces the field's previous value.
              attackerUnits_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEntry>(tag, global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
              break;
            }
            case 42: {
              pvpPointInfo_ = input.ReadMessage<global::Sh.ServerInteraction.PvpPointInfo>(global::Sh.ServerInteraction.PvpPointInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 72: {
              // Presence comes from ReadInt32's result, so the flag is set only when field 9 was
              // actually read.
              hasRevengedBattleStartTime = input.ReadInt32(out revengedBattleStartTime_);
              break;
            }
            case 90: {
              attackerInfo_ = input.ReadMessage<global::Sh.ServerInteraction.VisitorLocationInfo>(global::Sh.ServerInteraction.VisitorLocationInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 98: {
              defenderTrophiesInfo_ = input.ReadMessage<global::Sh.ServerInteraction.TrophiesInfo>(global::Sh.ServerInteraction.TrophiesInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 106: {
              customizeItems_ = input.ReadMessage<global::Sh.ServerInteraction.CurrentCustomizeItems>(global::Sh.ServerInteraction.CurrentCustomizeItems.DefaultInstance, extensionRegistry);
              break;
            }
          }
        }
        // On the normal end of input with no field 3 seen, the shared empty collection is put in,
        // so AttackerUnitsNullOrEmpty can read Count.
        if (attackerUnits_ == null) { attackerUnits_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>(); }
        input.CheckLastTagZero();
    }
    static ScoutPlayerResponse() {
      // All-absent default: its only encoded field is currentTime, which takes 2 bytes (one tag
      // byte of 16 and one varint byte for 0).
      defaultInstance = new ScoutPlayerResponse(null, 0, null, null, null, null, null, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ScoutPlayerResponse(input, extensionRegistry);
    }

    public static ScoutPlayerResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ScoutPlayerResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.ServerInteraction.Location location_;
    public global::Sh.ServerInteraction.Location Location {
      get { return location_; }
    }
    
    /// <summary>
    /// A plain int with no presence flag, so 0 and absent look the same.
    /// </summary>
    private readonly int currentTime_;
    public int CurrentTime {
      get { return currentTime_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> attackerUnits_;
    /// <summary>
    /// Tests only Count, so it depends on attackerUnits_ holding an empty collection rather than
    /// null.
    /// </summary>
    public bool AttackerUnitsNullOrEmpty {
      get { return attackerUnits_.Count == 0; }
    }
    /// <summary>
    /// Returns the held collection itself, not a copy.
    /// </summary>
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> AttackerUnitsList {
      get { return attackerUnits_; }
    }
    
    private readonly global::Sh.ServerInteraction.PvpPointInfo pvpPointInfo_;
    public global::Sh.ServerInteraction.PvpPointInfo PvpPointInfo {
      get { return pvpPointInfo_; }
    }
    
    /// <summary>
    /// Presence flag paired with revengedBattleStartTime_, because an int alone cannot tell 0 from
    /// absent.
    /// </summary>
    private readonly bool hasRevengedBattleStartTime;
    private readonly int revengedBattleStartTime_;
    public bool HasRevengedBattleStartTime {
      get { return hasRevengedBattleStartTime; }
    }
    /// <summary>
    /// Reads 0 when HasRevengedBattleStartTime is false, so callers should check the flag first.
    /// </summary>
    public int RevengedBattleStartTime {
      get { return revengedBattleStartTime_; }
    }
    
    private readonly global::Sh.ServerInteraction.VisitorLocationInfo attackerInfo_;
    /// <summary>
    /// Message-typed fields use null for absence, so these Has properties are plain null checks.
    /// </summary>
    public bool HasAttackerInfo {
      get { return attackerInfo_ != null; }
    }
    public global::Sh.ServerInteraction.VisitorLocationInfo AttackerInfo {
      get { return attackerInfo_; }
    }
    
    private readonly global::Sh.ServerInteraction.TrophiesInfo defenderTrophiesInfo_;
    public bool HasDefenderTrophiesInfo {
      get { return defenderTrophiesInfo_ != null; }
    }
    public global::Sh.ServerInteraction.TrophiesInfo DefenderTrophiesInfo {
      get { return defenderTrophiesInfo_; }
    }
    
    private readonly global::Sh.ServerInteraction.CurrentCustomizeItems customizeItems_;
    public bool HasCustomizeItems {
      get { return customizeItems_ != null; }
    }
    public global::Sh.ServerInteraction.CurrentCustomizeItems CustomizeItems {
      get { return customizeItems_; }
    }
    
    /// <summary>
    /// Writes in ascending field order 1, 2, 3, 5, 9, 11, 12, 13. currentTime is always written,
    /// the unit list only when it is non-empty, and each other field only when present.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (location_ != null) {
        output.WriteMessage(1, location_);
      }
      output.WriteInt32(2, currentTime_);
      if (attackerUnits_ != null && attackerUnits_.Count > 0) {
        // Each unit goes out as its own field-3 entry, matching the per-element loop in
        // CalcSerializedSize.
        output.WriteMessageArray(3, attackerUnits_);
      }
      if (pvpPointInfo_ != null) {
        output.WriteMessage(5, pvpPointInfo_);
      }
      if (hasRevengedBattleStartTime) {
        output.WriteInt32(9, revengedBattleStartTime_);
      }
      if (attackerInfo_ != null) {
        output.WriteMessage(11, attackerInfo_);
      }
      if (defenderTrophiesInfo_ != null) {
        output.WriteMessage(12, defenderTrophiesInfo_);
      }
      if (customizeItems_ != null) {
        output.WriteMessage(13, customizeItems_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo field by field. Example: no location, currentTime 0, two units and nothing
    /// else gives 2 bytes for field 2 plus each unit's own field-3 size; an empty list adds 0,
    /// matching WriteTo skipping it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (location_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, location_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(2, currentTime_);
      if (attackerUnits_ != null) {
        foreach(global::Sh.ServerInteraction.UnitEntry element in attackerUnits_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (pvpPointInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(5, pvpPointInfo_);
      }
      if (hasRevengedBattleStartTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, revengedBattleStartTime_);
      }
      if (attackerInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, attackerInfo_);
      }
      if (defenderTrophiesInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(12, defenderTrophiesInfo_);
      }
      if (customizeItems_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(13, customizeItems_);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      return 0;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      // Non-ScoutPlayerResponse arguments, null included, compare unequal.
      ScoutPlayerResponse other = obj as ScoutPlayerResponse;
      if (other == null) {
        return false;
      }
      
      if ((this.location_ == null && other.location_ != null) || (this.location_ != null && !this.location_.Equals(other.location_))) {
        return false;
      }
      
      if (this.currentTime_ != other.currentTime_) {
        return false;
      }
      
      // The same list object counts as equal. Otherwise the counts must match and entries are
      // compared pairwise in order, so the same units in another order are unequal.
      if(attackerUnits_ != other.attackerUnits_) {
        if(attackerUnits_.Count != other.attackerUnits_.Count) {
          return false;
        }
        for(int ix=0; ix < attackerUnits_.Count; ix++) {
          if(!attackerUnits_[ix].Equals(other.attackerUnits_[ix])) {
            return false;
          }
        }
      }
      
      if ((this.pvpPointInfo_ == null && other.pvpPointInfo_ != null) || (this.pvpPointInfo_ != null && !this.pvpPointInfo_.Equals(other.pvpPointInfo_))) {
        return false;
      }
      
      // Revenge times are compared only when both sides have the flag set; two instances without
      // it are equal whatever int each stores.
      if (hasRevengedBattleStartTime != other.hasRevengedBattleStartTime || (hasRevengedBattleStartTime && !revengedBattleStartTime_.Equals(other.revengedBattleStartTime_))) {
        return false;
      }
      
      if ((this.attackerInfo_ == null && other.attackerInfo_ != null) || (this.attackerInfo_ != null && !this.attackerInfo_.Equals(other.attackerInfo_))) {
        return false;
      }
      
      if ((this.defenderTrophiesInfo_ == null && other.defenderTrophiesInfo_ != null) || (this.defenderTrophiesInfo_ != null && !this.defenderTrophiesInfo_.Equals(other.defenderTrophiesInfo_))) {
        return false;
      }
      
      if ((this.customizeItems_ == null && other.customizeItems_ != null) || (this.customizeItems_ != null && !this.customizeItems_.Equals(other.customizeItems_))) {
        return false;
      }
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The second argument is the presence flag handed to PrintField: always true for location,
      // currentTime and pvpPointInfo, the has-flag for the revenge time, and a null check for the
      // last three. The unit list uses the overload with no flag.
      PrintField("location", true, location_, writer);
      PrintField("currentTime", true, currentTime_, writer);
      PrintField("attackerUnits", attackerUnits_, writer);
      PrintField("pvpPointInfo", true, pvpPointInfo_, writer);
      PrintField("revengedBattleStartTime", hasRevengedBattleStartTime, revengedBattleStartTime_, writer);
      PrintField("attackerInfo", attackerInfo_ != null, attackerInfo_, writer);
      PrintField("defenderTrophiesInfo", defenderTrophiesInfo_ != null, defenderTrophiesInfo_, writer);
      PrintField("customizeItems", customizeItems_ != null, customizeItems_, writer);
    }
  }
  
  /// <summary>
  /// Response listing past battles as HistoryEntry messages in field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleHistoryResponse : pb::GeneratedMessageLite<BattleHistoryResponse> {
    static readonly BattleHistoryResponse defaultInstance;
    /// <summary>
    /// Extension number for the battle history response.
    /// </summary>
    public const int CmdFieldNumber = 406;

#pragma warning disable 1591
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.BattleHistoryResponse> Cmd;
#pragma warning restore 1591

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public BattleHistoryResponse(scg::IList<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry> _historyEntries) {
      historyEntries_ = _historyEntries != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry>(_historyEntries) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry>();
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public BattleHistoryResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 10: {
              historyEntries_ = input.ReadMessageArray<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry>(tag, global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry.DefaultInstance, extensionRegistry);
              break;
            }
          }
        }
        // Swaps in the shared empty list when no entry arrived before the end of input, so
        // HistoryEntriesNullOrEmpty can read Count.
        if (historyEntries_ == null) { historyEntries_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry>(); }
        input.CheckLastTagZero();
    }
    static BattleHistoryResponse() {
      // The default history is the shared empty list, which serializes to 0 bytes.
      defaultInstance = new BattleHistoryResponse((scg::IList<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry>) null);
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
    }
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleHistoryResponse(input, extensionRegistry);
    }

    public static BattleHistoryResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BattleHistoryResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Nested types
    /// <summary>
    /// Holds the message nested in BattleHistoryResponse.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One history row: a battle, whether it can be replayed, and optional copied location
      /// changes.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class HistoryEntry : pb::GeneratedMessageLite<HistoryEntry> {
        /// <summary>
        /// Shared default entry built by the static constructor below.
        /// </summary>
        static readonly HistoryEntry defaultInstance;

        #region Constructors
        private HistoryEntry() { }
        
        #endregion
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public HistoryEntry(global::Sh.ServerInteraction.BattleEntry _battleEntry, bool _replaySupported, global::Sh.ServerInteraction.CopiedLocationChanges _locationChanges) {
          battleEntry_ = _battleEntry;
          replaySupported_ = _replaySupported;
          locationChanges_ = _locationChanges;
        }
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public HistoryEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                case 10: {
                  battleEntry_ = input.ReadMessage<global::Sh.ServerInteraction.BattleEntry>(global::Sh.ServerInteraction.BattleEntry.DefaultInstance, extensionRegistry);
                  break;
                }
                case 16: {
                  // The read result is ignored; when field 2 is absent the flag stays false.
                  input.ReadBool(out replaySupported_);
                  break;
                }
                case 26: {
                  locationChanges_ = input.ReadMessage<global::Sh.ServerInteraction.CopiedLocationChanges>(global::Sh.ServerInteraction.CopiedLocationChanges.DefaultInstance, extensionRegistry);
                  break;
                }
              }
            }
            
            input.CheckLastTagZero();
        }
        static HistoryEntry() {
          // Default entry with no battle, no replay and no location changes; its size is the 2
          // bytes of field 2 holding false.
          defaultInstance = new HistoryEntry(null, false, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new HistoryEntry(input, extensionRegistry);
        }

        public static HistoryEntry DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override HistoryEntry DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        private readonly global::Sh.ServerInteraction.BattleEntry battleEntry_;
        public global::Sh.ServerInteraction.BattleEntry BattleEntry {
          get { return battleEntry_; }
        }
        
        /// <summary>
        /// No presence flag, so false and absent cannot be told apart.
        /// </summary>
        private readonly bool replaySupported_;
        public bool ReplaySupported {
          get { return replaySupported_; }
        }
        
        private readonly global::Sh.ServerInteraction.CopiedLocationChanges locationChanges_;
        /// <summary>
        /// Only location changes have a Has property; battleEntry is tested for null by callers
        /// directly.
        /// </summary>
        public bool HasLocationChanges {
          get { return locationChanges_ != null; }
        }
        public global::Sh.ServerInteraction.CopiedLocationChanges LocationChanges {
          get { return locationChanges_; }
        }

        /// <summary>
        /// replaySupported is written even when false, so every entry carries field 2.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (battleEntry_ != null) {
            output.WriteMessage(1, battleEntry_);
          }
          output.WriteBool(2, replaySupported_);
          if (locationChanges_ != null) {
            output.WriteMessage(3, locationChanges_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Sums the present message fields plus the always-present bool, using the same conditions
        /// as WriteTo.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (battleEntry_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, battleEntry_);
          }
          size += pb::CodedOutputStream.ComputeBoolSize(2, replaySupported_);
          if (locationChanges_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, locationChanges_);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          return 0;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object obj) {
          // A null or non-HistoryEntry argument compares unequal.
          BattleHistoryResponse.Types.HistoryEntry other = obj as BattleHistoryResponse.Types.HistoryEntry;
          if (other == null) {
            return false;
          }

          // Null matching follows the same rule as the other message fields: both null passes, a
          // null here against a set one fails, otherwise the nested Equals decides.
          if ((this.battleEntry_ == null && other.battleEntry_ != null) || (this.battleEntry_ != null && !this.battleEntry_.Equals(other.battleEntry_))) {
            return false;
          }
          
          if (this.replaySupported_ != other.replaySupported_) {
            return false;
          }
          
          if ((this.locationChanges_ == null && other.locationChanges_ != null) || (this.locationChanges_ != null && !this.locationChanges_.Equals(other.locationChanges_))) {
            return false;
          }
          
          return true;
        }
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          // battleEntry and replaySupported are always marked present, while locationChanges is
          // marked only when set.
          PrintField("battleEntry", true, battleEntry_, writer);
          PrintField("replaySupported", true, replaySupported_, writer);
          PrintField("locationChanges", locationChanges_ != null, locationChanges_, writer);
        }
      }
    }
    #endregion
    
    /// <summary>
    /// Read-only list of entries; the constructors above put in the shared empty collection instead
    /// of null.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry> historyEntries_;
    public bool HistoryEntriesNullOrEmpty {
      // Tests Count only and relies on the field not being null.
      get { return historyEntries_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry> HistoryEntriesList {
      get { return historyEntries_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Writes nothing for an empty list, so an empty history has a 0-byte body.
      if (historyEntries_ != null && historyEntries_.Count > 0) {
        output.WriteMessageArray(1, historyEntries_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each entry is sized with its own field-1 tag; an empty list gives 0, matching WriteTo.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (historyEntries_ != null) {
        foreach(global::Sh.ServerInteraction.BattleHistoryResponse.Types.HistoryEntry element in historyEntries_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      return 0;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      BattleHistoryResponse other = obj as BattleHistoryResponse;
      if (other == null) {
        return false;
      }

      // Same list object means equal. Otherwise the counts and then each entry in order must
      // match, so order matters.
      if(historyEntries_ != other.historyEntries_) {
        if(historyEntries_.Count != other.historyEntries_.Count) {
          return false;
        }
        for(int ix=0; ix < historyEntries_.Count; ix++) {
          if(!historyEntries_[ix].Equals(other.historyEntries_[ix])) {
            return false;
          }
        }
      }
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Prints the list through the overload that takes no presence flag.
      PrintField("historyEntries", historyEntries_, writer);
    }
  }
  
  /// <summary>
  /// Response wrapping one PvpPointInfo message in field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PvpPointInfoResponse : pb::GeneratedMessageLite<PvpPointInfoResponse> {
    static readonly PvpPointInfoResponse defaultInstance;
    /// <summary>
    /// Extension number for the PvP point response, the last of the five in this group.
    /// </summary>
    public const int CmdFieldNumber = 407;

#pragma warning disable 1591
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.PvpPointInfoResponse> Cmd;
#pragma warning restore 1591

    #region Constructors
    private PvpPointInfoResponse() { }
    
    #endregion
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public PvpPointInfoResponse(global::Sh.ServerInteraction.PvpPointInfo _pvpPointInfo) {
      // A null argument leaves the field absent and makes the body empty.
      pvpPointInfo_ = _pvpPointInfo;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public PvpPointInfoResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Tag 10 is field 1 as a length-delimited message; a repeated field 1 replaces the earlier
        // value.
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
            case 10: {
              pvpPointInfo_ = input.ReadMessage<global::Sh.ServerInteraction.PvpPointInfo>(global::Sh.ServerInteraction.PvpPointInfo.DefaultInstance, extensionRegistry);
              break;
            }
          }
        }
        
        input.CheckLastTagZero();
    }
    static PvpPointInfoResponse() {
      defaultInstance = new PvpPointInfoResponse((global::Sh.ServerInteraction.PvpPointInfo) null);
      // The default holds no point info and so encodes to 0 bytes.
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PvpPointInfoResponse(input, extensionRegistry);
    }

    public static PvpPointInfoResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PvpPointInfoResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.ServerInteraction.PvpPointInfo pvpPointInfo_;
    public global::Sh.ServerInteraction.PvpPointInfo PvpPointInfo {
      get { return pvpPointInfo_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Writes field 1 only when point info is present.
      if (pvpPointInfo_ != null) {
        output.WriteMessage(1, pvpPointInfo_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // The size is 0 without point info, otherwise the nested message's field-1 size.
      if (pvpPointInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, pvpPointInfo_);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      return 0;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      PvpPointInfoResponse other = obj as PvpPointInfoResponse;
      if (other == null) {
        return false;
      }
      
      // Equal when both are null or the nested Equals accepts the other's value; a null here
      // against a set value fails.
      if ((this.pvpPointInfo_ == null && other.pvpPointInfo_ != null) || (this.pvpPointInfo_ != null && !this.pvpPointInfo_.Equals(other.pvpPointInfo_))) {
        return false;
      }
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Marks pvpPointInfo present even when it is null.
      PrintField("pvpPointInfo", true, pvpPointInfo_, writer);
    }
  }
  #endregion
}

#endregion Designer generated code
