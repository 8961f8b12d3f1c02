/*
 * Defines two read-only protocol buffer lite messages for server responses. One holds a list of
 * quest entries and a list of expired quest ids; the other holds a list of wish entries. Each is
 * built either from lists passed in or by parsing a coded input stream one tag at a time, and
 * keeps its lists in readonly fields. Serializing writes each non-empty list under field number 1
 * or 2. Each type also declares a Cmd extension of BaseResponse, with its own field number.
 */
namespace Sh.ServerInteraction
{
#line hidden
  using pb = global::Google.ProtocolBuffers;
  using sco = global::System.Collections.ObjectModel;
  using scg = global::System.Collections.Generic;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class QuestChangesResponse : pb::GeneratedMessageLite<QuestChangesResponse> {
    public QuestChangesResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Reads tags until the stream has none left; each tag packs the field number and the wire
      // type together.
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never valid in the wire format, so parsing stops with an error.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2 = 10), a length-delimited QuestEntry.
          // Each element is parsed using QuestEntry.DefaultInstance as its prototype. The field is
          // reassigned whenever this case runs, so a later run replaces the result of an earlier
          // one.
          case 10: {
            quests_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.QuestEntry.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 2 takes both encodings. Tag 16 (2 << 3 | 0) is a single varint, and tag 18 (2 <<
          // 3 | 2) is a length-delimited packed run of varints.
          case 16:
          case 18: {
            expiredQuestIds_ = input.ReadInt32Array(tag);
            break;
          }
          default: {
            // An end-group tag ends the message when it is read as a group inside an outer
            // message. The method returns here, before the empty-list defaults below are applied.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this type does not know are passed to the base class, so unfamiliar fields do
            // not stop parsing.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
        }
      }

      // A field that never appeared gets the shared empty read-only collection, so later Count and
      // foreach calls have a list to work on.
      if (quests_ == null) {
        quests_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.QuestEntry>();
      }
      if (expiredQuestIds_ == null) {
        expiredQuestIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }

      input.CheckLastTagZero();
    }

    /// <summary>
    /// Passing nulls gives the default instance two empty lists, so it writes zero bytes.
    /// </summary>
    private static readonly QuestChangesResponse defaultInstance = new QuestChangesResponse((scg::IList<global::Sh.ServerInteraction.QuestEntry>)null, (scg::IList<int>)null); 

    static QuestChangesResponse() {
      // Touches LocationResponses.Descriptor so that class's static initialization runs before
      // this type is used. The comparison's result is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
  
      /// <summary>
      /// Field number of this message as an extension of BaseResponse; Cmd is the extension slot it
      /// pairs with.
      /// </summary>
      public const int CmdFieldNumber = 213;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.QuestChangesResponse>
          Cmd;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry> quests_;

    private readonly sco::ReadOnlyCollection<int> expiredQuestIds_;

    /// <summary>
    /// ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to that
    /// list show through. A null argument becomes the shared empty collection.
    /// </summary>
    public QuestChangesResponse(scg::IList<global::Sh.ServerInteraction.QuestEntry> _quests, scg::IList<int> _expiredQuestIds) {
      quests_ = _quests != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry>(_quests) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.QuestEntry>();
      expiredQuestIds_ = _expiredQuestIds != null ? new sco::ReadOnlyCollection<int>(_expiredQuestIds) : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new QuestChangesResponse(input, extensionRegistry);
    }
    public static QuestChangesResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override QuestChangesResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool QuestsNullOrEmpty { get { return quests_.Count == 0; } }

    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.QuestEntry>
        QuestsList {
      get { return quests_; }
    }
    public bool ExpiredQuestIdsNullOrEmpty { get { return expiredQuestIds_.Count == 0; } }

    public sco::ReadOnlyCollection<int>
        ExpiredQuestIdsList {
      get { return expiredQuestIds_; }
    }

    /// <summary>
    /// Lists with no items write nothing at all, matching how CalcSerializedSize counts them.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (quests_ != null)
      {
      if (quests_.Count > 0) {
        output.WriteMessageArray(1, quests_);
      }
      }
      if (expiredQuestIds_ != null)
      {
      if (expiredQuestIds_.Count > 0) {
        output.WriteInt32Array(2, expiredQuestIds_);
      }
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }  
    private int CalcSerializedSize() {
      int size = 0;
      if (quests_ != null)
      {
      {
        foreach (global::Sh.ServerInteraction.QuestEntry element in quests_) {
          // Each quest adds its full field size: tag, length prefix and message body.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      }
      {
        {
          int dataSize = 0;
          foreach (int element in ExpiredQuestIdsList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Adds one tag byte per id, since tag 16 fits in one byte; this matches
          // one-tag-per-value output. For example, ids {5, 300} take 1 + 2 data bytes plus 2 tag
          // bytes, 5 in all.
          size += expiredQuestIds_.Count;
        }
      }
      return size;
    }
    /// <summary>
    /// Gives every instance the same hash, which always agrees with Equals whatever the contents.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      QuestChangesResponse other = obj as QuestChangesResponse;
      if (other == null) {
        return false;
      }
      // When both fields refer to the same collection, the comparison is skipped. Otherwise counts
      // are compared, then items in order, so the same quests in a different order are unequal.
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

      if (expiredQuestIds_ != other.expiredQuestIds_) {
        if (expiredQuestIds_.Count != other.expiredQuestIds_.Count) {
          return false;
        }
        for (int ix = 0; ix < expiredQuestIds_.Count; ix++) {
          if (!expiredQuestIds_[ix].Equals(other.expiredQuestIds_[ix])) {
            return false;
          }
        }
      }

      return true;
    }
    
    /// <summary>
    /// Writes each list under its field name into the given text buffer.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("quests", quests_, writer);
      PrintField("expiredQuestIds", expiredQuestIds_, writer);
    }
  }
  
  /// <summary>
  /// Same structure as QuestChangesResponse but with a single repeated field: wish entries under
  /// field 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class NewWishesResponse : pb::GeneratedMessageLite<NewWishesResponse> {
    public NewWishesResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 10: {
            // Tag 10 is field 1, length-delimited; each WishEntry is parsed using
            // WishEntry.DefaultInstance as its prototype.
            wishEntries_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.WishEntry.DefaultInstance, extensionRegistry);
            break;
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
        }
      }

      if (wishEntries_ == null) {
        wishEntries_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.WishEntry>();
      }

      input.CheckLastTagZero();
    }

    /// <summary>
    /// With a null list, the default instance holds the shared empty collection and serializes to
    /// nothing.
    /// </summary>
    private static readonly NewWishesResponse defaultInstance = new NewWishesResponse((scg::IList<global::Sh.ServerInteraction.WishEntry>)null); 

    static NewWishesResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
  
      /// <summary>
      /// Extension field number on BaseResponse for this message, next to 213 used by
      /// QuestChangesResponse.
      /// </summary>
      public const int CmdFieldNumber = 214;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.NewWishesResponse>
          Cmd;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.WishEntry> wishEntries_;

    /// <summary>
    /// The list is wrapped, not copied; null becomes the shared empty collection.
    /// </summary>
    public NewWishesResponse(scg::IList<global::Sh.ServerInteraction.WishEntry> _wishEntries) {
      wishEntries_ = _wishEntries != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.WishEntry>(_wishEntries) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.WishEntry>();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new NewWishesResponse(input, extensionRegistry);
    }
    public static NewWishesResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override NewWishesResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool WishEntriesNullOrEmpty { get { return wishEntries_.Count == 0; } }

    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.WishEntry>
        WishEntriesList {
      get { return wishEntries_; }
    }

    /// <summary>
    /// An empty list writes no bytes, so a message with no wishes serializes to length zero.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (wishEntries_ != null)
      {
      if (wishEntries_.Count > 0) {
        output.WriteMessageArray(1, wishEntries_);
      }
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }  
    private int CalcSerializedSize() {
      int size = 0;
      if (wishEntries_ != null)
      {
      {
        foreach (global::Sh.ServerInteraction.WishEntry element in wishEntries_) {
          // Each wish counts its tag, its length prefix and its body; the sum is the byte length
          // WriteTo produces.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      NewWishesResponse other = obj as NewWishesResponse;
      if (other == null) {
        return false;
      }
      // Same shortcut as above: a shared collection is equal without further checks. Otherwise the
      // lists must match in count and item by item in order.
      if (wishEntries_ != other.wishEntries_) {
        if (wishEntries_.Count != other.wishEntries_.Count) {
          return false;
        }
        for (int ix = 0; ix < wishEntries_.Count; ix++) {
          if (!wishEntries_[ix].Equals(other.wishEntries_[ix])) {
            return false;
          }
        }
      }

      return true;
    }
    
    /// <summary>
    /// Prints the single list under the name wishEntries.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("wishEntries", wishEntries_, writer);
    }
  }
  
}

#line default
