/*
 * Defines three immutable protobuf-lite messages for settings data. A quest holds an id, a task,
 * reward and step lists, an optional sort order, an icon and an optional glow flag. A chapter
 * holds an id, a list of quest lists and stop steps, and its nested quest list holds int values.
 * Each message is built either from values through a public constructor or by reading wire tags
 * from a coded input stream, and its fields are readonly afterwards. WriteTo emits fields in
 * field-number order, and SerializedSize recomputes the byte count on every call. Chapter parses
 * its quest lists through QuestList's default instance, and Quest parses its rewards and steps the
 * same way.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.Settings {

  #region Messages
  /// <summary>
  /// Sort order and glow effect have separate presence flags because their value fields default to
  /// 0 and false. The other scalars carry no flag and are always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Quest : pb::GeneratedMessageLite<Quest> {
    /// <summary>
    /// Shared empty quest: id 0, no task or icon, and every list taken from
    /// ReadOnlyCollectionsCache. Both presence flags stay false because the nullable arguments are
    /// null.
    /// </summary>
    private static readonly Quest defaultInstance = new Quest(0, null, null, null, null, null, null, null, null);
    private readonly int id_;
    /// <summary>
    /// May be null, as in the default instance. WriteTo and the size calculation skip it then, and
    /// Equals compares it with object.Equals.
    /// </summary>
    private readonly global::Sh.Settings.CounterInfo task_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> navigationSteps_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> startSteps_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> stopSteps_;
    /// <summary>
    /// True only when a sort order was supplied or read. SortOrder returns 0 while this is false,
    /// so callers check HasSortOrder to tell an unset value from an explicit 0.
    /// </summary>
    private readonly bool hasSortOrder;
    private readonly int sortOrder_;
    /// <summary>
    /// Null in the default instance, yet WriteTo and the size calculation pass it on with no null
    /// check.
    /// </summary>
    private readonly string icon_;
    /// <summary>
    /// Follows the same presence rule as hasSortOrder: ShowGlowEffect reads false both when unset
    /// and when explicitly false.
    /// </summary>
    private readonly bool hasShowGlowEffect;
    private readonly bool showGlowEffect_;

    /// <summary>
    /// Assigns all four list fields, because the Count-based getters and Equals dereference them
    /// without null checks.
    /// </summary>
    private Quest() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      navigationSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
      startSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
      stopSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
    }

    /// <summary>
    /// ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to a
    /// passed list show through this message. A null list argument takes the cached collection
    /// instead.
    /// </summary>
    public Quest(int _id, global::Sh.Settings.CounterInfo _task, scg::IList<global::Sh.Settings.Reward> _rewards, scg::IList<global::Sh.Settings.TutorialActionsContainer> _navigationSteps, scg::IList<global::Sh.Settings.TutorialActionsContainer> _startSteps, scg::IList<global::Sh.Settings.TutorialActionsContainer> _stopSteps, int? _sortOrder, string _icon, bool? _showGlowEffect) {
      id_ = _id;
      task_ = _task;
      rewards_ = _rewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      navigationSteps_ = _navigationSteps != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer>(_navigationSteps) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
      startSteps_ = _startSteps != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer>(_startSteps) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
      stopSteps_ = _stopSteps != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer>(_stopSteps) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
      // A null argument leaves the flag false and the value 0. For example, passing 3 gives
      // HasSortOrder true and SortOrder 3.
      if (_sortOrder.HasValue) {
        sortOrder_ = _sortOrder.Value;
        hasSortOrder = true;
      }
      icon_ = _icon;
      if (_showGlowEffect.HasValue) {
        showGlowEffect_ = _showGlowEffect.Value;
        hasShowGlowEffect = true;
      }
    }

    /// <summary>
    /// Reads fields until ReadTag reports no more tags. Each case label is a wire tag, built as the
    /// field number shifted left by 3 plus the wire type. So 8 is field 1 as a varint, and 18
    /// through 50 are fields 2 to 6 as length-delimited messages. Tags 56 and 72 are fields 7 and 9
    /// as varints, and 66 is field 8 as a length-delimited string. A scalar seen twice keeps the
    /// last value read.
    /// </summary>
    public Quest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never valid in the protobuf wire format, so the stream is rejected as
          // malformed.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends parsing of this message at once. Any other tag not matched
            // below goes to ParseUnknownField instead of stopping the loop.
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
            task_ = input.ReadMessage<global::Sh.Settings.CounterInfo>(global::Sh.Settings.CounterInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            // Each repeated-message tag is passed on with the element type's default instance as
            // prototype. The result replaces the field instead of being appended to it here.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            navigationSteps_ = input.ReadMessageArray<global::Sh.Settings.TutorialActionsContainer>(tag, global::Sh.Settings.TutorialActionsContainer.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            startSteps_ = input.ReadMessageArray<global::Sh.Settings.TutorialActionsContainer>(tag, global::Sh.Settings.TutorialActionsContainer.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            stopSteps_ = input.ReadMessageArray<global::Sh.Settings.TutorialActionsContainer>(tag, global::Sh.Settings.TutorialActionsContainer.DefaultInstance, extensionRegistry);
            break;
          }
          case 56: {
            // The presence flag is set from what ReadInt32 returns rather than from the value
            // read, so an explicit 0 can still mark the sort order present.
            hasSortOrder = input.ReadInt32(out sortOrder_);
            break;
          }
          case 66: {
            input.ReadString(out icon_);
            break;
          }
          case 72: {
            hasShowGlowEffect = input.ReadBool(out showGlowEffect_);
            break;
          }
        }
      }

      // Lists whose tags never appeared are still null after the loop. Swapping in cached
      // collections keeps the Count-based getters and Equals from meeting a null.
      if (rewards_ == null) {rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();}
      if (navigationSteps_ == null) {navigationSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();}
      if (startSteps_ == null) {startSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();}
      if (stopSteps_ == null) {stopSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();}
      // This check runs after a normal end of input, just as the end-group branch runs it before
      // returning.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Delegates to the stream constructor, so any instance, such as DefaultInstance, can act as a
    /// prototype that produces new parsed quests.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Quest(input, extensionRegistry);
    }

    public static Quest DefaultInstance { get { return defaultInstance; } }
    public override Quest DefaultInstanceForType { get { return DefaultInstance; } }

    public int Id {
      get { return id_; }
    }

    public global::Sh.Settings.CounterInfo Task {
      get { return task_; }
    }

    /// <summary>
    /// Despite the name, only the count is tested; the constructors replace null lists with cached
    /// collections.
    /// </summary>
    public bool RewardsNullOrEmpty { get { return rewards_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }

    public bool NavigationStepsNullOrEmpty { get { return navigationSteps_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> NavigationStepsList {
      get { return navigationSteps_; }
    }

    public bool StartStepsNullOrEmpty { get { return startSteps_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> StartStepsList {
      get { return startSteps_; }
    }

    public bool StopStepsNullOrEmpty { get { return stopSteps_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> StopStepsList {
      get { return stopSteps_; }
    }

    public bool HasSortOrder {
      get { return hasSortOrder; }
    }
    public int SortOrder {
      get { return sortOrder_; }
    }

    public string Icon {
      get { return icon_; }
    }

    public bool HasShowGlowEffect {
      get { return hasShowGlowEffect; }
    }
    public bool ShowGlowEffect {
      get { return showGlowEffect_; }
    }

    /// <summary>
    /// Emits fields in field-number order. Id and icon are written unconditionally, so an id of 0
    /// still appears on the wire. The task and lists are skipped when null or empty, and sort order
    /// and glow effect only when their flags are set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (task_ != null) {
        output.WriteMessage(2, task_);
      }
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(3, rewards_);
      }
      if (navigationSteps_ != null && navigationSteps_.Count > 0) {
        output.WriteMessageArray(4, navigationSteps_);
      }
      if (startSteps_ != null && startSteps_.Count > 0) {
        output.WriteMessageArray(5, startSteps_);
      }
      if (stopSteps_ != null && stopSteps_.Count > 0) {
        output.WriteMessageArray(6, stopSteps_);
      }
      if (hasSortOrder) {
        output.WriteInt32(7, sortOrder_);
      }
      output.WriteString(8, icon_);
      if (hasShowGlowEffect) {
        output.WriteBool(9, showGlowEffect_);
      }
    }
    /// <summary>
    /// Nothing is cached: every read walks all the lists again, so callers that need the size
    /// repeatedly should keep the result.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Mirrors WriteTo field by field, adding each list element's own tag and length-prefixed
    /// message size. An empty list contributes nothing, matching WriteTo skipping it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (task_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, task_);
      }
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (navigationSteps_ != null) {
        foreach (global::Sh.Settings.TutorialActionsContainer element in navigationSteps_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (startSteps_ != null) {
        foreach (global::Sh.Settings.TutorialActionsContainer element in startSteps_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (stopSteps_ != null) {
        foreach (global::Sh.Settings.TutorialActionsContainer element in stopSteps_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (hasSortOrder) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, sortOrder_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(8, icon_);
      if (hasShowGlowEffect) {
        size += pb::CodedOutputStream.ComputeBoolSize(9, showGlowEffect_);
      }
      return size;
    }

    /// <summary>
    /// Every instance hashes to 0, which keeps hash codes consistent with the field-wise Equals
    /// below. Hash-based collections then rely on Equals to tell keys apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Lists are compared element by element in order, so the same rewards in a different order
    /// make two quests unequal. Optional scalars are compared only when present, so two quests that
    /// both lack a sort order match on it.
    /// </summary>
    public override bool Equals(object obj) {
      Quest other = obj as Quest;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (!object.Equals(task_, other.task_)) return false;
      if (rewards_.Count != other.rewards_.Count) return false;
      for (int ix = 0; ix < rewards_.Count; ix++)
        if (!object.Equals(rewards_[ix], other.rewards_[ix])) return false;
      if (navigationSteps_.Count != other.navigationSteps_.Count) return false;
      for (int ix = 0; ix < navigationSteps_.Count; ix++)
        if (!object.Equals(navigationSteps_[ix], other.navigationSteps_[ix])) return false;
      if (startSteps_.Count != other.startSteps_.Count) return false;
      for (int ix = 0; ix < startSteps_.Count; ix++)
        if (!object.Equals(startSteps_[ix], other.startSteps_[ix])) return false;
      if (stopSteps_.Count != other.stopSteps_.Count) return false;
      for (int ix = 0; ix < stopSteps_.Count; ix++)
        if (!object.Equals(stopSteps_[ix], other.stopSteps_[ix])) return false;
      if (hasSortOrder != other.hasSortOrder ||
          (hasSortOrder && !sortOrder_.Equals(other.sortOrder_))) return false;
      // object.Equals treats two null icons as equal and a null against a non-null icon as
      // different.
      if (!object.Equals(icon_, other.icon_)) return false;
      if (hasShowGlowEffect != other.hasShowGlowEffect ||
          (hasShowGlowEffect && !showGlowEffect_.Equals(other.showGlowEffect_))) return false;
      return true;
    }

    /// <summary>
    /// Id, task and icon are passed a true flag, while sort order and glow effect pass their
    /// presence flags.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("task", true, task_, writer);
      PrintField("rewards", rewards_, writer);
      PrintField("navigationSteps", navigationSteps_, writer);
      PrintField("startSteps", startSteps_, writer);
      PrintField("stopSteps", stopSteps_, writer);
      PrintField("sortOrder", hasSortOrder, sortOrder_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("showGlowEffect", hasShowGlowEffect, showGlowEffect_, writer);
    }

    /// <summary>
    /// Reading the Descriptor property makes the Proto.Quest type initialize before this class is
    /// used. The comparison result itself is discarded.
    /// </summary>
    static Quest() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Quest.Descriptor, null);
    }
  }

  /// <summary>
  /// Chapter carries an id as field 1, quest lists as field 2 and stop steps as field 4.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Chapter : pb::GeneratedMessageLite<Chapter> {
    /// <summary>
    /// Default chapter: id 0 and cached collections for both lists.
    /// </summary>
    private static readonly Chapter defaultInstance = new Chapter(0, null, null);
    private readonly int id_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Chapter.Types.QuestList> questLists_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> stopSteps_;

    private Chapter() {
      questLists_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Chapter.Types.QuestList>();
      stopSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
    }

    public Chapter(int _id, scg::IList<global::Sh.Settings.Chapter.Types.QuestList> _questLists, scg::IList<global::Sh.Settings.TutorialActionsContainer> _stopSteps) {
      id_ = _id;
      questLists_ = _questLists != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Chapter.Types.QuestList>(_questLists) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Chapter.Types.QuestList>();
      stopSteps_ = _stopSteps != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer>(_stopSteps) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint, 18 is field 2 as length-delimited quest lists, and 34 is field
    /// 4 as length-delimited stop steps. Any other tag, including 26 for field 3, falls to the
    /// default branch.
    /// </summary>
    public Chapter(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            questLists_ = input.ReadMessageArray<global::Sh.Settings.Chapter.Types.QuestList>(tag, global::Sh.Settings.Chapter.Types.QuestList.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            stopSteps_ = input.ReadMessageArray<global::Sh.Settings.TutorialActionsContainer>(tag, global::Sh.Settings.TutorialActionsContainer.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // As in Quest, lists never seen in the stream are replaced so later Count calls find a
      // collection.
      if (questLists_ == null) {questLists_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Chapter.Types.QuestList>();}
      if (stopSteps_ == null) {stopSteps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialActionsContainer>();}
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Chapter(input, extensionRegistry);
    }

    public static Chapter DefaultInstance { get { return defaultInstance; } }
    public override Chapter DefaultInstanceForType { get { return DefaultInstance; } }

    public int Id {
      get { return id_; }
    }

    public bool QuestListsNullOrEmpty { get { return questLists_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.Chapter.Types.QuestList> QuestListsList {
      get { return questLists_; }
    }

    public bool StopStepsNullOrEmpty { get { return stopSteps_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialActionsContainer> StopStepsList {
      get { return stopSteps_; }
    }

    /// <summary>
    /// Id is always written, even when 0. Each list is written only when it has elements, and stop
    /// steps use field number 4, matching parse tag 34 and the size calculation.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (questLists_ != null && questLists_.Count > 0) {
        output.WriteMessageArray(2, questLists_);
      }
      if (stopSteps_ != null && stopSteps_.Count > 0) {
        output.WriteMessageArray(4, stopSteps_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Adds a tag-plus-length-prefixed size per element, under field 2 for quest lists and field 4
    /// for stop steps.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (questLists_ != null) {
        foreach (global::Sh.Settings.Chapter.Types.QuestList element in questLists_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (stopSteps_ != null) {
        foreach (global::Sh.Settings.TutorialActionsContainer element in stopSteps_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Both lists are compared in order, so reordered quest lists make two chapters unequal.
    /// </summary>
    public override bool Equals(object obj) {
      Chapter other = obj as Chapter;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (questLists_.Count != other.questLists_.Count) return false;
      for (int ix = 0; ix < questLists_.Count; ix++)
        if (!object.Equals(questLists_[ix], other.questLists_[ix])) return false;
      if (stopSteps_.Count != other.stopSteps_.Count) return false;
      for (int ix = 0; ix < stopSteps_.Count; ix++)
        if (!object.Equals(stopSteps_[ix], other.stopSteps_[ix])) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("questLists", questLists_, writer);
      PrintField("stopSteps", stopSteps_, writer);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Nested message holding a repeated int32 field numbered 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class QuestList : pb::GeneratedMessageLite<QuestList> {
        /// <summary>
        /// The default instance gets the cached int collection for its null argument.
        /// </summary>
        private static readonly QuestList defaultInstance = new QuestList(null);
        private readonly sco::ReadOnlyCollection<int> quests_;

        public QuestList(scg::IList<int> _quests) {
          quests_ = _quests != null ? new sco::ReadOnlyCollection<int>(_quests) : pb::ReadOnlyCollectionsCache.Get<int>();
        }

        /// <summary>
        /// Both encodings of repeated field 1 are accepted. Tag 10 is the packed form (wire type 2,
        /// one length-prefixed run of varints), and tag 8 is an unpacked varint. Both go to
        /// ReadInt32Array together with the tag that was seen.
        /// </summary>
        public QuestList(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              case 10:
              case 8: {
                // Each occurrence of either tag replaces quests_ with the array just read.
                quests_ = input.ReadInt32Array(tag);
                break;
              }
            }
          }

          if (quests_ == null) {quests_ = pb::ReadOnlyCollectionsCache.Get<int>();}
          input.CheckLastTagZero();
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new QuestList(input, extensionRegistry);
        }

        public static QuestList DefaultInstance { get { return defaultInstance; } }
        public override QuestList DefaultInstanceForType { get { return DefaultInstance; } }

        public bool QuestsNullOrEmpty { get { return quests_.Count == 0; } }
        public sco::ReadOnlyCollection<int> QuestsList {
          get { return quests_; }
        }

        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (quests_ != null && quests_.Count > 0) {
            output.WriteInt32Array(1, quests_);
          }
        }
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }

        /// <summary>
        /// Adds the untagged varint size of each element, then one byte per element for its tag,
        /// because the field-1 varint tag 8 fits in one byte. For example, [5, 300] gives 1 + 2
        /// data bytes plus 2 tag bytes, 5 in total, and an empty list gives 0. A negative int32
        /// takes 10 bytes as a varint.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          {
            int dataSize = 0;
            foreach (int element in QuestsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += quests_.Count;
          }
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Values are compared directly and in order, since plain ints need no object.Equals.
        /// </summary>
        public override bool Equals(object obj) {
          QuestList other = obj as QuestList;
          if (other == null) return false;
          if (quests_.Count != other.quests_.Count) return false;
          for (int ix = 0; ix < quests_.Count; ix++)
            if (quests_[ix] != other.quests_[ix]) return false;
          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("quests", quests_, writer);
        }

        /// <summary>
        /// Same descriptor touch as in Quest, so the shared Proto.Quest type initializes before
        /// QuestList is first used.
        /// </summary>
        static QuestList() {
          object.ReferenceEquals(global::Sh.Settings.Proto.Quest.Descriptor, null);
        }
      }

    }

    /// <summary>
    /// Same descriptor touch for Chapter; the discarded comparison exists only for that side
    /// effect.
    /// </summary>
    static Chapter() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Quest.Descriptor, null);
    }
  }

  #endregion

}
