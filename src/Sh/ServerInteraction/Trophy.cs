/*
 * Defines three trophy messages and one extension that links two of them. TrophyEntry is
 * extendable, and the static Trophy class builds an extension at field 100 of TrophyEntry. The
 * value of that extension is a TourneySeasonTrophyEntry holding a list of tourney season ids, and
 * the extension is stored in TourneySeasonTrophyEntry.Ext. Each message's static constructor reads
 * Trophy.Descriptor, which makes Trophy's static constructor run first so Ext is assigned.
 * RegisterAllExtensions puts that extension into an ExtensionRegistry of the kind the parsing
 * constructors receive. PedestalEntry pairs a pedestal id with an optional trophy id.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Trophy {
    #region Extensions
    /// <summary>
    /// Always null; the message types read it just to trigger this class's static constructor.
    /// </summary>
    internal static readonly object Descriptor;
    static Trophy() {
      Descriptor = null;
      // The extension extends TrophyEntry, takes TourneySeasonTrophyEntry as its value type with
      // that type's default instance, and uses field number 100 as a message field, the same
      // number as ExtFieldNumber; the string is its full name.
      TourneySeasonTrophyEntry.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.TrophyEntry, global::Sh.ServerInteraction.TourneySeasonTrophyEntry>(
          "Sh.ServerInteraction.TourneySeasonTrophyEntry.ext",
          global::Sh.ServerInteraction.TrophyEntry.DefaultInstance,
          null,
          global::Sh.ServerInteraction.TourneySeasonTrophyEntry.DefaultInstance,
          null,
          100,
          pbd::FieldType.Message);
    }
    #endregion
    
    /// <summary>
    /// Adds the one extension declared here, so a parse given this registry can match field 100 of
    /// a TrophyEntry to TourneySeasonTrophyEntry.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Sh.ServerInteraction.TourneySeasonTrophyEntry.Ext);
    }
  }
}
namespace Sh.ServerInteraction {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TrophyEntry : pb::ExtendableMessageLite<TrophyEntry> {
    /// <summary>
    /// The default passes DEFAULT_TROPHY, not null, as its type, so it reports HasType true, while
    /// receive time, progress and claimed are absent.
    /// </summary>
    private static readonly TrophyEntry defaultInstance = new TrophyEntry(0, 0, null, null, null, global::Sh.Settings.Trophy.Types.TrophyType.DEFAULT_TROPHY);
    
    static TrophyEntry() {
      // Forces Trophy's static constructor to run, which assigns TourneySeasonTrophyEntry.Ext.
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Trophy.Descriptor, null);
    }
    
    private TrophyEntry() {
    }
    /// <summary>
    /// id and grade are always set; each nullable argument sets its field and has-bit only when
    /// non-null.
    /// </summary>
    public TrophyEntry(
        int _id, 
        int _grade, 
        int? _receiveTime, 
        int? _progress, 
        bool? _claimed, 
        global::Sh.Settings.Trophy.Types.TrophyType? _type) {
      id_ = _id;
      grade_ = _grade;
      if (_receiveTime != null) {
        receiveTime_ = _receiveTime.Value;
        hasReceiveTime = true;
      }
      if (_progress != null) {
        progress_ = _progress.Value;
        hasProgress = true;
      }
      if (_claimed != null) {
        claimed_ = _claimed.Value;
        hasClaimed = true;
      }
      if (_type != null) {
        type_ = _type.Value;
        hasType = true;
      }
    }
    /// <summary>
    /// Tags 8 and 16 are fields 1 and 2; 24, 32 and 40 are the optional ints and bool, whose
    /// has-bits come from the read results; 48 is the enum in field 6. Anything else, extension
    /// fields included, goes to ParseUnknownField with the registry.
    /// </summary>
    public TrophyEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 16: {
            input.ReadInt32(out grade_);
            break;
          }
          case 24: {
            hasReceiveTime = input.ReadInt32(out receiveTime_);
            break;
          }
          case 32: {
            hasProgress = input.ReadInt32(out progress_);
            break;
          }
          case 40: {
            hasClaimed = input.ReadBool(out claimed_);
            break;
          }
          case 48: {
            // hasType is set only when ReadEnum reports success; otherwise the field counts as
            // absent.
            if (input.ReadEnum(ref type_)) {
              hasType = true;
            }
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TrophyEntry(input, extensionRegistry);
    }
    
    public static TrophyEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TrophyEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int id_;
    public int Id {
      get { return id_; }
    }
    
    private readonly int grade_;
    public int Grade {
      get { return grade_; }
    }
    
    private readonly bool hasReceiveTime;
    private readonly int receiveTime_;
    public bool HasReceiveTime {
      get { return hasReceiveTime; }
    }
    public int ReceiveTime {
      get { return receiveTime_; }
    }
    
    private readonly bool hasProgress;
    private readonly int progress_;
    public bool HasProgress {
      get { return hasProgress; }
    }
    public int Progress {
      get { return progress_; }
    }
    
    private readonly bool hasClaimed;
    private readonly bool claimed_;
    public bool HasClaimed {
      get { return hasClaimed; }
    }
    public bool Claimed {
      get { return claimed_; }
    }
    
    private readonly bool hasType;
    private readonly global::Sh.Settings.Trophy.Types.TrophyType type_;
    public bool HasType {
      get { return hasType; }
    }
    public global::Sh.Settings.Trophy.Types.TrophyType Type {
      get { return type_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // The extension writer is created before the regular fields are written and used after them,
      // so extensions follow field 6 in the output.
      ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      output.WriteInt32(1, id_);
      output.WriteInt32(2, grade_);
      if (hasReceiveTime) {
        output.WriteInt32(3, receiveTime_);
      }
      if (hasProgress) {
        output.WriteInt32(4, progress_);
      }
      if (hasClaimed) {
        output.WriteBool(5, claimed_);
      }
      if (hasType) {
        output.WriteEnum(6, (int) type_, type_);
      }
      // 536870912 is 2^29, one above the largest protocol buffer field number, so the limit covers
      // any extension field number.
      extensionWriter.WriteUntil(536870912, output);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// id and grade always count, each optional field counts only when its has-bit is set, and
    /// ExtensionsSerializedSize adds the size of the extensions the message carries.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, grade_);
      if (hasReceiveTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, receiveTime_);
      }
      if (hasProgress) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, progress_);
      }
      if (hasClaimed) {
        size += pb::CodedOutputStream.ComputeBoolSize(5, claimed_);
      }
      if (hasType) {
        size += pb::CodedOutputStream.ComputeEnumSize(6, (int) Type);
      }
      size += ExtensionsSerializedSize;
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TrophyEntry other = obj as TrophyEntry;
      if (other == null) {
        return false;
      }
      // id and grade must match, then each optional field's has-bit and, when set, its value;
      // finally base.Equals must also return true.
      if (id_ != other.id_) return false;
      if (grade_ != other.grade_) return false;
      if (hasReceiveTime != other.hasReceiveTime ||
          hasReceiveTime && !receiveTime_.Equals(other.receiveTime_)) return false;
      if (hasProgress != other.hasProgress ||
          hasProgress && !progress_.Equals(other.progress_)) return false;
      if (hasClaimed != other.hasClaimed ||
          hasClaimed && !claimed_.Equals(other.claimed_)) return false;
      if (hasType != other.hasType ||
          hasType && !type_.Equals(other.type_)) return false;
      if (!base.Equals(obj)) {
        return false;
      }
      return true;
    }
    
    
    /// <summary>
    /// Prints fields one to six in order, id and grade always and the rest only when set, then lets
    /// the base class append its own output.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("grade", true, grade_, writer);
      PrintField("receiveTime", hasReceiveTime, receiveTime_, writer);
      PrintField("progress", hasProgress, progress_, writer);
      PrintField("claimed", hasClaimed, claimed_, writer);
      PrintField("type", hasType, type_, writer);
      base.PrintTo(writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TourneySeasonTrophyEntry : pb::GeneratedMessageLite<TourneySeasonTrophyEntry> {
    /// <summary>
    /// The default holds the empty cached list.
    /// </summary>
    private static readonly TourneySeasonTrophyEntry defaultInstance = new TourneySeasonTrophyEntry(null);
    
    static TourneySeasonTrophyEntry() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Trophy.Descriptor, null);
    }
    
    /// <summary>
    /// The caller's list is wrapped rather than copied, so later edits to it show through
    /// TourneySeasonsList; null becomes the empty cached collection.
    /// </summary>
    public TourneySeasonTrophyEntry(
        scg::IList<int> _tourneySeasons) {
      tourneySeasons_ = _tourneySeasons == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_tourneySeasons);
    }
    public TourneySeasonTrophyEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // Season ids arrive either as one varint per tag (8 = 1 * 8 + 0) or packed in a
          // length-delimited block (10 = 1 * 8 + 2).
          case 8:
          case 10: {
            tourneySeasons_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      
      // If field 1 never appeared, the list becomes the empty collection so
      // TourneySeasonsNullOrEmpty can read Count without a null test.
      if (tourneySeasons_ == null) {
        tourneySeasons_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TourneySeasonTrophyEntry(input, extensionRegistry);
    }
    
    public static TourneySeasonTrophyEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TourneySeasonTrophyEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly sco::ReadOnlyCollection<int> tourneySeasons_;
    public bool TourneySeasonsNullOrEmpty {
      get { return tourneySeasons_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> TourneySeasonsList {
      get { return tourneySeasons_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // An empty list writes nothing, so an empty TourneySeasonTrophyEntry encodes to zero bytes,
      // matching the zero that CalcSerializedSize returns for it.
      if ((tourneySeasons_ != null) && (tourneySeasons_.Count > 0)) {
        output.WriteInt32Array(1, tourneySeasons_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Equals the field number used when Trophy's static constructor builds Ext.
    /// </summary>
    public const int ExtFieldNumber = 100;
    /// <summary>
    /// Assigned by Trophy's static constructor and null until that has run; the static constructors
    /// of the message types here arrange this by reading Trophy.Descriptor.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.TrophyEntry,
        global::Sh.ServerInteraction.TourneySeasonTrophyEntry> Ext;
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        foreach (int element in TourneySeasonsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element: for seasons [5, 200] the data is 1 + 2 bytes plus 2 tag
        // bytes, 5 in total.
        size += tourneySeasons_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TourneySeasonTrophyEntry other = obj as TourneySeasonTrophyEntry;
      if (other == null) {
        return false;
      }
      // The same collection instance means equal; otherwise the lists must match in length and
      // element by element.
      if (tourneySeasons_ != other.tourneySeasons_) {
        if (tourneySeasons_.Count != other.tourneySeasons_.Count) {
          return false;
        }
        for (int ix=0; ix < tourneySeasons_.Count; ix++) {
          if (tourneySeasons_[ix] != other.tourneySeasons_[ix]) {
            return false;
          }
        }
      }
      return true;
    }
    
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("tourneySeasons", tourneySeasons_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PedestalEntry : pb::GeneratedMessageLite<PedestalEntry> {
    /// <summary>
    /// The default has pedestal id 0 and no trophy id.
    /// </summary>
    private static readonly PedestalEntry defaultInstance = new PedestalEntry(0, null);
    
    static PedestalEntry() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Trophy.Descriptor, null);
    }
    
    private PedestalEntry() {
    }
    public PedestalEntry(
        int _pedestalId, 
        int? _trophyId) {
      pedestalId_ = _pedestalId;
      if (_trophyId != null) {
        trophyId_ = _trophyId.Value;
        hasTrophyId = true;
      }
    }
    /// <summary>
    /// Tag 8 is the pedestal id and tag 16 the trophy id, whose has-bit comes from the read result.
    /// </summary>
    public PedestalEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            input.ReadInt32(out pedestalId_);
            break;
          }
          case 16: {
            hasTrophyId = input.ReadInt32(out trophyId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PedestalEntry(input, extensionRegistry);
    }
    
    public static PedestalEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PedestalEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int pedestalId_;
    public int PedestalId {
      get { return pedestalId_; }
    }
    
    private readonly bool hasTrophyId;
    private readonly int trophyId_;
    public bool HasTrophyId {
      get { return hasTrophyId; }
    }
    public int TrophyId {
      get { return trophyId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // pedestalId is always written, even when 0; trophyId only when its has-bit is set.
      output.WriteInt32(1, pedestalId_);
      if (hasTrophyId) {
        output.WriteInt32(2, trophyId_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, pedestalId_);
      if (hasTrophyId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, trophyId_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      PedestalEntry other = obj as PedestalEntry;
      if (other == null) {
        return false;
      }
      if (pedestalId_ != other.pedestalId_) return false;
      // Trophy ids are compared only when both sides have one; differing has-bits make the entries
      // unequal.
      if (hasTrophyId != other.hasTrophyId ||
          hasTrophyId && !trophyId_.Equals(other.trophyId_)) return false;
      return true;
    }
    
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pedestalId", true, pedestalId_, writer);
      PrintField("trophyId", hasTrophyId, trophyId_, writer);
    }
  }
  #endregion
  
}
