/*
 * Defines protocol buffer lite messages for several server notifications, each attached to
 * Notification as an extension under its own field number from 35 to 40. Each message is built
 * either by a value constructor or by a stream constructor that loops over wire tags, stores
 * recognised fields in readonly fields and passes anything else to ParseUnknownField.
 * SerializedSize and WriteTo walk the same fields in field-number order, and both leave out absent
 * optional scalars, null submessages and empty lists. Equals compares field by field and lists
 * element by element in order, and PrintTo writes a text dump. Each type's static constructor
 * touches Notifications.Descriptor so that class is initialised before the message is used.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class FestivalTopAwardNotification : pb::GeneratedMessageLite<FestivalTopAwardNotification> {
    /// <summary>
    /// Shared instance with place 0, festival id 0 and no apply-rewards time. Because the third
    /// argument is null, HasApplyRewardsTime is false, so this instance serializes only fields 1
    /// and 2, which takes 4 bytes.
    /// </summary>
    private static readonly FestivalTopAwardNotification defaultInstance = new FestivalTopAwardNotification(0, 0, 0);
    private FestivalTopAwardNotification() {
    }

    /// <summary>
    /// Place and FestivalId are always stored. A null _applyRewardsTime leaves the presence flag
    /// false and the value at 0, which keeps field 3 out of WriteTo, SerializedSize and Equals.
    /// </summary>
    public FestivalTopAwardNotification(
        int _place,
        int _festivalId,
        int? _applyRewardsTime) {
      place_ = _place;
      festivalId_ = _festivalId;
      if (_applyRewardsTime != null) {
        applyRewardsTime_ = _applyRewardsTime.Value;
        hasApplyRewardsTime = true;
      }

    }

    /// <summary>
    /// Reads tags until the stream has none left or an end-group tag arrives. Each tag is field
    /// number × 8 + wire type, so 8, 16 and 24 are varint fields 1, 2 and 3. A field that appears
    /// twice overwrites its first value, so the last occurrence wins. Tag 0 is never a valid key
    /// and throws.
    /// </summary>
    public FestivalTopAwardNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it is embedded as a group. Any other
            // unmatched tag is consumed by ParseUnknownField, so it is not misread as the start of
            // a later field.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out place_);
            break;
          }
          case 16: {
            input.ReadInt32(out festivalId_);
            break;
          }
          case 24: {
            // Presence comes from the result of the read, so a field 3 that does not read leaves
            // HasApplyRewardsTime false.
            hasApplyRewardsTime = input.ReadInt32(out applyRewardsTime_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    /// <summary>
    /// Reads Notifications.Descriptor only for the side effect of running that class's static
    /// initialisation before this type is used. The comparison result is discarded.
    /// </summary>
    static FestivalTopAwardNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    

    /// <summary>
    /// Lets DefaultInstance act as a parser. Code that holds any instance can build a fresh message
    /// from a stream without naming the constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new FestivalTopAwardNotification(input, extensionRegistry);
    }
    

    /// <summary>
    /// Field number of this message inside Notification. A length-delimited extension key is 35 × 8
    /// + 2 = 282, which needs a two-byte varint.
    /// </summary>
    public const int ExtFieldNumber = 35;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.FestivalTopAwardNotification> Ext;

    public static FestivalTopAwardNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override FestivalTopAwardNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int place_;
    public int Place {
      get { return place_; }
    }
    
    private readonly int festivalId_;
    public int FestivalId {
      get { return festivalId_; }
    }
    
    /// <summary>
    /// Separates "not sent" from "sent as 0", which applyRewardsTime_ alone cannot express.
    /// </summary>
    private readonly bool hasApplyRewardsTime;
    private readonly int applyRewardsTime_;
    public bool HasApplyRewardsTime {
      get { return hasApplyRewardsTime; }
    }
    public int ApplyRewardsTime {
      get { return applyRewardsTime_; }
    }
    
    /// <summary>
    /// Fields are written in number order. Place and festival id go out even when they are zero, so
    /// the smallest encoding is two bytes for each of them.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, place_);
      output.WriteInt32(2, festivalId_);
      if (hasApplyRewardsTime) {
        output.WriteInt32(3, applyRewardsTime_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each int32 costs one tag byte plus its varint. A place of 5 takes 2 bytes, a festival id of
    /// 300 takes 3, and a negative value takes 11 because negative int32 values are sign-extended
    /// to ten varint bytes. The fields and conditions here match WriteTo, so an enclosing message's
    /// length prefix matches the bytes that follow it.
    /// </summary>
    private int CalcSerializedSize() {
      
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, place_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, festivalId_);
      if (hasApplyRewardsTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, applyRewardsTime_);
      }
      return size;
    }
    
    
    

    /// <summary>
    /// Every instance hashes to 0. This never disagrees with Equals, but hashed collections must
    /// then fall back to Equals for each lookup.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      FestivalTopAwardNotification other = obj as FestivalTopAwardNotification;
      if (other == null) {
        return false;
      }
      if (place_ != other.place_) {
        return false;
      }
      if (festivalId_ != other.festivalId_) {
        return false;
      }
      // Presence is compared first, and the values only when both are present. Two messages
      // without field 3 are equal regardless of applyRewardsTime_.
      if (hasApplyRewardsTime != other.hasApplyRewardsTime || (hasApplyRewardsTime && !applyRewardsTime_.Equals(other.applyRewardsTime_))) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Place and festivalId are passed as always present. For applyRewardsTime, the second argument
    /// carries its presence flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("place", true, place_, writer);
      PrintField("festivalId", true, festivalId_, writer);
      PrintField("applyRewardsTime", hasApplyRewardsTime, applyRewardsTime_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class BackToCrusadeNotification : pb::GeneratedMessageLite<BackToCrusadeNotification> {
    /// <summary>
    /// The default instance has an empty rewards list. A null argument selects the cached empty
    /// collection.
    /// </summary>
    private static readonly BackToCrusadeNotification defaultInstance = new BackToCrusadeNotification(null);
    public BackToCrusadeNotification(
        scg::IList<global::Sh.Settings.Reward> _rewards) {
      // A non-null list is wrapped by ReadOnlyCollection, not copied, so later changes to the
      // caller's list show through RewardsList. Null maps to the shared empty collection from
      // ReadOnlyCollectionsCache, which lets RewardsNullOrEmpty read Count directly.
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();

    }

    public BackToCrusadeNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 10 is field 1 with the length-delimited wire type. Each Reward is parsed against
            // Reward.DefaultInstance, and the returned collection replaces rewards_.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If field 1 never appeared, rewards_ is still null when the loop ends. This gives it the
      // same cached empty collection that the value constructor uses.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }

      input.CheckLastTagZero();
    }
    static BackToCrusadeNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BackToCrusadeNotification(input, extensionRegistry);
    }
    

    public const int ExtFieldNumber = 36;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.BackToCrusadeNotification> Ext;

    public static BackToCrusadeNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override BackToCrusadeNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// True for an empty list. An empty list is not written at all, so a message with no rewards
    /// serializes to zero bytes.
    /// </summary>
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // An empty list writes nothing, which matches CalcSerializedSize adding nothing when there
      // are zero elements.
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(1, rewards_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each reward adds its own tag, length prefix and body. Three rewards with 5-byte bodies add 3
    /// × (1 + 1 + 5) = 21.
    /// </summary>
    private int CalcSerializedSize() {
      
      int size = 0;
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }
    
    
    

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BackToCrusadeNotification other = obj as BackToCrusadeNotification;
      if (other == null) {
        return false;
      }
      // When both references point to the same collection, the element loop is skipped. Otherwise,
      // lists of equal length are compared pairwise in order, so [A, B] and [B, A] are not equal.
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
      PrintField("rewards", rewards_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class PresentPurchasedNotification : pb::GeneratedMessageLite<PresentPurchasedNotification> {
    /// <summary>
    /// The default instance carries present id 0, which is still written as field 1.
    /// </summary>
    private static readonly PresentPurchasedNotification defaultInstance = new PresentPurchasedNotification(0);
    private PresentPurchasedNotification() {
    }

    public PresentPurchasedNotification(
        int _presentId) {
      presentId_ = _presentId;

    }

    /// <summary>
    /// Only tag 8 (field 1, varint) is recognised. Every other tag goes through ParseUnknownField,
    /// so unknown fields do not stop presentId_ from loading.
    /// </summary>
    public PresentPurchasedNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out presentId_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    static PresentPurchasedNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PresentPurchasedNotification(input, extensionRegistry);
    }
    

    public const int ExtFieldNumber = 37;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.PresentPurchasedNotification> Ext;

    public static PresentPurchasedNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override PresentPurchasedNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int presentId_;
    public int PresentId {
      get { return presentId_; }
    }
    
    /// <summary>
    /// Field 1 has no presence flag and is written even when it is 0, so every serialized instance
    /// takes at least 2 bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, presentId_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      
      int size = 0;
      // A present id of 300 needs a two-byte varint plus the tag byte, for a total of 3.
      size += pb::CodedOutputStream.ComputeInt32Size(1, presentId_);
      return size;
    }
    
    
    

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      PresentPurchasedNotification other = obj as PresentPurchasedNotification;
      if (other == null) {
        return false;
      }
      // Compares the single field by value. Two instances built separately with the same id are
      // equal.
      if (presentId_ != other.presentId_) {
        return false;
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("presentId", true, presentId_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class PresentReceivedNotification : pb::GeneratedMessageLite<PresentReceivedNotification> {
    /// <summary>
    /// The default instance has no present, so it serializes to zero bytes, and Equals treats it as
    /// equal to any other instance whose present is null.
    /// </summary>
    private static readonly PresentReceivedNotification defaultInstance = new PresentReceivedNotification((global::Sh.ServerInteraction.ReceievedPresentEntry) null);
    private PresentReceivedNotification() {
    }

    public PresentReceivedNotification(
        global::Sh.ServerInteraction.ReceievedPresentEntry _present) {
      // The entry is stored by reference. Null stands for "no present" and keeps field 1 off the
      // wire.
      present_ = _present;

    }

    public PresentReceivedNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 10 is field 1, length-delimited. ReadMessage parses one ReceievedPresentEntry,
            // and a second occurrence replaces the first through this assignment.
            present_ = input.ReadMessage<global::Sh.ServerInteraction.ReceievedPresentEntry>(global::Sh.ServerInteraction.ReceievedPresentEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    static PresentReceivedNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PresentReceivedNotification(input, extensionRegistry);
    }
    

    public const int ExtFieldNumber = 38;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.PresentReceivedNotification> Ext;

    public static PresentReceivedNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override PresentReceivedNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::Sh.ServerInteraction.ReceievedPresentEntry present_;
    public global::Sh.ServerInteraction.ReceievedPresentEntry Present {
      get { return present_; }
    }
    
    /// <summary>
    /// A null present writes nothing, and CalcSerializedSize applies the same null test, so the
    /// size and the bytes agree.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (present_ != null) {
        output.WriteMessage(1, present_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      
      int size = 0;
      if (present_ != null) {
        // ComputeMessageSize counts the tag, the length prefix and the entry's own serialized
        // size.
        size += pb::CodedOutputStream.ComputeMessageSize(1, present_);
      }
      return size;
    }
    
    
    

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      PresentReceivedNotification other = obj as PresentReceivedNotification;
      if (other == null) {
        return false;
      }
      // Null on both sides counts as equal. When this side is non-null, the comparison is handed
      // to the entry's own Equals.
      if (present_ == null) {
        if (other.present_ != null) return false;
      } else if (!present_.Equals(other.present_)) return false;

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("present", true, present_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class CollectionCardsDropNotification : pb::GeneratedMessageLite<CollectionCardsDropNotification> {
    /// <summary>
    /// UNSPECIFIED is passed as a non-null value, so the default instance has HasSourceType true.
    /// Its SerializedSize is 2 (tag 16 plus value 0), not 0.
    /// </summary>
    private static readonly CollectionCardsDropNotification defaultInstance = new CollectionCardsDropNotification(null, global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.DropSourceType.UNSPECIFIED);
    public CollectionCardsDropNotification(
        scg::IList<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop> _cards,
        global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.DropSourceType? _sourceType) {
      // As with the other lists, a non-null list is wrapped rather than copied, and null becomes
      // the cached empty collection.
      cards_ = _cards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop>(_cards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop>();
      if (_sourceType != null) {
        sourceType_ = _sourceType.Value;
        hasSourceType = true;
      }

    }

    public CollectionCardsDropNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 10 is field 1, length-delimited. The card entries are parsed as CardDrop
            // messages, and the returned collection replaces cards_.
            cards_ = input.ReadMessageArray<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop>(tag, global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // hasSourceType is set only when ReadEnum reports success. Otherwise the flag keeps
            // its earlier state, which is false unless an earlier field 2 was read.
            if (input.ReadEnum(ref sourceType_))
              hasSourceType = true;
            break;
          }
        }
      }
      // Runs when no field 1 was read, so CardsNullOrEmpty and Equals can read Count.
      if (cards_ == null) {
        cards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop>();
      }

      input.CheckLastTagZero();
    }
    static CollectionCardsDropNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CollectionCardsDropNotification(input, extensionRegistry);
    }
    

    public const int ExtFieldNumber = 39;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.CollectionCardsDropNotification> Ext;

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      
      /// <summary>
      /// Enum values travel as varints. As field 2, SHOP_PURCHASE encodes as tag 16 followed by 1,
      /// which is 2 bytes.
      /// </summary>
      public enum DropSourceType {
        UNSPECIFIED = 0,
        SHOP_PURCHASE = 1,
        DROP_RULE = 2,
      }
      
      #region Messages
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed partial class CardDrop : pb::GeneratedMessageLite<CardDrop> {
        /// <summary>
        /// The default card has id 0 and count 0. Both are still written, so it serializes to 4
        /// bytes.
        /// </summary>
        private static readonly CardDrop defaultInstance = new CardDrop(0, 0);
        private CardDrop() {
        }

        public CardDrop(
            int _cardId,
            int _count) {
          // Both fields are required-style: they have no presence flags and are always written and
          // compared.
          cardId_ = _cardId;
          count_ = _count;

        }

        /// <summary>
        /// Tag 8 is field 1 (card id) and tag 16 is field 2 (count), both varints. Repeats
        /// overwrite, and other tags are skipped through ParseUnknownField.
        /// </summary>
        public CardDrop(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out cardId_);
                break;
              }
              case 16: {
                input.ReadInt32(out count_);
                break;
              }
            }
          }

          input.CheckLastTagZero();
        }
        static CardDrop() {
          object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
        }
        

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new CardDrop(input, extensionRegistry);
        }
        

        public static CardDrop DefaultInstance {
          get { return defaultInstance; }
        }

        public override CardDrop DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        private readonly int cardId_;
        public int CardId {
          get { return cardId_; }
        }
        
        private readonly int count_;
        public int Count {
          get { return count_; }
        }
        
        /// <summary>
        /// A card with id 7 and count 2 writes tag 8, 7, tag 16, 2, which is 4 bytes and matches
        /// CalcSerializedSize.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, cardId_);
          output.WriteInt32(2, count_);
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        private int CalcSerializedSize() {
          
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, cardId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, count_);
          return size;
        }
        
        
        

        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Two cards are equal only when both the id and the count match. Order inside the
        /// enclosing list is checked by the caller's loop.
        /// </summary>
        public override bool Equals(object obj) {
          CardDrop other = obj as CardDrop;
          if (other == null) {
            return false;
          }
          if (cardId_ != other.cardId_) {
            return false;
          }
          if (count_ != other.count_) {
            return false;
          }

          return true;
        }

        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("cardId", true, cardId_, writer);
          PrintField("count", true, count_, writer);
        }
      }
      #endregion
      
    }
    #endregion
    
    public static CollectionCardsDropNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override CollectionCardsDropNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop> cards_;
    /// <summary>
    /// True for an empty list. An empty list is not written at all.
    /// </summary>
    public bool CardsNullOrEmpty {
      get { return cards_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop> CardsList {
      get { return cards_; }
    }
    
    private readonly bool hasSourceType;
    private readonly global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.DropSourceType sourceType_;
    public bool HasSourceType {
      get { return hasSourceType; }
    }
    public global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.DropSourceType SourceType {
      get { return sourceType_; }
    }
    
    /// <summary>
    /// Cards are written before the source type, following field-number order. The source type is
    /// written only when its flag is set, even when its value is UNSPECIFIED.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (cards_ != null && cards_.Count > 0) {
        output.WriteMessageArray(1, cards_);
      }
      if (hasSourceType) {
        output.WriteEnum(2, (int) sourceType_, sourceType_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Two cards that each encode to 4 bytes add 2 × (1 + 1 + 4) = 12. A present source type with a
    /// one-byte value adds 2 more, for a total of 14.
    /// </summary>
    private int CalcSerializedSize() {
      
      int size = 0;
      if (cards_ != null) {
        foreach (global::Sh.ServerInteraction.CollectionCardsDropNotification.Types.CardDrop element in cards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (hasSourceType) {
        size += pb::CodedOutputStream.ComputeEnumSize(2, (int) SourceType);
      }
      return size;
    }
    
    
    

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CollectionCardsDropNotification other = obj as CollectionCardsDropNotification;
      if (other == null) {
        return false;
      }
      // Same list rule as the other messages: a shared reference short-circuits, and otherwise the
      // count must match and the elements must match pairwise in order.
      if (cards_ != other.cards_) {
        if (cards_.Count != other.cards_.Count) {
          return false;
        }
        for (int ix = 0; ix < cards_.Count; ix++) {
          if (!cards_[ix].Equals(other.cards_[ix])) {
            return false;
          }
        }
      }
      // The source type is compared only when both sides have it. An absent value and an explicit
      // UNSPECIFIED differ, because the flags differ.
      if (hasSourceType != other.hasSourceType || (hasSourceType && !sourceType_.Equals(other.sourceType_))) {
        return false;
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("cards", cards_, writer);
      // The cards are printed as a list. sourceType is printed according to its presence flag.
      PrintField("sourceType", hasSourceType, sourceType_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class RewardForCollectorsPassNotification : pb::GeneratedMessageLite<RewardForCollectorsPassNotification> {
    /// <summary>
    /// Reason starts at HARVEST_COLLECTION_WITH_COLLECTORS_PASS (1), collection set id at 0, and
    /// the rewards list is empty.
    /// </summary>
    private static readonly RewardForCollectorsPassNotification defaultInstance = new RewardForCollectorsPassNotification(global::Sh.ServerInteraction.RewardForCollectorsPassNotification.Types.Reason.HARVEST_COLLECTION_WITH_COLLECTORS_PASS, 0, null);
    private RewardForCollectorsPassNotification() {
      // Sets the cached empty list. The reason comes from its field initializer, and the
      // collection set id stays 0.
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    public RewardForCollectorsPassNotification(
        global::Sh.ServerInteraction.RewardForCollectorsPassNotification.Types.Reason _reason,
        int _collectionSetId,
        scg::IList<global::Sh.Settings.Reward> _rewards) {
      // Rewards are wrapped rather than copied, and null becomes the cached empty collection.
      // Reason and collection set id are stored as given, with no presence flags.
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      reason_ = _reason;
      collectionSetId_ = _collectionSetId;

    }

    public RewardForCollectorsPassNotification(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 10 is field 1, length-delimited. The parsed Reward collection replaces rewards_.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // ReadEnum's result is not kept because this field has no presence flag. If field 2 is
            // absent, reason_ keeps its initializer value, because field initializers run before
            // the constructor body.
            input.ReadEnum(ref reason_);
            break;
          }
          case 24: {
            // Tag 24 is field 3, varint. If it is absent, the id stays 0.
            input.ReadInt32(out collectionSetId_);
            break;
          }
        }
      }
      // Fallback for a stream that had no field 1, so Count can be read later.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }

      input.CheckLastTagZero();
    }
    static RewardForCollectorsPassNotification() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Notifications.Descriptor, null);
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      
      /// <summary>
      /// No member has the value 0. The field initializer and the default instance both use 1,
      /// while default(Reason) would be an unnamed 0.
      /// </summary>
      public enum Reason {
        HARVEST_COLLECTION_WITH_COLLECTORS_PASS = 1,
        HARVEST_FULL_REWARD_WITH_COLLECTORS_PASS = 2,
        PURCHASE_COLLECTORS_PASS = 3,
      }
      
    }
    #endregion
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RewardForCollectorsPassNotification(input, extensionRegistry);
    }
    

    public const int ExtFieldNumber = 40;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.RewardForCollectorsPassNotification> Ext;

    public static RewardForCollectorsPassNotification DefaultInstance {
      get { return defaultInstance; }
    }

    public override RewardForCollectorsPassNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }
    
    /// <summary>
    /// This initializer also gives the stream constructor its value when field 2 is missing.
    /// </summary>
    private readonly global::Sh.ServerInteraction.RewardForCollectorsPassNotification.Types.Reason reason_ = global::Sh.ServerInteraction.RewardForCollectorsPassNotification.Types.Reason.HARVEST_COLLECTION_WITH_COLLECTORS_PASS;
    public global::Sh.ServerInteraction.RewardForCollectorsPassNotification.Types.Reason Reason {
      get { return reason_; }
    }
    
    private readonly int collectionSetId_;
    public int CollectionSetId {
      get { return collectionSetId_; }
    }
    
    /// <summary>
    /// Reason and collection set id are always written, even at their starting values. The minimum
    /// encoding is therefore 4 bytes: tag 16 with 1, and tag 24 with 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(1, rewards_);
      }
      output.WriteEnum(2, (int) reason_, reason_);
      output.WriteInt32(3, collectionSetId_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Rewards are summed per element. A reason of PURCHASE_COLLECTORS_PASS and a set id of 12 add
    /// 2 + 2, so with no rewards the size is 4.
    /// </summary>
    private int CalcSerializedSize() {
      
      int size = 0;
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Reason);
      size += pb::CodedOutputStream.ComputeInt32Size(3, collectionSetId_);
      return size;
    }
    
    
    

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      RewardForCollectorsPassNotification other = obj as RewardForCollectorsPassNotification;
      if (other == null) {
        return false;
      }
      // The list check uses the same shared-reference short-circuit and ordered pairwise
      // comparison as the other messages.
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
      // Reason and collection set id are compared directly because they have no presence flags.
      if (reason_ != other.reason_) {
        return false;
      }
      if (collectionSetId_ != other.collectionSetId_) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reason and collectionSetId are passed as always present, which matches how WriteTo treats
    /// them.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("rewards", rewards_, writer);
      PrintField("reason", true, reason_, writer);
      PrintField("collectionSetId", true, collectionSetId_, writer);
    }
  }
  
}
#endregion
