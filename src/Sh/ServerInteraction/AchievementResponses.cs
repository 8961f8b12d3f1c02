/*
 * Defines four immutable protocol-buffer lite messages that carry achievement entries, level
 * rewards, tutorial progress and chapter rewards. Each is declared as an extension of BaseResponse
 * under its own field number, from 218 to 221. A message is built either from plain values,
 * through a public constructor that wraps the given list read-only, or from a coded input stream,
 * through a constructor that reads tags until the input ends. WriteTo emits fields in ascending
 * field-number order, and SerializedSize recomputes the byte count on every call instead of
 * caching it. Each static constructor reads LocationResponses.Descriptor, so that class is
 * initialized before any message here is first used.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Holds the list of achievement entries as repeated field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AchievementStateResponse : pb::GeneratedMessageLite<AchievementStateResponse> {
    /// <summary>
    /// Built through the one-argument list constructor with null, so the default holds the cached
    /// empty collection instead of a null list.
    /// </summary>
    private static readonly AchievementStateResponse defaultInstance = new AchievementStateResponse(null);

    /// <summary>
    /// Field number under which Cmd extends BaseResponse; the four messages here take 218 to 221 in
    /// turn.
    /// </summary>
    public const int CmdFieldNumber = 218;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.AchievementStateResponse> Cmd;
    /// <summary>
    /// Reading LocationResponses.Descriptor runs that class's static initializer first; the result
    /// of the comparison is thrown away.
    /// </summary>
    static AchievementStateResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AchievementEntry> achievements_;
    /// <summary>
    /// ReadOnlyCollection wraps the caller's list instead of copying it, so later edits to that
    /// list show through this message. A null list becomes the cached empty collection.
    /// </summary>
    public AchievementStateResponse(scg::IList<global::Sh.ServerInteraction.AchievementEntry> _achievements) {
      achievements_ = _achievements != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AchievementEntry>(_achievements) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AchievementEntry>();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.AchievementStateResponse(input, extensionRegistry);
    }
    
    public static global::Sh.ServerInteraction.AchievementStateResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override global::Sh.ServerInteraction.AchievementStateResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    /// <summary>
    /// Reads tag after tag until the input runs out. A tag packs the field number and wire type as
    /// (field &lt;&lt; 3) | type, so 10 is field 1 length-delimited. Tag 0 is rejected as invalid,
    /// and an end-group tag stops parsing at once. Any other unknown tag is skipped through
    /// ParseUnknownField, so a sender that adds fields does not break reading.
    /// </summary>
    public AchievementStateResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // The field is assigned, not appended to: if tag 10 appears again after some other
            // field, this later read replaces the collection from the earlier one.
            achievements_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.AchievementEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // With no field 1 in the input the field is still null here. Putting the cached empty
      // collection in its place lets the accessors below call Count without a null check.
      if (achievements_ == null) {
        achievements_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AchievementEntry>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// True exactly when the list has no entries. It reads Count directly and relies on a
    /// constructor having filled the field.
    /// </summary>
    public bool AchievementsNullOrEmpty {
      get { return achievements_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AchievementEntry> AchievementsList {
      get { return achievements_; }
    }

    /// <summary>
    /// Field 1 is written only when the list has entries, so an empty response serializes to zero
    /// bytes. The size computed first is discarded.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (achievements_ != null && achievements_.Count > 0) {
        output.WriteMessageArray(1, achievements_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Adds, for each element, one tag byte, a varint length prefix and the element's own size. For
    /// example, one entry with a 4-byte body costs 1 + 1 + 4 = 6 bytes, and an empty list gives 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (achievements_ != null) {
        foreach (global::Sh.ServerInteraction.AchievementEntry element in achievements_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }
    
    /// <summary>
    /// Every instance hashes to 0. This agrees with Equals, but all instances share one hash value.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares entries position by position, so the same entries in a different order are unequal.
    /// When both refer to one collection instance the loop is skipped. A null or differently typed
    /// argument gives false.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.AchievementStateResponse other = obj as global::Sh.ServerInteraction.AchievementStateResponse;
      if (other == null)
        return false;
      if (achievements_ != other.achievements_) {
        if (achievements_.Count != other.achievements_.Count) return false;
        for (int ix = 0; ix < achievements_.Count; ix++) {
          if (!achievements_[ix].Equals(other.achievements_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<global::Sh.ServerInteraction.AchievementEntry>("achievements", achievements_, writer);
    }
  }

  /// <summary>
  /// Pairs a level number (field 1) with a list of Settings rewards (repeated field 2).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class LevelRewardsResponse : pb::GeneratedMessageLite<LevelRewardsResponse> {
    /// <summary>
    /// Called only to build the default instance: level stays 0 and rewards is the cached empty
    /// collection.
    /// </summary>
    private LevelRewardsResponse() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    private static readonly LevelRewardsResponse defaultInstance = new LevelRewardsResponse();

    public const int CmdFieldNumber = 219;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.LevelRewardsResponse> Cmd;
    static LevelRewardsResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    private readonly int level_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// The level is stored as given, negatives included. The rewards list is wrapped without
    /// copying, and null becomes the cached empty collection.
    /// </summary>
    public LevelRewardsResponse(
        int _level,
        scg::IList<global::Sh.Settings.Reward> _rewards) {
      level_ = _level;
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.LevelRewardsResponse(input, extensionRegistry);
    }
    
    public static global::Sh.ServerInteraction.LevelRewardsResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override global::Sh.ServerInteraction.LevelRewardsResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    /// <summary>
    /// Tag 8 is field 1 as a varint (1 &lt;&lt; 3 | 0) and tag 18 is field 2 length-delimited (2
    /// &lt;&lt; 3 | 2). A repeated tag 8 overwrites the level, so the last value read wins. Tag 0
    /// and end-group tags are handled as in the other messages, and unknown tags are skipped.
    /// </summary>
    public LevelRewardsResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out level_);
            break;
          }
          case 18: {
            rewards_ = input.ReadMessageArray(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Needed only when no tag 18 arrived. The level needs no such step, because an int that is
      // never read stays 0.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }
    
    public int Level {
      get { return level_; }
    }
    
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }

    /// <summary>
    /// The level is always written, even when it is 0, while rewards go out only when the list is
    /// non-empty. CalcSerializedSize counts both the same way, so the two agree.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, level_);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(2, rewards_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: level 5 with no rewards costs 2 bytes, one tag byte and one varint byte. A negative
    /// level costs 11 bytes, because a negative int32 is sign-extended into a ten-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, level_);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Checks the level first, then the rewards in order, element by element.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.LevelRewardsResponse other = obj as global::Sh.ServerInteraction.LevelRewardsResponse;
      if (other == null)
        return false;
      if (level_ != other.level_) return false;
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) return false;
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("level", true, level_, writer);
      PrintField<global::Sh.Settings.Reward>("rewards", rewards_, writer);
    }
  }

  /// <summary>
  /// Carries a list of per-tutorial progress records as repeated field 1, each one a TutorialState
  /// from the nested Types class.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialStateResponse : pb::GeneratedMessageLite<TutorialStateResponse> {
    /// <summary>
    /// Built with a null list, so the default holds the cached empty collection.
    /// </summary>
    private static readonly TutorialStateResponse defaultInstance = new TutorialStateResponse(null);

    public const int CmdFieldNumber = 220;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.TutorialStateResponse> Cmd;
    static TutorialStateResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    /// <summary>
    /// Holds the message type nested under TutorialStateResponse.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class TutorialState : pb::GeneratedMessageLite<TutorialState> {
        /// <summary>
        /// Called only for the default instance, whose two ids are both 0.
        /// </summary>
        private TutorialState() {}
        
        private static readonly TutorialState defaultInstance = new TutorialState();

        static TutorialState() {
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        private readonly int tutorialId_;
        private readonly int currentStepId_;
        /// <summary>
        /// Stores a tutorial id and the id of its current step exactly as given, with no range
        /// check.
        /// </summary>
        public TutorialState(
            int _tutorialId,
            int _currentStepId) {
          tutorialId_ = _tutorialId;
          currentStepId_ = _currentStepId;
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState(input, extensionRegistry);
        }
        
        public static global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        
        /// <summary>
        /// Tag 8 reads the tutorial id (field 1, varint) and tag 16 reads the current step (field
        /// 2, varint, 2 &lt;&lt; 3). Missing fields stay 0, and a repeated tag overwrites the
        /// earlier value. No empty-collection step is needed, because both fields are ints.
        /// </summary>
        public TutorialState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default: {
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out tutorialId_);
                break;
              }
              case 16: {
                input.ReadInt32(out currentStepId_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        public int TutorialId {
          get { return tutorialId_; }
        }
        
        public int CurrentStepId {
          get { return currentStepId_; }
        }

        /// <summary>
        /// Both ids are always written in field order, even when they are 0.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, tutorialId_);
          output.WriteInt32(2, currentStepId_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Example: tutorial 3 at step 7 takes 2 bytes per field, 4 bytes in all. An id of 300
        /// needs a two-byte varint, which raises its field to 3 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, tutorialId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, currentStepId_);
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal only when both ids match; null or another type gives false.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState other = obj as global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState;
          if (other == null)
            return false;
          if (tutorialId_ != other.tutorialId_) return false;
          if (currentStepId_ != other.currentStepId_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("tutorialId", true, tutorialId_, writer);
          PrintField("currentStepId", true, currentStepId_, writer);
        }
      }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState> states_;
    /// <summary>
    /// Wraps the given list without copying it; null becomes the cached empty collection.
    /// </summary>
    public TutorialStateResponse(scg::IList<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState> _states) {
      states_ = _states != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState>(_states) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState>();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.TutorialStateResponse(input, extensionRegistry);
    }
    
    public static global::Sh.ServerInteraction.TutorialStateResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override global::Sh.ServerInteraction.TutorialStateResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    /// <summary>
    /// Tag 10 is field 1 length-delimited, and each occurrence holds one TutorialState. Other tags
    /// are handled as in the messages above.
    /// </summary>
    public TutorialStateResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // Assigned, not appended to: a later run of tag 10 replaces the earlier collection.
            states_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Without any field 1 the list would stay null, so the cached empty collection keeps Count
      // usable.
      if (states_ == null) {
        states_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState>();
      }
      input.CheckLastTagZero();
    }
    
    public bool StatesNullOrEmpty {
      get { return states_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState> StatesList {
      get { return states_; }
    }

    /// <summary>
    /// Nothing is written for an empty list.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (states_ != null && states_.Count > 0) {
        output.WriteMessageArray(1, states_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each state adds a tag byte, a length prefix and its body; tutorial 3 at step 7 adds 1 + 1 +
    /// 4 = 6 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (states_ != null) {
        foreach (global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState element in states_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Order-sensitive: two lists holding the same states in a different order are unequal.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.TutorialStateResponse other = obj as global::Sh.ServerInteraction.TutorialStateResponse;
      if (other == null)
        return false;
      if (states_ != other.states_) {
        if (states_.Count != other.states_.Count) return false;
        for (int ix = 0; ix < states_.Count; ix++) {
          if (!states_[ix].Equals(other.states_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<global::Sh.ServerInteraction.TutorialStateResponse.Types.TutorialState>("states", states_, writer);
    }
  }

  /// <summary>
  /// Same layout as LevelRewardsResponse, with a chapter id in field 1 instead of a level and
  /// rewards in field 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChapterRewardsResponse : pb::GeneratedMessageLite<ChapterRewardsResponse> {
    /// <summary>
    /// Called only for the default instance: chapter id 0 and the cached empty rewards collection.
    /// </summary>
    private ChapterRewardsResponse() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    private static readonly ChapterRewardsResponse defaultInstance = new ChapterRewardsResponse();

    public const int CmdFieldNumber = 221;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ChapterRewardsResponse> Cmd;
    static ChapterRewardsResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    private readonly int chapterId_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// The chapter id is stored as given. The rewards list is wrapped without copying, and null
    /// becomes the cached empty collection.
    /// </summary>
    public ChapterRewardsResponse(
        int _chapterId,
        scg::IList<global::Sh.Settings.Reward> _rewards) {
      chapterId_ = _chapterId;
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.ChapterRewardsResponse(input, extensionRegistry);
    }
    
    public static global::Sh.ServerInteraction.ChapterRewardsResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override global::Sh.ServerInteraction.ChapterRewardsResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    /// <summary>
    /// Tag 8 reads the chapter id as a varint and tag 18 reads rewards length-delimited. A repeated
    /// tag 8 keeps the last value, and a later tag 18 replaces the earlier rewards.
    /// </summary>
    public ChapterRewardsResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out chapterId_);
            break;
          }
          case 18: {
            rewards_ = input.ReadMessageArray(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Needed only when no rewards arrived; the chapter id simply stays 0 if it is absent.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }
    
    public int ChapterId {
      get { return chapterId_; }
    }
    
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }

    /// <summary>
    /// The chapter id is always written, even when it is 0, and rewards only when the list is
    /// non-empty.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, chapterId_);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(2, rewards_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: chapter 12 with one reward whose body is 5 bytes costs 2 + (1 + 1 + 5) = 9 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, chapterId_);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Checks the chapter id first, then the rewards in order.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.ChapterRewardsResponse other = obj as global::Sh.ServerInteraction.ChapterRewardsResponse;
      if (other == null)
        return false;
      if (chapterId_ != other.chapterId_) return false;
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) return false;
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("chapterId", true, chapterId_, writer);
      PrintField<global::Sh.Settings.Reward>("rewards", rewards_, writer);
    }
  }
  #endregion
  
}
