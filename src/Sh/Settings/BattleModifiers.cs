/*
 * Defines immutable protocol buffer lite messages for battle settings: a BattleModifier carrying a
 * type enum and a description, plus modifier messages that attach to it as extensions at field
 * numbers 100 to 105. The static constructor of BattleModifiers builds every extension object and
 * stores it in the Ext field of the matching modifier class. RegisterAllExtensions adds those
 * extensions to an ExtensionRegistry. Each message's static constructor reads
 * BattleModifiers.Descriptor so that this setup runs before the message is used. Messages are read
 * by a constructor that loops over wire tags and written by WriteTo, with SerializedSize summing
 * the same fields WriteTo emits.
 */
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.Settings {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class BattleModifiers {
      #region Extensions
      /// <summary>
      /// Holds only null; it exists so that reading it from a message's static constructor forces
      /// this class's static constructor to run first.
      /// </summary>
      internal static readonly object Descriptor;
      /// <summary>
      /// Builds one extension of BattleModifier per modifier message, passing the modifier's
      /// default instance as the prototype and a field number that matches that class's
      /// ExtFieldNumber, for example 100 for ConsecutiveWinsDebuffModifier; until this runs, each
      /// Ext field is null.
      /// </summary>
      static BattleModifiers() {
        Descriptor = null;
        global::Sh.Settings.ConsecutiveWinsDebuffModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.ConsecutiveWinsDebuffModifier>("Sh.Settings.ConsecutiveWinsDebuffModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.ConsecutiveWinsDebuffModifier.DefaultInstance, null, 100, pbd::FieldType.Message);
        global::Sh.Settings.OverrideBattleTimeModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.OverrideBattleTimeModifier>("Sh.Settings.OverrideBattleTimeModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.OverrideBattleTimeModifier.DefaultInstance, null, 101, pbd::FieldType.Message);
        global::Sh.Settings.DamageMultiplierModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.DamageMultiplierModifier>("Sh.Settings.DamageMultiplierModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.DamageMultiplierModifier.DefaultInstance, null, 102, pbd::FieldType.Message);
        global::Sh.Settings.DisableAbilitiesModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.DisableAbilitiesModifier>("Sh.Settings.DisableAbilitiesModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.DisableAbilitiesModifier.DefaultInstance, null, 103, pbd::FieldType.Message);
        global::Sh.Settings.MaxHealthMultiplierModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.MaxHealthMultiplierModifier>("Sh.Settings.MaxHealthMultiplierModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.MaxHealthMultiplierModifier.DefaultInstance, null, 104, pbd::FieldType.Message);
        global::Sh.Settings.ValueMultiplierModifier.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.ValueMultiplierModifier>("Sh.Settings.ValueMultiplierModifier.ext", global::Sh.Settings.BattleModifier.DefaultInstance, null, global::Sh.Settings.ValueMultiplierModifier.DefaultInstance, null, 105, pbd::FieldType.Message);
      }
      /// <summary>
      /// A registry filled here must be passed to the BattleModifier parsing constructor for its
      /// fields 100 to 105 to be decoded as modifier messages.
      /// </summary>
      public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
        registry.Add(global::Sh.Settings.ConsecutiveWinsDebuffModifier.Ext);
        registry.Add(global::Sh.Settings.OverrideBattleTimeModifier.Ext);
        registry.Add(global::Sh.Settings.DamageMultiplierModifier.Ext);
        registry.Add(global::Sh.Settings.DisableAbilitiesModifier.Ext);
        registry.Add(global::Sh.Settings.MaxHealthMultiplierModifier.Ext);
        registry.Add(global::Sh.Settings.ValueMultiplierModifier.Ext);
      }
      #endregion
    }
    #endregion
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class BattleModifier : pb::ExtendableMessageLite<BattleModifier> {
      /// <summary>
      /// Type 0 (DISABLE_CORPSE_TELEPORTATION) and a null description, the values a freshly parsed
      /// message keeps when neither field appears.
      /// </summary>
      private static readonly BattleModifier defaultInstance = new BattleModifier(global::Sh.Settings.BattleModifier.Types.BattleModifierType.DISABLE_CORPSE_TELEPORTATION, default(string));
      #region Constructors
      private BattleModifier() { }
      
      /// <summary>
      /// Stores both values as given; a null description is accepted without a check.
      /// </summary>
      public BattleModifier(global::Sh.Settings.BattleModifier.Types.BattleModifierType _type, string _description) {
        type_ = _type ;
        description_ = _description;
      }
      
      /// <summary>
      /// Reads tags until the stream ends or an end-group tag arrives. A tag is the field number
      /// shifted left three bits plus the wire type, so 16 is field 2 as a varint (2 &lt;&lt; 3 |
      /// 0) and 26 is field 3 length-delimited (3 &lt;&lt; 3 | 2). Tag 0 is rejected, and any other
      /// tag, extensions included, goes to ParseUnknownField together with the registry.
      /// </summary>
      public BattleModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 16: {
              // A later occurrence of field 2 overwrites an earlier one.
              input.ReadEnum<global::Sh.Settings.BattleModifier.Types.BattleModifierType>(ref type_);
              break;
            }
            case 26: {
              input.ReadString(out description_);
              break;
            }
          }
        }
        input.CheckLastTagZero();
      }
      
      /// <summary>
      /// The comparison result is discarded; reading the static field triggers the BattleModifiers
      /// static constructor, which fills every Ext field.
      /// </summary>
      static BattleModifier() {
        object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
      }
      #endregion
      #region Nested types
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static class Types {
        /// <summary>
        /// These numeric values go on the wire as field 2, cast to int in WriteTo and
        /// CalcSerializedSize.
        /// </summary>
        public enum BattleModifierType {
          DISABLE_CORPSE_TELEPORTATION = 0,
          CONSECUTIVE_WINS_DEBUFF = 1,
          OVERRIDE_BATTLE_TIME = 2,
          DAMAGE_MULTIPLIER = 3,
          DISABLE_ABILITIES = 4,
          MAX_HEALTH_MULTIPLIER = 5,
          HEAL_MULTIPLIER = 6,
          ABILITY_COOLDOWN_MULTIPLIER = 7,
        }
      }
      #endregion
      
      /// <summary>
      /// Called on a default instance, this acts as a factory that parses a fresh message from the
      /// stream.
      /// </summary>
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new BattleModifier(input, extensionRegistry);
      }
      
      private readonly global::Sh.Settings.BattleModifier.Types.BattleModifierType type_ = global::Sh.Settings.BattleModifier.Types.BattleModifierType.DISABLE_CORPSE_TELEPORTATION;
      
      private readonly string description_;
      
      public static BattleModifier DefaultInstance {
        get {return defaultInstance;}
      }
      
      public override BattleModifier DefaultInstanceForType {
        get { return DefaultInstance; }
      }
      
      
      public global::Sh.Settings.BattleModifier.Types.BattleModifierType Type {
        get { return type_; }
      }
      
      public string Description {
        get { return description_; }
      }
      
      /// <summary>
      /// Writes type and description even when they hold default values, then lets the extension
      /// writer emit every extension with a field number below 536870912, which is 2^29, one above
      /// the largest field number protobuf allows.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        pb::ExtendableMessageLite<BattleModifier>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
        output.WriteEnum(2, (int) Type, Type);
        output.WriteString(3, Description);
        extensionWriter.WriteUntil(536870912, output);
      }
      
      public override int SerializedSize {
        get {return CalcSerializedSize();}
      }
      
      /// <summary>
      /// Must count exactly what WriteTo emits: the enum field, the string field, and all
      /// extensions through ExtensionsSerializedSize.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Type);
        size += pb::CodedOutputStream.ComputeStringSize(3, Description);
        size += ExtensionsSerializedSize;
        return size;
      }
      
      /// <summary>
      /// Every instance hashes to 0, which stays consistent with Equals whatever the field values.
      /// </summary>
      public override int GetHashCode() {
        return 0;
      }
      
      /// <summary>
      /// Compares type, then description by string value, so two null descriptions count as equal,
      /// then defers to base.Equals for what the base class holds.
      /// </summary>
      public override bool Equals(object obj) {
        BattleModifier other = obj as BattleModifier;
        if (other == null) {
          return false;
        }
        if (type_ != other.type_) return false;
        if (description_ != other.description_) return false;
        if (!base.Equals(other)) {
          return false;
        }
        return true;
      }
      
      /// <summary>
      /// Prints the two own fields first, then whatever the base class adds.
      /// </summary>
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("type", true, type_, writer);
        PrintField("description", true, description_, writer);
        base.PrintTo(writer);
      }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ConsecutiveWinsDebuffModifier : pb::GeneratedMessageLite<ConsecutiveWinsDebuffModifier> {
      /// <summary>
      /// A null list here becomes the cached empty collection through the constructor below.
      /// </summary>
      private static readonly ConsecutiveWinsDebuffModifier defaultInstance = new ConsecutiveWinsDebuffModifier(default(scg::IList<float>));
      #region Constructors
      /// <summary>
      /// Null becomes the library's cached empty read-only collection. Otherwise the list is
      /// wrapped rather than copied, so later changes to the caller's list show through this
      /// message.
      /// </summary>
      public ConsecutiveWinsDebuffModifier(scg::IList<float> _modifiers) {
        modifiers_ = null == _modifiers ? pb::ReadOnlyCollectionsCache.Get<float>() : new sco::ReadOnlyCollection<float>(_modifiers);
      }
      
      /// <summary>
      /// Field 1 can arrive as tag 10 (1 &lt;&lt; 3 | 2, length-delimited, packed floats) or tag 13
      /// (1 &lt;&lt; 3 | 5, a single 32-bit float). Both are handed to ReadFloatArray along with
      /// the tag, so it knows which form to read.
      /// </summary>
      public ConsecutiveWinsDebuffModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 10:
            case 13: {
              modifiers_ = input.ReadFloatArray(tag);
              break;
            }
          }
        }
        // Without this, a stream lacking field 1 would leave the field null; with it,
        // ModifiersList never returns null after parsing.
        if (modifiers_ == null) {
          modifiers_ = pb::ReadOnlyCollectionsCache.Get<float>();
        }
        input.CheckLastTagZero();
      }
      
      static ConsecutiveWinsDebuffModifier() {
        object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
      }
      #endregion
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new ConsecutiveWinsDebuffModifier(input, extensionRegistry);
      }
      
      private readonly sco::ReadOnlyCollection<float> modifiers_;
      
      /// <summary>
      /// Assigned by the BattleModifiers static constructor with field number 100, matching
      /// ExtFieldNumber below.
      /// </summary>
      public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.ConsecutiveWinsDebuffModifier> Ext;
      public const int ExtFieldNumber = 100;
      public static ConsecutiveWinsDebuffModifier DefaultInstance {
        get {return defaultInstance;}
      }
      
      public override ConsecutiveWinsDebuffModifier DefaultInstanceForType {
        get { return DefaultInstance; }
      }
      
      
      /// <summary>
      /// True for the cached empty collection that stands for a missing list.
      /// </summary>
      public bool ModifiersNullOrEmpty {
        get { return (modifiers_ == null) || (modifiers_.Count == 0); }
      }
      public sco::ReadOnlyCollection<float> ModifiersList {
        get { return modifiers_; }
      }
      
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        // An empty list writes nothing, so reading the output back yields the cached empty
        // collection again.
        if (null != modifiers_ && modifiers_.Count > 0) {
          output.WriteFloatArray(1, modifiers_);
        }
      }
      
      public override int SerializedSize {
        get {return CalcSerializedSize();}
      }
      
      /// <summary>
      /// Counts 4 bytes per float plus one byte per element for a one-byte tag, as if each value
      /// were its own fixed32 field. Three values give 12 + 3 = 15 bytes, and an empty list gives
      /// 0.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        {
          int dataSize = 0;
          dataSize = 4 * modifiers_.Count;
          size += dataSize;
          size += 1 * modifiers_.Count;
        }
        return size;
      }
      
      public override int GetHashCode() {
        return 0;
      }
      
      /// <summary>
      /// When both messages refer to the same collection, such as the shared empty one, the loop is
      /// skipped. Otherwise counts are compared and then elements with float !=, so a NaN element
      /// makes two otherwise identical messages unequal.
      /// </summary>
      public override bool Equals(object obj) {
        ConsecutiveWinsDebuffModifier other = obj as ConsecutiveWinsDebuffModifier;
        if (other == null) {
          return false;
        }
        if (modifiers_ != other.modifiers_) {
          if (modifiers_.Count != other.modifiers_.Count) return false;
          for (int ix=0; ix < modifiers_.Count; ix++) {
            if (modifiers_[ix] != other.modifiers_[ix]) return false;
          }
        }
        return true;
      }
      
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("modifiers", modifiers_, writer);
      }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class OverrideBattleTimeModifier : pb::GeneratedMessageLite<OverrideBattleTimeModifier> {
      /// <summary>
      /// BattleTime 0, the value kept when field 1 never appears in the stream.
      /// </summary>
      private static readonly OverrideBattleTimeModifier defaultInstance = new OverrideBattleTimeModifier(0F);
      #region Constructors
      private OverrideBattleTimeModifier() { }
      
      public OverrideBattleTimeModifier(float _battleTime) {
        battleTime_ = _battleTime;
      }
      
      /// <summary>
      /// Tag 13 is field 1 with wire type 5, a 32-bit float; when the field repeats, the last
      /// occurrence wins.
      /// </summary>
      public OverrideBattleTimeModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 13: {
              input.ReadFloat(out battleTime_);
              break;
            }
          }
        }
        input.CheckLastTagZero();
      }
      
      static OverrideBattleTimeModifier() {
        object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
      }
      #endregion
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new OverrideBattleTimeModifier(input, extensionRegistry);
      }
      
      private readonly float battleTime_;
      
      public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.Settings.BattleModifier, global::Sh.Settings.OverrideBattleTimeModifier> Ext;
      public const int ExtFieldNumber = 101;
      public static OverrideBattleTimeModifier DefaultInstance {
        get {return defaultInstance;}
      }
      
      public override OverrideBattleTimeModifier DefaultInstanceForType {
        get { return DefaultInstance; }
      }
      
      
      public float BattleTime {
        get { return battleTime_; }
      }
      
      /// <summary>
      /// BattleTime is written even when it is 0, so the output is never empty.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        output.WriteFloat(1, BattleTime);
      }
      
      public override int SerializedSize {
        get {return CalcSerializedSize();}
      }
      
      /// <summary>
      /// Field 1 costs one tag byte plus four data bytes, 5 in total, whatever the value.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeFloatSize(1, BattleTime);
        return size;
      }
      
      public override int GetHashCode() {
        return 0;
      }
      
      /// <summary>
      /// Uses float !=, so NaN never equals itself, while 0 and -0 compare equal.
      /// </summary>
      public override bool Equals(object obj) {
        OverrideBattleTimeModifier other = obj as OverrideBattleTimeModifier;
        if (other == null) {
          return false;
        }
        if (battleTime_ != other.battleTime_) return false;
        return true;
      }
      
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("battleTime", true, battleTime_, writer);
      }
    }
    #endregion
}
