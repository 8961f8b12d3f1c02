/*
 * Holds a server response that carries a list of admin message entries, and converts it to and
 * from the protocol buffer wire format. Each entry holds an embedded AdminMessage, read and claim
 * flags, a list of rewards and two integer values. The outer message is tied to BaseResponse as
 * extension field 114 through Cmd, and its only field, number 1, repeats AdminMessageEntry.
 * Instances come either from the value constructors or from the stream constructors, which loop
 * over tags and send each known tag to a matching reader. SerializedSize recomputes the byte count
 * on every read, and WriteTo emits only the fields that are present.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class AdminMessagesResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<AdminMessagesResponse> {
    /// <summary>
    /// Built with a null list, so messages_ here is the shared empty collection from
    /// ReadOnlyCollectionsCache rather than null.
    /// </summary>
    private static readonly AdminMessagesResponse defaultInstance = new AdminMessagesResponse((global::System.Collections.Generic.IList<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>) null);
    /// <summary>
    /// The field number under which this message is stored inside BaseResponse; Cmd is typed as the
    /// extension that pairs the two messages.
    /// </summary>
    public const int CmdFieldNumber = 114;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.AdminMessagesResponse> Cmd;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry> messages_;

    public AdminMessagesResponse(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry> _messages) {
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
      // list show through this message.
      messages_ = _messages != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>(_messages) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>();
    }

    /// <summary>
    /// The loop runs until ReadTag reports no further tag. Each tag is (field number &lt;&lt; 3) |
    /// wire type, so tag 10 is field 1 with length-delimited wire type 2.
    /// </summary>
    public AdminMessagesResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // A tag of 0 would mean field number 0, which the wire format does not allow, so
            // parsing stops with an exception.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes an enclosing group, so parsing returns at that point instead
            // of reading further.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            // The base class's ParseUnknownField receives every tag that is not handled above, and
            // the loop goes on whether it returns true or false.
            if (ParseUnknownField(input, extensionRegistry, tag)) {
              break;
            }
            break;
          }
          case 10: {
            messages_ = input.ReadMessageArray<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>(tag, global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // When field 1 never appeared, the list falls back to the shared empty collection so that
      // MessagesNullOrEmpty and Equals can read Count directly.
      if (messages_ == null) {
        messages_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The comparison's result is discarded. Evaluating SystemResponses.Descriptor makes the
    /// runtime initialize SystemResponses before this type's statics are used.
    /// </summary>
    static AdminMessagesResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }

    /// <summary>
    /// Lets code that holds only an instance, such as DefaultInstance, parse a new message of the
    /// same type from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AdminMessagesResponse(input, extensionRegistry);
    }

    public static AdminMessagesResponse DefaultInstance {
      get { return defaultInstance; }
    }

    public override AdminMessagesResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Lists
    /// <summary>
    /// Reads Count without a null check and relies on the constructors having set messages_.
    /// </summary>
    public bool MessagesNullOrEmpty {
      get { return messages_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry> MessagesList {
      get { return messages_; }
    }
    #endregion

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // An empty list writes nothing, so a response with no entries serializes to zero bytes.
      if (messages_ != null && messages_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry>(1, messages_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      if (messages_ != null) {
        foreach (global::Sh.ServerInteraction.AdminMessagesResponse.Types.AdminMessageEntry element in messages_) {
          // Each entry costs one tag byte, a varint length prefix and its own size. For example, a
          // 5-byte entry takes 1 + 1 + 5 = 7 bytes, so two such entries total 14.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }

      return size;
    }

    public override int GetHashCode() {
      // Every instance hashes to 0, which keeps this consistent with Equals because equal
      // instances always share that value.
      int hash = 0;

      return hash;
    }

    public override bool Equals(object obj) {
      AdminMessagesResponse other = obj as AdminMessagesResponse;
      if (other == null) { return false; }

      // The reference check lets two instances holding the same collection, such as the shared
      // empty one, skip the loop. Otherwise both the counts and each entry in order must match.
      if (messages_ != other.messages_) {
        if (messages_.Count != other.messages_.Count) { return false; }
        for (int i = 0; i < messages_.Count; i++)
          if (!messages_[i].Equals(other.messages_[i])) return false;
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("messages", messages_, writer);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// One list entry. Field 1 is an optional AdminMessage, fields 2 and 3 are bools, field 4
      /// repeats Reward, and fields 5 and 6 are int32. Each scalar is paired with a has-flag, so an
      /// absent value can be told apart from a stored false or 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public sealed class AdminMessageEntry : global::Google.ProtocolBuffers.GeneratedMessageLite<AdminMessageEntry> {
        /// <summary>
        /// false and 0 are non-null Nullable values, so this default reports HasIsRead, HasIsClaim,
        /// HasTimeToExpire and HasReceptionTime as true. WriteTo emits those four fields at 2 bytes
        /// each, 8 bytes in all, while the null message and the empty rewards add nothing.
        /// </summary>
        private static readonly AdminMessageEntry defaultInstance = new AdminMessageEntry((global::Sh.ServerInteraction.AdminMessage) null, false, false, (global::System.Collections.Generic.IList<global::Sh.Settings.Reward>) null, 0, 0);
        private readonly global::Sh.ServerInteraction.AdminMessage message_;
        private readonly bool hasIsRead;
        private readonly bool isRead_;
        private readonly bool hasIsClaim;
        private readonly bool isClaim_;
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
        private readonly bool hasTimeToExpire;
        private readonly int timeToExpire_;
        private readonly bool hasReceptionTime;
        private readonly int receptionTime_;
        /// <summary>
        /// Sets only rewards_, to the shared empty collection; message_ stays null and every
        /// has-flag stays false.
        /// </summary>
        private AdminMessageEntry() {
          rewards_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
        }

        public AdminMessageEntry(global::Sh.ServerInteraction.AdminMessage _message, global::System.Nullable<bool> _isRead, global::System.Nullable<bool> _isClaim, global::System.Collections.Generic.IList<global::Sh.Settings.Reward> _rewards, global::System.Nullable<int> _timeToExpire, global::System.Nullable<int> _receptionTime
        ) {
          message_ = _message;
          // Only a non-null argument sets a has-flag; a null argument leaves both the value and
          // its flag false.
          if (_isRead != null) {this.isRead_ = _isRead.Value; this.hasIsRead = true;}
          if (_isClaim != null) {this.isClaim_ = _isClaim.Value; this.hasIsClaim = true;}
          rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
          if (_timeToExpire != null) {this.timeToExpire_ = _timeToExpire.Value; this.hasTimeToExpire = true;}
          if (_receptionTime != null) {this.receptionTime_ = _receptionTime.Value; this.hasReceptionTime = true;}
        }

        /// <summary>
        /// Tags 10 and 34 are fields 1 and 4 with length-delimited wire type 2, and tags 16, 24, 40
        /// and 48 are fields 2, 3, 5 and 6 as varints.
        /// </summary>
        public AdminMessageEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

                if (ParseUnknownField(input, extensionRegistry, tag)) {
                  break;
                }
                break;
              }
              case 10: {
                message_ = input.ReadMessage<global::Sh.ServerInteraction.AdminMessage>(global::Sh.ServerInteraction.AdminMessage.DefaultInstance, extensionRegistry);
                break;
              }
              case 16: {
                // ReadBool writes the value through its out parameter, and its return value
                // becomes the has-flag.
                hasIsRead = input.ReadBool(out isRead_);
                break;
              }
              case 24: {
                hasIsClaim = input.ReadBool(out isClaim_);
                break;
              }
              case 34: {
                rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
                break;
              }
              case 40: {
                hasTimeToExpire = input.ReadInt32(out timeToExpire_);
                break;
              }
              case 48: {
                hasReceptionTime = input.ReadInt32(out receptionTime_);
                break;
              }
            }
          }

          // Rewards fall back to the shared empty collection when field 4 is absent; message_ has
          // no such fallback and stays null.
          if (rewards_ == null) {
            rewards_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
          }
          input.CheckLastTagZero();
        }

        static AdminMessageEntry() {
          object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new AdminMessageEntry(input, extensionRegistry);
        }

        public static AdminMessageEntry DefaultInstance {
          get { return defaultInstance; }
        }

        public override AdminMessageEntry DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        /// <summary>
        /// Null when field 1 was absent from the stream or null was passed to the value
        /// constructor.
        /// </summary>
        public global::Sh.ServerInteraction.AdminMessage Message {
          get { return message_; }
        }

        public bool HasIsRead {
          get { return hasIsRead; }
        }
        /// <summary>
        /// Reads false when the field is absent, so check HasIsRead to tell an absent flag from a
        /// stored false.
        /// </summary>
        public bool IsRead {
          get { return isRead_; }
        }

        public bool HasIsClaim {
          get { return hasIsClaim; }
        }
        public bool IsClaim {
          get { return isClaim_; }
        }

        #region Lists
        public bool RewardsNullOrEmpty {
          get { return rewards_.Count == 0; }
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
          get { return rewards_; }
        }
        #endregion

        public bool HasTimeToExpire {
          get { return hasTimeToExpire; }
        }
        public int TimeToExpire {
          get { return timeToExpire_; }
        }

        public bool HasReceptionTime {
          get { return hasReceptionTime; }
        }
        public int ReceptionTime {
          get { return receptionTime_; }
        }

        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          // Fields are written in field-number order, and each scalar is written only when its
          // has-flag is set.
          if (message_ != null) { output.WriteMessage(1, message_); }
          if (hasIsRead) { output.WriteBool(2, isRead_); }
          if (hasIsClaim) { output.WriteBool(3, isClaim_); }
          if (rewards_ != null && rewards_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.Reward>(4, rewards_);
          }
          if (hasTimeToExpire) { output.WriteInt32(5, timeToExpire_); }
          if (hasReceptionTime) { output.WriteInt32(6, receptionTime_); }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }

        private int CalcSerializedSize() {
          int size = 0;
          if (message_ != null) { size += pb::CodedOutputStream.ComputeMessageSize(1, message_); }
          if (hasIsRead) { size += pb::CodedOutputStream.ComputeBoolSize(2, isRead_); }
          if (hasIsClaim) { size += pb::CodedOutputStream.ComputeBoolSize(3, isClaim_); }
          if (rewards_ != null) {
            foreach (global::Sh.Settings.Reward element in rewards_) {
              size += pb::CodedOutputStream.ComputeMessageSize(4, element);
            }
          }
          // An int32 costs a one-byte tag plus a varint of 1 to 10 bytes, and negative values
          // always take 10. For example, 300 needs a 2-byte varint, so 3 bytes in all.
          if (hasTimeToExpire) { size += pb::CodedOutputStream.ComputeInt32Size(5, timeToExpire_); }
          if (hasReceptionTime) { size += pb::CodedOutputStream.ComputeInt32Size(6, receptionTime_); }

          return size;
        }

        public override int GetHashCode() {
          int hash = 0;

          return hash;
        }

        public override bool Equals(object obj) {
          AdminMessageEntry other = obj as AdminMessageEntry;
          if (other == null) { return false; }

          // Two null messages match by reference. A null on this side against a non-null other
          // fails, and otherwise AdminMessage.Equals decides.
          if (message_ != other.message_ && (message_ == null || !message_.Equals(other.message_))) return false;
          // The has-flags must match, and the values are compared only when set, so two absent
          // flags match whatever values they store.
          if (hasIsRead != other.hasIsRead || (hasIsRead && !isRead_.Equals(other.isRead_))) return false;
          if (hasIsClaim != other.hasIsClaim || (hasIsClaim && !isClaim_.Equals(other.isClaim_))) return false;
          if (rewards_ != other.rewards_) {
            if (rewards_.Count != other.rewards_.Count) { return false; }
            for (int i = 0; i < rewards_.Count; i++)
              if (!rewards_[i].Equals(other.rewards_[i])) return false;
          }
          if (hasTimeToExpire != other.hasTimeToExpire || (hasTimeToExpire && !timeToExpire_.Equals(other.timeToExpire_))) return false;
          if (hasReceptionTime != other.hasReceptionTime || (hasReceptionTime && !receptionTime_.Equals(other.receptionTime_))) return false;

          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
              // The message is passed as always present, even when message_ is null.
              PrintField("message", true, message_, writer);
              PrintField("isRead", hasIsRead, isRead_, writer);
              PrintField("isClaim", hasIsClaim, isClaim_, writer);
              PrintField("rewards", rewards_, writer);
              PrintField("timeToExpire", hasTimeToExpire, timeToExpire_, writer);
              PrintField("receptionTime", hasReceptionTime, receptionTime_, writer);
        }
      }

    }
  }
}
