/*
 * Defines an immutable protobuf-lite message describing tourney season state. It carries the
 * current season as a nested ActiveOrFinishedSeason message, an optional time until the next
 * season starts, a TourneySeasonLeaders message and an optional player score. An instance is
 * either built from values or parsed from a coded input stream. Message-typed fields count as
 * present when they are non-null, and the int fields use explicit presence flags. WriteTo,
 * CalcSerializedSize, Equals and PrintTo all read the same Has* properties, so a field that is
 * absent is skipped everywhere in the same way.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CurrentTourneySeasonInfo : pb::GeneratedMessageLite<CurrentTourneySeasonInfo> {
    /// <summary>
    /// Built once in the static constructor and returned by both DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly CurrentTourneySeasonInfo defaultInstance;

    private readonly global::Sh.ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason currentSeason_;
    /// <summary>
    /// Presence flags exist only for the two int fields; currentSeason_ and currentTop3_ signal
    /// presence by being non-null instead.
    /// </summary>
    private readonly bool hasTimeToNextSeasonStart;
    private readonly int timeToNextSeasonStart_;
    private readonly global::Sh.ServerInteraction.TourneySeasonLeaders currentTop3_;
    private readonly bool hasPlayerScore;
    private readonly int playerScore_;

    /// <summary>
    /// A null int? leaves the matching flag false and the value 0, while any non-null value marks
    /// the field present, including 0.
    /// </summary>
    public CurrentTourneySeasonInfo(global::Sh.ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason _currentSeason, int? _timeToNextSeasonStart, global::Sh.ServerInteraction.TourneySeasonLeaders _currentTop3, int? _playerScore) {
      currentSeason_ = _currentSeason;
      if (_timeToNextSeasonStart.HasValue) {
        timeToNextSeasonStart_ = _timeToNextSeasonStart.Value;
        hasTimeToNextSeasonStart = true;
      }
      currentTop3_ = _currentTop3;
      if (_playerScore.HasValue) {
        playerScore_ = _playerScore.Value;
        hasPlayerScore = true;
      }
    }

    /// <summary>
    /// Reads tag/value pairs until ReadTag reports no more. A tag is (field number &lt;&lt; 3) |
    /// wire type, so 10 and 26 are the length-delimited fields 1 and 3, and 16 and 32 are the
    /// varint fields 2 and 4.
    /// </summary>
    public CurrentTourneySeasonInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint _tag;
      while (input.ReadTag(out _tag)) {
        switch(_tag) {
          // A zero tag is never valid on the wire, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message early when it is being read as a group; any other
            // unrecognized tag is passed to ParseUnknownField.
            if (pb::WireFormat.IsEndGroupTag(_tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, _tag);
            break;
          }
          case 10: {
            // The nested message is parsed with its DefaultInstance as the prototype, and a later
            // occurrence of field 1 replaces the earlier reference.
            currentSeason_ = input.ReadMessage<global::Sh.ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason>(global::Sh.ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // The bool returned by ReadInt32 becomes the presence flag for this field.
            hasTimeToNextSeasonStart = input.ReadInt32(out timeToNextSeasonStart_);
            break;
          }
          case 26: {
            currentTop3_ = input.ReadMessage<global::Sh.ServerInteraction.TourneySeasonLeaders>(global::Sh.ServerInteraction.TourneySeasonLeaders.DefaultInstance, extensionRegistry);
            break;
          }
          case 32: {
            hasPlayerScore = input.ReadInt32(out playerScore_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static CurrentTourneySeasonInfo() {
      // Passing 0 rather than null for the two int? arguments makes the default instance report
      // HasTimeToNextSeasonStart and HasPlayerScore as true with value 0, while both message
      // fields stay absent.
      defaultInstance = new CurrentTourneySeasonInfo(null, 0, null, 0);
      // Reading Tourney.Descriptor forces Tourney's type initialization before this type finishes
      // initializing; the result of the comparison is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
    }

    /// <summary>
    /// Overrides the base factory by running the stream-parsing constructor.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CurrentTourneySeasonInfo(input, extensionRegistry);
    }

    public static CurrentTourneySeasonInfo DefaultInstance {
      get { return defaultInstance; }
    }

    public override CurrentTourneySeasonInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Present exactly when the reference is non-null, which can happen through the value
    /// constructor or through field 1 on the wire.
    /// </summary>
    public bool HasCurrentSeason {
      get { return currentSeason_ != null; }
    }
    public global::Sh.ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason CurrentSeason {
      get { return currentSeason_; }
    }

    public bool HasTimeToNextSeasonStart {
      get { return hasTimeToNextSeasonStart; }
    }
    public int TimeToNextSeasonStart {
      get { return timeToNextSeasonStart_; }
    }

    public bool HasCurrentTop3 {
      get { return currentTop3_ != null; }
    }
    public global::Sh.ServerInteraction.TourneySeasonLeaders CurrentTop3 {
      get { return currentTop3_; }
    }

    public bool HasPlayerScore {
      get { return hasPlayerScore; }
    }
    public int PlayerScore {
      get { return playerScore_; }
    }
    /// <summary>
    /// Writes only the present fields, in ascending field number, so an absent field produces no
    /// bytes at all.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (HasCurrentSeason) {
        output.WriteMessage(1, CurrentSeason);
      }
      if (HasTimeToNextSeasonStart) {
        output.WriteInt32(2, TimeToNextSeasonStart);
      }
      if (HasCurrentTop3) {
        output.WriteMessage(3, CurrentTop3);
      }
      if (HasPlayerScore) {
        output.WriteInt32(4, PlayerScore);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each present field adds its tag size plus its encoded value. For example, with only
    /// TimeToNextSeasonStart = 300 set, the size is 1 tag byte plus 2 varint bytes, giving 3. A
    /// negative int32 takes 10 varint bytes in standard protobuf encoding.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (HasCurrentSeason) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, CurrentSeason);
      }
      if (HasTimeToNextSeasonStart) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, TimeToNextSeasonStart);
      }
      if (HasCurrentTop3) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, CurrentTop3);
      }
      if (HasPlayerScore) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, PlayerScore);
      }
      return size;
    }

    /// <summary>
    /// A constant hash keeps the Equals/GetHashCode contract for any pair of equal instances.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Presence must match field by field, and values are compared only where both sides have them.
    /// An unset TimeToNextSeasonStart therefore differs from one set to 0, and nested messages
    /// compare through their own Equals.
    /// </summary>
    public override bool Equals(object obj) {
      CurrentTourneySeasonInfo other = obj as CurrentTourneySeasonInfo;
      if (other == null) return false;
      if (HasCurrentSeason != other.HasCurrentSeason || 
          (HasCurrentSeason && !CurrentSeason.Equals(other.CurrentSeason))) return false;
      if (HasTimeToNextSeasonStart != other.HasTimeToNextSeasonStart || 
          (HasTimeToNextSeasonStart && !TimeToNextSeasonStart.Equals(other.TimeToNextSeasonStart))) return false;
      if (HasCurrentTop3 != other.HasCurrentTop3 || 
          (HasCurrentTop3 && !CurrentTop3.Equals(other.CurrentTop3))) return false;
      if (HasPlayerScore != other.HasPlayerScore || 
          (HasPlayerScore && !PlayerScore.Equals(other.PlayerScore))) return false;
      return true;
    }

    /// <summary>
    /// PrintField receives each presence flag alongside its value.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("currentSeason", HasCurrentSeason, CurrentSeason, writer);
      PrintField("timeToNextSeasonStart", HasTimeToNextSeasonStart, TimeToNextSeasonStart, writer);
      PrintField("currentTop3", HasCurrentTop3, CurrentTop3, writer);
      PrintField("playerScore", HasPlayerScore, PlayerScore, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ActiveOrFinishedSeason : pb::GeneratedMessageLite<ActiveOrFinishedSeason> {
        private static readonly ActiveOrFinishedSeason defaultInstance;

        private readonly int number_;
        private readonly bool finished_;
        private readonly bool hasTimeToEnd;
        private readonly int timeToEnd_;

        private ActiveOrFinishedSeason() {
        }

        /// <summary>
        /// As with the outer class, any non-null _timeToEnd marks TimeToEnd as present, including
        /// 0.
        /// </summary>
        public ActiveOrFinishedSeason(int _number, bool _finished, int? _timeToEnd) {
          number_ = _number;
          finished_ = _finished;
          if (_timeToEnd.HasValue) {
            timeToEnd_ = _timeToEnd.Value;
            hasTimeToEnd = true;
          }
        }

        /// <summary>
        /// Tags 8, 16 and 24 are the varint fields 1, 2 and 3. The bool returned by the read call
        /// is kept only for field 3, because fields 1 and 2 have no presence flag.
        /// </summary>
        public ActiveOrFinishedSeason(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint _tag;
          while (input.ReadTag(out _tag)) {
            switch(_tag) {
              case 0: {
                throw pb::InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (pb::WireFormat.IsEndGroupTag(_tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, _tag);
                break;
              }
              case 8: {
                input.ReadInt32(out number_);
                break;
              }
              case 16: {
                input.ReadBool(out finished_);
                break;
              }
              case 24: {
                hasTimeToEnd = input.ReadInt32(out timeToEnd_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }

        static ActiveOrFinishedSeason() {
          // Passing 0 for the int? marks TimeToEnd as present, so DefaultInstance serializes to 6
          // bytes: a tag byte and a one-byte value for each of the three fields.
          defaultInstance = new ActiveOrFinishedSeason(0, false, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Tourney.Descriptor, null);
        }

        public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new ActiveOrFinishedSeason(input, extensionRegistry);
        }

        public static ActiveOrFinishedSeason DefaultInstance {
          get { return defaultInstance; }
        }

        public override ActiveOrFinishedSeason DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public int Number {
          get { return number_; }
        }

        public bool Finished {
          get { return finished_; }
        }

        public bool HasTimeToEnd {
          get { return hasTimeToEnd; }
        }
        public int TimeToEnd {
          get { return timeToEnd_; }
        }
        /// <summary>
        /// Number and Finished are written even when they are 0 and false, so every serialized
        /// season carries fields 1 and 2.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, Number);
          output.WriteBool(2, Finished);
          if (HasTimeToEnd) {
            output.WriteInt32(3, TimeToEnd);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, Number);
          size += pb::CodedOutputStream.ComputeBoolSize(2, Finished);
          if (HasTimeToEnd) {
            size += pb::CodedOutputStream.ComputeInt32Size(3, TimeToEnd);
          }
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Number and Finished are compared directly, and TimeToEnd is compared only when both
        /// sides have it set.
        /// </summary>
        public override bool Equals(object obj) {
          ActiveOrFinishedSeason other = obj as ActiveOrFinishedSeason;
          if (other == null) return false;
          if (Number != other.Number) return false;
          if (Finished != other.Finished) return false;
          if (HasTimeToEnd != other.HasTimeToEnd || 
              (HasTimeToEnd && !TimeToEnd.Equals(other.TimeToEnd))) return false;
          return true;
        }

        /// <summary>
        /// Number and Finished are printed as always present.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("number", true, Number, writer);
          PrintField("finished", true, Finished, writer);
          PrintField("timeToEnd", HasTimeToEnd, TimeToEnd, writer);
        }
      }
    }
    #endregion

  }
  #endregion
}
