/*
 * Holds an immutable protocol buffer notification with two repeated message lists: Reward entries
 * in field 1 and FestivalRewards entries in field 2. The value constructor wraps the caller's
 * lists. The stream constructor collects the lists from tagged input, and after a loop that
 * reaches the end of input it puts a shared empty collection in place of any list it never saw.
 * Serialization, size calculation and equality walk both lists in order, and an empty list
 * produces no bytes. ExtFieldNumber gives the number 30 under which this message extends
 * Notification.
 */
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class CrusadeRewardNotification : Google.ProtocolBuffers.GeneratedMessageLite<CrusadeRewardNotification> {
    /// <summary>
    /// ReadOnlyCollection wraps the given list without copying it, so later changes the caller
    /// makes to that list show through this message. A null list becomes a cached empty collection.
    /// </summary>
    public CrusadeRewardNotification(global::System.Collections.Generic.IList<global::Sh.Settings.Reward> _rewards, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.FestivalRewards> _festivalRewards) {
      rewards_ = _rewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      festivalRewards_ = _festivalRewards != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.FestivalRewards>(_festivalRewards) : Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.FestivalRewards>();
    }
    
    /// <summary>
    /// Both lists start null and are set only by their tags or by the checks after the loop. Tag 10
    /// is field 1 as length-delimited data ((1 &lt;&lt; 3) | 2), and tag 18 is field 2.
    /// </summary>
    public CrusadeRewardNotification(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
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
            // Elements are parsed using Reward.DefaultInstance as the prototype and the same
            // extension registry.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            festivalRewards_ = input.ReadMessageArray<global::Sh.ServerInteraction.FestivalRewards>(tag, global::Sh.ServerInteraction.FestivalRewards.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // These fills run only when the loop reaches the end of input; the end-group return above
      // skips them.
      if (rewards_ == null) {
        rewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      if (festivalRewards_ == null) {
        festivalRewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.FestivalRewards>();
      }
      input.CheckLastTagZero();
    }
    
    static CrusadeRewardNotification() {
      // The cast selects the list constructor. Two bare nulls would fit the stream constructor
      // just as well, and the call would be ambiguous.
      defaultInstance = new CrusadeRewardNotification((global::System.Collections.Generic.IList<global::Sh.Settings.Reward>) null, null);
      // Get a reference to the initialized protocol buffer type to make sure
      // its static constructor is invoked before any types that extend it.
      object.ReferenceEquals(Notifications.Descriptor, null);
    }
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new CrusadeRewardNotification(input, extensionRegistry);
    }
    
    /// <summary>
    /// This is the field number under which this message attaches to Notification as an extension.
    /// </summary>
    public const int ExtFieldNumber = 30;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.Notification, global::Sh.ServerInteraction.CrusadeRewardNotification> Ext;
    
    private static readonly CrusadeRewardNotification defaultInstance;
    public static CrusadeRewardNotification DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override CrusadeRewardNotification DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// Checks only Count, because construction puts an empty collection in place of a null list.
    /// </summary>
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
    
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.FestivalRewards> festivalRewards_;
    public bool FestivalRewardsNullOrEmpty {
      get {
        return festivalRewards_.Count == 0;
      }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.FestivalRewards> FestivalRewardsList {
      get {
        return festivalRewards_;
      }
    }
    
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      // Empty lists are skipped. They add nothing to the size either, because CalcSerializedSize
      // sums per element.
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(1, rewards_);
      }
      if (festivalRewards_ != null && festivalRewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.FestivalRewards>(2, festivalRewards_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          // Each element costs a tag byte, a varint length and its body. For example, an element
          // with a 3-byte body adds 1 + 1 + 3 = 5.
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (festivalRewards_ != null) {
        foreach (global::Sh.ServerInteraction.FestivalRewards element in festivalRewards_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CrusadeRewardNotification other = obj as CrusadeRewardNotification;
      if (other == null) return false;
      // The reference check short-circuits when both sides share one collection, such as the
      // cached empty one. Otherwise counts and then elements are compared in order, so the same
      // rewards in a different order are unequal.
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) return false;
        for (int i = 0; i < rewards_.Count; ++i) {
          if (!rewards_[i].Equals(other.rewards_[i])) return false;
        }
      }
      // Festival rewards follow the same rule: a shared reference passes, and otherwise count and
      // order must match.
      if (festivalRewards_ != other.festivalRewards_) {
        if (festivalRewards_.Count != other.festivalRewards_.Count) return false;
        for (int i = 0; i < festivalRewards_.Count; ++i) {
          if (!festivalRewards_[i].Equals(other.festivalRewards_[i])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("rewards", rewards_, writer);
      PrintField("festivalRewards", festivalRewards_, writer);
    }
  }
  
}
