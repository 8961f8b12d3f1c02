/*
 * Holds one immutable settings group: an id, a name, an ordered list of Collection messages and
 * two optional IntColor messages for text and background, with encoding to and decoding from the
 * protocol buffer wire format. The stream constructor reads each nested message through a
 * prototype default instance, so Collection's own stream constructor parses every list element. A
 * null color means the field is absent: WriteTo skips it, CalcSerializedSize does not count it and
 * Equals treats two nulls as equal. Size calculation and writing visit fields 1 to 5 in the same
 * order and under the same conditions, so the computed size matches the bytes written.
 */
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CollectionGroup : Google.ProtocolBuffers.GeneratedMessageLite<CollectionGroup> {
    private readonly int id_;
    private readonly string name_;
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Collection> collections_;
    private readonly global::Sh.Settings.IntColor textColor_;
    private readonly global::Sh.Settings.IntColor backgroundColor_;
    
    #region Constructors and default instance
    static CollectionGroup() {
      // Only the side effect matters: touching this static field runs the Proto.CollectionSet type
      // initializer first.
      object.ReferenceEquals(global::Sh.Settings.Proto.CollectionSet.Descriptor, null);
    }
    
    private CollectionGroup() {
      collections_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Collection>();
    }
    
    /// <summary>
    /// The default instance has id 0, a null name, no colors and the cached empty collection list.
    /// </summary>
    private static readonly CollectionGroup defaultInstance = new CollectionGroup(0, null, null, null, null);
    
    public CollectionGroup(int _id, string _name, global::Sh.Settings.IntColor _textColor, global::Sh.Settings.IntColor _backgroundColor, global::System.Collections.Generic.IList<global::Sh.Settings.Collection> _collections) {
      id_ = _id;
      // A null list is swapped for the cached empty collection, which keeps collections_ non-null
      // for the Count checks in Equals.
      collections_ = _collections!=null? new System.Collections.ObjectModel.ReadOnlyCollection<Collection>(_collections) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Collection>();
      textColor_ = _textColor;
      backgroundColor_ = _backgroundColor;
      name_ = _name;
    }
    
    
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CollectionGroup(input, extensionRegistry);
    }
    
    public static CollectionGroup DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CollectionGroup DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    /// <summary>
    /// Decoding happens in the constructor because only a constructor may assign the readonly
    /// fields, here through out parameters and return values.
    /// </summary>
    public CollectionGroup(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Tags combine field number and wire type as field * 8 + type: 8 is field 1 as a varint,
        // while 18, 26, 34 and 42 are fields 2 to 5, all length-delimited.
        switch (tag) {
          case 0: {
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it was encoded as a group, so the loop is
            // left immediately.
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields with other numbers go to the base class handler and leave this object's
            // fields unchanged.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            input.ReadString(out name_);
            break;
          }
          case 26: {
            // Collection.DefaultInstance serves as the prototype, and its Create override builds
            // each element with Collection's stream constructor.
            collections_ = input.ReadMessageArray<global::Sh.Settings.Collection>(tag, global::Sh.Settings.Collection.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            // A missing color field leaves textColor_ null, and later code reads null as absent.
            textColor_ = input.ReadMessage<global::Sh.Settings.IntColor>(global::Sh.Settings.IntColor.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            backgroundColor_ = input.ReadMessage<global::Sh.Settings.IntColor>(global::Sh.Settings.IntColor.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // With no field 3 on the wire the list would still be null here, so the cached empty
      // collection takes its place.
      if (collections_ == null) {
        collections_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Collection>();
      }
      input.CheckLastTagZero();
    }
    
    public int Id {
      get { return id_; }
    }
    
    public string Name {
      get { return name_; }
    }
    
    public bool CollectionsNullOrEmpty {
      get { return collections_.Count == 0; } 
    }
    public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Collection> CollectionsList {
      get { return collections_; } 
    }
    
    public global::Sh.Settings.IntColor TextColor {
      get { return textColor_; }
    }
    
    public global::Sh.Settings.IntColor BackgroundColor {
      get { return backgroundColor_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, name_);
      // An empty list emits no bytes at all, matching the zero that the size loop adds for it.
      if ((collections_ != null) && (collections_.Count > 0)) {
        output.WriteMessageArray(3, collections_);
      }
      if (textColor_ != null) {
        output.WriteMessage(4, textColor_);
      }
      if (backgroundColor_ != null) {
        output.WriteMessage(5, backgroundColor_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    int CalcSerializedSize() {
      int size = 0;
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, id_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, name_);
      if (collections_ != null) {
        foreach (global::Sh.Settings.Collection collection in collections_) {
          // ComputeMessageSize counts the tag, the length prefix and the nested message's
          // serialized size, so each Collection's own size feeds into the total.
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(3, collection);
        }
      }
      if (textColor_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(4, TextColor);
      }
      if (backgroundColor_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(5, BackgroundColor);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CollectionGroup other = obj as CollectionGroup;
      if (other == null) {
        return false;
      }
      if (id_ != other.id_) return false;
      // Names compare by content, and two null names are equal.
      if (name_ != other.name_) return false;
      // Identical list objects skip the scan. Otherwise the lists are equal only when they have
      // the same length and each pair of elements passes Collection.Equals in order.
      if (collections_ != other.collections_) {
        if (collections_.Count != other.collections_.Count) {
          return false;
        } else {
          for (int ix = 0; ix < collections_.Count; ix++) {
            if (!collections_[ix].Equals(other.collections_[ix])) {
              return false;
            }
          }
        }
      }
      // Colors match when both are null or when IntColor.Equals accepts the other. A null on this
      // side with a non-null on the other side is a mismatch.
      if (textColor_ == null && other.textColor_ != null
          || textColor_ != null && !textColor_.Equals(other.textColor_)) {
        return false;
      }
      if (backgroundColor_ == null && other.backgroundColor_ != null
          || backgroundColor_ != null && !backgroundColor_.Equals(other.backgroundColor_)) {
        return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("name", true, name_, writer);
      PrintField("collections", collections_, writer);
      PrintField("textColor", true, textColor_, writer);
      PrintField("backgroundColor", true, backgroundColor_, writer);
    }
  }
  
}
