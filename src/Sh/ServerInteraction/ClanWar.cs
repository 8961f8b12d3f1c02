/*
 * Two read-only protocol-buffer messages describe clan war updates: ClanWarStateChanges carries a
 * war id, five repeated lists (squads, battles, removed squad ids, point battle states, point
 * changes) and two optional sub-messages, and ClanWarPointChanges pairs a point id with a text
 * message. Each type is built either from values through its public constructor or by reading tags
 * from an ICodedInputStream, where each known tag fills one readonly field and any other tag goes
 * to ParseUnknownField. Writing works the other way: WriteTo emits fields in field-number order,
 * and SerializedSize recounts the bytes on every read through CalcSerializedSize.
 * ClanWarStateChanges holds ClanWarPointChanges instances as the elements of its pointChanges
 * list.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClanWarStateChanges : pb::GeneratedMessageLite<ClanWarStateChanges> {
    /// <summary>
    /// Built once by the static constructor with a zero id, empty lists and both optional
    /// sub-messages absent; DefaultInstance and DefaultInstanceForType both return it.
    /// </summary>
    private static readonly ClanWarStateChanges defaultInstance;
    private readonly long clanWarId_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarSquad> changedSquads_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarBattle> battles_;
    private readonly sco::ReadOnlyCollection<int> removedSquadIds_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointBattleStateChange> pointBattleStates_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointChanges> pointChanges_;
    private readonly global::Sh.ServerInteraction.ClanWarScoresResult clanWarResult_;
    private readonly global::Sh.ServerInteraction.ClanSquadsInfo clanSquadsInfo_;
    /// <summary>
    /// Sets all five lists to cached empty collections and leaves the war id at 0 and both
    /// sub-messages null.
    /// </summary>
    private ClanWarStateChanges() {
      changedSquads_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarSquad>();
      battles_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarBattle>();
      removedSquadIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      pointBattleStates_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>();
      pointChanges_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointChanges>();
    }
    /// <summary>
    /// A null list becomes a cached empty collection, so the list properties and the NullOrEmpty
    /// checks never see null. A non-null list is wrapped rather than copied by ReadOnlyCollection,
    /// so later changes to the caller's list show through this message. Null sub-message arguments
    /// mean "absent" for HasClanWarResult and HasClanSquadsInfo.
    /// </summary>
    public ClanWarStateChanges(
      long _clanWarId,
      scg::IList<global::Sh.ServerInteraction.ClanWarSquad> _changedSquads,
      scg::IList<global::Sh.ServerInteraction.ClanWarBattle> _battles,
      scg::IList<int> _removedSquadIds,
      scg::IList<global::Sh.ServerInteraction.ClanWarPointBattleStateChange> _pointBattleStates,
      scg::IList<global::Sh.ServerInteraction.ClanWarPointChanges> _pointChanges,
      global::Sh.ServerInteraction.ClanWarScoresResult _clanWarResult,
      global::Sh.ServerInteraction.ClanSquadsInfo _clanSquadsInfo
    ) {
      clanWarId_ = _clanWarId;
      changedSquads_ = _changedSquads == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarSquad>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarSquad>(_changedSquads);
      battles_ = _battles == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarBattle>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarBattle>(_battles);
      removedSquadIds_ = _removedSquadIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_removedSquadIds);
      pointBattleStates_ = _pointBattleStates == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>(_pointBattleStates);
      pointChanges_ = _pointChanges == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointChanges>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointChanges>(_pointChanges);
      clanWarResult_ = _clanWarResult;
      clanSquadsInfo_ = _clanSquadsInfo;
    }
    /// <summary>
    /// Reads tags until ReadTag reports the end of input. A tag is (field number &lt;&lt; 3) | wire
    /// type, so 8 is field 1 as a varint, 18 is field 2 length-delimited, and 74 is field 9
    /// length-delimited. A field-8 tag (66) has no case, so it falls to default and is handed to
    /// ParseUnknownField.
    /// </summary>
    public ClanWarStateChanges(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never a valid field key, so the stream is rejected instead of looping on
          // it.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is read as part of an enclosing group;
            // the method returns here without running the checks after the loop.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // ReadInt64 writes straight into the readonly field through its out parameter, which C#
          // allows inside a constructor.
          case 8: {
            input.ReadInt64(out clanWarId_);
            break;
          }
          case 18: {
            changedSquads_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarSquad>(tag, global::Sh.ServerInteraction.ClanWarSquad.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            battles_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarBattle>(tag, global::Sh.ServerInteraction.ClanWarBattle.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 4 is accepted both as a single varint (tag 32) and as a packed length-delimited
          // run (tag 34); ReadInt32Array is given the tag so it can tell which form it is reading.
          case 34:
          case 32: {
            removedSquadIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 42: {
            pointBattleStates_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>(tag, global::Sh.ServerInteraction.ClanWarPointBattleStateChange.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            pointChanges_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarPointChanges>(tag, global::Sh.ServerInteraction.ClanWarPointChanges.DefaultInstance, extensionRegistry);
            break;
          }
          // An optional sub-message: the field stays null unless tag 58 is seen, which is how
          // HasClanWarResult reports absence.
          case 58: {
            clanWarResult_ = input.ReadMessage<global::Sh.ServerInteraction.ClanWarScoresResult>(global::Sh.ServerInteraction.ClanWarScoresResult.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            clanSquadsInfo_ = input.ReadMessage<global::Sh.ServerInteraction.ClanSquadsInfo>(global::Sh.ServerInteraction.ClanSquadsInfo.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Any list whose tag never appeared is still null here, so it gets the same cached empty
      // collection the other constructors use.
      if (changedSquads_ == null) changedSquads_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarSquad>();
      if (battles_ == null) battles_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarBattle>();
      if (removedSquadIds_ == null) removedSquadIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      if (pointBattleStates_ == null) pointBattleStates_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>();
      if (pointChanges_ == null) pointChanges_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarPointChanges>();
      input.CheckLastTagZero();
    }
    /// <summary>
    /// Runs once, before the first use of the type, so DefaultInstance is ready whenever any member
    /// is touched.
    /// </summary>
    static ClanWarStateChanges() {
      defaultInstance = new ClanWarStateChanges(0L, null, null, null, null, null, null, null);
      // Reading ClanWars.Descriptor runs that type's static initialization; the comparison result
      // itself is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
    }
    /// <summary>
    /// Lets the base class parse a new instance from the default instance without knowing this
    /// concrete type.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClanWarStateChanges(input, extensionRegistry);
    }
    public static ClanWarStateChanges DefaultInstance {
      get { return defaultInstance; }
    }
    public override ClanWarStateChanges DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public long ClanWarId {
      get { return clanWarId_; }
    }
    /// <summary>
    /// Checks only Count, so it relies on every constructor having put an empty collection in place
    /// of a missing list.
    /// </summary>
    public bool ChangedSquadsNullOrEmpty {
      get { return changedSquads_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarSquad> ChangedSquadsList {
      get { return changedSquads_; }
    }
    public bool BattlesNullOrEmpty {
      get { return battles_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarBattle> BattlesList {
      get { return battles_; }
    }
    public bool RemovedSquadIdsNullOrEmpty {
      get { return removedSquadIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> RemovedSquadIdsList {
      get { return removedSquadIds_; }
    }
    public bool PointBattleStatesNullOrEmpty {
      get { return pointBattleStates_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointBattleStateChange> PointBattleStatesList {
      get { return pointBattleStates_; }
    }
    public bool PointChangesNullOrEmpty {
      get { return pointChanges_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarPointChanges> PointChangesList {
      get { return pointChanges_; }
    }
    /// <summary>
    /// Null means the field was not supplied or not present on the wire; the matching property then
    /// returns null.
    /// </summary>
    public bool HasClanWarResult {
      get { return clanWarResult_ != null; }
    }
    public global::Sh.ServerInteraction.ClanWarScoresResult ClanWarResult {
      get { return clanWarResult_; }
    }
    public bool HasClanSquadsInfo {
      get { return clanSquadsInfo_ != null; }
    }
    public global::Sh.ServerInteraction.ClanSquadsInfo ClanSquadsInfo {
      get { return clanSquadsInfo_; }
    }
    /// <summary>
    /// Field 1 is always written, even when the id is 0, while each list is written only if it has
    /// elements and each sub-message only if it is present. Field numbers run 1 to 7, then 9,
    /// matching the tags the parsing constructor accepts.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt64(1, ClanWarId);
      if (changedSquads_ != null && changedSquads_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClanWarSquad>(2, changedSquads_);
      }
      if (battles_ != null && battles_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClanWarBattle>(3, battles_);
      }
      if (removedSquadIds_ != null && removedSquadIds_.Count > 0) {
        output.WriteInt32Array(4, removedSquadIds_);
      }
      if (pointBattleStates_ != null && pointBattleStates_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClanWarPointBattleStateChange>(5, pointBattleStates_);
      }
      if (pointChanges_ != null && pointChanges_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ClanWarPointChanges>(6, pointChanges_);
      }
      if (clanWarResult_ != null) {
        output.WriteMessage(7, ClanWarResult);
      }
      if (clanSquadsInfo_ != null) {
        output.WriteMessage(9, ClanSquadsInfo);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Adds tag and payload bytes for each field written by WriteTo, so the total matches what
    /// WriteTo emits. For example an id of 0 costs 2 bytes: one tag byte for field 1 and one varint
    /// byte for 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt64Size(1, ClanWarId);
      if (changedSquads_ != null) {
        foreach (global::Sh.ServerInteraction.ClanWarSquad element in ChangedSquadsList) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (battles_ != null) {
        foreach (global::Sh.ServerInteraction.ClanWarBattle element in BattlesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      {
        // Each removed id costs its varint length plus one tag byte, because the tag for field 4
        // as a varint (32) fits in one byte. For ids [5, 300], dataSize is 1 + 2 = 3 and the two
        // tag bytes bring the total for this field to 5.
        int dataSize = 0;
        foreach (int element in RemovedSquadIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * removedSquadIds_.Count;
      }
      if (pointBattleStates_ != null) {
        foreach (global::Sh.ServerInteraction.ClanWarPointBattleStateChange element in PointBattleStatesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (pointChanges_ != null) {
        foreach (global::Sh.ServerInteraction.ClanWarPointChanges element in PointChangesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (clanWarResult_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, ClanWarResult);
      }
      if (clanSquadsInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(9, ClanSquadsInfo);
      }
      return size;
    }
    /// <summary>
    /// Returning a constant always satisfies the Equals contract, because equal messages get equal
    /// hashes, but it gives every instance the same hash bucket.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field. A list that is the same object on both sides skips its element
    /// loop; otherwise the counts must match and the elements must be equal in order.
    /// </summary>
    public override bool Equals(object obj) {
      ClanWarStateChanges other = obj as ClanWarStateChanges;
      if (other == null) {
        return false;
      }
      if (clanWarId_ != other.clanWarId_) return false;
      if (changedSquads_ != other.changedSquads_) {
        if (changedSquads_.Count != other.changedSquads_.Count) return false;
        for (int ix = 0; ix < changedSquads_.Count; ix++) {
          if (!changedSquads_[ix].Equals(other.changedSquads_[ix])) return false;
        }
      }
      if (battles_ != other.battles_) {
        if (battles_.Count != other.battles_.Count) return false;
        for (int ix = 0; ix < battles_.Count; ix++) {
          if (!battles_[ix].Equals(other.battles_[ix])) return false;
        }
      }
      if (removedSquadIds_ != other.removedSquadIds_) {
        if (removedSquadIds_.Count != other.removedSquadIds_.Count) return false;
        for (int ix = 0; ix < removedSquadIds_.Count; ix++) {
          if (!removedSquadIds_[ix].Equals(other.removedSquadIds_[ix])) return false;
        }
      }
      if (pointBattleStates_ != other.pointBattleStates_) {
        if (pointBattleStates_.Count != other.pointBattleStates_.Count) return false;
        for (int ix = 0; ix < pointBattleStates_.Count; ix++) {
          if (!pointBattleStates_[ix].Equals(other.pointBattleStates_[ix])) return false;
        }
      }
      if (pointChanges_ != other.pointChanges_) {
        if (pointChanges_.Count != other.pointChanges_.Count) return false;
        for (int ix = 0; ix < pointChanges_.Count; ix++) {
          if (!pointChanges_[ix].Equals(other.pointChanges_[ix])) return false;
        }
      }
      // Two null sub-messages count as equal. A null on one side only, or unequal non-null values,
      // makes the messages different.
      if ((clanWarResult_ == null && other.clanWarResult_ != null) || (clanWarResult_ != null && !clanWarResult_.Equals(other.clanWarResult_))) return false;
      if ((clanSquadsInfo_ == null && other.clanSquadsInfo_ != null) || (clanSquadsInfo_ != null && !clanSquadsInfo_.Equals(other.clanSquadsInfo_))) return false;
      return true;
    }
    /// <summary>
    /// The boolean argument tells PrintField whether the field is present. The id is always
    /// printed, and each sub-message is printed only when it is non-null.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("clanWarId", true, ClanWarId, writer);
      PrintField("changedSquads", changedSquads_, writer);
      PrintField("battles", battles_, writer);
      PrintField("removedSquadIds", removedSquadIds_, writer);
      PrintField("pointBattleStates", pointBattleStates_, writer);
      PrintField("pointChanges", pointChanges_, writer);
      PrintField("clanWarResult", clanWarResult_ != null, ClanWarResult, writer);
      PrintField("clanSquadsInfo", clanSquadsInfo_ != null, ClanSquadsInfo, writer);
    }
  }

  /// <summary>
  /// Holds one point id with a message string. It appears as the elements of
  /// ClanWarStateChanges.PointChangesList and is parsed and written with the same tag scheme.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClanWarPointChanges : pb::GeneratedMessageLite<ClanWarPointChanges> {
    private static readonly ClanWarPointChanges defaultInstance;
    private readonly int pointId_;
    private readonly string message_;
    /// <summary>
    /// Leaves pointId_ at 0 and message_ null; nothing in the shown code calls this constructor.
    /// </summary>
    private ClanWarPointChanges() {
    }
    public ClanWarPointChanges(
      int _pointId,
      string _message
    ) {
      pointId_ = _pointId;
      message_ = _message;
    }
    /// <summary>
    /// Tag 8 is field 1 (a varint) and tag 18 is field 2 (length-delimited). Any other nonzero tag
    /// that is not an end-group tag goes to ParseUnknownField, and a later duplicate of a known tag
    /// overwrites the earlier value.
    /// </summary>
    public ClanWarPointChanges(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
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
            input.ReadInt32(out pointId_);
            break;
          }
          case 18: {
            input.ReadString(out message_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    /// <summary>
    /// The default instance has point id 0 and a null message. Touching ClanWars.Descriptor runs
    /// that type's static initialization, as in ClanWarStateChanges.
    /// </summary>
    static ClanWarPointChanges() {
      defaultInstance = new ClanWarPointChanges(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClanWarPointChanges(input, extensionRegistry);
    }
    public static ClanWarPointChanges DefaultInstance {
      get { return defaultInstance; }
    }
    public override ClanWarPointChanges DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int PointId {
      get { return pointId_; }
    }
    public string Message {
      get { return message_; }
    }
    /// <summary>
    /// Both fields are written unconditionally, in field-number order, so a 0 point id still
    /// produces its tag and value.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, PointId);
      output.WriteString(2, Message);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Mirrors WriteTo: the int32 size plus the string size, with no presence checks. For point id
    /// 7 and an empty message that is 2 + 2 = 4 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, PointId);
      size += pb::CodedOutputStream.ComputeStringSize(2, Message);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// The string != operator compares by value, so two messages with equal text are equal even
    /// when they are different string objects.
    /// </summary>
    public override bool Equals(object obj) {
      ClanWarPointChanges other = obj as ClanWarPointChanges;
      if (other == null) {
        return false;
      }
      if (pointId_ != other.pointId_) return false;
      if (message_ != other.message_) return false;
      return true;
    }
    /// <summary>
    /// Both fields are passed as present, so they are always printed.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pointId", true, PointId, writer);
      PrintField("message", true, Message, writer);
    }
  }
}
