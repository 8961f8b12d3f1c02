/*
 * Holds an immutable gift-state protocol-buffer message: a list of game ids, an optional throne
 * level, four integers that are always present, and a list of nested InboundGift messages. Each
 * InboundGift carries a donor, an optional throne level, a FacebookAccount string and donor
 * account data. Instances come from the all-values constructor or from the stream constructor,
 * which reads tags until the input ends and maps each tag to a field; WriteTo later emits the
 * fields in ascending number order. A null list passed to the all-values constructor, or a list
 * field that never appears in a stream that runs to its end, is replaced by a cached empty
 * read-only collection, which the Count-based properties and Equals rely on. SerializedSize is
 * recomputed on every access rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Google.ProtocolBuffers;
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;

namespace Sh {
namespace ServerInteraction {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCode]
  public sealed class GiftsStateResponse : pb::GeneratedMessageLite<GiftsStateResponse> {
    /// <summary>
    /// The literal 0 passed for the nullable throne level has a value, so this default reports
    /// HasSentRewardThroneLevel as true with level 0; the null lists become cached empty
    /// collections in the constructor.
    /// </summary>
    private static readonly GiftsStateResponse defaultInstance =
    (new GiftsStateResponse(
      /* _sentRewardBonusValue = */ 0, 
      /* _leastTakeAmount = */ 0, 
      /* _intervalStartTime = */ 0, 
      /* _intervalFinishTime = */ 0, 
      /* _sentGiftsGameIds = */ (global::System.Collections.Generic.IList<int>)null, 
      /* _sentRewardThroneLevel = */ 0, 
      /* _inbound = */ (global::System.Collections.Generic.IList<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>)null
    ));
    // This static single instance object is directly publicly available.
    public static GiftsStateResponse DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    public override GiftsStateResponse DefaultInstanceForType {
      get {
        return defaultInstance;
      }
    }
    /// <summary>
    /// Field number paired with the Cmd extension of BaseResponse, through which this message is
    /// carried inside a base response.
    /// </summary>
    public const int CmdFieldNumber = 224;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.GiftsStateResponse> Cmd;

    #region Constructors
    /// <summary>
    /// Leaves every scalar at 0 and the throne-level flag false, and gives both lists the cached
    /// empty collection so the list properties never see null.
    /// </summary>
    private GiftsStateResponse() {
      sentGiftsGameIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      inbound_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>();
    }
    /// <summary>
    /// Passing null for the throne level leaves its flag false, so WriteTo omits field 2; any other
    /// value, including 0, marks it present. A non-null list is wrapped in a ReadOnlyCollection,
    /// which does not copy it, so later changes to the caller's list show through this message.
    /// </summary>
    public GiftsStateResponse(
        int _sentRewardBonusValue, 
        int _leastTakeAmount, 
        int _intervalStartTime, 
        int _intervalFinishTime, 
        IList<int> _sentGiftsGameIds, 
        int? _sentRewardThroneLevel, 
        IList<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift> _inbound) {
      sentGiftsGameIds_ = _sentGiftsGameIds != null ? new sco::ReadOnlyCollection<int>(_sentGiftsGameIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      if (_sentRewardThroneLevel.HasValue) {
        sentRewardThroneLevel_ = _sentRewardThroneLevel.Value;
        hasSentRewardThroneLevel = true;
      }
      sentRewardBonusValue_ = _sentRewardBonusValue;
      inbound_ = _inbound != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>(_inbound) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>();
      leastTakeAmount_ = _leastTakeAmount;
      intervalStartTime_ = _intervalStartTime;
      intervalFinishTime_ = _intervalFinishTime;
    }
    /// <summary>
    /// Each tag is the field number times 8 plus the wire type, so 34 means field 4 with type 2
    /// (length-delimited) and 40 means field 5 with type 0 (varint). The loop runs until ReadTag
    /// reports the end of input.
    /// </summary>
    public GiftsStateResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never valid on the wire, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message when it is nested as a group, so parsing
            // returns early here.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Unrecognised tags are handed to ParseUnknownField and the loop goes on, so fields
            // this class does not know do not stop parsing.
            ParseUnknownField(input, extensionRegistry, tag);
            continue;
          }
          // Field 1 arrives either as single varints (tag 8) or as one length-delimited packed run
          // (tag 10); both go through the same array read, whose result replaces the field.
          case 8:
          case 10: {
            sentGiftsGameIds_ = input.ReadInt32Array(tag);
            continue;
          }
          // The read's boolean result becomes the presence flag, so a successful read marks the
          // throne level as set.
          case 16: {
            hasSentRewardThroneLevel = input.ReadInt32(out sentRewardThroneLevel_);
            continue;
          }
          // Fields 3, 5, 6 and 7 have no presence flag; any of them missing from the input keeps
          // its default of 0.
          case 24: {
            input.ReadInt32(out sentRewardBonusValue_);
            continue;
          }
          // Each field-4 entry is parsed as an InboundGift using its default instance as the
          // prototype and the same extension registry.
          case 34: {
            inbound_ = input.ReadMessageArray<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>(tag, global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift.DefaultInstance, extensionRegistry);
            continue;
          }
          case 40: {
            input.ReadInt32(out leastTakeAmount_);
            continue;
          }
          case 48: {
            input.ReadInt32(out intervalStartTime_);
            continue;
          }
          case 56: {
            input.ReadInt32(out intervalFinishTime_);
            continue;
          }
        }
      }
      
      // A list whose field never appeared is still null here; the cached empty collection takes
      // its place so later Count calls work.
      if (sentGiftsGameIds_ == null) {
        sentGiftsGameIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (inbound_ == null) {
        inbound_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift>();
      }
      input.CheckLastTagZero();
    }
    #endregion
    
    /// <summary>
    /// Touching LocationResponses.Descriptor when this type is first used makes that class run its
    /// static initialization; the comparison result is unused.
    /// </summary>
    static GiftsStateResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new GiftsStateResponse(input, extensionRegistry);
    }

    #region Fields
    private readonly sco::ReadOnlyCollection<int> sentGiftsGameIds_;
    /// <summary>
    /// The Count check alone is enough because the constructors put an empty collection in place of
    /// a null list.
    /// </summary>
    public bool SentGiftsGameIdsNullOrEmpty {
      get {
        return sentGiftsGameIds_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<int> SentGiftsGameIdsList {
      get {
        return sentGiftsGameIds_;
      }
    }
    /// <summary>
    /// The flag records whether field 2 was given, so a level of 0 that was set can be told apart
    /// from one never sent.
    /// </summary>
    private readonly bool hasSentRewardThroneLevel;
    private readonly int sentRewardThroneLevel_;
    public bool HasSentRewardThroneLevel {
      get {
        return hasSentRewardThroneLevel;
      }
    }
    public int SentRewardThroneLevel {
      get {
        return sentRewardThroneLevel_;
      }
    }
    private readonly int sentRewardBonusValue_;
    public int SentRewardBonusValue {
      get {
        return sentRewardBonusValue_;
      }
    }
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift> inbound_;
    public bool InboundNullOrEmpty {
      get {
        return inbound_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift> InboundList {
      get {
        return inbound_;
      }
    }
    private readonly int leastTakeAmount_;
    public int LeastTakeAmount {
      get {
        return leastTakeAmount_;
      }
    }
    private readonly int intervalStartTime_;
    public int IntervalStartTime {
      get {
        return intervalStartTime_;
      }
    }
    private readonly int intervalFinishTime_;
    public int IntervalFinishTime {
      get {
        return intervalFinishTime_;
      }
    }
    #endregion
    
    /// <summary>
    /// Fields go out in ascending number order. Empty lists and an unset throne level are skipped,
    /// while fields 3, 5, 6 and 7 are always written, even when 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (sentGiftsGameIds_ != null && sentGiftsGameIds_.Count > 0) {
        output.WriteInt32Array(1, sentGiftsGameIds_);
      }
      if (hasSentRewardThroneLevel) {
        output.WriteInt32(2, sentRewardThroneLevel_);
      }
      output.WriteInt32(3, sentRewardBonusValue_);
      if (inbound_ != null && inbound_.Count > 0) {
        output.WriteMessageArray(4, inbound_);
      }
      output.WriteInt32(5, leastTakeAmount_);
      output.WriteInt32(6, intervalStartTime_);
      output.WriteInt32(7, intervalFinishTime_);
    }
    
    /// <summary>
    /// Sums the encoded bytes of every field. For game ids {5, 300}, the values take 1 and 2 varint
    /// bytes, so dataSize is 3, and the Count adds one tag byte per element, giving 5.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (int element in SentGiftsGameIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += sentGiftsGameIds_.Count;
      }
      if (hasSentRewardThroneLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, sentRewardThroneLevel_);
      }
      // A field with value 0 still counts two bytes, one for the tag and one for the value; a
      // negative int32 takes ten value bytes as a varint.
      size += pb::CodedOutputStream.ComputeInt32Size(3, sentRewardBonusValue_);
      // Each InboundGift adds its tag, a length prefix and its own encoded size.
      if (inbound_ != null) {
        foreach (global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift element in inbound_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(5, leastTakeAmount_);
      size += pb::CodedOutputStream.ComputeInt32Size(6, intervalStartTime_);
      size += pb::CodedOutputStream.ComputeInt32Size(7, intervalFinishTime_);
      return size;
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Returns the same value for every instance, so equal messages always share a hash code and
    /// hashed lookups fall back on Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares every field, including both lists, so two separately parsed messages with the same
    /// content are equal.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.ServerInteraction.GiftsStateResponse other = obj as global::Sh.ServerInteraction.GiftsStateResponse;
      if (other == null) return false;
      // Lists that are the same object, such as two uses of the cached empty collection, skip the
      // element loop; otherwise lengths and then elements in order must match.
      if (sentGiftsGameIds_ != other.sentGiftsGameIds_) {
        if (sentGiftsGameIds_.Count != other.sentGiftsGameIds_.Count) {
          return false;
        }
        for (int ix = 0; ix < sentGiftsGameIds_.Count; ix++) {
          if (sentGiftsGameIds_[ix] != other.sentGiftsGameIds_[ix]) {
            return false;
          }
        }
      }
      // Levels are compared only when both sides have the flag set; two unset messages match
      // whatever value they hold.
      if (hasSentRewardThroneLevel != other.hasSentRewardThroneLevel ||
          (hasSentRewardThroneLevel && !sentRewardThroneLevel_.Equals(other.sentRewardThroneLevel_))) return false;
      if (sentRewardBonusValue_ != other.sentRewardBonusValue_) return false;
      // Elements are compared with InboundGift.Equals, which checks each gift field by field.
      if (inbound_ != other.inbound_) {
        if (inbound_.Count != other.inbound_.Count) {
          return false;
        }
        for (int ix = 0; ix < inbound_.Count; ix++) {
          if (!inbound_[ix].Equals(other.inbound_[ix])) {
            return false;
          }
        }
      }
      if (leastTakeAmount_ != other.leastTakeAmount_) return false;
      if (intervalStartTime_ != other.intervalStartTime_) return false;
      if (intervalFinishTime_ != other.intervalFinishTime_) return false;
      return true;
    }
    
    /// <summary>
    /// Fields without a presence flag are passed true as their presence argument, while the throne
    /// level passes its flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("sentGiftsGameIds", sentGiftsGameIds_, writer);
      PrintField("sentRewardThroneLevel", hasSentRewardThroneLevel, sentRewardThroneLevel_, writer);
      PrintField("sentRewardBonusValue", true, sentRewardBonusValue_, writer);
      PrintField("inbound", inbound_, writer);
      PrintField("leastTakeAmount", true, leastTakeAmount_, writer);
      PrintField("intervalStartTime", true, intervalStartTime_, writer);
      PrintField("intervalFinishTime", true, intervalFinishTime_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static class Types {
      /// <summary>
      /// One received gift: the donor's character with clan info in field 3, an optional throne
      /// level in field 4, a FacebookAccount string in field 5 and the donor's account data in
      /// field 6. It is the element type of the outer inbound list and the payload of
      /// NewGiftWasDeliveredResponse.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public sealed class InboundGift : pb::GeneratedMessageLite<InboundGift> {
        /// <summary>
        /// As in the outer default, the 0 for the nullable throne level counts as a value, so
        /// HasThroneLevel is true here; donor, account and string are null.
        /// </summary>
        private static readonly InboundGift defaultInstance =
        (new InboundGift(
          /* _donor = */ (global::Sh.ServerInteraction.CharacterWithClanInfo)null, 
          /* _throneLevel = */ 0, 
          /* _facebookAccount = */ (string)null, 
          /* _donorAccount = */ (global::Sh.ServerInteraction.AccountData)null
        ));
        // This static single instance object is directly publicly available.
        public static InboundGift DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        public override InboundGift DefaultInstanceForType {
          get {
            return defaultInstance;
          }
        }
        #region Constructors
        /// <summary>
        /// Stores the references as given with no null replacement; a null donor or donor account
        /// reads as absent through HasDonor and HasDonorAccount.
        /// </summary>
        public InboundGift(
            global::Sh.ServerInteraction.CharacterWithClanInfo _donor, 
            int? _throneLevel, 
            string _facebookAccount, 
            global::Sh.ServerInteraction.AccountData _donorAccount) {
          donor_ = _donor;
          if (_throneLevel.HasValue) {
            throneLevel_ = _throneLevel.Value;
            hasThroneLevel = true;
          }
          facebookAccount_ = _facebookAccount;
          donorAccount_ = _donorAccount;
        }
        /// <summary>
        /// Only fields 3 to 6 are recognised; a field that never appears keeps its default, so a
        /// missing FacebookAccount stays null.
        /// </summary>
        public InboundGift(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Message fields are parsed with the target type's default instance as prototype; a
              // repeated tag overwrites the earlier value.
              case 26: {
                donor_ = input.ReadMessage(global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
                break;
              }
              case 32: {
                hasThroneLevel = input.ReadInt32(out throneLevel_);
                break;
              }
              // Tag 42 is field 5, length-delimited, read as a string.
              case 42: {
                input.ReadString(out facebookAccount_);
                break;
              }
              case 50: {
                donorAccount_ = input.ReadMessage(global::Sh.ServerInteraction.AccountData.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        #endregion
        
        static InboundGift() {
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new InboundGift(input, extensionRegistry);
        }

        #region Fields
        private readonly global::Sh.ServerInteraction.CharacterWithClanInfo donor_;
        public bool HasDonor {
          get {
            return donor_ != null;
          }
        }
        public global::Sh.ServerInteraction.CharacterWithClanInfo Donor {
          get {
            return donor_;
          }
        }
        private readonly bool hasThroneLevel;
        private readonly int throneLevel_;
        public bool HasThroneLevel {
          get {
            return hasThroneLevel;
          }
        }
        public int ThroneLevel {
          get {
            return throneLevel_;
          }
        }
        private readonly string facebookAccount_;
        public string FacebookAccount {
          get {
            return facebookAccount_;
          }
        }
        private readonly global::Sh.ServerInteraction.AccountData donorAccount_;
        public bool HasDonorAccount {
          get {
            return donorAccount_ != null;
          }
        }
        public global::Sh.ServerInteraction.AccountData DonorAccount {
          get {
            return donorAccount_;
          }
        }
        #endregion
        
        /// <summary>
        /// Field 5 is written with no presence check, while the donor, the throne level and the
        /// donor account are written only when set.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (donor_ != null) {
            output.WriteMessage(3, donor_);
          }
          if (hasThroneLevel) {
            output.WriteInt32(4, throneLevel_);
          }
          output.WriteString(5, facebookAccount_);
          if (donorAccount_ != null) {
            output.WriteMessage(6, donorAccount_);
          }
        }
        
        /// <summary>
        /// Mirrors WriteTo: each present field adds its tag, any length prefix and its value size.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (donor_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, donor_);
          }
          if (hasThroneLevel) {
            size += pb::CodedOutputStream.ComputeInt32Size(4, throneLevel_);
          }
          size += pb::CodedOutputStream.ComputeStringSize(5, facebookAccount_);
          if (donorAccount_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(6, donorAccount_);
          }
          return size;
        }
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// A null donor or donor account matches only null on the other side; a non-null one defers
        /// to that type's Equals.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift other = obj as global::Sh.ServerInteraction.GiftsStateResponse.Types.InboundGift;
          if (other == null) return false;
          if (donor_ == null) {
            if (other.donor_ != null) return false;
          } else if (!donor_.Equals(other.donor_)) return false;
          if (hasThroneLevel != other.hasThroneLevel ||
              (hasThroneLevel && !throneLevel_.Equals(other.throneLevel_))) return false;
          // For strings, != compares contents, not references.
          if (facebookAccount_ != other.facebookAccount_) return false;
          if (donorAccount_ == null) {
            if (other.donorAccount_ != null) return false;
          } else if (!donorAccount_.Equals(other.donorAccount_)) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("donor", donor_ != null, donor_, writer);
          PrintField("throneLevel", hasThroneLevel, throneLevel_, writer);
          PrintField("facebookAccount", true, facebookAccount_, writer);
          PrintField("donorAccount", donorAccount_ != null, donorAccount_, writer);
        }
      }
      
    }
    #endregion
    
  }

  #endregion
  
}
}
