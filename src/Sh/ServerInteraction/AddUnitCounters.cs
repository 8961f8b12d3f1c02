/*
 * Holds an immutable protocol-buffer message with two repeated fields: field 1 is a list of nested
 * CounterValue messages, each pairing an id with a value, and field 2 is a list of int32 numbers.
 * Instances come from the list constructor or from the stream constructor, which loops over tags
 * until the input ends and fills only the fields it meets. Both constructors put a cached empty
 * collection in place of a null list, so the accessors and the size code can read Count directly.
 * WriteTo and SerializedSize share CalcSerializedSize, and CounterValue follows the same read,
 * size and write pattern for its two integers.
 */
#pragma warning disable 1591, 0612, 0114, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AddUnitCounters : pb::GeneratedMessageLite<AddUnitCounters> {
    /// <summary>
    /// Shared empty message: both nulls become cached empty collections, so it has no counters of
    /// either kind and serializes to zero bytes.
    /// </summary>
    private static readonly AddUnitCounters defaultInstance = new AddUnitCounters((scg::IList<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>) null, (scg::IList<int>) null);
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue> activeCounters_;
    private readonly sco::ReadOnlyCollection<int> triggeredCounters_;
    
    /// <summary>
    /// Reads Proto.Unit.Descriptor only to touch that type before this one is used; the comparison
    /// result is discarded.
    /// </summary>
    static AddUnitCounters() {
      object.ReferenceEquals(Proto.Unit.Descriptor, null);
    }
    
    /// <summary>
    /// ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to a
    /// passed list show through this message; a null list becomes the cached empty collection.
    /// </summary>
    public AddUnitCounters(scg::IList<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue> _activeCounters, scg::IList<int> _triggeredCounters) {
      activeCounters_ = _activeCounters == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>(_activeCounters);
      triggeredCounters_ = _triggeredCounters == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_triggeredCounters);
    }
    
    public AddUnitCounters(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // A tag is (field << 3) | wire type: 10 is field 1 length-delimited, 16 is field 2 as a
      // single varint and 18 is field 2 length-delimited, so both encodings of the int list are
      // accepted. Tag 0 is never valid and throws, an end-group tag stops reading, and any other
      // tag goes to ParseUnknownField.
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
            activeCounters_ = input.ReadMessageArray<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>(tag, global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue.DefaultInstance, extensionRegistry);
            break;
          }
          case 18:
          case 16: {
            triggeredCounters_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      // A field absent from the input would stay null; replacing it keeps the Count-based
      // accessors, Equals and the size code free of null checks.
      if (activeCounters_ == null) { activeCounters_ = pb::ReadOnlyCollectionsCache.Get<Types.CounterValue>(); }
      if (triggeredCounters_ == null) { triggeredCounters_ = pb::ReadOnlyCollectionsCache.Get<int>(); }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AddUnitCounters(input, extensionRegistry);
    }
    
    public static AddUnitCounters DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AddUnitCounters DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// True for an empty list, as built from a null argument or from input without field 1.
    /// </summary>
    public bool ActiveCountersNullOrEmpty {
      get { return activeCounters_.Count == 0; }
    }
    
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue> ActiveCountersList {
      get { return activeCounters_; }
    }
    
    public bool TriggeredCountersNullOrEmpty {
      get { return triggeredCounters_.Count == 0; }
    }
    
    public sco::ReadOnlyCollection<int> TriggeredCountersList {
      get { return triggeredCounters_; }
    }
    
    /// <summary>
    /// Empty lists write nothing, so an empty message serializes to zero bytes; the field numbers 1
    /// and 2 must match the tags the stream constructor reads.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (activeCounters_ != null && activeCounters_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>(1, activeCounters_);
      }
      if (triggeredCounters_ != null && triggeredCounters_.Count > 0) {
        output.WriteInt32Array(2, triggeredCounters_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      if (activeCounters_ != null) {
        foreach (global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue element in activeCounters_) {
          // ComputeMessageSize counts tag, length prefix and body; a CounterValue with id 1 and
          // value 300 has a 5-byte body, so it adds 7.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      {
        // Each int costs its varint body plus one tag byte, and the Count added below supplies
        // those tag bytes. For [1, 300] the bodies take 1 and 2 bytes, plus 2 tag bytes, giving 5;
        // a negative int32 takes 10 bytes as a sign-extended varint.
        int dataSize = 0;
        foreach (int element in TriggeredCountersList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += triggeredCounters_.Count;
      }
      return size;
    }
    
    /// <summary>
    /// Every instance hashes to 0, which stays consistent with the field-wise Equals but puts all
    /// instances in one hash bucket.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      AddUnitCounters other = obj as AddUnitCounters;
      if (other == null) return false;
      // Collections that are the same reference, such as two cached empty ones, skip the loop;
      // otherwise the lists must match in length and then element by element, in order.
      if (activeCounters_ != other.activeCounters_) {
        if (activeCounters_.Count != other.activeCounters_.Count) return false;
        for (int i = 0; i < activeCounters_.Count; i++) {
          if (!activeCounters_[i].Equals(other.activeCounters_[i])) return false;
        }
      }
      if (triggeredCounters_ != other.triggeredCounters_) {
        if (triggeredCounters_.Count != other.triggeredCounters_.Count) return false;
        for (int i = 0; i < triggeredCounters_.Count; i++) {
          if (triggeredCounters_[i] != other.triggeredCounters_[i]) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<global::Sh.ServerInteraction.AddUnitCounters.Types.CounterValue>("activeCounters", activeCounters_, writer);
      PrintField<int>("triggeredCounters", triggeredCounters_, writer);
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class CounterValue : pb::GeneratedMessageLite<CounterValue> {
        /// <summary>
        /// Default counter with id 0 and value 0; since both fields are always written, it still
        /// serializes to 4 bytes.
        /// </summary>
        private static readonly CounterValue defaultInstance = new CounterValue(0, 0);
        private readonly int id_;
        private readonly int value_;
        
        static CounterValue() {
          object.ReferenceEquals(Proto.Unit.Descriptor, null);
        }
        
        private CounterValue() {}
        
        public CounterValue(int _id, int _value) {
          id_ = _id;
          value_ = _value;
        }
        
        /// <summary>
        /// Tag 8 is field 1 and tag 16 is field 2, both varints. A field missing from the input
        /// stays 0, and a field that appears twice keeps the value read last.
        /// </summary>
        public CounterValue(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              case 16: {
                input.ReadInt32(out value_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new CounterValue(input, extensionRegistry);
        }
        
        public static CounterValue DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override CounterValue DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public int Id {
          get { return id_; }
        }
        
        public int Value {
          get { return value_; }
        }
        
        /// <summary>
        /// Writes both fields even when they are zero, unlike the parent's lists, which are skipped
        /// when empty.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, id_);
          output.WriteInt32(2, value_);
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Each field adds one tag byte plus its varint: id 1 and value 300 give 2 + 3 = 5 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, value_);
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          CounterValue other = obj as CounterValue;
          if (other == null) return false;
          if (id_ != other.id_) return false;
          if (value_ != other.value_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("id", true, id_, writer);
          PrintField("value", true, value_, writer);
        }
        
      }
      
    }
    #endregion
    
  }
  
  #endregion
  
}

#endregion Designer generated code
