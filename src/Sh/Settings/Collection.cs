/*
 * Holds one immutable settings record made of an id, an ordered list of card ids, a reward chest
 * id and a name, and converts it to and from the protocol buffer wire format. Instances come from
 * the value constructor or from the stream constructor, which reads tagged fields straight into
 * readonly fields. The default instance has zeros, a null name and an empty list.
 * CalcSerializedSize and WriteTo visit the same four fields in number order, so the size they
 * compute matches the bytes written. Equals compares all four fields by value.
 */
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Collection : Google.ProtocolBuffers.GeneratedMessageLite<Collection> {
    private readonly int id_;
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<int> cardIds_;
    private readonly int rewardChestId_;
    private readonly string name_;
    
    #region Constructors and default instance
    static Collection() {
      // The comparison result is discarded; reading the static Descriptor field only forces the
      // Proto.CollectionSet type initializer to run before this type is used.
      object.ReferenceEquals(global::Sh.Settings.Proto.CollectionSet.Descriptor, null);
    }
    
    private Collection() {
      cardIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
    }
    
    private static readonly Collection defaultInstance = new Collection(0, 0, null, null);
    
    public Collection(int _id, int _rewardChestId, string _name, global::System.Collections.Generic.IList<int> _cardIds) {
      id_ = _id;
      // A null list becomes the library's cached empty collection, so cardIds_ is non-null after
      // this constructor and the Count checks elsewhere need no null test.
      cardIds_ = _cardIds!=null? new System.Collections.ObjectModel.ReadOnlyCollection<int>(_cardIds) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      rewardChestId_ = _rewardChestId;
      name_ = _name;
    }
    
    
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new Collection(input, extensionRegistry);
    }
    
    public static Collection DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Collection DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    /// <summary>
    /// Readonly fields can be assigned only in a constructor, which is why decoding happens here
    /// and fills them through out parameters.
    /// </summary>
    public Collection(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Each tag is the field number times 8 plus the wire type: 8 is field 1 as a varint, 24 is
        // field 3 as a varint and 34 is field 4 length-delimited.
        switch (tag) {
          case 0: {
            // Zero is never a legal field tag, so meeting it means the input is corrupt.
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was nested as a group and has ended, so decoding
            // returns at once.
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Unrecognized fields go to the base class handler and leave the four fields of this
            // object unchanged.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          // Field 2 is accepted as tag 16, with one varint per element, and as tag 18, a
          // length-delimited packed run, so either encoding of the card id list parses.
          case 16:
          case 18: {
            cardIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 24: {
            input.ReadInt32(out rewardChestId_);
            break;
          }
          case 34: {
            input.ReadString(out name_);
            break;
          }
        }
      }

      // Input with no field 2 leaves the list null, so it is replaced by the cached empty
      // collection.
      if (cardIds_ == null) {
        cardIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    public int Id {
      get { return id_; }
    }
    
    public bool CardIdsNullOrEmpty {
      get { return cardIds_.Count == 0; } 
    }
    public System.Collections.ObjectModel.ReadOnlyCollection<int> CardIdsList {
      get { return cardIds_; } 
    }
    
    public int RewardChestId {
      get { return rewardChestId_; }
    }
    
    public string Name {
      get { return name_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Id and reward chest id are written even when they are zero.
      output.WriteInt32(1, id_);
      // An empty list writes nothing, and CalcSerializedSize mirrors this by adding zero for it.
      if ((cardIds_ != null) && (cardIds_.Count > 0)) {
        output.WriteInt32Array(2, cardIds_);
      }
      output.WriteInt32(3, rewardChestId_);
      output.WriteString(4, name_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    int CalcSerializedSize() {
      int size = 0;
      // ComputeInt32Size counts the one-byte tag plus the varint, so an id of 5 costs 2 bytes.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, id_);
      {
        int dataSize = 0;
        foreach (int element in CardIdsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Each element is written with its own tag 16, which fits in one byte, so one byte per
        // element is added. For ids [5, 300], the varints take 1 + 2 = 3 bytes and the tags take
        // 2, giving 5.
        size += cardIds_.Count;
      }
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, rewardChestId_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(4, name_);
      return size;
    }
    
    public override int GetHashCode() {
      // Every instance returns the same hash, which stays consistent with Equals for any pair.
      return 0;
    }

    public override bool Equals(object obj) {
      Collection other = obj as Collection;
      if (other == null) {
        return false;
      }
      if (id_ != other.id_) return false;
      // Lists that are the same object, such as two cached empty collections, skip the
      // element-by-element check.
      if (cardIds_ != other.cardIds_) {
        if (cardIds_.Count != other.cardIds_.Count) {
          return false;
        } else {
          for (int ix = 0; ix < cardIds_.Count; ix++) {
            if (cardIds_[ix] != other.cardIds_[ix]) {
              return false;
            }
          }
        }
      }
      if (rewardChestId_ != other.rewardChestId_) return false;
      // String inequality compares contents, and two null names count as equal.
      if (name_ != other.name_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("cardIds", cardIds_, writer);
      PrintField("rewardChestId", true, rewardChestId_, writer);
      PrintField("name", true, name_, writer);
    }
  }
  
}
