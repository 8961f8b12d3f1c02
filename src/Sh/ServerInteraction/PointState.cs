/*
 * Defines an immutable protobuf-lite message describing a point by an integer id, together with
 * lists of Reward and BattleObject messages. An instance is built from values or parsed from a
 * coded stream, and each list is held as a read-only collection. When no list is given, or none is
 * read, the list falls back to a cached empty collection. Serialization always writes the id and
 * writes each list only when it has elements. Equality compares the id and then both lists element
 * by element in order.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;
namespace Sh.ServerInteraction {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PointState : pb::GeneratedMessageLite<PointState> {
    private static readonly PointState defaultInstance;

    private readonly int pointId_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> mobs_;

    /// <summary>
    /// Starts both lists as cached empty collections.
    /// </summary>
    private PointState() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      mobs_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
    }

    /// <summary>
    /// Wraps each caller list in a ReadOnlyCollection, a view that still reflects later changes to
    /// the wrapped list. A null list becomes a cached empty collection.
    /// </summary>
    public PointState(int _pointId, scg::IList<global::Sh.Settings.Reward> _rewards, scg::IList<global::Sh.ServerInteraction.BattleObject> _mobs) {
      pointId_ = _pointId;
      rewards_ = _rewards != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      mobs_ = _mobs != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject>(_mobs) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
    }

    /// <summary>
    /// Tag 8 is varint field 1, and tags 18 and 26 are the length-delimited fields 2 and 3. Each
    /// list is read through ReadMessageArray with the element type's DefaultInstance.
    /// </summary>
    public PointState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint _tag;
      while (input.ReadTag(out _tag)) {
        switch(_tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(_tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, _tag);
            break;
          }
          case 8: {
            input.ReadInt32(out pointId_);
            break;
          }
          case 18: {
            // The field holds whatever the latest ReadMessageArray call returned for this tag.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(_tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            mobs_ = input.ReadMessageArray<global::Sh.ServerInteraction.BattleObject>(_tag, global::Sh.ServerInteraction.BattleObject.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // A list whose tag never appeared is still null at this point, so it gets the cached empty
      // collection that the Count-based properties can read.
      if (rewards_ == null) rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      if (mobs_ == null) mobs_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      input.CheckLastTagZero();
    }

    static PointState() {
      defaultInstance = new PointState(0, null, null);
      // Reading TravelMap.Descriptor runs TravelMap's static constructor, which sets it to null;
      // the result of the comparison is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.TravelMap.Descriptor, null);
    }

    public override global::Google.ProtocolBuffers.IMessageLite Create(global::Google.ProtocolBuffers.ICodedInputStream input, global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new PointState(input, extensionRegistry);
    }

    public static PointState DefaultInstance {
      get { return defaultInstance; }
    }

    public override PointState DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int PointId {
      get { return pointId_; }
    }

    /// <summary>
    /// Tests only Count == 0 and dereferences the list directly.
    /// </summary>
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }

    public bool MobsNullOrEmpty {
      get { return mobs_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> MobsList {
      get { return mobs_; }
    }
    /// <summary>
    /// PointId is always written, even when it is 0, and each list is written as field 2 or 3 only
    /// when it has elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, PointId);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray(2, rewards_);
      }
      if (mobs_ != null && mobs_.Count > 0) {
        output.WriteMessageArray(3, mobs_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each list element adds its own tag, length prefix and body. For example, with PointId 5 and
    /// two rewards of 3 bytes each, the size is 2 + 2 × (1 + 1 + 3) = 12.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, PointId);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in RewardsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (mobs_ != null) {
        foreach (global::Sh.ServerInteraction.BattleObject element in MobsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Sharing one reference, such as the same cached empty collection, skips the element loop.
    /// Otherwise the counts must match and the elements are compared pairwise in order.
    /// </summary>
    public override bool Equals(object obj) {
      PointState other = obj as PointState;
      if (other == null) return false;
      if (PointId != other.PointId) return false;
      if (rewards_ != other.rewards_) {
        if(rewards_.Count != other.rewards_.Count) return false;
        for (int ix = 0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) return false;
        }
      }
      if (mobs_ != other.mobs_) {
        if(mobs_.Count != other.mobs_.Count) return false;
        for (int ix = 0; ix < mobs_.Count; ix++) {
          if (!mobs_[ix].Equals(other.mobs_[ix])) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The lists go through the collection overload of PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pointId", true, PointId, writer);
      PrintField("rewards", rewards_, writer);
      PrintField("mobs", mobs_, writer);
    }
  }
  #endregion
}
