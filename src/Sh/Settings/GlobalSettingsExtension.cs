/*
 * Defines seven protocol buffer lite message types for settings data, each holding its values in
 * readonly fields. Each type is built either from explicit constructor arguments or by a
 * constructor that reads tagged fields from an ICodedInputStream until the stream ends or an
 * end-group tag appears. Serialization runs the other way: WriteTo emits the same field numbers
 * that parsing accepts, and SerializedSize reports the byte count of that output. Five static
 * constructors touch GlobalSettings.Descriptor and two touch Happiness.Descriptor, so the
 * descriptor class is initialized before any message type is first used. Equality compares field
 * by field, while every hash code is 0.
 */
using Google.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
namespace Sh.Settings {
  namespace Proto {
    /// <summary>
    /// Holds the descriptor slot read by the static constructors of IncreaseSettings and
    /// BonusCoefficient; reading it forces this class's static constructor to run first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Happiness {
      /// <summary>
      /// Stays null after static initialization; callers only compare it against null and throw the
      /// result away, so its value does not matter.
      /// </summary>
      internal static readonly object Descriptor;
      static Happiness() {
        Descriptor = null;
      }
      /// <summary>
      /// Adds nothing to the registry, so passing a registry through this class leaves it
      /// unchanged.
      /// </summary>
      public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      }
    }
  }
}
#region Messages

namespace Sh.Settings {
  /// <summary>
  /// Pairs one unit stat with an ordered list of stat-value/coefficient entries, and reads and
  /// writes them as fields 1 and 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RoomTimeByStatModify : pb::GeneratedMessageLite<RoomTimeByStatModify> {
    /// <summary>
    /// Built with a null list, so the shared default has an empty cached collection rather than a
    /// null one.
    /// </summary>
    private static readonly RoomTimeByStatModify defaultInstance = new RoomTimeByStatModify(global::Sh.Settings.UnitStat.UNKNOWN_UNIT_STAT, null);

    private readonly global::Sh.Settings.UnitStat statType_;
    /// <summary>
    /// Never null once any constructor finishes, because each one falls back to the cached empty
    /// collection; CoefficientsNullOrEmpty and Equals depend on this.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient> coefficients_;

    /// <summary>
    /// Reading GlobalSettings.Descriptor runs that class's type initializer before this type is
    /// used; the ReferenceEquals result is discarded.
    /// </summary>
    static RoomTimeByStatModify() {
      object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
    }

    /// <summary>
    /// Gives instances built without arguments an empty list, keeping the non-null invariant on
    /// coefficients_.
    /// </summary>
    private RoomTimeByStatModify() {
      coefficients_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient>();
    }

    /// <summary>
    /// ReadOnlyCollection wraps the caller's list without copying it, so later changes to that list
    /// show through CoefficientsList; a null list becomes the cached empty collection.
    /// </summary>
    public RoomTimeByStatModify(global::Sh.Settings.UnitStat _statType, IList<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient> _coefficients) {
      statType_ = _statType;
      coefficients_ = _coefficients != null ? new sco::ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient>(_coefficients) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient>();
    }

    /// <summary>
    /// Parsing happens in a constructor because C# lets readonly fields be passed by ref or out
    /// only inside one. If field 1 never appears, statType_ keeps default(UnitStat), the enum's
    /// zero value.
    /// </summary>
    public RoomTimeByStatModify(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A tag of 0 is not a legal protobuf key, so the stream is rejected instead of looping
          // on it.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was nested as a group, so parsing stops here and
            // control returns to the enclosing reader.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags that match no field of this message go to ParseUnknownField instead of failing
            // the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 8 is field 1 with varint wire type (1 << 3 | 0 = 8), holding the stat enum.
          case 8: {
            input.ReadEnum(ref statType_);
            break;
          }
          // Tag 18 is field 2 with length-delimited wire type (2 << 3 | 2 = 18); each entry is
          // parsed using ModifyCoefficient's default instance as its prototype.
          case 18: {
            coefficients_ = input.ReadMessageArray(tag, global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Input without any field 2 leaves the list unset, so it is replaced with the empty cached
      // collection to keep the non-null invariant.
      if (coefficients_ == null) {
        coefficients_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient>();
      }
      input.CheckLastTagZero();
    }
    public static RoomTimeByStatModify DefaultInstance {
      get { return defaultInstance; }
    }

    public override RoomTimeByStatModify DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.RoomTimeByStatModify(input, extensionRegistry);
    }

    public global::Sh.Settings.UnitStat StatType {
      get { return statType_; }
    }

    /// <summary>
    /// Only checks Count, which is safe because coefficients_ is never null after construction.
    /// </summary>
    public bool CoefficientsNullOrEmpty {
      get { return coefficients_.Count == 0; }
    }

    public sco::ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient> CoefficientsList {
      get { return coefficients_; }
    }

    /// <summary>
    /// Field 1 is written even when it holds the enum's zero value, so a parsed copy always sees it
    /// explicitly.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) statType_, statType_);
      // An empty list writes nothing for field 2, and parsing that output takes the null fallback
      // back to an empty collection.
      if (coefficients_ != null && coefficients_.Count > 0) {
        output.WriteMessageArray(2, coefficients_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds the tagged size of field 1 to the tagged size of each list entry. For example, an enum
    /// value of 2 and no entries gives 1 tag byte plus 1 varint byte, so 2.
    /// </summary>
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeEnumSize(1, (int) StatType);
      if (coefficients_ != null) {
        foreach (global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient element in coefficients_) {
          serialized_size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return serialized_size;
    }
    /// <summary>
    /// Every instance hashes to 0, so in hash-based collections Equals alone tells instances apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Compares the stat first, then the lists element by element in order. The same entries in a
    /// different order make the result false.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.RoomTimeByStatModify other = obj as global::Sh.Settings.RoomTimeByStatModify;
      if (other == null) {
        return false;
      }
      if (statType_ != other.statType_) return false;
      // When both sides share one collection instance, such as the cached empty one, the element
      // loop is skipped.
      if (coefficients_ != other.coefficients_) {
        if(coefficients_.Count != other.coefficients_.Count) { return false; }
        for(int ix=0; ix < coefficients_.Count; ix++) {
          if(!coefficients_[ix].Equals(other.coefficients_[ix])) {
            return false;
          }
        }
      }
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("statType", true, statType_, writer);
      PrintField("coefficients", coefficients_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One entry of the coefficient list, pairing an integer stat value with a float coefficient
      /// in fields 1 and 2.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ModifyCoefficient : pb::GeneratedMessageLite<ModifyCoefficient> {
        private static readonly ModifyCoefficient defaultInstance = new ModifyCoefficient(0, 0F);
        private readonly int statValue_;
        private readonly float coefficient_;

        static ModifyCoefficient() {
          object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
        }

        private ModifyCoefficient() {
        }

        public ModifyCoefficient(int _statValue, float _coefficient) {
          statValue_ = _statValue;
          coefficient_ = _coefficient;
        }

        /// <summary>
        /// Fields that never appear keep their zero defaults, so an empty input yields statValue 0
        /// and coefficient 0.
        /// </summary>
        public ModifyCoefficient(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out statValue_);
                break;
              }
              // Tag 21 is field 2 with fixed32 wire type (2 << 3 | 5 = 21), the four-byte encoding
              // of a float.
              case 21: {
                input.ReadFloat(out coefficient_);
                break;
              }
            }
          }

          input.CheckLastTagZero();
        }
        public static ModifyCoefficient DefaultInstance {
          get { return defaultInstance; }
        }

        public override ModifyCoefficient DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient(input, extensionRegistry);
        }

        public int StatValue {
          get { return statValue_; }
        }

        public float Coefficient {
          get { return coefficient_; }
        }

        /// <summary>
        /// Both fields are always written, zeros included, so the output size is the same formula
        /// as CalcSerializedSize.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, statValue_);
          output.WriteFloat(2, coefficient_);
        }
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// For statValue 300 and any coefficient: field 1 takes a 1-byte tag plus a 2-byte varint,
        /// and field 2 takes a 1-byte tag plus 4 bytes, for 8 in total. A negative statValue costs
        /// 10 varint bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int serialized_size = 0;
          serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, statValue_);
          serialized_size += pb::CodedOutputStream.ComputeFloatSize(2, coefficient_);
          return serialized_size;
        }
        public override int GetHashCode() {
          return 0;
        }
        public override bool Equals(object obj) {
          global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient other = obj as global::Sh.Settings.RoomTimeByStatModify.Types.ModifyCoefficient;
          if (other == null) {
            return false;
          }
          if (statValue_ != other.statValue_) return false;
          // Compares floats with !=, so a NaN coefficient makes Equals return false even when an
          // instance is compared with itself.
          if (coefficient_ != other.coefficient_) return false;
          return true;
        }
        public override void PrintTo(StringBuilder writer) {
          PrintField("statValue", true, statValue_, writer);
          PrintField("coefficient", true, coefficient_, writer);
        }
      }
      
    }
    #endregion
  }
  /// <summary>
  /// Three display period integers that are always present, plus an optional button-level threshold
  /// tracked by a separate presence flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ShopButtonAnimalIcon : pb::GeneratedMessageLite<ShopButtonAnimalIcon> {
    private static readonly ShopButtonAnimalIcon defaultInstance = new ShopButtonAnimalIcon(0, 0, 0, null);
    private readonly int fullDisplayPeriod_;
    private readonly int showIconPeriod_;
    private readonly int doNotShowIconPeriod_;
    /// <summary>
    /// Records whether field 4 was given; without it, a level of 0 could not be told apart from an
    /// absent value.
    /// </summary>
    private readonly bool hasShowAnimalOnButtonLevel;
    private readonly int showAnimalOnButtonLevel_;

    static ShopButtonAnimalIcon() {
      object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
    }

    private ShopButtonAnimalIcon() {
    }

    /// <summary>
    /// A null level leaves the flag false and the value 0; a non-null level such as 5 sets both.
    /// </summary>
    public ShopButtonAnimalIcon(int _fullDisplayPeriod, int _showIconPeriod, int _doNotShowIconPeriod, int? _showAnimalOnButtonLevel) {
      fullDisplayPeriod_ = _fullDisplayPeriod;
      showIconPeriod_ = _showIconPeriod;
      doNotShowIconPeriod_ = _doNotShowIconPeriod;
      if (_showAnimalOnButtonLevel != null) {
        showAnimalOnButtonLevel_ = _showAnimalOnButtonLevel.Value;
        hasShowAnimalOnButtonLevel = true;
      }
    }

    public ShopButtonAnimalIcon(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out fullDisplayPeriod_);
            break;
          }
          case 16: {
            input.ReadInt32(out showIconPeriod_);
            break;
          }
          case 24: {
            input.ReadInt32(out doNotShowIconPeriod_);
            break;
          }
          case 32: {
            // The flag takes the boolean that ReadInt32 returns, so it is set only when field 4
            // (tag 32 = 4 << 3) is actually read from the stream.
            hasShowAnimalOnButtonLevel = input.ReadInt32(out showAnimalOnButtonLevel_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    public static ShopButtonAnimalIcon DefaultInstance {
      get { return defaultInstance; }
    }

    public override ShopButtonAnimalIcon DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.ShopButtonAnimalIcon(input, extensionRegistry);
    }

    public int FullDisplayPeriod {
      get { return fullDisplayPeriod_; }
    }

    public int ShowIconPeriod {
      get { return showIconPeriod_; }
    }

    public int DoNotShowIconPeriod {
      get { return doNotShowIconPeriod_; }
    }

    public bool HasShowAnimalOnButtonLevel {
      get { return hasShowAnimalOnButtonLevel; }
    }
    public int ShowAnimalOnButtonLevel {
      get { return showAnimalOnButtonLevel_; }
    }

    /// <summary>
    /// Fields 1 to 3 are always written; field 4 is written only when the presence flag is set,
    /// which keeps an absent level absent after a round trip.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, fullDisplayPeriod_);
      output.WriteInt32(2, showIconPeriod_);
      output.WriteInt32(3, doNotShowIconPeriod_);
      if (hasShowAnimalOnButtonLevel) {
        output.WriteInt32(4, showAnimalOnButtonLevel_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For periods 10, 5 and 5 with no level, each field costs 1 tag byte plus 1 varint byte,
    /// giving 6; adding level 20 brings it to 8.
    /// </summary>
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, fullDisplayPeriod_);
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(2, showIconPeriod_);
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(3, doNotShowIconPeriod_);
      if (hasShowAnimalOnButtonLevel) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(4, showAnimalOnButtonLevel_);
      }
      return serialized_size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      global::Sh.Settings.ShopButtonAnimalIcon other = obj as global::Sh.Settings.ShopButtonAnimalIcon;
      if (other == null) {
        return false;
      }
      if (fullDisplayPeriod_ != other.fullDisplayPeriod_) return false;
      if (showIconPeriod_ != other.showIconPeriod_) return false;
      if (doNotShowIconPeriod_ != other.doNotShowIconPeriod_) return false;
      // The level values are compared only when both sides have one, so two instances lacking a
      // level are equal whatever their stored value.
      if (hasShowAnimalOnButtonLevel != other.hasShowAnimalOnButtonLevel || (hasShowAnimalOnButtonLevel && !showAnimalOnButtonLevel_.Equals(other.showAnimalOnButtonLevel_))) return false;
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("fullDisplayPeriod", true, fullDisplayPeriod_, writer);
      PrintField("showIconPeriod", true, showIconPeriod_, writer);
      PrintField("doNotShowIconPeriod", true, doNotShowIconPeriod_, writer);
      // The presence flag is passed in, so the optional level is printed only when it was set.
      PrintField("showAnimalOnButtonLevel", hasShowAnimalOnButtonLevel, showAnimalOnButtonLevel_, writer);
    }
  }
  
  /// <summary>
  /// Holds one integer, the minimum throne room level, with 3 as its default.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PremiumSettings : pb::GeneratedMessageLite<PremiumSettings> {
    private static readonly PremiumSettings defaultInstance = new PremiumSettings(3);
    /// <summary>
    /// The initializer runs before every constructor body, so the private constructor and the
    /// parsing constructor both start from 3.
    /// </summary>
    private readonly int minLevelThroneRoomToshowPremium_ = 3;

    static PremiumSettings() {
      object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
    }

    private PremiumSettings() {
    }

    public PremiumSettings(int _minLevelThroneRoomToshowPremium) {
      minLevelThroneRoomToshowPremium_ = _minLevelThroneRoomToshowPremium;
    }

    /// <summary>
    /// If field 1 is missing from the input, the value stays 3 from the initializer rather than 0;
    /// for example, an empty stream yields 3.
    /// </summary>
    public PremiumSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out minLevelThroneRoomToshowPremium_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    public static PremiumSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override PremiumSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.PremiumSettings(input, extensionRegistry);
    }

    public int MinLevelThroneRoomToshowPremium {
      get { return minLevelThroneRoomToshowPremium_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, minLevelThroneRoomToshowPremium_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, minLevelThroneRoomToshowPremium_);
      return serialized_size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      global::Sh.Settings.PremiumSettings other = obj as global::Sh.Settings.PremiumSettings;
      if (other == null) {
        return false;
      }
      if (minLevelThroneRoomToshowPremium_ != other.minLevelThroneRoomToshowPremium_) return false;
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("minLevelThroneRoomToshowPremium", true, minLevelThroneRoomToshowPremium_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SharingItemsInfoToChat : pb::GeneratedMessageLite<SharingItemsInfoToChat> {
    /// <summary>
    /// The default instance uses GLOBAL, cooldown 0 and an empty rarity list.
    /// </summary>
    private static readonly SharingItemsInfoToChat defaultInstance = new SharingItemsInfoToChat(global::Sh.ServerInteraction.ChatType.GLOBAL, 0, null);

    /// <summary>
    /// GLOBAL comes through the initializer when parsing input that lacks field 1; other enum
    /// fields here without an initializer fall back to the zero value.
    /// </summary>
    private readonly global::Sh.ServerInteraction.ChatType chatType_ = global::Sh.ServerInteraction.ChatType.GLOBAL;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Rarity> rarities_;
    private readonly int cooldown_;

    static SharingItemsInfoToChat() {
      object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
    }

    private SharingItemsInfoToChat() {
      rarities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Rarity>();
    }

    /// <summary>
    /// Cooldown comes before the rarity list in the parameters, although on the wire rarities are
    /// field 2 and cooldown is field 3.
    /// </summary>
    public SharingItemsInfoToChat(global::Sh.ServerInteraction.ChatType _chatType, int _cooldown, IList<global::Sh.Settings.Rarity> _rarities) {
      chatType_ = _chatType;
      rarities_ = _rarities != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Rarity>(_rarities) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Rarity>();
      cooldown_ = _cooldown;
    }

    public SharingItemsInfoToChat(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum(ref chatType_);
            break;
          }
          // Repeated enums may arrive one value per varint key (tag 16) or packed into one
          // length-delimited block (tag 18), so both keys go to ReadEnumArray.
          case 16:
          case 18: {
            rarities_ = input.ReadEnumArray<global::Sh.Settings.Rarity>(tag);
            break;
          }
          case 24: {
            input.ReadInt32(out cooldown_);
            break;
          }
        }
      }

      // Input with no rarities leaves the field unset, so it falls back to the cached empty
      // collection and RaritiesNullOrEmpty can read Count safely.
      if (rarities_ == null) {
        rarities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Rarity>();
      }
      input.CheckLastTagZero();
    }
    public static SharingItemsInfoToChat DefaultInstance {
      get { return defaultInstance; }
    }

    public override SharingItemsInfoToChat DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.SharingItemsInfoToChat(input, extensionRegistry);
    }

    public global::Sh.ServerInteraction.ChatType ChatType {
      get { return chatType_; }
    }

    public bool RaritiesNullOrEmpty {
      get { return rarities_.Count == 0; }
    }

    public sco::ReadOnlyCollection<global::Sh.Settings.Rarity> RaritiesList {
      get { return rarities_; }
    }

    public int Cooldown {
      get { return cooldown_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) chatType_, chatType_);
      // An empty rarity list writes nothing for field 2, while chat type and cooldown are always
      // written.
      if (rarities_.Count > 0) {
        output.WriteEnumArray(2, rarities_);
      }
      output.WriteInt32(3, cooldown_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums the chat type field, the varint sizes of the rarities without tags, one tag byte per
    /// rarity, then the cooldown field.
    /// </summary>
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeEnumSize(1, (int) ChatType);
      int data_size = 0;
      foreach (var item in rarities_) {
        data_size += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) item);
      }
      serialized_size += data_size;
      // Counts one key byte for each rarity because field 2 fits in a one-byte key. For example,
      // rarities with values 1 and 3 take 2 data bytes plus 2 key bytes, so 4.
      serialized_size += 1 * rarities_.Count;
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(3, cooldown_);
      return serialized_size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      global::Sh.Settings.SharingItemsInfoToChat other = obj as global::Sh.Settings.SharingItemsInfoToChat;
      if (other == null) {
        return false;
      }
      if (chatType_ != other.chatType_) return false;
      // Rarities must match in count and order; a shared collection instance skips the loop.
      if (rarities_ != other.rarities_) {
        if(rarities_.Count != other.rarities_.Count) { return false; }
        for(int ix=0; ix < rarities_.Count; ix++) {
          if(rarities_[ix] != other.rarities_[ix]) {
            return false;
          }
        }
      }
      if (cooldown_ != other.cooldown_) return false;
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("chatType", true, chatType_, writer);
      PrintField("rarities", rarities_, writer);
      PrintField("cooldown", true, cooldown_, writer);
    }
  }
  
}
namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Pairs an increase event type with an integer amount, read and written as fields 1 and 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class IncreaseSettings : pb::GeneratedMessageLite<IncreaseSettings> {
    private static readonly IncreaseSettings defaultInstance = new IncreaseSettings(global::Sh.Settings.IncreaseEventType.BABY_BIRTH, 0);

    private readonly int value_;
    private readonly global::Sh.Settings.IncreaseEventType type_ = global::Sh.Settings.IncreaseEventType.BABY_BIRTH;

    /// <summary>
    /// Touches Happiness.Descriptor rather than GlobalSettings.Descriptor, so Happiness is the
    /// class initialized before this type is used.
    /// </summary>
    static IncreaseSettings() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Happiness.Descriptor, null);
    }

    private IncreaseSettings() {
    }

    public IncreaseSettings(global::Sh.Settings.IncreaseEventType _type, int _value) {
      type_ = _type;
      value_ = _value;
    }

    public IncreaseSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 holds the event type; if it is absent, the initializer's BABY_BIRTH remains.
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          // Tag 16 is field 2 as a varint (2 << 3 | 0 = 16); if it is absent, the amount stays 0.
          case 16: {
            input.ReadInt32(out value_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    public static IncreaseSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override IncreaseSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.IncreaseSettings(input, extensionRegistry);
    }

    public global::Sh.Settings.IncreaseEventType Type {
      get { return type_; }
    }

    public int Value {
      get { return value_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
      output.WriteInt32(2, value_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      serialized_size += pb::CodedOutputStream.ComputeInt32Size(2, value_);
      return serialized_size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      global::Sh.Settings.IncreaseSettings other = obj as global::Sh.Settings.IncreaseSettings;
      if (other == null) {
        return false;
      }
      if (type_ != other.type_) return false;
      if (value_ != other.value_) return false;
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("value", true, value_, writer);
    }
  }
  
  /// <summary>
  /// Pairs a bonus effect type with a float multiplier, read and written as fields 1 and 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BonusCoefficient : pb::GeneratedMessageLite<BonusCoefficient> {
    private static readonly BonusCoefficient defaultInstance = new BonusCoefficient(global::Sh.Settings.BonusEffectType.COLLECT_GOLD, 0F);

    private readonly float coefficient_;
    /// <summary>
    /// The initializer makes COLLECT_GOLD the parsed value whenever field 1 is missing from the
    /// input.
    /// </summary>
    private readonly global::Sh.Settings.BonusEffectType type_ = global::Sh.Settings.BonusEffectType.COLLECT_GOLD;

    static BonusCoefficient() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Happiness.Descriptor, null);
    }

    private BonusCoefficient() {
    }

    public BonusCoefficient(global::Sh.Settings.BonusEffectType _type, float _coefficient) {
      type_ = _type;
      coefficient_ = _coefficient;
    }

    public BonusCoefficient(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadEnum(ref type_);
            break;
          }
          // Tag 21 carries the coefficient as a four-byte fixed32 float; if it is absent, the
          // coefficient stays 0.
          case 21: {
            input.ReadFloat(out coefficient_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }
    public static BonusCoefficient DefaultInstance {
      get { return defaultInstance; }
    }

    public override BonusCoefficient DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.BonusCoefficient(input, extensionRegistry);
    }

    public global::Sh.Settings.BonusEffectType Type {
      get { return type_; }
    }

    public float Coefficient {
      get { return coefficient_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
      output.WriteFloat(2, coefficient_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int serialized_size = 0;
      serialized_size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      serialized_size += pb::CodedOutputStream.ComputeFloatSize(2, coefficient_);
      return serialized_size;
    }
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Equal only when both the effect type and the coefficient match; as with ModifyCoefficient, a
    /// NaN coefficient never compares equal.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.BonusCoefficient other = obj as global::Sh.Settings.BonusCoefficient;
      if (other == null) {
        return false;
      }
      if (type_ != other.type_) return false;
      if (coefficient_ != other.coefficient_) return false;
      return true;
    }
    public override void PrintTo(StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("coefficient", true, coefficient_, writer);
    }
  }
  #endregion
  
}

#endregion Messages
