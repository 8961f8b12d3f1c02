/*
 * Defines a smart-drop settings group: CollectionsSmartDropGroup pairs an id with an ordered list
 * of CardDrop messages, and each CardDrop carries a single card id. Both message types decode in
 * their stream constructors, and the group parses each list element through
 * CardDrop.DefaultInstance. Both encode by writing fields in number order, with a size calculation
 * that follows the same steps. The static CollectionsSmartDrop class supplies an extension hook
 * that registers nothing and a Descriptor that stays null. The message types touch that Descriptor
 * from their static constructors only so that its type initializer runs first.
 */
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class CollectionsSmartDrop {
    #region Extension registration
    /// <summary>
    /// The body is empty, so calling this adds nothing to the registry.
    /// </summary>
    public static void RegisterAllExtensions(Google.ProtocolBuffers.ExtensionRegistry registry) {
    }
    #endregion
    #region Descriptor
    internal static readonly object Descriptor;
    static CollectionsSmartDrop() {
      // Descriptor is always null; the message classes below read it only to trigger this static
      // constructor.
      Descriptor = null;
    }
    #endregion
  }
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CollectionsSmartDropGroup : Google.ProtocolBuffers.GeneratedMessageLite<CollectionsSmartDropGroup> {
    private readonly int id_;
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.CardDrop> cardDrops_;
    
    #region Constructors and default instance
    static CollectionsSmartDropGroup() {
      // The result of the reference check is not used; its effect is that CollectionsSmartDrop is
      // initialized before this type.
      object.ReferenceEquals(global::Sh.Settings.CollectionsSmartDrop.Descriptor, null);
    }
    
    private CollectionsSmartDropGroup() {
      cardDrops_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<CardDrop>();
    }
    
    /// <summary>
    /// The default instance has id 0 and the cached empty drop list.
    /// </summary>
    private static readonly CollectionsSmartDropGroup defaultInstance = new CollectionsSmartDropGroup(0, null);
    
    public CollectionsSmartDropGroup(int _id, global::System.Collections.Generic.IList<global::Sh.Settings.CardDrop> _cardDrops) {
      id_ = _id;
      // A null argument becomes the cached empty collection, so cardDrops_ is non-null after
      // construction.
      cardDrops_ = _cardDrops!=null? new System.Collections.ObjectModel.ReadOnlyCollection<CardDrop>(_cardDrops) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<CardDrop>();
    }
    
    
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CollectionsSmartDropGroup(input, extensionRegistry);
    }
    
    public static CollectionsSmartDropGroup DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CollectionsSmartDropGroup DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    /// <summary>
    /// Only constructors may set the readonly fields, which is why decoding is done here. Tag 8 is
    /// field 1 as a varint and tag 18 is field 2 length-delimited.
    /// </summary>
    public CollectionsSmartDropGroup(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Zero is not a legal tag, so the input is rejected.
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              // An end-group tag ends this message when it is nested as a group, so decoding stops
              // here.
              input.CheckLastTagZero();
              return;
            }
            // Unknown field numbers are handed to the base class and do not touch id_ or
            // cardDrops_.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            // Each drop is parsed through CardDrop.DefaultInstance, whose Create override runs
            // CardDrop's stream constructor.
            cardDrops_ = input.ReadMessageArray<global::Sh.Settings.CardDrop>(tag, global::Sh.Settings.CardDrop.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Input without field 2 leaves the list null until this fallback to the cached empty
      // collection.
      if (cardDrops_ == null) {
        cardDrops_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<CardDrop>();
      }
      input.CheckLastTagZero();
    }
    
    public int Id {
      get { return id_; }
    }
    
    public bool CardDropsNullOrEmpty {
      get { return cardDrops_.Count == 0; } 
    }
    public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.CardDrop> CardDropsList {
      get { return cardDrops_; } 
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      // Drops are written only when there is at least one, matching the zero the size loop adds
      // for an empty list.
      if ((cardDrops_ != null) && (cardDrops_.Count > 0)) {
        output.WriteMessageArray(2, cardDrops_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    int CalcSerializedSize() {
      int size = 0;
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, id_);
      if (cardDrops_ != null) {
        foreach (global::Sh.Settings.CardDrop cardDrop in cardDrops_) {
          // Each drop costs a tag, a length prefix and its body. With id 1 and two drops of card
          // ids 3 and 7, the id takes 2 bytes and each drop takes 1 + 1 + 2 = 4, so the total is
          // 10.
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, cardDrop);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CollectionsSmartDropGroup other = obj as CollectionsSmartDropGroup;
      if (other == null) {
        return false;
      }
      if (id_ != other.id_) return false;
      // The same list object skips the scan. Otherwise the lengths must match and each CardDrop
      // must equal its counterpart in order.
      if (cardDrops_ != other.cardDrops_) {
        if (cardDrops_.Count != other.cardDrops_.Count) {
          return false;
        } else {
          for (int ix = 0; ix < cardDrops_.Count; ix++) {
            // CardDrop.Equals compares only card ids, so drops built separately with the same id
            // count as equal.
            if (!cardDrops_[ix].Equals(other.cardDrops_[ix])) {
              return false;
            }
          }
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("cardDrops", cardDrops_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CardDrop : Google.ProtocolBuffers.GeneratedMessageLite<CardDrop> {
    private readonly int cardId_;
    
    #region Constructors and default instance
    static CardDrop() {
      object.ReferenceEquals(global::Sh.Settings.CollectionsSmartDrop.Descriptor, null);
    }
    
    /// <summary>
    /// Leaves cardId_ at 0.
    /// </summary>
    private CardDrop() {
    }
    
    /// <summary>
    /// The shared default instance holds card id 0.
    /// </summary>
    private static readonly CardDrop defaultInstance = new CardDrop(0);
    
    public CardDrop(int _cardId) {
      cardId_ = _cardId;
    }
    
    
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CardDrop(input, extensionRegistry);
    }
    
    public static CardDrop DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CardDrop DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    public CardDrop(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag marks the end of this message when it is nested as a group, so
            // decoding returns at once.
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1 encoded as a varint, and the value goes straight into the readonly
            // field.
            input.ReadInt32(out cardId_);
            break;
          }
        }
      }

      // A stream without tag 8 leaves cardId_ at 0, the same as the default instance.
      input.CheckLastTagZero();
    }
    
    public int CardId {
      get { return cardId_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // The card id is written even when it is 0, so a CardDrop always produces at least two
      // bytes.
      output.WriteInt32(1, cardId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    int CalcSerializedSize() {
      int size = 0;
      // A card id of 7 takes one tag byte plus one varint byte, 2 in all; negative ids take the
      // full ten-byte varint.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, cardId_);
      return size;
    }
    
    public override int GetHashCode() {
      // Every CardDrop hashes to 0, which agrees with Equals for any pair.
      return 0;
    }

    public override bool Equals(object obj) {
      CardDrop other = obj as CardDrop;
      if (other == null) {
        return false;
      }
      // Two drops are equal exactly when their card ids match.
      if (cardId_ != other.cardId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Printing shows the card id under the name cardId.
      PrintField("cardId", true, cardId_, writer);
    }
  }
  
  #endregion
  
}
