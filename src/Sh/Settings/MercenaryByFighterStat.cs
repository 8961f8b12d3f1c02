/*
 * Holds read-only settings that pair a list of fighter stat integers with categories of mercenary
 * slots, where each slot has an id, a diamond cost and an optional promo flag. Each of the three
 * message classes is built either from explicit values or by reading tagged fields from a protobuf
 * coded stream, and it writes the same field numbers back out. The outer message nests categories
 * and each category nests slots, so parsing passes each nested type's DefaultInstance to the array
 * reader, and size computation sums the nested message sizes. Values are fixed once a constructor
 * finishes, and list fields are exposed only through read-only collections.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MercenaryByFighterStat : pb::GeneratedMessageLite<MercenaryByFighterStat> {
    /// <summary>
    /// Shared empty instance, built by the static constructor with both lists set to the cached
    /// empty collections.
    /// </summary>
    private static readonly MercenaryByFighterStat defaultInstance;
    /// <summary>
    /// Repeated field 1. The value constructor never leaves it null, and the stream constructor
    /// falls back to a shared empty list when field 1 never appears.
    /// </summary>
    private readonly sco::ReadOnlyCollection<int> fighterStat_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory> categories_;

    /// <summary>
    /// Wraps the given lists rather than copying them, so later changes to a caller's list show
    /// through the read-only view; a null list becomes a shared empty collection instead.
    /// </summary>
    public MercenaryByFighterStat(scg::IList<int> _fighterStat, scg::IList<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory> _categories) {
      fighterStat_ = _fighterStat != null ? new sco::ReadOnlyCollection<int>(_fighterStat) : pb::ReadOnlyCollectionsCache.Get<int>();
      categories_ = _categories != null ? new sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>(_categories) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>();
    }
    /// <summary>
    /// Reads tags until the stream reports its end or an end-group tag, dispatching on the full tag
    /// value, which encodes both the field number and the wire type.
    /// </summary>
    public MercenaryByFighterStat(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A tag of 0 is never a valid field key, so the input is rejected rather than looping on
          // it.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group, so control
            // returns to the enclosing reader.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this class does not know are passed to ParseUnknownField instead of failing
            // the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 8 is field 1 as a single varint and tag 10 is field 1 packed and length-delimited;
          // both go to the same reader, so either encoding is accepted.
          case 8:
          case 10: {
            fighterStat_ = input.ReadInt32Array(tag);
            break;
          }
          // Tag 18 is field 2, length-delimited; each category is parsed with
          // MercenaryCategory.DefaultInstance as its prototype.
          case 18: {
            categories_ = input.ReadMessageArray<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>(tag, global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Absent fields leave the list null; the cached empty list keeps the Count-based properties
      // and Equals from dereferencing null.
      if (fighterStat_ == null) {
        fighterStat_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (categories_ == null) {
        categories_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>();
      }
      input.CheckLastTagZero();
    }
    
    static MercenaryByFighterStat() {
      defaultInstance = new MercenaryByFighterStat((scg::IList<int>) null, (scg::IList<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>) null);
      // Reading CrusadeBattleShop.Descriptor forces that type's static initialization to run here;
      // the comparison result itself is discarded.
      object.ReferenceEquals(CrusadeBattleShop.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new MercenaryByFighterStat(input, extensionRegistry);
    }
    
    public static MercenaryByFighterStat DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MercenaryByFighterStat DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Despite the name, this checks only Count and relies on the list never being null.
    /// </summary>
    public bool FighterStatNullOrEmpty {
      get { return fighterStat_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> FighterStatList {
      get { return fighterStat_; }
    }
    
    public bool CategoriesNullOrEmpty {
      get { return categories_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory> CategoriesList {
      get { return categories_; }
    }
    
    /// <summary>
    /// Writes field 1 and then field 2, skipping empty lists, so a message with both lists empty
    /// writes no bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (fighterStat_ != null && fighterStat_.Count > 0) {
        output.WriteInt32Array(1, fighterStat_);
      }
      if (categories_ != null && categories_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>(2, categories_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds the varint sizes of the fighter stats and the full tagged size of each category.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (int element in FighterStatList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element, because tag 8 fits in a single varint byte. For example,
        // [5, 300] gives 1 + 2 data bytes plus 2 tag bytes, a total of 5.
        size += fighterStat_.Count;
      }
      if (categories_ != null) {
        foreach (global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory element in categories_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    
    /// <summary>
    /// Every instance hashes to the same constant, which still agrees with Equals because equal
    /// messages always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Value equality: if both instances hold the same list object, for example the cached empty
    /// list, the element loop is skipped; otherwise counts and then elements are compared in order.
    /// </summary>
    public override bool Equals(object obj) {
      MercenaryByFighterStat other = obj as MercenaryByFighterStat;
      if (other == null) return false;
      if (fighterStat_ != other.fighterStat_) {
        if (fighterStat_.Count != other.fighterStat_.Count) return false;
        for (int i = 0; i < fighterStat_.Count; i++) {
          if (fighterStat_[i] != other.fighterStat_[i]) return false;
        }
      }
      if (categories_ != other.categories_) {
        if (categories_.Count != other.categories_.Count) return false;
        for (int i = 0; i < categories_.Count; i++) {
          // Categories are compared with their own Equals, so equality checks the name and every
          // slot.
          if (!categories_[i].Equals(other.categories_[i])) return false;
        }
      }
      return true;
    }
    
    /// <summary>
    /// Appends both repeated fields under their field names.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<int>("fighterStat", fighterStat_, writer);
      PrintField<global::Sh.Settings.MercenaryByFighterStat.Types.MercenaryCategory>("categories", categories_, writer);
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One named group of slots, parsed from and written to a nested message with the name as
      /// field 1 and the slots as repeated field 2.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class MercenaryCategory : pb::GeneratedMessageLite<MercenaryCategory> {
        private static readonly MercenaryCategory defaultInstance;
        /// <summary>
        /// Can be null: the default instance and the value constructor with a null name leave it
        /// null, as does a stream that has no field 1.
        /// </summary>
        private readonly string categoryName_;
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot> slots_;
        
        private MercenaryCategory() {
          slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>();
        }
        
        public MercenaryCategory(string _categoryName, scg::IList<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot> _slots) {
          categoryName_ = _categoryName;
          slots_ = _slots != null ? new sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>(_slots) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>();
        }
        public MercenaryCategory(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Tag 10 is field 1, a length-delimited string.
              case 10: {
                input.ReadString(out categoryName_);
                break;
              }
              // Tag 18 is field 2; each slot is parsed with MercenarySlot.DefaultInstance as its
              // prototype.
              case 18: {
                slots_ = input.ReadMessageArray<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>(tag, global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          if (slots_ == null) {
            slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>();
          }
          input.CheckLastTagZero();
        }
        
        static MercenaryCategory() {
          defaultInstance = new MercenaryCategory((string) null, (scg::IList<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>) null);
          // Touches CrusadeBattleShop.Descriptor so that type's static initialization runs; the
          // result is unused.
          object.ReferenceEquals(CrusadeBattleShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new MercenaryCategory(input, extensionRegistry);
        }
        
        public static MercenaryCategory DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override MercenaryCategory DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        
        public string CategoryName {
          get { return categoryName_; }
        }
        
        public bool SlotsNullOrEmpty {
          get { return slots_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot> SlotsList {
          get { return slots_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          // The name is written without a presence check, unlike the slot list, which is written
          // only when it has entries.
          output.WriteString(1, categoryName_);
          if (slots_ != null && slots_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>(2, slots_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          // The name's size is always counted, matching WriteTo, which always writes it.
          size += pb::CodedOutputStream.ComputeStringSize(1, categoryName_);
          if (slots_ != null) {
            foreach (global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot element in slots_) {
              size += pb::CodedOutputStream.ComputeMessageSize(2, element);
            }
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          MercenaryCategory other = obj as MercenaryCategory;
          if (other == null) return false;
          // String inequality in C# compares text, so two separately read names with the same
          // characters count as equal, and null matches only null.
          if (categoryName_ != other.categoryName_) return false;
          if (slots_ != other.slots_) {
            if (slots_.Count != other.slots_.Count) return false;
            for (int i = 0; i < slots_.Count; i++) {
              if (!slots_[i].Equals(other.slots_[i])) return false;
            }
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("categoryName", true, categoryName_, writer);
          // Appends the name as a present field and then each slot.
          PrintField<global::Sh.Settings.MercenaryByFighterStat.Types.MercenarySlot>("slots", slots_, writer);
        }
        
      }
    
      /// <summary>
      /// A single purchasable slot: field 1 is its id, field 2 its diamond cost and field 4 an
      /// optional promo flag with presence tracking.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class MercenarySlot : pb::GeneratedMessageLite<MercenarySlot> {
        private static readonly MercenarySlot defaultInstance;
        private readonly int slotId_;
        private readonly int diamonds_;
        /// <summary>
        /// Records whether field 4 was given; Equals, WriteTo and the size computation all consult
        /// this flag before the value.
        /// </summary>
        private readonly bool hasIsFreeInPromo;
        /// <summary>
        /// The value defaults to true, so IsFreeInPromo reads true when the flag was never set;
        /// callers must check HasIsFreeInPromo to tell the two cases apart.
        /// </summary>
        private readonly bool isFreeInPromo_ = true;
        private MercenarySlot() { }
        
        /// <summary>
        /// A null promo argument leaves the flag unset and the value at its true default.
        /// </summary>
        public MercenarySlot(int _slotId, int _diamonds, bool? _isFreeInPromo) {
          slotId_ = _slotId;
          diamonds_ = _diamonds;
          if (_isFreeInPromo.HasValue) {
            isFreeInPromo_ = _isFreeInPromo.Value;
            hasIsFreeInPromo = true;
          }
        }
        public MercenarySlot(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Tags 8 and 16 are fields 1 and 2 as varints. No field 3 is handled, so a field 3
              // would go to the default case.
              case 8: {
                input.ReadInt32(out slotId_);
                break;
              }
              case 16: {
                input.ReadInt32(out diamonds_);
                break;
              }
              // Tag 32 is field 4 as a varint; ReadBool's return value becomes the presence flag.
              case 32: {
                hasIsFreeInPromo = input.ReadBool(out isFreeInPromo_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        static MercenarySlot() {
          // The default instance leaves isFreeInPromo unset, so hasIsFreeInPromo stays false.
          // A parsed slot without field 4 is therefore equal to DefaultInstance.
          defaultInstance = new MercenarySlot(0, 0, (bool?) null);
          object.ReferenceEquals(CrusadeBattleShop.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new MercenarySlot(input, extensionRegistry);
        }
        
        public static MercenarySlot DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override MercenarySlot DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        
        public int SlotId {
          get { return slotId_; }
        }
        
        public int Diamonds {
          get { return diamonds_; }
        }
        
        public bool HasIsFreeInPromo {
          get { return hasIsFreeInPromo; }
        }
        public bool IsFreeInPromo {
          get { return isFreeInPromo_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          // Slot id and diamonds are written even when zero, so every slot serializes at least
          // these two fields.
          output.WriteInt32(1, slotId_);
          output.WriteInt32(2, diamonds_);
          if (hasIsFreeInPromo) {
            output.WriteBool(4, isFreeInPromo_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, slotId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, diamonds_);
          // Field 4 is counted only when present, which keeps the size equal to what WriteTo
          // emits.
          if (hasIsFreeInPromo) {
            size += pb::CodedOutputStream.ComputeBoolSize(4, isFreeInPromo_);
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          MercenarySlot other = obj as MercenarySlot;
          if (other == null) return false;
          if (slotId_ != other.slotId_) return false;
          if (diamonds_ != other.diamonds_) return false;
          // Presence is compared first, and the values are compared only when both are set, so two
          // slots without field 4 match whatever their stored values are.
          if (hasIsFreeInPromo != other.hasIsFreeInPromo || (hasIsFreeInPromo && !isFreeInPromo_.Equals(other.isFreeInPromo_))) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("slotId", true, slotId_, writer);
          PrintField("diamonds", true, diamonds_, writer);
          // The presence flag decides whether isFreeInPromo is printed, so an unset flag is left
          // out of the text.
          PrintField("isFreeInPromo", hasIsFreeInPromo, isFreeInPromo_, writer);
        }
        
      }
    
    }
    #endregion
    
  }
  #endregion
  
}

#endregion Designer generated code
