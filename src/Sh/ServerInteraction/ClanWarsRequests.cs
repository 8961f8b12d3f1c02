/*
 * Defines the request messages for clan-war actions in the protocol-buffer lite format, each
 * declaring a Cmd extension of BaseRequest with its own field number, 604 to 608. A message is
 * built either from values, through its public constructor, or from an ICodedInputStream. The
 * stream constructor loops over tags, switches on field number and wire type, hands unknown fields
 * to ParseUnknownField, and stops at the end of the stream or at an end-group tag. WriteTo emits
 * fields in field-number order, and SerializedSize recomputes the byte count on every call.
 * CompleteEditingClanWarMapRequest nests EditedClanWarSquad messages, and each of the six message
 * classes has a static constructor that touches ClanWarsRequests.Descriptor.
 */
namespace Sh {
namespace ServerInteraction {
  #region Messages
  /// <summary>
  /// Request holding a list of unit ids as field 1 and three ints (point id, slot index, version)
  /// as fields 2 to 4, sent under extension number 604.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PlaceClanWarSquadRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<PlaceClanWarSquadRequest> {
    #region Extensions
    /// <summary>
    /// Extension field numbers must be unique on BaseRequest; the other classes here take 605
    /// through 608.
    /// </summary>
    public const int CmdFieldNumber = 604;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.PlaceClanWarSquadRequest> Cmd;
    #endregion
    
    #region Fields
    /// <summary>
    /// The constructors replace a missing list with the cached empty collection, so the properties
    /// below read Count without a null check.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> unitIds_;
    private readonly int pointid_;
    private readonly int slotIndex_;
    private readonly int version_;
    #endregion
    
    #region Constructors
    private PlaceClanWarSquadRequest() {
      unitIds_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to that
    /// list show through this message and its serialized bytes. A null list becomes the cached
    /// empty collection.
    /// </summary>
    public PlaceClanWarSquadRequest(int _pointid, int _slotIndex, int _version, global::System.Collections.Generic.IList<int> _unitIds) {
      unitIds_ = _unitIds != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_unitIds) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      pointid_ = _pointid;
      slotIndex_ = _slotIndex;
      version_ = _version;
    }
    
    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type. Tags 8 and 10 are field 1, as a single
    /// varint or as a length-delimited packed run; 16, 24 and 32 are the varint fields 2, 3 and 4.
    /// A scalar field that appears twice keeps the last value read.
    /// </summary>
    public PlaceClanWarSquadRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never a valid field header, so it is rejected instead of being read as field
          // 0.
          case 0:
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          case 8:
          case 10:
            unitIds_ = input.ReadInt32Array(tag);
            break;
          case 16:
            input.ReadInt32(out pointid_);
            break;
          case 24:
            input.ReadInt32(out slotIndex_);
            break;
          case 32:
            input.ReadInt32(out version_);
            break;
          default:
            // An end-group tag means this message was read as a group inside an enclosing message,
            // so parsing of this one ends here.
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this class doesn't know are handed to ParseUnknownField with the registry
            // instead of failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      // If field 1 never appeared, the list is still null after the loop; the empty collection
      // makes readers see Count 0.
      if (unitIds_ == null) {
        unitIds_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    #region Lite runtime methods
    /// <summary>
    /// Shared empty, all-zero message returned by DefaultInstance. As a static field initializer,
    /// it runs before the static constructor body below.
    /// </summary>
    private static readonly PlaceClanWarSquadRequest defaultInstance = new PlaceClanWarSquadRequest(0, 0, 0, null);
    static PlaceClanWarSquadRequest() {
      // The comparison's result is thrown away. Evaluating ClanWarsRequests.Descriptor makes that
      // type's static initialization run before this class is used.
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
    }
    
    /// <summary>
    /// Delegates to the stream constructor, so code holding only DefaultInstance can parse a new
    /// message of this type.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new PlaceClanWarSquadRequest(input, extensionRegistry);
    }
    
    public static PlaceClanWarSquadRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PlaceClanWarSquadRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    #region Properties
    public bool UnitIdsNullOrEmpty {
      get { return unitIds_.Count == 0; }
    }
    
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> UnitIdsList {
      get { return unitIds_; }
    }
    
    public int Pointid {
      get { return pointid_; }
    }
    
    public int SlotIndex {
      get { return slotIndex_; }
    }
    
    public int Version {
      get { return version_; }
    }
    #endregion
    
    #region Serialization
    /// <summary>
    /// The list is skipped when empty, but the three ints are written even when 0.
    /// CalcSerializedSize counts them the same way, so a change to one of the two needs the same
    /// change in the other.
    /// </summary>
    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      if (unitIds_ != null && unitIds_.Count > 0) {
        output.WriteInt32Array(1, unitIds_);
      }
      output.WriteInt32(2, pointid_);
      output.WriteInt32(3, slotIndex_);
      output.WriteInt32(4, version_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds each unit id's varint plus one tag byte per id, then the tag and varint of fields 2 to
    /// 4. Example: unitIds {5, 300}, pointid 1, slotIndex 0 and version 7 give (1 + 2) + 2 tag
    /// bytes + 2 + 2 + 2 = 11 bytes. A negative int32 is sign-extended and takes 10 bytes as a
    /// varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      int dataSize = 0;
      foreach (int element in UnitIdsList) {
        dataSize += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
      }
      size += dataSize;
      size += unitIds_.Count;
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, pointid_);
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, slotIndex_);
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, version_);
      return size;
    }
    #endregion
    
    #region Equality and printing
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares by value: the lists element by element in order, so {1, 2} and {2, 1} differ, then
    /// the three ints. The ReferenceEquals test skips the loop when both sides hold the same
    /// collection object.
    /// </summary>
    public override bool Equals(object obj) {
      PlaceClanWarSquadRequest other = obj as PlaceClanWarSquadRequest;
      if (other == null) {
        return false;
      }
      if (!object.ReferenceEquals(unitIds_, other.unitIds_)) {
        if (unitIds_.Count != other.unitIds_.Count) {
          return false;
        }
        for (int i = 0; i < unitIds_.Count; i++) {
          if (unitIds_[i] != other.unitIds_[i]) {
            return false;
          }
        }
      }
      if (pointid_ != other.pointid_) {
        return false;
      }
      if (slotIndex_ != other.slotIndex_) {
        return false;
      }
      if (version_ != other.version_) {
        return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<int>("unitIds", unitIds_, writer);
      PrintField("pointid", true, pointid_, writer);
      PrintField("slotIndex", true, slotIndex_, writer);
      PrintField("version", true, version_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
  #region Messages
  /// <summary>
  /// Request holding a list of nested EditedClanWarSquad messages as field 1 and a list of int ids
  /// as field 2, sent under extension number 605.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CompleteEditingClanWarMapRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<CompleteEditingClanWarMapRequest> {
    #region Extensions
    public const int CmdFieldNumber = 605;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.CompleteEditingClanWarMapRequest> Cmd;
    #endregion
    
    #region Fields
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Types.EditedClanWarSquad> placedSquads_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> removedSquads_;
    #endregion
    
    #region Constructors
    /// <summary>
    /// Both lists are wrapped, not copied, and a null list becomes the cached empty collection.
    /// There is no parameterless constructor, so the default instance is also built here.
    /// </summary>
    public CompleteEditingClanWarMapRequest(global::System.Collections.Generic.IList<Types.EditedClanWarSquad> _placedSquads, global::System.Collections.Generic.IList<int> _removedSquads) {
      placedSquads_ = _placedSquads != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<Types.EditedClanWarSquad>(_placedSquads) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Types.EditedClanWarSquad>();
      removedSquads_ = _removedSquads != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_removedSquads) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// Tag 10 is field 1, length-delimited, which is how each embedded EditedClanWarSquad arrives.
    /// Tags 16 and 18 are field 2, as a single varint or as a packed run.
    /// </summary>
    public CompleteEditingClanWarMapRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          case 10:
            // DefaultInstance is passed as the element prototype. Its Create override builds each
            // EditedClanWarSquad from the stream with the same extension registry.
            placedSquads_ = input.ReadMessageArray<Types.EditedClanWarSquad>(tag, Types.EditedClanWarSquad.DefaultInstance, extensionRegistry);
            break;
          case 16:
          case 18:
            removedSquads_ = input.ReadInt32Array(tag);
            break;
          default:
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      // Either list missing from the input is replaced here with the cached empty collection.
      if (placedSquads_ == null) {
        placedSquads_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Types.EditedClanWarSquad>();
      }
      if (removedSquads_ == null) {
        removedSquads_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    #region Lite runtime methods
    /// <summary>
    /// The casts select the list constructor. A bare pair of nulls would match both two-parameter
    /// constructors, and the call would be ambiguous.
    /// </summary>
    private static readonly CompleteEditingClanWarMapRequest defaultInstance = new CompleteEditingClanWarMapRequest((global::System.Collections.Generic.IList<Types.EditedClanWarSquad>)null, (global::System.Collections.Generic.IList<int>)null);
    static CompleteEditingClanWarMapRequest() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CompleteEditingClanWarMapRequest(input, extensionRegistry);
    }
    
    public static CompleteEditingClanWarMapRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CompleteEditingClanWarMapRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    #region Properties
    public bool PlacedSquadsNullOrEmpty {
      get { return placedSquads_.Count == 0; }
    }
    
    public global::System.Collections.ObjectModel.ReadOnlyCollection<Types.EditedClanWarSquad> PlacedSquadsList {
      get { return placedSquads_; }
    }
    
    public bool RemovedSquadsNullOrEmpty {
      get { return removedSquads_.Count == 0; }
    }
    
    public global::System.Collections.ObjectModel.ReadOnlyCollection<int> RemovedSquadsList {
      get { return removedSquads_; }
    }
    #endregion
    
    #region Serialization
    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Empty lists are omitted entirely, so a request with both lists empty serializes to zero
      // bytes.
      if (placedSquads_ != null && placedSquads_.Count > 0) {
        output.WriteMessageArray<Types.EditedClanWarSquad>(1, placedSquads_);
      }
      if (removedSquads_ != null && removedSquads_.Count > 0) {
        output.WriteInt32Array(2, removedSquads_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For each squad, ComputeMessageSize counts the field-1 tag, a length prefix and the squad's
    /// own bytes. removedSquads adds each varint plus one tag byte. Example: one squad (1, 2, 3) is
    /// 6 bytes inside and 8 with tag and length, and removedSquads {9} adds 2, for a total of 10.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (placedSquads_ != null) {
        foreach (Types.EditedClanWarSquad element in placedSquads_) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      int dataSize = 0;
      foreach (int element in RemovedSquadsList) {
        dataSize += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
      }
      size += dataSize;
      size += removedSquads_.Count;
      return size;
    }
    #endregion
    
    #region Equality and printing
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Same rule as the other Equals methods: an ordered element comparison, with squads compared
    /// through EditedClanWarSquad.Equals, which checks their three ints.
    /// </summary>
    public override bool Equals(object obj) {
      CompleteEditingClanWarMapRequest other = obj as CompleteEditingClanWarMapRequest;
      if (other == null) {
        return false;
      }
      if (!object.ReferenceEquals(placedSquads_, other.placedSquads_)) {
        if (placedSquads_.Count != other.placedSquads_.Count) {
          return false;
        }
        for (int i = 0; i < placedSquads_.Count; i++) {
          if (!placedSquads_[i].Equals(other.placedSquads_[i])) {
            return false;
          }
        }
      }
      if (!object.ReferenceEquals(removedSquads_, other.removedSquads_)) {
        if (removedSquads_.Count != other.removedSquads_.Count) {
          return false;
        }
        for (int i = 0; i < removedSquads_.Count; i++) {
          if (removedSquads_[i] != other.removedSquads_[i]) {
            return false;
          }
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<Types.EditedClanWarSquad>("placedSquads", placedSquads_, writer);
      PrintField<int>("removedSquads", removedSquads_, writer);
    }
    #endregion
    
    #region Nested types
    /// <summary>
    /// Holds message types used here only as elements of placedSquads.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One squad entry of an edit: three ints as fields 1 to 3, each written even when 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class EditedClanWarSquad : global::Google.ProtocolBuffers.GeneratedMessageLite<EditedClanWarSquad> {
        #region Fields
        private readonly int squadId_;
        private readonly int pointId_;
        private readonly int slotIndex_;
        #endregion
        
        #region Constructors
        private EditedClanWarSquad() {
        }
        
        public EditedClanWarSquad(int _squadId, int _pointId, int _slotIndex) {
          squadId_ = _squadId;
          pointId_ = _pointId;
          slotIndex_ = _slotIndex;
        }
        
        /// <summary>
        /// Tags 8, 16 and 24 are the varint forms of fields 1, 2 and 3. A field not sent stays 0,
        /// the same value DefaultInstance holds.
        /// </summary>
        public EditedClanWarSquad(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              case 0:
                throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              case 8:
                input.ReadInt32(out squadId_);
                break;
              case 16:
                input.ReadInt32(out pointId_);
                break;
              case 24:
                input.ReadInt32(out slotIndex_);
                break;
              default:
                if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
            }
          }
          input.CheckLastTagZero();
        }
        #endregion
        
        #region Lite runtime methods
        /// <summary>
        /// All-zero squad, which is also the prototype handed to ReadMessageArray above.
        /// </summary>
        private static readonly EditedClanWarSquad defaultInstance = new EditedClanWarSquad(0, 0, 0);
        static EditedClanWarSquad() {
          object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
        }
        
        public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new EditedClanWarSquad(input, extensionRegistry);
        }
        
        public static EditedClanWarSquad DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override EditedClanWarSquad DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        #endregion
        
        #region Properties
        public int SquadId {
          get { return squadId_; }
        }
        
        public int PointId {
          get { return pointId_; }
        }
        
        public int SlotIndex {
          get { return slotIndex_; }
        }
        #endregion
        
        #region Serialization
        public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, squadId_);
          output.WriteInt32(2, pointId_);
          output.WriteInt32(3, slotIndex_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each field costs one tag byte plus a 1- to 10-byte varint, so a squad takes 6 to 33
        /// bytes. Values 0 to 127 take one byte each, which gives the minimum of 6.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, squadId_);
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, pointId_);
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, slotIndex_);
          return size;
        }
        #endregion
        
        #region Equality and printing
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          EditedClanWarSquad other = obj as EditedClanWarSquad;
          if (other == null) {
            return false;
          }
          if (squadId_ != other.squadId_) {
            return false;
          }
          if (pointId_ != other.pointId_) {
            return false;
          }
          if (slotIndex_ != other.slotIndex_) {
            return false;
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("squadId", true, squadId_, writer);
          PrintField("pointId", true, pointId_, writer);
          PrintField("slotIndex", true, slotIndex_, writer);
        }
        #endregion
        
      }
      
    } // End of nested types
    #endregion
    
  }
  
  #endregion
  
  #region Messages
  /// <summary>
  /// Request with one int, version, as field 1, sent under extension number 606.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class LockClanWarMapRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<LockClanWarMapRequest> {
    #region Extensions
    public const int CmdFieldNumber = 606;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.LockClanWarMapRequest> Cmd;
    #endregion
    
    #region Fields
    private readonly int version_;
    #endregion
    
    #region Constructors
    private LockClanWarMapRequest() {
    }
    
    public LockClanWarMapRequest(int _version) {
      version_ = _version;
    }
    
    /// <summary>
    /// Only tag 8 (field 1 as a varint) is read. Other tags go to ParseUnknownField, or end parsing
    /// if they are end-group tags.
    /// </summary>
    public LockClanWarMapRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          case 8:
            input.ReadInt32(out version_);
            break;
          default:
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    #region Lite runtime methods
    private static readonly LockClanWarMapRequest defaultInstance = new LockClanWarMapRequest(0);
    static LockClanWarMapRequest() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new LockClanWarMapRequest(input, extensionRegistry);
    }
    
    public static LockClanWarMapRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override LockClanWarMapRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    #region Properties
    public int Version {
      get { return version_; }
    }
    #endregion
    
    #region Serialization
    /// <summary>
    /// Version is written even when 0, so every serialized instance is at least 2 bytes.
    /// </summary>
    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, version_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// One tag byte plus the varint: version 3 gives 2 bytes, 200 gives 3, and any negative value
    /// gives 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, version_);
      return size;
    }
    #endregion
    
    #region Equality and printing
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      LockClanWarMapRequest other = obj as LockClanWarMapRequest;
      if (other == null) {
        return false;
      }
      if (version_ != other.version_) {
        return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("version", true, version_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
  #region Messages
  /// <summary>
  /// Same field layout as LockClanWarMapRequest, one int version as field 1. Inside a BaseRequest,
  /// only the extension number 607 tells the two apart.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RemoveClanWarSquadRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<RemoveClanWarSquadRequest> {
    #region Extensions
    public const int CmdFieldNumber = 607;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.RemoveClanWarSquadRequest> Cmd;
    #endregion
    
    #region Fields
    private readonly int version_;
    #endregion
    
    #region Constructors
    private RemoveClanWarSquadRequest() {
    }
    
    public RemoveClanWarSquadRequest(int _version) {
      version_ = _version;
    }
    
    /// <summary>
    /// Reads field 1 from tag 8. Other tags follow the same rules as the other parsing constructors
    /// in this file.
    /// </summary>
    public RemoveClanWarSquadRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          case 8:
            input.ReadInt32(out version_);
            break;
          default:
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    #region Lite runtime methods
    private static readonly RemoveClanWarSquadRequest defaultInstance = new RemoveClanWarSquadRequest(0);
    static RemoveClanWarSquadRequest() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new RemoveClanWarSquadRequest(input, extensionRegistry);
    }
    
    public static RemoveClanWarSquadRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override RemoveClanWarSquadRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    #region Properties
    public int Version {
      get { return version_; }
    }
    #endregion
    
    #region Serialization
    /// <summary>
    /// Version is written even when 0, so the payload is never empty.
    /// </summary>
    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, version_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Size is 2 bytes for versions 0 to 127 and grows with the varint; negative versions take 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, version_);
      return size;
    }
    #endregion
    
    #region Equality and printing
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      RemoveClanWarSquadRequest other = obj as RemoveClanWarSquadRequest;
      if (other == null) {
        return false;
      }
      if (version_ != other.version_) {
        return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("version", true, version_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
  #region Messages
  /// <summary>
  /// Request with three ints (startTime, rewardId, awardedMemberId) as fields 1 to 3, sent under
  /// extension number 608.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GiveOutClanWarRewardRequest : global::Google.ProtocolBuffers.GeneratedMessageLite<GiveOutClanWarRewardRequest> {
    #region Extensions
    public const int CmdFieldNumber = 608;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.GiveOutClanWarRewardRequest> Cmd;
    #endregion
    
    #region Fields
    private readonly int startTime_;
    private readonly int rewardId_;
    private readonly int awardedMemberId_;
    #endregion
    
    #region Constructors
    private GiveOutClanWarRewardRequest() {
    }
    
    /// <summary>
    /// Stores the values as given, with no range checks, so 0 and negative values go to the wire
    /// unchanged.
    /// </summary>
    public GiveOutClanWarRewardRequest(int _startTime, int _rewardId, int _awardedMemberId) {
      startTime_ = _startTime;
      rewardId_ = _rewardId;
      awardedMemberId_ = _awardedMemberId;
    }
    
    /// <summary>
    /// Tags 8, 16 and 24 fill fields 1, 2 and 3. A field that is not sent stays 0, so a field sent
    /// as 0 and a field left out read back alike.
    /// </summary>
    public GiveOutClanWarRewardRequest(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          case 8:
            input.ReadInt32(out startTime_);
            break;
          case 16:
            input.ReadInt32(out rewardId_);
            break;
          case 24:
            input.ReadInt32(out awardedMemberId_);
            break;
          default:
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
        }
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    #region Lite runtime methods
    private static readonly GiveOutClanWarRewardRequest defaultInstance = new GiveOutClanWarRewardRequest(0, 0, 0);
    static GiveOutClanWarRewardRequest() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWarsRequests.Descriptor, null);
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new GiveOutClanWarRewardRequest(input, extensionRegistry);
    }
    
    public static GiveOutClanWarRewardRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override GiveOutClanWarRewardRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    #endregion
    
    #region Properties
    public int StartTime {
      get { return startTime_; }
    }
    
    public int RewardId {
      get { return rewardId_; }
    }
    
    public int AwardedMemberId {
      get { return awardedMemberId_; }
    }
    #endregion
    
    #region Serialization
    /// <summary>
    /// All three ints are written unconditionally, in field order, matching the sizes
    /// CalcSerializedSize counts.
    /// </summary>
    public override void WriteTo(global::Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, startTime_);
      output.WriteInt32(2, rewardId_);
      output.WriteInt32(3, awardedMemberId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: startTime 1000, rewardId 5 and awardedMemberId 42 give (1 + 2) + (1 + 1) + (1 + 1)
    /// = 7 bytes, since 1000 needs a two-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, startTime_);
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, rewardId_);
      size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, awardedMemberId_);
      return size;
    }
    #endregion
    
    #region Equality and printing
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Only the three ints are compared, so two instances parsed from inputs that differ only in
    /// unknown fields compare equal.
    /// </summary>
    public override bool Equals(object obj) {
      GiveOutClanWarRewardRequest other = obj as GiveOutClanWarRewardRequest;
      if (other == null) {
        return false;
      }
      if (startTime_ != other.startTime_) {
        return false;
      }
      if (rewardId_ != other.rewardId_) {
        return false;
      }
      if (awardedMemberId_ != other.awardedMemberId_) {
        return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("startTime", true, startTime_, writer);
      PrintField("rewardId", true, rewardId_, writer);
      PrintField("awardedMemberId", true, awardedMemberId_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
}
}
