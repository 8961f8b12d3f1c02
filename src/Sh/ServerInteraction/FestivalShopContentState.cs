/*
 * Holds one festival shop's state as an immutable protocol buffer lite message: shop and group
 * ids, a sale-available flag, and five repeated fields (periodic good cooldowns, counted goods,
 * simple and exclusive good ids, and chest goods bought via ads). Instances come from the
 * field-by-field constructor, from the stream-parsing constructor that Create calls, or from the
 * shared DefaultInstance, and no field changes after construction. WriteTo and CalcSerializedSize
 * use the same field numbers, 1 through 8, that the parser decodes. The type is also declared as
 * extension number 101 of FestivalContentState.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.ServerInteraction {
  #region Messages

  /// <summary>
  /// The attribute makes the debugger step over these members as non-user code.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class FestivalShopContentState : pb::GeneratedMessageLite<FestivalShopContentState> {
    /// <summary>
    /// Used only through the generated-message machinery; each repeated field starts as a cached
    /// empty read-only collection, and the scalars keep their defaults of 0 and false.
    /// </summary>
    private FestivalShopContentState() {
      periodicGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      countedGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ShopGoodCountEntry>();
      simpleShopGoodIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      exclusiveShopGoodIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      adsChests_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AdsChestGoodEntry>();
    }

    /// <summary>
    /// Each non-null list is wrapped in a ReadOnlyCollection, which is a view rather than a copy,
    /// so later changes to a caller's list show through this message. A null list becomes the
    /// cached empty collection, which keeps the Count-based accessors from ever seeing null.
    /// </summary>
    public FestivalShopContentState(int _shopId, int _groupId, bool _isSaleAvailable, scg::IList<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> _periodicGoods, scg::IList<global::Sh.ServerInteraction.ShopGoodCountEntry> _countedGoods, scg::IList<int> _simpleShopGoodIds, scg::IList<int> _exclusiveShopGoodIds, scg::IList<global::Sh.ServerInteraction.AdsChestGoodEntry> _adsChests) {
      shopId_ = _shopId;
      groupId_ = _groupId;
      periodicGoods_ = _periodicGoods != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>(_periodicGoods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      countedGoods_ = _countedGoods != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ShopGoodCountEntry>(_countedGoods) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ShopGoodCountEntry>();
      simpleShopGoodIds_ = _simpleShopGoodIds != null ? new sco::ReadOnlyCollection<int>(_simpleShopGoodIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      exclusiveShopGoodIds_ = _exclusiveShopGoodIds != null ? new sco::ReadOnlyCollection<int>(_exclusiveShopGoodIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      isSaleAvailable_ = _isSaleAvailable;
      adsChests_ = _adsChests != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.AdsChestGoodEntry>(_adsChests) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AdsChestGoodEntry>();
    }

    /// <summary>
    /// Reads tag after tag until the stream reports none left. Each tag is the field number shifted
    /// left by three, combined with the wire type; for example, 26 is field 3 with wire type 2
    /// (length-delimited).
    /// </summary>
    public FestivalShopContentState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // Field 5 accepts both wire types: 40 is the unpacked varint form and 42 is the packed,
          // length-delimited form, and ReadInt32Array decodes either.
          case 40:
          case 42: {
            simpleShopGoodIds_ = input.ReadInt32Array(tag);
            break;
          }
          // Field 6 uses the same pair of forms: 48 is unpacked and 50 is packed.
          case 48:
          case 50: {
            exclusiveShopGoodIds_ = input.ReadInt32Array(tag);
            break;
          }
          // A tag of 0 is never a valid field key, so the stream is treated as corrupt.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is nested inside a group. Any other
            // unrecognised tag is handed to ParseUnknownField rather than failing the parse.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out shopId_);
            break;
          }
          case 16: {
            input.ReadInt32(out groupId_);
            break;
          }
          case 26: {
            periodicGoods_ = input.ReadMessageArray<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>(tag, global::Sh.ServerInteraction.PeriodicGoodCooldownEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            countedGoods_ = input.ReadMessageArray<global::Sh.ServerInteraction.ShopGoodCountEntry>(tag, global::Sh.ServerInteraction.ShopGoodCountEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 56: {
            input.ReadBool(out isSaleAvailable_);
            break;
          }
          case 66: {
            adsChests_ = input.ReadMessageArray<global::Sh.ServerInteraction.AdsChestGoodEntry>(tag, global::Sh.ServerInteraction.AdsChestGoodEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Repeated fields whose tag never appeared are still null after the loop, so they receive
      // the same cached empties the other constructors use.
      if (periodicGoods_ == null) {
        periodicGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      }
      if (countedGoods_ == null) {
        countedGoods_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ShopGoodCountEntry>();
      }
      if (simpleShopGoodIds_ == null) {
        simpleShopGoodIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (exclusiveShopGoodIds_ == null) {
        exclusiveShopGoodIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (adsChests_ == null) {
        adsChests_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AdsChestGoodEntry>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The extension number under which this message appears inside FestivalContentState.
    /// </summary>
    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.FestivalContentState, global::Sh.ServerInteraction.FestivalShopContentState> Ext;
    private readonly int shopId_;
    private readonly int groupId_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> periodicGoods_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ShopGoodCountEntry> countedGoods_;
    private readonly sco::ReadOnlyCollection<int> simpleShopGoodIds_;
    private readonly sco::ReadOnlyCollection<int> exclusiveShopGoodIds_;
    private readonly bool isSaleAvailable_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.AdsChestGoodEntry> adsChests_;

    /// <summary>
    /// Built with zeros, false and all-null lists, so every collection in the default instance is
    /// the cached empty one.
    /// </summary>
    private static readonly FestivalShopContentState defaultInstance = new FestivalShopContentState(0, 0, false, null, null, null, null, null);

    /// <summary>
    /// Reading Festival.Descriptor forces that class's static initialisation to run before this
    /// type is used; the comparison result itself is discarded.
    /// </summary>
    static FestivalShopContentState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Festival.Descriptor, null);
    }

    /// <summary>
    /// Acts as the factory used by the lite runtime, so parsing always goes through the stream
    /// constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new FestivalShopContentState(input, extensionRegistry);
    }

    public static FestivalShopContentState DefaultInstance {
      get { return defaultInstance; }
    }

    public override FestivalShopContentState DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int ShopId {
      get { return shopId_; }
    }

    public int GroupId {
      get { return groupId_; }
    }

    /// <summary>
    /// cooldown timers for periodic goods
    /// </summary>
    public bool PeriodicGoodsNullOrEmpty {
      // Only Count is checked, because the constructors replace a null list with an empty
      // collection.
      get { return periodicGoods_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> PeriodicGoodsList {
      get { return periodicGoods_; }
    }

    /// <summary>
    /// available counts for limited goods
    /// </summary>
    public bool CountedGoodsNullOrEmpty {
      get { return countedGoods_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ShopGoodCountEntry> CountedGoodsList {
      get { return countedGoods_; }
    }

    public bool SimpleShopGoodIdsNullOrEmpty {
      get { return simpleShopGoodIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> SimpleShopGoodIdsList {
      get { return simpleShopGoodIds_; }
    }

    /// <summary>
    /// IDs of ShopGoods whose sale has been unlocked exclusively.
    /// </summary>
    public bool ExclusiveShopGoodIdsNullOrEmpty {
      get { return exclusiveShopGoodIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> ExclusiveShopGoodIdsList {
      get { return exclusiveShopGoodIds_; }
    }

    /// <summary>
    /// Flag for whether any goods are available for sale in this shop; false means Sold Out.
    /// </summary>
    public bool IsSaleAvailable {
      get { return isSaleAvailable_; }
    }

    /// <summary>
    /// CHEST goods that can only be purchased via ads
    /// </summary>
    public bool AdsChestsNullOrEmpty {
      get { return adsChests_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.AdsChestGoodEntry> AdsChestsList {
      get { return adsChests_; }
    }

    /// <summary>
    /// Fields 1, 2 and 7 are written even when they are 0 or false. Each repeated field is written
    /// only when it has at least one element, so an empty list produces no bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, shopId_);
      output.WriteInt32(2, groupId_);
      if (periodicGoods_ != null && periodicGoods_.Count > 0) {
        output.WriteMessageArray(3, periodicGoods_);
      }
      if (countedGoods_ != null && countedGoods_.Count > 0) {
        output.WriteMessageArray(4, countedGoods_);
      }
      if (simpleShopGoodIds_ != null && simpleShopGoodIds_.Count > 0) {
        // WriteInt32Array emits one tag per element, not the packed form; CalcSerializedSize
        // counts the bytes the same way.
        output.WriteInt32Array(5, simpleShopGoodIds_);
      }
      if (exclusiveShopGoodIds_ != null && exclusiveShopGoodIds_.Count > 0) {
        output.WriteInt32Array(6, exclusiveShopGoodIds_);
      }
      output.WriteBool(7, isSaleAvailable_);
      if (adsChests_ != null && adsChests_.Count > 0) {
        output.WriteMessageArray(8, adsChests_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Adds up the tag plus value size for every scalar, and for every element of the message
    /// lists.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;

      size += pb::CodedOutputStream.ComputeInt32Size(1, shopId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, groupId_);
      if (periodicGoods_ != null) {
        foreach (global::Sh.ServerInteraction.PeriodicGoodCooldownEntry element in periodicGoods_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      if (countedGoods_ != null) {
        foreach (global::Sh.ServerInteraction.ShopGoodCountEntry element in countedGoods_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      {
        // The int lists cost each value's varint length plus one tag byte per element, since tags
        // 40 and 48 each fit in one byte. For example, ids [3, 300] give 1 + 2 = 3 data bytes and
        // 2 tag bytes, 5 in all; a negative id takes 10 bytes as a varint.
        int dataSize = 0;
        foreach (int element in SimpleShopGoodIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Unlike the message lists, this field is read without a null check; the constructors
        // assign it a non-null value before this can run.
        size += simpleShopGoodIds_.Count;
      }
      {
        int dataSize = 0;
        foreach (int element in ExclusiveShopGoodIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += exclusiveShopGoodIds_.Count;
      }
      size += pb::CodedOutputStream.ComputeBoolSize(7, isSaleAvailable_);
      if (adsChests_ != null) {
        foreach (global::Sh.ServerInteraction.AdsChestGoodEntry element in adsChests_) {
          size += pb::CodedOutputStream.ComputeMessageSize(8, element);
        }
      }
      return size;
    }

    /// <summary>
    /// A constant hash still agrees with the value-based Equals below, since equal instances always
    /// get equal hashes; every instance falls into the same hash bucket.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      // The `as` cast rejects null and any other type before the fields are compared.
      FestivalShopContentState other = obj as FestivalShopContentState;
      if (other == null) {
        return false;
      }
      if(shopId_ != other.shopId_) return false;
      if(groupId_ != other.groupId_) return false;
      // Two lists that are the same instance, such as the shared cached empty, skip the element
      // loop. Otherwise they must have the same length and pairwise-equal elements in the same
      // order.
      if (periodicGoods_ != other.periodicGoods_) {
        if (periodicGoods_.Count != other.periodicGoods_.Count) {
          return false;
        }
        for (int i = 0; i < periodicGoods_.Count; i++) {
          if (!periodicGoods_[i].Equals(other.periodicGoods_[i])) {
            return false;
          }
        }
      }
      if (countedGoods_ != other.countedGoods_) {
        if (countedGoods_.Count != other.countedGoods_.Count) {
          return false;
        }
        for (int i = 0; i < countedGoods_.Count; i++) {
          if (!countedGoods_[i].Equals(other.countedGoods_[i])) {
            return false;
          }
        }
      }
      // Boxed int Equals compares values here, so ids [1, 2] and [2, 1] are unequal.
      if (simpleShopGoodIds_ != other.simpleShopGoodIds_) {
        if (simpleShopGoodIds_.Count != other.simpleShopGoodIds_.Count) {
          return false;
        }
        for (int i = 0; i < simpleShopGoodIds_.Count; i++) {
          if (!simpleShopGoodIds_[i].Equals(other.simpleShopGoodIds_[i])) {
            return false;
          }
        }
      }
      if (exclusiveShopGoodIds_ != other.exclusiveShopGoodIds_) {
        if (exclusiveShopGoodIds_.Count != other.exclusiveShopGoodIds_.Count) {
          return false;
        }
        for (int i = 0; i < exclusiveShopGoodIds_.Count; i++) {
          if (!exclusiveShopGoodIds_[i].Equals(other.exclusiveShopGoodIds_[i])) {
            return false;
          }
        }
      }
      if(isSaleAvailable_ != other.isSaleAvailable_) return false;
      if (adsChests_ != other.adsChests_) {
        if (adsChests_.Count != other.adsChests_.Count) {
          return false;
        }
        for (int i = 0; i < adsChests_.Count; i++) {
          if (!adsChests_[i].Equals(other.adsChests_[i])) {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Prints the fields in field-number order, 1 through 8, under their field names; the boolean
    /// argument is passed only for the three scalar fields.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("shopId", true, shopId_, writer);
      PrintField("groupId", true, groupId_, writer);
      PrintField("periodicGoods", periodicGoods_, writer);
      PrintField("countedGoods", countedGoods_, writer);
      PrintField("simpleShopGoodIds", simpleShopGoodIds_, writer);
      PrintField("exclusiveShopGoodIds", exclusiveShopGoodIds_, writer);
      PrintField("isSaleAvailable", true, isSaleAvailable_, writer);
      PrintField("adsChests", adsChests_, writer);
    }
  }

  #endregion

}

#endregion Designer generated code
