/*
 * Defines five immutable protocol-buffer-lite request messages, each tied to BaseRequest under its
 * own command number, plus a nested gemstone entry used by InsertGemstoneRequest. Each message is
 * built in one of two ways: a public constructor taking field values, or a stream constructor that
 * reads tags until the input ends. Because the fields are readonly, a message cannot change after
 * construction. Writing goes through WriteTo, and size through CalcSerializedSize. Equals compares
 * field by field, and all messages share a fixed hash of zero. PrintTo renders fields by their
 * wire names.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  /// <summary>
  /// Request pairing an equipment placement with a list of gemstone insertions, sent as the
  /// BaseRequest extension numbered 327.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class InsertGemstoneRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<InsertGemstoneRequest> {
    /// <summary>
    /// Used only for construction paths that need no arguments; it starts the list as the shared
    /// cached empty collection so the list field is not left null.
    /// </summary>
    private InsertGemstoneRequest() { insertGemstones_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>(); }
    /// <summary>
    /// Built once in the static constructor with no placement and an empty list; DefaultInstance
    /// and DefaultInstanceForType both return it.
    /// </summary>
    private static readonly InsertGemstoneRequest defaultInstance;
    
    /// <summary>
    /// Extension field number under which this message sits inside a BaseRequest.
    /// </summary>
    public const int CmdFieldNumber = 327;
      /// <summary>
      /// Typed extension handle linking BaseRequest to this message; it is declared here but not
      /// assigned in this class.
      /// </summary>
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.InsertGemstoneRequest> Cmd;
    
    /// <summary>
    /// Null means the placement is absent; WriteTo and CalcSerializedSize both skip field 1 in that
    /// case.
    /// </summary>
    private readonly global::Sh.ServerInteraction.EquipmentPlacement equipmentPlacement_;
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone> insertGemstones_;
    /// <summary>
    /// A null list becomes the shared cached empty collection, so readers never see a null list
    /// from this path.
    /// </summary>
    public InsertGemstoneRequest(
          global::Sh.ServerInteraction.EquipmentPlacement _equipmentPlacement, 
          global::System.Collections.Generic.IList<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone> _insertGemstones) {
        equipmentPlacement_ = _equipmentPlacement;
        // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to
        // that list show through this message.
        insertGemstones_ = _insertGemstones != null
            ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>(_insertGemstones)
            : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>();
    }
    
    /// <summary>
    /// Reads fields from the stream in any order; a repeated field number overwrites the earlier
    /// value. Fields that never appear keep their default values.
    /// </summary>
    public InsertGemstoneRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Each tag combines the field number and wire type as (field << 3) | type; the loop stops
      // when ReadTag reports no more input.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never valid in the protobuf wire format, so parsing aborts with an
          // exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group; parsing returns
            // before the empty-list fallback below runs.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Unrecognised tags are passed to the base class, so newer fields from the sender do
            // not break parsing.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 10 is field 1 with wire type 2 (length-delimited), read as a nested
          // EquipmentPlacement using its default instance as the template.
          case 10: {
            equipmentPlacement_ = input.ReadMessage<global::Sh.ServerInteraction.EquipmentPlacement>(global::Sh.ServerInteraction.EquipmentPlacement.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 18 is field 2 with wire type 2; the whole repeated list is read into a new
          // collection.
          case 18: {
            insertGemstones_ = input.ReadMessageArray<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>(tag, global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // When field 2 never appeared, the field is set to the cached empty collection so Count and
      // iteration work.
      if (insertGemstones_ == null) {
        insertGemstones_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>();
      }
      // Checks that the stream ended on a zero last tag rather than partway through a group.
      input.CheckLastTagZero();
    }
    
    static InsertGemstoneRequest() {
      // The casts select the value constructor over the stream constructor, which also takes two
      // arguments.
      defaultInstance = new InsertGemstoneRequest((global::Sh.ServerInteraction.EquipmentPlacement) null, (global::System.Collections.Generic.IList<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone>) null);
      // The comparison result is discarded; the only effect is the read of
      // LocationRequests.Descriptor, with whatever that access triggers.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }
    
    /// <summary>
    /// Factory used through the base type to parse a new instance from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new InsertGemstoneRequest(input, extensionRegistry);
    }

    public static InsertGemstoneRequest DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override InsertGemstoneRequest DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    
    public global::Sh.ServerInteraction.EquipmentPlacement EquipmentPlacement {
      get { return equipmentPlacement_; }
    }
    
    /// <summary>
    /// True for an empty list; the null check also covers the case where parsing returned early at
    /// an end-group tag.
    /// </summary>
    public bool InsertGemstonesNullOrEmpty {
      get { return (insertGemstones_ == null || insertGemstones_.Count == 0); }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone> InsertGemstonesList {
      get {
        return insertGemstones_;
      }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      // Field 1 is written only when present, and field 2 only when it has at least one entry, so
      // a default instance writes nothing.
      if (equipmentPlacement_ != null) {
        output.WriteMessage(1, equipmentPlacement_);
      }
      if (insertGemstones_ != null && insertGemstones_.Count > 0) {
        output.WriteMessageArray(2, insertGemstones_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Recomputed on every call, with no caching. Each list element counts as a full tagged message
    /// (tag, length prefix, body). A null placement and an empty list give 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        if (equipmentPlacement_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, equipmentPlacement_);
        }
        if (insertGemstones_ != null) {
          foreach (global::Sh.ServerInteraction.InsertGemstoneRequest.Types.InsertGemstone element in insertGemstones_) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, element);
          }
        }
      }
      return size;
    }
    /// <summary>
    /// Every instance hashes to 0, so equal messages always share a hash; hashed collections then
    /// rely on Equals for every entry.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      InsertGemstoneRequest other = obj as InsertGemstoneRequest;
      if (other == null) return false;
      if (!(equipmentPlacement_ == null ? other.equipmentPlacement_ == null : equipmentPlacement_.Equals(other.equipmentPlacement_))) return false;
      // Identical list references skip the comparison. Otherwise lists must match in length and
      // element by element in order, so [a,b] and [b,a] differ.
      if (insertGemstones_ != other.insertGemstones_) {
        if (insertGemstones_.Count != other.insertGemstones_.Count) return false;
        for (int ix=0; ix < insertGemstones_.Count; ix++) {
          if (!insertGemstones_[ix].Equals(other.insertGemstones_[ix])) return false;
        }
      }
      return true;
    }
    
    /// <summary>
    /// The placement is printed with a fixed presence flag of true, while the list is printed
    /// through the collection overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("equipmentPlacement", true, equipmentPlacement_, writer);
      PrintField("insertGemstones", insertGemstones_, writer);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class InsertGemstone : global::Google.ProtocolBuffers.GeneratedMessageLite<InsertGemstone> {
          private InsertGemstone() { }
      private static readonly InsertGemstone defaultInstance;
      
      private readonly int gemstoneStorageIndex_;
      
      private readonly int gemstoneSlotIndex_;
       public InsertGemstone( int _gemstoneStorageIndex,  int _gemstoneSlotIndex) {
          gemstoneStorageIndex_ = _gemstoneStorageIndex;
          gemstoneSlotIndex_ = _gemstoneSlotIndex;
      }
      
      /// <summary>
      /// Same tag loop as the outer message; fields that never appear stay 0.
      /// </summary>
      public InsertGemstone(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 8 is field 1 as a varint, and tag 16 is field 2 as a varint.
            case 8: {
              input.ReadInt32(out gemstoneStorageIndex_);
              break;
            }
            case 16: {
              input.ReadInt32(out gemstoneSlotIndex_);
              break;
            }
          }
        }
        input.CheckLastTagZero();
      }
      
      static InsertGemstone() {
        // The default entry has both indices 0, which is also what a parsed empty message yields.
        defaultInstance = new InsertGemstone(0, 0);
        object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new InsertGemstone(input, extensionRegistry);
      }

      public static InsertGemstone DefaultInstance {
        get {
          return defaultInstance;
        }
      }
      
      public override InsertGemstone DefaultInstanceForType {
        get {
          return DefaultInstance;
        }
      }
      

      public int GemstoneStorageIndex {
        get { return gemstoneStorageIndex_; }
      }
      
      public int GemstoneSlotIndex {
        get { return gemstoneSlotIndex_; }
      }
      
      public override void WriteTo(pb::ICodedOutputStream output) {
        int size = CalcSerializedSize();
        // Both fields are written even when they are zero, so a default entry still costs bytes on
        // the wire.
        output.WriteInt32(1, gemstoneStorageIndex_);
        output.WriteInt32(2, gemstoneSlotIndex_);
      }
      
      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }
      
      /// <summary>
      /// One tag byte plus the varint length per field; for example, storage 3 and slot 1 give
      /// 1+1+1+1 = 4 bytes. Negative values take 10 bytes each as int32 varints.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        {
          size += pb::CodedOutputStream.ComputeInt32Size(1, gemstoneStorageIndex_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, gemstoneSlotIndex_);
        }
        return size;
      }
      public override int GetHashCode() {
        return 0;
      }
      
      public override bool Equals(object obj) {
        InsertGemstone other = obj as InsertGemstone;
        if (other == null) return false;
        // Compares the two indices only; presence is not tracked, so an explicit 0 and an absent
        // field compare equal.
        if (gemstoneStorageIndex_ != other.gemstoneStorageIndex_) return false;
        if (gemstoneSlotIndex_ != other.gemstoneSlotIndex_) return false;
        return true;
      }
      
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("gemstoneStorageIndex", true, gemstoneStorageIndex_, writer);
        PrintField("gemstoneSlotIndex", true, gemstoneSlotIndex_, writer);
      }
      }
    }
    
  }
  
  /// <summary>
  /// Request naming an equipment placement and a list of slot indices as int32 values, sent as the
  /// BaseRequest extension numbered 328.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ExtractGemstoneRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<ExtractGemstoneRequest> {
    /// <summary>
    /// Starts the index list as the cached empty collection, as the other constructors do.
    /// </summary>
    private ExtractGemstoneRequest() { gemstoneSlotIndices_ = pb::ReadOnlyCollectionsCache.Get<int>(); }
    private static readonly ExtractGemstoneRequest defaultInstance;
    
    public const int CmdFieldNumber = 328;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ExtractGemstoneRequest> Cmd;
    
    private readonly global::Sh.ServerInteraction.EquipmentPlacement equipmentPlacement_;
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> gemstoneSlotIndices_;
    public ExtractGemstoneRequest(
          global::Sh.ServerInteraction.EquipmentPlacement _equipmentPlacement, 
          global::System.Collections.Generic.IList<int> _gemstoneSlotIndices) {
        equipmentPlacement_ = _equipmentPlacement;
        gemstoneSlotIndices_ = _gemstoneSlotIndices != null
            ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_gemstoneSlotIndices)
            : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// Same parse loop as InsertGemstoneRequest, but field 2 holds plain int32 values instead of
    /// nested messages.
    /// </summary>
    public ExtractGemstoneRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 10: {
            equipmentPlacement_ = input.ReadMessage<global::Sh.ServerInteraction.EquipmentPlacement>(global::Sh.ServerInteraction.EquipmentPlacement.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 2 arrives either as tag 16 (single varint entries) or tag 18 (a length-delimited
          // packed block); both go to ReadInt32Array with the tag so it can tell which encoding is
          // used.
          case 16:
          case 18: {
            gemstoneSlotIndices_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      // Replaces a missing list with the cached empty collection, so CalcSerializedSize can read
      // Count safely after a normal parse.
      if (gemstoneSlotIndices_ == null) {
        gemstoneSlotIndices_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    static ExtractGemstoneRequest() {
      // The casts pick the value constructor; the default has no placement and no indices.
      defaultInstance = new ExtractGemstoneRequest((global::Sh.ServerInteraction.EquipmentPlacement) null, (global::System.Collections.Generic.IList<int>) null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ExtractGemstoneRequest(input, extensionRegistry);
    }

    public static ExtractGemstoneRequest DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override ExtractGemstoneRequest DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    

    public global::Sh.ServerInteraction.EquipmentPlacement EquipmentPlacement {
      get { return equipmentPlacement_; }
    }
    
    public bool GemstoneSlotIndicesNullOrEmpty {
      get { return (gemstoneSlotIndices_ == null || gemstoneSlotIndices_.Count == 0); }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> GemstoneSlotIndicesList {
      get {
        return gemstoneSlotIndices_;
      }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (equipmentPlacement_ != null) {
        output.WriteMessage(1, equipmentPlacement_);
      }
      if (gemstoneSlotIndices_ != null && gemstoneSlotIndices_.Count > 0) {
        output.WriteInt32Array(2, gemstoneSlotIndices_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Size is the placement message (if present) plus, for each index, its varint size and one tag
    /// byte.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        if (equipmentPlacement_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, equipmentPlacement_);
        }
        {
          // Reads through GemstoneSlotIndicesList, which returns the same collection as the field.
          int dataSize = 0;
          foreach (int element in GemstoneSlotIndicesList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Adds one byte per element for the field-2 tag; for example, indices [3, 200] give 1+2
          // varint bytes plus 2 tag bytes = 5.
          size += gemstoneSlotIndices_.Count;
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ExtractGemstoneRequest other = obj as ExtractGemstoneRequest;
      if (other == null) return false;
      if (!(equipmentPlacement_ == null ? other.equipmentPlacement_ == null : equipmentPlacement_.Equals(other.equipmentPlacement_))) return false;
      // Index lists compare by length and then by value at each position, so order matters.
      if (gemstoneSlotIndices_ != other.gemstoneSlotIndices_) {
        if (gemstoneSlotIndices_.Count != other.gemstoneSlotIndices_.Count) return false;
        for (int ix=0; ix < gemstoneSlotIndices_.Count; ix++) {
          if (gemstoneSlotIndices_[ix] != other.gemstoneSlotIndices_[ix]) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("equipmentPlacement", true, equipmentPlacement_, writer);
      PrintField("gemstoneSlotIndices", gemstoneSlotIndices_, writer);
    }
  }
  
  /// <summary>
  /// Request carrying a shop good id and an optional shop id, sent as the BaseRequest extension
  /// numbered 329.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class OpenAdsChestRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<OpenAdsChestRequest> {
      private OpenAdsChestRequest() { }
    private static readonly OpenAdsChestRequest defaultInstance;
    
    public const int CmdFieldNumber = 329;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.OpenAdsChestRequest> Cmd;
    
    private readonly int adsChestShopGoodId_;
    
    private readonly int shopId_;
    /// <summary>
    /// Tracks whether shopId_ was supplied, since 0 is also a valid value and cannot mark absence.
    /// </summary>
    private readonly bool hasShopId;
    public OpenAdsChestRequest(
          int _adsChestShopGoodId, 
          int? _shopId){
        adsChestShopGoodId_ = _adsChestShopGoodId;
        // A null argument leaves both shopId_ and the flag at their defaults (0 and false).
        if (_shopId.HasValue) {shopId_ = _shopId.Value; hasShopId = true;}
    }
    
    public OpenAdsChestRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out adsChestShopGoodId_);
            break;
          }
          case 16: {
            // The flag takes ReadInt32's return value, so the shop id counts as present only when
            // the read reports success.
            hasShopId = input.ReadInt32(out shopId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static OpenAdsChestRequest() {
      // The literal 0 converts to a non-null int?, so the default instance has HasShopId true with
      // ShopId 0.
      defaultInstance = new OpenAdsChestRequest(0, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new OpenAdsChestRequest(input, extensionRegistry);
    }

    public static OpenAdsChestRequest DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override OpenAdsChestRequest DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }


    public int AdsChestShopGoodId {
      get { return adsChestShopGoodId_; }
    }

    public bool HasShopId {
      get { return hasShopId; }
    }
    public int ShopId {
      get { return shopId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      // Field 1 is always written; field 2 is written only when the flag is set.
      output.WriteInt32(1, adsChestShopGoodId_);
      if (hasShopId) {
        output.WriteInt32(2, shopId_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      {
        size += pb::CodedOutputStream.ComputeInt32Size(1, adsChestShopGoodId_);
        if (hasShopId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, shopId_);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      OpenAdsChestRequest other = obj as OpenAdsChestRequest;
      if (other == null) return false;
      if (adsChestShopGoodId_ != other.adsChestShopGoodId_) return false;
      // Two messages with the shop id unset are equal whatever shopId_ holds; when both are set,
      // the values must match.
      if (hasShopId != other.hasShopId || (hasShopId && !shopId_.Equals(other.shopId_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("adsChestShopGoodId", true, adsChestShopGoodId_, writer);
      // Passes the presence flag instead of a fixed true, so printing can tell an unset shop id
      // from an explicit 0.
      PrintField("shopId", hasShopId, shopId_, writer);
    }
  }

  /// <summary>
  /// Request carrying a list of selected equipment ids as int32 values, sent as the BaseRequest
  /// extension numbered 330.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ValidateCaptchaRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<ValidateCaptchaRequest> {
      private static readonly ValidateCaptchaRequest defaultInstance;
    
    public const int CmdFieldNumber = 330;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ValidateCaptchaRequest> Cmd;
    
    /// <summary>
    /// A null list given to the constructor becomes the cached empty collection.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> selectedEquipmentIds_;
    public ValidateCaptchaRequest(
          global::System.Collections.Generic.IList<int> _selectedEquipmentIds) {
        selectedEquipmentIds_ = _selectedEquipmentIds != null
            ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_selectedEquipmentIds)
            : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    
    public ValidateCaptchaRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is unpacked varint entries and tag 10 is a packed length-delimited block, both
          // for field 1 and handled by the same array read.
          case 8:
          case 10: {
            selectedEquipmentIds_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      if (selectedEquipmentIds_ == null) {
        selectedEquipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    static ValidateCaptchaRequest() {
      defaultInstance = new ValidateCaptchaRequest((global::System.Collections.Generic.IList<int>) null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ValidateCaptchaRequest(input, extensionRegistry);
    }

    public static ValidateCaptchaRequest DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override ValidateCaptchaRequest DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    
    public bool SelectedEquipmentIdsNullOrEmpty {
      get { return (selectedEquipmentIds_ == null || selectedEquipmentIds_.Count == 0); }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> SelectedEquipmentIdsList {
      get {
        return selectedEquipmentIds_;
      }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (selectedEquipmentIds_ != null && selectedEquipmentIds_.Count > 0) {
        output.WriteInt32Array(1, selectedEquipmentIds_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Each id counts as its varint size plus one tag byte; for example, [5, 300] gives 1+2 data
    /// bytes plus 2 = 5.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
          foreach (int element in SelectedEquipmentIdsList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Reads Count directly, so it relies on the constructors having swapped a null list for
          // the cached empty one.
          size += selectedEquipmentIds_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ValidateCaptchaRequest other = obj as ValidateCaptchaRequest;
      if (other == null) return false;
      // Same ordered, element-by-element comparison as the other int lists, with identical
      // references short-circuited.
      if (selectedEquipmentIds_ != other.selectedEquipmentIds_) {
        if (selectedEquipmentIds_.Count != other.selectedEquipmentIds_.Count) return false;
        for (int ix=0; ix < selectedEquipmentIds_.Count; ix++) {
          if (selectedEquipmentIds_[ix] != other.selectedEquipmentIds_[ix]) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("selectedEquipmentIds", selectedEquipmentIds_, writer);
    }
  }
  
  /// <summary>
  /// Request choosing an item id within a castle customization category, sent as the BaseRequest
  /// extension numbered 332.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CustomizeCastleItemRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<CustomizeCastleItemRequest> {
      private CustomizeCastleItemRequest() { }
    private static readonly CustomizeCastleItemRequest defaultInstance;
    
    public const int CmdFieldNumber = 332;
      public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.CustomizeCastleItemRequest> Cmd;
    
    /// <summary>
    /// The initializer sets CUSTOMIZE_FLAG before any constructor body runs, so a parsed message
    /// without field 1 keeps that category.
    /// </summary>
    private readonly global::Sh.Settings.CustomizeCastleType categoryType_ = global::Sh.Settings.CustomizeCastleType.CUSTOMIZE_FLAG;
    
    private readonly int itemId_;
    public CustomizeCastleItemRequest(
          global::Sh.Settings.CustomizeCastleType _categoryType, 
          int _itemId) {
        categoryType_ = _categoryType;
        itemId_ = _itemId;
    }
    
    public CustomizeCastleItemRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // ReadEnum takes the field by ref, so the value already set by the initializer stays
            // when the read does not assign a new one.
            input.ReadEnum<global::Sh.Settings.CustomizeCastleType>(ref categoryType_);
            break;
          }
          case 16: {
            input.ReadInt32(out itemId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static CustomizeCastleItemRequest() {
      // The default instance uses the same category as the field initializer, together with item
      // id 0.
      defaultInstance = new CustomizeCastleItemRequest(global::Sh.Settings.CustomizeCastleType.CUSTOMIZE_FLAG, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CustomizeCastleItemRequest(input, extensionRegistry);
    }

    public static CustomizeCastleItemRequest DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override CustomizeCastleItemRequest DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    
    public global::Sh.Settings.CustomizeCastleType CategoryType {
      get { return categoryType_; }
    }
    
    public int ItemId {
      get { return itemId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      // Writes the enum both as its int wire value and as the typed value; both fields are always
      // written, even at their defaults.
      output.WriteEnum(1, (int) categoryType_, categoryType_);
      output.WriteInt32(2, itemId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      {
        // Computes the enum size from its integer value through the CategoryType property, which
        // returns the same field.
        size += pb::CodedOutputStream.ComputeEnumSize(1, (int) CategoryType);
        size += pb::CodedOutputStream.ComputeInt32Size(2, itemId_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CustomizeCastleItemRequest other = obj as CustomizeCastleItemRequest;
      if (other == null) return false;
      if (categoryType_ != other.categoryType_) return false;
      if (itemId_ != other.itemId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Both fields print with a fixed presence flag of true, because neither field tracks
      // presence.
      PrintField("categoryType", true, categoryType_, writer);
      PrintField("itemId", true, itemId_, writer);
    }
  }
}
