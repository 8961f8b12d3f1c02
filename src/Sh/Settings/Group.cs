/*
 * Defines an immutable, protobuf-lite message tree for shop settings, with one class per message
 * and hand-written parse, write, size, equality and print logic. Group holds an id, a list of
 * Category and an optional ChestBannerView. Each Category holds a name and four lists: SimpleGood
 * entries (one id each), RotatedGood entries (a list of ids), RandomGood entries (a list of
 * WeightedGood, each wrapping one SimpleGood), and plain ints. Every class reads itself from an
 * ICodedInputStream in a constructor that loops over wire tags. WriteTo writes the fields back
 * under the same field numbers. Static constructors build default instances, and the parsers pass
 * those defaults as prototypes when they read nested messages.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Group : pb::GeneratedMessageLite<Group> {
    /// <summary>
    /// Built once in the static constructor with id 0, no categories and no banner. DefaultInstance
    /// and DefaultInstanceForType both return this one shared object.
    /// </summary>
    private static readonly Group defaultInstance;
    
    private readonly int id_;
    /// <summary>
    /// Empty is represented by the shared cached empty collection rather than null. Every
    /// constructor and a parse loop that runs to its end leave this field non-null, so the Count
    /// reads below can rely on it.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.Category> categories_;
    /// <summary>
    /// Null means the banner is absent. HasChestBannerView, WriteTo, CalcSerializedSize, Equals and
    /// PrintTo all treat null as "not set".
    /// </summary>
    private readonly global::Sh.Settings.ChestBannerView chestBannerView_;
    
    /// <summary>
    /// Leaves id_ at 0 and chestBannerView_ null, and only gives categories_ the shared empty
    /// collection so Count is safe to read.
    /// </summary>
    private Group() {
      categories_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.Category>();
    }
    
    /// <summary>
    /// ReadOnlyCollection wraps the caller's list without copying it, so later changes to that list
    /// show through CategoriesList. A null list becomes the cached empty collection.
    /// </summary>
    public Group(int _id, scg::IList<global::Sh.Settings.Group.Types.Category> _categories, global::Sh.Settings.ChestBannerView _chestBannerView) {
      id_ = _id;
      categories_ = _categories != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.Category>(_categories) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.Category>();
      chestBannerView_ = _chestBannerView;
    }
    
    /// <summary>
    /// Reads tags until the stream reports none are left. A tag is the field number shifted left by
    /// three, ORed with the wire type: 8 is field 1 as a varint (id), 42 is field 5
    /// length-delimited (categories), and 58 is field 7 length-delimited (banner).
    /// </summary>
    public Group(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Field numbers start at 1, so a tag of 0 can never be valid, and parsing stops with an
          // exception.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            // An end-group tag ends this message's fields, so the constructor returns at once
            // without reading further.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any tag not matched above is handed to ParseUnknownField from the base class instead
            // of failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8:
            input.ReadInt32(out id_);
            break;
          case 42:
            // Category.DefaultInstance is passed as the prototype for each element read, and the
            // returned collection replaces categories_.
            categories_ = input.ReadMessageArray<global::Sh.Settings.Group.Types.Category>(tag, global::Sh.Settings.Group.Types.Category.DefaultInstance, extensionRegistry);
            break;
          case 58:
            // ChestBannerView.DefaultInstance serves as the prototype for the nested message read
            // from this length-delimited field.
            chestBannerView_ = input.ReadMessage<global::Sh.Settings.ChestBannerView>(global::Sh.Settings.ChestBannerView.DefaultInstance, extensionRegistry);
            break;
        }
      }
      // If field 5 never appeared, categories_ is still null here, so it gets the shared empty
      // collection to keep the non-null rule.
      if (categories_ == null) {
        categories_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.Category>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// The default Group has id 0, the cached empty category list (null input) and no banner.
    /// </summary>
    static Group() {
      defaultInstance = new Group(0, null, null);
      // Reading the Descriptor property runs the static initialization of FestivalShop if it has
      // not run yet. The comparison result itself is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
    }
    
    /// <summary>
    /// Lets any Group instance, such as DefaultInstance used as a prototype, act as a factory that
    /// parses a fresh Group from the stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Group(input, extensionRegistry);
    }
    
    public static Group DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override Group DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int Id {
      get { return id_; }
    }
    
    /// <summary>
    /// Checks only Count and relies on categories_ never being null. It returns true exactly when
    /// the list is empty.
    /// </summary>
    public bool CategoriesNullOrEmpty {
      get { return categories_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.Category> CategoriesList {
      get { return categories_; }
    }
    
    public bool HasChestBannerView {
      get { return chestBannerView_ != null; }
    }
    public global::Sh.Settings.ChestBannerView ChestBannerView {
      get { return chestBannerView_; }
    }
    
    /// <summary>
    /// Field numbers match the tags the parser reads. Field 1 is always written, even when id_ is
    /// 0. Field 5 is written only for a non-empty list, and field 7 only when the banner is set.
    /// For example, the default Group writes just field 1 with value 0, which is the two bytes 08
    /// 00.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (categories_ != null && categories_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Group.Types.Category>(5, categories_);
      }
      if (chestBannerView_ != null) {
        output.WriteMessage(7, chestBannerView_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums the encoded length of every field that WriteTo emits. For example, id 300 costs 1 tag
    /// byte plus a 2-byte varint, so 3. Each category adds 1 tag byte, a varint length prefix and
    /// the category's own SerializedSize.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (categories_ != null) {
        foreach (global::Sh.Settings.Group.Types.Category element in categories_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (chestBannerView_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, chestBannerView_);
      }
      return size;
    }
    
    /// <summary>
    /// Returns 0 for every Group. This keeps it consistent with the value-based Equals below,
    /// whichever fields differ.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Value equality: compares the id first, then the categories in order, then the banner, and
    /// returns false at the first difference.
    /// </summary>
    public override bool Equals(object obj) {
      Group other = obj as Group;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      // When both sides share the same collection instance (for example, both hold the cached
      // empty one), the list counts as equal without iterating. Otherwise the counts must match
      // and the elements are compared pairwise by position, so [a, b] and [b, a] are unequal.
      if (categories_ != other.categories_) {
        if(categories_.Count != other.categories_.Count) return false;
        for(int ix=0; ix < categories_.Count; ix++) {
          if(!categories_[ix].Equals(other.categories_[ix])) return false;
        }
      }
      // Two null banners are equal, and a null banner against a non-null one is unequal. When this
      // banner is set, the result comes from ChestBannerView.Equals called with the other value,
      // which may be null.
      if ((chestBannerView_ == null && other.chestBannerView_ != null) || (chestBannerView_ != null && !chestBannerView_.Equals(other.chestBannerView_))) return false;
      return true;
    }
    
    /// <summary>
    /// The id is always printed with presence true. The banner is printed with a presence flag
    /// taken from a null check, and the categories go through the list overload of PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("categories", categories_, writer);
      PrintField("chestBannerView", chestBannerView_ != null, chestBannerView_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      #region Messages
      /// <summary>
      /// Category has a name under field 1 and four repeated fields: SimpleGood (2), RotatedGood
      /// (3), RandomGood (4) and plain int32 values (5). All four lists are replaced by the cached
      /// empty collection when absent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class Category : pb::GeneratedMessageLite<Category> {
        private static readonly Category defaultInstance;
        
        private readonly string categoryName_;
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.SimpleGood> simpleGoods_;
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RotatedGood> rotatedGoods_;
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RandomGood> randomGoods_;
        /// <summary>
        /// Plain int32 values rather than messages. Equals compares them with != and the size logic
        /// counts them as varints.
        /// </summary>
        private readonly sco::ReadOnlyCollection<int> exclusiveGoods_;
        
        /// <summary>
        /// Each list is wrapped, not copied, and a null list becomes the cached empty collection
        /// for its element type. categoryName_ keeps whatever is passed in, including null.
        /// </summary>
        public Category(string _categoryName, scg::IList<global::Sh.Settings.Group.Types.SimpleGood> _simpleGoods, scg::IList<global::Sh.Settings.Group.Types.RotatedGood> _rotatedGoods, scg::IList<global::Sh.Settings.Group.Types.RandomGood> _randomGoods, scg::IList<int> _exclusiveGoods) {
          categoryName_ = _categoryName;
          simpleGoods_ = _simpleGoods != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.SimpleGood>(_simpleGoods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.SimpleGood>();
          rotatedGoods_ = _rotatedGoods != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RotatedGood>(_rotatedGoods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.RotatedGood>();
          randomGoods_ = _randomGoods != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RandomGood>(_randomGoods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.RandomGood>();
          exclusiveGoods_ = _exclusiveGoods != null ? new sco::ReadOnlyCollection<int>(_exclusiveGoods) : pb::ReadOnlyCollectionsCache.Get<int>();
        }
        
        /// <summary>
        /// Tags 10, 18, 26 and 34 are fields 1 to 4 as length-delimited values. Tags 40 and 42 are
        /// both field 5: 40 is a single varint and 42 is a length-delimited run. Both go to
        /// ReadInt32Array together with the tag so it can tell the encodings apart.
        /// </summary>
        public Category(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default:
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              case 10:
                input.ReadString(out categoryName_);
                break;
              case 18:
                simpleGoods_ = input.ReadMessageArray<global::Sh.Settings.Group.Types.SimpleGood>(tag, global::Sh.Settings.Group.Types.SimpleGood.DefaultInstance, extensionRegistry);
                break;
              case 26:
                rotatedGoods_ = input.ReadMessageArray<global::Sh.Settings.Group.Types.RotatedGood>(tag, global::Sh.Settings.Group.Types.RotatedGood.DefaultInstance, extensionRegistry);
                break;
              case 34:
                randomGoods_ = input.ReadMessageArray<global::Sh.Settings.Group.Types.RandomGood>(tag, global::Sh.Settings.Group.Types.RandomGood.DefaultInstance, extensionRegistry);
                break;
              case 40:
              case 42:
                exclusiveGoods_ = input.ReadInt32Array(tag);
                break;
            }
          }
          // Any list field that never appeared is still null after the loop. These four checks put
          // the shared empty collections in place so that the Count reads elsewhere never fail.
          if (simpleGoods_ == null) {
            simpleGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.SimpleGood>();
          }
          if (rotatedGoods_ == null) {
            rotatedGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.RotatedGood>();
          }
          if (randomGoods_ == null) {
            randomGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.RandomGood>();
          }
          if (exclusiveGoods_ == null) {
            exclusiveGoods_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        /// <summary>
        /// The default Category has a null name and all four lists empty.
        /// </summary>
        static Category() {
          defaultInstance = new Category(null, null, null, null, null);
          object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new Category(input, extensionRegistry);
        }

        public static Category DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override Category DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public string CategoryName {
          get { return categoryName_; }
        }
        
        /// <summary>
        /// Like the other NullOrEmpty properties, this reads Count directly and is true only for an
        /// empty list.
        /// </summary>
        public bool SimpleGoodsNullOrEmpty {
          get { return simpleGoods_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.SimpleGood> SimpleGoodsList {
          get { return simpleGoods_; }
        }
        
        public bool RotatedGoodsNullOrEmpty {
          get { return rotatedGoods_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RotatedGood> RotatedGoodsList {
          get { return rotatedGoods_; }
        }
        
        public bool RandomGoodsNullOrEmpty {
          get { return randomGoods_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.RandomGood> RandomGoodsList {
          get { return randomGoods_; }
        }
        
        public bool ExclusiveGoodsNullOrEmpty {
          get { return exclusiveGoods_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> ExclusiveGoodsList {
          get { return exclusiveGoods_; }
        }
        
        /// <summary>
        /// The name under field 1 is written unconditionally. Each list is written only when it is
        /// non-empty, under field numbers 2 to 5, which match the parse tags.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteString(1, categoryName_);
          if (simpleGoods_ != null && simpleGoods_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.Group.Types.SimpleGood>(2, simpleGoods_);
          }
          if (rotatedGoods_ != null && rotatedGoods_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.Group.Types.RotatedGood>(3, rotatedGoods_);
          }
          if (randomGoods_ != null && randomGoods_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.Group.Types.RandomGood>(4, randomGoods_);
          }
          if (exclusiveGoods_ != null && exclusiveGoods_.Count > 0) {
            output.WriteInt32Array(5, exclusiveGoods_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// The three message lists each add, per element, a tag byte, a length prefix and the
        /// element's size. The name adds its tag, length prefix and encoded bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeStringSize(1, categoryName_);
          if (simpleGoods_ != null) {
            foreach (global::Sh.Settings.Group.Types.SimpleGood element in simpleGoods_) {
              size += pb::CodedOutputStream.ComputeMessageSize(2, element);
            }
          }
          if (rotatedGoods_ != null) {
            foreach (global::Sh.Settings.Group.Types.RotatedGood element in rotatedGoods_) {
              size += pb::CodedOutputStream.ComputeMessageSize(3, element);
            }
          }
          if (randomGoods_ != null) {
            foreach (global::Sh.Settings.Group.Types.RandomGood element in randomGoods_) {
              size += pb::CodedOutputStream.ComputeMessageSize(4, element);
            }
          }
          {
            // Each exclusive good costs its varint length plus one tag byte, since field 5 with
            // wire type 0 fits in one byte. For example, [1, 200, -1] gives data sizes 1 + 2 + 10
            // = 13, plus 3 tag bytes, for 16 in total.
            int dataSize = 0;
            foreach (int element in ExclusiveGoodsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * exclusiveGoods_.Count;
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          Category other = obj as Category;
          if (other == null) return false;
          // String != in C# compares values: two null names are equal, and null against an empty
          // string is unequal.
          if (categoryName_ != other.categoryName_) return false;
          // Each list uses the same pattern: an identical instance counts as equal at once,
          // otherwise the counts and then the elements are compared in order.
          if (simpleGoods_ != other.simpleGoods_) {
            if(simpleGoods_.Count != other.simpleGoods_.Count) return false;
            for(int ix=0; ix < simpleGoods_.Count; ix++) {
              if(!simpleGoods_[ix].Equals(other.simpleGoods_[ix])) return false;
            }
          }
          if (rotatedGoods_ != other.rotatedGoods_) {
            if(rotatedGoods_.Count != other.rotatedGoods_.Count) return false;
            for(int ix=0; ix < rotatedGoods_.Count; ix++) {
              if(!rotatedGoods_[ix].Equals(other.rotatedGoods_[ix])) return false;
            }
          }
          if (randomGoods_ != other.randomGoods_) {
            if(randomGoods_.Count != other.randomGoods_.Count) return false;
            for(int ix=0; ix < randomGoods_.Count; ix++) {
              if(!randomGoods_[ix].Equals(other.randomGoods_[ix])) return false;
            }
          }
          // Ints are compared directly by value, element by element.
          if (exclusiveGoods_ != other.exclusiveGoods_) {
            if(exclusiveGoods_.Count != other.exclusiveGoods_.Count) return false;
            for(int ix=0; ix < exclusiveGoods_.Count; ix++) {
              if(exclusiveGoods_[ix] != other.exclusiveGoods_[ix]) return false;
            }
          }
          return true;
        }
        
        /// <summary>
        /// The name is printed with presence true even when it is null. Each list goes through the
        /// collection overload of PrintField.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("categoryName", true, categoryName_, writer);
          PrintField("simpleGoods", simpleGoods_, writer);
          PrintField("rotatedGoods", rotatedGoods_, writer);
          PrintField("randomGoods", randomGoods_, writer);
          PrintField("exclusiveGoods", exclusiveGoods_, writer);
        }
      }
      
      /// <summary>
      /// SimpleGood holds a single int32 goodId under field 1, read from tag 8 as a varint.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SimpleGood : pb::GeneratedMessageLite<SimpleGood> {
        private static readonly SimpleGood defaultInstance;
        
        private readonly int goodId_;
        
        /// <summary>
        /// Leaves goodId_ at 0.
        /// </summary>
        private SimpleGood() {
        }
        
        public SimpleGood(int _goodId) {
          goodId_ = _goodId;
        }
        
        /// <summary>
        /// Only tag 8 is recognised. Other tags go to ParseUnknownField, and tag 0 fails the parse.
        /// </summary>
        public SimpleGood(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default:
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              case 8:
                input.ReadInt32(out goodId_);
                break;
            }
          }
          input.CheckLastTagZero();
        }
        
        /// <summary>
        /// The default has goodId 0.
        /// </summary>
        static SimpleGood() {
          defaultInstance = new SimpleGood(0);
          object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SimpleGood(input, extensionRegistry);
        }

        public static SimpleGood DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override SimpleGood DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public int GoodId {
          get { return goodId_; }
        }
        
        /// <summary>
        /// Field 1 is always written, so even goodId 0 produces two bytes (08 00).
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, goodId_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// The size is one tag byte plus the varint. For example, goodId 5 gives 2. Wrapped inside
        /// Category field 2, the same entry costs 1 + 1 + 2 = 4 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, goodId_);
          return size;
        }
        
        /// <summary>
        /// Constant 0 for every instance, which stays consistent with Equals comparing goodId_.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          SimpleGood other = obj as SimpleGood;
          if (other == null) return false;
          if (goodId_ != other.goodId_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("goodId", true, goodId_, writer);
        }
      }
      
      /// <summary>
      /// RotatedGood holds a list of int32 ids under field 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RotatedGood : pb::GeneratedMessageLite<RotatedGood> {
        private static readonly RotatedGood defaultInstance;
        
        /// <summary>
        /// Non-null after the public constructor or a parse loop that runs to its end. An absent
        /// field becomes the cached empty int collection.
        /// </summary>
        private readonly sco::ReadOnlyCollection<int> goodIds_;
        
        public RotatedGood(scg::IList<int> _goodIds) {
          goodIds_ = _goodIds != null ? new sco::ReadOnlyCollection<int>(_goodIds) : pb::ReadOnlyCollectionsCache.Get<int>();
        }
        
        public RotatedGood(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default:
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              // Tag 8 is a single varint value and tag 10 is a length-delimited run of values.
              // Both are field 1 and both go to ReadInt32Array together with the tag.
              case 8:
              case 10:
                goodIds_ = input.ReadInt32Array(tag);
                break;
            }
          }
          if (goodIds_ == null) {
            goodIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        static RotatedGood() {
          // The default holds the cached empty id list.
          defaultInstance = new RotatedGood(null);
          object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new RotatedGood(input, extensionRegistry);
        }

        public static RotatedGood DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override RotatedGood DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public bool GoodIdsNullOrEmpty {
          get { return goodIds_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> GoodIdsList {
          get { return goodIds_; }
        }
        
        /// <summary>
        /// Nothing is written for an empty list, so the default instance serializes to zero bytes.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (goodIds_ != null && goodIds_.Count > 0) {
            output.WriteInt32Array(1, goodIds_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each id costs its varint length plus one tag byte. For example, [3, 150] gives 1 + 2 = 3
        /// data bytes plus 2 tag bytes, which is 5. An empty list gives 0.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          {
            int dataSize = 0;
            foreach (int element in GoodIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * goodIds_.Count;
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// The ids are compared in order, so [1, 2] and [2, 1] are unequal. A shared collection
        /// instance is equal without any comparison.
        /// </summary>
        public override bool Equals(object obj) {
          RotatedGood other = obj as RotatedGood;
          if (other == null) return false;
          if (goodIds_ != other.goodIds_) {
            if(goodIds_.Count != other.goodIds_.Count) return false;
            for(int ix=0; ix < goodIds_.Count; ix++) {
              if(goodIds_[ix] != other.goodIds_[ix]) return false;
            }
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("goodIds", goodIds_, writer);
        }
      }
      
      /// <summary>
      /// RandomGood holds a list of WeightedGood messages under field 2, read from tag 18 as
      /// length-delimited values.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RandomGood : pb::GeneratedMessageLite<RandomGood> {
        private static readonly RandomGood defaultInstance;
        
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.WeightedGood> goods_;
        
        public RandomGood(scg::IList<global::Sh.Settings.Group.Types.WeightedGood> _goods) {
          goods_ = _goods != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.WeightedGood>(_goods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.WeightedGood>();
        }
        
        public RandomGood(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default:
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              case 18:
                // WeightedGood.DefaultInstance is the prototype for each element, and the returned
                // collection replaces goods_.
                goods_ = input.ReadMessageArray<global::Sh.Settings.Group.Types.WeightedGood>(tag, global::Sh.Settings.Group.Types.WeightedGood.DefaultInstance, extensionRegistry);
                break;
            }
          }
          // With no field 2 in the input, goods_ falls back to the shared empty collection.
          if (goods_ == null) {
            goods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Group.Types.WeightedGood>();
          }
          input.CheckLastTagZero();
        }
        
        static RandomGood() {
          defaultInstance = new RandomGood(null);
          object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new RandomGood(input, extensionRegistry);
        }

        public static RandomGood DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override RandomGood DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public bool GoodsNullOrEmpty {
          get { return goods_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.Group.Types.WeightedGood> GoodsList {
          get { return goods_; }
        }
        
        /// <summary>
        /// Writes field 2 only when the list is non-empty, which matches the tag the parser
        /// accepts.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (goods_ != null && goods_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.Group.Types.WeightedGood>(2, goods_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each element adds a tag byte, a length prefix and its own size. For example, two
        /// WeightedGood entries of 4 bytes each give (1 + 1 + 4) × 2 = 12.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (goods_ != null) {
            foreach (global::Sh.Settings.Group.Types.WeightedGood element in goods_) {
              size += pb::CodedOutputStream.ComputeMessageSize(2, element);
            }
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Order-sensitive, element-wise comparison that delegates to WeightedGood.Equals for each
        /// pair.
        /// </summary>
        public override bool Equals(object obj) {
          RandomGood other = obj as RandomGood;
          if (other == null) return false;
          if (goods_ != other.goods_) {
            if(goods_.Count != other.goods_.Count) return false;
            for(int ix=0; ix < goods_.Count; ix++) {
              if(!goods_[ix].Equals(other.goods_[ix])) return false;
            }
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("goods", goods_, writer);
        }
      }
      
      /// <summary>
      /// WeightedGood wraps one optional SimpleGood under field 1, read from tag 10 as a
      /// length-delimited value. Null means absent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class WeightedGood : pb::GeneratedMessageLite<WeightedGood> {
        private static readonly WeightedGood defaultInstance;
        
        private readonly global::Sh.Settings.Group.Types.SimpleGood good_;
        
        /// <summary>
        /// Leaves good_ null.
        /// </summary>
        private WeightedGood() {
        }
        
        /// <summary>
        /// Stores the reference as given, and null means no good.
        /// </summary>
        public WeightedGood(global::Sh.Settings.Group.Types.SimpleGood _good) {
          good_ = _good;
        }
        
        public WeightedGood(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw pb::InvalidProtocolBufferException.InvalidTag();
              default:
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              case 10:
                // SimpleGood.DefaultInstance is the prototype for the nested read. If the field
                // appears more than once, the last read replaces the earlier one.
                good_ = input.ReadMessage<global::Sh.Settings.Group.Types.SimpleGood>(global::Sh.Settings.Group.Types.SimpleGood.DefaultInstance, extensionRegistry);
                break;
            }
          }
          input.CheckLastTagZero();
        }
        
        static WeightedGood() {
          // The default instance wraps no SimpleGood.
          defaultInstance = new WeightedGood((global::Sh.Settings.Group.Types.SimpleGood)null);
          object.ReferenceEquals(global::Sh.Settings.Proto.FestivalShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new WeightedGood(input, extensionRegistry);
        }

        public static WeightedGood DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override WeightedGood DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public global::Sh.Settings.Group.Types.SimpleGood Good {
          get { return good_; }
        }
        
        /// <summary>
        /// Field 1 is omitted when good_ is null, so the default instance serializes to zero bytes.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (good_ != null) {
            output.WriteMessage(1, good_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// For example, a good with goodId 5 has size 2, so this returns 1 tag byte + 1 length byte
        /// + 2 = 4.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (good_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, good_);
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Both null counts as equal, and null against a non-null good is unequal. Otherwise the
        /// result comes from SimpleGood.Equals, which compares goodId.
        /// </summary>
        public override bool Equals(object obj) {
          WeightedGood other = obj as WeightedGood;
          if (other == null) return false;
          if ((good_ == null && other.good_ != null) || (good_ != null && !good_.Equals(other.good_))) return false;
          return true;
        }
        
        /// <summary>
        /// Passes true as the presence flag even when good_ is null, unlike Group's banner, which
        /// passes a null check.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("good", true, good_, writer);
        }
      }
      
      #endregion
      
    }
    #endregion
    
  }
  
}
