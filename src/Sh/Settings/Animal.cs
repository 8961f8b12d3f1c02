//! \file Animal.cs

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.Settings {
    /// <summary>
    /// Immutable settings record for one animal: every field is readonly and set only in a
    /// constructor, either from the values passed in or by parsing protobuf wire data. WriteTo and
    /// CalcSerializedSize walk fields 1 to 12 in order, and Equals compares the same fields one by
    /// one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Animal : pb::GeneratedMessageLite<Animal> {
        /// <summary>
        /// Passing true for canRun and useIdle makes HasCanRun and HasUseIdle true on the default
        /// instance. Numbers are zero, strings and sub-messages null, and the null list becomes the
        /// shared empty collection.
        /// </summary>
        private static readonly Animal defaultInstance = new Animal(0, null, null, null, null, null, null, 0f, null, true, true, null);

        private readonly int id_;
        private readonly global::Sh.Settings.MobSkeletonVisual visual_;
        private readonly string name_;
        private readonly string icon_;
        private readonly string iconReward_;
        private readonly string iconRewardGot_;
        private readonly string defaultNameLID_;
        private readonly float speed_;
        /// <summary>
        /// Starting from the shared empty collection means the private and parsing constructors
        /// begin with a non-null list before any field 9 data is read.
        /// </summary>
        private readonly sco::ReadOnlyCollection<global::Sh.Settings.Animal.Types.AnimationWithSound> funAnimations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Animal.Types.AnimationWithSound>();
        /// <summary>
        /// Presence flag for canRun_. When no value is supplied it stays false and canRun_ keeps
        /// its initializer value true, so CanRun reads true for an unset field.
        /// </summary>
        private readonly bool hasCanRun;
        private readonly bool canRun_ = true;
        /// <summary>
        /// Same pairing as canRun: false flag, true value, when useIdle is not supplied.
        /// </summary>
        private readonly bool hasUseIdle;
        private readonly bool useIdle_ = true;
        private readonly global::Sh.Settings.AnimalShopGoodView shopView_;

        /// <summary>
        /// Leaves every field at its initializer: flags false, canRun_ and useIdle_ true,
        /// funAnimations_ the shared empty collection, everything else zero or null.
        /// </summary>
        private Animal() { }

        // constructor arguments accept IList<T> and IDictionary<T1, T2> so that repeated and map fields can be passed as lists and dictionaries.
        public Animal(
            int _id,
            global::Sh.Settings.MobSkeletonVisual _visual,
            string _name,
            string _icon,
            string _iconReward,
            string _iconRewardGot,
            string _defaultNameLID,
            float _speed,
            scg::IList<global::Sh.Settings.Animal.Types.AnimationWithSound> _funAnimations,
            bool? _canRun,
            bool? _useIdle,
            global::Sh.Settings.AnimalShopGoodView _shopView) {
            // Strings and sub-message references are stored as given; nothing is validated, so
            // null strings and a null visual are accepted.
            id_ = _id;
            visual_ = _visual;
            name_ = _name;
            icon_ = _icon;
            iconReward_ = _iconReward;
            iconRewardGot_ = _iconRewardGot;
            defaultNameLID_ = _defaultNameLID;
            speed_ = _speed;
            // ReadOnlyCollection wraps the caller's list rather than copying it, so later edits to
            // that list show through this message. A null list maps to the shared empty
            // collection.
            funAnimations_ = _funAnimations != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Animal.Types.AnimationWithSound>(_funAnimations) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Animal.Types.AnimationWithSound>();
            // A null nullable leaves hasCanRun false and canRun_ at true. For example, _canRun =
            // false gives HasCanRun true and CanRun false.
            if (_canRun != null) {hasCanRun = true;}
            if (_canRun != null) {canRun_ = _canRun.Value;}
            // Handled the same way as canRun: null keeps HasUseIdle false and UseIdle true.
            if (_useIdle != null) {hasUseIdle = true;}
            if (_useIdle != null) {useIdle_ = _useIdle.Value;}
            shopView_ = _shopView;
        }

        /// <summary>
        /// Reads tags until the stream reports no more. Each tag is the field number shifted left
        /// by three, ORed with the wire type, and tags not listed below go to ParseUnknownField. A
        /// field that appears twice keeps the last value read.
        /// </summary>
        public Animal(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            uint tag;
            while (input.ReadTag(out tag)) {
                switch (tag) {
                    // A zero tag would mean field number 0, which protobuf never assigns, so it is
                    // rejected.
                    case 0: {
                        throw pb::InvalidProtocolBufferException.InvalidTag();
                    }
                    default: {
                        // An end-group tag ends this message when it was embedded as a group. It
                        // returns at once, which skips the steps after the loop.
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
                    // 18 = 2<<3 | 2: field 2 as a length-delimited sub-message, parsed against
                    // MobSkeletonVisual's default instance.
                    case 18: {
                        visual_ = input.ReadMessage<global::Sh.Settings.MobSkeletonVisual>(global::Sh.Settings.MobSkeletonVisual.DefaultInstance, extensionRegistry);
                        break;
                    }
                    // Tags 26, 34, 42, 50 and 58 are fields 3 to 7 with wire type 2, each a
                    // length-prefixed string.
                    case 26: {
                        input.ReadString(out name_);
                        break;
                    }
                    case 34: {
                        input.ReadString(out icon_);
                        break;
                    }
                    case 42: {
                        input.ReadString(out iconReward_);
                        break;
                    }
                    case 50: {
                        input.ReadString(out iconRewardGot_);
                        break;
                    }
                    case 58: {
                        input.ReadString(out defaultNameLID_);
                        break;
                    }
                    // 69 = 8<<3 | 5: field 8 as a fixed 32-bit value holding the float.
                    case 69: {
                        input.ReadFloat(out speed_);
                        break;
                    }
                    // 74 = 9<<3 | 2. The collection returned by the reader replaces the field.
                    case 74: {
                        funAnimations_ = input.ReadMessageArray<global::Sh.Settings.Animal.Types.AnimationWithSound>(tag, global::Sh.Settings.Animal.Types.AnimationWithSound.DefaultInstance, extensionRegistry);
                        break;
                    }
                    // 80 = 10<<3 | 0. ReadBool's return value sets the presence flag, so a parsed
                    // false still gives HasCanRun true.
                    case 80: {
                        hasCanRun = input.ReadBool(out canRun_);
                        break;
                    }
                    // 88 = 11<<3 | 0, handled like canRun.
                    case 88: {
                        hasUseIdle = input.ReadBool(out useIdle_);
                        break;
                    }
                    // 98 = 12<<3 | 2: field 12 as a sub-message.
                    case 98: {
                        shopView_ = input.ReadMessage<global::Sh.Settings.AnimalShopGoodView>(global::Sh.Settings.AnimalShopGoodView.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            // Restores the shared empty collection when the reader left null.
            // FunAnimationsNullOrEmpty and Equals read Count without checking for null.
            if (funAnimations_ == null) {
                funAnimations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Animal.Types.AnimationWithSound>();
            }
            input.CheckLastTagZero();
        }

        /// <summary>
        /// Reading the Descriptor field forces the runtime to initialize the class that holds it
        /// before this type is first used. The comparison result is discarded.
        /// </summary>
        static Animal() {
            object.ReferenceEquals(global::Sh.Settings.Proto.Animal.Descriptor, null);
        }
        
        /// <summary>
        /// Builds a fresh Animal from the stream through the parsing constructor; the fields of the
        /// instance this is called on play no part.
        /// </summary>
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new global::Sh.Settings.Animal(input, extensionRegistry);
        }

        public static global::Sh.Settings.Animal DefaultInstance {
            get { return defaultInstance; }
        }
        
        public override global::Sh.Settings.Animal DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        
        public int Id {
            get { return id_; }
        }
        public global::Sh.Settings.MobSkeletonVisual Visual {
            get { return visual_; }
        }
        public string Name {
            get { return name_; }
        }
        public string Icon {
            get { return icon_; }
        }
        public string IconReward {
            get { return iconReward_; }
        }
        public string IconRewardGot {
            get { return iconRewardGot_; }
        }
        public string DefaultNameLID {
            get { return defaultNameLID_; }
        }
        public float Speed {
            get { return speed_; }
        }
        /// <summary>
        /// Checks only Count because every constructor path that completes its loop leaves the
        /// field non-null.
        /// </summary>
        public bool FunAnimationsNullOrEmpty {
            get { return funAnimations_.Count == 0; }
        }
        public sco::ReadOnlyCollection<global::Sh.Settings.Animal.Types.AnimationWithSound> FunAnimationsList {
            get { return funAnimations_; }
        }
        
        public bool HasCanRun {
            get { return hasCanRun; }
        }
        /// <summary>
        /// Returns true when the field was never set, so use HasCanRun to tell an explicit true
        /// from an absent value.
        /// </summary>
        public bool CanRun {
            get { return canRun_; }
        }
        public bool HasUseIdle {
            get { return hasUseIdle; }
        }
        public bool UseIdle {
            get { return useIdle_; }
        }
        /// <summary>
        /// Presence here comes from the null test alone; there is no separate flag.
        /// </summary>
        public bool HasShopView {
            get { return shopView_ != null; }
        }
        public global::Sh.Settings.AnimalShopGoodView ShopView {
            get { return shopView_; }
        }

        /// <summary>
        /// Writes fields in number order. Id, the five strings and speed are always written, even
        /// when zero. Visual, the list and shopView are written only when present, and canRun and
        /// useIdle only when their flags are set.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
            CalcSerializedSize();
            output.WriteInt32(1, id_);
            if (visual_ != null) {
                output.WriteMessage(2, visual_);
            }
            output.WriteString(3, name_);
            output.WriteString(4, icon_);
            output.WriteString(5, iconReward_);
            output.WriteString(6, iconRewardGot_);
            output.WriteString(7, defaultNameLID_);
            output.WriteFloat(8, speed_);
            // An empty list writes nothing, so a message parsed from this output ends up with the
            // shared empty collection again.
            if (funAnimations_ != null && funAnimations_.Count > 0) {
                output.WriteMessageArray(9, funAnimations_);
            }
            if (hasCanRun) {
                output.WriteBool(10, canRun_);
            }
            if (hasUseIdle) {
                output.WriteBool(11, useIdle_);
            }
            if (shopView_ != null) {
                output.WriteMessage(12, shopView_);
            }
        }
        
        /// <summary>
        /// Recomputes the size on every read; nothing is cached.
        /// </summary>
        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Must follow WriteTo's conditions field for field, or the reported size will not match
        /// the bytes written. For example, id 5 costs ComputeInt32Size(1, 5) = 1 tag byte + 1 value
        /// byte = 2, and speed always costs 1 + 4 = 5.
        /// </summary>
        private int CalcSerializedSize() {
            int size = 0;
            size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
            if (visual_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(2, visual_);
            }
            size += pb::CodedOutputStream.ComputeStringSize(3, name_);
            size += pb::CodedOutputStream.ComputeStringSize(4, icon_);
            size += pb::CodedOutputStream.ComputeStringSize(5, iconReward_);
            size += pb::CodedOutputStream.ComputeStringSize(6, iconRewardGot_);
            size += pb::CodedOutputStream.ComputeStringSize(7, defaultNameLID_);
            size += pb::CodedOutputStream.ComputeFloatSize(8, speed_);
            // Each element is counted as its own tagged, length-prefixed message, matching one
            // entry per element on the wire. An empty list adds 0.
            if (funAnimations_ != null) {
                foreach (global::Sh.Settings.Animal.Types.AnimationWithSound element in funAnimations_) {
                    size += pb::CodedOutputStream.ComputeMessageSize(9, element);
                }
            }
            if (hasCanRun) {
                size += pb::CodedOutputStream.ComputeBoolSize(10, canRun_);
            }
            if (hasUseIdle) {
                size += pb::CodedOutputStream.ComputeBoolSize(11, useIdle_);
            }
            if (shopView_ != null) {
                size += pb::CodedOutputStream.ComputeMessageSize(12, shopView_);
            }
            return size;
        }

        /// <summary>
        /// A constant is consistent with Equals, since any two equal messages share a hash, but
        /// every instance falls into the same bucket of a hash table.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        /// <summary>
        /// Compares fields in declaration order and returns false at the first difference.
        /// </summary>
        public override bool Equals(object obj) {
            global::Sh.Settings.Animal other = obj as global::Sh.Settings.Animal;
            if (other == null) {
                return false;
            }
            if (id_ != other.id_) return false;
            // Both null counts as equal and exactly one null as unequal; otherwise the check is
            // delegated to MobSkeletonVisual.Equals.
            if (visual_ == null) {if (other.visual_ != null) return false;}
            else if (!visual_.Equals(other.visual_)) return false;
            // The C# string != operator compares text, so equal strings held in different objects
            // match, and two nulls match.
            if (name_ != other.name_) return false;
            if (icon_ != other.icon_) return false;
            if (iconReward_ != other.iconReward_) return false;
            if (iconRewardGot_ != other.iconRewardGot_) return false;
            if (defaultNameLID_ != other.defaultNameLID_) return false;
            // A NaN speed never equals itself under !=, so a message holding NaN compares unequal
            // even to itself.
            if (speed_ != other.speed_) return false;
            // The same collection object skips the element loop; otherwise the counts must match
            // and the elements are compared pairwise in order.
            if (funAnimations_ != other.funAnimations_) {
              if (funAnimations_.Count != other.funAnimations_.Count) {
                return false; 
              }
              for (int ix=0; ix < funAnimations_.Count; ix++) {
                if (!funAnimations_[ix].Equals(other.funAnimations_[ix])) {
                  return false;
                }
              }
            }
            // Presence flags must agree, and the stored values are compared only when both flags
            // are set.
            if (hasCanRun != other.hasCanRun || (hasCanRun && !canRun_.Equals(other.canRun_))) return false;
            if (hasUseIdle != other.hasUseIdle || (hasUseIdle && !useIdle_.Equals(other.useIdle_))) return false;
            // Null-safe comparison of shopView, handled like visual.
            if (shopView_ == null) {if (other.shopView_ != null) return false;}
            else if (!shopView_.Equals(other.shopView_)) return false;
            return true;
        }

        /// <summary>
        /// The boolean argument carries presence: true for fields without a flag, the flag for
        /// canRun and useIdle, and a null test for shopView.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("id", true, id_, writer);
            PrintField("visual", true, visual_, writer);
            PrintField("name", true, name_, writer);
            PrintField("icon", true, icon_, writer);
            PrintField("iconReward", true, iconReward_, writer);
            PrintField("iconRewardGot", true, iconRewardGot_, writer);
            PrintField("defaultNameLID", true, defaultNameLID_, writer);
            PrintField("speed", true, speed_, writer);
            PrintField("funAnimations", funAnimations_, writer);
            PrintField("canRun", hasCanRun, canRun_, writer);
            PrintField("useIdle", hasUseIdle, useIdle_, writer);
            PrintField("shopView", shopView_ != null, shopView_, writer);
        }
        #region Nested types
        /// <summary>
        /// Container for the message types nested under Animal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            /// <summary>
            /// One entry of Animal's funAnimations list: an animation name, a read-only list of
            /// sound ids and an optional weight.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sealed class AnimationWithSound : pb::GeneratedMessageLite<AnimationWithSound> {
                /// <summary>
                /// Leaves the weight unset, so the default instance has HasWeight false and Weight
                /// 0, with the shared empty sound list.
                /// </summary>
                private static readonly AnimationWithSound defaultInstance = new AnimationWithSound(null, null, 0);

                private readonly string animation_;
                /// <summary>
                /// Starts non-null so the private and parsing constructors never begin with a null
                /// list.
                /// </summary>
                private readonly sco::ReadOnlyCollection<string> soundIds_ = pb::ReadOnlyCollectionsCache.Get<string>();
                private readonly bool hasWeight;
                private readonly int weight_;

                private AnimationWithSound() { }
                
                // constructor arguments accept IList<T> and IDictionary<T1, T2> so that repeated and map fields can be passed as lists and dictionaries.
                public AnimationWithSound(string _animation, scg::IList<string> _soundIds, int? _weight) {
                    // The sound-id list is wrapped rather than copied, as in Animal, and a null
                    // list maps to the shared empty collection.
                    animation_ = _animation;
                    soundIds_ = _soundIds != null ? new sco::ReadOnlyCollection<string>(_soundIds) : pb::ReadOnlyCollectionsCache.Get<string>();
                    // With _weight = 0, HasWeight is true and Weight is 0. With null, HasWeight is
                    // false and Weight is still 0, so only the flag tells them apart.
                    if (_weight != null) {hasWeight = true;}
                    if (_weight != null) {weight_ = _weight.Value;}
                }

                /// <summary>
                /// Tags 10, 18 and 24 are fields 1 (string), 2 (string list) and 3 (varint int).
                /// Anything else goes to ParseUnknownField, and a zero tag is rejected.
                /// </summary>
                public AnimationWithSound(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                            case 10: {
                                input.ReadString(out animation_);
                                break;
                            }
                            case 18: {
                                soundIds_ = input.ReadStringArray(tag);
                                break;
                            }
                            case 24: {
                                // The reader's return value becomes the presence flag, so a parsed
                                // weight of 0 still gives HasWeight true.
                                hasWeight = input.ReadInt32(out weight_);
                                break;
                            }
                        }
                    }
                    // Restores the shared empty collection so SoundIdsNullOrEmpty and
                    // CalcSerializedSize can read Count safely.
                    if (soundIds_ == null) {
                        soundIds_ = pb::ReadOnlyCollectionsCache.Get<string>();
                    }
                    input.CheckLastTagZero();
                }
                
                static AnimationWithSound() {
                    object.ReferenceEquals(global::Sh.Settings.Proto.Animal.Descriptor, null);
                }
                
                public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
                    return new global::Sh.Settings.Animal.Types.AnimationWithSound(input, extensionRegistry);
                }

                public static global::Sh.Settings.Animal.Types.AnimationWithSound DefaultInstance {
                    get { return defaultInstance; }
                }
                
                public override global::Sh.Settings.Animal.Types.AnimationWithSound DefaultInstanceForType {
                    get { return DefaultInstance; }
                }
                
                public string Animation {
                    get { return animation_; }
                }
                public bool SoundIdsNullOrEmpty {
                    get { return soundIds_.Count == 0; }
                }
                public sco::ReadOnlyCollection<string> SoundIdsList {
                    get { return soundIds_; }
                }

                public bool HasWeight {
                    get { return hasWeight; }
                }
                public int Weight {
                    get { return weight_; }
                }
                /// <summary>
                /// Animation is always written, sound ids only when the list is non-empty, and
                /// weight only when its flag is set.
                /// </summary>
                public override void WriteTo(pb::ICodedOutputStream output) {
                    CalcSerializedSize();
                    output.WriteString(1, animation_);
                    if (soundIds_ != null && soundIds_.Count > 0) {
                        output.WriteStringArray(2, soundIds_);
                    }
                    if (hasWeight) {
                        output.WriteInt32(3, weight_);
                    }
                }
                
                public override int SerializedSize {
                    get { return CalcSerializedSize(); }
                }
                
                /// <summary>
                /// Sums field 1, the string list and the optional weight. With sound ids "a" and
                /// "bc", the no-tag sizes are 1+1 and 1+2, giving dataSize 5; adding 2 tag bytes
                /// gives 7.
                /// </summary>
                private int CalcSerializedSize() {
                    int size = 0;
                    size += pb::CodedOutputStream.ComputeStringSize(1, animation_);
                    {
                        int dataSize = 0;
                        foreach (string element in SoundIdsList) {
                            dataSize += pb::CodedOutputStream.ComputeStringSizeNoTag(element);
                        }
                        size += dataSize;
                        // Adds one byte per element because tag 18 is below 128 and so fits in a
                        // single varint byte.
                        size += soundIds_.Count;
                    }
                    if (hasWeight) {
                        size += pb::CodedOutputStream.ComputeInt32Size(3, weight_);
                    }
                    return size;
                }

                public override int GetHashCode() {
                    return 0;
                }

                public override bool Equals(object obj) {
                    global::Sh.Settings.Animal.Types.AnimationWithSound other = obj as global::Sh.Settings.Animal.Types.AnimationWithSound;
                    if (other == null) {
                        return false;
                    }
                    if (animation_ != other.animation_) return false;
                    // Same-reference lists skip the loop; otherwise the counts must match and the
                    // strings are compared by text in order.
                    if (soundIds_ != other.soundIds_) {
                      if (soundIds_.Count != other.soundIds_.Count) {
                        return false; 
                      }
                      for (int ix=0; ix < soundIds_.Count; ix++) {
                        if (soundIds_[ix] != other.soundIds_[ix]) {
                          return false;
                        }
                      }
                    }
                    // Weight values are compared only when both messages have the flag set.
                    if (hasWeight != other.hasWeight || (hasWeight && !weight_.Equals(other.weight_))) return false;
                    return true;
                }

                /// <summary>
                /// Sound ids print as a list, and weight only according to its presence flag.
                /// </summary>
                public override void PrintTo(global::System.Text.StringBuilder writer) {
                    PrintField("animation", true, animation_, writer);
                    PrintField("soundIds", soundIds_, writer);
                    PrintField("weight", hasWeight, weight_, writer);
                }
            }
        }
        #endregion
        
    }
}

#region Extensions

namespace Sh.Settings.Proto {
    /// <summary>
    /// Holds the Descriptor field whose read in the static constructors of AutoClicker and Target
    /// runs this class's initializer first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class AutoClicker {
        #region Static variables
        internal static readonly object Descriptor;
        #endregion
        static AutoClicker() {
            #region Descriptor
            // The field is null, so those static constructor reads see null.
            Descriptor = null;
            #endregion
        }
        /// <summary>
        /// The body is empty, so the registry passed in is left as it was.
        /// </summary>
        public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
          
        }
    }
}

#endregion
