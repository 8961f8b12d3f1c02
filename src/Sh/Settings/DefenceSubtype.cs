/*
 * Holds read-only settings records for a defence subtype, its grade entries and the unit attached
 * to a grade, and reads and writes each of them in the protocol buffer wire format. A
 * DefenceSubtype owns lists of Restriction and DefenceSubtypeGrade messages, and each grade may
 * own one UnitOnDefence, so parsing and writing pass from the outer message down through these
 * nested types. Every message is filled once in a constructor, either from plain values or from a
 * coded input stream, and afterwards exposes only getters. The constructors replace a missing list
 * with a shared empty read-only collection, and the NullOrEmpty properties, the size code and
 * Equals read Count on these lists.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefenceSubtype : Google.ProtocolBuffers.GeneratedMessageLite<DefenceSubtype> {
    /// <summary>
    /// Seeds both lists with the shared empty collection so that the members which read Count never
    /// meet null.
    /// </summary>
    private DefenceSubtype() {
      restrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      grades_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade>();
    }
    /// <summary>
    /// Shared default with id 0, null strings, RED, ability 0 and empty lists; the constructor
    /// turns the null lists into empty collections. DefaultInstance and DefaultInstanceForType both
    /// return it.
    /// </summary>
    private static readonly DefenceSubtype defaultInstance = new DefenceSubtype(0, null, null, null, global::Sh.Settings.DefenceSubtype.Types.GraphicsColor.RED, 0, null, null);
    
    /// <summary>
    /// Reading Defences.Descriptor makes that class run its static initialization when
    /// DefenceSubtype is first used; the result of the comparison is discarded.
    /// </summary>
    static DefenceSubtype() {
      object.ReferenceEquals(Defences.Descriptor, null);
    }
    
    /// <summary>
    /// Builds a message from plain values. A non-null list is wrapped in a ReadOnlyCollection, not
    /// copied, so later changes the caller makes to that list show through this message; a null
    /// list becomes the shared empty collection.
    /// </summary>
    public DefenceSubtype(int _id, string _name, string _icon, string _graphicsName, global::Sh.Settings.DefenceSubtype.Types.GraphicsColor _color, int _abilityId, global::System.Collections.Generic.IList<global::Sh.Settings.Restriction> _restrictions, global::System.Collections.Generic.IList<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade> _grades) {
      id_ = _id;
      name_ = _name;
      icon_ = _icon;
      restrictions_ = _restrictions == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions);
      grades_ = _grades == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade>(_grades);
      graphicsName_ = _graphicsName;
      color_ = _color;
      abilityId_ = _abilityId;
    }
    
    /// <summary>
    /// Reads tags until ReadTag reports the end of input. Each case value is a wire tag, the field
    /// number shifted left three bits and ORed with the wire type: 8 is field 1 as a varint, 18
    /// through 50 are fields 2 to 6 as length-delimited data, and 56 and 64 are fields 7 and 8 as
    /// varints. Fields may arrive in any order, and a scalar field that appears twice keeps the
    /// last value read. The readonly fields can be passed by out and ref only because this code
    /// runs inside a constructor.
    /// </summary>
    public DefenceSubtype(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // Tag 0 never encodes a field, so the whole stream is rejected.
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message early and hands control back to whatever was
            // reading the enclosing data.
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Any other tag is passed to ParseUnknownField instead of being matched to one of the
            // known fields.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            input.ReadString(out name_);
            break;
          }
          case 26: {
            input.ReadString(out icon_);
            break;
          }
          case 34: {
            // The returned collection replaces whatever list this field held before. The
            // Restriction default instance tells the reader which message type to build for each
            // element.
            restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            grades_ = input.ReadMessageArray<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade>(tag, global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            input.ReadString(out graphicsName_);
            break;
          }
          case 56: {
            input.ReadEnum(ref color_);
            break;
          }
          case 64: {
            input.ReadInt32(out abilityId_);
            break;
          }
        }
      }
      
      // If tag 34 never appeared, restrictions_ is still null at this point, because this
      // constructor does not run the private one. The shared empty collection takes its place so
      // that RestrictionsNullOrEmpty and Equals can read Count.
      if (restrictions_ == null) {
        restrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      if (grades_ == null) {
        grades_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade>();
      }
      // Checks that the last tag read was zero, the value that marks the end of input.
      input.CheckLastTagZero();
    }
    /// <summary>
    /// Lets an existing instance, such as DefaultInstance, act as a prototype that parses a new
    /// DefenceSubtype from a stream.
    /// </summary>
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new DefenceSubtype(input, extensionRegistry);
    }
    public static DefenceSubtype DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override DefenceSubtype DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int id_ = default(int);
    public int Id {
      get { return id_; }
    }
    
    private readonly string name_;
    public string Name {
      get { return name_; }
    }
    
    private readonly string icon_;
    public string Icon {
      get { return icon_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    /// <summary>
    /// Despite its name, this only tests for an empty list, because the constructors store an empty
    /// collection rather than null.
    /// </summary>
    public bool RestrictionsNullOrEmpty {
        get { return restrictions_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
        get { return restrictions_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade> grades_;
    public bool GradesNullOrEmpty {
        get { return grades_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade> GradesList {
        get { return grades_; }
    }
    
    private readonly string graphicsName_;
    public string GraphicsName {
      get { return graphicsName_; }
    }
    
    /// <summary>
    /// RED has the value 0, so a stream without tag 56 yields RED.
    /// </summary>
    private readonly global::Sh.Settings.DefenceSubtype.Types.GraphicsColor color_ = global::Sh.Settings.DefenceSubtype.Types.GraphicsColor.RED;
    public global::Sh.Settings.DefenceSubtype.Types.GraphicsColor Color {
      get { return color_; }
    }
    
    private readonly int abilityId_ = default(int);
    public int AbilityId {
      get { return abilityId_; }
    }
    
    /// <summary>
    /// Writes the fields in ascending field number. The id, the strings, the color and the ability
    /// id are written every time, even when they hold zero or null. Each list is written only when
    /// it has elements, under field 4 or field 5.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, name_);
      output.WriteString(3, icon_);
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(4, restrictions_);
      }
      if (grades_ != null && grades_.Count > 0) {
        output.WriteMessageArray(5, grades_);
      }
      output.WriteString(6, graphicsName_);
      output.WriteEnum(7, (int) color_, color_);
      output.WriteInt32(8, abilityId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds up the encoded size of every field. Each Compute...Size call counts the field's tag as
    /// well as its value; for example, an id of 5 costs 2 bytes, one tag byte and one varint byte.
    /// Each list element adds its own tag, length prefix and message body.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, name_);
      size += pb::CodedOutputStream.ComputeStringSize(3, icon_);
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in restrictions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (grades_ != null) {
        foreach (global::Sh.Settings.DefenceSubtype.Types.DefenceSubtypeGrade element in grades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      size += pb::CodedOutputStream.ComputeStringSize(6, graphicsName_);
      size += pb::CodedOutputStream.ComputeEnumSize(7, (int) Color);
      size += pb::CodedOutputStream.ComputeInt32Size(8, abilityId_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Compares the messages field by field, with strings compared by value through the string
    /// operator. Two lists count as equal when they are the same object, or when they have the same
    /// count and pairwise equal elements in the same order, so reordering a list makes two messages
    /// unequal.
    /// </summary>
    public override bool Equals(object obj) {
      DefenceSubtype other = obj as DefenceSubtype;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      if (name_ != other.name_) return false;
      if (icon_ != other.icon_) return false;
      if (restrictions_ != other.restrictions_) {
        if (restrictions_.Count != other.restrictions_.Count) { return false; }
        for (int ix=0; ix < restrictions_.Count; ix++) {
          if (!restrictions_[ix].Equals(other.restrictions_[ix])) return false;
        }
      }
      if (grades_ != other.grades_) {
        if (grades_.Count != other.grades_.Count) { return false; }
        for (int ix=0; ix < grades_.Count; ix++) {
          if (!grades_[ix].Equals(other.grades_[ix])) return false;
        }
      }
      if (graphicsName_ != other.graphicsName_) return false;
      if (color_ != other.color_) return false;
      if (abilityId_ != other.abilityId_) return false;
      return true;
    }
    
    /// <summary>
    /// Appends each field under its name. The true flag marks a scalar as present even when it
    /// holds its default; the lists use the overload that takes no presence flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("name", true, name_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("restrictions", restrictions_, writer);
      PrintField("grades", grades_, writer);
      PrintField("graphicsName", true, graphicsName_, writer);
      PrintField("color", true, color_, writer);
      PrintField("abilityId", true, abilityId_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// These numeric values are what field 7 carries on the wire, and RED, being 0, is the value
      /// an absent field gives.
      /// </summary>
      public enum GraphicsColor {
        RED = 0,
        GREEN = 1,
        BLUE = 2,
      }
      
      /// <summary>
      /// Message made of a skeleton string, two lists of int ids and a float scale, with the
      /// scale's presence tracked apart from its value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class UnitOnDefence : Google.ProtocolBuffers.GeneratedMessageLite<UnitOnDefence> {
        private UnitOnDefence() {
          defaultEquipmentIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
          equipmentIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
        }
        /// <summary>
        /// Passing 0.6F here goes through the HasValue branch of the public constructor, so the
        /// default instance reports HasSkeletonScale as true.
        /// </summary>
        private static readonly UnitOnDefence defaultInstance = new UnitOnDefence(null, null, null, 0.6F);
        
        static UnitOnDefence() {
          object.ReferenceEquals(Defences.Descriptor, null);
        }
        
        /// <summary>
        /// A null scale leaves the 0.6 initializer in place and hasSkeletonScale false, so
        /// SkeletonScale still returns 0.6 while HasSkeletonScale reports that no scale was set.
        /// </summary>
        public UnitOnDefence(string _skeleton, global::System.Collections.Generic.IList<int> _defaultEquipmentIds, global::System.Collections.Generic.IList<int> _equipmentIds, float? _skeletonScale) {
          skeleton_ = _skeleton;
          defaultEquipmentIds_ = _defaultEquipmentIds == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_defaultEquipmentIds);
          equipmentIds_ = _equipmentIds == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>() : new global::System.Collections.ObjectModel.ReadOnlyCollection<int>(_equipmentIds);
          if (_skeletonScale.HasValue) {
            skeletonScale_ = _skeletonScale.Value;
            hasSkeletonScale = true;
          }
        }
        
        /// <summary>
        /// Tags 16 and 24 carry one varint element each for fields 2 and 3, while 18 and 26 carry
        /// packed, length-delimited runs of the same fields; both forms go through ReadInt32Array.
        /// Tag 37 is field 4 as a fixed 32-bit value.
        /// </summary>
        public UnitOnDefence(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 0: {
                throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 10: {
                input.ReadString(out skeleton_);
                break;
              }
              case 16:
              case 18: {
                defaultEquipmentIds_ = input.ReadInt32Array(tag);
                break;
              }
              case 24:
              case 26: {
                equipmentIds_ = input.ReadInt32Array(tag);
                break;
              }
              case 37: {
                // The bool returned by ReadFloat becomes the presence flag, so HasSkeletonScale is
                // true only after a float has been read.
                hasSkeletonScale = input.ReadFloat(out skeletonScale_);
                break;
              }
            }
          }
          
          // As in DefenceSubtype, a list whose tags never appeared is still null here and is
          // replaced with the shared empty collection.
          if (defaultEquipmentIds_ == null) {
            defaultEquipmentIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
          }
          if (equipmentIds_ == null) {
            equipmentIds_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new UnitOnDefence(input, extensionRegistry);
        }
        public static UnitOnDefence DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override UnitOnDefence DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly string skeleton_;
        public string Skeleton {
          get { return skeleton_; }
        }
        
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> defaultEquipmentIds_;
        public bool DefaultEquipmentIdsNullOrEmpty {
            get { return defaultEquipmentIds_.Count == 0; }
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<int> DefaultEquipmentIdsList {
            get { return defaultEquipmentIds_; }
        }
        
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> equipmentIds_;
        public bool EquipmentIdsNullOrEmpty {
            get { return equipmentIds_.Count == 0; }
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<int> EquipmentIdsList {
            get { return equipmentIds_; }
        }
        
        /// <summary>
        /// Keeping presence apart from the value lets a scale explicitly set to 0.6 be told apart
        /// from one that was never set.
        /// </summary>
        private readonly bool hasSkeletonScale = false;
        private readonly float skeletonScale_ = 0.6F;
        public bool HasSkeletonScale {
          get { return hasSkeletonScale; }
        }
        public float SkeletonScale {
          get { return skeletonScale_; }
        }
        
        /// <summary>
        /// Writes the skeleton every time, each list only when it has elements, and the scale only
        /// when its presence flag is set.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteString(1, skeleton_);
          if (defaultEquipmentIds_ != null && defaultEquipmentIds_.Count > 0) {
            output.WriteInt32Array(2, defaultEquipmentIds_);
          }
          if (equipmentIds_ != null && equipmentIds_.Count > 0) {
            output.WriteInt32Array(3, equipmentIds_);
          }
          if (hasSkeletonScale) {
            output.WriteFloat(4, SkeletonScale);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Counts each list element as its varint size plus one byte for its tag. For example,
        /// default ids {1, 300} give a dataSize of 1 + 2 = 3, plus 2 tag bytes, for 5 bytes in all;
        /// a negative id costs 10 varint bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeStringSize(1, skeleton_);
          {
            int dataSize = 0;
            foreach (int element in DefaultEquipmentIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            // Adds one byte for the tag in front of each element.
            size += defaultEquipmentIds_.Count;
          }
          {
            int dataSize = 0;
            foreach (int element in EquipmentIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            size += equipmentIds_.Count;
          }
          if (hasSkeletonScale) {
            size += pb::CodedOutputStream.ComputeFloatSize(4, SkeletonScale);
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Lists compare element by element in order. Scales compare only when both sides have one
        /// set, and float.Equals treats NaN as equal to NaN.
        /// </summary>
        public override bool Equals(object obj) {
          UnitOnDefence other = obj as UnitOnDefence;
          if (other == null) return false;
          if (skeleton_ != other.skeleton_) return false;
          if (defaultEquipmentIds_ != other.defaultEquipmentIds_) {
            if (defaultEquipmentIds_.Count != other.defaultEquipmentIds_.Count) { return false; }
            for (int ix=0; ix < defaultEquipmentIds_.Count; ix++) {
              if (defaultEquipmentIds_[ix] != other.defaultEquipmentIds_[ix]) return false;
            }
          }
          if (equipmentIds_ != other.equipmentIds_) {
            if (equipmentIds_.Count != other.equipmentIds_.Count) { return false; }
            for (int ix=0; ix < equipmentIds_.Count; ix++) {
              if (equipmentIds_[ix] != other.equipmentIds_[ix]) return false;
            }
          }
          if (hasSkeletonScale != other.hasSkeletonScale || (hasSkeletonScale && !skeletonScale_.Equals(other.skeletonScale_))) return false;
          return true;
        }
        
        /// <summary>
        /// Prints the scale only when its presence flag is set.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("skeleton", true, skeleton_, writer);
          PrintField("defaultEquipmentIds", defaultEquipmentIds_, writer);
          PrintField("equipmentIds", equipmentIds_, writer);
          PrintField("skeletonScale", hasSkeletonScale, skeletonScale_, writer);
        }
      }
      
      /// <summary>
      /// Grade entry made of an int grade plus an optional Resources price and an optional
      /// UnitOnDefence; each of the two optional messages is null when absent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class DefenceSubtypeGrade : Google.ProtocolBuffers.GeneratedMessageLite<DefenceSubtypeGrade> {
        private DefenceSubtypeGrade() {
        }
        /// <summary>
        /// Default instance with grade 0 and neither a price nor a unit.
        /// </summary>
        private static readonly DefenceSubtypeGrade defaultInstance = new DefenceSubtypeGrade(0, null, null);
        
        static DefenceSubtypeGrade() {
          object.ReferenceEquals(Defences.Descriptor, null);
        }
        
        public DefenceSubtypeGrade(int _grade, global::Sh.Settings.Resources _enablePrice, global::Sh.Settings.DefenceSubtype.Types.UnitOnDefence _unit) {
          grade_ = _grade;
          enablePrice_ = _enablePrice;
          unit_ = _unit;
        }
        
        /// <summary>
        /// Tag 8 is field 1 as a varint, and 18 and 26 are fields 2 and 3 as embedded messages.
        /// Each embedded message is parsed with its type's DefaultInstance as the prototype, and a
        /// later occurrence of the same tag replaces the message read earlier.
        /// </summary>
        public DefenceSubtypeGrade(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 0: {
                throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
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
              case 18: {
                enablePrice_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
                break;
              }
              case 26: {
                unit_ = input.ReadMessage<global::Sh.Settings.DefenceSubtype.Types.UnitOnDefence>(global::Sh.Settings.DefenceSubtype.Types.UnitOnDefence.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new DefenceSubtypeGrade(input, extensionRegistry);
        }
        public static DefenceSubtypeGrade DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override DefenceSubtypeGrade DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly int grade_ = default(int);
        public int Grade {
          get { return grade_; }
        }
        
        private readonly global::Sh.Settings.Resources enablePrice_ = null;
        public global::Sh.Settings.Resources EnablePrice {
          get { return enablePrice_; }
        }
        
        private readonly global::Sh.Settings.DefenceSubtype.Types.UnitOnDefence unit_ = null;
        /// <summary>
        /// Presence is derived from null because no separate flag is stored; EnablePrice has no Has
        /// property, so callers compare it with null.
        /// </summary>
        public bool HasUnit {
          get { return unit_ != null; }
        }
        public global::Sh.Settings.DefenceSubtype.Types.UnitOnDefence Unit {
          get { return unit_; }
        }
        
        /// <summary>
        /// Writes the grade even when it is 0, and each nested message only when it is not null.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, grade_);
          if (enablePrice_ != null) {
            output.WriteMessage(2, EnablePrice);
          }
          if (unit_ != null) {
            output.WriteMessage(3, Unit);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, grade_);
          if (enablePrice_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, EnablePrice);
          }
          if (unit_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, Unit);
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Nested messages are compared with null in mind: both null counts as equal, exactly one
        /// null as unequal, and otherwise the nested Equals decides.
        /// </summary>
        public override bool Equals(object obj) {
          DefenceSubtypeGrade other = obj as DefenceSubtypeGrade;
          if (other == null) return false;
          if (grade_ != other.grade_) return false;
          if (enablePrice_ == null && other.enablePrice_ != null || enablePrice_ != null && !enablePrice_.Equals(other.enablePrice_)) return false;
          if (unit_ == null && other.unit_ != null || unit_ != null && !unit_.Equals(other.unit_)) return false;
          return true;
        }
        
        /// <summary>
        /// enablePrice is passed as present even when it is null, while unit prints only when it is
        /// set.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("grade", true, grade_, writer);
          PrintField("enablePrice", true, enablePrice_, writer);
          PrintField("unit", unit_ != null, unit_, writer);
        }
      }
    }
    #endregion
    
  }
}
