/*
 * Defines read-only protocol-buffer lite messages for defence settings. DefencesSettings holds
 * repeated DefenceType messages (field 1) and DefenceSubtype messages (field 2). Each DefenceType
 * holds an id, a default subtype id, a name, a description, an optional position, a list of int
 * subtype ids and a list of DefenceTypeGrade entries. Every message can be built from values or
 * parsed from an ICodedInputStream by a tag loop, and WriteTo writes it back in ascending field
 * order. SerializedSize recomputes the byte count on every call, and Equals compares fields in
 * order, with lists compared element by element.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  /// <summary>
  /// Top-level settings message whose only content is two ordered lists, one of defence types and
  /// one of defence subtypes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefencesSettings : pb::GeneratedMessageLite<DefencesSettings> {
    /// <summary>
    /// Shared instance built by the static constructor from two null lists, so both collections
    /// come from ReadOnlyCollectionsCache.
    /// </summary>
    private static readonly DefencesSettings defaultInstance;
    /// <summary>
    /// Keeps the field-1 entries in input order, and Equals depends on that order.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DefenceType> types_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DefenceSubtype> subtypes_;
  
    /// <summary>
    /// A null list is replaced by a collection from ReadOnlyCollectionsCache. A non-null list is
    /// wrapped by ReadOnlyCollection, not copied, so later changes to the caller's list show
    /// through TypesList and SubtypesList.
    /// </summary>
    public DefencesSettings(scg::IList<global::Sh.Settings.DefenceType> _types, scg::IList<global::Sh.Settings.DefenceSubtype> _subtypes) {
      this.types_ = _types == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceType>() : new sco::ReadOnlyCollection<global::Sh.Settings.DefenceType>(_types);
      this.subtypes_ = _subtypes == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceSubtype>() : new sco::ReadOnlyCollection<global::Sh.Settings.DefenceSubtype>(_subtypes);
    }
    
    /// <summary>
    /// Reads tags until none remain or an end-group tag arrives. A tag is the field number shifted
    /// left by three plus the wire type, so 10 is field 1 length-delimited and 18 is field 2
    /// length-delimited. Any other tag goes to ParseUnknownField.
    /// </summary>
    public DefencesSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {      
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // Tag 0 can never be a valid field key, so the input is rejected.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          
          default: {
            // An end-group tag marks the end of this message when it was nested as a group, so
            // parsing stops here.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            
            break;
          }
          case 10: {
            // Each field-1 occurrence assigns the result of ReadMessageArray, which uses
            // DefaultInstance as the prototype for its elements.
            types_ = input.ReadMessageArray<global::Sh.Settings.DefenceType>(tag, global::Sh.Settings.DefenceType.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            subtypes_ = input.ReadMessageArray<global::Sh.Settings.DefenceSubtype>(tag, global::Sh.Settings.DefenceSubtype.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      
  // The loop leaves a list null if its field never appeared, so it is set to the cached collection
  // to match the value constructor.
  if ((object)types_ == null) {
        types_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceType>();
      }
  if ((object)subtypes_ == null) {
        subtypes_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceSubtype>();
      }
      input.CheckLastTagZero();
    }
    
    static DefencesSettings() {
      defaultInstance = new DefencesSettings((scg::IList<global::Sh.Settings.DefenceType>)null, (scg::IList<global::Sh.Settings.DefenceSubtype>)null);
      // The comparison result is discarded; the expression only reads Defences.Descriptor, which
      // makes that class's static initialization run when this type is initialized.
      object.ReferenceEquals(global::Sh.Settings.Defences.Descriptor, null);
    }
    
    /// <summary>
    /// Lets the library parse a new instance through a prototype such as DefaultInstance.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DefencesSettings(input, extensionRegistry);
    }
    public static DefencesSettings DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override DefencesSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Reads Count with no null check, so it relies on the constructors having replaced a null
    /// list.
    /// </summary>
    public bool TypesNullOrEmpty {
      get { return types_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DefenceType> TypesList {
      get { return types_; }
    }
    public bool SubtypesNullOrEmpty {
      get { return subtypes_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DefenceSubtype> SubtypesList {
      get { return subtypes_; }
    }
    
    /// <summary>
    /// Empty lists are skipped, so an empty list and an absent field produce the same bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      if ((types_ != null) && (types_.Count > 0)) {
        output.WriteMessageArray(1, types_);
      }
      if ((subtypes_ != null) && (subtypes_.Count > 0)) {
        output.WriteMessageArray(2, subtypes_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Adds the size of each element together with its field tag, so an empty list adds 0. The
    /// result is not cached, so each SerializedSize or WriteTo call walks both lists again.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
            if (types_ != null) {
        foreach (global::Sh.Settings.DefenceType element in TypesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }       
      }
      if (subtypes_ != null) {
        foreach (global::Sh.Settings.DefenceSubtype element in SubtypesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }       
      }
    
      return size;
    }
    
    /// <summary>
    /// Returns the same constant for every instance, which stays consistent with Equals because
    /// equal messages always share it.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      DefencesSettings other = obj as DefencesSettings; 
      if (other == null) { 
        return false; 
      }
      // The reference check lets one shared collection skip the element walk. Otherwise the lists
      // must match in length and in element order.
      if (this.types_ != other.types_)  {
      if(this.types_.Count != other.types_.Count) {
        return false;
      }
      for (int ix=0; ix < this.types_.Count; ix++) {
        if(!this.types_[ix].Equals(other.types_[ix])) {
          return false;
        }
      }
      }
      if (this.subtypes_ != other.subtypes_)  {
      if(this.subtypes_.Count != other.subtypes_.Count) {
        return false;
      }
      for (int ix=0; ix < this.subtypes_.Count; ix++) {
        if(!this.subtypes_[ix].Equals(other.subtypes_[ix])) {
          return false;
        }
      }
      }
      return true; 
    }
    
    /// <summary>
    /// Uses the list overload of PrintField, which takes no presence flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("types", types_, writer);
      PrintField("subtypes", subtypes_, writer);
    }
  }
  
  /// <summary>
  /// Message describing one defence type: its ids, texts, optional position, subtype id list and
  /// grade list.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefenceType : pb::GeneratedMessageLite<DefenceType> {
    private static readonly DefenceType defaultInstance;
    private readonly int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class DefenceTypeGrade : pb::GeneratedMessageLite<DefenceTypeGrade> {
        private static readonly DefenceTypeGrade defaultInstance;
        private readonly int grade_;
        private readonly int arsenalRoomGrade_;
        private readonly global::Sh.Settings.Resources upgradePrice_;
        
        private DefenceTypeGrade() {
        }
        /// <summary>
        /// A null _upgradeTime leaves HasUpgradeTime false and UpgradeTime 0. Any value, even 0,
        /// sets the flag, so the value is written. _upgradePrice is stored as given, and null means
        /// absent.
        /// </summary>
        public DefenceTypeGrade(int _grade, int _arsenalRoomGrade, global::Sh.Settings.Resources _upgradePrice, int? _upgradeTime) {
          grade_ = _grade;
          arsenalRoomGrade_ = _arsenalRoomGrade;
          upgradePrice_ = _upgradePrice;
          if (_upgradeTime != null) {
            this.upgradeTime_ = _upgradeTime.Value;
            hasUpgradeTime = true;
        }
        }
        /// <summary>
        /// Tags 8 and 16 are varints for fields 1 and 2, 26 is field 3 as an embedded message, and
        /// 32 is field 4 as a varint.
        /// </summary>
        public DefenceTypeGrade(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {      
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
                input.ReadInt32(out grade_);
                break;
              }
              case 16: {
                input.ReadInt32(out arsenalRoomGrade_);
                break;
              }
              case 26: {
                upgradePrice_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
                break;
              }
              case 32: {
                // The flag takes ReadInt32's return value, so presence comes from the field
                // appearing in the input, even when it carries 0.
                hasUpgradeTime = input.ReadInt32(out upgradeTime_);
                break;
              }
            }
          }
          
          
          input.CheckLastTagZero();
        }
        
        static DefenceTypeGrade() {
          // Unlike the other default instances, this one has HasUpgradeTime true with UpgradeTime
          // 0, because new int?(0) is not null.
          defaultInstance = new DefenceTypeGrade(0, 0, (global::Sh.Settings.Resources)null, new int?(0));
          object.ReferenceEquals(global::Sh.Settings.Defences.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new DefenceTypeGrade(input, extensionRegistry);
        }
        public static DefenceTypeGrade DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override DefenceTypeGrade DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public int Grade {
          get { return grade_; }
        }
        
        public int ArsenalRoomGrade {
          get { return arsenalRoomGrade_; }
        }
        
        public bool HasUpgradePrice {
          get { return upgradePrice_ != null; }
        }
        public global::Sh.Settings.Resources UpgradePrice {
          get { return upgradePrice_; }
        }
        
        private readonly bool hasUpgradeTime;
        private readonly int upgradeTime_;
        public bool HasUpgradeTime {
          get { return hasUpgradeTime; }
        }
        public int UpgradeTime {
          get { return upgradeTime_; }
        }
        
        /// <summary>
        /// Fields 1 and 2 are written even when 0. Fields 3 and 4 are written only when present.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();

          output.WriteInt32(1, grade_);
          output.WriteInt32(2, arsenalRoomGrade_);
          if (upgradePrice_ != null) {
            output.WriteMessage(3, upgradePrice_);
          }
          if (hasUpgradeTime) {
            output.WriteInt32(4, upgradeTime_);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        private int CalcSerializedSize() {
          int size = 0;
                // Each int32 term counts tag plus varint bytes. For example, a grade of 5 under
                // field 1 takes one tag byte and one value byte, 2 in total.
                size += pb::CodedOutputStream.ComputeInt32Size(1, grade_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, arsenalRoomGrade_);
          if (upgradePrice_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, upgradePrice_);
          }
          if (hasUpgradeTime) {
            size += pb::CodedOutputStream.ComputeInt32Size(4, upgradeTime_);
          }
        
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          DefenceTypeGrade other = obj as DefenceTypeGrade; 
          if (other == null) { 
            return false; 
          }
          if (this.grade_ != other.grade_) {
            return false;
          }
          if (this.arsenalRoomGrade_ != other.arsenalRoomGrade_) {
            return false;
          }
          // Prices absent on both sides count as equal, while a price absent on one side only is a
          // mismatch.
          if (this.upgradePrice_ != null || other.upgradePrice_ != null) {
                if (this.upgradePrice_ == null || other.upgradePrice_ == null) {
                    return false;
                  }
                if (!this.upgradePrice_.Equals(other.upgradePrice_)) {
                  return false;
        }
          }
          // upgradeTime is compared only when both sides have it, so a present 0 differs from an
          // absent value.
          if (this.hasUpgradeTime != other.hasUpgradeTime || (this.hasUpgradeTime && !this.upgradeTime_.Equals(other.upgradeTime_))) {
            return false;
          }
          return true; 
        }
        
        /// <summary>
        /// The bool argument tells PrintField whether the field is present; grade and
        /// arsenalRoomGrade are always passed as present.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("grade", true, grade_, writer);
          PrintField("arsenalRoomGrade", true, arsenalRoomGrade_, writer);
          PrintField("upgradePrice", upgradePrice_ != null, upgradePrice_, writer);
          PrintField("upgradeTime", hasUpgradeTime, upgradeTime_, writer);
        }
      }
      
    }
    /// <summary>
    /// Gives both collections non-null values, while the ids, strings and position keep their
    /// defaults.
    /// </summary>
    private DefenceType() {
      grades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>();
      subtypes_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade> grades_;
    private readonly int defaultSubtypeId_;
    private readonly sco::ReadOnlyCollection<int> subtypes_;
    /// <summary>
    /// Lists follow the same rule as in DefencesSettings: null becomes a cached collection, and
    /// non-null is wrapped without copying. A null _position is reported as absent by HasPosition.
    /// </summary>
    public DefenceType(int _id, int _defaultSubtypeId, string _name, string _description, scg::IList<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade> _grades, scg::IList<int> _subtypes, global::Sh.Settings.Pair _position) {
      id_ = _id;
      this.grades_ = _grades == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>() : new sco::ReadOnlyCollection<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>(_grades);
      defaultSubtypeId_ = _defaultSubtypeId;
      this.subtypes_ = _subtypes == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_subtypes);
      name_ = _name;
      description_ = _description;
      position_ = _position;
    }
    /// <summary>
    /// Field tags are 8 for id, 18 for grades, 24 for defaultSubtypeId, 42 for name, 50 for
    /// description and 58 for position. Subtype ids accept both tag 32 (one varint per entry) and
    /// tag 34 (a packed length-delimited run), and ReadInt32Array handles both.
    /// </summary>
    public DefenceType(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {      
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
          case 18: {
            grades_ = input.ReadMessageArray<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>(tag, global::Sh.Settings.DefenceType.Types.DefenceTypeGrade.DefaultInstance, extensionRegistry);
            break;
          }
          case 32: 
          case 34: {
            subtypes_ = input.ReadInt32Array(tag);
            break;
          }
          case 24: {
            input.ReadInt32(out defaultSubtypeId_);
            break;
          }
          case 42: {
            input.ReadString(out name_);
            break;
          }
          case 50: {
            input.ReadString(out description_);
            break;
          }
          case 58: {
            position_ = input.ReadMessage<global::Sh.Settings.Pair>(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      
  // As in DefencesSettings, lists absent from the input are set to cached collections.
  if ((object)grades_ == null) {
        grades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>();
      }
  if ((object)subtypes_ == null) {
        subtypes_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    static DefenceType() {
      // All arguments are null or 0, so the ids are 0, the name and description are null, the
      // position is absent and both lists come from the cache.
      defaultInstance = new DefenceType(0, 0, (string)null, (string)null, (scg::IList<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade>)null, (scg::IList<int>)null, (global::Sh.Settings.Pair)null);
      object.ReferenceEquals(global::Sh.Settings.Defences.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DefenceType(input, extensionRegistry);
    }
    public static DefenceType DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override DefenceType DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int Id {
      get { return id_; }
    }
    
    public bool GradesNullOrEmpty {
      get { return grades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DefenceType.Types.DefenceTypeGrade> GradesList {
      get { return grades_; }
    }
    
    public int DefaultSubtypeId {
      get { return defaultSubtypeId_; }
    }
    
    public bool SubtypesNullOrEmpty {
      get { return subtypes_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> SubtypesList {
      get { return subtypes_; }
    }
    
    private readonly string name_;
    public string Name {
      get { return name_; }
    }
    
    private readonly string description_;
    public string Description {
      get { return description_; }
    }
    
    public bool HasPosition {
      get { return position_ != null; }
    }
    private readonly global::Sh.Settings.Pair position_;
    public global::Sh.Settings.Pair Position {
      get { return position_; }
    }
    
    /// <summary>
    /// The id, defaultSubtypeId, name and description are always written. Grades and subtypes are
    /// written only when non-empty, and position only when set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteInt32(1, id_);
      if ((grades_ != null) && (grades_.Count > 0)) {
        output.WriteMessageArray(2, grades_);
      }
      output.WriteInt32(3, defaultSubtypeId_);
      if ((subtypes_ != null) && (subtypes_.Count > 0)) {
        output.WriteInt32Array(4, subtypes_);
      }
      output.WriteString(5, name_);
      output.WriteString(6, description_);
      if (position_ != null) {
        output.WriteMessage(7, position_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
            size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (grades_ != null) {
        foreach (global::Sh.Settings.DefenceType.Types.DefenceTypeGrade element in GradesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }       
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, defaultSubtypeId_);
      {
        // Subtype ids are sized unpacked: each value's varint bytes, plus one tag byte per entry,
        // since field 4 with wire type 0 has the one-byte tag 32. For ids 3 and 300, the data is 1
        // + 2 bytes and the tags add 2, giving 5.
        int dataSize = 0;
        foreach (int element in SubtypesList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * subtypes_.Count;
      }
      size += pb::CodedOutputStream.ComputeStringSize(5, name_);
      size += pb::CodedOutputStream.ComputeStringSize(6, description_);
      if (position_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, position_);
      }
    
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      DefenceType other = obj as DefenceType; 
      if (other == null) { 
        return false; 
      }
      if (this.id_ != other.id_) {
        return false;
      }
      // Same rule as the DefencesSettings lists: a shared reference skips the walk, and otherwise
      // length and order must match.
      if (this.grades_ != other.grades_)  {
      if(this.grades_.Count != other.grades_.Count) {
        return false;
      }
      for (int ix=0; ix < this.grades_.Count; ix++) {
        if(!this.grades_[ix].Equals(other.grades_[ix])) {
          return false;
        }
      }
      }
      if (this.defaultSubtypeId_ != other.defaultSubtypeId_) {
        return false;
      }
      if (this.subtypes_ != other.subtypes_)  {
      if(this.subtypes_.Count != other.subtypes_.Count) {
        return false;
      }
      for (int ix=0; ix < this.subtypes_.Count; ix++) {
        if(!this.subtypes_[ix].Equals(other.subtypes_[ix])) {
          return false;
        }
      }
      }
      // String != compares contents, so two null names match and so do two equal texts.
      if (this.name_ != other.name_) {
        return false;
      }
      if (this.description_ != other.description_) {
        return false;
      }
      // Position follows the same presence rule as upgradePrice: absent on both sides is equal,
      // and absent on one side is a mismatch.
      if (this.position_ != null || other.position_ != null) {
            if (this.position_ == null || other.position_ == null) {
                return false;
                  }
            if (!this.position_.Equals(other.position_)) {
              return false;
        }
      }
      return true; 
    }
    
    /// <summary>
    /// Passes true for name and description, so they are treated as always present.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("grades", grades_, writer);
      PrintField("defaultSubtypeId", true, defaultSubtypeId_, writer);
      PrintField("subtypes", subtypes_, writer);
      PrintField("name", true, name_, writer);
      PrintField("description", true, description_, writer);
      PrintField("position", position_ != null, position_, writer);
    }
  }
  
}

#endregion


#pragma warning restore 1591, 0612, 3021
