/*
 * Holds an immutable protocol buffer notification with an integer good id in field 1 and an
 * optional integer shop id in field 2, whose presence is tracked by a separate flag. Instances
 * come from the value constructor or from the stream constructor, which reads tags until the input
 * ends. WriteTo, SerializedSize and Equals all check that presence flag, so a shop id is written,
 * counted and compared only when it was set.
 */
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class AdsChestShowNotification : Google.ProtocolBuffers.GeneratedMessageLite<AdsChestShowNotification> {
    private AdsChestShowNotification() { }
    
    /// <summary>
    /// A null shop id leaves hasShopId false and shopId_ at 0. This is the same state the stream
    /// constructor leaves when field 2 is absent.
    /// </summary>
    public AdsChestShowNotification(int _adsChestShopGoodId, global::System.Nullable<int> _shopId) {
      adsChestShopGoodId_ = _adsChestShopGoodId;
      if (_shopId.HasValue) {
        shopId_ = _shopId.Value;
        hasShopId = true;
      }
    }
    
    /// <summary>
    /// Each tag packs the field number and wire type as (number &lt;&lt; 3) | type, so 8 is field 1
    /// and 16 is field 2, both varints. A tag of 0 is rejected, an end-group tag stops the read,
    /// and any other tag goes to ParseUnknownField.
    /// </summary>
    public AdsChestShowNotification(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) : this() {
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
            // The field is assigned rather than merged, so if field 1 appears twice, the last
            // value read wins.
            input.ReadInt32(out adsChestShopGoodId_);
            break;
          }
          case 16: {
            // The boolean returned by ReadInt32 becomes the presence flag for the shop id.
            hasShopId = input.ReadInt32(out shopId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static AdsChestShowNotification() {
      // Passing null for the nullable argument makes the default instance report HasShopId as false
      // with ShopId 0.
      defaultInstance = new AdsChestShowNotification(0, null);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new AdsChestShowNotification(input, extensionRegistry);
    }
    
    public const int ExtFieldNumber = 32;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.AdsChestShowNotification> Ext;
    
    private static readonly AdsChestShowNotification defaultInstance;
    public static AdsChestShowNotification DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override AdsChestShowNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly int adsChestShopGoodId_;
    public int AdsChestShopGoodId {
      get { return adsChestShopGoodId_; }
    }
    
    private readonly bool hasShopId;
    private readonly int shopId_;
    public bool HasShopId {
      get { return hasShopId; }
    }
    public int ShopId {
      get { return shopId_; }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Field 1 is written even when it is 0, while field 2 depends on hasShopId.
      output.WriteInt32(1, adsChestShopGoodId_);
      if (hasShopId) {
        output.WriteInt32(2, shopId_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Example: good id 5 and shop id 7 each cost one tag byte plus one varint byte, for a total
      // of 4. A negative int32 takes ten varint bytes.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, adsChestShopGoodId_);
      if (hasShopId) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, shopId_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      AdsChestShowNotification other = obj as AdsChestShowNotification;
      if (other == null) return false;
      if (adsChestShopGoodId_ != other.adsChestShopGoodId_) return false;
      // Shop ids are compared only when both sides have one. A difference in presence alone makes
      // the messages unequal.
      if (hasShopId != other.hasShopId || (hasShopId && !shopId_.Equals(other.shopId_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("adsChestShopGoodId", true, adsChestShopGoodId_, writer);
      PrintField("shopId", hasShopId, shopId_, writer);
    }
  }
  
}
