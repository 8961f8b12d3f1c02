/*
 * Holds the spell factory part of a room entry as immutable protocol-buffer lite messages: an
 * outer message with ready spells, spell slots and an optional production record, each a nested
 * message type. Values arrive either through the value constructors, which wrap the given lists
 * read-only, or through the stream constructors, which read tagged fields until input ends and
 * then put empty collections in place of lists that never appeared. WriteTo emits fields in
 * ascending number order, and SerializedSize recomputes the matching byte count on every read. The
 * outer type also declares number 105 and a static Ext for attaching it to RoomEntry as an
 * extension.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SpellFactoryRoomEntry : pb::GeneratedMessageLite<SpellFactoryRoomEntry> {
    /// <summary>
    /// Built with all three arguments null, so both lists become empty collections and production
    /// stays null, making HasProduction false.
    /// </summary>
    private static readonly SpellFactoryRoomEntry defaultInstance = new SpellFactoryRoomEntry(null, null, null);
    /// <summary>
    /// Field number under which this message is carried as an extension of RoomEntry.
    /// </summary>
    public const int ExtFieldNumber = 105;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.RoomEntry, global::Sh.ServerInteraction.SpellFactoryRoomEntry> Ext;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell> readySpells_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot> slots_;
    private readonly global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.Production production_;

    /// <summary>
    /// ReadOnlyCollection wraps the caller's list without copying it, so later changes to that list
    /// show through this message.
    /// </summary>
    public SpellFactoryRoomEntry(scg::IList<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell> _readySpells, scg::IList<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot> _slots, global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.Production _production) {
      // A null list is replaced by an empty collection here, which lets the Count-based properties
      // below work without a null check.
      readySpells_ = _readySpells == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell>(_readySpells);
      slots_ = _slots == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot>(_slots);
      production_ = _production;
    }
    
    /// <summary>
    /// Parses fields until ReadTag reports no more input; each case label is a full wire tag,
    /// computed as field number times 8 plus wire type.
    /// </summary>
    public SpellFactoryRoomEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
        // Tag 0 is not a legal protobuf tag, so reading one means the stream is corrupt.
        case 0: {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          // An end-group tag ends this message when it is parsed inside a group, so parsing stops
          // at it instead of skipping it as unknown.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          // Unrecognised tags, including ones from a newer schema, are skipped rather than failing
          // the parse.
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        // Tag 10 is field 1 with wire type 2 (length-delimited); the array read here replaces any
        // earlier value of the field.
        case 10: {
          readySpells_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell.DefaultInstance, extensionRegistry);
          break;
        }
        case 18: {
          slots_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot.DefaultInstance, extensionRegistry);
          break;
        }
        // Tag 26 is field 3 as an embedded message; if it never appears production_ stays null and
        // HasProduction is false.
        case 26: {
          production_ = input.ReadMessage(global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.Production.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      // The readonly list fields are only set when their tag is seen, so an input lacking field 1
      // or 2 reaches this point with null.
      if (readySpells_ == null) {
        readySpells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell>();
      }
      if (slots_ == null) {
        slots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot>();
      }
      // Confirms the stream ended at a clean boundary rather than partway through a field.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading Location.Descriptor forces that class's static initialisation to run before any
    /// instance of this type is created.
    /// </summary>
    static SpellFactoryRoomEntry() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SpellFactoryRoomEntry(input, extensionRegistry);
    }
    
    public static SpellFactoryRoomEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SpellFactoryRoomEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Counting without a null test relies on both constructors putting an empty collection in
    /// place of a missing list.
    /// </summary>
    public bool ReadySpellsNullOrEmpty {
      get { return readySpells_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell> ReadySpellsList {
      get { return readySpells_; }
    }
    
    public bool SlotsNullOrEmpty {
      get { return slots_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot> SlotsList {
      get { return slots_; }
    }
    
    public bool HasProduction {
      get { return production_ != null; }
    }
    public global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.Production Production {
      get { return production_; }
    }
    
    /// <summary>
    /// The size computed here is not used for the output below; fields are written 1, 2, 3 so the
    /// output follows field-number order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Empty lists write nothing at all, so an empty message serialises to zero bytes.
      if (readySpells_ != null && readySpells_.Count > 0) {
        output.WriteMessageArray(1, readySpells_);
      }
      if (slots_ != null && slots_.Count > 0) {
        output.WriteMessageArray(2, slots_);
      }
      if (production_ != null) {
        output.WriteMessage(3, production_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Sums each element's tag, length prefix and body, matching WriteTo field by field so the two
    /// agree on the encoded length.
    /// </summary>
    int CalcSerializedSize() {
    {
      int size = 0;
      if (readySpells_ != null) {
        foreach (global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.ReadySpell element in readySpells_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (slots_ != null) {
        foreach (global::Sh.ServerInteraction.SpellFactoryRoomEntry.Types.SpellSlot element in slots_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (production_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, production_);
      }
      
      return size;
    }
    }
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field; lists must match in length and in element order, and production is
    /// compared through its own Equals.
    /// </summary>
    public override bool Equals(object obj) {
      SpellFactoryRoomEntry other = obj as SpellFactoryRoomEntry;
      if (other == null) return false;
      // When both sides hold the same collection instance the element loop is skipped; otherwise
      // the counts are compared first so indexing stays in range.
      if (readySpells_ != other.readySpells_) {
        if(readySpells_.Count != other.readySpells_.Count) return false;
        for(int ix=0; ix < readySpells_.Count; ix++)
          if(!readySpells_[ix].Equals(other.readySpells_[ix])) return false;
      }
      if (slots_ != other.slots_) {
        if(slots_.Count != other.slots_.Count) return false;
        for(int ix=0; ix < slots_.Count; ix++)
          if(!slots_[ix].Equals(other.slots_[ix])) return false;
      }
      // object.Equals treats two null productions as equal and a null against a non-null as
      // unequal.
      if (!object.Equals(production_, other.production_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("readySpells", readySpells_, writer);
      PrintField("slots", slots_, writer);
      // HasProduction lets the printer leave out an absent production.
      PrintField("production", HasProduction, production_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ReadySpell : pb::GeneratedMessageLite<ReadySpell> {
        /// <summary>
        /// Default instance has spell id 0 and amount 0, which are also the values a stream lacking
        /// both fields decodes to.
        /// </summary>
        private static readonly ReadySpell defaultInstance = new ReadySpell(0, 0);
        private readonly int spellId_;
        private readonly int amount_;
        
        private ReadySpell() {}
        
        public ReadySpell(int _spellId, int _amount) {
          spellId_ = _spellId;
          amount_ = _amount;
        }
        
        /// <summary>
        /// Tags 8 and 16 are fields 1 and 2 as varints; a field missing from the input leaves its
        /// value at 0.
        /// </summary>
        public ReadySpell(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              input.ReadInt32(out spellId_);
              break;
            }
            case 16: {
              input.ReadInt32(out amount_);
              break;
            }
          }
          }
          input.CheckLastTagZero();
        }
        
        static ReadySpell() {
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new ReadySpell(input, extensionRegistry);
        }
        
        public static ReadySpell DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override ReadySpell DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public int SpellId {
          get { return spellId_; }
        }
        
        public int Amount {
          get { return amount_; }
        }
        
        /// <summary>
        /// Both fields are written even when 0, unlike the outer message's lists, which are omitted
        /// when empty.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, spellId_);
          output.WriteInt32(2, amount_);
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        /// <summary>
        /// Each field costs one tag byte plus its varint; for spell id 7 and amount 3 that is
        /// 1+1+1+1 = 4 bytes, and a negative value takes 10 bytes for its varint.
        /// </summary>
        int CalcSerializedSize() {
        {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, spellId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, amount_);
          return size;
        }
        }
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal when both spell id and amount match; any other type or null gives false.
        /// </summary>
        public override bool Equals(object obj) {
          ReadySpell other = obj as ReadySpell;
          if (other == null) return false;
          if (spellId_ != other.spellId_) return false;
          if (amount_ != other.amount_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("spellId", true, spellId_, writer);
          PrintField("amount", true, amount_, writer);
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SpellSlot : pb::GeneratedMessageLite<SpellSlot> {
        /// <summary>
        /// Default instance has slot index 0 and spell id 0.
        /// </summary>
        private static readonly SpellSlot defaultInstance = new SpellSlot(0, 0);
        private readonly int slotIndex_;
        private readonly int spellId_;
        
        private SpellSlot() {}
        
        public SpellSlot(int _slotIndex, int _spellId) {
          slotIndex_ = _slotIndex;
          spellId_ = _spellId;
        }
        
        /// <summary>
        /// Same two-varint layout as ReadySpell, with field 1 the slot index and field 2 the spell
        /// id.
        /// </summary>
        public SpellSlot(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              input.ReadInt32(out slotIndex_);
              break;
            }
            case 16: {
              input.ReadInt32(out spellId_);
              break;
            }
          }
          }
          input.CheckLastTagZero();
        }
        
        static SpellSlot() {
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SpellSlot(input, extensionRegistry);
        }
        
        public static SpellSlot DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override SpellSlot DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public int SlotIndex {
          get { return slotIndex_; }
        }
        
        public int SpellId {
          get { return spellId_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, slotIndex_);
          output.WriteInt32(2, spellId_);
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        int CalcSerializedSize() {
        {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, slotIndex_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, spellId_);
          return size;
        }
        }
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          SpellSlot other = obj as SpellSlot;
          if (other == null) return false;
          if (slotIndex_ != other.slotIndex_) return false;
          if (spellId_ != other.spellId_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("slotIndex", true, slotIndex_, writer);
          PrintField("spellId", true, spellId_, writer);
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class Production : pb::GeneratedMessageLite<Production> {
        /// <summary>
        /// The cast selects the value constructor, since an untyped null pair would also fit the
        /// stream constructor and the call would be ambiguous.
        /// </summary>
        private static readonly Production defaultInstance = new Production((scg::IList<int>) null, null);
        private readonly sco::ReadOnlyCollection<int> queue_;
        private readonly global::Sh.ServerInteraction.RoomProcessPortion spellPortion_;
        
        /// <summary>
        /// Queue holds plain ints; a null list becomes an empty collection and a null portion
        /// leaves HasSpellPortion false.
        /// </summary>
        public Production(scg::IList<int> _queue, global::Sh.ServerInteraction.RoomProcessPortion _spellPortion) {
          queue_ = _queue == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_queue);
          spellPortion_ = _spellPortion;
        }
        
        public Production(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Field 1 can arrive as tag 8, one varint per element, or as tag 10, a
            // length-delimited packed block; both go through ReadInt32Array.
            case 8:
            case 10: {
              queue_ = input.ReadInt32Array(tag);
              break;
            }
            // Field number 2 has no case here, so a field 2 in the input is skipped as unknown.
            case 26: {
              spellPortion_ = input.ReadMessage<global::Sh.ServerInteraction.RoomProcessPortion>(global::Sh.ServerInteraction.RoomProcessPortion.DefaultInstance, extensionRegistry);
              break;
            }
          }
          }
          // As in the outer message, a queue whose tag never appeared is replaced by an empty
          // collection.
          if (queue_ == null) {
            queue_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        static Production() {
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new Production(input, extensionRegistry);
        }
        
        public static Production DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override Production DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public bool QueueNullOrEmpty {
          get { return queue_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> QueueList {
          get { return queue_; }
        }
        
        public bool HasSpellPortion {
          get { return spellPortion_ != null; }
        }
        public global::Sh.ServerInteraction.RoomProcessPortion SpellPortion {
          get { return spellPortion_; }
        }
        
        /// <summary>
        /// An empty queue writes nothing; the portion is written as field 3 only when present.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          if (queue_ != null && queue_.Count > 0) {
            output.WriteInt32Array(1, queue_);
          }
          if (spellPortion_ != null) {
            output.WriteMessage(3, spellPortion_);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        /// <summary>
        /// Counts the queue as one tag byte per element plus each value's varint, which fits
        /// writing every element under its own tag.
        /// </summary>
        int CalcSerializedSize() {
        {
          int size = 0;
          {
            int dataSize = 0;
            foreach (int element in QueueList)
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            size += dataSize;
            // Adds one byte per element for the field 1 tag; for a queue of 5 and 300 the values
            // take 1 and 2 bytes, so 3 + 2 = 5 bytes.
            size += queue_.Count;
          }
          if (spellPortion_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, spellPortion_);
          }
          return size;
        }
        }
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Queue elements are compared in order by value; the spell portion is compared through
        /// object.Equals, so two missing portions count as equal.
        /// </summary>
        public override bool Equals(object obj) {
          Production other = obj as Production;
          if (other == null) return false;
          if (queue_ != other.queue_) {
            if(queue_.Count != other.queue_.Count) return false;
            for(int ix=0; ix < queue_.Count; ix++)
              if(!queue_[ix].Equals(other.queue_[ix])) return false;
          }
          if (!object.Equals(spellPortion_, other.spellPortion_)) return false;
          return true;
        }
        
        /// <summary>
        /// The queue is printed as a list, and the portion only when HasSpellPortion is true.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("queue", queue_, writer);
          PrintField("spellPortion", HasSpellPortion, spellPortion_, writer);
        }
      }
      
    }
    #endregion
    
  }
}
