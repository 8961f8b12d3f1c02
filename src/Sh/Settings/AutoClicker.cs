/*
 * Defines the AutoClicker settings message and its nested Target message as immutable
 * protobuf-lite types. Each can be built from values or parsed from wire data by a constructor
 * that switches on tags. WriteTo and CalcSerializedSize walk the same fields under the same
 * presence conditions so the computed size matches the bytes written. AutoClicker holds a
 * read-only list of Target entries, each a TargetType with a priority and an animation name, plus
 * an optional begging-seconds value that reads 86400 when unset. Equals compares field by field,
 * while GetHashCode is constant.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.Settings {
    #region Messages

    /// <summary>
    /// Readonly message whose fields are declared after the constructors; C# field initializers
    /// still run before each constructor body.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class AutoClicker : pb::GeneratedMessageLite<AutoClicker> {
      /// <summary>
      /// Passing 86400 makes HasBeggingSeconds true on the default instance. The null target list
      /// becomes the shared empty collection, and every other field is zero or null.
      /// </summary>
      private static readonly AutoClicker defaultInstance = new AutoClicker(0, default(global::Sh.Settings.MobSkeletonVisual), 0F, default(string), default(string), default(scg::IList<global::Sh.Settings.AutoClicker.Types.Target>), default(string), 86400, default(string));
      #region Constructors
      /// <summary>
      /// Sets targets_ explicitly because that field has no initializer; the other fields keep
      /// their defaults, including beggingSeconds_ = 86400.
      /// </summary>
      private AutoClicker() {
        targets_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AutoClicker.Types.Target>() ;
      }
      
      public AutoClicker(int _id, global::Sh.Settings.MobSkeletonVisual _visual, float _speed, string _icon, string _nameLid, scg::IList<global::Sh.Settings.AutoClicker.Types.Target> _targets, string _infoIcon, int? _beggingSeconds, string _infoDescriptionLid) {
        id_ = _id;
        visual_ = _visual;
        speed_ = _speed;
        // A null list maps to the shared empty collection; otherwise the caller's list is wrapped
        // rather than copied, so later edits show through.
        targets_ = null == _targets ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AutoClicker.Types.Target>() : new sco::ReadOnlyCollection<global::Sh.Settings.AutoClicker.Types.Target>(_targets);
        icon_ = _icon;
        nameLid_ = _nameLid;
        infoIcon_ = _infoIcon;
        // The flag and the value are set together. A null argument leaves the flag false and
        // beggingSeconds_ at its initializer, 86400.
        if (_beggingSeconds != null) {
          beggingSeconds_ = _beggingSeconds.Value;
          hasBeggingSeconds = true;
        }
        
        infoDescriptionLid_ = _infoDescriptionLid;
      }
      
      /// <summary>
      /// Reads tags until none remain. Each tag is field number &lt;&lt; 3 | wire type, and
      /// unlisted tags go to ParseUnknownField. A repeated field keeps the last value read.
      /// </summary>
      public AutoClicker(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch (tag) {
            // Field number 0 is never valid, so a zero tag is rejected.
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends a message embedded as a group; returning here skips the null
              // guard after the loop.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                input.CheckLastTagZero();
                return;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // 8 = 1<<3 | 0: field 1 as a varint.
            case 8: {
              input.ReadInt32(out id_);
              break;
            }
            // 18 = 2<<3 | 2: field 2 as a sub-message.
            case 18: {
              visual_ = input.ReadMessage<global::Sh.Settings.MobSkeletonVisual>(global::Sh.Settings.MobSkeletonVisual.DefaultInstance, extensionRegistry);
              break;
            }
            // 29 = 3<<3 | 5: field 3 as a fixed 32-bit float.
            case 29: {
              input.ReadFloat(out speed_);
              break;
            }
            // 34 = 4<<3 | 2. The returned collection replaces the field.
            case 34: {
              targets_ = input.ReadMessageArray<global::Sh.Settings.AutoClicker.Types.Target>(tag, global::Sh.Settings.AutoClicker.Types.Target.DefaultInstance, extensionRegistry);
              break;
            }
            // Tags 42, 50 and 58 are fields 5, 6 and 7, each a length-prefixed string.
            case 42: {
              input.ReadString(out icon_);
              break;
            }
            case 50: {
              input.ReadString(out nameLid_);
              break;
            }
            case 58: {
              input.ReadString(out infoIcon_);
              break;
            }
            // 72 = 9<<3 | 0. The reader's return value sets the presence flag, so a parsed 0 still
            // counts as set.
            case 72: {
              hasBeggingSeconds = input.ReadInt32(out beggingSeconds_);
              break;
            }
            // 90 = 11<<3 | 2: field 11 as a string.
            case 90: {
              input.ReadString(out infoDescriptionLid_);
              break;
            }
          }
        }
        // Restores the shared empty collection when the reader left null.
        if (targets_ == null) {
          targets_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AutoClicker.Types.Target>();
        }
        input.CheckLastTagZero();
      }
      
      /// <summary>
      /// Reading the Descriptor field runs the static constructor of the class holding it first,
      /// which sets it to null; the comparison result is discarded.
      /// </summary>
      static AutoClicker() {
        object.ReferenceEquals(global::Sh.Settings.Proto.AutoClicker.Descriptor, null);
      }
      #endregion
      
      /// <summary>
      /// Builds a new AutoClicker from the stream through the parsing constructor.
      /// </summary>
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new AutoClicker(input, extensionRegistry);
      }
      
      private readonly int id_;
      
      private readonly global::Sh.Settings.MobSkeletonVisual visual_;
      
      private readonly float speed_;
      
      private readonly sco::ReadOnlyCollection<global::Sh.Settings.AutoClicker.Types.Target> targets_;
      
      private readonly string icon_;
      
      private readonly string nameLid_;
      
      private readonly string infoIcon_;
      
      private readonly bool hasBeggingSeconds;
      /// <summary>
      /// This value is what BeggingSeconds returns when the field is absent.
      /// </summary>
      private readonly int beggingSeconds_ = 86400;
      
      private readonly string infoDescriptionLid_;
      
      public static AutoClicker DefaultInstance {
        get {return defaultInstance;}
      }
      
      public override AutoClicker DefaultInstanceForType {
        get { return DefaultInstance; }
      }
      
      
      public int Id {
        get { return id_; }
      }
      
      public global::Sh.Settings.MobSkeletonVisual Visual {
        get { return visual_; }
      }
      
      public float Speed {
        get { return speed_; }
      }
      
      /// <summary>
      /// Also checks for null, although the constructors keep targets_ non-null.
      /// </summary>
      public bool TargetsNullOrEmpty {
        get { return (targets_ == null) || (targets_.Count == 0); }
      }
      public sco::ReadOnlyCollection<global::Sh.Settings.AutoClicker.Types.Target> TargetsList {
        get { return targets_; }
      }
      
      public string Icon {
        get { return icon_; }
      }
      
      public string NameLid {
        get { return nameLid_; }
      }
      
      public string InfoIcon {
        get { return infoIcon_; }
      }
      
      /// <summary>
      /// in seconds
      /// </summary>
      public bool HasBeggingSeconds {
        get { return hasBeggingSeconds; }
      }
      /// <summary>
      /// Returns 86400 when unset, so use HasBeggingSeconds to tell that from an explicit 86400.
      /// </summary>
      public int BeggingSeconds {
        get { return beggingSeconds_; }
      }
      
      public string InfoDescriptionLid {
        get { return infoDescriptionLid_; }
      }
      
      /// <summary>
      /// Writes fields in number order 1 to 7, then 9 and 11. Id, speed and the four strings are
      /// always written; visual, targets and beggingSeconds only when present.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteInt32(1, Id);
        if (visual_ != null) {
          output.WriteMessage(2, Visual);
        }
        output.WriteFloat(3, Speed);
        // An empty list writes nothing, so parsing the output yields the shared empty collection.
        if (null != targets_ && targets_.Count > 0) {
          output.WriteMessageArray(4, targets_);
        }
        output.WriteString(5, Icon);
        output.WriteString(6, NameLid);
        output.WriteString(7, InfoIcon);
        if (hasBeggingSeconds) {
          output.WriteInt32(9, BeggingSeconds);
        }
        output.WriteString(11, InfoDescriptionLid);
      }
      
      public override int SerializedSize {
        get {return CalcSerializedSize();}
      }
      
      /// <summary>
      /// Mirrors WriteTo field for field. For example, a set beggingSeconds of 86400 costs 1 tag
      /// byte plus 3 varint bytes, since 86400 lies between 16384 and 2097151, giving 4 bytes.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
        if (visual_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, Visual);
        }
        size += pb::CodedOutputStream.ComputeFloatSize(3, Speed);
        if (targets_ != null) {
          foreach (global::Sh.Settings.AutoClicker.Types.Target element in targets_) {
            size += pb::CodedOutputStream.ComputeMessageSize(4, element);
          }
        }
        size += pb::CodedOutputStream.ComputeStringSize(5, Icon);
        size += pb::CodedOutputStream.ComputeStringSize(6, NameLid);
        size += pb::CodedOutputStream.ComputeStringSize(7, InfoIcon);
        if (hasBeggingSeconds) {
          size += pb::CodedOutputStream.ComputeInt32Size(9, BeggingSeconds);
        }
        size += pb::CodedOutputStream.ComputeStringSize(11, InfoDescriptionLid);
        return size;
      }
      
      /// <summary>
      /// A constant hash stays consistent with Equals, but every instance collides in a hash table.
      /// </summary>
      public override int GetHashCode() {
        return 0;
      }
      
      public override bool Equals(object obj) {
        AutoClicker other = obj as AutoClicker;
        if (other == null) {
          return false;
        }
        if (id_ != other.id_) return false;
        // object.Equals treats two nulls as equal and exactly one null as unequal; otherwise it
        // calls visual_.Equals.
        if ((visual_ == null && other.visual_ != null) || !object.Equals(visual_, other.visual_)) return false;
        if (speed_ != other.speed_) return false;
        // Same-reference lists skip the loop; otherwise the counts must match and Target.Equals is
        // applied pairwise in order.
        if (targets_ != other.targets_) {
          if (targets_.Count != other.targets_.Count) return false;
          for (int ix=0; ix < targets_.Count; ix++) {
            if (!targets_[ix].Equals(other.targets_[ix])) return false;
          }
        }
        if (icon_ != other.icon_) return false;
        if (nameLid_ != other.nameLid_) return false;
        if (infoIcon_ != other.infoIcon_) return false;
        // Values are compared only when both presence flags are set.
        if (hasBeggingSeconds != other.hasBeggingSeconds || (hasBeggingSeconds && !beggingSeconds_.Equals(other.beggingSeconds_))) return false;
        if (infoDescriptionLid_ != other.infoDescriptionLid_) return false;
        return true;
      }
      
      /// <summary>
      /// Passes true for fields without a presence flag and hasBeggingSeconds for the optional one.
      /// </summary>
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("id", true, id_, writer);
        PrintField("visual", true, visual_, writer);
        PrintField("speed", true, speed_, writer);
        PrintField("targets", targets_, writer);
        PrintField("icon", true, icon_, writer);
        PrintField("nameLid", true, nameLid_, writer);
        PrintField("infoIcon", true, infoIcon_, writer);
        PrintField("beggingSeconds", hasBeggingSeconds, beggingSeconds_, writer);
        PrintField("infoDescriptionLid", true, infoDescriptionLid_, writer);
      }
      
      #region Nested types
      /// <summary>
      /// Container for the enum and message nested under AutoClicker.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static class Types {
        /// <summary>
        /// No member has the value 0, so the field initializer and the default instance both use
        /// ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET (1) as the starting value.
        /// </summary>
        public enum TargetType {
          ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET = 1,
          UNIT_TRAINING_COMPLETE_TARGET = 2,
        }
        
        /// <summary>
        /// One target entry: a type, a priority and an animation name. None of these has a presence
        /// flag, so all three are always written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public sealed class Target : pb::GeneratedMessageLite<Target> {
          /// <summary>
          /// Type 1, priority 0 and a null animation.
          /// </summary>
          private static readonly Target defaultInstance = new Target(global::Sh.Settings.AutoClicker.Types.TargetType.ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET, default(int), default(string));
          #region Constructors
          /// <summary>
          /// Leaves type_ at its initializer value 1 and the other fields at 0 and null.
          /// </summary>
          private Target() { }
          
          public Target(global::Sh.Settings.AutoClicker.Types.TargetType _type, int _priority, string _animation) {
            type_ = _type ;
            priority_ = _priority;
            animation_ = _animation;
          }
          
          /// <summary>
          /// Tags 8, 16 and 26 are fields 1 (enum varint), 2 (int varint) and 3 (string). Others go
          /// to ParseUnknownField.
          /// </summary>
          public Target(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                  // The field is passed by reference, so it starts from its initializer value and
                  // the reader writes into it in place.
                  input.ReadEnum<global::Sh.Settings.AutoClicker.Types.TargetType>(ref type_);
                  break;
                }
                case 16: {
                  input.ReadInt32(out priority_);
                  break;
                }
                case 26: {
                  input.ReadString(out animation_);
                  break;
                }
              }
            }
            input.CheckLastTagZero();
          }
          
          /// <summary>
          /// Triggers the holder class's initializer as in AutoClicker; the comparison result is
          /// discarded.
          /// </summary>
          static Target() {
            object.ReferenceEquals(global::Sh.Settings.Proto.AutoClicker.Descriptor, null);
          }
          #endregion
          
          /// <summary>
          /// Builds a new Target from the stream through the parsing constructor.
          /// </summary>
          public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new Target(input, extensionRegistry);
          }
          
          private readonly global::Sh.Settings.AutoClicker.Types.TargetType type_ = global::Sh.Settings.AutoClicker.Types.TargetType.ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET;
          
          private readonly int priority_;
          
          private readonly string animation_;
          
          public static Target DefaultInstance {
            get {return defaultInstance;}
          }
          
          public override Target DefaultInstanceForType {
            get { return DefaultInstance; }
          }
          
          
          public global::Sh.Settings.AutoClicker.Types.TargetType Type {
            get { return type_; }
          }
          
          public int Priority {
            get { return priority_; }
          }
          
          public string Animation {
            get { return animation_; }
          }
          
          /// <summary>
          /// All three fields are written unconditionally, with the enum written as its integer
          /// value, 1 or 2.
          /// </summary>
          public override void WriteTo(pb::ICodedOutputStream output) {
            CalcSerializedSize();
            output.WriteEnum(1, (int) Type, Type);
            output.WriteInt32(2, Priority);
            output.WriteString(3, Animation);
          }
          
          public override int SerializedSize {
            get {return CalcSerializedSize();}
          }
          
          /// <summary>
          /// For type 2, priority 3 and animation "run": 2 bytes + 2 bytes + (1 tag + 1 length + 3
          /// chars) = 9.
          /// </summary>
          private int CalcSerializedSize() {
            int size = 0;
            size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
            size += pb::CodedOutputStream.ComputeInt32Size(2, Priority);
            size += pb::CodedOutputStream.ComputeStringSize(3, Animation);
            return size;
          }
          
          /// <summary>
          /// A constant hash, as in AutoClicker, which keeps it consistent with Equals.
          /// </summary>
          public override int GetHashCode() {
            return 0;
          }
          
          /// <summary>
          /// The enum and the priority are compared by value, and the animation by string text,
          /// with two nulls counting as equal.
          /// </summary>
          public override bool Equals(object obj) {
            Target other = obj as Target;
            if (other == null) {
              return false;
            }
            if (type_ != other.type_) return false;
            if (priority_ != other.priority_) return false;
            if (animation_ != other.animation_) return false;
            return true;
          }
          
          /// <summary>
          /// Passes true for all three fields, since Target has no presence flags.
          /// </summary>
          public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("type", true, type_, writer);
            PrintField("priority", true, priority_, writer);
            PrintField("animation", true, animation_, writer);
          }
        }
      }
      #endregion
      
    }
    #endregion
}
