/*
 * Defines a battle record message and a nested CharacterEntry message describing one side of a
 * battle, both built on the Protocol Buffers GeneratedMessageLite base. Each message is built
 * either from constructor arguments, where a null argument leaves the field absent, or by reading
 * wire tags from an ICodedInputStream until the input ends. Optional scalars carry a has-flag
 * beside the value, and optional sub-messages count as present when non-null. WriteTo,
 * CalcSerializedSize, Equals and PrintTo all apply that same presence rule, so changing a field
 * means changing it in each of them and in the parsing switch.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {

  #region Messages
  /// <summary>
  /// One battle record whose fields are readonly and set only by a constructor; battle time and
  /// result are treated as always present, while every other field carries presence through a
  /// has-flag or a non-null reference.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleEntry : Google.ProtocolBuffers.GeneratedMessageLite<BattleEntry> {
    /// <summary>
    /// Shared empty value used as the prototype when a BattleEntry is read as a nested message:
    /// battle time 0, result WIN, and every optional field absent because each nullable or
    /// reference argument is null.
    /// </summary>
    private static readonly BattleEntry defaultInstance = new BattleEntry(0, null, null, global::Sh.Settings.BattleResultType.WIN, null, null, null, null, null, null, null, null);

    #region Properties

    /// <summary>
    /// Presence flag for replayId_; ReplayId is only meaningful when this is true, so callers check
    /// HasReplayId first.
    /// </summary>
    private readonly bool hasReplayId;
    private readonly long replayId_;
    private readonly int battleTime_;
    private readonly global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry attacker_;
    private readonly global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry defender_;
    /// <summary>
    /// The initializer runs before every constructor body, so a parsed message that never sees tag
    /// 40 keeps WIN; unlike most fields, result has no has-flag.
    /// </summary>
    private readonly global::Sh.Settings.BattleResultType result_ = global::Sh.Settings.BattleResultType.WIN;

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves every field at its default except result_, which its initializer sets to WIN.
    /// </summary>
    private BattleEntry() {
    }
    /// <summary>
    /// For each nullable argument, null leaves the field absent with its has-flag false, while any
    /// value marks it present: _ratingDelta = 0 gives RatingDelta 0 with HasRatingDelta true, but
    /// null gives HasRatingDelta false. Reference arguments are stored as given, so null means
    /// absent.
    /// </summary>
    public BattleEntry(
        int _battleTime,
        global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry _attacker,
        global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry _defender,
        global::Sh.Settings.BattleResultType _result,
        long? _replayId,
        int? _ratingDelta,
        global::Sh.Settings.Resources _stolenResources,
        global::Sh.ServerInteraction.CopiedLocationChanges _copiedLocationChanges,
        int? _revengeTime,
        global::Sh.Settings.BattleType? _battleType,
        int? _tourneyScoreDelta,
        int? _clanResourceDelta) {
      if (_replayId != null) {
        replayId_ = _replayId.Value;
        hasReplayId = true;
      }
      battleTime_ = _battleTime;
      attacker_ = _attacker;
      defender_ = _defender;
      result_ = _result;
      if (_ratingDelta != null) {
        ratingDelta_ = _ratingDelta.Value;
        hasRatingDelta = true;
      }
      stolenResources_ = _stolenResources;
      copiedLocationChanges_ = _copiedLocationChanges;
      if (_revengeTime != null) {
        revengeTime_ = _revengeTime.Value;
        hasRevengeTime = true;
      }
      if (_battleType != null) {
        battleType_ = _battleType.Value;
        hasBattleType = true;
      }
      if (_tourneyScoreDelta != null) {
        tourneyScoreDelta_ = _tourneyScoreDelta.Value;
        hasTourneyScoreDelta = true;
      }
      if (_clanResourceDelta != null) {
        clanResourceDelta_ = _clanResourceDelta.Value;
        hasClanResourceDelta = true;
      }
    }
    /// <summary>
    /// Each case label is a wire tag, the field number shifted left three bits plus the wire type:
    /// 8 is field 1 as a varint (1&lt;&lt;3 | 0), 26 is field 3 length-delimited (3&lt;&lt;3 | 2),
    /// 74 is field 9 length-delimited. If a tag appears twice, the later value overwrites the
    /// earlier one.
    /// </summary>
    public BattleEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A tag of 0 is never valid on the wire, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group, so the
            // constructor returns at once.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other tag is handed to the base class's ParseUnknownField.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            // The bool returned by ReadInt64 becomes the presence flag, so only a successful read
            // marks the replay id present.
            hasReplayId = input.ReadInt64(out replayId_);
            break;
          }
          case 16: {
            // No presence is tracked here; when tag 16 is absent, battle time stays 0.
            input.ReadInt32(out battleTime_);
            break;
          }
          case 26: {
            // Sub-messages are read using CharacterEntry's DefaultInstance as the prototype and
            // the same extension registry.
            attacker_ = input.ReadMessage(global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            defender_ = input.ReadMessage(global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 40: {
            // The return value is discarded here, unlike tag 88 below, so result carries no
            // presence flag.
            input.ReadEnum(ref result_);
            break;
          }
          case 48: {
            hasRatingDelta = input.ReadInt32(out ratingDelta_);
            break;
          }
          case 58: {
            stolenResources_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            copiedLocationChanges_ = input.ReadMessage(global::Sh.ServerInteraction.CopiedLocationChanges.DefaultInstance, extensionRegistry);
            break;
          }
          case 80: {
            hasRevengeTime = input.ReadInt32(out revengeTime_);
            break;
          }
          case 88: {
            // hasBattleType becomes true only when ReadEnum returns true; otherwise the flag stays
            // false.
            if (input.ReadEnum(ref battleType_)) {
              hasBattleType = true;
            }
            break;
          }
          case 96: {
            hasTourneyScoreDelta = input.ReadInt32(out tourneyScoreDelta_);
            break;
          }
          case 104: {
            hasClanResourceDelta = input.ReadInt32(out clanResourceDelta_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }

    #endregion
    

    /// <summary>
    /// Reading Battle.Descriptor forces Battle's static initialization to run before BattleEntry is
    /// first used; the comparison result itself is discarded.
    /// </summary>
    static BattleEntry() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    /// <summary>
    /// Lets the base class build a new BattleEntry from a stream through the parsing constructor,
    /// for instance when this instance is passed as the prototype to ReadMessage.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new BattleEntry(input, extensionRegistry);
    }

    public static BattleEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    

    public bool HasReplayId {
      get { return hasReplayId; }
    }
    public long ReplayId {
      get { return replayId_; }
    }

    public int BattleTime {
      get { return battleTime_; }
    }

    public global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry Attacker {
      get { return attacker_; }
    }

    public global::Sh.ServerInteraction.BattleEntry.Types.CharacterEntry Defender {
      get { return defender_; }
    }

    public global::Sh.Settings.BattleResultType Result {
      get { return result_; }
    }

    /// <summary>
    /// Presence flag for ratingDelta_; it is set by the value constructor or by the result of
    /// ReadInt32 on tag 48.
    /// </summary>
    private readonly bool hasRatingDelta;
    private readonly int ratingDelta_;
    public bool HasRatingDelta {
      get { return hasRatingDelta; }
    }
    public int RatingDelta {
      get { return ratingDelta_; }
    }

    private readonly global::Sh.Settings.Resources stolenResources_;
    /// <summary>
    /// A non-null reference is the only presence signal for the resources sub-message; there is no
    /// separate flag.
    /// </summary>
    public bool HasStolenResources {
      get { return stolenResources_ != null; }
    }
    public global::Sh.Settings.Resources StolenResources {
      get { return stolenResources_; }
    }

    private readonly global::Sh.ServerInteraction.CopiedLocationChanges copiedLocationChanges_;
    public bool HasCopiedLocationChanges {
      get { return copiedLocationChanges_ != null; }
    }
    public global::Sh.ServerInteraction.CopiedLocationChanges CopiedLocationChanges {
      get { return copiedLocationChanges_; }
    }

    /// <summary>
    /// Presence flag for revengeTime_, set from tag 80 or a non-null _revengeTime.
    /// </summary>
    private readonly bool hasRevengeTime;
    private readonly int revengeTime_;
    public bool HasRevengeTime {
      get { return hasRevengeTime; }
    }
    public int RevengeTime {
      get { return revengeTime_; }
    }

    private readonly bool hasBattleType;
    private readonly global::Sh.Settings.BattleType battleType_;
    public bool HasBattleType {
      get { return hasBattleType; }
    }
    public global::Sh.Settings.BattleType BattleType {
      get { return battleType_; }
    }

    private readonly bool hasTourneyScoreDelta;
    private readonly int tourneyScoreDelta_;
    public bool HasTourneyScoreDelta {
      get { return hasTourneyScoreDelta; }
    }
    public int TourneyScoreDelta {
      get { return tourneyScoreDelta_; }
    }

    private readonly bool hasClanResourceDelta;
    private readonly int clanResourceDelta_;
    public bool HasClanResourceDelta {
      get { return hasClanResourceDelta; }
    }
    public int ClanResourceDelta {
      get { return clanResourceDelta_; }
    }

    /// <summary>
    /// Writes fields in ascending field number, the same numbers the parser's tags encode. Field 2
    /// (battle time) and field 5 (result) are written every time, even when they are 0 or WIN.
    /// Every other field is written only when its has-flag is set or its reference is non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasReplayId) {
        output.WriteInt64(1, replayId_);
      }
      output.WriteInt32(2, battleTime_);
      if (attacker_ != null) {
        output.WriteMessage(3, attacker_);
      }
      if (defender_ != null) {
        output.WriteMessage(4, defender_);
      }
      output.WriteEnum(5, (int) result_, result_);
      if (hasRatingDelta) {
        output.WriteInt32(6, ratingDelta_);
      }
      if (stolenResources_ != null) {
        output.WriteMessage(7, stolenResources_);
      }
      if (copiedLocationChanges_ != null) {
        output.WriteMessage(9, copiedLocationChanges_);
      }
      if (hasRevengeTime) {
        output.WriteInt32(10, revengeTime_);
      }
      if (hasBattleType) {
        output.WriteEnum(11, (int) battleType_, battleType_);
      }
      if (hasTourneyScoreDelta) {
        output.WriteInt32(12, tourneyScoreDelta_);
      }
      if (hasClanResourceDelta) {
        output.WriteInt32(13, clanResourceDelta_);
      }
    }

    /// <summary>
    /// Recomputed on every read; nothing is cached.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Adds up the encoded size of every field WriteTo writes, using the same presence tests, so
    /// the two methods must change together. Each Compute call includes the tag: field 2 holding 5
    /// costs one tag byte (16) plus one varint byte, 2 bytes in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasReplayId) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, replayId_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(2, battleTime_);
      if (attacker_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, attacker_);
      }
      if (defender_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, defender_);
      }
      // Reads the Result property while the other lines read fields directly; both yield result_.
      size += pb::CodedOutputStream.ComputeEnumSize(5, (int) Result);
      if (hasRatingDelta) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, ratingDelta_);
      }
      if (stolenResources_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, stolenResources_);
      }
      if (copiedLocationChanges_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(9, copiedLocationChanges_);
      }
      if (hasRevengeTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(10, revengeTime_);
      }
      if (hasBattleType) {
        size += pb::CodedOutputStream.ComputeEnumSize(11, (int) BattleType);
      }
      if (hasTourneyScoreDelta) {
        size += pb::CodedOutputStream.ComputeInt32Size(12, tourneyScoreDelta_);
      }
      if (hasClanResourceDelta) {
        size += pb::CodedOutputStream.ComputeInt32Size(13, clanResourceDelta_);
      }
      return size;
    }

    /// <summary>
    /// Every instance returns the same hash, which stays consistent with Equals because equal
    /// objects then always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field. An optional scalar must agree on its has-flag and is compared by
    /// value only when set. A sub-message counts null and null as equal; otherwise Equals is called
    /// on the non-null side, so a null here against a non-null other returns false.
    /// </summary>
    public override bool Equals(object obj) {
      BattleEntry other = obj as BattleEntry;
      if (other == null) return false;
      if (hasReplayId != other.hasReplayId || hasReplayId && !replayId_.Equals(other.replayId_)) return false;
      if (battleTime_ != other.battleTime_) return false;
      if (attacker_ == null && other.attacker_ != null || attacker_ != null && !attacker_.Equals(other.attacker_)) return false;
      if (defender_ == null && other.defender_ != null || defender_ != null && !defender_.Equals(other.defender_)) return false;
      if (result_ != other.result_) return false;
      if (hasRatingDelta != other.hasRatingDelta || hasRatingDelta && !ratingDelta_.Equals(other.ratingDelta_)) return false;
      if (stolenResources_ == null && other.stolenResources_ != null || stolenResources_ != null && !stolenResources_.Equals(other.stolenResources_)) return false;
      if (copiedLocationChanges_ == null && other.copiedLocationChanges_ != null || copiedLocationChanges_ != null && !copiedLocationChanges_.Equals(other.copiedLocationChanges_)) return false;
      if (hasRevengeTime != other.hasRevengeTime || hasRevengeTime && !revengeTime_.Equals(other.revengeTime_)) return false;
      if (hasBattleType != other.hasBattleType || hasBattleType && !battleType_.Equals(other.battleType_)) return false;
      if (hasTourneyScoreDelta != other.hasTourneyScoreDelta || hasTourneyScoreDelta && !tourneyScoreDelta_.Equals(other.tourneyScoreDelta_)) return false;
      if (hasClanResourceDelta != other.hasClanResourceDelta || hasClanResourceDelta && !clanResourceDelta_.Equals(other.clanResourceDelta_)) return false;
      return true;
    }

    /// <summary>
    /// Passes each field to the base PrintField along with a presence flag; battle time, both
    /// CharacterEntry fields and result are passed true, so they are always printed as present
    /// whatever their value.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("replayId", hasReplayId, replayId_, writer);
      PrintField("battleTime", true, battleTime_, writer);
      PrintField("attacker", true, attacker_, writer);
      PrintField("defender", true, defender_, writer);
      PrintField("result", true, result_, writer);
      PrintField("ratingDelta", hasRatingDelta, ratingDelta_, writer);
      PrintField("stolenResources", stolenResources_ != null, stolenResources_, writer);
      PrintField("copiedLocationChanges", copiedLocationChanges_ != null, copiedLocationChanges_, writer);
      PrintField("revengeTime", hasRevengeTime, revengeTime_, writer);
      PrintField("battleType", hasBattleType, battleType_, writer);
      PrintField("tourneyScoreDelta", hasTourneyScoreDelta, tourneyScoreDelta_, writer);
      PrintField("clanResourceDelta", hasClanResourceDelta, clanResourceDelta_, writer);
    }

    #region messageclasses

    /// <summary>
    /// Container for the nested message types of BattleEntry.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {

    /// <summary>
    /// One participant in a battle: a character sub-message, optional clan info, three repeated
    /// sub-message lists and an optional integer. The lists are exposed as ReadOnlyCollection
    /// instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class CharacterEntry : Google.ProtocolBuffers.GeneratedMessageLite<CharacterEntry> {
      

      #region Static variables

      /// <summary>
      /// Prototype with every field absent; the null list arguments become the cached empty
      /// collections.
      /// </summary>
      private static readonly CharacterEntry defaultInstance = new CharacterEntry(null, null, null, null, null, null);

      #endregion

      #region Properties

      private readonly global::Sh.ServerInteraction.Character character_;

      #endregion

      #region Constructors

      /// <summary>
      /// Fills each list with the shared empty read-only collection from ReadOnlyCollectionsCache,
      /// so Count can be read without a null check.
      /// </summary>
      private CharacterEntry() {
        spells_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellInfo>();
        defenceObjects_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.DefenceObject>();
        unitViews_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitViewEntry>();
      }
      /// <summary>
      /// A null list argument becomes the cached empty collection. A non-null list is wrapped, not
      /// copied, in a ReadOnlyCollection, so later changes to the caller's list show through the
      /// wrapper.
      /// </summary>
      public CharacterEntry(
          global::Sh.ServerInteraction.Character _character,
          global::Sh.ServerInteraction.ClanInfo _clanInfo,
          global::System.Collections.Generic.IList<global::Sh.ServerInteraction.SpellInfo> _spells,
          global::System.Collections.Generic.IList<global::Sh.ServerInteraction.DefenceObject> _defenceObjects,
          global::System.Collections.Generic.IList<global::Sh.ServerInteraction.UnitViewEntry> _unitViews,
          int? _unitPowers) {
        character_ = _character;
        clanInfo_ = _clanInfo;
        spells_ = _spells == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellInfo>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.SpellInfo>(_spells);
        defenceObjects_ = _defenceObjects == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.DefenceObject>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.DefenceObject>(_defenceObjects);
        unitViews_ = _unitViews == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitViewEntry>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitViewEntry>(_unitViews);
        if (_unitPowers != null) {
          unitPowers_ = _unitPowers.Value;
          hasUnitPowers = true;
        }
      }
      /// <summary>
      /// Reads tags in the same way as BattleEntry: 10 is field 1 length-delimited (1&lt;&lt;3 |
      /// 2), 26 is field 3, 34, 42 and 50 are the repeated fields 4, 5 and 6, and 56 is field 7 as
      /// a varint.
      /// </summary>
      public CharacterEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 10: {
              character_ = input.ReadMessage(global::Sh.ServerInteraction.Character.DefaultInstance, extensionRegistry);
              break;
            }
            case 26: {
              clanInfo_ = input.ReadMessage(global::Sh.ServerInteraction.ClanInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 34: {
              // ReadMessageArray is given the current tag and returns the list to store; the
              // assignment replaces whatever spells_ held before.
              spells_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.SpellInfo.DefaultInstance, extensionRegistry);
              break;
            }
            case 42: {
              defenceObjects_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.DefenceObject.DefaultInstance, extensionRegistry);
              break;
            }
            case 50: {
              unitViews_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.UnitViewEntry.DefaultInstance, extensionRegistry);
              break;
            }
            case 56: {
              hasUnitPowers = input.ReadInt32(out unitPowers_);
              break;
            }
          }
        }

        // When the loop runs to the end of input, any list whose tag never appeared is still null,
        // so it receives the cached empty collection here.
        if (spells_ == null) spells_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellInfo>();
        if (defenceObjects_ == null) defenceObjects_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.DefenceObject>();
        if (unitViews_ == null) unitViews_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitViewEntry>();

        input.CheckLastTagZero();
      }

      #endregion
    

    /// <summary>
    /// Forces Battle's static initialization before CharacterEntry is first used, as BattleEntry's
    /// static constructor does.
    /// </summary>
    static CharacterEntry() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    /// <summary>
    /// Used by the base class to parse a CharacterEntry from a stream through the parsing
    /// constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new CharacterEntry(input, extensionRegistry);
    }

    public static CharacterEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override CharacterEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    

    public global::Sh.ServerInteraction.Character Character {
      get { return character_; }
    }

    private readonly global::Sh.ServerInteraction.ClanInfo clanInfo_;
    /// <summary>
    /// Clan info counts as present only when its reference is non-null.
    /// </summary>
    public bool HasClanInfo {
      get { return clanInfo_ != null; }
    }
    public global::Sh.ServerInteraction.ClanInfo ClanInfo {
      get { return clanInfo_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.SpellInfo> spells_;
    /// <summary>
    /// Reads Count directly, so it relies on spells_ being non-null; it is true when the list holds
    /// no elements.
    /// </summary>
    public bool SpellsNullOrEmpty {
      get { return spells_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.SpellInfo> SpellsList {
      get { return spells_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.DefenceObject> defenceObjects_;
    /// <summary>
    /// Same check as SpellsNullOrEmpty, applied to the defence object list.
    /// </summary>
    public bool DefenceObjectsNullOrEmpty {
      get { return defenceObjects_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.DefenceObject> DefenceObjectsList {
      get { return defenceObjects_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitViewEntry> unitViews_;
    public bool UnitViewsNullOrEmpty {
      get { return unitViews_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitViewEntry> UnitViewsList {
      get { return unitViews_; }
    }

    /// <summary>
    /// Presence flag for unitPowers_, set from tag 56 or a non-null _unitPowers; check it before
    /// trusting UnitPowers.
    /// </summary>
    private readonly bool hasUnitPowers;
    private readonly int unitPowers_;
    public bool HasUnitPowers {
      get { return hasUnitPowers; }
    }
    public int UnitPowers {
      get { return unitPowers_; }
    }

    /// <summary>
    /// Writes present fields in field-number order. A list is written only when it has at least one
    /// element, so an empty list produces no bytes, and unit powers go out only when hasUnitPowers
    /// is set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (character_ != null) {
        output.WriteMessage(1, character_);
      }
      if (clanInfo_ != null) {
        output.WriteMessage(3, clanInfo_);
      }
      if (spells_ != null && spells_.Count > 0) {
        output.WriteMessageArray(4, spells_);
      }
      if (defenceObjects_ != null && defenceObjects_.Count > 0) {
        output.WriteMessageArray(5, defenceObjects_);
      }
      if (unitViews_ != null && unitViews_.Count > 0) {
        output.WriteMessageArray(6, unitViews_);
      }
      if (hasUnitPowers) {
        output.WriteInt32(7, unitPowers_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo: each list element adds its own tagged, length-prefixed size, so three
    /// spells add three ComputeMessageSize(4, …) terms, and an empty list adds nothing, just as
    /// WriteTo skips it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (character_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, character_);
      }
      if (clanInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, clanInfo_);
      }
      if (spells_ != null) {
        foreach (global::Sh.ServerInteraction.SpellInfo element in spells_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (defenceObjects_ != null) {
        foreach (global::Sh.ServerInteraction.DefenceObject element in defenceObjects_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (unitViews_ != null) {
        foreach (global::Sh.ServerInteraction.UnitViewEntry element in unitViews_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (hasUnitPowers) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, unitPowers_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Lists are compared by reference first, so two entries sharing the cached empty collection
    /// skip the loop. Otherwise the counts must match and elements are compared in order with
    /// Equals, so [a, b] and [b, a] are unequal.
    /// </summary>
    public override bool Equals(object obj) {
      CharacterEntry other = obj as CharacterEntry;
      if (other == null) return false;
      if (character_ == null && other.character_ != null || character_ != null && !character_.Equals(other.character_)) return false;
      if (clanInfo_ == null && other.clanInfo_ != null || clanInfo_ != null && !clanInfo_.Equals(other.clanInfo_)) return false;
      if (spells_ != other.spells_) {
        if (spells_.Count != other.spells_.Count) return false;
        for (int i = 0; i < spells_.Count; i++) {
          if (!spells_[i].Equals(other.spells_[i])) return false;
        }
      }
      if (defenceObjects_ != other.defenceObjects_) {
        if (defenceObjects_.Count != other.defenceObjects_.Count) return false;
        for (int i = 0; i < defenceObjects_.Count; i++) {
          if (!defenceObjects_[i].Equals(other.defenceObjects_[i])) return false;
        }
      }
      if (unitViews_ != other.unitViews_) {
        if (unitViews_.Count != other.unitViews_.Count) return false;
        for (int i = 0; i < unitViews_.Count; i++) {
          if (!unitViews_[i].Equals(other.unitViews_[i])) return false;
        }
      }
      if (hasUnitPowers != other.hasUnitPowers || hasUnitPowers && !unitPowers_.Equals(other.unitPowers_)) return false;
      return true;
    }

    /// <summary>
    /// Character is always passed as present, even when character_ is null; the list overloads of
    /// PrintField take the collection with no presence flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("character", true, character_, writer);
      PrintField("clanInfo", clanInfo_ != null, clanInfo_, writer);
      PrintField("spells", spells_, writer);
      PrintField("defenceObjects", defenceObjects_, writer);
      PrintField("unitViews", unitViews_, writer);
      PrintField("unitPowers", hasUnitPowers, unitPowers_, writer);
    }
      
    }

    }

    #endregion

  }

  #endregion

}
