/*
 * Defines immutable protocol-buffer lite messages: a random-event reply, its follow-up update, and
 * a nested room-state message. Each type is built either from field values or by a constructor
 * that reads tags from an ICodedInputStream until the input ends or an end-group tag appears; it
 * stores known fields and passes any other tag to ParseUnknownField. WriteTo always emits scalar
 * fields, but emits repeated fields only when they are non-empty, and CalcSerializedSize predicts
 * the byte count. Each static constructor builds a shared all-default instance and reads
 * LocationResponses.Descriptor.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Reply with an id, a random event id, an accepted flag, a list of room ids (field 4) and a list
  /// of Reward messages (field 7); every field is readonly once construction ends.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RandomEventResponse : pb::GeneratedMessageLite<RandomEventResponse> {
    /// <summary>
    /// Sets both lists to the library's cached empty collections, so the Count checks below do not
    /// meet null.
    /// </summary>
    private RandomEventResponse() {
      roomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      resolveRewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    public RandomEventResponse(
      int _id,
      int _randomEventId,
      bool _accepted,
      scg::IList<int> _roomIds,
      scg::IList<global::Sh.Settings.Reward> _resolveRewards) {
      id_ = _id;
      randomEventId_ = _randomEventId;
      accepted_ = _accepted;
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes the caller
      // makes to _roomIds show through; null becomes the cached empty collection.
      roomIds_ = _roomIds != null ? new sco::ReadOnlyCollection<int>(_roomIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      resolveRewards_ = _resolveRewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_resolveRewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }

    public RandomEventResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Each tag is the field number shifted left three bits, ORed with the wire type. For
      // example, 8 is 1<<3|0 (field 1, varint), 34 is 4<<3|2 (field 4, length-delimited) and 58 is
      // 7<<3|2.
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // ReadTag can yield 0, which is not a legal tag, so the input is rejected.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is nested as a group; the constructor
            // returns at once, so the steps after the loop do not run on this path.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();

              
              return;
            }
            // Tags for fields this type does not declare go to ParseUnknownField instead of
            // failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 16: {
            input.ReadInt32(out randomEventId_);
            break;
          }
          case 24: {
            input.ReadBool(out accepted_);
            break;
          }
          // Field 4 is accepted both packed (wire type 2, tag 34) and unpacked (wire type 0, tag
          // 32); each occurrence assigns roomIds_, so a later run of field 4 replaces what an
          // earlier one read.
          case 34:
          case 32: {
            roomIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 58: {
            // Reward.DefaultInstance serves as the prototype from which each embedded Reward is
            // parsed.
            resolveRewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Fields absent from the input are still null here and become the cached empty collections.
      if(roomIds_ == null) {
        roomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if(resolveRewards_ == null) {
        resolveRewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }
    private static readonly RandomEventResponse defaultInstance;
    /// <summary>
    /// Runs once per type; the default instance has zeros, false and two empty lists.
    /// </summary>
    static RandomEventResponse() {
      defaultInstance = new RandomEventResponse(0, 0, false, null, null);
      // The comparison result is discarded; only reading LocationResponses.Descriptor matters,
      // which makes that type initialize before this one is used.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    #region Create
    /// <summary>
    /// Lets code that holds any instance, such as DefaultInstance, parse a new message from a
    /// stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RandomEventResponse(input, extensionRegistry);
    }
    public static RandomEventResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    public override RandomEventResponse DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    /// <summary>
    /// Cmd is the extension of BaseResponse that carries this message under field number 227.
    /// </summary>
    public const int CmdFieldNumber = 227;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.RandomEventResponse> Cmd;
    public int Id {
      get { return id_; }
    }
    public int RandomEventId {
      get { return randomEventId_; }
    }
    public bool Accepted {
      get { return accepted_; }
    }
    /// <summary>
    /// Checks only Count; a list that holds elements gives false.
    /// </summary>
    public bool RoomIdsNullOrEmpty {
      get { return roomIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> RoomIdsList {
      get { return roomIds_; }
    }
    public bool ResolveRewardsNullOrEmpty {
      get { return resolveRewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> ResolveRewardsList {
      get { return resolveRewards_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Fields 1 to 3 are written even when they are 0 or false, so the default instance still
      // produces bytes.
      output.WriteInt32(1, id_);
      output.WriteInt32(2, randomEventId_);
      output.WriteBool(3, accepted_);
      // Empty lists write nothing, so an empty list and an absent field look the same on the wire.
      if (roomIds_ != null && roomIds_.Count > 0) {
        output.WriteInt32Array(4, roomIds_);
      }
      if (resolveRewards_ != null && resolveRewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(7, resolveRewards_);
      }
    }
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Sums tag and value sizes in the order WriteTo writes them. Example: id 1, randomEventId 0,
    /// accepted false and roomIds [5, 300] with no rewards give 2+2+2, plus 1+2 for the varints,
    /// plus 2 tag bytes, which is 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, randomEventId_);
      size += pb::CodedOutputStream.ComputeBoolSize(3, accepted_);
      {
        int dataSize = 0;
        foreach (int element in RoomIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one byte per element for a field-4 tag, so the list is counted as unpacked: one tag
        // per element, and tag 32 fits in one byte.
        size += roomIds_.Count;
      }
      if (resolveRewards_ != null) {
        foreach (global::Sh.Settings.Reward element in resolveRewards_) {
          // ComputeMessageSize counts the tag, the length prefix and the Reward's own body.
          size += pb::CodedOutputStream.ComputeMessageSize(7, element);
        }
      }
      return size;
    }
    /// <summary>
    /// Returns the same value for every instance, which stays consistent with the field-by-field
    /// Equals below.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      RandomEventResponse other = obj as RandomEventResponse;
      if (other == null) {return false;}
      if (id_ != other.id_) return false;
      if (randomEventId_ != other.randomEventId_) return false;
      if (accepted_ != other.accepted_) return false;
      // The same collection reference counts as equal without a loop; otherwise the lists must
      // match in length and in element order.
      if(roomIds_ != other.roomIds_) {
        if(roomIds_.Count != other.roomIds_.Count) { return false; }
        for(int ix=0; ix < roomIds_.Count; ix++) {
          if(roomIds_[ix] != other.roomIds_[ix]) return false;
        }
      }
      if(resolveRewards_ != other.resolveRewards_) {
        if(resolveRewards_.Count != other.resolveRewards_.Count) { return false; }
        for(int ix=0; ix < resolveRewards_.Count; ix++) {
          // Rewards are compared with their own Equals, in position order.
          if(!resolveRewards_[ix].Equals(other.resolveRewards_[ix])) return false;
        }
      }
      return true;
    }
    /// <summary>
    /// The true argument marks each scalar as present when printing, so zero values are printed
    /// too.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("randomEventId", true, randomEventId_, writer);
      PrintField("accepted", true, accepted_, writer);
      PrintField("roomIds", roomIds_, writer);
      PrintField("resolveRewards", resolveRewards_, writer);
    }
    #endregion
    
    private readonly int id_;
    private readonly int randomEventId_;
    private readonly bool accepted_;
    private readonly sco::ReadOnlyCollection<int> roomIds_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> resolveRewards_;
  }
  
  /// <summary>
  /// Update carrying an id (field 1) and a list of room ids (field 2); its parsing and writing
  /// follow the same scheme as RandomEventResponse.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RandomEventUpdateResponse : pb::GeneratedMessageLite<RandomEventUpdateResponse> {
    private RandomEventUpdateResponse() {
      roomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }

    public RandomEventUpdateResponse(
      int _id,
      scg::IList<int> _roomIds) {
      id_ = _id;
      // A null list becomes the cached empty collection; a non-null one is wrapped, not copied.
      roomIds_ = _roomIds != null ? new sco::ReadOnlyCollection<int>(_roomIds) : pb::ReadOnlyCollectionsCache.Get<int>();
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint. Tags 16 and 18 are field 2 unpacked and packed, and a later
    /// occurrence replaces an earlier list.
    /// </summary>
    public RandomEventUpdateResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out id_);
            break;
          }
          case 18:
          case 16: {
            roomIds_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }

      // A list never seen in the input becomes the cached empty collection.
      if(roomIds_ == null) {
        roomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    private static readonly RandomEventUpdateResponse defaultInstance;
    static RandomEventUpdateResponse() {
      defaultInstance = new RandomEventUpdateResponse(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    #region Create
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RandomEventUpdateResponse(input, extensionRegistry);
    }
    public static RandomEventUpdateResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    public override RandomEventUpdateResponse DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    /// <summary>
    /// Cmd is the BaseResponse extension that carries this message under field number 228.
    /// </summary>
    public const int CmdFieldNumber = 228;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.RandomEventUpdateResponse> Cmd;
    public int Id {
      get { return id_; }
    }
    public bool RoomIdsNullOrEmpty {
      get { return roomIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> RoomIdsList {
      get { return roomIds_; }
    }
    /// <summary>
    /// Field 1 is always written; field 2 is written only when the list has elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (roomIds_ != null && roomIds_.Count > 0) {
        output.WriteInt32Array(2, roomIds_);
      }
    }
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Example: id 3 and roomIds [1, 2] give 2 for field 1, plus 1+1 for the values, plus 2 tag
    /// bytes, which is 6.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      {
        int dataSize = 0;
        foreach (int element in RoomIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += roomIds_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      RandomEventUpdateResponse other = obj as RandomEventUpdateResponse;
      if (other == null) {return false;}
      if (id_ != other.id_) return false;
      // Lists compare equal when they are the same reference or hold the same ints in the same
      // order.
      if(roomIds_ != other.roomIds_) {
        if(roomIds_.Count != other.roomIds_.Count) { return false; }
        for(int ix=0; ix < roomIds_.Count; ix++) {
          if(roomIds_[ix] != other.roomIds_[ix]) return false;
        }
      }
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("roomIds", roomIds_, writer);
    }
    #endregion
    
    private readonly int id_;
    private readonly sco::ReadOnlyCollection<int> roomIds_;
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Message holding a single room id as field 1; nothing in this document builds or reads it
      /// except its own members.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RoomState : pb::GeneratedMessageLite<RoomState> {
        private RoomState() {}

        public RoomState(
          int _roomId) {
          roomId_ = _roomId;
        }

        /// <summary>
        /// Only tag 8 (field 1, varint) is stored; any other tag except 0 or an end-group tag goes
        /// to ParseUnknownField.
        /// </summary>
        public RoomState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out roomId_);
                break;
              }
            }
          }

          input.CheckLastTagZero();
        }
        private static readonly RoomState defaultInstance;
        static RoomState() {
          // The default instance has room id 0.
          defaultInstance = new RoomState(0);
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        #region Create
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new RoomState(input, extensionRegistry);
        }
        public static RoomState DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        public override RoomState DefaultInstanceForType {
          get {
            return DefaultInstance;
          }
        }
        public int RoomId {
          get { return roomId_; }
        }
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          // The room id is written even when it is 0.
          output.WriteInt32(1, roomId_);
        }
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        /// <summary>
        /// Tag byte plus varint. Example: roomId 150 gives 1 + 2 = 3.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
          return size;
        }
        /// <summary>
        /// Constant for every instance, matching the single-field Equals.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }
        public override bool Equals(object obj) {
          RoomState other = obj as RoomState;
          if (other == null) {return false;}
          if (roomId_ != other.roomId_) return false;
          return true;
        }
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("roomId", true, roomId_, writer);
        }
        #endregion
        
        private readonly int roomId_;
      }
      
    }
    #endregion
    
  }
  #endregion
  
}
