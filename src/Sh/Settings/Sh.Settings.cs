/*
 * Defines immutable lite protocol-buffer messages for settings data: time intervals, counters,
 * purchase prices with per-store identifiers, mob skeleton visuals, integer sets, news entries and
 * variable damage. Each type can be built directly from field values or parsed from a coded
 * stream. The parsing constructor loops over wire tags, stores known fields into readonly backing
 * fields, hands unknown ones to ParseUnknownField, and stops at end of input or an end-group tag.
 * Serialization mirrors this: CalcSerializedSize and WriteTo walk the fields in field-number
 * order, and SerializedSize recomputes on every call rather than caching. Every type exposes a
 * shared DefaultInstance, which VariableDamage passes as the prototype when reading its nested
 * ranges.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  /// <summary>
  /// Two integer fields, both written unconditionally, so even the default instance serializes to
  /// four bytes: a tag byte and a one-byte zero varint per field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class TimeInterval : global::Google.ProtocolBuffers.GeneratedMessageLite<TimeInterval> {
    private static readonly TimeInterval defaultInstance = new TimeInterval(0, 0);
    /// <summary>
    /// Reading the shared descriptor field makes the runtime run that class's static initialization
    /// before this type is used; the comparison result itself is discarded.
    /// </summary>
    static TimeInterval() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private TimeInterval() {}
    
    public TimeInterval(int _interval, int _value) {
      interval_ = _interval;
      value_ = _value;
    }
    
    /// <summary>
    /// A wire tag is the field number shifted left three bits plus the wire type, so 8 is field 1
    /// and 16 is field 2, both varints. ReadTag returns false at end of input, ending the loop; a
    /// zero tag is malformed and throws, and an end-group tag marks the end of an enclosing group.
    /// Fields absent from the stream keep their zero defaults.
    /// </summary>
    public TimeInterval(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            
            // Tags for fields this class does not define go to ParseUnknownField rather than
            // failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            
            break;
          }
          case 8: {
            input.ReadInt32(out interval_);
            break;
          }
          case 16: {
            input.ReadInt32(out value_);
            break;
          }
        }
      }
      
      // Runs the same last-tag check as the end-group exit, so both ways out of the loop validate
      // the final tag read.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Lets the shared DefaultInstance act as a factory, so code holding only the prototype can
    /// parse a new instance.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TimeInterval(input, extensionRegistry);
    }
    
    public static TimeInterval DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TimeInterval DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int interval_;
    public int Interval {
      get { return interval_; }
    }
    
    private readonly int value_;
    public int Value {
      get { return value_; }
    }
    
    /// <summary>
    /// Both fields are written even when zero; a reader gets the same values either way, since a
    /// missing field also parses as zero.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, interval_);
      output.WriteInt32(2, value_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each field costs one tag byte plus its varint: interval 5 and value 300 give 2 + 3 = 5
    /// bytes. A negative value costs 11 bytes, because int32 varints are sign-extended to ten
    /// bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, interval_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, value_);
      return size;
    }
    
    /// <summary>
    /// Every instance returns the same hash, which keeps equal objects hashing alike but leaves
    /// hash-based lookups to decide everything through Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Compares field by field; anything that is not a TimeInterval, null included, is unequal.
    /// </summary>
    public override bool Equals(object obj) {
      TimeInterval other = obj as TimeInterval;
      if (other == null) {
        return false;
      }
      
      if (interval_ != other.interval_) return false;
      if (value_ != other.value_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("interval", true, interval_, writer);
      PrintField("value", true, value_, writer);
    }
  }
  
  /// <summary>
  /// Holds an integer limit, a description string and an ordered list of tag strings. Built from a
  /// caller's list, the read-only wrapper views that same list rather than a copy, so later changes
  /// to it show through.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class CounterInfo : global::Google.ProtocolBuffers.GeneratedMessageLite<CounterInfo> {
    private static readonly CounterInfo defaultInstance = new CounterInfo(0, null, null);
    static CounterInfo() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private CounterInfo() {
      tags_ = pb::ReadOnlyCollectionsCache.Get<string>();
    }
    
    public CounterInfo(int _limit, string _description, global::System.Collections.Generic.IList<string> _tags) {
      // A null list becomes the cached empty collection, so tags_ is never null and
      // TagsNullOrEmpty can read Count directly.
      tags_ = _tags == null ? pb::ReadOnlyCollectionsCache.Get<string>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<string>(_tags);
      limit_ = _limit;
      description_ = _description;
    }
    
    /// <summary>
    /// Tag 18 is field 2 as length-delimited strings, 24 is field 3 as a varint, and 34 is field 4
    /// as a length-delimited string.
    /// </summary>
    public CounterInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 18: {
            // The current tag is passed to ReadStringArray, and the collection it returns replaces
            // tags_ outright.
            tags_ = input.ReadStringArray(tag);
            break;
          }
          case 24: {
            input.ReadInt32(out limit_);
            break;
          }
          case 34: {
            input.ReadString(out description_);
            break;
          }
        }
      }
      
      // Reached when no tag-18 field appeared; this constructor does not chain to the private one,
      // so it restores the never-null rule here.
      if (tags_ == null) {
        tags_ = pb::ReadOnlyCollectionsCache.Get<string>();
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CounterInfo(input, extensionRegistry);
    }
    
    public static CounterInfo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CounterInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Reads Count alone, relying on every constructor leaving tags_ non-null.
    /// </summary>
    public bool TagsNullOrEmpty { get { return tags_.Count == 0; } }
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<string> tags_;
    public global::System.Collections.ObjectModel.ReadOnlyCollection<string> TagsList {
      get { return tags_; }
    }
    
    private readonly int limit_;
    public int Limit {
      get { return limit_; }
    }
    
    private readonly string description_;
    public string Description {
      get { return description_; }
    }
    
    /// <summary>
    /// Tags are written only when the list has elements, while limit and description are written
    /// every time.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (tags_ != null && tags_.Count > 0) {
        output.WriteStringArray(2, tags_);
      }
      output.WriteInt32(3, limit_);
      output.WriteString(4, description_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each tag string costs its length prefix plus its bytes, and the element count adds one byte
    /// per element for its field-2 tag. Example: tags "ab" and "c" give 3 + 2 data bytes plus 2 tag
    /// bytes, 7 in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (string element in TagsList) {
          dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element);
        }
        size += dataSize;
        size += 1 * tags_.Count;
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, limit_);
      size += pb::CodedOutputStream.ComputeStringSize(4, description_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      CounterInfo other = obj as CounterInfo;
      if (other == null) {
        return false;
      }
      
      // Lists that are the same reference skip the scan; otherwise lengths are compared first,
      // then elements in order using string value equality.
      if (tags_ != other.tags_) {
        if (tags_.Count != other.tags_.Count) return false;
        for (int ix = 0; ix < tags_.Count; ix++) {
          if (tags_[ix] != other.tags_[ix]) return false;
        }
      }
      if (limit_ != other.limit_) return false;
      if (description_ != other.description_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The repeated field goes through the list overload of PrintField, which takes no presence
      // flag.
      PrintField("tags", tags_, writer);
      PrintField("limit", true, limit_, writer);
      PrintField("description", true, description_, writer);
    }
  }
  
  /// <summary>
  /// Carries a float price and three per-platform identifier strings, all written unconditionally.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class RealPurchase : global::Google.ProtocolBuffers.GeneratedMessageLite<RealPurchase> {
    private static readonly RealPurchase defaultInstance = new RealPurchase(0F, null, null, null);
    static RealPurchase() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private RealPurchase() {}
    
    public RealPurchase(float _priceUSD, string _androidSku, string _iosSku, string _steamSku) {
      priceUSD_ = _priceUSD;
      androidSku_ = _androidSku;
      iosSku_ = _iosSku;
      steamSku_ = _steamSku;
    }
    
    /// <summary>
    /// Tag 13 is field 1 with wire type 5, a fixed 32-bit float; 18, 26 and 34 are fields 2, 3 and
    /// 4 as length-delimited strings.
    /// </summary>
    public RealPurchase(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            input.ReadFloat(out priceUSD_);
            break;
          }
          case 18: {
            input.ReadString(out androidSku_);
            break;
          }
          case 26: {
            input.ReadString(out iosSku_);
            break;
          }
          case 34: {
            input.ReadString(out steamSku_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RealPurchase(input, extensionRegistry);
    }
    
    public static RealPurchase DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override RealPurchase DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly float priceUSD_;
    public float PriceUSD {
      get { return priceUSD_; }
    }
    
    private readonly string androidSku_;
    public string AndroidSku {
      get { return androidSku_; }
    }
    
    private readonly string iosSku_;
    public string IosSku {
      get { return iosSku_; }
    }
    
    private readonly string steamSku_;
    public string SteamSku {
      get { return steamSku_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, priceUSD_);
      output.WriteString(2, androidSku_);
      output.WriteString(3, iosSku_);
      output.WriteString(4, steamSku_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// The float always costs 5 bytes, one tag byte and four data bytes; each string adds a tag
    /// byte, a length prefix and its UTF-8 bytes. A price with three 10-character ASCII identifiers
    /// totals 5 + 3 × 12 = 41.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, priceUSD_);
      size += pb::CodedOutputStream.ComputeStringSize(2, androidSku_);
      size += pb::CodedOutputStream.ComputeStringSize(3, iosSku_);
      size += pb::CodedOutputStream.ComputeStringSize(4, steamSku_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      RealPurchase other = obj as RealPurchase;
      if (other == null) {
        return false;
      }
      
      // The price uses float inequality; strings use value equality, so two null identifiers count
      // as equal.
      if (priceUSD_ != other.priceUSD_) return false;
      if (androidSku_ != other.androidSku_) return false;
      if (iosSku_ != other.iosSku_) return false;
      if (steamSku_ != other.steamSku_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("priceUSD", true, priceUSD_, writer);
      PrintField("androidSku", true, androidSku_, writer);
      PrintField("iosSku", true, iosSku_, writer);
      PrintField("steamSku", true, steamSku_, writer);
    }
  }
  
  /// <summary>
  /// Pairs a skeleton name with an ordered list of equipment ids and an optional scale; the scale's
  /// presence is tracked by a separate flag rather than a nullable field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class MobSkeletonVisual : global::Google.ProtocolBuffers.GeneratedMessageLite<MobSkeletonVisual> {
    /// <summary>
    /// The default instance passes 0.6 explicitly, so it reports HasSkeletonScale as true.
    /// </summary>
    private static readonly MobSkeletonVisual defaultInstance = new MobSkeletonVisual(null, null, 0.6F);
    static MobSkeletonVisual() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private MobSkeletonVisual() {
      equipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// When no scale is given, the field keeps its 0.6 initializer and hasSkeletonScale stays
    /// false, yet SkeletonScale still returns 0.6.
    /// </summary>
    public MobSkeletonVisual(string _skeleton, global::System.Collections.Generic.IList<int> _equipmentIds, float? _skeletonScale) {
      skeleton_ = _skeleton;
      equipmentIds_ = _equipmentIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_equipmentIds);
      if (_skeletonScale.HasValue) {
        skeletonScale_ = _skeletonScale.Value;
        hasSkeletonScale = true;
      }
    }
    
    public MobSkeletonVisual(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 10 is field 1, the skeleton name, as a length-delimited string.
          case 10: {
            input.ReadString(out skeleton_);
            break;
          }
          // Field 2 can arrive as single varints under tag 16 or as a packed length-delimited run
          // under tag 18; both forms go to ReadInt32Array together with their tag.
          case 18: case 16: {
            equipmentIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 29: {
            // The value ReadFloat returns becomes the presence flag, so a scale read from the
            // stream marks the field as set.
            hasSkeletonScale = input.ReadFloat(out skeletonScale_);
            break;
          }
        }
      }
      
      if (equipmentIds_ == null) {
        equipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new MobSkeletonVisual(input, extensionRegistry);
    }
    
    public static MobSkeletonVisual DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MobSkeletonVisual DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly string skeleton_;
    public string Skeleton {
      get { return skeleton_; }
    }
    
    public bool EquipmentIdsNullOrEmpty { get { return equipmentIds_.Count == 0; } }
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> equipmentIds_;
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> EquipmentIdsList {
      get { return equipmentIds_; }
    }
    
    public bool HasSkeletonScale {
      get { return hasSkeletonScale; }
    }
    /// <summary>
    /// Set only by a non-null constructor argument or a tag-29 read; it decides whether field 3 is
    /// written, sized, compared and printed.
    /// </summary>
    private readonly bool hasSkeletonScale;
    /// <summary>
    /// Field initializers run before every constructor body, so the parsing constructor also starts
    /// at 0.6 until a tag-29 value arrives.
    /// </summary>
    private readonly float skeletonScale_ = 0.6F;
    public float SkeletonScale {
      get { return skeletonScale_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteString(1, skeleton_);
      if (equipmentIds_ != null && equipmentIds_.Count > 0) {
        output.WriteInt32Array(2, equipmentIds_);
      }
      if (hasSkeletonScale) {
        output.WriteFloat(3, skeletonScale_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each equipment id costs its varint plus one tag byte. Example: ids 3 and 200 give 1 + 2 data
    /// bytes and 2 tag bytes, 5 in all, and a set scale adds 5 more.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeStringSize(1, skeleton_);
      {
        int dataSize = 0;
        foreach (int element in EquipmentIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * equipmentIds_.Count;
      }
      if (hasSkeletonScale) {
        size += pb::CodedOutputStream.ComputeFloatSize(3, skeletonScale_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      MobSkeletonVisual other = obj as MobSkeletonVisual;
      if (other == null) {
        return false;
      }
      
      if (skeleton_ != other.skeleton_) return false;
      if (equipmentIds_ != other.equipmentIds_) {
        if (equipmentIds_.Count != other.equipmentIds_.Count) return false;
        for (int ix = 0; ix < equipmentIds_.Count; ix++) {
          if (equipmentIds_[ix] != other.equipmentIds_[ix]) return false;
        }
      }
      // The scale values are compared only when both sides have one set; two unset scales match
      // whatever values they hold.
      if (hasSkeletonScale != other.hasSkeletonScale || (hasSkeletonScale && !skeletonScale_.Equals(other.skeletonScale_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("skeleton", true, skeleton_, writer);
      PrintField("equipmentIds", equipmentIds_, writer);
      PrintField("skeletonScale", hasSkeletonScale, skeletonScale_, writer);
    }
  }
  
  /// <summary>
  /// Wraps a single repeated integer field and nothing else; with no private constructor, every
  /// instance comes through one of the two public ones.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class IntSet : global::Google.ProtocolBuffers.GeneratedMessageLite<IntSet> {
    private static readonly IntSet defaultInstance = new IntSet(null);
    static IntSet() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    public IntSet(global::System.Collections.Generic.IList<int> _values) {
      values_ = _values == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_values);
    }
    
    public IntSet(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Field 1 is accepted as a single varint under tag 8 or as a packed length-delimited run
          // under tag 10.
          case 8: case 10: {
            values_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      
      // With no field-1 data the set is empty, never null.
      if (values_ == null) {
        values_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new IntSet(input, extensionRegistry);
    }
    
    public static IntSet DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override IntSet DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool ValuesNullOrEmpty { get { return values_.Count == 0; } }
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> values_;
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> ValuesList {
      get { return values_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // An empty set writes nothing, so its serialized form is zero bytes, which matches what
      // CalcSerializedSize returns for it.
      if (values_ != null && values_.Count > 0) {
        output.WriteInt32Array(1, values_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: values 1, 2 and 300 cost 1 + 1 + 2 data bytes plus 3 tag bytes, 7 in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (int element in ValuesList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * values_.Count;
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      IntSet other = obj as IntSet;
      if (other == null) {
        return false;
      }
      
      // Comparison is order-sensitive, so [1, 2] and [2, 1] are unequal.
      if (values_ != other.values_) {
        if (values_.Count != other.values_.Count) return false;
        for (int ix = 0; ix < values_.Count; ix++) {
          if (values_[ix] != other.values_[ix]) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("values", values_, writer);
    }
  }
  
  /// <summary>
  /// Three text fields, title, description and image, stored as fields 1 to 3 and written
  /// unconditionally.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class NewsMessage : global::Google.ProtocolBuffers.GeneratedMessageLite<NewsMessage> {
    private static readonly NewsMessage defaultInstance = new NewsMessage(null, null, null);
    static NewsMessage() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private NewsMessage() {}
    
    public NewsMessage(string _title, string _description, string _image) {
      title_ = _title;
      description_ = _description;
      image_ = _image;
    }
    
    /// <summary>
    /// Tags 10, 18 and 26 are fields 1, 2 and 3 as length-delimited strings; any field that is
    /// absent stays null.
    /// </summary>
    public NewsMessage(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadString(out title_);
            break;
          }
          case 18: {
            input.ReadString(out description_);
            break;
          }
          case 26: {
            input.ReadString(out image_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new NewsMessage(input, extensionRegistry);
    }
    
    public static NewsMessage DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override NewsMessage DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly string title_;
    public string Title {
      get { return title_; }
    }
    
    private readonly string description_;
    public string Description {
      get { return description_; }
    }
    
    private readonly string image_;
    public string Image {
      get { return image_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteString(1, title_);
      output.WriteString(2, description_);
      output.WriteString(3, image_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each string costs one tag byte, a varint length and its UTF-8 bytes, so a 20-byte title
    /// alone takes 22 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeStringSize(1, title_);
      size += pb::CodedOutputStream.ComputeStringSize(2, description_);
      size += pb::CodedOutputStream.ComputeStringSize(3, image_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      NewsMessage other = obj as NewsMessage;
      if (other == null) {
        return false;
      }
      
      if (title_ != other.title_) return false;
      if (description_ != other.description_) return false;
      if (image_ != other.image_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("title", true, title_, writer);
      PrintField("description", true, description_, writer);
      PrintField("image", true, image_, writer);
    }
  }
  
  /// <summary>
  /// Combines a damage kind with two nested range messages; the nested ones are parsed through
  /// their own default instances and written only when non-null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public sealed class VariableDamage : global::Google.ProtocolBuffers.GeneratedMessageLite<VariableDamage> {
    /// <summary>
    /// UNKNOWN_DAMAGE is the default kind, and both ranges are absent.
    /// </summary>
    private static readonly VariableDamage defaultInstance = new VariableDamage(global::Sh.Settings.DamageType.UNKNOWN_DAMAGE, null, null);
    static VariableDamage() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Common.Descriptor, null);
    }
    
    private VariableDamage() {}
    
    public VariableDamage(global::Sh.Settings.DamageType _type, global::Sh.Settings.IntRange _valueRange, global::Sh.Settings.IntRangeRandom _valueRangeRandom) {
      type_ = _type;
      valueRange_ = _valueRange;
      valueRangeRandom_ = _valueRangeRandom;
    }
    
    public VariableDamage(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 as a varint enum, read by reference straight into type_.
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          case 18: {
            // Passing DefaultInstance lets ReadMessage build the nested range from that prototype;
            // a repeated field-2 tag replaces the earlier value.
            valueRange_ = input.ReadMessage(global::Sh.Settings.IntRange.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            valueRangeRandom_ = input.ReadMessage(global::Sh.Settings.IntRangeRandom.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new VariableDamage(input, extensionRegistry);
    }
    
    public static VariableDamage DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override VariableDamage DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly global::Sh.Settings.DamageType type_;
    public global::Sh.Settings.DamageType Type {
      get { return type_; }
    }
    
    private readonly global::Sh.Settings.IntRange valueRange_;
    public global::Sh.Settings.IntRange ValueRange {
      get { return valueRange_; }
    }
    
    /// <summary>
    /// Presence is a null test; ValueRange has no such property, so callers null-check it
    /// themselves.
    /// </summary>
    public bool HasValueRangeRandom {
      get { return valueRangeRandom_ != null; }
    }
    private readonly global::Sh.Settings.IntRangeRandom valueRangeRandom_;
    public global::Sh.Settings.IntRangeRandom ValueRangeRandom {
      get { return valueRangeRandom_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // The enum is always written, passing both its numeric value and the enum value itself.
      output.WriteEnum(1, (int)type_, type_);
      if (valueRange_ != null) {
        output.WriteMessage(2, valueRange_);
      }
      if (valueRangeRandom_ != null) {
        output.WriteMessage(3, valueRangeRandom_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each non-null nested message adds its tag, a length prefix and its own size; with both
    /// ranges null, only the enum's tag and varint remain.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int)Type);
      if (valueRange_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, valueRange_);
      }
      if (valueRangeRandom_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, valueRangeRandom_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      VariableDamage other = obj as VariableDamage;
      if (other == null) {
        return false;
      }
      
      if (type_ != other.type_) return false;
      // Two nulls match and a single null does not; otherwise the nested message's Equals decides,
      // and that returns false when the other side is null.
      if (valueRange_ == null && other.valueRange_ != null || valueRange_ != null && !valueRange_.Equals(other.valueRange_)) return false;
      if (valueRangeRandom_ == null && other.valueRangeRandom_ != null || valueRangeRandom_ != null && !valueRangeRandom_.Equals(other.valueRangeRandom_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("valueRange", true, valueRange_, writer);
      // The second range prints only when present, while the first always passes true as its
      // presence flag.
      PrintField("valueRangeRandom", valueRangeRandom_ != null, valueRangeRandom_, writer);
    }
  }
}
