/*
 * Holds an immutable protocol buffer notification with a placement string in field 1 and a
 * repeated list of Reward messages in field 2. The private constructor seeds the list with a
 * shared empty collection. The stream constructor chains to it before reading tags, so the list
 * already holds a collection before any field arrives. Writing always emits the string but emits
 * rewards only when there are some. Equality compares the string by value and the rewards in
 * order.
 */
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ShowFestivalAdsNotification : Google.ProtocolBuffers.GeneratedMessageLite<ShowFestivalAdsNotification> {
    /// <summary>
    /// Seeding the list here gives the stream constructor a non-null starting value, even if
    /// parsing returns early at an end-group tag.
    /// </summary>
    private ShowFestivalAdsNotification() {
      rewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    /// <summary>
    /// The rewards list is wrapped rather than copied. The placement string is stored as given,
    /// including null.
    /// </summary>
    public ShowFestivalAdsNotification(string _adsPlacement, global::System.Collections.Generic.IList<global::Sh.Settings.Reward> _rewards) {
      adsPlacement_ = _adsPlacement;
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    
    public ShowFestivalAdsNotification(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) : this() {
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
          // Tag 10 is field 1 as length-delimited data, read as a string. Tag 18 is field 2, the
          // Reward list.
          case 10: {
            input.ReadString(out adsPlacement_);
            break;
          }
          case 18: {
            // Assignment replaces the seeded empty collection with the parsed list.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      if (rewards_ == null) {
        rewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }
    
    static ShowFestivalAdsNotification() {
      // Casting the first null to string selects this constructor. Two bare nulls would also fit
      // the stream constructor, and the call would be ambiguous.
      defaultInstance = new ShowFestivalAdsNotification((string) null, null);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new ShowFestivalAdsNotification(input, extensionRegistry);
    }
    
    public const int ExtFieldNumber = 33;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.ShowFestivalAdsNotification> Ext;
    
    private static readonly ShowFestivalAdsNotification defaultInstance;
    public static ShowFestivalAdsNotification DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override ShowFestivalAdsNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly string adsPlacement_;
    public string AdsPlacement {
      get { return adsPlacement_; }
    }
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    public bool RewardsNullOrEmpty {
      get {
        return rewards_.Count == 0;
      }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {
        return rewards_;
      }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Unlike the list, the placement string has no presence check and is written every time.
      output.WriteString(1, adsPlacement_);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(2, rewards_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Example: a 6-character ASCII placement costs 1 tag byte, 1 length byte and 6 data bytes,
      // for a total of 8.
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, adsPlacement_);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ShowFestivalAdsNotification other = obj as ShowFestivalAdsNotification;
      if (other == null) return false;
      // For strings, != compares contents, so two equal placements built separately match, and two
      // nulls match.
      if (adsPlacement_ != other.adsPlacement_) return false;
      if (rewards_ != other.rewards_) {
        // Rewards must match in count and order unless both sides share the same collection.
        if (rewards_.Count != other.rewards_.Count) return false;
        for (int i = 0; i < rewards_.Count; ++i) {
          if (!rewards_[i].Equals(other.rewards_[i])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("adsPlacement", true, adsPlacement_, writer);
      PrintField("rewards", rewards_, writer);
    }
  }
  
}
