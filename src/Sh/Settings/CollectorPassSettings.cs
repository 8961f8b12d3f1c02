/*
 * Holds the collector-pass settings as immutable protobuf-lite messages: a top-level
 * CollectorPassSettings carrying a collection-set id, an optional chest id, a list of
 * per-collection additional rewards and a purchase reward view, plus three nested message types.
 * Each type can be built directly from values or parsed from an ICodedInputStream, where a tag
 * switch fills readonly fields and hands unrecognised tags to ParseUnknownField. WriteTo and
 * CalcSerializedSize walk the same fields in the same order and apply the same presence checks, so
 * the size they report matches the bytes written. Equality compares field by field, recursing into
 * nested messages and list elements.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Root settings message; every field is readonly and set only in a constructor, so an instance
  /// never changes after it is built or parsed.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CollectorPassSettings : pb::GeneratedMessageLite<CollectorPassSettings> {
    /// <summary>
    /// Used only when no field values are supplied; it still sets the list so that Count is safe to
    /// read everywhere else.
    /// </summary>
    private CollectorPassSettings() {
      collectionsAdditonalRewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward>();
    }
    /// <summary>
    /// A null _mainRewardAddititonalChestId leaves the has-flag false, and a null list is replaced
    /// by the empty collection from ReadOnlyCollectionsCache, so the list field is never null.
    /// </summary>
    public CollectorPassSettings(
      int _collectionSetId,
      global::Sh.Settings.CollectorPassSettings.Types.PurchaseRewardView _rewardForPurchaseView,
      int? _mainRewardAddititonalChestId,
      scg::IList<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward> _collectionsAdditonalRewards) {
      collectionSetId_ = _collectionSetId;
      if (_mainRewardAddititonalChestId != null) {
        mainRewardAddititonalChestId_ = _mainRewardAddititonalChestId.Value;
        hasMainRewardAddititonalChestId = true;
      }
      // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to
      // that list remain visible through this message.
      collectionsAdditonalRewards_ = _collectionsAdditonalRewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward>(_collectionsAdditonalRewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward>();
      rewardForPurchaseView_ = _rewardForPurchaseView;
    }
    /// <summary>
    /// Reads tags until the stream ends or an end-group tag appears; each case number is the
    /// protobuf key (field number shifted left by 3, OR wire type).
    /// </summary>
    public CollectorPassSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A key of 0 has no valid field number, so the stream is rejected.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag finishes this message when it is read as a group; CheckLastTagZero
            // validates the stream position before returning early.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Key 8 is field 1 as a varint.
          case 8: {
            input.ReadInt32(out collectionSetId_);
            break;
          }
          case 16: {
            // Key 16 is field 2 as a varint; the has-flag takes the read result, so it becomes
            // true only when the value was actually read.
            hasMainRewardAddititonalChestId = input.ReadInt32(out mainRewardAddititonalChestId_);
            break;
          }
          // Key 26 is field 3, length-delimited; each element is parsed using the
          // HarvestCollectionAdditionalReward default instance as its prototype.
          case 26: {
            collectionsAdditonalRewards_ = input.ReadMessageArray(tag, CollectorPassSettings.Types.HarvestCollectionAdditionalReward.DefaultInstance, extensionRegistry);
            break;
          }
          // Key 42 is field 5, length-delimited; field 4 has no case and falls through to the
          // unknown-field handler.
          case 42: {
            rewardForPurchaseView_ = input.ReadMessage(global::Sh.Settings.CollectorPassSettings.Types.PurchaseRewardView.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // Covers a stream with no field 3, keeping the guarantee that the list is never null.
      if (collectionsAdditonalRewards_ == null) {
        collectionsAdditonalRewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward>();
      }
      input.CheckLastTagZero();
    }
    /// <summary>
    /// Passing 0 rather than null for the chest id means the default instance reports
    /// HasMainRewardAddititonalChestId as true with value 0, and its purchase view is null.
    /// </summary>
    private static readonly CollectorPassSettings defaultInstance = new CollectorPassSettings(0, null, 0, null);
    /// <summary>
    /// Reading CollectorPass.Descriptor forces that type's static initialization to run before this
    /// type is first used.
    /// </summary>
    static CollectorPassSettings() { object.ReferenceEquals(global::Sh.Settings.CollectorPass.Descriptor, null); }
/// <summary>
/// Lets the protobuf runtime parse a new instance through the prototype returned by
/// DefaultInstance.
/// </summary>
public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new CollectorPassSettings(input, extensionRegistry); }

public static CollectorPassSettings DefaultInstance {
      get { return defaultInstance; }
    }
    
public override CollectorPassSettings DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int collectionSetId_;
    public int CollectionSetId {
      get { return collectionSetId_; }
    }
    
    /// <summary>
    /// The flag distinguishes an explicit 0 from an absent chest id; the value is only meaningful
    /// while the flag is true.
    /// </summary>
    private readonly bool hasMainRewardAddititonalChestId;    private readonly int mainRewardAddititonalChestId_;
    public bool HasMainRewardAddititonalChestId {
      get { return hasMainRewardAddititonalChestId; }
    }
    public int MainRewardAddititonalChestId {
      get { return mainRewardAddititonalChestId_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward> collectionsAdditonalRewards_;
    /// <summary>
    /// Only Count is tested, which works because every constructor guarantees a non-null list.
    /// </summary>
    public bool CollectionsAdditonalRewardsNullOrEmpty {
      get { return collectionsAdditonalRewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward> CollectionsAdditonalRewardsList {
      get { return collectionsAdditonalRewards_; }
    }
    
    private readonly global::Sh.Settings.CollectorPassSettings.Types.PurchaseRewardView rewardForPurchaseView_;
    public global::Sh.Settings.CollectorPassSettings.Types.PurchaseRewardView RewardForPurchaseView {
      get { return rewardForPurchaseView_; }
    }

/// <summary>
/// Field 1 is always written, even when it is 0; field 2 is written only when its flag is set, the
/// list only when it is non-empty, and the view only when it is non-null.
/// </summary>
public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, collectionSetId_);
      if (hasMainRewardAddititonalChestId) {
        output.WriteInt32(2, mainRewardAddititonalChestId_);
      }
      if (collectionsAdditonalRewards_ != null && collectionsAdditonalRewards_.Count > 0) {
        output.WriteMessageArray(3, collectionsAdditonalRewards_);
      }
      if (rewardForPurchaseView_ != null) {
        output.WriteMessage(5, rewardForPurchaseView_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo: each term is the key size plus the encoded value size; for example
    /// collectionSetId 5 adds 1 + 1 = 2 bytes, while a negative int32 adds 1 + 10.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, collectionSetId_);
      if (hasMainRewardAddititonalChestId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, mainRewardAddititonalChestId_);
      }
      // Each list element is sized as its own field-3 entry, so an empty list contributes nothing.
      if (collectionsAdditonalRewards_ != null) {
        foreach (CollectorPassSettings.Types.HarvestCollectionAdditionalReward element in collectionsAdditonalRewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (rewardForPurchaseView_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(5, rewardForPurchaseView_);
      }
      return size;
    }

/// <summary>
/// A constant hash keeps equal instances hashing alike, but every instance lands in the same hash
/// bucket.
/// </summary>
public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CollectorPassSettings other = obj as CollectorPassSettings;
      if (other == null) { return false; }
      if (collectionSetId_ != other.collectionSetId_) return false;
      if (hasMainRewardAddititonalChestId != other.hasMainRewardAddititonalChestId ||
          (hasMainRewardAddititonalChestId && !mainRewardAddititonalChestId_.Equals(other.mainRewardAddititonalChestId_))) return false;
      // When both sides hold the same list instance, the element loop is skipped; otherwise
      // lengths are compared first, then elements in order, so reordered lists are unequal.
      if (collectionsAdditonalRewards_ != other.collectionsAdditonalRewards_) {
        if (collectionsAdditonalRewards_.Count != other.collectionsAdditonalRewards_.Count) { return false; }
        for (int ix=0; ix < collectionsAdditonalRewards_.Count; ++ix) {
            if (!collectionsAdditonalRewards_[ix].Equals(other.collectionsAdditonalRewards_[ix])) { return false; }
        }
      }
      // A null view equals only a null view; otherwise the check defers to the nested view's
      // Equals.
      if (rewardForPurchaseView_ == null && other.rewardForPurchaseView_ != null || rewardForPurchaseView_ != null && !rewardForPurchaseView_.Equals(other.rewardForPurchaseView_)) { return false; }
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("collectionSetId", true, collectionSetId_, writer);
      // The chest id is printed only while its has-flag is set; the other fields are always
      // printed.
      PrintField("mainRewardAddititonalChestId", hasMainRewardAddititonalChestId, mainRewardAddititonalChestId_, writer);
      PrintField("collectionsAdditonalRewards", collectionsAdditonalRewards_, writer);
      PrintField("rewardForPurchaseView", true, rewardForPurchaseView_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Icon and description text shown for the purchase reward; both are length-delimited strings
      /// under keys 10 (field 1) and 18 (field 2).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PurchaseRewardView : pb::GeneratedMessageLite<PurchaseRewardView> {
        private PurchaseRewardView() {
        }
        public PurchaseRewardView(
          string _icon,
          string _description) {
          icon_ = _icon;
          description_ = _description;
        }
        public PurchaseRewardView(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadString(out icon_);
                break;
              }
              case 18: {
                input.ReadString(out description_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        private static readonly PurchaseRewardView defaultInstance = new PurchaseRewardView((string) null, null);
        static PurchaseRewardView() { object.ReferenceEquals(global::Sh.Settings.CollectorPass.Descriptor, null); }
public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new PurchaseRewardView(input, extensionRegistry); }

public static PurchaseRewardView DefaultInstance {
          get { return defaultInstance; }
        }
        
public override PurchaseRewardView DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly string icon_;
        public string Icon {
          get { return icon_; }
        }
        
        private readonly string description_;
        public string Description {
          get { return description_; }
        }

/// <summary>
/// Both strings are written on every call, with no presence check, unlike the optional fields of
/// the parent message.
/// </summary>
public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteString(1, icon_);
          output.WriteString(2, description_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeStringSize(1, icon_);
          size += pb::CodedOutputStream.ComputeStringSize(2, description_);
          return size;
        }

public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      PurchaseRewardView other = obj as PurchaseRewardView;
      if (other == null) { return false; }
      // String != compares contents ordinally, and two null strings compare equal.
      if (icon_ != other.icon_) return false;
      if (description_ != other.description_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("icon", true, icon_, writer);
      PrintField("description", true, description_, writer);
    }
    }
      /// <summary>
      /// Same wire layout as PurchaseRewardView (field 1 icon, field 2 description), but a distinct
      /// type, used inside HarvestCollectionAdditionalReward.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class AdditionalRewardView : pb::GeneratedMessageLite<AdditionalRewardView> {
        private AdditionalRewardView() {
        }
        public AdditionalRewardView(
          string _icon,
          string _description) {
          icon_ = _icon;
          description_ = _description;
        }
        public AdditionalRewardView(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadString(out icon_);
                break;
              }
              case 18: {
                input.ReadString(out description_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        private static readonly AdditionalRewardView defaultInstance = new AdditionalRewardView((string) null, null);
        static AdditionalRewardView() { object.ReferenceEquals(global::Sh.Settings.CollectorPass.Descriptor, null); }
public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new AdditionalRewardView(input, extensionRegistry); }

public static AdditionalRewardView DefaultInstance {
          get { return defaultInstance; }
        }
        
public override AdditionalRewardView DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly string icon_;
        public string Icon {
          get { return icon_; }
        }
        
        private readonly string description_;
        public string Description {
          get { return description_; }
        }

public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteString(1, icon_);
          output.WriteString(2, description_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeStringSize(1, icon_);
          size += pb::CodedOutputStream.ComputeStringSize(2, description_);
          return size;
        }

public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      AdditionalRewardView other = obj as AdditionalRewardView;
      if (other == null) { return false; }
      if (icon_ != other.icon_) return false;
      if (description_ != other.description_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("icon", true, icon_, writer);
      PrintField("description", true, description_, writer);
    }
    }
      /// <summary>
      /// Links a collection id to an additional reward pack id and an optional view for it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class HarvestCollectionAdditionalReward : pb::GeneratedMessageLite<HarvestCollectionAdditionalReward> {
        private HarvestCollectionAdditionalReward() {
        }
        public HarvestCollectionAdditionalReward(
          int _collectionId,
          int _additionalRewardPackId,
          global::Sh.Settings.CollectorPassSettings.Types.AdditionalRewardView _additionalRewardView) {
          collectionId_ = _collectionId;
          additionalRewardPackId_ = _additionalRewardPackId;
          additionalRewardView_ = _additionalRewardView;
        }
        public HarvestCollectionAdditionalReward(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Keys 8 and 16 are fields 1 and 2 as varints; neither has a presence flag, so a
              // missing field reads back as 0.
              case 8: {
                input.ReadInt32(out collectionId_);
                break;
              }
              case 16: {
                input.ReadInt32(out additionalRewardPackId_);
                break;
              }
              // Key 50 is field 6, length-delimited; fields 3 to 5 have no case and are passed to
              // ParseUnknownField.
              case 50: {
                additionalRewardView_ = input.ReadMessage(global::Sh.Settings.CollectorPassSettings.Types.AdditionalRewardView.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        /// <summary>
        /// Default has both ids at 0 and no view.
        /// </summary>
        private static readonly HarvestCollectionAdditionalReward defaultInstance = new HarvestCollectionAdditionalReward(0, 0, null);
        static HarvestCollectionAdditionalReward() { object.ReferenceEquals(global::Sh.Settings.CollectorPass.Descriptor, null); }
public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new HarvestCollectionAdditionalReward(input, extensionRegistry); }

public static HarvestCollectionAdditionalReward DefaultInstance {
          get { return defaultInstance; }
        }
        
public override HarvestCollectionAdditionalReward DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly int collectionId_;
        public int CollectionId {
          get { return collectionId_; }
        }
        
        private readonly int additionalRewardPackId_;
        public int AdditionalRewardPackId {
          get { return additionalRewardPackId_; }
        }
        
        private readonly global::Sh.Settings.CollectorPassSettings.Types.AdditionalRewardView additionalRewardView_;
        public global::Sh.Settings.CollectorPassSettings.Types.AdditionalRewardView AdditionalRewardView {
          get { return additionalRewardView_; }
        }

public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, collectionId_);
          output.WriteInt32(2, additionalRewardPackId_);
          // The view is written and sized only when present, so a null view adds no bytes.
          if (additionalRewardView_ != null) {
            output.WriteMessage(6, additionalRewardView_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, collectionId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, additionalRewardPackId_);
          if (additionalRewardView_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(6, additionalRewardView_);
          }
          return size;
        }

public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      HarvestCollectionAdditionalReward other = obj as HarvestCollectionAdditionalReward;
      if (other == null) { return false; }
      if (collectionId_ != other.collectionId_) return false;
      if (additionalRewardPackId_ != other.additionalRewardPackId_) return false;
      // Null views match only each other; otherwise AdditionalRewardView.Equals compares icon and
      // description.
      if (additionalRewardView_ == null && other.additionalRewardView_ != null || additionalRewardView_ != null && !additionalRewardView_.Equals(other.additionalRewardView_)) { return false; }
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("collectionId", true, collectionId_, writer);
      PrintField("additionalRewardPackId", true, additionalRewardPackId_, writer);
      PrintField("additionalRewardView", true, additionalRewardView_, writer);
    }
    }
    }
    #endregion
    
  }

  #endregion
  
}
