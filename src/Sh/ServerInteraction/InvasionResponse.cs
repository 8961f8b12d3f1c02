/*
 * Defines a protocol buffer lite message carrying invasion state: eight optional integers, an
 * optional nested PreviousInvasionInfo, and two repeated reward lists, plus the nested BonusReward
 * and PreviousInvasionInfo message types. An instance is built either from explicit values, where
 * a null nullable argument leaves that field absent, or by the stream constructor, which reads
 * tagged fields until the input runs out. WriteTo and CalcSerializedSize walk the fields in the
 * same ascending field-number order and skip the same absent fields. Equals and PrintTo follow the
 * same has-flags and null tests. The message is carried as an extension of BaseResponse under
 * field 229.
 */
using System.Collections.Generic;

namespace Sh.ServerInteraction {
  /// <summary>
  /// Every field is assigned only in the constructors, and each public member only reads it, so an
  /// instance does not change after construction.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class InvasionResponse : Google.ProtocolBuffers.GeneratedMessageLite<global::Sh.ServerInteraction.InvasionResponse> {
    /// <summary>
    /// Built once by the static constructor and returned by DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly global::Sh.ServerInteraction.InvasionResponse defaultInstance;
    
    /// <summary>
    /// Field number under which this message sits inside a BaseResponse; Cmd is typed as the
    /// matching BaseResponse extension.
    /// </summary>
    public const int CmdFieldNumber = 229;
    public static Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.InvasionResponse> Cmd;
    /// <summary>
    /// Each has-flag pairs with the value field below it. The value is serialized, compared or
    /// printed only when its flag is true, and an absent field reads as 0 through its getter.
    /// </summary>
    private bool hasInvasionId;
    private int invasionId_;
    private bool hasCompletedCount;
    private int completedCount_;
    private bool hasStartTime;
    private int startTime_;
    private bool hasExtraTimerCompleteTime;
    private int extraTimerCompleteTime_;
    private bool hasThroneGrade;
    private int throneGrade_;
    private bool hasCompletedZonesCount;
    private int completedZonesCount_;
    /// <summary>
    /// Presence of this nested message is signalled by a non-null reference rather than by a flag.
    /// </summary>
    private global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo previousInvasionInfo_;
    /// <summary>
    /// The constructors put the shared empty collection from ReadOnlyCollectionsCache in place of a
    /// missing list. That lets the NullOrEmpty properties and Equals read Count directly.
    /// </summary>
    private System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward> bonusRewards_;
    private System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> completeRewards_;
    private bool hasLastGenerationTime;
    private int lastGenerationTime_;
    private bool hasSettingProfileId;
    private int settingProfileId_;
    
    /// <summary>
    /// Each nullable integer sets its value and has-flag only when it has a value. Passing null
    /// leaves the field absent, while passing 0 marks it present with value 0. The lists are
    /// wrapped in a ReadOnlyCollection, not copied, so later changes the caller makes to the same
    /// IList show through this message.
    /// </summary>
    public InvasionResponse(int? _invasionId, int? _completedCount, int? _startTime, int? _extraTimerCompleteTime, int? _throneGrade, int? _completedZonesCount, global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo _previousInvasionInfo, IList<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward> _bonusRewards, IList<global::Sh.Settings.Reward> _completeRewards, int? _lastGenerationTime, int? _settingProfileId)
    {
      if (_invasionId.HasValue) {
        invasionId_ = _invasionId.Value;
        hasInvasionId = true;
      }
      if (_completedCount.HasValue) {
        completedCount_ = _completedCount.Value;
        hasCompletedCount = true;
      }
      if (_startTime.HasValue) {
        startTime_ = _startTime.Value;
        hasStartTime = true;
      }
      if (_extraTimerCompleteTime.HasValue) {
        extraTimerCompleteTime_ = _extraTimerCompleteTime.Value;
        hasExtraTimerCompleteTime = true;
      }
      if (_throneGrade.HasValue) {
        throneGrade_ = _throneGrade.Value;
        hasThroneGrade = true;
      }
      if (_completedZonesCount.HasValue) {
        completedZonesCount_ = _completedZonesCount.Value;
        hasCompletedZonesCount = true;
      }
      // Stored as given; null means absent for HasPreviousInvasionInfo, WriteTo and Equals.
      this.previousInvasionInfo_ = _previousInvasionInfo;
      this.bonusRewards_ = _bonusRewards == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward>() : new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward>(_bonusRewards);
      this.completeRewards_ = _completeRewards == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>() : new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_completeRewards);
      if (_lastGenerationTime.HasValue) {
        lastGenerationTime_ = _lastGenerationTime.Value;
        hasLastGenerationTime = true;
      }
      if (_settingProfileId.HasValue) {
        settingProfileId_ = _settingProfileId.Value;
        hasSettingProfileId = true;
      }
    }
    
    /// <summary>
    /// Reads fields until ReadTag reports no more input. Each tag is the field number shifted left
    /// three bits plus the wire type. So field 1 as a varint is 1*8+0 = 8, and field 7 as a
    /// length-delimited message is 7*8+2 = 58. A scalar tag that appears twice overwrites the
    /// earlier value, so the last occurrence wins.
    /// </summary>
    public InvasionResponse(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A tag of 0 never names a field, so it is rejected with an
          // InvalidProtocolBufferException.
          case 0: {
            throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          // Any tag not listed below lands here. An end-group tag ends parsing at once; anything
          // else is passed to ParseUnknownField together with the extension registry.
          default: {
            if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            
            break;
          }
          case 8: {
            // The has-flag takes ReadInt32's return value, so the field counts as present only if
            // the read reported success.
            this.hasInvasionId = input.ReadInt32(out this.invasionId_);
            break;
          }
          case 16: {
            this.hasCompletedCount = input.ReadInt32(out this.completedCount_);
            break;
          }
          case 24: {
            this.hasStartTime = input.ReadInt32(out this.startTime_);
            break;
          }
          case 32: {
            this.hasExtraTimerCompleteTime = input.ReadInt32(out this.extraTimerCompleteTime_);
            break;
          }
          case 40: {
            this.hasThroneGrade = input.ReadInt32(out this.throneGrade_);
            break;
          }
          case 48: {
            this.hasCompletedZonesCount = input.ReadInt32(out this.completedZonesCount_);
            break;
          }
          case 58: {
            // The nested message is parsed with PreviousInvasionInfo.DefaultInstance as its
            // prototype and replaces any value read earlier.
            this.previousInvasionInfo_ = input.ReadMessage<global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo>(global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 66: {
            // Tag 66 is field 8 with wire type 2. ReadMessageArray receives the tag and the
            // element prototype, and its result becomes the list.
            this.bonusRewards_ = input.ReadMessageArray<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward>(tag, global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            // Tag 74 is field 9, also length-delimited, and is read the same way as the bonus
            // list.
            this.completeRewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          // Tags 80 and 88 are fields 10 and 11 as varints (10*8 and 11*8), handled like the first
          // six integers.
          case 80: {
            this.hasLastGenerationTime = input.ReadInt32(out this.lastGenerationTime_);
            break;
          }
          case 88: {
            this.hasSettingProfileId = input.ReadInt32(out this.settingProfileId_);
            break;
          }
        }
      }
      
      // A list whose tag never appeared is still null here. It is replaced with the shared empty
      // collection so later Count calls do not throw.
      if (this.bonusRewards_ == null) {
        this.bonusRewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward>();
      }
      if (this.completeRewards_ == null) {
        this.completeRewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      // Asks the input to confirm that the last tag read was zero, meaning the input simply ran
      // out.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Builds the default instance with 0 for every integer rather than null, so every has-flag on
    /// it is true. For example, DefaultInstance.HasInvasionId is true with InvasionId 0, and
    /// writing it emits all eight integer fields. The nested message and lists are passed as null,
    /// giving no nested message and two empty lists.
    /// </summary>
    static InvasionResponse() {
      defaultInstance = new global::Sh.ServerInteraction.InvasionResponse(0, 0, 0, 0, 0, 0, null, null, null, 0, 0);
      // Reads LocationResponses.Descriptor and discards the comparison. Its only effect is
      // evaluating that property, which also runs that type's static initialization if it has not
      // yet run.
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    /// <summary>
    /// Builds a fresh instance from the stream through the stream constructor; the current
    /// instance's contents play no part.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.InvasionResponse(input, extensionRegistry);
    }
    
    public static global::Sh.ServerInteraction.InvasionResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override global::Sh.ServerInteraction.InvasionResponse DefaultInstanceForType {
      get {
        return DefaultInstance;
      }
    }
    
    public bool HasInvasionId {
      get {
        return hasInvasionId;
      }
    }
    /// <summary>
    /// Getters return the stored value even when the field is absent, which is then 0. Check the
    /// matching Has property to tell a real 0 from an absent field.
    /// </summary>
    public int InvasionId {
      get {
        return invasionId_;
      }
    }
    
    public bool HasCompletedCount {
      get {
        return hasCompletedCount;
      }
    }
    public int CompletedCount {
      get {
        return completedCount_;
      }
    }
    
    public bool HasStartTime {
      get {
        return hasStartTime;
      }
    }
    public int StartTime {
      get {
        return startTime_;
      }
    }
    
    public bool HasExtraTimerCompleteTime {
      get {
        return hasExtraTimerCompleteTime;
      }
    }
    public int ExtraTimerCompleteTime {
      get {
        return extraTimerCompleteTime_;
      }
    }
    
    public bool HasThroneGrade {
      get {
        return hasThroneGrade;
      }
    }
    public int ThroneGrade {
      get {
        return throneGrade_;
      }
    }
    
    public bool HasCompletedZonesCount {
      get {
        return hasCompletedZonesCount;
      }
    }
    public int CompletedZonesCount {
      get {
        return completedZonesCount_;
      }
    }
    
    /// <summary>
    /// Presence is derived from the reference, so it is true exactly when a nested message was
    /// passed in or parsed.
    /// </summary>
    public bool HasPreviousInvasionInfo {
      get {
        return this.previousInvasionInfo_ != null;
      }
    }
    public global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo PreviousInvasionInfo {
      get {
        return this.previousInvasionInfo_;
      }
    }
    
    /// <summary>
    /// Tests only Count == 0, relying on the constructors having put an empty collection in place
    /// of a null list.
    /// </summary>
    public bool BonusRewardsNullOrEmpty {
      get {
        return this.bonusRewards_.Count == 0;
      }
    }
    /// <summary>
    /// Returns the stored wrapper itself. For a list passed to the value constructor, that wrapper
    /// still reads the caller's underlying list.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward> BonusRewardsList {
      get {
        return bonusRewards_;
      }
    }
    
    /// <summary>
    /// Same Count-only test as for the bonus rewards.
    /// </summary>
    public bool CompleteRewardsNullOrEmpty {
      get {
        return this.completeRewards_.Count == 0;
      }
    }
    public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> CompleteRewardsList {
      get {
        return completeRewards_;
      }
    }
    
    public bool HasLastGenerationTime {
      get {
        return hasLastGenerationTime;
      }
    }
    public int LastGenerationTime {
      get {
        return lastGenerationTime_;
      }
    }
    
    public bool HasSettingProfileId {
      get {
        return hasSettingProfileId;
      }
    }
    public int SettingProfileId {
      get {
        return settingProfileId_;
      }
    }
    /// <summary>
    /// Emits fields in ascending field number, 1 through 11. A scalar is written only when its
    /// has-flag is set, the nested message only when non-null, and each list only when it has at
    /// least one element, so an empty list produces no bytes.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasInvasionId) {
        output.WriteInt32(1, invasionId_);
      }
      if (hasCompletedCount) {
        output.WriteInt32(2, completedCount_);
      }
      if (hasStartTime) {
        output.WriteInt32(3, startTime_);
      }
      if (hasExtraTimerCompleteTime) {
        output.WriteInt32(4, extraTimerCompleteTime_);
      }
      if (hasThroneGrade) {
        output.WriteInt32(5, throneGrade_);
      }
      if (hasCompletedZonesCount) {
        output.WriteInt32(6, completedZonesCount_);
      }
      if (previousInvasionInfo_ != null) {
        output.WriteMessage(7, previousInvasionInfo_);
      }
      if (bonusRewards_ != null) {
        if (bonusRewards_.Count > 0) {
          // All elements go out under field 8 in list order; the stream constructor reads them
          // back under tag 66.
          output.WriteMessageArray<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward>(8, bonusRewards_);
        }
      }
      if (completeRewards_ != null) {
        if (completeRewards_.Count > 0) {
          output.WriteMessageArray<global::Sh.Settings.Reward>(9, completeRewards_);
        }
      }
      if (hasLastGenerationTime) {
        output.WriteInt32(10, lastGenerationTime_);
      }
      if (hasSettingProfileId) {
        output.WriteInt32(11, settingProfileId_);
      }
    }
    
    /// <summary>
    /// Recomputed on every access with nothing cached, so the cost grows with the number of list
    /// elements.
    /// </summary>
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Sums the encoded size of each present field including its tag. For example, field 1 with
    /// value 5 costs one tag byte plus one varint byte, 2 in all. A negative value such as -1 is
    /// sign-extended to ten varint bytes, making 11. Message fields add tag, length prefix and body
    /// for each element.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasInvasionId) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, invasionId_);
      }
      if (hasCompletedCount) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, completedCount_);
      }
      if (hasStartTime) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, startTime_);
      }
      if (hasExtraTimerCompleteTime) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, extraTimerCompleteTime_);
      }
      if (hasThroneGrade) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, throneGrade_);
      }
      if (hasCompletedZonesCount) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, completedZonesCount_);
      }
      if (previousInvasionInfo_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(7, previousInvasionInfo_);
      }
      // Each element is sized separately because each is written with its own tag and length
      // prefix; an empty list adds nothing because the loop runs zero times.
      if (bonusRewards_ != null) {
        foreach (global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward element in bonusRewards_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(8, element);
        }
      }
      if (completeRewards_ != null) {
        foreach (global::Sh.Settings.Reward element in completeRewards_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(9, element);
        }
      }
      if (hasLastGenerationTime) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, lastGenerationTime_);
      }
      if (hasSettingProfileId) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, settingProfileId_);
      }
      return size;
    }
    
    /// <summary>
    /// A constant code stays consistent with Equals, since equal instances always get equal codes,
    /// but every instance shares this same code.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field in serialization order. For scalars the has-flags must match, and
    /// values are compared only when present, so two instances that both lack a field are equal
    /// there whatever they store. Lists are equal when they are the same object, such as the shared
    /// empty collection, or when they have equal counts and pairwise equal elements in order. So
    /// [a, b] does not equal [b, a].
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.InvasionResponse other = obj as global::Sh.ServerInteraction.InvasionResponse;
      if (other == null) return false;
      if (hasInvasionId != other.hasInvasionId || (hasInvasionId && !invasionId_.Equals(other.invasionId_))) return false;
      if (hasCompletedCount != other.hasCompletedCount || (hasCompletedCount && !completedCount_.Equals(other.completedCount_))) return false;
      if (hasStartTime != other.hasStartTime || (hasStartTime && !startTime_.Equals(other.startTime_))) return false;
      if (hasExtraTimerCompleteTime != other.hasExtraTimerCompleteTime || (hasExtraTimerCompleteTime && !extraTimerCompleteTime_.Equals(other.extraTimerCompleteTime_))) return false;
      if (hasThroneGrade != other.hasThroneGrade || (hasThroneGrade && !throneGrade_.Equals(other.throneGrade_))) return false;
      if (hasCompletedZonesCount != other.hasCompletedZonesCount || (hasCompletedZonesCount && !completedZonesCount_.Equals(other.completedZonesCount_))) return false;
      // Equal when both are null or when this side's nested message equals the other's. A non-null
      // message compared against a null one reaches PreviousInvasionInfo.Equals, which returns
      // false for null.
      if (previousInvasionInfo_ == null && other.previousInvasionInfo_ != null || previousInvasionInfo_ != null && !previousInvasionInfo_.Equals(other.previousInvasionInfo_)) return false;
      if (bonusRewards_ != other.bonusRewards_) {
        if (bonusRewards_.Count != other.bonusRewards_.Count) return false;
        for (int ix=0; ix < bonusRewards_.Count; ix++) {
          if (!bonusRewards_[ix].Equals(other.bonusRewards_[ix])) return false;
        }
      }
      if (completeRewards_ != other.completeRewards_) {
        if (completeRewards_.Count != other.completeRewards_.Count) return false;
        for (int ix=0; ix < completeRewards_.Count; ix++) {
          if (!completeRewards_[ix].Equals(other.completeRewards_[ix])) return false;
        }
      }
      if (hasLastGenerationTime != other.hasLastGenerationTime || (hasLastGenerationTime && !lastGenerationTime_.Equals(other.lastGenerationTime_))) return false;
      if (hasSettingProfileId != other.hasSettingProfileId || (hasSettingProfileId && !settingProfileId_.Equals(other.settingProfileId_))) return false;
      return true;
    }
    
    /// <summary>
    /// Appends each field to the builder in field-number order. The has-flag or null test tells
    /// PrintField whether a scalar or the nested message is present, and lists go through the
    /// overload that takes only the collection.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("invasionId", hasInvasionId, invasionId_, writer);
      PrintField("completedCount", hasCompletedCount, completedCount_, writer);
      PrintField("startTime", hasStartTime, startTime_, writer);
      PrintField("extraTimerCompleteTime", hasExtraTimerCompleteTime, extraTimerCompleteTime_, writer);
      PrintField("throneGrade", hasThroneGrade, throneGrade_, writer);
      PrintField("completedZonesCount", hasCompletedZonesCount, completedZonesCount_, writer);
      PrintField("previousInvasionInfo", previousInvasionInfo_ != null, previousInvasionInfo_, writer);
      PrintField("bonusRewards", bonusRewards_,  writer);
      PrintField("completeRewards", completeRewards_,  writer);
      PrintField("lastGenerationTime", hasLastGenerationTime, lastGenerationTime_, writer);
      PrintField("settingProfileId", hasSettingProfileId, settingProfileId_, writer);
    }
    #region Nested types
    /// <summary>
    /// Holds the two nested message types. Both follow the outer message's parse, size, write and
    /// compare pattern, but their integer fields carry no has-flags.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Pairs a completed count with a list of rewards; the count is always serialized, even when
      /// it is 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class BonusReward : Google.ProtocolBuffers.GeneratedMessageLite<global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward> {
        private static readonly global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward defaultInstance;
        
        /// <summary>
        /// Starts with the shared empty reward list so the field is not null.
        /// </summary>
        private BonusReward() {
          rewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
        }
        
        
        private int completedCount_;
        private System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
        
        /// <summary>
        /// The list is wrapped, not copied, and null becomes the shared empty collection.
        /// </summary>
        public BonusReward(int _completedCount, IList<global::Sh.Settings.Reward> _rewards)
        {
          this.completedCount_ = _completedCount;
          this.rewards_ = _rewards == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>() : new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards);
        }
        
        /// <summary>
        /// Same loop as the outer parser. Tag 8 is field 1 as a varint, and tag 18 (2*8+2) is field
        /// 2, the length-delimited reward list.
        /// </summary>
        public BonusReward(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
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
                // ReadInt32's success result is not kept because this field has no has-flag; a
                // count missing from the input stays 0.
                input.ReadInt32(out this.completedCount_);
                break;
              }
              case 18: {
                this.rewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          // Puts in the shared empty list when field 2 never appeared in the input.
          if (this.rewards_ == null) {
            this.rewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
          }
          input.CheckLastTagZero();
        }
        
        /// <summary>
        /// The default instance has count 0 and an empty reward list.
        /// </summary>
        static BonusReward() {
          defaultInstance = new global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward(0, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        public override global::Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward(input, extensionRegistry);
        }
        
        public static global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward DefaultInstanceForType {
          get {
            return DefaultInstance;
          }
        }
        
        public int CompletedCount {
          get {
            return completedCount_;
          }
        }
        
        public bool RewardsNullOrEmpty {
          get {
            return this.rewards_.Count == 0;
          }
        }
        public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
          get {
            return rewards_;
          }
        }
        /// <summary>
        /// Field 1 is written unconditionally, so even a default instance produces two bytes: a tag
        /// and a zero varint. The reward list is written only when non-empty.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, completedCount_);
          if (rewards_ != null) {
            if (rewards_.Count > 0) {
              output.WriteMessageArray<global::Sh.Settings.Reward>(2, rewards_);
            }
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Mirrors WriteTo: the count always contributes, e.g. 2 bytes for a count of 3, plus tag,
        /// length prefix and body for each reward.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, completedCount_);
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
        
        /// <summary>
        /// Counts are compared directly because there is no presence flag. The reward lists follow
        /// the same same-object-then-pairwise rule as the outer Equals.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward other = obj as global::Sh.ServerInteraction.InvasionResponse.Types.BonusReward;
          if (other == null) return false;
          if (completedCount_ != other.completedCount_) return false;
          if (rewards_ != other.rewards_) {
            if (rewards_.Count != other.rewards_.Count) return false;
            for (int ix=0; ix < rewards_.Count; ix++) {
              if (!rewards_[ix].Equals(other.rewards_[ix])) return false;
            }
          }
          return true;
        }
        
        /// <summary>
        /// Passes true as presence for the count, so it is always printed.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("completedCount", true, completedCount_, writer);
          PrintField("rewards", rewards_,  writer);
        }
      }
      
      /// <summary>
      /// Carries an identifier, a completed count and a reward list. Both integers are always
      /// serialized, like BonusReward's count.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PreviousInvasionInfo : Google.ProtocolBuffers.GeneratedMessageLite<global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo> {
        private static readonly global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo defaultInstance;
        
        private PreviousInvasionInfo() {
          completeRewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
        }
        
        
        private int invasionId_;
        private int completedCount_;
        private System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> completeRewards_;
        
        public PreviousInvasionInfo(int _invasionId, int _completedCount, IList<global::Sh.Settings.Reward> _completeRewards)
        {
          this.invasionId_ = _invasionId;
          this.completedCount_ = _completedCount;
          this.completeRewards_ = _completeRewards == null ? Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>() : new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward>(_completeRewards);
        }
        
        /// <summary>
        /// Tags 8 and 16 are fields 1 and 2 as varints, and tag 26 (3*8+2) is field 3, the reward
        /// list.
        /// </summary>
        public PreviousInvasionInfo(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch (tag) {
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
                input.ReadInt32(out this.invasionId_);
                break;
              }
              case 16: {
                input.ReadInt32(out this.completedCount_);
                break;
              }
              case 26: {
                this.completeRewards_ = input.ReadMessageArray<global::Sh.Settings.Reward>(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          // Puts in the shared empty list when field 3 never appeared in the input.
          if (this.completeRewards_ == null) {
            this.completeRewards_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
          }
          input.CheckLastTagZero();
        }
        
        /// <summary>
        /// The default instance has both integers 0 and an empty reward list.
        /// </summary>
        static PreviousInvasionInfo() {
          defaultInstance = new global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo(0, 0, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        public override global::Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo(input, extensionRegistry);
        }
        
        public static global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo DefaultInstanceForType {
          get {
            return DefaultInstance;
          }
        }
        
        public int InvasionId {
          get {
            return invasionId_;
          }
        }
        
        public int CompletedCount {
          get {
            return completedCount_;
          }
        }
        
        public bool CompleteRewardsNullOrEmpty {
          get {
            return this.completeRewards_.Count == 0;
          }
        }
        public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Reward> CompleteRewardsList {
          get {
            return completeRewards_;
          }
        }
        /// <summary>
        /// Writes fields 1 and 2 even when zero, then field 3 only when the list has elements. A
        /// default instance therefore costs 4 bytes: one tag and one zero varint for each integer.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, invasionId_);
          output.WriteInt32(2, completedCount_);
          if (completeRewards_ != null) {
            if (completeRewards_.Count > 0) {
              output.WriteMessageArray<global::Sh.Settings.Reward>(3, completeRewards_);
            }
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Each integer adds its tag byte plus its varint length. For example, an invasion id of
        /// 300 takes 1 + 2 = 3 bytes, because 300 exceeds 127 and needs two varint bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, invasionId_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, completedCount_);
          if (completeRewards_ != null) {
            foreach (global::Sh.Settings.Reward element in completeRewards_) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(3, element);
            }
          }
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Both integers must match directly; the list comparison works the same as in the other
        /// Equals methods.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo other = obj as global::Sh.ServerInteraction.InvasionResponse.Types.PreviousInvasionInfo;
          if (other == null) return false;
          if (invasionId_ != other.invasionId_) return false;
          if (completedCount_ != other.completedCount_) return false;
          if (completeRewards_ != other.completeRewards_) {
            if (completeRewards_.Count != other.completeRewards_.Count) return false;
            for (int ix=0; ix < completeRewards_.Count; ix++) {
              if (!completeRewards_[ix].Equals(other.completeRewards_[ix])) return false;
            }
          }
          return true;
        }
        
        /// <summary>
        /// Both integers are printed unconditionally by passing true as their presence.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("invasionId", true, invasionId_, writer);
          PrintField("completedCount", true, completedCount_, writer);
          PrintField("completeRewards", completeRewards_,  writer);
        }
      }
      
    }
    #endregion
    
  }
}
