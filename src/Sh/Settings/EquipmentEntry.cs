/*
 * Holds one equipment record as an immutable protocol-buffer lite message, with a nested
 * ApplyRuneResult message for its list of rune outcomes. Instances come from the value
 * constructor, which wraps caller lists in read-only collections, or from the stream constructor,
 * which dispatches on each wire tag and fills the matching readonly field. Both constructors
 * substitute cached empty collections for absent lists, and the Count checks in the NullOrEmpty
 * properties, WriteTo and Equals depend on that. WriteTo and CalcSerializedSize walk the fields in
 * ascending field-number order: the two leading ints always, the optional ids only when their
 * has-flag is set, and the lists only when non-empty.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EquipmentEntry : pb::GeneratedMessageLite<EquipmentEntry> {

    /// <summary>
    /// The literal 0 passed for viewId and runeId converts to a non-null int?, so the default
    /// instance reports HasViewId and HasRuneId as true with value 0, while its null lists become
    /// cached empty collections.
    /// </summary>
    private static readonly EquipmentEntry defaultInstance = new EquipmentEntry(0, 0, null, null, 0, null, null, 0, null);

    #region Constructors

    /// <summary>
    /// Starts every repeated field as the cached empty read-only collection for its element type;
    /// scalar fields keep their zero defaults and both has-flags stay false.
    /// </summary>
    private EquipmentEntry() {
      restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      parameters_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ParameterEntry>();
      gemstones_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentGemstoneSlot>();
      gemstoneSlots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Gemstone.Types.GemstoneType>();
      applyRuneResults_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>();
    }

    /// <summary>
    /// Builds an entry from plain values. A null list becomes the cached empty collection; a
    /// non-null list is wrapped in a ReadOnlyCollection, which is a live view over the caller's
    /// list rather than a copy, so later changes to that list show through this message.
    /// </summary>
    public EquipmentEntry(
      int _equipmentId,
      int _tierId,
      scg::IList<global::Sh.Settings.Restriction> _restrictions,
      scg::IList<global::Sh.Settings.ParameterEntry> _parameters,
      int? _viewId,
      scg::IList<global::Sh.Settings.EquipmentGemstoneSlot> _gemstones,
      scg::IList<global::Sh.Settings.Gemstone.Types.GemstoneType> _gemstoneSlots,
      int? _runeId,
      scg::IList<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult> _applyRuneResults
    ) {
      this.equipmentId_ = _equipmentId;
      this.tierId_ = _tierId;
      this.restrictions_ = _restrictions != null ?
        new sco::ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions) : (sco::ReadOnlyCollection<global::Sh.Settings.Restriction>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      this.parameters_ = _parameters != null ?
        new sco::ReadOnlyCollection<global::Sh.Settings.ParameterEntry>(_parameters) : (sco::ReadOnlyCollection<global::Sh.Settings.ParameterEntry>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ParameterEntry>();
      // Presence follows nullability, not value: passing 0 sets hasViewId to true, while null
      // leaves it false and viewId_ at 0.
      if (_viewId != null) {
        this.viewId_ = _viewId.Value;
        this.hasViewId = true;
      }
      this.gemstones_ = _gemstones != null ?
        new sco::ReadOnlyCollection<global::Sh.Settings.EquipmentGemstoneSlot>(_gemstones) : (sco::ReadOnlyCollection<global::Sh.Settings.EquipmentGemstoneSlot>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentGemstoneSlot>();
      this.gemstoneSlots_ = _gemstoneSlots != null ?
        new sco::ReadOnlyCollection<global::Sh.Settings.Gemstone.Types.GemstoneType>(_gemstoneSlots) : (sco::ReadOnlyCollection<global::Sh.Settings.Gemstone.Types.GemstoneType>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Gemstone.Types.GemstoneType>();
      // Same presence rule as viewId: only null leaves hasRuneId false.
      if (_runeId != null) {
        this.runeId_ = _runeId.Value;
        this.hasRuneId = true;
      }
      this.applyRuneResults_ = _applyRuneResults != null ?
        new sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>(_applyRuneResults) : (sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>();    }

    /// <summary>
    /// Parses an entry from the wire, reading tags until none remain. Each tag packs the field
    /// number and wire type as number*8+type, so 8 is field 1 as a varint and 26 is field 3 as a
    /// length-delimited message.
    /// </summary>
    public EquipmentEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag never encodes a valid field, so it aborts parsing with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it is embedded as a group, and the method
            // returns at once from inside the loop.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags whose field numbers are not listed here, such as field 5 or any number above
            // 10, go to ParseUnknownField.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out equipmentId_);
            break;
          }
          case 16: {
            input.ReadInt32(out tierId_);
            break;
          }
          case 26: {
            restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            parameters_ = input.ReadMessageArray<global::Sh.Settings.ParameterEntry>(tag, global::Sh.Settings.ParameterEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 48: {
            // The bool returned by ReadInt32 becomes the presence flag, so a viewId read from the
            // stream counts as set even when its value is 0.
            hasViewId = input.ReadInt32(out viewId_);
            break;
          }
          case 58: {
            gemstones_ = input.ReadMessageArray<global::Sh.Settings.EquipmentGemstoneSlot>(tag, global::Sh.Settings.EquipmentGemstoneSlot.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 8 is accepted both as single varints (tag 64 = 8*8+0) and as a packed
          // length-delimited block (tag 66 = 8*8+2).
          case 66:
          case 64: {
            gemstoneSlots_ = input.ReadEnumArray<global::Sh.Settings.Gemstone.Types.GemstoneType>(tag);
            break;
          }
          case 72: {
            hasRuneId = input.ReadInt32(out runeId_);
            break;
          }
          case 82: {
            applyRuneResults_ = input.ReadMessageArray<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>(tag, global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // Lists that never appeared in the stream are still null here. Replacing them with cached
      // empty collections lets the Count-only checks elsewhere read them without null tests.
      if (restrictions_ == null) {
        restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      if (parameters_ == null) {
        parameters_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ParameterEntry>();
      }
      if (gemstones_ == null) {
        gemstones_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentGemstoneSlot>();
      }
      if (gemstoneSlots_ == null) {
        gemstoneSlots_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Gemstone.Types.GemstoneType>();
      }
      if (applyRuneResults_ == null) {
        applyRuneResults_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>();
      }
      // Checks that the last tag read was zero, meaning the loop ended at the end of input rather
      // than on a tag left over.
      input.CheckLastTagZero();
      }
    /// <summary>
    /// Reading Item.Descriptor forces the Item type's static initialization to run before this
    /// class is used; the comparison result itself is discarded.
    /// </summary>
    static EquipmentEntry() {
      object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
    }

    #endregion
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      #region ApplyRuneResult
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ApplyRuneResult : pb::GeneratedMessageLite<ApplyRuneResult> {

        /// <summary>
        /// Default instance with groupId 0; both null lists become cached empty collections.
        /// </summary>
        private static readonly ApplyRuneResult defaultInstance = new ApplyRuneResult(0, null, null);

        #region Constructors

        private ApplyRuneResult() {
          disabledAbilities_ = pb::ReadOnlyCollectionsCache.Get<int>();
          addedAbilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();
        }

        public ApplyRuneResult(
          int _groupId,
          scg::IList<int> _disabledAbilities,
          scg::IList<global::Sh.Settings.AbilityEntry> _addedAbilities
        ) {
          this.groupId_ = _groupId;
          this.disabledAbilities_ = _disabledAbilities != null ?
            new sco::ReadOnlyCollection<int>(_disabledAbilities) : (sco::ReadOnlyCollection<int>) pb::ReadOnlyCollectionsCache.Get<int>();
          this.addedAbilities_ = _addedAbilities != null ?
            new sco::ReadOnlyCollection<global::Sh.Settings.AbilityEntry>(_addedAbilities) : (sco::ReadOnlyCollection<global::Sh.Settings.AbilityEntry>) pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();    }

        /// <summary>
        /// Same tag loop as the outer parser: tag 8 is groupId, 16 and 18 are the unpacked and
        /// packed forms of field 2, and 26 is field 3.
        /// </summary>
        public ApplyRuneResult(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out groupId_);
                break;
              }
              case 18:
              case 16: {
                disabledAbilities_ = input.ReadInt32Array(tag);
                break;
              }
              case 26: {
                addedAbilities_ = input.ReadMessageArray<global::Sh.Settings.AbilityEntry>(tag, global::Sh.Settings.AbilityEntry.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          // As in the outer parser, lists missing from the stream become cached empty collections
          // so the Count checks below never see null.
          if (disabledAbilities_ == null) {
            disabledAbilities_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          if (addedAbilities_ == null) {
            addedAbilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();
          }
          input.CheckLastTagZero();
          }
        static ApplyRuneResult() {
          object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
        }

        #endregion

        private readonly int groupId_;
        private readonly sco::ReadOnlyCollection<int> disabledAbilities_;
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.AbilityEntry> addedAbilities_;

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult(input, extensionRegistry);
        }

        public static ApplyRuneResult DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        
        public int GroupId {
          get { return groupId_; }
        }
        
        public bool DisabledAbilitiesNullOrEmpty {
          get { return disabledAbilities_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> DisabledAbilitiesList {
          get { return disabledAbilities_; }
        }
        
        public bool AddedAbilitiesNullOrEmpty {
          get { return addedAbilities_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.AbilityEntry> AddedAbilitiesList {
          get { return addedAbilities_; }
        }
        

        /// <summary>
        /// Writes groupId unconditionally, even when 0, then each list only if it has elements.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, groupId_);
          if (disabledAbilities_ != null && disabledAbilities_.Count > 0) {
            output.WriteInt32Array(2, disabledAbilities_);
          }
          if (addedAbilities_ != null && addedAbilities_.Count > 0) {
            output.WriteMessageArray<global::Sh.Settings.AbilityEntry>(3, addedAbilities_);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }

        /// <summary>
        /// Adds the tagged groupId size, then for field 2 the varint size of each value plus one
        /// tag byte per value, since tag 16 fits in one byte. For example, values 5 and 300 take 1
        /// and 2 bytes, giving 3 + 2 = 5; a negative int takes 10 bytes as a varint.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          
          size += pb::CodedOutputStream.ComputeInt32Size(1, groupId_);
          {
            int dataSize = 0;
            foreach (int element in DisabledAbilitiesList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += 1 * disabledAbilities_.Count;
          }
          if (addedAbilities_ != null) {
            foreach (global::Sh.Settings.AbilityEntry element in addedAbilities_) {
              size += pb::CodedOutputStream.ComputeMessageSize(3, element);
            }
          }
          return size;
        }
        
        /// <summary>
        /// Every instance hashes to 0, which stays consistent with Equals but gives all instances
        /// the same hash in a hash-based collection.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        /// <summary>
        /// Compares groupId, then each list: collections that are the same object skip the element
        /// walk; otherwise counts must match and elements are compared in order, ints with != and
        /// messages with Equals.
        /// </summary>
        public override bool Equals(object obj) {
          ApplyRuneResult other = obj as ApplyRuneResult;
          if (other == null) return false;
          if (groupId_ != other.groupId_) return false;
          if(disabledAbilities_ != other.disabledAbilities_) {
            if(disabledAbilities_.Count != other.disabledAbilities_.Count) return false;
            for(int ix=0; ix < disabledAbilities_.Count; ix++)
              if(disabledAbilities_[ix] != other.disabledAbilities_[ix]) return false;
          }
          if(addedAbilities_ != other.addedAbilities_) {
            if(addedAbilities_.Count != other.addedAbilities_.Count) return false;
            for(int ix=0; ix < addedAbilities_.Count; ix++)
              if(!addedAbilities_[ix].Equals(other.addedAbilities_[ix])) return false;
          }
          return true;
        }
        
        /// <summary>
        /// groupId is printed with a constant true presence flag; the lists go through the
        /// collection overload of PrintField.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("groupId", true, groupId_, writer);
          PrintField("disabledAbilities", disabledAbilities_, writer);
          PrintField("addedAbilities", addedAbilities_, writer);
        }
        
      }
      
      #endregion
      
    }
    #endregion
    
    #region Fields
    /// <summary>
    /// Field number 101, under which an EquipmentEntry is carried as an extension of ItemEntry
    /// through Ext.
    /// </summary>
    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.ItemEntry, global::Sh.Settings.EquipmentEntry> Ext;
    
    private readonly int equipmentId_;
    private readonly int tierId_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ParameterEntry> parameters_;
    /// <summary>
    /// Presence flag for viewId_. When it is false, viewId_ holds 0 and is neither written, sized
    /// nor compared.
    /// </summary>
    private readonly bool hasViewId;
    private readonly int viewId_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.EquipmentGemstoneSlot> gemstones_;
    /// <summary>
    /// Enum list for field 8. WriteTo and CalcSerializedSize read its Count without a null check,
    /// so they rely on it being non-null.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Gemstone.Types.GemstoneType> gemstoneSlots_;
    private readonly bool hasRuneId;
    private readonly int runeId_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult> applyRuneResults_;
    #endregion
    
    #region Properties
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.EquipmentEntry(input, extensionRegistry);
    }
    
    public static EquipmentEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override EquipmentEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int EquipmentId {
      get { return equipmentId_; }
    }
    
    public int TierId {
      get { return tierId_; }
    }
    
    /// <summary>
    /// Reads Count directly, so it depends on the constructors having replaced a null list with an
    /// empty collection; the other NullOrEmpty properties work the same way.
    /// </summary>
    public bool RestrictionsNullOrEmpty {
      get { return restrictions_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }
    
    public bool ParametersNullOrEmpty {
      get { return parameters_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ParameterEntry> ParametersList {
      get { return parameters_; }
    }
    
    public bool HasViewId {
      get { return hasViewId; }
    }
    public int ViewId {
      get { return viewId_; }
    }
    
    public bool GemstonesNullOrEmpty {
      get { return gemstones_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.EquipmentGemstoneSlot> GemstonesList {
      get { return gemstones_; }
    }
    
    public bool GemstoneSlotsNullOrEmpty {
      get { return gemstoneSlots_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Gemstone.Types.GemstoneType> GemstoneSlotsList {
      get { return gemstoneSlots_; }
    }
    
    public bool HasRuneId {
      get { return hasRuneId; }
    }
    public int RuneId {
      get { return runeId_; }
    }
    
    public bool ApplyRuneResultsNullOrEmpty {
      get { return applyRuneResults_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult> ApplyRuneResultsList {
      get { return applyRuneResults_; }
    }
    
    #endregion
    
    #region Methods

    /// <summary>
    /// Emits fields in ascending number order: 1 and 2 always, even when 0; lists only when
    /// non-empty; viewId and runeId only when their has-flags are set. The result of the first
    /// CalcSerializedSize call is discarded.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, equipmentId_);
      output.WriteInt32(2, tierId_);
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Restriction>(3, restrictions_);
      }
      if (parameters_ != null && parameters_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.ParameterEntry>(4, parameters_);
      }
      if (hasViewId) {
        output.WriteInt32(6, viewId_);
      }
      if (gemstones_ != null && gemstones_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.EquipmentGemstoneSlot>(7, gemstones_);
      }
      if (gemstoneSlots_.Count > 0) {
        output.WriteEnumArray<global::Sh.Settings.Gemstone.Types.GemstoneType>(8, gemstoneSlots_);
      }
      if (hasRuneId) {
        output.WriteInt32(9, runeId_);
      }
      if (applyRuneResults_ != null && applyRuneResults_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult>(10, applyRuneResults_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Mirrors WriteTo field by field so SerializedSize matches the bytes written. Empty lists add
    /// nothing because their loops run zero times.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      
      size += pb::CodedOutputStream.ComputeInt32Size(1, equipmentId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, tierId_);
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in restrictions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (parameters_ != null) {
        foreach (global::Sh.Settings.ParameterEntry element in parameters_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (hasViewId) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, viewId_);
      }
      if (gemstones_ != null) {
        foreach (global::Sh.Settings.EquipmentGemstoneSlot element in gemstones_) {
          size += pb::CodedOutputStream.ComputeMessageSize(7, element);
        }
      }
      {
        int dataSize = 0;
        // Counts field 8 in unpacked form: each enum's varint size plus one byte for its tag 64.
        // For example, three slots with enum values 1, 2 and 3 give 3 data bytes + 3 tag bytes =
        // 6.
        if (gemstoneSlots_.Count > 0) {
          foreach (global::Sh.Settings.Gemstone.Types.GemstoneType element in gemstoneSlots_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += 1 * gemstoneSlots_.Count;
        }
      }
      if (hasRuneId) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, runeId_);
      }
      if (applyRuneResults_ != null) {
        foreach (global::Sh.Settings.EquipmentEntry.Types.ApplyRuneResult element in applyRuneResults_) {
          size += pb::CodedOutputStream.ComputeMessageSize(10, element);
        }
      }
      return size;
    }
    
    /// <summary>
    /// Constant hash for every entry, consistent with Equals because equal entries share it.
    /// </summary>
    public override int GetHashCode() {
        return 0;
    }

    /// <summary>
    /// Compares field by field in field order and returns false at the first difference; each list
    /// is compared element by element unless both sides hold the same collection object.
    /// </summary>
    public override bool Equals(object obj) {
      EquipmentEntry other = obj as EquipmentEntry;
      if (other == null) return false;
      if (equipmentId_ != other.equipmentId_) return false;
      if (tierId_ != other.tierId_) return false;
      if(restrictions_ != other.restrictions_) {
        if(restrictions_.Count != other.restrictions_.Count) return false;
        for(int ix=0; ix < restrictions_.Count; ix++)
          if(!restrictions_[ix].Equals(other.restrictions_[ix])) return false;
      }
      if(parameters_ != other.parameters_) {
        if(parameters_.Count != other.parameters_.Count) return false;
        for(int ix=0; ix < parameters_.Count; ix++)
          if(!parameters_[ix].Equals(other.parameters_[ix])) return false;
      }
      // Optional ids match when both are unset, or both are set with equal values; two entries
      // without viewId match whatever viewId_ holds.
      if (hasViewId != other.hasViewId || hasViewId && !viewId_.Equals(other.viewId_)) return false;
      if(gemstones_ != other.gemstones_) {
        if(gemstones_.Count != other.gemstones_.Count) return false;
        for(int ix=0; ix < gemstones_.Count; ix++)
          if(!gemstones_[ix].Equals(other.gemstones_[ix])) return false;
      }
      if(gemstoneSlots_ != other.gemstoneSlots_) {
        if(gemstoneSlots_.Count != other.gemstoneSlots_.Count) return false;
        for(int ix=0; ix < gemstoneSlots_.Count; ix++)
          if(gemstoneSlots_[ix] != other.gemstoneSlots_[ix]) return false;
      }
      if (hasRuneId != other.hasRuneId || hasRuneId && !runeId_.Equals(other.runeId_)) return false;
      if(applyRuneResults_ != other.applyRuneResults_) {
        if(applyRuneResults_.Count != other.applyRuneResults_.Count) return false;
        for(int ix=0; ix < applyRuneResults_.Count; ix++)
          if(!applyRuneResults_[ix].Equals(other.applyRuneResults_[ix])) return false;
      }
      return true;
    }
    
    /// <summary>
    /// The two leading ints pass a constant true flag, viewId and runeId pass their has-flags, and
    /// the lists use the collection overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("equipmentId", true, equipmentId_, writer);
      PrintField("tierId", true, tierId_, writer);
      PrintField("restrictions", restrictions_, writer);
      PrintField("parameters", parameters_, writer);
      PrintField("viewId", hasViewId, viewId_, writer);
      PrintField("gemstones", gemstones_, writer);
      PrintField("gemstoneSlots", gemstoneSlots_, writer);
      PrintField("runeId", hasRuneId, runeId_, writer);
      PrintField("applyRuneResults", applyRuneResults_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
}

#endregion Designer generated code
