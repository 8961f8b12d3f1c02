/*
 * Defines immutable protocol buffer messages for a tree of price and conversion settings.
 * ConvertPrices holds lists of ProcessTimeCost, ValueCost and ConvertCoefficient entries; a
 * ProcessTimeCost nests RestrictedValueCost and ValueCost lists, and a RestrictedValueCost pairs
 * ValueCost entries with Restriction entries. Each message is built either from constructor
 * arguments or by its stream constructor. The stream constructor loops over wire tags and passes
 * nested fields to ReadMessageArray with the element type's DefaultInstance. Fields are readonly
 * once construction ends, and WriteTo, CalcSerializedSize, Equals and PrintTo all walk the same
 * fields in field-number order.
 */
#pragma warning disable 1591
#region Designer generated code

using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Couples a ProcessType with two message lists; on the wire, fields 1, 2 and 3 carry
  /// processType, abGroups and timeCosts.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ProcessTimeCost : pb::GeneratedMessageLite<ProcessTimeCost> {
    /// <summary>
    /// Static field initializers run before the static constructor body, so this instance exists
    /// before the descriptor below is touched. Its null lists become collections from
    /// ReadOnlyCollectionsCache through the list constructor.
    /// </summary>
    private static readonly ProcessTimeCost defaultInstance = new ProcessTimeCost(
        global::Sh.Settings.ProcessTimeCost.Types.ProcessType.DEFAULT_PROCESS,
        (global::System.Collections.Generic.IList<global::Sh.Settings.RestrictedValueCost>) null,
        (global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost>) null
    );
    static ProcessTimeCost() {
      // Reading this static member forces the Proto.ConvertPrices class to run its static
      // initialization before this type is used; the value read is discarded.
      object obj = global::Sh.Settings.Proto.ConvertPrices.Descriptor;
    }
    
    /// <summary>
    /// Parses a new ProcessTimeCost from input through the stream constructor and leaves this
    /// instance untouched.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ProcessTimeCost(input, extensionRegistry);
    }
    
    public static ProcessTimeCost DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ProcessTimeCost DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly global::Sh.Settings.ProcessTimeCost.Types.ProcessType processType_;
    /// <summary>
    /// The parameterless form leaves processType_ at enum value 0, DEFAULT_PROCESS, and gives both
    /// lists the cached read-only collection.
    /// </summary>
    private ProcessTimeCost() {
      abGroups_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RestrictedValueCost>();
      timeCosts_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>();
    }
    
    public ProcessTimeCost(
        global::Sh.Settings.ProcessTimeCost.Types.ProcessType _processType,
        global::System.Collections.Generic.IList<global::Sh.Settings.RestrictedValueCost> _abGroups,
        global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost> _timeCosts) {
      this.processType_ = _processType;
      // A null list becomes the cached collection; a non-null list is wrapped by
      // ReadOnlyCollection, not copied, so later changes to the caller's list show through this
      // message.
      this.abGroups_ = _abGroups == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RestrictedValueCost>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RestrictedValueCost>(_abGroups);
      this.timeCosts_ = _timeCosts == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost>(_timeCosts);
    }
    /// <summary>
    /// Reads tags until ReadTag reports the end of input. Each tag is the field number shifted left
    /// three bits, OR'd with the wire type, which is how the case labels below are formed.
    /// </summary>
    public ProcessTimeCost(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
            // Zero is never a legal field key, so the stream is rejected rather than looping on
            // it.
            case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
            // An end-group tag ends this message when it is embedded as a group, and construction
            // returns here, before the list fallback after the loop. Every other unrecognised tag
            // is handed to ParseUnknownField instead of failing.
            default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
			break;
          }
          // 8 = (1 << 3) | 0: field 1, varint, the process type; a repeated occurrence overwrites
          // the earlier value.
          case 8: {
            input.ReadEnum(ref processType_);
			break;
          }
          // 18 = (2 << 3) | 2: field 2, length-delimited, the abGroups list; the result replaces
          // whatever an earlier occurrence stored.
          case 18: {
            abGroups_ = input.ReadMessageArray(tag, global::Sh.Settings.RestrictedValueCost.DefaultInstance, extensionRegistry);
			break;
          }
          // 26 = (3 << 3) | 2: field 3, length-delimited, the timeCosts list.
          case 26: {
            timeCosts_ = input.ReadMessageArray(tag, global::Sh.Settings.ValueCost.DefaultInstance, extensionRegistry);
			break;
          }
        }
      }
      
      // When the loop ends normally and no tag for a list was seen, the list gets the cached
      // collection so the Count-based members below do not meet null.
      if (abGroups_ == null) {
        abGroups_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RestrictedValueCost>();
      }
      if (timeCosts_ == null) {
        timeCosts_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>();
      }
      input.CheckLastTagZero();
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Wire values for field 1. DEFAULT_PROCESS is 0, which is also what a parsed message with no
      /// field 1 reports.
      /// </summary>
      public enum ProcessType {
        DEFAULT_PROCESS = 0,
        BUILD_PROCESS = 1,
        UPGRADE_DEFENCE_OBJECT_PROCESS = 2,
        CRAFT_PROCESS = 3,
        SPELL_PRODUCTION_PROCESS = 4,
        SPELL_UPGRADE_PROCESS = 5,
        TRAINING_PROCESS = 6,
        CARAVAN_UPGRADE_PROCESS = 7,
        REMOVE_OBSTACLE_PROCESS = 8,
        CRAFT_PIECE_DIFFUSE_PROCESS = 9,
      }
      
    }
    #endregion
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RestrictedValueCost> abGroups_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> timeCosts_;
    
    public global::Sh.Settings.ProcessTimeCost.Types.ProcessType ProcessType {
      get { return processType_; }
    }
    
    /// <summary>
    /// Reads Count directly, so it depends on a constructor having set the field.
    /// </summary>
    public bool AbGroupsNullOrEmpty {
      get { return abGroups_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RestrictedValueCost> AbGroupsList {
      get { return abGroups_; }
    }
    
    public bool TimeCostsNullOrEmpty {
      get { return timeCosts_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> TimeCostsList {
      get { return timeCosts_; }
    }
    
    /// <summary>
    /// Writes field 1 on every call, then each list only when it has elements, in the order 1, 2, 3
    /// that CalcSerializedSize counts them.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      output.WriteEnum(1, (int) processType_, processType_);
      if (abGroups_ != null && abGroups_.Count > 0) {
        output.WriteMessageArray(2, abGroups_);
      }
      if (timeCosts_ != null && timeCosts_.Count > 0) {
        output.WriteMessageArray(3, timeCosts_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums per-field sizes. Field 1 costs a one-byte tag plus the enum varint, so BUILD_PROCESS
    /// gives 1 + 1 = 2. Each list element costs its tag, a length varint and its own size: a 5-byte
    /// ValueCost in field 3 adds 1 + 1 + 5 = 7.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) ProcessType);
      if (abGroups_ != null) {
        foreach (global::Sh.Settings.RestrictedValueCost element in AbGroupsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (timeCosts_ != null) {
        foreach (global::Sh.Settings.ValueCost element in TimeCostsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares processType, then both lists. When the two collections are the same object, the
    /// element loop is skipped. Otherwise counts must match and elements are compared pairwise by
    /// index, so [a, b] and [b, a] are unequal.
    /// </summary>
    public override bool Equals(object obj) {
      ProcessTimeCost other = obj as ProcessTimeCost;
      if (other == null) return false;
      if (!(ProcessType == other.ProcessType)) return false;
      if (!object.ReferenceEquals(abGroups_, other.abGroups_)) {
        if(abGroups_.Count != other.abGroups_.Count) return false;
        for(int ix=0; ix < abGroups_.Count; ix++) {
          if(!abGroups_[ix].Equals(other.abGroups_[ix])) return false;
        }
      }
      
      if (!object.ReferenceEquals(timeCosts_, other.timeCosts_)) {
        if(timeCosts_.Count != other.timeCosts_.Count) return false;
        for(int ix=0; ix < timeCosts_.Count; ix++) {
          if(!timeCosts_[ix].Equals(other.timeCosts_[ix])) return false;
        }
      }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The true argument prints processType even at DEFAULT_PROCESS; the lists are passed whole.
      PrintField("processType", true, processType_, writer);
      PrintField("abGroups", abGroups_, writer);
      PrintField("timeCosts", timeCosts_, writer);
    }
  }
  
  /// <summary>
  /// Pairs a ValueCost list (field 1) with a Restriction list (field 2). With no scalar field, an
  /// instance whose lists are both empty writes no bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RestrictedValueCost : pb::GeneratedMessageLite<RestrictedValueCost> {
    /// <summary>
    /// Both null arguments become the cached read-only collection.
    /// </summary>
    private static readonly RestrictedValueCost defaultInstance = new RestrictedValueCost(
        (global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost>) null,
        (global::System.Collections.Generic.IList<global::Sh.Settings.Restriction>) null
    );
    static RestrictedValueCost() {
      object obj = global::Sh.Settings.Proto.ConvertPrices.Descriptor;
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RestrictedValueCost(input, extensionRegistry);
    }
    
    public static RestrictedValueCost DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override RestrictedValueCost DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public RestrictedValueCost(
        global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost> _timeCosts,
        global::System.Collections.Generic.IList<global::Sh.Settings.Restriction> _restrictions) {
      // Follows the same null-to-cached rule as ProcessTimeCost; non-null lists are wrapped, not
      // copied.
      this.timeCosts_ = _timeCosts == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost>(_timeCosts);
      this.restrictions_ = _restrictions == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions);
    }
    public RestrictedValueCost(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10 = (1 << 3) | 2: timeCosts, length-delimited.
          case 10: {
            timeCosts_ = input.ReadMessageArray(tag, global::Sh.Settings.ValueCost.DefaultInstance, extensionRegistry);
			break;
          }
          // 18 = (2 << 3) | 2: restrictions, length-delimited.
          case 18: {
            restrictions_ = input.ReadMessageArray(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
			break;
          }
        }
      }
      
      // The fallback applies only on this normal exit path, not after the end-group return inside
      // the loop.
      if (timeCosts_ == null) {
        timeCosts_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>();
      }
      if (restrictions_ == null) {
        restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      input.CheckLastTagZero();
    }
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> timeCosts_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    
    public bool TimeCostsNullOrEmpty {
      get { return timeCosts_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> TimeCostsList {
      get { return timeCosts_; }
    }
    
    public bool RestrictionsNullOrEmpty {
      get { return restrictions_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }
    
    /// <summary>
    /// Each list is written only when non-empty, with field 1 before field 2.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (timeCosts_ != null && timeCosts_.Count > 0) {
        output.WriteMessageArray(1, timeCosts_);
      }
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(2, restrictions_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each element adds its ComputeMessageSize. For a ValueCost(2, 10), whose body is 4 bytes,
    /// field 1 adds 1 tag byte + 1 length byte + 4 = 6.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (timeCosts_ != null) {
        foreach (global::Sh.Settings.ValueCost element in TimeCostsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in RestrictionsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Uses the same ordered, element-wise comparison as ProcessTimeCost, with the reference check
    /// as a shortcut when both sides hold the same collection object.
    /// </summary>
    public override bool Equals(object obj) {
      RestrictedValueCost other = obj as RestrictedValueCost;
      if (other == null) return false;
      if (!object.ReferenceEquals(timeCosts_, other.timeCosts_)) {
        if(timeCosts_.Count != other.timeCosts_.Count) return false;
        for(int ix=0; ix < timeCosts_.Count; ix++) {
          if(!timeCosts_[ix].Equals(other.timeCosts_[ix])) return false;
        }
      }
      
      if (!object.ReferenceEquals(restrictions_, other.restrictions_)) {
        if(restrictions_.Count != other.restrictions_.Count) return false;
        for(int ix=0; ix < restrictions_.Count; ix++) {
          if(!restrictions_[ix].Equals(other.restrictions_[ix])) return false;
        }
      }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("timeCosts", timeCosts_, writer);
      PrintField("restrictions", restrictions_, writer);
    }
  }
  
  /// <summary>
  /// Holds an immutable pair of int32 values: field 1 is value and field 2 is cost. Both are always
  /// written, so there are no presence flags.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ValueCost : pb::GeneratedMessageLite<ValueCost> {
    /// <summary>
    /// The (0, 0) instance matches what parsing an empty stream yields.
    /// </summary>
    private static readonly ValueCost defaultInstance = new ValueCost(0, 0
    );
    static ValueCost() {
      object obj = global::Sh.Settings.Proto.ConvertPrices.Descriptor;
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ValueCost(input, extensionRegistry);
    }
    
    public static ValueCost DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ValueCost DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int value_;
    private readonly int cost_;
    private ValueCost() {
    }
    
    public ValueCost(
        int _value,
        int _cost) {
      this.value_ = _value;
      this.cost_ = _cost;
    }
    public ValueCost(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 8 = (1 << 3) | 0: value. Each occurrence overwrites value_, so the last one wins.
          case 8: {
            input.ReadInt32(out value_);
			break;
          }
          // 16 = (2 << 3) | 0: cost.
          case 16: {
            input.ReadInt32(out cost_);
			break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public int Value {
      get { return value_; }
    }
    
    public int Cost {
      get { return cost_; }
    }
    
    /// <summary>
    /// Writes both fields on every call, value first, even when they are zero.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      output.WriteInt32(1, value_);
      output.WriteInt32(2, cost_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Value 1 and Cost 300 give (1 tag + 1 byte) + (1 tag + 2 bytes, since 300 needs two 7-bit
    /// groups) = 5. A negative int32 is sign-extended to a 10-byte varint, so a Cost of -1 alone
    /// takes 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, value_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, cost_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      // The as-cast turns null or any other message type into a false result before the fields are
      // read.
      ValueCost other = obj as ValueCost;
      if (other == null) return false;
      if (!(Value == other.Value)) return false;
      if (!(Cost == other.Cost)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("value", true, value_, writer);
      PrintField("cost", true, cost_, writer);
    }
  }
  
  /// <summary>
  /// Holds a ResourceType, a float coefficient and two optional fields. Separate has-flags track
  /// the optional fields, so an absent throne and a throne of 0 remain distinguishable.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ConvertCoefficient : pb::GeneratedMessageLite<ConvertCoefficient> {
    /// <summary>
    /// DEFAULT and 0 are passed as non-null nullable values, so this instance has HasFunctionType
    /// and HasThrone both true and writes fields 3 and 4.
    /// </summary>
    private static readonly ConvertCoefficient defaultInstance = new ConvertCoefficient(
        global::Sh.Settings.ResourceType.MANA,
        0f,
        global::Sh.Settings.ConvertCoefficient.Types.FunctionType.DEFAULT,
        0
    );
    static ConvertCoefficient() {
      object obj = global::Sh.Settings.Proto.ConvertPrices.Descriptor;
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ConvertCoefficient(input, extensionRegistry);
    }
    
    public static ConvertCoefficient DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ConvertCoefficient DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Field initializers run before every constructor body. An absent field 1 therefore leaves
    /// MANA, and an absent field 3 leaves DEFAULT rather than 0, which FunctionType does not
    /// define.
    /// </summary>
    private readonly global::Sh.Settings.ResourceType type_ = global::Sh.Settings.ResourceType.MANA;
    private readonly float coef_;
    /// <summary>
    /// Set only when a function type was supplied or read successfully; it gates writing, sizing,
    /// Equals and printing of field 3.
    /// </summary>
    private readonly bool hasFunctionType;
    private readonly global::Sh.Settings.ConvertCoefficient.Types.FunctionType functionType_ = global::Sh.Settings.ConvertCoefficient.Types.FunctionType.DEFAULT;
    private readonly bool hasThrone;
    private readonly int throne_;
    private ConvertCoefficient() {
    }
    
    /// <summary>
    /// A null nullable argument leaves that field at its initializer value with its flag false;
    /// type and coef have no flags and always count as present.
    /// </summary>
    public ConvertCoefficient(
        global::Sh.Settings.ResourceType _type,
        float _coef,
        global::System.Nullable<global::Sh.Settings.ConvertCoefficient.Types.FunctionType> _functionType,
        global::System.Nullable<int> _throne) {
      this.type_ = _type;
      this.coef_ = _coef;
      if (_functionType != null) {
        this.functionType_ = _functionType.Value;
        hasFunctionType = true;
      }
      if (_throne != null) {
        this.throne_ = _throne.Value;
        hasThrone = true;
      }
    }
    public ConvertCoefficient(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 8 = (1 << 3) | 0: resource type, varint.
          case 8: {
            input.ReadEnum(ref type_);
			break;
          }
          // 21 = (2 << 3) | 5: wire type 5 is fixed 32-bit, the encoding used for float.
          case 21: {
            input.ReadFloat(out coef_);
			break;
          }
          // 24 = (3 << 3) | 0. The flag is raised only when ReadEnum returns true; the value stays
          // in functionType_ either way.
          case 24: {
            if (input.ReadEnum(ref functionType_)) {
              hasFunctionType = true;
            }
			break;
          }
          // 32 = (4 << 3) | 0. The flag takes ReadInt32's return value directly.
          case 32: {
            hasThrone = input.ReadInt32(out throne_);
			break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    public global::Sh.Settings.ResourceType Type {
      get { return type_; }
    }
    
    public float Coef {
      get { return coef_; }
    }
    
    public bool HasFunctionType {
      get { return hasFunctionType; }
    }
    public global::Sh.Settings.ConvertCoefficient.Types.FunctionType FunctionType {
      get { return functionType_; }
    }
    
    public bool HasThrone {
      get { return hasThrone; }
    }
    public int Throne {
      get { return throne_; }
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Values start at 1, so default(FunctionType) is 0 and names no member; the field
      /// initializer supplies DEFAULT instead.
      /// </summary>
      public enum FunctionType {
        DEFAULT = 1,
        LINEAR = 2,
      }
      
    }
    #endregion
    
    /// <summary>
    /// Fields 1 and 2 are always written; fields 3 and 4 only when their flag is set, matching the
    /// sums in CalcSerializedSize.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
      output.WriteFloat(2, coef_);
      if (hasFunctionType) {
        output.WriteEnum(3, (int) functionType_, functionType_);
      }
      if (hasThrone) {
        output.WriteInt32(4, throne_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// With a type value of 1, coef 0.5, no function type and throne 3, the size is 2 + 5 (tag plus
    /// four float bytes) + 0 + 2 = 9 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeFloatSize(2, coef_);
      if (hasFunctionType) {
        size += pb::CodedOutputStream.ComputeEnumSize(3, (int) FunctionType);
      }
      if (hasThrone) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, throne_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Coef uses float ==, so 0.0 equals -0.0 and a NaN never matches. The optional fields must
    /// agree on presence first, and their values count only when present, so two instances without
    /// a throne are equal whatever throne_ holds.
    /// </summary>
    public override bool Equals(object obj) {
      ConvertCoefficient other = obj as ConvertCoefficient;
      if (other == null) return false;
      if (!(Type == other.Type)) return false;
      if (!(Coef == other.Coef)) return false;
      if (hasFunctionType != other.hasFunctionType || (hasFunctionType && !FunctionType.Equals(other.FunctionType))) return false;
      if (hasThrone != other.hasThrone || (hasThrone && !Throne.Equals(other.Throne))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The presence flags decide whether functionType and throne are printed; type and coef
      // always are.
      PrintField("type", true, type_, writer);
      PrintField("coef", true, coef_, writer);
      PrintField("functionType", hasFunctionType, functionType_, writer);
      PrintField("throne", hasThrone, throne_, writer);
    }
  }
  
  /// <summary>
  /// The root message, with three repeated fields: processTimeCosts (1), resourceCosts (2) and
  /// convertCoefficients (3). With no scalars, an instance whose lists are all empty writes no
  /// bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ConvertPrices : pb::GeneratedMessageLite<ConvertPrices> {
    /// <summary>
    /// All three null arguments become the cached read-only collection.
    /// </summary>
    private static readonly ConvertPrices defaultInstance = new ConvertPrices(
        (global::System.Collections.Generic.IList<global::Sh.Settings.ProcessTimeCost>) null,
        (global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost>) null,
        (global::System.Collections.Generic.IList<global::Sh.Settings.ConvertCoefficient>) null
    );
    static ConvertPrices() {
      object obj = global::Sh.Settings.Proto.ConvertPrices.Descriptor;
    }
    
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ConvertPrices(input, extensionRegistry);
    }
    
    public static ConvertPrices DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ConvertPrices DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public ConvertPrices(
        global::System.Collections.Generic.IList<global::Sh.Settings.ProcessTimeCost> _processTimeCosts,
        global::System.Collections.Generic.IList<global::Sh.Settings.ValueCost> _resourceCosts,
        global::System.Collections.Generic.IList<global::Sh.Settings.ConvertCoefficient> _convertCoefficients) {
      // Non-null arguments are wrapped rather than copied, so changes the caller makes to those
      // lists afterwards are visible through this message.
      this.processTimeCosts_ = _processTimeCosts == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ProcessTimeCost>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ProcessTimeCost>(_processTimeCosts);
      this.resourceCosts_ = _resourceCosts == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost>(_resourceCosts);
      this.convertCoefficients_ = _convertCoefficients == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ConvertCoefficient>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ConvertCoefficient>(_convertCoefficients);
    }
    public ConvertPrices(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10, 18 and 26 are fields 1, 2 and 3 with wire type 2. Each list is read with its
          // element type's DefaultInstance passed in.
          case 10: {
            processTimeCosts_ = input.ReadMessageArray(tag, global::Sh.Settings.ProcessTimeCost.DefaultInstance, extensionRegistry);
			break;
          }
          case 18: {
            resourceCosts_ = input.ReadMessageArray(tag, global::Sh.Settings.ValueCost.DefaultInstance, extensionRegistry);
			break;
          }
          case 26: {
            convertCoefficients_ = input.ReadMessageArray(tag, global::Sh.Settings.ConvertCoefficient.DefaultInstance, extensionRegistry);
			break;
          }
        }
      }
      
      // Lists that no tag reached get the cached collection so the NullOrEmpty properties can read
      // Count.
      if (processTimeCosts_ == null) {
        processTimeCosts_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ProcessTimeCost>();
      }
      if (resourceCosts_ == null) {
        resourceCosts_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueCost>();
      }
      if (convertCoefficients_ == null) {
        convertCoefficients_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ConvertCoefficient>();
      }
      input.CheckLastTagZero();
    }
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ProcessTimeCost> processTimeCosts_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> resourceCosts_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ConvertCoefficient> convertCoefficients_;
    
    public bool ProcessTimeCostsNullOrEmpty {
      get { return processTimeCosts_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ProcessTimeCost> ProcessTimeCostsList {
      get { return processTimeCosts_; }
    }
    
    public bool ResourceCostsNullOrEmpty {
      get { return resourceCosts_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ValueCost> ResourceCostsList {
      get { return resourceCosts_; }
    }
    
    public bool ConvertCoefficientsNullOrEmpty {
      get { return convertCoefficients_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.ConvertCoefficient> ConvertCoefficientsList {
      get { return convertCoefficients_; }
    }
    
    /// <summary>
    /// Lists with no elements are skipped, so when every list is empty nothing is written.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (processTimeCosts_ != null && processTimeCosts_.Count > 0) {
        output.WriteMessageArray(1, processTimeCosts_);
      }
      if (resourceCosts_ != null && resourceCosts_.Count > 0) {
        output.WriteMessageArray(2, resourceCosts_);
      }
      if (convertCoefficients_ != null && convertCoefficients_.Count > 0) {
        output.WriteMessageArray(3, convertCoefficients_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sizes nest: ComputeMessageSize asks each ProcessTimeCost for its own SerializedSize, which
    /// in turn sums its RestrictedValueCost and ValueCost entries.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (processTimeCosts_ != null) {
        foreach (global::Sh.Settings.ProcessTimeCost element in ProcessTimeCostsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (resourceCosts_ != null) {
        foreach (global::Sh.Settings.ValueCost element in ResourceCostsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (convertCoefficients_ != null) {
        foreach (global::Sh.Settings.ConvertCoefficient element in ConvertCoefficientsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares the three lists in field order, using the reference shortcut, a count check and
    /// index-by-index Equals that recurses into nested messages.
    /// </summary>
    public override bool Equals(object obj) {
      ConvertPrices other = obj as ConvertPrices;
      if (other == null) return false;
      if (!object.ReferenceEquals(processTimeCosts_, other.processTimeCosts_)) {
        if(processTimeCosts_.Count != other.processTimeCosts_.Count) return false;
        for(int ix=0; ix < processTimeCosts_.Count; ix++) {
          if(!processTimeCosts_[ix].Equals(other.processTimeCosts_[ix])) return false;
        }
      }
      
      if (!object.ReferenceEquals(resourceCosts_, other.resourceCosts_)) {
        if(resourceCosts_.Count != other.resourceCosts_.Count) return false;
        for(int ix=0; ix < resourceCosts_.Count; ix++) {
          if(!resourceCosts_[ix].Equals(other.resourceCosts_[ix])) return false;
        }
      }
      
      if (!object.ReferenceEquals(convertCoefficients_, other.convertCoefficients_)) {
        if(convertCoefficients_.Count != other.convertCoefficients_.Count) return false;
        for(int ix=0; ix < convertCoefficients_.Count; ix++) {
          if(!convertCoefficients_[ix].Equals(other.convertCoefficients_[ix])) return false;
        }
      }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("processTimeCosts", processTimeCosts_, writer);
      PrintField("resourceCosts", resourceCosts_, writer);
      PrintField("convertCoefficients", convertCoefficients_, writer);
    }
  }

  #endregion
  
}

#endregion Designer generated code
