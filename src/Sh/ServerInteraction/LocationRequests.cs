/*
 * Defines ApplyEditorChangesRequest as an immutable protocol-buffer-lite message. It carries three
 * lists: room entries, room-to-worker assignments, and a timeline of editor actions. Each timeline
 * action holds an order number and an optional StackAction and UnstackAction, and those in turn
 * hold RoomInfo records. Every type sets its readonly fields either from constructor arguments or
 * while parsing an ICodedInputStream tag by tag. Each type writes itself with WriteTo, computes
 * its size with CalcSerializedSize, and compares by value. A shared DefaultInstance is built in
 * each static constructor and is passed as the prototype when nested messages are read.
 */
using pb = global::Google.ProtocolBuffers;

namespace   Sh.ServerInteraction {

  #region Messages

  	/// <summary>
	///Client request the server to apply a list of editor actions on rooms
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public sealed class ApplyEditorChangesRequest :
        pb::GeneratedMessageLite<ApplyEditorChangesRequest> {

		
	  #region Nested classes

    /// <summary>
    /// Container for the nested message classes the request is built from. None of them exposes a
    /// setter, so every instance keeps the values it was constructed or parsed with.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      #region Nested classes 
      /// <summary>
      /// Pairs one room id (field 1) with an ordered list of worker ids (field 2).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RoomToWorkers :
          pb::GeneratedMessageLite<RoomToWorkers> {
        
        #region Constructors

        private RoomToWorkers() : base() {
		
          // Starts with the shared empty collection rather than null, so the count-based members
          // below can be used without null checks.
          workerIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
        }

        /// <summary>
        /// ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
        /// list show through this message. A null list becomes the cached empty collection.
        /// </summary>
        public RoomToWorkers(int _roomId, global::System.Collections.Generic.IList<int> _workerIds) {
          roomId_ = _roomId;
          
          workerIds_ =  (_workerIds != null)
              ? new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_workerIds)
              : pb::ReadOnlyCollectionsCache.Get<int>();
        }

        /// <summary>
        /// Reads tags until ReadTag reports the end of input. A tag is (field number &lt;&lt; 3) |
        /// wire type, so each case value below names both a field and its encoding.
        /// </summary>
        public RoomToWorkers(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
              // Tag 0 can never encode a real field, so the stream is rejected rather than looping
              // on it.
              case 0: {
                throw pb::InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                // An end-group tag ends this message when it is embedded as a group. Returning
                // here skips the empty-list substitution after the loop.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }

                // Tags this class doesn't recognise go to the base class's ParseUnknownField, so
                // the loop can continue to later fields.
                ParseUnknownField(input, extensionRegistry, tag );
                break;
              }

              // Tag 8 is field 1 with wire type 0 (varint), which is the room id. If the field
              // appears more than once, the later value overwrites the earlier one.
              case 8: {
				input.ReadInt32(out roomId_);

                break;
              }
              // Field 2 is accepted in two forms: tag 16 (2 << 3 | 0) as a single varint, and tag
              // 18 (2 << 3 | 2) as a length-delimited block. The tag is passed on so the read can
              // tell the two apart.
              case 16:
              case 18: {
                workerIds_ = input.ReadInt32Array(tag);
                break;
              }

            }

          }
		  // If field 2 never appeared, the list is still null here and is replaced with the cached
		  // empty collection.
		  if (workerIds_ == null) workerIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          // Runs after the loop ends normally, as the same check the end-group branch makes before
          // returning.
          input.CheckLastTagZero();
        }

        #endregion

        #region Default Instance

        /// <summary>
        /// Builds the shared default, with room 0 and no workers. The comparison's result is
        /// discarded; evaluating it reads LocationRequests.Descriptor, which runs that type's
        /// static initialisation if it hasn't run yet.
        /// </summary>
        static RoomToWorkers() {
          defaultInstance = new RoomToWorkers(0, null);
          object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
        }

        #endregion
        
        /// <summary>
        /// Factory override that runs the parsing constructor. It lets an existing instance, such
        /// as DefaultInstance, serve as the prototype for reading new ones.
        /// </summary>
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
           return new RoomToWorkers(input, extensionRegistry);
        }

        /// <summary>
        /// One shared instance per type. It is never modified, so handing the same object to every
        /// caller is harmless.
        /// </summary>
        private static readonly RoomToWorkers defaultInstance;
        public static RoomToWorkers DefaultInstance {
          get { return defaultInstance; }
        }

        public override RoomToWorkers DefaultInstanceForType {
          get { return DefaultInstance; }
        }


        #region Fields
        #region roomId

        private readonly int roomId_;
        public int RoomId {
          get { return roomId_; }
        }
        
		#endregion
        #region workerIds

        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> workerIds_;
        /// <summary>
        /// Despite the name, this only tests Count. It relies on the list having been set to a
        /// collection rather than left null.
        /// </summary>
        public bool WorkerIdsNullOrEmpty {
          get { return workerIds_.Count == 0; }
        }

        public global::System.Collections.ObjectModel.ReadOnlyCollection<int> WorkerIdsList {
          get { return workerIds_; }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The room id is written even when it is 0. The worker list is written only when it has
        /// elements, so an empty list costs no bytes.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, roomId_);
          if (workerIds_ != null && workerIds_.Count > 0) {
            output.WriteInt32Array(
                2, workerIds_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Sums the tagged room id, each worker id's varint size, and one tag byte per worker. For
        /// room 7 and workers [5, 300], that is 2 + (1 + 2) + 2 = 7 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
          {
            int dataSize = 0;
            foreach (int element in WorkerIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * workerIds_.Count;
          }
          return size;
        }
        /// <summary>
        /// Every instance returns 0, which is consistent with Equals because equal objects share a
        /// hash. In hashed collections, every lookup then falls through to Equals.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Identical list references skip the element loop. Otherwise the counts must match and
        /// elements are compared in order, so workers [1, 2] and [2, 1] are not equal.
        /// </summary>
        public override bool Equals(object obj) {
          RoomToWorkers other = obj as RoomToWorkers;
          if (other == null) {
            return false;
          }
          if (roomId_!=other.roomId_) return false;
          if (workerIds_!=other.workerIds_) {
            if (workerIds_.Count != other.workerIds_.Count) return false;
            for (int i = 0; i < workerIds_.Count; i++) {
              if (!workerIds_[i].Equals(other.workerIds_[i])) return false;
            }
          }
          return true;
        }
        
		/// <summary>
		/// Passing true prints the room id even when it is 0. The list overload prints the worker
		/// ids as a repeated field.
		/// </summary>
		public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("roomId", true, roomId_, writer);
            PrintField("workerIds", workerIds_, writer);
        }
        #endregion
      }

      /// <summary>
      /// One step of the actions timeline: an order number (field 1), an optional stack action
      /// (field 2) and an optional unstack action (field 3). Nothing here requires exactly one of
      /// the two actions to be set.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class EditorAction :
          pb::GeneratedMessageLite<EditorAction> {
        
        #region Constructors

        private EditorAction() : base() {
		}

        /// <summary>
        /// Passing null for either action leaves it absent. HasStack and HasUnstack then report
        /// false.
        /// </summary>
        public EditorAction(int _order, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction _stack, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction _unstack) {
          order_ = _order;
          stack_ = _stack;
          unstack_ = _unstack;
        }

        public EditorAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

                ParseUnknownField(input, extensionRegistry, tag );
                break;
              }

              // Tag 8 is field 1 as a varint, which is the order number.
              case 8: {
				input.ReadInt32(out order_);

                break;
              }
              // Tag 18 is field 2, length-delimited. The embedded bytes are parsed using
              // StackAction.DefaultInstance as the prototype.
              case 18: {
                 stack_ = input.ReadMessage<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction>(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction.DefaultInstance, extensionRegistry);

                break;
              }
              // Tag 26 (3 << 3 | 2) is field 3, length-delimited, and holds the unstack action.
              case 26: {
                 unstack_ = input.ReadMessage<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction>(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction.DefaultInstance, extensionRegistry);

                break;
              }

            }

          }
          input.CheckLastTagZero();
        }

        #endregion

        #region Default Instance

        /// <summary>
        /// The default has order 0 and neither action set.
        /// </summary>
        static EditorAction() {
          defaultInstance = new EditorAction(0, null, null);
          object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
        }

        #endregion
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
           return new EditorAction(input, extensionRegistry);
        }

        private static readonly EditorAction defaultInstance;
        public static EditorAction DefaultInstance {
          get { return defaultInstance; }
        }

        public override EditorAction DefaultInstanceForType {
          get { return DefaultInstance; }
        }


        #region Fields
        #region order

        private readonly int order_;
        public int Order {
          get { return order_; }
        }
        
		#endregion
        #region stack

        private readonly global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction stack_;
        /// <summary>
        /// Message fields signal presence through null. Integer fields have no such flag, so an
        /// order of 0 cannot be told apart from an unset one.
        /// </summary>
        public bool HasStack {
          get { return stack_ != null; }
        }
        public global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.StackAction Stack {
          get { return stack_; }
        }
		#endregion
        #region unstack

        private readonly global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction unstack_;
        public bool HasUnstack {
          get { return unstack_ != null; }
        }
        public global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.UnstackAction Unstack {
          get { return unstack_; }
        }
		#endregion

        #endregion

        #region Methods

        /// <summary>
        /// The order is always written. Each action is written only when present, so a missing
        /// action adds nothing to the output.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, order_);
          if (stack_ != null) {
             output.WriteMessage(2, stack_);
          }
          if (unstack_ != null) {
             output.WriteMessage(3, unstack_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Adds the tagged order plus each present action's tag, length prefix and body. With order
        /// 3 and a 9-byte stack action, the total is 2 + (1 + 1 + 9) = 13 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, order_);
          if (stack_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, stack_);
          }
          if (unstack_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, unstack_);
          }
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// A null action on one side and a set action on the other returns false. When this side's
        /// action is set, StackAction.Equals or UnstackAction.Equals does the comparison, and its
        /// as-cast turns a null argument into false.
        /// </summary>
        public override bool Equals(object obj) {
          EditorAction other = obj as EditorAction;
          if (other == null) {
            return false;
          }
          if (order_!=other.order_) return false;
          if ((stack_ == null && other.stack_ != null) || (stack_ != null && !stack_.Equals(other.stack_))) return false;
          if ((unstack_ == null && other.unstack_ != null) || (unstack_ != null && !unstack_.Equals(other.unstack_))) return false;
          return true;
        }
        
		/// <summary>
		/// The middle argument tells PrintField whether each action is present.
		/// </summary>
		public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("order", true, order_, writer);
            PrintField("stack", stack_ != null, stack_, writer);
            PrintField("unstack", unstack_ != null, unstack_, writer);
        }
        #endregion
      }
      /// <summary>
      /// Holds a list of source RoomInfo entries (field 1) and a single result RoomInfo (field 2).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class StackAction :
          pb::GeneratedMessageLite<StackAction> {
        
        #region Constructors

        private StackAction() : base() {
		
          sourceRooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
        }

        /// <summary>
        /// A null source list becomes the cached empty collection. A null result room simply stays
        /// null.
        /// </summary>
        public StackAction(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo _resultRoom, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> _sourceRooms) {
          
          sourceRooms_ =  (_sourceRooms != null)
              ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(_sourceRooms)
              : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
          resultRoom_ = _resultRoom;
        }

        public StackAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

                ParseUnknownField(input, extensionRegistry, tag );
                break;
              }

              // Tag 10 is field 1, length-delimited, holding the source rooms. The list read here
              // replaces whatever list the field held before.
              case 10: {
                sourceRooms_ = input.ReadMessageArray<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(tag, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo.DefaultInstance, extensionRegistry);
                break;
              }
              // Tag 18 is field 2, holding the result room, parsed with RoomInfo.DefaultInstance
              // as the prototype.
              case 18: {
                 resultRoom_ = input.ReadMessage<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo.DefaultInstance, extensionRegistry);

                break;
              }

            }

          }
		  // Substitutes the empty collection when no source rooms were read.
		  if (sourceRooms_ == null) sourceRooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
          input.CheckLastTagZero();
        }

        #endregion

        #region Default Instance

        static StackAction() {
          // Both public two-argument constructors take reference types, so an uncast null would be
          // ambiguous. The cast selects the RoomInfo overload.
          defaultInstance = new StackAction((global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo) null, null);
          object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
        }

        #endregion
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
           return new StackAction(input, extensionRegistry);
        }

        private static readonly StackAction defaultInstance;
        public static StackAction DefaultInstance {
          get { return defaultInstance; }
        }

        public override StackAction DefaultInstanceForType {
          get { return DefaultInstance; }
        }


        #region Fields
        #region source_rooms

        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> sourceRooms_;
        /// <summary>
        /// Tests Count only and relies on the list being non-null.
        /// </summary>
        public bool SourceRoomsNullOrEmpty {
          get { return sourceRooms_.Count == 0; }
        }

        public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> SourceRoomsList {
          get { return sourceRooms_; }
        }
        #endregion
        #region result_room

        /// <summary>
        /// Unlike the actions on EditorAction, the result room has no Has property, so callers test
        /// ResultRoom against null.
        /// </summary>
        private readonly global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo resultRoom_;

        public global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo ResultRoom {
          get { return resultRoom_; }
        }
		#endregion

        #endregion

        #region Methods

        /// <summary>
        /// Source rooms are written before the result room, in field-number order. An empty source
        /// list and a null result room both write nothing.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (sourceRooms_ != null && sourceRooms_.Count > 0) {
            output.WriteMessageArray(
                1, sourceRooms_);
          }
          if (resultRoom_ != null) {
             output.WriteMessage(2, resultRoom_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Each source room adds its own tag, length prefix and body. For two 9-byte rooms, that is
        /// 2 × (1 + 1 + 9) = 22 bytes before the result room.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          foreach (global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo element in SourceRoomsList) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, element);
          }
          if (resultRoom_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, resultRoom_);
          }
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// The source lists are compared by count and then in order. The result rooms must both be
        /// null or be equal by RoomInfo.Equals.
        /// </summary>
        public override bool Equals(object obj) {
          StackAction other = obj as StackAction;
          if (other == null) {
            return false;
          }
          if (sourceRooms_!=other.sourceRooms_) {
            if (sourceRooms_.Count != other.sourceRooms_.Count) return false;
            for (int i = 0; i < sourceRooms_.Count; i++) {
              if (!sourceRooms_[i].Equals(other.sourceRooms_[i])) return false;
            }
          }
          if ((resultRoom_ == null && other.resultRoom_ != null) || (resultRoom_ != null && !resultRoom_.Equals(other.resultRoom_))) return false;
          return true;
        }
        
		/// <summary>
		/// The result room is printed with presence always true, whether or not it is set.
		/// </summary>
		public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("sourceRooms", sourceRooms_, writer);
            PrintField("resultRoom", true, resultRoom_, writer);
        }
        #endregion
      }
      /// <summary>
      /// The reverse shape of StackAction: one source RoomInfo (field 1) and a list of result
      /// RoomInfo entries (field 2).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class UnstackAction :
          pb::GeneratedMessageLite<UnstackAction> {
        
        #region Constructors

        private UnstackAction() : base() {
		
          resultRooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
        }

        /// <summary>
        /// A null source room stays null. A null result list becomes the cached empty collection.
        /// </summary>
        public UnstackAction(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo _sourceRoom, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> _resultRooms) {
          sourceRoom_ = _sourceRoom;
          
          resultRooms_ =  (_resultRooms != null)
              ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(_resultRooms)
              : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
        }

        public UnstackAction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

                ParseUnknownField(input, extensionRegistry, tag );
                break;
              }

              // Tag 10 is field 1, holding the single source room.
              case 10: {
                 sourceRoom_ = input.ReadMessage<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo.DefaultInstance, extensionRegistry);

                break;
              }
              // Tag 18 is field 2, holding the result rooms. The list read here replaces the
              // previous value.
              case 18: {
                resultRooms_ = input.ReadMessageArray<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>(tag, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo.DefaultInstance, extensionRegistry);
                break;
              }

            }

          }
		  // Substitutes the empty collection when no result rooms were read.
		  if (resultRooms_ == null) resultRooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo>();
          input.CheckLastTagZero();
        }

        #endregion

        #region Default Instance

        static UnstackAction() {
          // As in StackAction, the cast resolves the ambiguity between the two-argument
          // constructors.
          defaultInstance = new UnstackAction((global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo) null, null);
          object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
        }

        #endregion
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
           return new UnstackAction(input, extensionRegistry);
        }

        private static readonly UnstackAction defaultInstance;
        public static UnstackAction DefaultInstance {
          get { return defaultInstance; }
        }

        public override UnstackAction DefaultInstanceForType {
          get { return DefaultInstance; }
        }


        #region Fields
        #region source_room

        private readonly global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo sourceRoom_;

        public global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo SourceRoom {
          get { return sourceRoom_; }
        }
		#endregion
        #region result_rooms

        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> resultRooms_;
        /// <summary>
        /// Tests Count only and relies on the list being non-null.
        /// </summary>
        public bool ResultRoomsNullOrEmpty {
          get { return resultRooms_.Count == 0; }
        }

        public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo> ResultRoomsList {
          get { return resultRooms_; }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Writes the source room first when it is set, then the result rooms when there are any.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (sourceRoom_ != null) {
             output.WriteMessage(1, sourceRoom_);
          }
          if (resultRooms_ != null && resultRooms_.Count > 0) {
            output.WriteMessageArray(
                2, resultRooms_);
          }
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Same arithmetic as StackAction: each message is counted as tag plus length prefix plus
        /// body.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (sourceRoom_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, sourceRoom_);
          }
          foreach (global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomInfo element in ResultRoomsList) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, element);
          }
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// The source rooms must both be null or be equal. The result lists are compared by count
        /// and then in order.
        /// </summary>
        public override bool Equals(object obj) {
          UnstackAction other = obj as UnstackAction;
          if (other == null) {
            return false;
          }
          if ((sourceRoom_ == null && other.sourceRoom_ != null) || (sourceRoom_ != null && !sourceRoom_.Equals(other.sourceRoom_))) return false;
          if (resultRooms_!=other.resultRooms_) {
            if (resultRooms_.Count != other.resultRooms_.Count) return false;
            for (int i = 0; i < resultRooms_.Count; i++) {
              if (!resultRooms_[i].Equals(other.resultRooms_[i])) return false;
            }
          }
          return true;
        }
        
		public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("sourceRoom", true, sourceRoom_, writer);
            PrintField("resultRooms", resultRooms_, writer);
        }
        #endregion
      }
      /// <summary>
      /// Four int32 fields: room id, article id, grade and stack size, numbered 1 to 4.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RoomInfo :
          pb::GeneratedMessageLite<RoomInfo> {
        
        #region Constructors

        private RoomInfo() : base() {
		}

        /// <summary>
        /// Values are stored as given. There is no presence flag, so 0 is indistinguishable from
        /// unset.
        /// </summary>
        public RoomInfo(int _roomId, int _articleId, int _grade, int _stackSize) {
          roomId_ = _roomId;
          articleId_ = _articleId;
          grade_ = _grade;
          stackSize_ = _stackSize;
        }

        /// <summary>
        /// Same tag loop as the other messages, except that there are no lists, so nothing needs
        /// substituting after it.
        /// </summary>
        public RoomInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

                ParseUnknownField(input, extensionRegistry, tag );
                break;
              }

              // Tags 8, 16, 24 and 32 are fields 1 to 4 as varints ((n << 3) | 0). A repeated
              // field keeps its last value.
              case 8: {
				input.ReadInt32(out roomId_);

                break;
              }
              case 16: {
				input.ReadInt32(out articleId_);

                break;
              }
              case 24: {
				input.ReadInt32(out grade_);

                break;
              }
              case 32: {
				input.ReadInt32(out stackSize_);

                break;
              }

            }

          }
          input.CheckLastTagZero();
        }

        #endregion

        #region Default Instance

        static RoomInfo() {
          // The default has all four fields set to 0.
          defaultInstance = new RoomInfo(0, 0, 0, 0);
          object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
        }

        #endregion
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
           return new RoomInfo(input, extensionRegistry);
        }

        private static readonly RoomInfo defaultInstance;
        public static RoomInfo DefaultInstance {
          get { return defaultInstance; }
        }

        public override RoomInfo DefaultInstanceForType {
          get { return DefaultInstance; }
        }


        #region Fields
        #region room_id

        private readonly int roomId_;
        public int RoomId {
          get { return roomId_; }
        }
        
		#endregion
        #region article_id

        private readonly int articleId_;
        public int ArticleId {
          get { return articleId_; }
        }
        
		#endregion
        #region grade

        private readonly int grade_;
        public int Grade {
          get { return grade_; }
        }
        
		#endregion
        #region stack_size

        private readonly int stackSize_;
        public int StackSize {
          get { return stackSize_; }
        }
        
		#endregion

        #endregion

        #region Methods

        /// <summary>
        /// All four fields are written unconditionally, in field order, even when they are 0.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, roomId_);
          output.WriteInt32(2, articleId_);
          output.WriteInt32(3, grade_);
          output.WriteInt32(4, stackSize_);
        }

        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        /// <summary>
        /// Each field costs one tag byte plus its varint. For room 12, article 300, grade 1 and
        /// stack size 0, that is 2 + 3 + 2 + 2 = 9 bytes; a negative int32 becomes a 10-byte
        /// varint, so 11 bytes for that field.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, articleId_);
          size += pb::CodedOutputStream.ComputeInt32Size(3, grade_);
          size += pb::CodedOutputStream.ComputeInt32Size(4, stackSize_);
          return size;
        }
        /// <summary>
        /// Returns the same constant as the other messages, so RoomInfo keys all share one hash
        /// bucket.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }

        /// <summary>
        /// Equal only when all four integers match; the order of the checks does not change the
        /// result.
        /// </summary>
        public override bool Equals(object obj) {
          RoomInfo other = obj as RoomInfo;
          if (other == null) {
            return false;
          }
          if (roomId_!=other.roomId_) return false;
          if (articleId_!=other.articleId_) return false;
          if (grade_!=other.grade_) return false;
          if (stackSize_!=other.stackSize_) return false;
          return true;
        }
        
		public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("roomId", true, roomId_, writer);
            PrintField("articleId", true, articleId_, writer);
            PrintField("grade", true, grade_, writer);
            PrintField("stackSize", true, stackSize_, writer);
        }
        #endregion
      }
      #endregion
    }
    #endregion
    #region Constructors

    /// <summary>
    /// Each list is wrapped without copying. Any null argument becomes that type's cached empty
    /// collection, which is how the default instance ends up with three empty lists.
    /// </summary>
    public ApplyEditorChangesRequest(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.RoomEntry> _rooms, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers> _roomsToWorkers, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction> _actionsTimeLine) {
      
      rooms_ =  (_rooms != null)
          ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry>(_rooms)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
      roomsToWorkers_ =  (_roomsToWorkers != null)
          ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers>(_roomsToWorkers)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers>();
      actionsTimeLine_ =  (_actionsTimeLine != null)
          ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction>(_actionsTimeLine)
          : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction>();
    }

    /// <summary>
    /// Tags 10, 18 and 26 are fields 1, 2 and 3, all length-delimited. Each holds a repeated
    /// message type read with that type's DefaultInstance as the prototype.
    /// </summary>
    public ApplyEditorChangesRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

            ParseUnknownField(input, extensionRegistry, tag );
            break;
          }

          // Field 1 holds RoomEntry messages. The list read here replaces any earlier value of the
          // field.
          case 10: {
            rooms_ = input.ReadMessageArray<global::Sh.ServerInteraction.RoomEntry>(tag, global::Sh.ServerInteraction.RoomEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            roomsToWorkers_ = input.ReadMessageArray<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers>(tag, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            actionsTimeLine_ = input.ReadMessageArray<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction>(tag, global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction.DefaultInstance, extensionRegistry);
            break;
          }

        }

      }
	  // Any list whose field never appeared is still null here and is replaced with its empty
	  // collection. The end-group return inside the loop skips these lines.
	  if (rooms_ == null) rooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
	  if (roomsToWorkers_ == null) roomsToWorkers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers>();
	  if (actionsTimeLine_ == null) actionsTimeLine_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction>();
      input.CheckLastTagZero();
    }

    #endregion

    #region Default Instance

    static ApplyEditorChangesRequest() {
      // Unlike StackAction, this call needs no cast, because the only other public constructor
      // takes two arguments.
      defaultInstance = new ApplyEditorChangesRequest(null, null, null);
      object.ReferenceEquals(Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    #endregion
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       return new ApplyEditorChangesRequest(input, extensionRegistry);
    }

    private static readonly ApplyEditorChangesRequest defaultInstance;
    public static ApplyEditorChangesRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override ApplyEditorChangesRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// The field number under which this request is carried as an extension of BaseRequest. Cmd is
    /// the extension handle for it, typed to that containing message.
    /// </summary>
    public const int CmdFieldNumber = 219;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ApplyEditorChangesRequest> Cmd;
    #region Fields
    #region rooms

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> rooms_;
    /// <summary>
    /// Count-based like the nested types. The constructors and the parser set this list to a
    /// collection.
    /// </summary>
    public bool RoomsNullOrEmpty {
      get { return rooms_.Count == 0; }
    }

    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> RoomsList {
      get { return rooms_; }
    }
    #endregion
    #region rooms_to_workers

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers> roomsToWorkers_;
    public bool RoomsToWorkersNullOrEmpty {
      get { return roomsToWorkers_.Count == 0; }
    }

    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers> RoomsToWorkersList {
      get { return roomsToWorkers_; }
    }
    #endregion
    #region actions_time_line

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction> actionsTimeLine_;
    public bool ActionsTimeLineNullOrEmpty {
      get { return actionsTimeLine_.Count == 0; }
    }

    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction> ActionsTimeLineList {
      get { return actionsTimeLine_; }
    }
    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// Writes the three lists in field order. Any empty list is omitted entirely.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (rooms_ != null && rooms_.Count > 0) {
        output.WriteMessageArray(
            1, rooms_);
      }
      if (roomsToWorkers_ != null && roomsToWorkers_.Count > 0) {
        output.WriteMessageArray(
            2, roomsToWorkers_);
      }
      if (actionsTimeLine_ != null && actionsTimeLine_.Count > 0) {
        output.WriteMessageArray(
            3, actionsTimeLine_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums each element's tagged, length-prefixed size for all three lists. A 7-byte
    /// RoomToWorkers, for example, adds 1 + 1 + 7 = 9 bytes under field 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (rooms_ != null) {
        foreach (global::Sh.ServerInteraction.RoomEntry element in rooms_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (roomsToWorkers_ != null) {
        foreach (global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.RoomToWorkers element in roomsToWorkers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (actionsTimeLine_ != null) {
        foreach (global::Sh.ServerInteraction.ApplyEditorChangesRequest.Types.EditorAction element in actionsTimeLine_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      return size;
    }
    /// <summary>
    /// Constant like the nested types, which keeps it consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// The three lists are checked in turn. Identical references skip the loop; otherwise the
    /// counts must match and elements are compared pairwise in order with each element type's
    /// Equals.
    /// </summary>
    public override bool Equals(object obj) {
      ApplyEditorChangesRequest other = obj as ApplyEditorChangesRequest;
      if (other == null) {
        return false;
      }
      if (rooms_!=other.rooms_) {
        if (rooms_.Count != other.rooms_.Count) return false;
        for (int i = 0; i < rooms_.Count; i++) {
          if (!rooms_[i].Equals(other.rooms_[i])) return false;
        }
      }
      if (roomsToWorkers_!=other.roomsToWorkers_) {
        if (roomsToWorkers_.Count != other.roomsToWorkers_.Count) return false;
        for (int i = 0; i < roomsToWorkers_.Count; i++) {
          if (!roomsToWorkers_[i].Equals(other.roomsToWorkers_[i])) return false;
        }
      }
      if (actionsTimeLine_!=other.actionsTimeLine_) {
        if (actionsTimeLine_.Count != other.actionsTimeLine_.Count) return false;
        for (int i = 0; i < actionsTimeLine_.Count; i++) {
          if (!actionsTimeLine_[i].Equals(other.actionsTimeLine_[i])) return false;
        }
      }
      return true;
    }
    
	/// <summary>
	/// Prints the three repeated fields in field order, using the list overload of PrintField.
	/// </summary>
	public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("rooms", rooms_, writer);
      PrintField("roomsToWorkers", roomsToWorkers_, writer);
      PrintField("actionsTimeLine", actionsTimeLine_, writer);
    }
    #endregion

  }

  #endregion

}
