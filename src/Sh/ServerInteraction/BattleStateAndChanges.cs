/*
 * Defines four immutable protocol buffer messages for battle data on the Google.ProtocolBuffers
 * lite runtime: a playable battle state holding an initial state and a list of ability usages, one
 * object's timed action, the changes an opponent receives after a battle, and bonus reward groups
 * tagged by source. Each type is built either from values through its public constructor or by
 * reading a coded stream tag by tag, and its readonly fields are not reassigned after
 * construction. OpponentChanges nests BonusBattleRewards, and each static constructor touches
 * Battle.Descriptor first. Sizes are computed with the same field numbers and conditions the write
 * path uses, so SerializedSize matches what WriteTo emits.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;
namespace Sh.ServerInteraction {
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PlayableBattleState : pb::GeneratedMessageLite<PlayableBattleState> {
    /// <summary>
    /// The cast on the first null selects the value constructor over the stream constructor, which
    /// also takes two reference arguments; the result has no initial state and an empty usage list.
    /// </summary>
    private static readonly PlayableBattleState defaultInstance = new PlayableBattleState((BattleInitialState) null, null);

    private readonly global::Sh.ServerInteraction.BattleInitialState initialState_;
    /// <summary>
    /// Repeated field 2, held as a ReadOnlyCollection so callers can read entries but not add or
    /// remove them.
    /// </summary>
    private readonly sco::ReadOnlyCollection<AbilityUsage> abilityUsages_;

    /// <summary>
    /// Leaves the initial state null and uses the cached empty collection for the usages.
    /// </summary>
    private PlayableBattleState() {
      abilityUsages_ = pb::ReadOnlyCollectionsCache.Get<AbilityUsage>();
    }
    public PlayableBattleState(BattleInitialState _initialState, scg::IList<AbilityUsage> _abilityUsages) {
      initialState_ = _initialState;
      // A null list becomes the cached empty collection, so Count can be read later without a null
      // test.
      if (_abilityUsages != null) {
        // ReadOnlyCollection wraps the caller's list instead of copying it, so later edits to that
        // list show through this message.
        abilityUsages_ = new sco::ReadOnlyCollection<AbilityUsage>(_abilityUsages);
      } else {
        abilityUsages_ = pb::ReadOnlyCollectionsCache.Get<AbilityUsage>();
      }
    }

    /// <summary>
    /// Each tag packs field number and wire type as (field &lt;&lt; 3) | type; the loop runs until
    /// ReadTag reports no further tag.
    /// </summary>
    public PlayableBattleState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never a valid key, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is read inside a group; the method then
            // returns before the empty-list fallback below runs.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags not listed here are handed to the base class's ParseUnknownField.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 10 = (1 << 3) | 2: field 1, length-delimited, the nested BattleInitialState read
          // against its default instance.
          case 10: {
            initialState_ = input.ReadMessage<BattleInitialState>(BattleInitialState.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 18 = (2 << 3) | 2: field 2, the ability usages; the returned collection replaces
          // the field.
          case 18: {
            abilityUsages_ = input.ReadMessageArray<AbilityUsage>(tag, global::Sh.ServerInteraction.AbilityUsage.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // When no field 2 appeared, fall back to the cached empty collection so the list properties
      // can read Count.
      if (abilityUsages_ == null){
        abilityUsages_ = pb::ReadOnlyCollectionsCache.Get<AbilityUsage>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading Battle.Descriptor makes the runtime initialize the Battle type before this one is
    /// used; the comparison result is discarded.
    /// </summary>
    static PlayableBattleState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }

    /// <summary>
    /// Lets the base class parse a fresh instance from a stream through any existing instance, such
    /// as the default one.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PlayableBattleState(input, extensionRegistry);
    }
    public static PlayableBattleState DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PlayableBattleState DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public global::Sh.ServerInteraction.BattleInitialState InitialState {
      get { return initialState_; }
    }

    public bool AbilityUsagesNullOrEmpty {
      get {return (abilityUsages_.Count == 0);}
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.AbilityUsage> AbilityUsagesList {
      get {return abilityUsages_;}
    }
    
    /// <summary>
    /// Field 1 is written only when an initial state exists and field 2 only when at least one
    /// usage exists, matching what CalcSerializedSize counts.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (initialState_ != null) {
        output.WriteMessage(1, initialState_);
      }
      if (abilityUsages_ != null && abilityUsages_.Count > 0) {
        output.WriteMessageArray<AbilityUsage>(2, abilityUsages_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Every usage counts its own field 2 key and length prefix, so an empty list adds 0 and a
    /// missing initial state adds nothing.
    /// </summary>
    private int CalcSerializedSize() {
      int num = 0;
      if (initialState_ != null) {
        num += pb::CodedOutputStream.ComputeMessageSize(1, initialState_);
      }
      if (abilityUsages_ != null) {
        foreach (global::Sh.ServerInteraction.AbilityUsage element in abilityUsages_) {
          num += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return num;
    }
    
    /// <summary>
    /// Compares initial states with their own Equals, then the usage lists element by element; when
    /// both sides hold the same collection reference, such as one shared empty list, the loop is
    /// skipped.
    /// </summary>
    public override bool Equals(object obj) {
      PlayableBattleState other = obj as PlayableBattleState;
      if (other == null) {
        return false;
      }
      
      // A null initial state equals only a null one; a present one delegates to
      // BattleInitialState.Equals, which receives null when the other side has none.
      if ((initialState_ == null && other.initialState_ != null) || (initialState_ != null && !initialState_.Equals(other.initialState_))) return false;
      if (abilityUsages_ != other.abilityUsages_) {
        // Order matters: lists [a, b] and [b, a] compare unequal at index 0.
        if(abilityUsages_.Count != other.abilityUsages_.Count) { return false; }
        for(int ix=0;ix < abilityUsages_.Count; ix++)
          if(!abilityUsages_[ix].Equals(other.abilityUsages_[ix])) return false;
      }
      return true;
    }
    
    /// <summary>
    /// Every instance returns the same value, which still satisfies the rule that equal messages
    /// share a hash code.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    #region Lite runtime methods
    /// <summary>
    /// The true flag prints initialState whether or not it is set.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("initialState", true, initialState_, writer);
      PrintField("abilityUsages", abilityUsages_, writer);
    }
    #endregion
    
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ObjectTurn : pb::GeneratedMessageLite<ObjectTurn> {
    /// <summary>
    /// Default turn: object 0, no action, time 0.
    /// </summary>
    private static readonly ObjectTurn defaultInstance = new ObjectTurn(0, null, 0F);

    private readonly int objectId_;
    private readonly global::Sh.ServerInteraction.BaseAction action_;
    /// <summary>
    /// Carried on the wire as a fixed 32-bit float, wire type 5.
    /// </summary>
    private readonly float time_;

    private ObjectTurn() { }
    public ObjectTurn(int _objectId, BaseAction _action, float _time) {
      objectId_ = _objectId;
      action_ = _action;
      time_ = _time;
    }

    /// <summary>
    /// Fields missing from the stream keep their CLR defaults: 0, null and 0.
    /// </summary>
    public ObjectTurn(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      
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
          // Tag 8 = (1 << 3) | 0: field 1 as a varint, read straight into the readonly field
          // through out.
          case 8: {
            input.ReadInt32(out objectId_);
            break;
          }
          // Tag 18 = (2 << 3) | 2: field 2, the nested BaseAction message.
          case 18: {
            action_ = input.ReadMessage<BaseAction>(BaseAction.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 29 = (3 << 3) | 5: field 3 as a fixed 32-bit float.
          case 29: {
            input.ReadFloat(out time_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static ObjectTurn() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ObjectTurn(input, extensionRegistry);
    }
    public static ObjectTurn DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ObjectTurn DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int ObjectId {
      get { return objectId_; }
    }

    public global::Sh.ServerInteraction.BaseAction Action {
      get { return action_; }
    }

    public float Time {
      get { return time_; }
    }
    /// <summary>
    /// Object id and time are written even when zero; only the action is skipped when null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, ObjectId);
      if (action_ != null) {
        output.WriteMessage(2, action_);
      }
      output.WriteFloat(3, Time);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: ObjectId 5 costs 1 key byte plus 1 varint byte = 2, and the time always costs 1 + 4
    /// = 5, so a turn with no action is 7 bytes; a negative id takes 10 varint bytes because int32
    /// values are sign-extended.
    /// </summary>
    private int CalcSerializedSize() {
      int num = 0;
      num += pb::CodedOutputStream.ComputeInt32Size(1, ObjectId);
      if (action_ != null) {
        num += pb::CodedOutputStream.ComputeMessageSize(2, action_);
      }
      num += pb::CodedOutputStream.ComputeFloatSize(3, Time);
      return num;
    }
    
    public override bool Equals(object obj) {
      ObjectTurn other = obj as ObjectTurn;
      if (other == null) {
        return false;
      }
      
      if (ObjectId != other.ObjectId) return false;
      if ((action_ == null && other.action_ != null) || (action_ != null && !action_.Equals(other.action_))) return false;
      // Uses the float != operator, so two turns that both hold NaN compare unequal.
      if (Time != other.Time) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    #region Lite runtime methods
    /// <summary>
    /// All three fields print unconditionally because this type keeps no presence flags.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("objectId", true, objectId_, writer);
      PrintField("action", true, action_, writer);
      PrintField("time", true, time_, writer);
    }
    #endregion
    
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class OpponentChanges : pb::GeneratedMessageLite<OpponentChanges> {
    /// <summary>
    /// The literal zeros convert to int? and float? holding values, so the default instance has
    /// every has-flag set and reports rating, soul, tourney and clan values of 0; only its two
    /// lists are empty.
    /// </summary>
    private static readonly OpponentChanges defaultInstance = new OpponentChanges(0, 0F, null, null, 0, 0);

    /// <summary>
    /// Each scalar pairs with a has-flag so an explicit 0 can be told apart from an absent field;
    /// only flagged scalars are written, counted, compared and printed.
    /// </summary>
    private readonly bool hasRatingDelta;
    private readonly int ratingDelta_;
    private readonly bool hasSoulModifier;
    private readonly float soulModifier_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    private readonly sco::ReadOnlyCollection<BonusBattleRewards> bonusRewards_;
    private readonly bool hasTourneyScore;
    private readonly int tourneyScore_;
    private readonly bool hasClanResourceChanges;
    private readonly int clanResourceChanges_;

    /// <summary>
    /// A null nullable leaves its value at 0 and its flag false; a null list becomes the cached
    /// empty collection.
    /// </summary>
    public OpponentChanges(int? _ratingDelta, float? _soulModifier, scg::IList<global::Sh.Settings.Reward> _rewards, scg::IList<BonusBattleRewards> _bonusRewards, int? _tourneyScore, int? _clanResourceChanges) {
      if (_ratingDelta.HasValue) {
        ratingDelta_ = _ratingDelta.Value;
        hasRatingDelta = true;
      }
      if (_soulModifier.HasValue) {
        soulModifier_ = _soulModifier.Value;
        hasSoulModifier = true;
      }
      if (_rewards != null) {
        rewards_ = new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards);
      } else {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      if (_bonusRewards != null) {
        bonusRewards_ = new sco::ReadOnlyCollection<BonusBattleRewards>(_bonusRewards);
      } else {
        bonusRewards_ = pb::ReadOnlyCollectionsCache.Get<BonusBattleRewards>();
      }
      if (_tourneyScore.HasValue) {
        tourneyScore_ = _tourneyScore.Value;
        hasTourneyScore = true;
      }
      if (_clanResourceChanges.HasValue) {
        clanResourceChanges_ = _clanResourceChanges.Value;
        hasClanResourceChanges = true;
      }
    }

    /// <summary>
    /// Has-flags start false and take whatever the read call returns when their field's tag
    /// appears.
    /// </summary>
    public OpponentChanges(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      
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
          case 8: {
            // Tag 8 = (1 << 3) | 0: field 1 as a varint; the bool returned by ReadInt32 becomes
            // the has-flag.
            hasRatingDelta = input.ReadInt32(out ratingDelta_);
            break;
          }
          case 21: {
            // Tag 21 = (2 << 3) | 5: field 2 as a fixed 32-bit float.
            hasSoulModifier = input.ReadFloat(out soulModifier_);
            break;
          }
          case 82: {
            // Tag 82 = (10 << 3) | 2: repeated Reward messages from Sh.Settings in field 10.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 90: {
            // Tag 90 = (11 << 3) | 2: repeated BonusBattleRewards in field 11.
            bonusRewards_ = input.ReadMessageArray<BonusBattleRewards>(tag, global::Sh.ServerInteraction.BonusBattleRewards.DefaultInstance, extensionRegistry);
            break;
          }
          case 96: {
            // Tag 96 = (12 << 3) | 0: field 12 as a varint.
            hasTourneyScore = input.ReadInt32(out tourneyScore_);
            break;
          }
          case 104: {
            // Tag 104 = (13 << 3) | 0: field 13 as a varint.
            hasClanResourceChanges = input.ReadInt32(out clanResourceChanges_);
            break;
          }
        }
      }

      // Lists absent from the stream become the cached empty collections; the early end-group
      // return above skips this step.
      if (rewards_ == null){
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      if (bonusRewards_ == null){
        bonusRewards_ = pb::ReadOnlyCollectionsCache.Get<BonusBattleRewards>();
      }
      input.CheckLastTagZero();
    }

    static OpponentChanges() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new OpponentChanges(input, extensionRegistry);
    }
    public static OpponentChanges DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override OpponentChanges DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool HasRatingDelta {
      get { return hasRatingDelta; }
    }
    public int RatingDelta {
      get { return ratingDelta_; }
    }

    public bool HasSoulModifier {
      get { return hasSoulModifier; }
    }
    public float SoulModifier {
      get { return soulModifier_; }
    }

    public bool RewardsNullOrEmpty {
      get {return (rewards_.Count == 0);}
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {return rewards_;}
    }

    public bool BonusRewardsNullOrEmpty {
      get {return (bonusRewards_.Count == 0);}
    }
    public sco::ReadOnlyCollection<BonusBattleRewards> BonusRewardsList {
      get {return bonusRewards_;}
    }

    public bool HasTourneyScore {
      get { return hasTourneyScore; }
    }
    public int TourneyScore {
      get { return tourneyScore_; }
    }

    public bool HasClanResourceChanges {
      get { return hasClanResourceChanges; }
    }
    public int ClanResourceChanges {
      get { return clanResourceChanges_; }
    }
    /// <summary>
    /// Field numbers jump from 2 to 10; each number here must stay equal to its parse tag above and
    /// to CalcSerializedSize.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasRatingDelta) {
        output.WriteInt32(1, RatingDelta);
      }
      if (hasSoulModifier) {
        output.WriteFloat(2, SoulModifier);
      }
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(10, rewards_);
      }
      if (bonusRewards_ != null && bonusRewards_.Count > 0) {
        output.WriteMessageArray<BonusBattleRewards>(11, bonusRewards_);
      }
      if (hasTourneyScore) {
        output.WriteInt32(12, TourneyScore);
      }
      if (hasClanResourceChanges) {
        output.WriteInt32(13, ClanResourceChanges);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: RatingDelta 25 with its flag set adds 1 key byte + 1 varint byte = 2, while -25
    /// adds 1 + 10 = 11; fields 10 to 13 still use one-byte keys because 13 &lt;&lt; 3 = 104 stays
    /// below 128.
    /// </summary>
    private int CalcSerializedSize() {
      int num = 0;
      if (hasRatingDelta) {
        num += pb::CodedOutputStream.ComputeInt32Size(1, RatingDelta);
      }
      if (hasSoulModifier) {
        num += pb::CodedOutputStream.ComputeFloatSize(2, SoulModifier);
      }
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          num += pb::CodedOutputStream.ComputeMessageSize(10, element);
        }
      }
      if (bonusRewards_ != null) {
        foreach (BonusBattleRewards element in bonusRewards_) {
          num += pb::CodedOutputStream.ComputeMessageSize(11, element);
        }
      }
      if (hasTourneyScore) {
        num += pb::CodedOutputStream.ComputeInt32Size(12, TourneyScore);
      }
      if (hasClanResourceChanges) {
        num += pb::CodedOutputStream.ComputeInt32Size(13, ClanResourceChanges);
      }
      return num;
    }
    
    public override bool Equals(object obj) {
      OpponentChanges other = obj as OpponentChanges;
      if (other == null) {
        return false;
      }
      
      // A flag mismatch makes the messages unequal; values are compared only when both flags are
      // set, so unset values never matter.
      if (hasRatingDelta != other.hasRatingDelta || (hasRatingDelta && !RatingDelta.Equals(other.RatingDelta))) return false;
      // float.Equals treats NaN as equal to NaN, unlike the != comparison in ObjectTurn.
      if (hasSoulModifier != other.hasSoulModifier || (hasSoulModifier && !SoulModifier.Equals(other.SoulModifier))) return false;
      // Both lists compare in order, element by element, with a shortcut when the two sides share
      // one collection.
      if (rewards_ != other.rewards_) {
        if(rewards_.Count != other.rewards_.Count) { return false; }
        for(int ix=0;ix < rewards_.Count; ix++)
          if(!rewards_[ix].Equals(other.rewards_[ix])) return false;
      }
      if (bonusRewards_ != other.bonusRewards_) {
        if(bonusRewards_.Count != other.bonusRewards_.Count) { return false; }
        for(int ix=0;ix < bonusRewards_.Count; ix++)
          if(!bonusRewards_[ix].Equals(other.bonusRewards_[ix])) return false;
      }
      if (hasTourneyScore != other.hasTourneyScore || (hasTourneyScore && !TourneyScore.Equals(other.TourneyScore))) return false;
      if (hasClanResourceChanges != other.hasClanResourceChanges || (hasClanResourceChanges && !ClanResourceChanges.Equals(other.ClanResourceChanges))) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    #region Lite runtime methods
    /// <summary>
    /// Scalars print only when flagged; the lists go through the list overload of PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("ratingDelta", hasRatingDelta, ratingDelta_, writer);
      PrintField("soulModifier", hasSoulModifier, soulModifier_, writer);
      PrintField("rewards", rewards_, writer);
      PrintField("bonusRewards", bonusRewards_, writer);
      PrintField("tourneyScore", hasTourneyScore, tourneyScore_, writer);
      PrintField("clanResourceChanges", hasClanResourceChanges, clanResourceChanges_, writer);
    }
    #endregion
    
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BonusBattleRewards : pb::GeneratedMessageLite<BonusBattleRewards> {
    /// <summary>
    /// The default instance has the PREMIUM source and an empty reward list.
    /// </summary>
    private static readonly BonusBattleRewards defaultInstance = new BonusBattleRewards(BonusBattleRewards.Types.SourceType.PREMIUM, null);

    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// The PREMIUM initializer runs in every constructor, so a stream without field 1 yields
    /// PREMIUM rather than the enum's unnamed 0.
    /// </summary>
    private readonly BonusBattleRewards.Types.SourceType type_ = BonusBattleRewards.Types.SourceType.PREMIUM;

    private BonusBattleRewards() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
    }
    /// <summary>
    /// The type argument is stored as given; nothing here checks that it is a declared SourceType
    /// member.
    /// </summary>
    public BonusBattleRewards(BonusBattleRewards.Types.SourceType _type, scg::IList<global::Sh.Settings.Reward> _rewards) {
      type_ = _type;
      if (_rewards != null) {
        rewards_ = new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards);
      } else {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
    }

    public BonusBattleRewards(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      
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
          case 8: {
            // Tag 8 = (1 << 3) | 0: field 1 as a varint enum; type_ is passed by ref and holds the
            // PREMIUM initializer value before the read.
            input.ReadEnum<BonusBattleRewards.Types.SourceType>(ref type_);
            break;
          }
          case 18: {
            // Tag 18 = (2 << 3) | 2: repeated Reward messages in field 2.
            rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      if (rewards_ == null){
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      input.CheckLastTagZero();
    }

    static BonusBattleRewards() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BonusBattleRewards(input, extensionRegistry);
    }
    public static BonusBattleRewards DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BonusBattleRewards DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Numbered from 1, so the value 0 matches no member; the field initializer keeps type_ from
      /// starting there.
      /// </summary>
      public enum SourceType {
        PREMIUM = 1,
        SOUL = 2,
        PVE_BOSS = 3,
      }
    
    }
    #endregion
    
    public BonusBattleRewards.Types.SourceType Type {
      get { return type_; }
    }

    public bool RewardsNullOrEmpty {
      get {return (rewards_.Count == 0);}
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get {return rewards_;}
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // The enum is always written as its int value under field 1, even at PREMIUM.
      output.WriteEnum(1, (int) type_, type_);
      if (rewards_ != null && rewards_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Reward>(2, rewards_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Example: PREMIUM (1) costs 1 key byte + 1 varint byte = 2, then each reward adds its own
    /// field 2 key, length prefix and body.
    /// </summary>
    private int CalcSerializedSize() {
      int num = 0;
      num += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          num += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return num;
    }
    
    public override bool Equals(object obj) {
      BonusBattleRewards other = obj as BonusBattleRewards;
      if (other == null) {
        return false;
      }
      
      // Types compare by enum value before the reward lists are compared in order.
      if (Type != other.Type) return false;
      if (rewards_ != other.rewards_) {
        if(rewards_.Count != other.rewards_.Count) { return false; }
        for(int ix=0;ix < rewards_.Count; ix++)
          if(!rewards_[ix].Equals(other.rewards_[ix])) return false;
      }
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    #region Lite runtime methods
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The type prints unconditionally, matching how it is always written.
      PrintField("type", true, type_, writer);
      PrintField("rewards", rewards_, writer);
    }
    #endregion
    
  }
  #endregion
  
}

#endregion Designer generated code
