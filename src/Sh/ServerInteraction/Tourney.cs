/*
 * Defines the immutable protobuf-lite messages that carry tourney status between client and
 * server. TourneyState holds a state type and a next-free-tourney time, and can also carry
 * TourneyStateUnavailable (extension field 100) and TourneyStateWaitingForStart (field 102).
 * TourneyStateWaitingForStart nests a TourneyParticipationDetails message, and TourneyParticipant
 * describes one player with units, score and place. Each class is filled in one of two ways: a
 * constructor that takes values, or a parsing constructor that switches on wire tags into readonly
 * fields. WriteTo and CalcSerializedSize walk the same fields in the same order to write or size
 * them. Static constructors touch Tourney.Descriptor, so that class is initialized before any
 * message here is used.
 */
using System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {

  #region Messages

  /// <summary>
  /// Top-level tourney status message. Extending ExtendableMessageLite lets messages declared
  /// elsewhere, such as the Ext fields on TourneyStateUnavailable and TourneyStateWaitingForStart,
  /// travel inside it. All fields are readonly, so an instance never changes after construction.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneyState :
      pb::ExtendableMessageLite<TourneyState> {
    /// <summary>
    /// Built with non-null arguments, so the shared default reports HasType and
    /// HasNextFreeTourneyAvailableServerTime as true, with TOURNEY_STATE_UNAVAILABLE and 0. A
    /// message parsed from empty input instead leaves both flags false.
    /// </summary>
    private static readonly TourneyState defaultInstance = new TourneyState(TourneyStateType.TOURNEY_STATE_UNAVAILABLE, 0);

    /// <summary>
    /// Presence flags: each is true only when its value was passed to the constructor or read from
    /// the stream. Writing, sizing, equality and printing all check them.
    /// </summary>
    private readonly bool hasType;
    private readonly global::Sh.ServerInteraction.TourneyStateType type_;
    private readonly bool hasNextFreeTourneyAvailableServerTime;
    private readonly int nextFreeTourneyAvailableServerTime_;

    /// <summary>
    /// A null argument leaves its flag false and its value at the type default. For example, (null,
    /// 1500) gives HasType false and NextFreeTourneyAvailableServerTime 1500.
    /// </summary>
    public TourneyState(global::Sh.ServerInteraction.TourneyStateType? _type, int? _nextFreeTourneyAvailableServerTime) {
      if (_type != null) {
        type_ = _type.Value;
        hasType = true;
      }
      if (_nextFreeTourneyAvailableServerTime != null) {
        nextFreeTourneyAvailableServerTime_ = _nextFreeTourneyAvailableServerTime.Value;
        hasNextFreeTourneyAvailableServerTime = true;
      }
    }

    /// <summary>
    /// Reads tags until the input ends or an end-group tag appears. A tag is the field number
    /// shifted left three bits, plus the wire type, so 8 is field 1 as a varint and 16 is field 2
    /// as a varint. Other tags go to ParseUnknownField together with the extension registry.
    /// </summary>
    public TourneyState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never valid in the protobuf wire format, so parsing stops with an
          // exception.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          case 8:
            // hasType is set only when ReadEnum reports success; otherwise the field stays marked
            // absent.
            if (input.ReadEnum<global::Sh.ServerInteraction.TourneyStateType>(ref type_)) {
              hasType = true;
            }
            break;
          case 16:
            // The flag takes the read's boolean result directly; if field 2 appears twice, the
            // last value read is kept.
            hasNextFreeTourneyAvailableServerTime = input.ReadInt32(out nextFreeTourneyAvailableServerTime_);
            break;
          default:
            // An end-group tag means this message was embedded as a group, so parsing stops here
            // and leaves the rest of the stream to the caller.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      // Reached when the input runs out; the end-group path above makes the same check before it
      // returns.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading a static member of Tourney runs that class's type initializer before this class is
    /// first used; the result of the comparison is discarded.
    /// </summary>
    static TourneyState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    /// <summary>
    /// Builds a fresh instance through the parsing constructor. The nested reads in this file pass
    /// a DefaultInstance as the prototype for their field type.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneyState(input, extensionRegistry);
    }

    public static TourneyState DefaultInstance {
      get { return defaultInstance; }
    }

    public override TourneyState DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool HasType {
      get { return hasType; }
    }
    public global::Sh.ServerInteraction.TourneyStateType Type {
      get { return type_; }
    }

    public bool HasNextFreeTourneyAvailableServerTime {
      get { return hasNextFreeTourneyAvailableServerTime; }
    }
    public int NextFreeTourneyAvailableServerTime {
      get { return nextFreeTourneyAvailableServerTime_; }
    }

    /// <summary>
    /// Writes only the fields whose flags are set, in field-number order, and then any stored
    /// extensions.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      pb::ExtendableMessageLite<global::Sh.ServerInteraction.TourneyState>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      if (hasType) {
        // The enum is written under field 1 as its integer value; the enum itself is passed as
        // well.
        output.WriteEnum(1, (int) Type, Type);
      }
      if (hasNextFreeTourneyAvailableServerTime) {
        output.WriteInt32(2, NextFreeTourneyAvailableServerTime);
      }
      // 536870912 is one above the largest protobuf field number (2^29 - 1), so every stored
      // extension is written after fields 1 and 2.
      extensionWriter.WriteUntil(536870912, output);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo field by field and recomputes on every call, since nothing is cached.
    /// Example: a present type with value 3 costs 1 tag byte plus 1 varint byte, so 2 bytes before
    /// extensions are added.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasType) {
        size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      }
      if (hasNextFreeTourneyAvailableServerTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, NextFreeTourneyAvailableServerTime);
      }
      size += ExtensionsSerializedSize;
      return size;
    }
    /// <summary>
    /// Returns a constant, so any two instances, equal or not, get the same hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TourneyState other = obj as TourneyState;
      if (other == null) return false;
      // A field counts as different if only one side has it; the values are compared only when
      // both sides have it.
      if (hasType != other.hasType || (hasType && !type_.Equals(other.type_))) return false;
      if (hasNextFreeTourneyAvailableServerTime != other.hasNextFreeTourneyAvailableServerTime || (hasNextFreeTourneyAvailableServerTime && !nextFreeTourneyAvailableServerTime_.Equals(other.nextFreeTourneyAvailableServerTime_))) return false;
      // Once both declared fields match, the base class comparison gives the result.
      return base.Equals(other);
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Each field is printed only when its presence flag is set; the base class then prints its
      // own part.
      PrintField("type", hasType, type_, writer);
      PrintField("nextFreeTourneyAvailableServerTime", hasNextFreeTourneyAvailableServerTime, nextFreeTourneyAvailableServerTime_, writer);
      base.PrintTo(writer);
    }
  }
  /// <summary>
  /// Says why a tourney cannot be entered, and is carried as extension field 100 of TourneyState
  /// through Ext. As a plain GeneratedMessageLite, it holds no extensions of its own.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneyStateUnavailable :
      pb::GeneratedMessageLite<TourneyStateUnavailable> {
    /// <summary>
    /// The default holds TOURNEY_UNAVAILABLE_REASON_DISABLED with HasReason true, because a
    /// non-null reason is passed.
    /// </summary>
    private static readonly TourneyStateUnavailable defaultInstance = new TourneyStateUnavailable(global::Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason.TOURNEY_UNAVAILABLE_REASON_DISABLED);

    /// <summary>
    /// The field number under which this message is stored inside a TourneyState;
    /// TourneyStateWaitingForStart uses 102.
    /// </summary>
    public const int ExtFieldNumber = 100;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.TourneyState, global::Sh.ServerInteraction.TourneyStateUnavailable> Ext;
      
    #region TourneyStateUnavailable enums
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Reasons travel as varints, and 0 is also the value reason_ holds when no reason was given
      /// or read.
      /// </summary>
      public enum Reason {
        TOURNEY_UNAVAILABLE_REASON_DISABLED = 0,
        TOURNEY_UNAVAILABLE_REASON_REQUIREMENTS = 1,
        TOURNEY_UNAVAILABLE_REASON_MAINTENANCE = 2,
      }
    
    }
    #endregion
            
    private readonly bool hasReason;
    private readonly global::Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason reason_;

    /// <summary>
    /// Passing null leaves HasReason false and Reason at its zero value,
    /// TOURNEY_UNAVAILABLE_REASON_DISABLED.
    /// </summary>
    public TourneyStateUnavailable(global::Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason? _reason) {
      if (_reason != null) {
        reason_ = _reason.Value;
        hasReason = true;
      }
    }

    /// <summary>
    /// Uses the same tag loop as TourneyState, with tag 8 (field 1, varint) as the only known
    /// field; any other tag goes to ParseUnknownField.
    /// </summary>
    public TourneyStateUnavailable(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          case 8:
            // The flag follows ReadEnum's success result, as in TourneyState.
            if (input.ReadEnum<global::Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason>(ref reason_)) {
              hasReason = true;
            }
            break;
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }

    static TourneyStateUnavailable() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneyStateUnavailable(input, extensionRegistry);
    }

    public static TourneyStateUnavailable DefaultInstance {
      get { return defaultInstance; }
    }

    public override TourneyStateUnavailable DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool HasReason {
      get { return hasReason; }
    }
    public global::Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason Reason {
      get { return reason_; }
    }

    /// <summary>
    /// Writes field 1 only when it is present, so an instance without a reason serializes to zero
    /// bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (hasReason) {
        output.WriteEnum(1, (int) Reason, Reason);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: a present REQUIREMENTS reason (1) costs one tag byte plus one value byte, 2 in
    /// total; an absent reason costs 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasReason) {
        size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Reason);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TourneyStateUnavailable other = obj as TourneyStateUnavailable;
      if (other == null) return false;
      // Follows the same presence-then-value rule as TourneyState; no base comparison follows,
      // since this class holds no extensions.
      if (hasReason != other.hasReason || (hasReason && !reason_.Equals(other.reason_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("reason", hasReason, reason_, writer);
    }
  }
  /// <summary>
  /// Holds a grade and a participation type, nested as field 3 of TourneyStateWaitingForStart. It
  /// keeps no presence flags, so to a caller a zero value and a missing field look the same.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneyParticipationDetails :
      pb::GeneratedMessageLite<TourneyParticipationDetails> {
    /// <summary>
    /// The default is grade 0 and type FREE, the same values a parse of empty input produces.
    /// </summary>
    private static readonly TourneyParticipationDetails defaultInstance = new TourneyParticipationDetails(0, TourneyParticipationType.FREE);

    private readonly int throneRoomGrade_;
    /// <summary>
    /// This initializer runs before every constructor body, so a parse that never sees tag 16 still
    /// ends with FREE.
    /// </summary>
    private readonly TourneyParticipationType participationType_ = TourneyParticipationType.FREE;

    private TourneyParticipationDetails() { }

    public TourneyParticipationDetails(int _throneRoomGrade, global::Sh.ServerInteraction.TourneyParticipationType _participationType) {
      throneRoomGrade_ = _throneRoomGrade;
      participationType_ = _participationType;
    }

    /// <summary>
    /// Tag 8 reads field 1 (the grade) and tag 16 reads field 2 (the type), both as varints; other
    /// tags are skipped through ParseUnknownField.
    /// </summary>
    public TourneyParticipationDetails(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          case 8:
            input.ReadInt32(out throneRoomGrade_);
            break;
          case 16:
            // ReadEnum's success result is not checked, since this field has no presence flag to
            // set.
            input.ReadEnum<global::Sh.ServerInteraction.TourneyParticipationType>(ref participationType_);
            break;
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }

    static TourneyParticipationDetails() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneyParticipationDetails(input, extensionRegistry);
    }

    public static TourneyParticipationDetails DefaultInstance {
      get { return defaultInstance; }
    }

    public override TourneyParticipationDetails DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int ThroneRoomGrade {
      get { return throneRoomGrade_; }
    }

    public global::Sh.ServerInteraction.TourneyParticipationType ParticipationType {
      get { return participationType_; }
    }

    /// <summary>
    /// Both fields are always written, even at their default values, because nothing marks a field
    /// as absent.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteInt32(1, throneRoomGrade_);
      output.WriteEnum(2, (int) ParticipationType, ParticipationType);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: grade 5 and a type with value 1 cost 2 + 2 = 4 bytes. A negative grade takes ten
    /// varint bytes, because negative int32 values are sign-extended.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, throneRoomGrade_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) ParticipationType);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares plain values only, since there is no presence state to compare.
    /// </summary>
    public override bool Equals(object obj) {
      TourneyParticipationDetails other = obj as TourneyParticipationDetails;
      if (other == null) return false;
      if (throneRoomGrade_ != other.throneRoomGrade_) return false;
      if (participationType_ != other.participationType_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Both fields print every time, passing true where other messages pass a presence flag.
      PrintField("throneRoomGrade", true, throneRoomGrade_, writer);
      PrintField("participationType", true, participationType_, writer);
    }
  }
  /// <summary>
  /// Tourney state while players are being gathered: the start time, how many players have been
  /// found, the player cap and the caller's participation details. It reaches a TourneyState as
  /// extension field 102 through Ext.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneyStateWaitingForStart :
      pb::GeneratedMessageLite<TourneyStateWaitingForStart> {
    /// <summary>
    /// The default has every number at zero and no participation details (null).
    /// </summary>
    private static readonly TourneyStateWaitingForStart defaultInstance = new TourneyStateWaitingForStart(0, 0, null, 0);

    public const int ExtFieldNumber = 102;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.TourneyState, global::Sh.ServerInteraction.TourneyStateWaitingForStart> Ext;
    private readonly int startTime_;
    private readonly int foundPlayersCount_;
    private readonly global::Sh.ServerInteraction.TourneyParticipationDetails participationDetails_;
    private readonly int maxPlayers_;

    private TourneyStateWaitingForStart() { }

    /// <summary>
    /// Stores the arguments as given. _participationDetails may be null, and the write, size and
    /// equality paths all handle that.
    /// </summary>
    public TourneyStateWaitingForStart(int _startTime, int _foundPlayersCount, global::Sh.ServerInteraction.TourneyParticipationDetails _participationDetails, int _maxPlayers) {
      startTime_ = _startTime;
      foundPlayersCount_ = _foundPlayersCount;
      participationDetails_ = _participationDetails;
      maxPlayers_ = _maxPlayers;
    }

    /// <summary>
    /// Tags 8, 16 and 32 are fields 1, 2 and 4 as varints; 26 is field 3 (3 &lt;&lt; 3 | 2) as a
    /// length-delimited nested message.
    /// </summary>
    public TourneyStateWaitingForStart(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          case 8:
            input.ReadInt32(out startTime_);
            break;
          case 16:
            input.ReadInt32(out foundPlayersCount_);
            break;
          case 26:
            // The nested message is parsed with TourneyParticipationDetails' default as prototype
            // and with the same registry. If field 3 appears more than once, the later one
            // replaces the earlier one.
            participationDetails_ = input.ReadMessage<global::Sh.ServerInteraction.TourneyParticipationDetails>(global::Sh.ServerInteraction.TourneyParticipationDetails.DefaultInstance, extensionRegistry);
            break;
          case 32:
            input.ReadInt32(out maxPlayers_);
            break;
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }

    static TourneyStateWaitingForStart() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneyStateWaitingForStart(input, extensionRegistry);
    }

    public static TourneyStateWaitingForStart DefaultInstance {
      get { return defaultInstance; }
    }

    public override TourneyStateWaitingForStart DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int StartTime {
      get { return startTime_; }
    }

    public int FoundPlayersCount {
      get { return foundPlayersCount_; }
    }

    public global::Sh.ServerInteraction.TourneyParticipationDetails ParticipationDetails {
      get { return participationDetails_; }
    }

    public int MaxPlayers {
      get { return maxPlayers_; }
    }

    /// <summary>
    /// Fields 1, 2 and 4 are always written, even when zero, and field 3 only when details are
    /// present, so the output stays in field-number order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteInt32(1, startTime_);
      output.WriteInt32(2, foundPlayersCount_);
      if (participationDetails_ != null) {
        output.WriteMessage(3, participationDetails_);
      }
      output.WriteInt32(4, maxPlayers_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: start time 1000, 3 players found, no details and a cap of 8 give 3 + 2 + 0 + 2 = 7
    /// bytes, since 1000 needs a two-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, startTime_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, foundPlayersCount_);
      if (participationDetails_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, participationDetails_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(4, maxPlayers_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TourneyStateWaitingForStart other = obj as TourneyStateWaitingForStart;
      if (other == null) return false;
      if (startTime_ != other.startTime_) return false;
      if (foundPlayersCount_ != other.foundPlayersCount_) return false;
      // Null details equal only null details; otherwise the nested message's Equals decides.
      if (participationDetails_ == null) { if (other.participationDetails_ != null) return false; }
      else if (!participationDetails_.Equals(other.participationDetails_)) return false;
      if (maxPlayers_ != other.maxPlayers_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("startTime", true, startTime_, writer);
      PrintField("foundPlayersCount", true, foundPlayersCount_, writer);
      PrintField("participationDetails", true, participationDetails_, writer);
      PrintField("maxPlayers", true, maxPlayers_, writer);
    }
  }
  /// <summary>
  /// One entry in a tourney's participant list: a character with clan info, its units, its score
  /// and place, and optionally a victory score range and copied location changes. A nested message
  /// is absent when it is null, and the unit list is absent when it is empty.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneyParticipant :
      pb::GeneratedMessageLite<TourneyParticipant> {
    /// <summary>
    /// The default has no character, score 0, place 0, an empty unit list (from the null argument)
    /// and no optional messages.
    /// </summary>
    private static readonly TourneyParticipant defaultInstance = new TourneyParticipant(null, 0, 0, null, null, null);
    private readonly global::Sh.ServerInteraction.CharacterWithClanInfo character_;
    /// <summary>
    /// Read-only unit list. The constructors put the collection from ReadOnlyCollectionsCache in
    /// place of a missing list, so readers can use Count without a null check.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> units_;
    private readonly int score_;
    private readonly int place_;
    private readonly global::Sh.Settings.IntRange scoreForVictory_;
    private readonly global::Sh.ServerInteraction.CopiedLocationChanges copiedLocationChanges_;

    private TourneyParticipant() {
      units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
    }

    public TourneyParticipant(global::Sh.ServerInteraction.CharacterWithClanInfo _character, int _score, int _place, IList<global::Sh.ServerInteraction.UnitEntry> _units, global::Sh.Settings.IntRange _scoreForVictory, global::Sh.ServerInteraction.CopiedLocationChanges _copiedLocationChanges) {
      character_ = _character;
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
      // list show through this message; a null list becomes the cached empty collection.
      units_ = _units != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry>(_units) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      score_ = _score;
      place_ = _place;
      scoreForVictory_ = _scoreForVictory;
      copiedLocationChanges_ = _copiedLocationChanges;
    }

    /// <summary>
    /// Tags 10, 18, 42 and 50 are fields 1, 2, 5 and 6 as length-delimited messages; 24 and 32 are
    /// fields 3 and 4 as varints.
    /// </summary>
    public TourneyParticipant(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          case 10:
            character_ = input.ReadMessage<global::Sh.ServerInteraction.CharacterWithClanInfo>(global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
            break;
          case 18:
            // ReadMessageArray builds the whole repeated field, given the current tag and
            // UnitEntry's prototype.
            units_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEntry>(tag, global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
            break;
          case 24:
            input.ReadInt32(out score_);
            break;
          case 32:
            input.ReadInt32(out place_);
            break;
          case 42:
            scoreForVictory_ = input.ReadMessage<global::Sh.Settings.IntRange>(global::Sh.Settings.IntRange.DefaultInstance, extensionRegistry);
            break;
          case 50:
            copiedLocationChanges_ = input.ReadMessage<global::Sh.ServerInteraction.CopiedLocationChanges>(global::Sh.ServerInteraction.CopiedLocationChanges.DefaultInstance, extensionRegistry);
            break;
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      // No tag 18 was read, so units_ gets the shared empty collection that the other constructors
      // also use.
      if (units_ == null) {
        units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      }
      input.CheckLastTagZero();
    }

    static TourneyParticipant() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneyParticipant(input, extensionRegistry);
    }

    public static TourneyParticipant DefaultInstance {
      get { return defaultInstance; }
    }

    public override TourneyParticipant DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public global::Sh.ServerInteraction.CharacterWithClanInfo Character {
      get { return character_; }
    }

    /// <summary>
    /// Reads Count directly, relying on the constructors to put the cached empty collection in
    /// place of a missing list.
    /// </summary>
    public bool UnitsNullOrEmpty {
      get { return units_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> UnitsList {
      get { return units_; }
    }

    public int Score {
      get { return score_; }
    }

    public int Place {
      get { return place_; }
    }

    /// <summary>
    /// The presence of an optional nested message is a null test; no separate flag is stored.
    /// </summary>
    public bool HasScoreForVictory {
      get { return scoreForVictory_ != null; }
    }
    public global::Sh.Settings.IntRange ScoreForVictory {
      get { return scoreForVictory_; }
    }

    public bool HasCopiedLocationChanges {
      get { return copiedLocationChanges_ != null; }
    }
    public global::Sh.ServerInteraction.CopiedLocationChanges CopiedLocationChanges {
      get { return copiedLocationChanges_; }
    }

    /// <summary>
    /// Writes fields in order 1 to 6. Score and place are always written, units only when the list
    /// has entries, and nested messages only when they are non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (character_ != null) {
        output.WriteMessage(1, character_);
      }
      if (units_ != null && units_.Count > 0) {
        output.WriteMessageArray(2, units_);
      }
      output.WriteInt32(3, score_);
      output.WriteInt32(4, place_);
      if (scoreForVictory_ != null) {
        output.WriteMessage(5, scoreForVictory_);
      }
      if (copiedLocationChanges_ != null) {
        output.WriteMessage(6, copiedLocationChanges_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Units add one tagged message size per element, so an empty list adds nothing, as in WriteTo.
    /// Example: two units of 4 encoded bytes each add 2 × (1 tag + 1 length + 4) = 12.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (character_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, character_);
      }
      if (units_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEntry element in units_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, score_);
      size += pb::CodedOutputStream.ComputeInt32Size(4, place_);
      if (scoreForVictory_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(5, scoreForVictory_);
      }
      if (copiedLocationChanges_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(6, copiedLocationChanges_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TourneyParticipant other = obj as TourneyParticipant;
      if (other == null) return false;
      if (character_ == null) { if (other.character_ != null) return false; }
      else if (!character_.Equals(other.character_)) return false;
      // If both sides share one collection, such as the cached empty one, the element loop is
      // skipped. Otherwise the lists must match in length and element by element in order, so [a,
      // b] and [b, a] differ.
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) return false;
        for (int ix = 0; ix < units_.Count; ix++) {
          if (!units_[ix].Equals(other.units_[ix])) return false;
        }
      }
      if (score_ != other.score_) return false;
      if (place_ != other.place_) return false;
      if (scoreForVictory_ == null) { if (other.scoreForVictory_ != null) return false; }
      else if (!scoreForVictory_.Equals(other.scoreForVictory_)) return false;
      if (copiedLocationChanges_ == null) { if (other.copiedLocationChanges_ != null) return false; }
      else if (!copiedLocationChanges_.Equals(other.copiedLocationChanges_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("character", true, character_, writer);
      // The unit list goes to the collection overload of PrintField, which takes no presence flag.
      PrintField("units", units_, writer);
      PrintField("score", true, score_, writer);
      PrintField("place", true, place_, writer);
      // The optional messages print only when they are non-null.
      PrintField("scoreForVictory", scoreForVictory_ != null, scoreForVictory_, writer);
      PrintField("copiedLocationChanges", copiedLocationChanges_ != null, copiedLocationChanges_, writer);
    }
  }

  #endregion
  
}
