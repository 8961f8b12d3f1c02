/*
 * Defines five immutable protocol-buffer lite response messages whose fields are readonly and set
 * only by a constructor. Each message is built either from plain values, where a null list becomes
 * a cached empty collection, or by a stream constructor that loops over tags, stores the fields it
 * recognises and passes any other tag to ParseUnknownField. WriteTo emits fields in field-number
 * order and CalcSerializedSize adds up the encoded sizes of the same fields, so the two must be
 * changed together. Every type's static constructor touches LocationResponses.Descriptor before
 * the type is used, and every type declares the extension field number under which a BaseResponse
 * carries it.
 */
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {

  #region Messages

  /// <summary>
  /// Immutable message with an int32 at field 1 and a repeated Reward message at field 2, the same
  /// layout as RoomConstructedResponse.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class RemoveObstacleResponse : pb::GeneratedMessageLite<RemoveObstacleResponse> {
    /// <summary>
    /// Shared empty instance with id 0 and, because null is passed, the cached empty reward list;
    /// DefaultInstance and DefaultInstanceForType both return this object.
    /// </summary>
    private static readonly RemoveObstacleResponse defaultInstance = new RemoveObstacleResponse(0, null);

    private RemoveObstacleResponse() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    /// <summary>
    /// A non-null list is wrapped in a ReadOnlyCollection, which keeps a reference to it rather
    /// than a copy, so later changes to the caller's list show through this message; null gives the
    /// cached empty collection.
    /// </summary>
    public RemoveObstacleResponse(int _obstacleId, scg::IList<global::Sh.Settings.Reward> _rewards) {
      obstacleId_ = _obstacleId;
      rewards_ = _rewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type, so 8 is field 1 as a varint (1 &lt;&lt; 3
    /// | 0) and 18 is field 2 length-delimited (2 &lt;&lt; 3 | 2).
    /// </summary>
    public RemoveObstacleResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint now;
      while (input.ReadTag(out now)) {
        // Case order does not matter in a C# switch: default runs only for tags that no case
        // lists, even though it is written first.
        switch (now) {
          case 0: {
            // A tag of 0 would mean field number 0, which protobuf never assigns, so the input is
            // rejected.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(now)) {
              input.CheckLastTagZero();
              return;
            }
            // A tag that matches no case goes here instead of being stored, including a known
            // field sent with an unexpected wire type, such as 10 (field 1, length-delimited).
            ParseUnknownField(input, extensionRegistry, now);
            break;
          }
          case 8: {
            // The out argument writes straight into the readonly field, which C# allows only
            // inside a constructor; if field 1 appears twice, the later value overwrites the
            // earlier one.
            input.ReadInt32(out obstacleId_);
            break;
          }
          case 18: {
            // Reward.DefaultInstance is passed as the element prototype, and the returned
            // collection replaces whatever the field held before.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(now, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If field 2 never appeared, the list is still null here, so it is set to the cached empty
      // collection; RewardsNullOrEmpty and Equals read Count from it directly.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }

    static RemoveObstacleResponse() {
      // Reading LocationResponses.Descriptor runs that class's static initialization before this
      // type is used; the result of the comparison is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    /// <summary>
    /// Because this is an instance-level factory, any instance, including DefaultInstance, can
    /// parse a new message of this type from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RemoveObstacleResponse(input, extensionRegistry);
    }

    public static RemoveObstacleResponse DefaultInstance {
      get { return defaultInstance; }
    }
    public override RemoveObstacleResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    // optional int32 obstacle_id = 1;
    private readonly int obstacleId_;
    public int ObstacleId {
      get {
        return obstacleId_;
      }
    }

    // repeated .Reward rewards = 2;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// Only Count is checked, so a message that had no field-2 entries reports true.
    /// </summary>
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {
        return rewards_;
      }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Field 1 is written even when it is 0, so the id always appears on the wire.
      output.WriteInt32(1, obstacleId_);
      // The reward list is written only when it has elements, so an empty list costs nothing.
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(2, rewards_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Adds up the same fields that WriteTo writes. For example, obstacleId 5 costs 2 bytes (a
    /// 1-byte tag and a 1-byte varint), while a negative id is sign-extended to a 10-byte varint
    /// and costs 11 bytes; each reward adds its own tag, length prefix and body.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, obstacleId_);
      if (rewards_ != null)
      foreach (global::Sh.Settings.Reward element in rewards_) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, element);
      }
      return size;
    }

    /// <summary>
    /// Every instance hashes to 0, so the hash can never contradict Equals whatever the fields
    /// hold; hashed collections then rely on Equals alone to tell messages apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// The id is compared first. The reward lists match when they are the same object, or when they
    /// have equal counts and pairwise-equal elements in the same order, so [A, B] and [B, A] are
    /// unequal.
    /// </summary>
    public override bool Equals(object obj) {
      RemoveObstacleResponse other = obj as RemoveObstacleResponse;
      if (other == null) return false;
      if (obstacleId_ != other.obstacleId_) return false;
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) {
          return false;
        }
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) {
            return false;
          }
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The literal true is passed as the presence flag because obstacleId has no has flag and
      // WriteTo writes it unconditionally.
      PrintField("obstacleId", true, obstacleId_, writer);
      PrintField("rewards", rewards_, writer);
    }

    // ClientExtensions
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.RemoveObstacleResponse> Cmd;
    /// <summary>
    /// Extension number under BaseResponse for this message's Cmd; as protobuf extension numbers,
    /// 205, 206, 208, 210 and 212 must stay distinct.
    /// </summary>
    public const int CmdFieldNumber = 205;
  }

  /// <summary>
  /// Same kind of message as RemoveObstacleResponse, but the fields are swapped: the reward list is
  /// field 1 and the int32 chest id is field 2, so both the tags and the write order differ.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class OpenChestResponse : pb::GeneratedMessageLite<OpenChestResponse> {
    /// <summary>
    /// Default instance with chest id 0 and the cached empty reward list.
    /// </summary>
    private static readonly OpenChestResponse defaultInstance = new OpenChestResponse(0, null);

    private OpenChestResponse() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    /// <summary>
    /// The two assignments are independent, so their order has no effect; the list is wrapped, not
    /// copied.
    /// </summary>
    public OpenChestResponse(int _chestId, scg::IList<global::Sh.Settings.Reward> _rewards) {
      rewards_ = _rewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      chestId_ = _chestId;
    }

    /// <summary>
    /// Tag 10 is field 1 length-delimited (1 &lt;&lt; 3 | 2) for the rewards, and 16 is field 2
    /// varint (2 &lt;&lt; 3 | 0) for the chest id; tags 8 and 18, which the other responses use,
    /// fall to the default branch here.
    /// </summary>
    public OpenChestResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint now;
      while (input.ReadTag(out now)) {
        switch (now) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(now)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, now);
            break;
          }
          case 10: {
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(now, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // If field 2 repeats, the last value read wins, because the out argument overwrites
            // chestId_.
            input.ReadInt32(out chestId_);
            break;
          }
        }
      }
      // The same empty-list fallback as in the other reward-carrying responses, needed because
      // RewardsNullOrEmpty reads Count directly.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }

    static OpenChestResponse() {
      // Forces LocationResponses setup, as every message type here does.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new OpenChestResponse(input, extensionRegistry);
    }

    public static OpenChestResponse DefaultInstance {
      get { return defaultInstance; }
    }
    public override OpenChestResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    // repeated .Reward rewards = 1;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {
        return rewards_;
      }
    }

    // optional int32 chest_id = 2;
    private readonly int chestId_;
    public int ChestId {
      get {
        return chestId_;
      }
    }

    /// <summary>
    /// Writes the rewards first and the chest id second, which keeps field-number order; a chest id
    /// of 0 is still written, but an empty reward list is not.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(1, rewards_);
      }
      output.WriteInt32(2, chestId_);
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Kept in step with WriteTo: two rewards add two tag-plus-length-plus-body entries, and
    /// chestId always adds at least 2 bytes, even when it is 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (rewards_ != null)
      foreach (global::Sh.Settings.Reward element in rewards_) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, element);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(2, chestId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Unlike RemoveObstacleResponse, the list is checked before the id; the result is the same,
    /// and only the mismatch that ends the check first changes.
    /// </summary>
    public override bool Equals(object obj) {
      OpenChestResponse other = obj as OpenChestResponse;
      if (other == null) return false;
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) {
          return false;
        }
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) {
            return false;
          }
        }
      }
      if (chestId_ != other.chestId_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // chestId is printed with presence true because it has no has flag and is always serialized.
      PrintField("rewards", rewards_, writer);
      PrintField("chestId", true, chestId_, writer);
    }

    // ClientExtensions
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.OpenChestResponse> Cmd;
    /// <summary>
    /// Extension number 206 under BaseResponse.
    /// </summary>
    public const int CmdFieldNumber = 206;
  }

  /// <summary>
  /// The smallest response here: a single int32 at field 1 and no lists, so parsing needs no
  /// empty-collection fallback.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class TrainingCompleteResponse : pb::GeneratedMessageLite<TrainingCompleteResponse> {
    /// <summary>
    /// Default instance with unit id 0, which WriteTo would still encode as field 1.
    /// </summary>
    private static readonly TrainingCompleteResponse defaultInstance = new TrainingCompleteResponse(0);

    private TrainingCompleteResponse() {
    }

    public TrainingCompleteResponse(int _unitId) {
      unitId_ = _unitId;
    }

    /// <summary>
    /// Only tag 8 (field 1, varint) is stored; every other nonzero tag goes through the default
    /// branch.
    /// </summary>
    public TrainingCompleteResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint now;
      while (input.ReadTag(out now)) {
        switch (now) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(now)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, now);
            break;
          }
          case 8: {
            // A repeated field 1 leaves the last value read.
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static TrainingCompleteResponse() {
      // Triggers LocationResponses initialization before this type is used.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TrainingCompleteResponse(input, extensionRegistry);
    }

    public static TrainingCompleteResponse DefaultInstance {
      get { return defaultInstance; }
    }
    public override TrainingCompleteResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    // optional int32 unit_id = 1;
    private readonly int unitId_;
    public int UnitId {
      get {
        return unitId_;
      }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Field 1 is always written, so even the default instance serializes to 2 bytes: a 1-byte
      // tag and a 1-byte zero varint.
      output.WriteInt32(1, unitId_);
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // The size must match WriteTo, which writes this one field.
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TrainingCompleteResponse other = obj as TrainingCompleteResponse;
      if (other == null) return false;
      // Equality rests on the unit id alone.
      if (unitId_ != other.unitId_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }

    // ClientExtensions
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.TrainingCompleteResponse> Cmd;
    /// <summary>
    /// Extension number 208 under BaseResponse.
    /// </summary>
    public const int CmdFieldNumber = 208;
  }

  /// <summary>
  /// Same layout and behaviour as RemoveObstacleResponse, with a room id in field 1 and rewards in
  /// field 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class RoomConstructedResponse : pb::GeneratedMessageLite<RoomConstructedResponse> {
    private static readonly RoomConstructedResponse defaultInstance = new RoomConstructedResponse(0, null);

    private RoomConstructedResponse() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    /// <summary>
    /// The reward list is wrapped by reference, so it should not be changed after the call; null
    /// gives the cached empty list.
    /// </summary>
    public RoomConstructedResponse(int _roomId, scg::IList<global::Sh.Settings.Reward> _rewards) {
      roomId_ = _roomId;
      rewards_ = _rewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    /// <summary>
    /// Tags 8 and 18 decode as in RemoveObstacleResponse; a later tag 18 replaces the list with the
    /// newly returned one.
    /// </summary>
    public RoomConstructedResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint now;
      while (input.ReadTag(out now)) {
        switch (now) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(now)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, now);
            break;
          }
          case 8: {
            input.ReadInt32(out roomId_);
            break;
          }
          case 18: {
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(now, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Fallback for a message without field 2, so code that reads Count never meets a null list.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }

    static RoomConstructedResponse() {
      // Forces LocationResponses setup before first use.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RoomConstructedResponse(input, extensionRegistry);
    }

    public static RoomConstructedResponse DefaultInstance {
      get { return defaultInstance; }
    }
    public override RoomConstructedResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    // optional int32 room_id = 1;
    private readonly int roomId_;
    public int RoomId {
      get {
        return roomId_;
      }
    }

    // repeated .Reward rewards = 2;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {
        return rewards_;
      }
    }

    /// <summary>
    /// The room id is written unconditionally and the rewards only when there are any, in
    /// field-number order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, roomId_);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(2, rewards_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// For example, roomId 300 needs a 2-byte varint (300 is at least 128 and below 16384), so
    /// field 1 costs 3 bytes including the tag.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
      if (rewards_ != null)
      foreach (global::Sh.Settings.Reward element in rewards_) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, element);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// The id is compared first, then the rewards by reference or element by element.
    /// </summary>
    public override bool Equals(object obj) {
      RoomConstructedResponse other = obj as RoomConstructedResponse;
      if (other == null) return false;
      if (roomId_ != other.roomId_) return false;
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) {
          return false;
        }
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) {
            return false;
          }
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // roomId carries presence true because it has no has flag.
      PrintField("roomId", true, roomId_, writer);
      PrintField("rewards", rewards_, writer);
    }

    // ClientExtensions
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.RoomConstructedResponse> Cmd;
    /// <summary>
    /// Extension number 210 under BaseResponse.
    /// </summary>
    public const int CmdFieldNumber = 210;
  }

  /// <summary>
  /// The only response here that tracks presence: two int32 fields carry has flags, the nested
  /// QuestPointsChestProgress counts as present when it is non-null, and both lists default to
  /// empty; absent optional fields are left off the wire.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class QuestStateResponse : pb::GeneratedMessageLite<QuestStateResponse> {
    /// <summary>
    /// The default instance has no chapter id, no refresh time, no chest progress and empty lists.
    /// Null is passed for the nullable ints, so both has flags stay false here.
    /// </summary>
    private static readonly QuestStateResponse defaultInstance = new QuestStateResponse(null, null, null, null, null);

    /// <summary>
    /// A null nullable int leaves its has flag false and its value 0. For example, _chapterId null
    /// makes HasChapterId false, while passing 0 sets the flag and writes field 1 as 0.
    /// </summary>
    public QuestStateResponse(int? _chapterId, scg::IList<global::Sh.Settings.Reward> _chapterRewards, scg::IList<global::Sh.ServerInteraction.QuestEntry> _quests, global::Sh.ServerInteraction.QuestPointsChestProgress _questPointsChestProgress, int? _dailyQuestsRefreshTime) {
      if (_chapterId != null) {
        chapterId_ = (int)_chapterId;
        hasChapterId = true;
      }
      chapterRewards_ = _chapterRewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_chapterRewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      quests_ = _quests != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry>(_quests) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.QuestEntry>();
      // Stored as given; null means the field is absent, so it is neither written nor counted in
      // the size.
      questPointsChestProgress_ = _questPointsChestProgress;
      if (_dailyQuestsRefreshTime != null) {
        dailyQuestsRefreshTime_ = (int)_dailyQuestsRefreshTime;
        hasDailyQuestsRefreshTime = true;
      }
    }

    /// <summary>
    /// Tags 8, 18, 26, 34 and 40 are field numbers 1 to 5 shifted left by 3, plus wire type 0 for
    /// the ints or 2 for the messages and lists.
    /// </summary>
    public QuestStateResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint now;
      while (input.ReadTag(out now)) {
        switch (now) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(now)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, now);
            break;
          }
          case 8: {
            // The has flag takes ReadInt32's boolean result rather than being set to true
            // directly.
            hasChapterId = input.ReadInt32(out chapterId_);
            break;
          }
          case 18: {
            chapterRewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(now, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            quests_ = input.ReadMessageArray<global::Sh.ServerInteraction.QuestEntry>(now, global::Sh.ServerInteraction.QuestEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            // A repeated field 4 keeps only the message read last, because the assignment replaces
            // the earlier one.
            questPointsChestProgress_ = input.ReadMessage<global::Sh.ServerInteraction.QuestPointsChestProgress>(global::Sh.ServerInteraction.QuestPointsChestProgress.DefaultInstance, extensionRegistry);
            break;
          }
          case 40: {
            hasDailyQuestsRefreshTime = input.ReadInt32(out dailyQuestsRefreshTime_);
            break;
          }
        }
      }
      // Each list gets the cached empty fallback on its own, since either may be absent from the
      // stream.
      if (chapterRewards_ == null) {
        chapterRewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      if (quests_ == null) {
        quests_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.QuestEntry>();
      }
      input.CheckLastTagZero();
    }

    static QuestStateResponse() {
      // Touches LocationResponses.Descriptor so that its static setup runs first.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new QuestStateResponse(input, extensionRegistry);
    }

    public static QuestStateResponse DefaultInstance {
      get { return defaultInstance; }
    }
    public override QuestStateResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    // optional int32 chapter_id = 1;
    private readonly bool hasChapterId;
    private readonly int chapterId_;
    /// <summary>
    /// Tells an explicit 0 apart from an absent chapter id, which ChapterId alone cannot do, since
    /// both read as 0.
    /// </summary>
    public bool HasChapterId {
      get { return hasChapterId; }
    }
    public int ChapterId {
      get {
        return chapterId_;
      }
    }

    // repeated .Reward chapter_rewards = 2;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> chapterRewards_;
    public bool ChapterRewardsNullOrEmpty {
      get { return chapterRewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> ChapterRewardsList {
      get {
        return chapterRewards_;
      }
    }

    // repeated .QuestEntry quests = 3;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry> quests_;
    public bool QuestsNullOrEmpty {
      get { return quests_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry> QuestsList {
      get {
        return quests_;
      }
    }

    // optional .QuestPointsChestProgress quest_points_chest_progress = 4;
    private readonly global::Sh.ServerInteraction.QuestPointsChestProgress questPointsChestProgress_;
    /// <summary>
    /// Presence is the null check itself; this field has no separate flag.
    /// </summary>
    public bool HasQuestPointsChestProgress {
      get { return questPointsChestProgress_ != null; }
    }
    public global::Sh.ServerInteraction.QuestPointsChestProgress QuestPointsChestProgress {
      get {
        return questPointsChestProgress_;
      }
    }

    // optional int32 daily_quests_refresh_time = 5;
    private readonly bool hasDailyQuestsRefreshTime;
    private readonly int dailyQuestsRefreshTime_;
    public bool HasDailyQuestsRefreshTime {
      get { return hasDailyQuestsRefreshTime; }
    }
    /// <summary>
    /// Returns 0 when the field is absent, so check HasDailyQuestsRefreshTime first.
    /// </summary>
    public int DailyQuestsRefreshTime {
      get {
        return dailyQuestsRefreshTime_;
      }
    }

    /// <summary>
    /// Each optional field is written only when present and each list only when non-empty, so a
    /// message built from all nulls writes nothing.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasChapterId) {
        output.WriteInt32(1, chapterId_);
      }
      if (chapterRewards_ != null && chapterRewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(2, chapterRewards_);
      }
      if (quests_ != null && quests_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.QuestEntry>(3, quests_);
      }
      if (questPointsChestProgress_ != null) {
        output.WriteMessage(4, questPointsChestProgress_);
      }
      if (hasDailyQuestsRefreshTime) {
        output.WriteInt32(5, dailyQuestsRefreshTime_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// For example, chapter id 3 and refresh time 100 with nothing else give 2 + 2 = 4 bytes, since
    /// the tags 8 and 40 and both values fit in one byte each; absent fields add nothing.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasChapterId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, chapterId_);
      }
      if (chapterRewards_ != null)
      foreach (global::Sh.Settings.Reward element in chapterRewards_) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, element);
      }
      if (quests_ != null)
      foreach (global::Sh.ServerInteraction.QuestEntry element in quests_) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, element);
      }
      if (questPointsChestProgress_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, questPointsChestProgress_);
      }
      if (hasDailyQuestsRefreshTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, dailyQuestsRefreshTime_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Presence is compared before the values, so an absent chapter id and an explicit 0 are
    /// unequal even though ChapterId returns 0 for both.
    /// </summary>
    public override bool Equals(object obj) {
      QuestStateResponse other = obj as QuestStateResponse;
      if (other == null) return false;
      if (hasChapterId != other.hasChapterId || (hasChapterId && !chapterId_.Equals(other.chapterId_))) return false;
      if (chapterRewards_ != other.chapterRewards_) {
        if (chapterRewards_.Count != other.chapterRewards_.Count) {
          return false;
        }
        for (int ix = 0; ix < chapterRewards_.Count; ix++) {
          if (!chapterRewards_[ix].Equals(other.chapterRewards_[ix])) {
            return false;
          }
        }
      }
      if (quests_ != other.quests_) {
        if (quests_.Count != other.quests_.Count) {
          return false;
        }
        for (int ix = 0; ix < quests_.Count; ix++) {
          if (!quests_[ix].Equals(other.quests_[ix])) {
            return false;
          }
        }
      }
      // Null on this side with non-null on the other fails here; when this side is non-null, the
      // nested message's Equals decides.
      if ((questPointsChestProgress_ == null && other.questPointsChestProgress_ != null) || (questPointsChestProgress_ != null && !questPointsChestProgress_.Equals(other.questPointsChestProgress_))) return false;
      if (hasDailyQuestsRefreshTime != other.hasDailyQuestsRefreshTime || (hasDailyQuestsRefreshTime && !dailyQuestsRefreshTime_.Equals(other.dailyQuestsRefreshTime_))) return false;
      return true;
    }

    /// <summary>
    /// The presence flags decide how each optional field prints; for the nested message, presence
    /// is its non-null test.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("chapterId", hasChapterId, chapterId_, writer);
      PrintField("chapterRewards", chapterRewards_, writer);
      PrintField("quests", quests_, writer);
      PrintField("questPointsChestProgress", questPointsChestProgress_ != null, questPointsChestProgress_, writer);
      PrintField("dailyQuestsRefreshTime", hasDailyQuestsRefreshTime, dailyQuestsRefreshTime_, writer);
    }

    // ClientExtensions
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.QuestStateResponse> Cmd;
    /// <summary>
    /// Extension number 212 under BaseResponse.
    /// </summary>
    public const int CmdFieldNumber = 212;
  }
  #endregion

}
