/*
 * Holds one portal reply as an immutable message and converts it to and from the protocol-buffer
 * wire format, with nested messages for level entries, spells and a value/limit progress pair. An
 * instance is built either from explicit values, where a null argument means "not set", or by
 * reading tags from an input stream until it ends. Optional scalars keep a separate has-flag, and
 * message fields count as set when non-null. Repeated fields are read-only collections that are
 * never null once built. WriteTo, CalcSerializedSize, Equals and PrintTo each walk the fields in
 * the same field-number order and apply the same rules for when a field is present.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Top-level message. It is sent as an extension of BaseResponse under field number
  /// CmdFieldNumber (236).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PortalResponse : pb::GeneratedMessageLite<PortalResponse> {
    /// <summary>
    /// Shared empty message. Every optional argument is null, so all has-flags stay false, the
    /// lists keep the cached empty collections, Progress and ShopEntry are null, and SoulModifier
    /// keeps its initializer of 1.
    /// </summary>
    private static readonly PortalResponse defaultInstance = new PortalResponse(0, (global::Sh.ServerInteraction.PortalResponse.Types.Progress) null, (int?) null, (int?) null, (float?) null, (scg::IList<global::Sh.ServerInteraction.CharacterWithClanInfo>) null, (scg::IList<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry>) null, (scg::IList<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell>) null, (scg::IList<int>) null, (int?) null, (global::Sh.ServerInteraction.PortalShopEntry) null);
    
    /// <summary>
    /// The static constructor reads LocationResponses.Descriptor only so that the type's static
    /// initialization runs first. The comparison result is thrown away.
    /// </summary>
    static PortalResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    public override Sh.ServerInteraction.PortalResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Factory used by the stream readers. It delegates to the parsing constructor with the same
    /// registry.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.PortalResponse(input, extensionRegistry);
    }
    
    /// <summary>
    /// Field 1 has no has-flag. It is always written, compared and printed, even when it is 0.
    /// </summary>
    private int openTime_ = 0;
    /// <summary>
    /// Field 2. Null means absent, and there is no separate flag.
    /// </summary>
    private global::Sh.ServerInteraction.PortalResponse.Types.Progress progress_ = null;
    private bool hasStopBattlesTime = false;
    private int stopBattlesTime_ = 0;
    private bool hasRating = false;
    private int rating_ = 0;
    /// <summary>
    /// The has-flag records whether field 5 was supplied or read. Without it, an explicit value of
    /// 1 could not be told apart from "unset".
    /// </summary>
    private bool hasSoulModifier = false;
    /// <summary>
    /// Starts at 1F rather than 0, so a reply without field 5 reports SoulModifier as 1 while
    /// HasSoulModifier is false.
    /// </summary>
    private float soulModifier_ = 1F;
    /// <summary>
    /// The repeated fields start as cached empty collections, so Count can be read without a null
    /// check.
    /// </summary>
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.CharacterWithClanInfo> topPlayers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CharacterWithClanInfo>();
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry> levels_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry>();
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell> spells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell>();
    private sco::ReadOnlyCollection<int> availableShopGroups_ = pb::ReadOnlyCollectionsCache.Get<int>();
    private bool hasThroneGrade = false;
    private int throneGrade_ = 0;
    /// <summary>
    /// Field 11. Null means absent, and HasShopEntry is derived from this.
    /// </summary>
    private global::Sh.ServerInteraction.PortalShopEntry shopEntry_ = null;
    
    /// <summary>
    /// Private parameterless constructor. It leaves every field at its initializer.
    /// </summary>
    private PortalResponse() { }
    
    /// <summary>
    /// Builds a message from values. A null nullable or null list leaves the field unset or empty,
    /// so passing 0 is not the same as passing null for the has-flagged fields.
    /// </summary>
    public PortalResponse(
      int _openTime, 
      global::Sh.ServerInteraction.PortalResponse.Types.Progress _progress, 
      int? _stopBattlesTime, 
      int? _rating, 
      float? _soulModifier, 
      scg::IList<global::Sh.ServerInteraction.CharacterWithClanInfo> _topPlayers, 
      scg::IList<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry> _levels, 
      scg::IList<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell> _spells, 
      scg::IList<int> _availableShopGroups, 
      int? _throneGrade, 
      global::Sh.ServerInteraction.PortalShopEntry _shopEntry) {
      openTime_ = _openTime;
      progress_ = _progress;
      if (_stopBattlesTime != null) {
        stopBattlesTime_ = _stopBattlesTime.Value;
        hasStopBattlesTime = true;
      }
      if (_rating != null) {
        rating_ = _rating.Value;
        hasRating = true;
      }
      if (_soulModifier != null) {
        soulModifier_ = _soulModifier.Value;
        hasSoulModifier = true;
      }
      // ReadOnlyCollection wraps the caller's list rather than copying it. Later changes to that
      // list show through this message.
      if (_topPlayers != null) {
        topPlayers_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.CharacterWithClanInfo>(_topPlayers);
      }
      if (_levels != null) {
        levels_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry>(_levels);
      }
      if (_spells != null) {
        spells_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell>(_spells);
      }
      if (_availableShopGroups != null) {
        availableShopGroups_ = new sco::ReadOnlyCollection<int>(_availableShopGroups);
      }
      if (_throneGrade != null) {
        throneGrade_ = _throneGrade.Value;
        hasThroneGrade = true;
      }
      shopEntry_ = _shopEntry;
    }
    
    /// <summary>
    /// Parses a message from the stream. It loops over tags and dispatches on the whole tag value
    /// (field number shifted left by 3, OR wire type). For example, 8 = field 1 varint, 18 = field
    /// 2 length-delimited, and 45 = field 5 fixed32.
    /// </summary>
    public PortalResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never a valid field key, so the parse fails instead of looping.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group. Parsing returns
            // at once and skips the list defaults below.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other tag goes to ParseUnknownField, so fields this type does not know about do
            // not stop the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            // The return value is ignored because field 1 has no has-flag.
            input.ReadInt32(out openTime_);
            break;
          }
          case 18: {
            progress_ = input.ReadMessage<global::Sh.ServerInteraction.PortalResponse.Types.Progress>(global::Sh.ServerInteraction.PortalResponse.Types.Progress.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            // ReadInt32 reports whether a value was read. That result becomes the presence flag,
            // so a field that appears on the wire with value 0 still counts as set.
            hasStopBattlesTime = input.ReadInt32(out stopBattlesTime_);
            break;
          }
          case 32: {
            hasRating = input.ReadInt32(out rating_);
            break;
          }
          // 45 = (5 << 3) | 5: field 5 as a 4-byte fixed32 float.
          case 45: {
            hasSoulModifier = input.ReadFloat(out soulModifier_);
            break;
          }
          case 50: {
            // 50 = (6 << 3) | 2. The assignment replaces whatever list was held before with the
            // newly read collection.
            topPlayers_ = input.ReadMessageArray<global::Sh.ServerInteraction.CharacterWithClanInfo>(tag, global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 58: {
            levels_ = input.ReadMessageArray<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry>(tag, global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 66: {
            spells_ = input.ReadMessageArray<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell>(tag, global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 9 is accepted in both encodings: 72 = (9 << 3) | 0 is one unpacked varint per
          // element, and 74 = (9 << 3) | 2 is a packed length-delimited run. Both go to
          // ReadInt32Array with the actual tag.
          case 74:
          case 72: {
            availableShopGroups_ = input.ReadInt32Array(tag);
            break;
          }
          case 80: {
            hasThroneGrade = input.ReadInt32(out throneGrade_);
            break;
          }
          // 90 = (11 << 3) | 2, an embedded PortalShopEntry.
          case 90: {
            shopEntry_ = input.ReadMessage<global::Sh.ServerInteraction.PortalShopEntry>(global::Sh.ServerInteraction.PortalShopEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If any list read left a field null, it is reset to the cached empty collection. This keeps
      // the rule that Count is always safe on these fields.
      if (topPlayers_ == null) {
        topPlayers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.CharacterWithClanInfo>();
      }
      if (levels_ == null) {
        levels_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry>();
      }
      if (spells_ == null) {
        spells_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell>();
      }
      if (availableShopGroups_ == null) {
        availableShopGroups_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      // Final check on the last tag after the stream is exhausted.
      input.CheckLastTagZero();
    }
    
    public static PortalResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    /// <summary>
    /// Field number of this message inside BaseResponse, paired with the Cmd extension handle.
    /// </summary>
    public const int CmdFieldNumber = 236;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.PortalResponse> Cmd;
    public int OpenTime {
      get { return openTime_; }
    }
    
    public global::Sh.ServerInteraction.PortalResponse.Types.Progress Progress {
      get { return progress_; }
    }
    
    public bool HasStopBattlesTime {
      get { return hasStopBattlesTime; }
    }
    public int StopBattlesTime {
      get { return stopBattlesTime_; }
    }
    
    public bool HasRating {
      get { return hasRating; }
    }
    public int Rating {
      get { return rating_; }
    }
    
    public bool HasSoulModifier {
      get { return hasSoulModifier; }
    }
    public float SoulModifier {
      get { return soulModifier_; }
    }
    
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.CharacterWithClanInfo> TopPlayersList {
      get { return topPlayers_; }
    }
    /// <summary>
    /// True exactly when the list is empty. The field is never null after either constructor, so
    /// the null part of the name never applies.
    /// </summary>
    public bool TopPlayersNullOrEmpty {
      get { return topPlayers_.Count == 0U; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry> LevelsList {
      get { return levels_; }
    }
    public bool LevelsNullOrEmpty {
      get { return levels_.Count == 0U; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell> SpellsList {
      get { return spells_; }
    }
    public bool SpellsNullOrEmpty {
      get { return spells_.Count == 0U; }
    }
    public sco::ReadOnlyCollection<int> AvailableShopGroupsList {
      get { return availableShopGroups_; }
    }
    public bool AvailableShopGroupsNullOrEmpty {
      get { return availableShopGroups_.Count == 0U; }
    }
    public bool HasThroneGrade {
      get { return hasThroneGrade; }
    }
    public int ThroneGrade {
      get { return throneGrade_; }
    }
    
    /// <summary>
    /// Presence of field 11 is inferred from a non-null reference, unlike the scalars, which have
    /// their own flags.
    /// </summary>
    public bool HasShopEntry {
      get { return shopEntry_ != null; }
    }
    public global::Sh.ServerInteraction.PortalShopEntry ShopEntry {
      get { return shopEntry_; }
    }
    
    /// <summary>
    /// Writes fields in ascending field-number order. OpenTime is always written. The other scalars
    /// are written only when their has-flag is set, messages only when non-null, and lists only
    /// when they have elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteInt32(1, openTime_);
      if (progress_ != null) {
        output.WriteMessage(2, progress_);
      }
      if (hasStopBattlesTime) {
        output.WriteInt32(3, stopBattlesTime_);
      }
      if (hasRating) {
        output.WriteInt32(4, rating_);
      }
      if (hasSoulModifier) {
        output.WriteFloat(5, soulModifier_);
      }
      if (topPlayers_.Count > 0) {
        output.WriteMessageArray(6, topPlayers_);
      }
      if (levels_.Count > 0) {
        output.WriteMessageArray(7, levels_);
      }
      if (spells_.Count > 0) {
        output.WriteMessageArray(8, spells_);
      }
      if (availableShopGroups_.Count > 0) {
        // Written with the field-9 tag on every element, which matches the one-byte-per-element
        // tag count in CalcSerializedSize and tag 72 in the parser.
        output.WriteInt32Array(9, availableShopGroups_);
      }
      if (hasThroneGrade) {
        output.WriteInt32(10, throneGrade_);
      }
      if (shopEntry_ != null) {
        output.WriteMessage(11, shopEntry_);
      }
    }
    
    /// <summary>
    /// Recomputed on every access, with no caching, so each read walks all lists again.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums the encoded size of each field using the same presence rules as WriteTo. For example,
    /// openTime 5 costs ComputeInt32Size(1, 5) = 1 tag byte + 1 varint byte = 2, and a set
    /// SoulModifier costs 1 + 4 = 5.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, openTime_);
      if (progress_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, progress_);
      }
      if (hasStopBattlesTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, stopBattlesTime_);
      }
      if (hasRating) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, rating_);
      }
      if (hasSoulModifier) {
        size += pb::CodedOutputStream.ComputeFloatSize(5, soulModifier_);
      }
      // Each message element carries its own tag and length prefix, so the size is summed per
      // element rather than per list.
      foreach (global::Sh.ServerInteraction.CharacterWithClanInfo element in TopPlayersList) {
        size += pb::CodedOutputStream.ComputeMessageSize(6, element);
      }
      foreach (global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry element in LevelsList) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, element);
      }
      foreach (global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell element in SpellsList) {
        size += pb::CodedOutputStream.ComputeMessageSize(8, element);
      }
      {
        // The values of field 9 are sized without tags first. For [3, 300] that gives 1 + 2 = 3
        // bytes, because 300 needs a two-byte varint; a negative int32 takes 10 bytes.
        int dataSize = 0;
        foreach (int element in AvailableShopGroupsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element, because the tag of field 9 (72) fits in a single byte.
        // For [3, 300] the total is 3 + 2 = 5.
        size += 1 * availableShopGroups_.Count;
      }
      if (hasThroneGrade) {
        size += pb::CodedOutputStream.ComputeInt32Size(10, throneGrade_);
      }
      if (shopEntry_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(11, shopEntry_);
      }
      return size;
    }
    
    /// <summary>
    /// Returns the same value for every instance. This stays consistent with Equals whatever the
    /// fields hold.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Field-by-field value equality. Anything that is not a PortalResponse, including null,
    /// compares unequal.
    /// </summary>
    public override bool Equals(object obj) {
      Sh.ServerInteraction.PortalResponse other = obj as Sh.ServerInteraction.PortalResponse;
      if (other == null) return false;
      if (true != other.openTime_.Equals(openTime_)) return false;
      // Both null counts as equal. A non-null progress is compared through its own Equals, which
      // returns false when the other side is null.
      if ((progress_ == null && other.progress_ != null) || (progress_ != null && !progress_.Equals(other.progress_))) return false;
      // Both has-flags must match. The values are compared only when set, so two messages with the
      // field unset are equal whatever the stored defaults are.
      if (hasStopBattlesTime != other.hasStopBattlesTime || (hasStopBattlesTime && !stopBattlesTime_.Equals(other.stopBattlesTime_))) return false;
      if (hasRating != other.hasRating || (hasRating && !rating_.Equals(other.rating_))) return false;
      // float.Equals treats NaN as equal to NaN, so two NaN soul modifiers compare as equal here.
      if (hasSoulModifier != other.hasSoulModifier || (hasSoulModifier && !soulModifier_.Equals(other.soulModifier_))) return false;
      // Lists must match in length and element by element in order, so the same elements in a
      // different order are unequal.
      if(topPlayers_.Count != other.topPlayers_.Count) return false;
      for (int ix = 0; ix < topPlayers_.Count; ix++)
        if(!topPlayers_[ix].Equals(other.topPlayers_[ix])) return false;
      if(levels_.Count != other.levels_.Count) return false;
      for (int ix = 0; ix < levels_.Count; ix++)
        if(!levels_[ix].Equals(other.levels_[ix])) return false;
      if(spells_.Count != other.spells_.Count) return false;
      for (int ix = 0; ix < spells_.Count; ix++)
        if(!spells_[ix].Equals(other.spells_[ix])) return false;
      if(availableShopGroups_.Count != other.availableShopGroups_.Count) return false;
      for (int ix = 0; ix < availableShopGroups_.Count; ix++)
        if(!availableShopGroups_[ix].Equals(other.availableShopGroups_[ix])) return false;
      if (hasThroneGrade != other.hasThroneGrade || (hasThroneGrade && !throneGrade_.Equals(other.throneGrade_))) return false;
      if ((shopEntry_ == null && other.shopEntry_ != null) || (shopEntry_ != null && !shopEntry_.Equals(other.shopEntry_))) return false;
      return true;
    }
    
    /// <summary>
    /// Text dump in field order. OpenTime and progress are passed as always present, while the
    /// other scalars and shopEntry print according to their presence.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("openTime", true, openTime_, writer);
      PrintField("progress", true, progress_, writer);
      PrintField("stopBattlesTime", hasStopBattlesTime, stopBattlesTime_, writer);
      PrintField("rating", hasRating, rating_, writer);
      PrintField("soulModifier", hasSoulModifier, soulModifier_, writer);
      PrintField("topPlayers", topPlayers_, writer);
      PrintField("levels", levels_, writer);
      PrintField("spells", spells_, writer);
      PrintField("availableShopGroups", availableShopGroups_, writer);
      PrintField("throneGrade", hasThroneGrade, throneGrade_, writer);
      PrintField("shopEntry", shopEntry_ != null, shopEntry_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One portal level: level number and completed count (always written), optional availability
      /// and completion flags each with their own has-flag, and a repeated list of mob ids in field
      /// 5.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PortalLevelEntry : pb::GeneratedMessageLite<PortalLevelEntry> {
        /// <summary>
        /// Empty level entry. The flags are passed as false, not null, so this default reports
        /// HasIsAvailable and HasIsCompleted as true with value false.
        /// </summary>
        private static readonly PortalLevelEntry defaultInstance = new PortalLevelEntry(0, 0, false, false, (scg::IList<int>) null);
        
        /// <summary>
        /// Runs LocationResponses' static initialization, like the outer class; the result is
        /// unused.
        /// </summary>
        static PortalLevelEntry() {
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        public override Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry(input, extensionRegistry);
        }
        
        private int level_ = 0;
        private int completedCount_ = 0;
        private bool hasIsAvailable = false;
        private bool isAvailable_ = false;
        private bool hasIsCompleted = false;
        private bool isCompleted_ = false;
        private sco::ReadOnlyCollection<int> mobIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
        
        private PortalLevelEntry() { }
        
        /// <summary>
        /// A null flag leaves its has-flag false. A null mob list keeps the cached empty
        /// collection, and a non-null one is wrapped, not copied.
        /// </summary>
        public PortalLevelEntry(
          int _level, 
          int _completedCount, 
          bool? _isAvailable, 
          bool? _isCompleted, 
          scg::IList<int> _mobIds) {
          level_ = _level;
          completedCount_ = _completedCount;
          if (_isAvailable != null) {
            isAvailable_ = _isAvailable.Value;
            hasIsAvailable = true;
          }
          if (_isCompleted != null) {
            isCompleted_ = _isCompleted.Value;
            hasIsCompleted = true;
          }
          if (_mobIds != null) {
            mobIds_ = new sco::ReadOnlyCollection<int>(_mobIds);
          }
        }
        
        /// <summary>
        /// Parses a level entry. Tags 8 and 16 are fields 1 and 2 as varints; 24 and 32 are the
        /// bool fields 3 and 4.
        /// </summary>
        public PortalLevelEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out level_);
                break;
              }
              case 16: {
                input.ReadInt32(out completedCount_);
                break;
              }
              case 24: {
                // A successful ReadBool sets the presence flag, so a false value on the wire still
                // counts as supplied.
                hasIsAvailable = input.ReadBool(out isAvailable_);
                break;
              }
              case 32: {
                hasIsCompleted = input.ReadBool(out isCompleted_);
                break;
              }
              // Field 5 is accepted packed (42 = (5 << 3) | 2) or unpacked (40 = (5 << 3) | 0).
              case 42:
              case 40: {
                mobIds_ = input.ReadInt32Array(tag);
                break;
              }
            }
          }
          // Restores the never-null rule for mobIds_ if the read left it null.
          if (mobIds_ == null) {
            mobIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        public static PortalLevelEntry DefaultInstance {
          get { return defaultInstance; }
        }
        
        public int Level {
          get { return level_; }
        }
        
        public int CompletedCount {
          get { return completedCount_; }
        }
        
        public bool HasIsAvailable {
          get { return hasIsAvailable; }
        }
        public bool IsAvailable {
          get { return isAvailable_; }
        }
        
        public bool HasIsCompleted {
          get { return hasIsCompleted; }
        }
        public bool IsCompleted {
          get { return isCompleted_; }
        }
        
        public sco::ReadOnlyCollection<int> MobIdsList {
          get { return mobIds_; }
        }
        public bool MobIdsNullOrEmpty {
          get { return mobIds_.Count == 0U; }
        }
        
        /// <summary>
        /// Level and completed count are always written, even as 0. The flags are written only when
        /// their has-flag is set, and mob ids only when the list is non-empty, one tagged varint
        /// per id.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, level_);
          output.WriteInt32(2, completedCount_);
          if (hasIsAvailable) {
            output.WriteBool(3, isAvailable_);
          }
          if (hasIsCompleted) {
            output.WriteBool(4, isCompleted_);
          }
          if (mobIds_.Count > 0) {
            output.WriteInt32Array(5, mobIds_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Size mirrors WriteTo. For example, level 3, count 0, no flags and mobIds [7] gives 2 + 2
        /// + (1 + 1) = 6 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, level_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, completedCount_);
          if (hasIsAvailable) {
            size += pb::CodedOutputStream.ComputeBoolSize(3, isAvailable_);
          }
          if (hasIsCompleted) {
            size += pb::CodedOutputStream.ComputeBoolSize(4, isCompleted_);
          }
          {
            int dataSize = 0;
            foreach (int element in MobIdsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            // The tag of field 5 (40) fits in one byte, so each mob id adds exactly one byte of
            // tag.
            size += 1 * mobIds_.Count;
          }
          return size;
        }
        
        /// <summary>
        /// Constant hash, consistent with Equals for any field values.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Compares level and count directly, each flag only when both sides set it, and mob ids in
        /// order.
        /// </summary>
        public override bool Equals(object obj) {
          Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry other = obj as Sh.ServerInteraction.PortalResponse.Types.PortalLevelEntry;
          if (other == null) return false;
          if (true != other.level_.Equals(level_)) return false;
          if (true != other.completedCount_.Equals(completedCount_)) return false;
          if (hasIsAvailable != other.hasIsAvailable || (hasIsAvailable && !isAvailable_.Equals(other.isAvailable_))) return false;
          if (hasIsCompleted != other.hasIsCompleted || (hasIsCompleted && !isCompleted_.Equals(other.isCompleted_))) return false;
          if(mobIds_.Count != other.mobIds_.Count) return false;
          for (int ix = 0; ix < mobIds_.Count; ix++)
            if(!mobIds_[ix].Equals(other.mobIds_[ix])) return false;
          return true;
        }
        
        /// <summary>
        /// Prints level and count unconditionally and the flags only when present.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("level", true, level_, writer);
          PrintField("completedCount", true, completedCount_, writer);
          PrintField("isAvailable", hasIsAvailable, isAvailable_, writer);
          PrintField("isCompleted", hasIsCompleted, isCompleted_, writer);
          PrintField("mobIds", mobIds_, writer);
        }
      }
      
      /// <summary>
      /// One spell with its count. Both fields are plain int32s with no presence tracking, so 0 is
      /// always written and compared like any other value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PortalSpell : pb::GeneratedMessageLite<PortalSpell> {
        /// <summary>
        /// Zero spell id and zero count.
        /// </summary>
        private static readonly PortalSpell defaultInstance = new PortalSpell(0, 0);
        
        static PortalSpell() {
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        public override Sh.ServerInteraction.PortalResponse.Types.PortalSpell DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.PortalResponse.Types.PortalSpell(input, extensionRegistry);
        }
        
        private int spellId_ = 0;
        private int count_ = 0;
        
        private PortalSpell() { }
        
        /// <summary>
        /// Stores both values as given, with no range checks.
        /// </summary>
        public PortalSpell(
          int _spellId, 
          int _count) {
          spellId_ = _spellId;
          count_ = _count;
        }
        
        /// <summary>
        /// Reads field 1 (tag 8) and field 2 (tag 16) as varints. Other tags are skipped through
        /// ParseUnknownField, and an end-group tag returns early.
        /// </summary>
        public PortalSpell(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out spellId_);
                break;
              }
              case 16: {
                input.ReadInt32(out count_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        public static PortalSpell DefaultInstance {
          get { return defaultInstance; }
        }
        
        public int SpellId {
          get { return spellId_; }
        }
        
        public int Count {
          get { return count_; }
        }
        
        /// <summary>
        /// Always writes both fields, so even a default spell encodes to 4 bytes (tag + 1-byte
        /// varint, twice).
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, spellId_);
          output.WriteInt32(2, count_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each int32 costs one tag byte plus its varint. For example, spellId 150 and count 1 give
        /// (1 + 2) + (1 + 1) = 5.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, spellId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, count_);
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal only when both spell id and count match.
        /// </summary>
        public override bool Equals(object obj) {
          Sh.ServerInteraction.PortalResponse.Types.PortalSpell other = obj as Sh.ServerInteraction.PortalResponse.Types.PortalSpell;
          if (other == null) return false;
          if (true != other.spellId_.Equals(spellId_)) return false;
          if (true != other.count_.Equals(count_)) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("spellId", true, spellId_, writer);
          PrintField("count", true, count_, writer);
        }
      }
      
      /// <summary>
      /// A value/limit pair stored as 64-bit integers. Both are always written, so there is no
      /// presence flag; only the reference to it on PortalResponse can be null.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class Progress : pb::GeneratedMessageLite<Progress> {
        /// <summary>
        /// Zero value and zero limit.
        /// </summary>
        private static readonly Progress defaultInstance = new Progress(0L, 0L);
        
        static Progress() {
          object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
        }
        
        public override Sh.ServerInteraction.PortalResponse.Types.Progress DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new global::Sh.ServerInteraction.PortalResponse.Types.Progress(input, extensionRegistry);
        }
        
        private long value_ = 0L;
        private long limit_ = 0L;
        
        private Progress() { }
        
        /// <summary>
        /// Keeps both numbers as given. Nothing here relates value to limit or enforces value &lt;=
        /// limit.
        /// </summary>
        public Progress(
          long _value, 
          long _limit) {
          value_ = _value;
          limit_ = _limit;
        }
        
        /// <summary>
        /// Reads field 1 (tag 8) and field 2 (tag 16) as int64 varints. Other tags follow the same
        /// unknown-field and end-group handling as the other messages.
        /// </summary>
        public Progress(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt64(out value_);
                break;
              }
              case 16: {
                input.ReadInt64(out limit_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        public static Progress DefaultInstance {
          get { return defaultInstance; }
        }
        
        public long Value {
          get { return value_; }
        }
        
        public long Limit {
          get { return limit_; }
        }
        
        /// <summary>
        /// Writes value then limit unconditionally, as int64 varints.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt64(1, value_);
          output.WriteInt64(2, limit_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// For example, value 1000 and limit 0 cost (1 + 2) + (1 + 1) = 5 bytes. A negative int64
        /// costs 10 bytes of varint.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt64Size(1, value_);
          size += pb::CodedOutputStream.ComputeInt64Size(2, limit_);
          return size;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal only when both value and limit match; any non-Progress object is unequal.
        /// </summary>
        public override bool Equals(object obj) {
          Sh.ServerInteraction.PortalResponse.Types.Progress other = obj as Sh.ServerInteraction.PortalResponse.Types.Progress;
          if (other == null) return false;
          if (true != other.value_.Equals(value_)) return false;
          if (true != other.limit_.Equals(limit_)) return false;
          return true;
        }
        
        /// <summary>
        /// Prints both fields unconditionally, in field order.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("value", true, value_, writer);
          PrintField("limit", true, limit_, writer);
        }
      }
      
    }
    #endregion
    
  }
  #endregion
  
}
