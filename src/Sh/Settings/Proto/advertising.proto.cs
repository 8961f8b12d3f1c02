/*
 * Defines immutable protocol-buffer messages for advertising settings. AdvertisingSettings holds
 * two message lists, five optional integers and a restriction list. AdvertisingOnClient, the
 * element type of its first list, holds an ad type, an enabled flag, an optional period and its
 * own restrictions. Each message is built either from values or from a coded input stream, where a
 * tag switch fills the fields and nested lists are read with the element type's DefaultInstance.
 * Each optional integer has its own has-flag, and WriteTo, CalcSerializedSize, Equals and PrintTo
 * all check it. The static Proto class only supplies a null Descriptor, which the message static
 * constructors touch.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings.Proto {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class AdvertisingSettings {
    /// <summary>
    /// Stays null. The message static constructors read it only so that this class initializes
    /// first.
    /// </summary>
    internal static readonly object Descriptor;
    static AdvertisingSettings() {
      Descriptor = null;
    }
  #region Extensions
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
  #endregion Messages
}

namespace Sh.Settings {

  #region Enums
  #endregion Enums
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AdvertisingSettings : pb::GeneratedMessageLite<AdvertisingSettings> {
    private static readonly AdvertisingSettings defaultInstance;
    private readonly sco::ReadOnlyCollection<Sh.Settings.AdvertisingOnClient> advertisingOnClient_;
    private readonly sco::ReadOnlyCollection<Sh.Settings.Advertising> advertising_;
    /// <summary>
    /// Each has-flag records whether its paired int was supplied, because a stored 0 alone cannot
    /// tell an absent value from an explicit zero.
    /// </summary>
    private readonly bool hasPortalAdvertisementId;
    private readonly int portalAdvertisementId_;
    private readonly bool hasTourneyAdvertisementId;
    private readonly int tourneyAdvertisementId_;
    private readonly bool hasFoodAdvertisementId;
    private readonly int foodAdvertisementId_;
    private readonly bool hasFoodResourcesPercent;
    private readonly int foodResourcesPercent_;
    private readonly bool hasFoodOfferDelayAfterRefuse;
    private readonly int foodOfferDelayAfterRefuse_;
    private readonly sco::ReadOnlyCollection<Sh.Settings.Restriction> foodAdvertisementRestrictions_;

    /// <summary>
    /// A null list is replaced by ReadOnlyCollectionsCache.Get, so no list field is ever null. A
    /// non-null list is wrapped, not copied, by ReadOnlyCollection, so later edits to the caller's
    /// list show through this message. A null optional int leaves its flag false and its value 0.
    /// For example, passing 5 for _foodResourcesPercent gives HasFoodResourcesPercent true and
    /// FoodResourcesPercent 5.
    /// </summary>
    public AdvertisingSettings(
        scg::IList<global::Sh.Settings.AdvertisingOnClient> _advertisingOnClient,
        scg::IList<global::Sh.Settings.Advertising> _advertising,
        int? _portalAdvertisementId,
        int? _tourneyAdvertisementId,
        int? _foodAdvertisementId,
        int? _foodResourcesPercent,
        int? _foodOfferDelayAfterRefuse,
        scg::IList<global::Sh.Settings.Restriction> _foodAdvertisementRestrictions) {
      if (_advertisingOnClient != null) {
        this.advertisingOnClient_ = new sco::ReadOnlyCollection<global::Sh.Settings.AdvertisingOnClient>(_advertisingOnClient);
      } else {
        this.advertisingOnClient_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AdvertisingOnClient>();
      }
      if (_advertising != null) {
        this.advertising_ = new sco::ReadOnlyCollection<global::Sh.Settings.Advertising>(_advertising);
      } else {
        this.advertising_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Advertising>();
      }
      if (_portalAdvertisementId != null) {
        portalAdvertisementId_ = _portalAdvertisementId.Value;
        hasPortalAdvertisementId = true;
      }
      if (_tourneyAdvertisementId != null) {
        tourneyAdvertisementId_ = _tourneyAdvertisementId.Value;
        hasTourneyAdvertisementId = true;
      }
      if (_foodAdvertisementId != null) {
        foodAdvertisementId_ = _foodAdvertisementId.Value;
        hasFoodAdvertisementId = true;
      }
      if (_foodResourcesPercent != null) {
        foodResourcesPercent_ = _foodResourcesPercent.Value;
        hasFoodResourcesPercent = true;
      }
      if (_foodOfferDelayAfterRefuse != null) {
        foodOfferDelayAfterRefuse_ = _foodOfferDelayAfterRefuse.Value;
        hasFoodOfferDelayAfterRefuse = true;
      }
      if (_foodAdvertisementRestrictions != null) {
        this.foodAdvertisementRestrictions_ = new sco::ReadOnlyCollection<global::Sh.Settings.Restriction>(_foodAdvertisementRestrictions);
      } else {
        this.foodAdvertisementRestrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
    }

    /// <summary>
    /// Readonly fields can be assigned here because this is a constructor. Anything the stream
    /// never mentions keeps its default, so a missing optional int reads as flag false and value 0.
    /// </summary>
    public AdvertisingSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Examples of the number * 8 + type encoding: 10 is field 1 length-delimited (1 * 8 + 2),
        // 24 is field 3 as a varint, and 66 is field 8 length-delimited. These field numbers match
        // the ones WriteTo uses.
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
            // The tag and the element type's DefaultInstance are passed along so that the input
            // can read each nested message of this field.
            advertisingOnClient_ = input.ReadMessageArray<global::Sh.Settings.AdvertisingOnClient>(tag, global::Sh.Settings.AdvertisingOnClient.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            advertising_ = input.ReadMessageArray<global::Sh.Settings.Advertising>(tag, global::Sh.Settings.Advertising.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            // The flag takes ReadInt32's boolean result, so presence is tied to the read of this
            // field.
            hasPortalAdvertisementId = input.ReadInt32(out portalAdvertisementId_);
            break;
          }
          case 32: {
            hasTourneyAdvertisementId = input.ReadInt32(out tourneyAdvertisementId_);
            break;
          }
          case 40: {
            hasFoodAdvertisementId = input.ReadInt32(out foodAdvertisementId_);
            break;
          }
          case 48: {
            hasFoodResourcesPercent = input.ReadInt32(out foodResourcesPercent_);
            break;
          }
          case 56: {
            hasFoodOfferDelayAfterRefuse = input.ReadInt32(out foodOfferDelayAfterRefuse_);
            break;
          }
          case 66: {
            foodAdvertisementRestrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // A list whose tag never appeared is still null here. Substituting the cached collection
      // keeps every list field non-null, which the NullOrEmpty properties and Equals rely on when
      // they dereference without checks.
      if (advertisingOnClient_ == null) { advertisingOnClient_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AdvertisingOnClient>(); }
      if (advertising_ == null) { advertising_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Advertising>(); }
      if (foodAdvertisementRestrictions_ == null) { foodAdvertisementRestrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>(); }
      input.CheckLastTagZero();
    }

    static AdvertisingSettings() {
      // The default instance passes null for each optional id, so it reports every Has
      // flag false with value 0.
      defaultInstance = new AdvertisingSettings(null, null, null, null, null, null, null, null);
      // Touching Descriptor forces the Proto AdvertisingSettings class to initialize. The
      // comparison result is unused.
      object.ReferenceEquals(global::Sh.Settings.Proto.AdvertisingSettings.Descriptor, null);
    }

    /// <summary>
    /// Checking Count alone is enough, because the list is never null after either constructor.
    /// </summary>
    public bool AdvertisingOnClientNullOrEmpty { get { return this.advertisingOnClient_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.AdvertisingOnClient> AdvertisingOnClientList {
      get { return advertisingOnClient_; }
    }
    public bool AdvertisingNullOrEmpty { get { return this.advertising_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.Advertising> AdvertisingList {
      get { return advertising_; }
    }
    /// <summary>
    /// PortalAdvertisementId returns 0 when HasPortalAdvertisementId is false, so callers must
    /// check the flag to tell absence from an explicit 0. The same holds for the tourney, food id,
    /// percent and delay pairs below.
    /// </summary>
    public bool HasPortalAdvertisementId {
      get { return hasPortalAdvertisementId; }
    }
    public int PortalAdvertisementId {
      get { return portalAdvertisementId_; }
    }
    public bool HasTourneyAdvertisementId {
      get { return hasTourneyAdvertisementId; }
    }
    public int TourneyAdvertisementId {
      get { return tourneyAdvertisementId_; }
    }
    public bool HasFoodAdvertisementId {
      get { return hasFoodAdvertisementId; }
    }
    public int FoodAdvertisementId {
      get { return foodAdvertisementId_; }
    }
    public bool HasFoodResourcesPercent {
      get { return hasFoodResourcesPercent; }
    }
    public int FoodResourcesPercent {
      get { return foodResourcesPercent_; }
    }
    public bool HasFoodOfferDelayAfterRefuse {
      get { return hasFoodOfferDelayAfterRefuse; }
    }
    public int FoodOfferDelayAfterRefuse {
      get { return foodOfferDelayAfterRefuse_; }
    }
    public bool FoodAdvertisementRestrictionsNullOrEmpty { get { return this.foodAdvertisementRestrictions_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.Restriction> FoodAdvertisementRestrictionsList {
      get { return foodAdvertisementRestrictions_; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      return new AdvertisingSettings(input, extensionRegistry);
    }

    public static AdvertisingSettings DefaultInstance {
      get { return defaultInstance; }
    }

    public override AdvertisingSettings DefaultInstanceForType { get { return DefaultInstance; } }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // An empty list writes nothing, which matches the zero it adds in CalcSerializedSize.
      if (advertisingOnClient_ != null && advertisingOnClient_.Count > 0) {
        output.WriteMessageArray(1, advertisingOnClient_);
      }
      if (advertising_ != null && advertising_.Count > 0) {
        output.WriteMessageArray(2, advertising_);
      }
      // Optional ints are written only when present. An explicit 0 is still sent, while an absent
      // value costs no bytes. For example, a present FoodResourcesPercent of 50 takes 2 bytes: tag
      // 48 plus one varint byte.
      if (hasPortalAdvertisementId) {
        output.WriteInt32(3, PortalAdvertisementId);
      }
      if (hasTourneyAdvertisementId) {
        output.WriteInt32(4, TourneyAdvertisementId);
      }
      if (hasFoodAdvertisementId) {
        output.WriteInt32(5, FoodAdvertisementId);
      }
      if (hasFoodResourcesPercent) {
        output.WriteInt32(6, FoodResourcesPercent);
      }
      if (hasFoodOfferDelayAfterRefuse) {
        output.WriteInt32(7, FoodOfferDelayAfterRefuse);
      }
      if (foodAdvertisementRestrictions_ != null && foodAdvertisementRestrictions_.Count > 0) {
        output.WriteMessageArray(8, foodAdvertisementRestrictions_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Adds up encoded sizes in the same order and under the same conditions as WriteTo. Each list
    /// element counts its tag, its length prefix and its body. The default instance adds up to 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (advertisingOnClient_ != null) {
        foreach (global::Sh.Settings.AdvertisingOnClient element in advertisingOnClient_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (advertising_ != null) {
        foreach (global::Sh.Settings.Advertising element in advertising_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (hasPortalAdvertisementId) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, PortalAdvertisementId);
      }
      if (hasTourneyAdvertisementId) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, TourneyAdvertisementId);
      }
      if (hasFoodAdvertisementId) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, FoodAdvertisementId);
      }
      if (hasFoodResourcesPercent) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, FoodResourcesPercent);
      }
      if (hasFoodOfferDelayAfterRefuse) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, FoodOfferDelayAfterRefuse);
      }
      if (foodAdvertisementRestrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in foodAdvertisementRestrictions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(8, element);
        }
      }
      return size;
    }
    /// <summary>
    /// Every instance returns the same hash, so hash-based collections tell instances apart only
    /// through Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      AdvertisingSettings other = obj as AdvertisingSettings;
      if (other == null) return false;
      // Lists that are the same reference skip the loop. Otherwise the counts must match and the
      // elements are compared pairwise by index, so the same elements in a different order count
      // as unequal.
      if(advertisingOnClient_ != other.advertisingOnClient_) {
        if(advertisingOnClient_.Count != other.advertisingOnClient_.Count) {
          return false;
        }
        for (int i = 0; i < advertisingOnClient_.Count; i++) {
          if(!advertisingOnClient_[i].Equals(other.advertisingOnClient_[i])) {
            return false;
          }
        }
      }

      if(advertising_ != other.advertising_) {
        if(advertising_.Count != other.advertising_.Count) {
          return false;
        }
        for (int i = 0; i < advertising_.Count; i++) {
          if(!advertising_[i].Equals(other.advertising_[i])) {
            return false;
          }
        }
      }

      // Presence must match first, and values are compared only when both are present. Two
      // instances that both lack the field are equal whatever their stored ints are.
      if(hasPortalAdvertisementId != other.hasPortalAdvertisementId || (hasPortalAdvertisementId && !portalAdvertisementId_.Equals(other.portalAdvertisementId_))) return false;

      if(hasTourneyAdvertisementId != other.hasTourneyAdvertisementId || (hasTourneyAdvertisementId && !tourneyAdvertisementId_.Equals(other.tourneyAdvertisementId_))) return false;

      if(hasFoodAdvertisementId != other.hasFoodAdvertisementId || (hasFoodAdvertisementId && !foodAdvertisementId_.Equals(other.foodAdvertisementId_))) return false;

      if(hasFoodResourcesPercent != other.hasFoodResourcesPercent || (hasFoodResourcesPercent && !foodResourcesPercent_.Equals(other.foodResourcesPercent_))) return false;

      if(hasFoodOfferDelayAfterRefuse != other.hasFoodOfferDelayAfterRefuse || (hasFoodOfferDelayAfterRefuse && !foodOfferDelayAfterRefuse_.Equals(other.foodOfferDelayAfterRefuse_))) return false;

      if(foodAdvertisementRestrictions_ != other.foodAdvertisementRestrictions_) {
        if(foodAdvertisementRestrictions_.Count != other.foodAdvertisementRestrictions_.Count) {
          return false;
        }
        for (int i = 0; i < foodAdvertisementRestrictions_.Count; i++) {
          if(!foodAdvertisementRestrictions_[i].Equals(other.foodAdvertisementRestrictions_[i])) {
            return false;
          }
        }
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Lists use their own overload. Optional ints pass their has-flag as the presence argument.
      PrintField("advertisingOnClient", advertisingOnClient_, writer);
      PrintField("advertising", advertising_, writer);
      PrintField("portalAdvertisementId", hasPortalAdvertisementId, portalAdvertisementId_, writer);
      PrintField("tourneyAdvertisementId", hasTourneyAdvertisementId, tourneyAdvertisementId_, writer);
      PrintField("foodAdvertisementId", hasFoodAdvertisementId, foodAdvertisementId_, writer);
      PrintField("foodResourcesPercent", hasFoodResourcesPercent, foodResourcesPercent_, writer);
      PrintField("foodOfferDelayAfterRefuse", hasFoodOfferDelayAfterRefuse, foodOfferDelayAfterRefuse_, writer);
      PrintField("foodAdvertisementRestrictions", foodAdvertisementRestrictions_, writer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AdvertisingOnClient : pb::GeneratedMessageLite<AdvertisingOnClient> {
    /// <summary>
    /// Leaves type, enabled and period at their zero defaults but still fills restrictions_, so the
    /// list is not null.
    /// </summary>
    private AdvertisingOnClient() {
      restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
    }
    private static readonly AdvertisingOnClient defaultInstance;
    private readonly global::Sh.Settings.AdvertisingOnClient.Types.AdType type_;
    private readonly bool enabled_;
    private readonly bool hasPeriod;
    private readonly int period_;
    private readonly sco::ReadOnlyCollection<Sh.Settings.Restriction> restrictions_;

    /// <summary>
    /// Type and enabled have no presence flag and are always set. Period follows the nullable
    /// pattern: null gives HasPeriod false and Period 0.
    /// </summary>
    public AdvertisingOnClient(
        global::Sh.Settings.AdvertisingOnClient.Types.AdType _type,
        bool _enabled,
        int? _period,
        scg::IList<global::Sh.Settings.Restriction> _restrictions) {
      type_ = _type;
      enabled_ = _enabled;
      if (_period != null) {
        period_ = _period.Value;
        hasPeriod = true;
      }
      if (_restrictions != null) {
        this.restrictions_ = new sco::ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions);
      } else {
        this.restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
    }

    public AdvertisingOnClient(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 as a varint (1 * 8 + 0) and is read as the enum. Tag 16 is field 2
          // for the bool, 24 is field 3 for the period, and 34 is field 4, length-delimited, for
          // restrictions.
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          case 16: {
            input.ReadBool(out enabled_);
            break;
          }
          case 24: {
            hasPeriod = input.ReadInt32(out period_);
            break;
          }
          case 34: {
            restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Keeps restrictions_ non-null when tag 34 never appeared.
      if (restrictions_ == null) { restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>(); }
      input.CheckLastTagZero();
    }

    static AdvertisingOnClient() {
      // The default has IRON_SOURCE (enum 0), disabled, and period 0 with its Has flag false.
      defaultInstance = new AdvertisingOnClient(global::Sh.Settings.AdvertisingOnClient.Types.AdType.IRON_SOURCE, false, null, null);
      object.ReferenceEquals(global::Sh.Settings.Proto.AdvertisingSettings.Descriptor, null);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// The member numbers are what goes on the wire, since WriteTo casts Type to int. Renumbering
      /// a member changes how existing encoded data is read.
      /// </summary>
      public enum AdType {
        IRON_SOURCE = 0,
        PILIGRIM_BANNER = 1,
        PILIGRIM_VIDEO = 2,
      }
    }
    #endregion

    public global::Sh.Settings.AdvertisingOnClient.Types.AdType Type {
      get { return type_; }
    }

    public bool Enabled {
      get { return enabled_; }
    }

    public bool HasPeriod {
      get { return hasPeriod; }
    }
    public int Period {
      get { return period_; }
    }

    public bool RestrictionsNullOrEmpty { get { return this.restrictions_.Count == 0; } }
    public sco::ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      return new AdvertisingOnClient(input, extensionRegistry);
    }

    public static AdvertisingOnClient DefaultInstance {
      get { return defaultInstance; }
    }

    public override AdvertisingOnClient DefaultInstanceForType { get { return DefaultInstance; } }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Type and Enabled are always written, so even the default instance serializes to 4 bytes: 2
      // for enum 0 under tag 8 and 2 for false under tag 16.
      output.WriteEnum(1, (int) Type, Type);
      output.WriteBool(2, Enabled);
      if (hasPeriod) {
        output.WriteInt32(3, Period);
      }
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(4, restrictions_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeBoolSize(2, Enabled);
      if (hasPeriod) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Period);
      }
      // Each restriction adds its tag byte, its length prefix and its body.
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction element in restrictions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      AdvertisingOnClient other = obj as AdvertisingOnClient;
      if (other == null) return false;
      // Type and enabled are compared unconditionally because they have no presence flags. Period
      // is compared like the optional ints in AdvertisingSettings, and restrictions by count and
      // then element by element in order.
      if(!type_.Equals(other.type_)) return false;
      if(!enabled_.Equals(other.enabled_)) return false;
      if(hasPeriod != other.hasPeriod || (hasPeriod && !period_.Equals(other.period_))) return false;

      if(restrictions_ != other.restrictions_) {
        if(restrictions_.Count != other.restrictions_.Count) {
          return false;
        }
        for (int i = 0; i < restrictions_.Count; i++) {
          if(!restrictions_[i].Equals(other.restrictions_[i])) {
            return false;
          }
        }
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Passing true marks type and enabled as always present, while period passes hasPeriod.
      PrintField("type", true, type_, writer);
      PrintField("enabled", true, enabled_, writer);
      PrintField("period", hasPeriod, period_, writer);
      PrintField("restrictions", restrictions_, writer);
    }
  }
  #endregion
}

#endregion Designer generated code
