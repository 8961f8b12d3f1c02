/*
 * Carries one PvP point record as an immutable protocol buffer lite message with nine fields: an
 * int id, five nested messages and three optional integers. Each optional integer pairs a value
 * with a presence flag. The field constructor sets the flag from a nullable argument, and the
 * stream constructor sets it from the result of the read. WriteTo, CalcSerializedSize, Equals and
 * PrintTo all consult those flags, while the nested messages count as present when they are
 * non-null. The static constructor reads Battle.Descriptor so that class is initialised before
 * this one is used.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PvpPointInfo : pb::GeneratedMessageLite<PvpPointInfo> {
    private PvpPointInfo() { }
    
    /// <summary>
    /// A null optional argument leaves value and flag at 0 and false. Any non-null value, 0
    /// included, sets the flag. For example _power = 0 gives HasPower true and Power 0, which
    /// WriteTo then emits; _power = null gives HasPower false and writes nothing for field 9.
    /// </summary>
    public PvpPointInfo(
        int _pvpPointId,
        CharacterWithClanInfo _characterWithClanInfo,
        RatingDelta _ratingDelta,
        Sh.Settings.Resources _winRewards,
        Sh.Settings.Resources _attackPrice,
        int? _openTime,
        CopiedLocationChanges _locationChanges,
        int? _clanResourceDelta,
        int? _power) {
      pvpPointId_ = _pvpPointId;
      characterWithClanInfo_ = _characterWithClanInfo;
      ratingDelta_ = _ratingDelta;
      winRewards_ = _winRewards;
      attackPrice_ = _attackPrice;
      if (_openTime.HasValue) {
        openTime_ = _openTime.Value;
        hasOpenTime = true;
      }
      locationChanges_ = _locationChanges;
      if (_clanResourceDelta.HasValue) {
        clanResourceDelta_ = _clanResourceDelta.Value;
        hasClanResourceDelta = true;
      }
      if (_power.HasValue) {
        power_ = _power.Value;
        hasPower = true;
      }
    }

    /// <summary>
    /// Tags are field number times 8 plus wire type. 8, 48, 64 and 72 are the varint fields 1, 6, 8
    /// and 9; 18, 26, 34, 42 and 58 are the length-delimited messages for fields 2 to 5 and 7. For
    /// example 58 = 7 * 8 + 2 is locationChanges. A repeated tag overwrites the earlier value.
    /// </summary>
    public PvpPointInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Zero is not a legal tag, so parsing fails here.
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        // End-group tag: returns at once, keeping whatever has been read so far.
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out pvpPointId_);
            break;
          }
          case 18: {
            characterWithClanInfo_ = input.ReadMessage(global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            ratingDelta_ = input.ReadMessage(global::Sh.ServerInteraction.RatingDelta.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            // winRewards and attackPrice share the Resources type and prototype; only their tags,
            // 34 and 42, tell them apart.
            winRewards_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            attackPrice_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 48: {
            // Presence comes from what ReadInt32 returns, so a field present on the wire is marked
            // present even when its value is 0.
            hasOpenTime = input.ReadInt32(out openTime_);
            break;
          }
          case 58: {
            locationChanges_ = input.ReadMessage(global::Sh.ServerInteraction.CopiedLocationChanges.DefaultInstance, extensionRegistry);
            break;
          }
          case 64: {
            hasClanResourceDelta = input.ReadInt32(out clanResourceDelta_);
            break;
          }
          case 72: {
            hasPower = input.ReadInt32(out power_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    private static readonly PvpPointInfo defaultInstance = new PvpPointInfo((int) 0, (global::Sh.ServerInteraction.CharacterWithClanInfo) null, (global::Sh.ServerInteraction.RatingDelta) null, (global::Sh.Settings.Resources) null, (global::Sh.Settings.Resources) null, (int?) 0, (global::Sh.ServerInteraction.CopiedLocationChanges) null, (int?) 0, (int?) 0);
    static PvpPointInfo() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PvpPointInfo(input, extensionRegistry);
    }
    
    public static PvpPointInfo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override PvpPointInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int pvpPointId_;
    public int PvpPointId {
      get { return pvpPointId_; }
    }
    
    private readonly global::Sh.ServerInteraction.CharacterWithClanInfo characterWithClanInfo_;
    public global::Sh.ServerInteraction.CharacterWithClanInfo CharacterWithClanInfo {
      get { return characterWithClanInfo_; }
    }
    
    private readonly global::Sh.ServerInteraction.RatingDelta ratingDelta_;
    public global::Sh.ServerInteraction.RatingDelta RatingDelta {
      get { return ratingDelta_; }
    }
    
    private readonly global::Sh.Settings.Resources winRewards_;
    public global::Sh.Settings.Resources WinRewards {
      get { return winRewards_; }
    }
    
    private readonly global::Sh.Settings.Resources attackPrice_;
    public global::Sh.Settings.Resources AttackPrice {
      get { return attackPrice_; }
    }
    
    private readonly bool hasOpenTime;
    private readonly int openTime_;
    public bool HasOpenTime {
      get { return hasOpenTime; }
    }
    public int OpenTime {
      get { return openTime_; }
    }
    
    /// <summary>
    /// Presence here is just a null check, unlike the flagged integers. The other nested messages
    /// have no Has property; WriteTo tests them against null instead.
    /// </summary>
    public bool HasLocationChanges {
      get { return locationChanges_ != null; }
    }
    private readonly global::Sh.ServerInteraction.CopiedLocationChanges locationChanges_;
    public global::Sh.ServerInteraction.CopiedLocationChanges LocationChanges {
      get { return locationChanges_; }
    }
    
    private readonly bool hasClanResourceDelta;
    private readonly int clanResourceDelta_;
    public bool HasClanResourceDelta {
      get { return hasClanResourceDelta; }
    }
    public int ClanResourceDelta {
      get { return clanResourceDelta_; }
    }
    
    private readonly bool hasPower;
    private readonly int power_;
    public bool HasPower {
      get { return hasPower; }
    }
    public int Power {
      get { return power_; }
    }
    
    /// <summary>
    /// Writes in field-number order. pvpPointId is always written, each nested message only when
    /// non-null, and each optional integer only when its flag is set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, pvpPointId_);
      if (characterWithClanInfo_ != null) {
        output.WriteMessage(2, characterWithClanInfo_);
      }
      if (ratingDelta_ != null) {
        output.WriteMessage(3, ratingDelta_);
      }
      if (winRewards_ != null) {
        output.WriteMessage(4, winRewards_);
      }
      if (attackPrice_ != null) {
        output.WriteMessage(5, attackPrice_);
      }
      if (hasOpenTime) {
        output.WriteInt32(6, openTime_);
      }
      if (locationChanges_ != null) {
        output.WriteMessage(7, locationChanges_);
      }
      if (hasClanResourceDelta) {
        output.WriteInt32(8, clanResourceDelta_);
      }
      if (hasPower) {
        output.WriteInt32(9, power_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Has to keep the same fields and conditions as WriteTo. Example: pvpPointId 5 with only
    /// HasPower set and Power 300 gives 2 bytes for field 1. Field 9 adds 1 tag byte and 2 varint
    /// bytes for 300, making 5 in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        size += pb::CodedOutputStream.ComputeInt32Size(1, pvpPointId_);
      }
      if (characterWithClanInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, characterWithClanInfo_);
      }
      if (ratingDelta_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, ratingDelta_);
      }
      if (winRewards_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, winRewards_);
      }
      if (attackPrice_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(5, attackPrice_);
      }
      if (hasOpenTime) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, openTime_);
      }
      if (locationChanges_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, locationChanges_);
      }
      if (hasClanResourceDelta) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, clanResourceDelta_);
      }
      if (hasPower) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, power_);
      }
      return size;
    }
    
    /// <summary>
    /// A constant value, which is always consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      PvpPointInfo other = obj as PvpPointInfo;
      if (other == null) return false;
      if (pvpPointId_ != other.pvpPointId_) return false;
      if (!(characterWithClanInfo_ == null ? other.characterWithClanInfo_ == null : characterWithClanInfo_.Equals(other.characterWithClanInfo_))) return false;
      if (!(ratingDelta_ == null ? other.ratingDelta_ == null : ratingDelta_.Equals(other.ratingDelta_))) return false;
      if (!(winRewards_ == null ? other.winRewards_ == null : winRewards_.Equals(other.winRewards_))) return false;
      if (!(attackPrice_ == null ? other.attackPrice_ == null : attackPrice_.Equals(other.attackPrice_))) return false;
      // The flags must match, and the values are compared only when present. For example,
      // HasOpenTime false on one side against HasOpenTime true with OpenTime 0 on the other is
      // unequal.
      if (hasOpenTime != other.hasOpenTime || (hasOpenTime && !openTime_.Equals(other.openTime_))) return false;
      if (!(locationChanges_ == null ? other.locationChanges_ == null : locationChanges_.Equals(other.locationChanges_))) return false;
      if (hasClanResourceDelta != other.hasClanResourceDelta || (hasClanResourceDelta && !clanResourceDelta_.Equals(other.clanResourceDelta_))) return false;
      if (hasPower != other.hasPower || (hasPower && !power_.Equals(other.power_))) return false;
      return true;
    }
    
    /// <summary>
    /// The optional integers and locationChanges are printed only when present; the other fields
    /// are always passed with true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("pvpPointId", true, pvpPointId_, writer);
      PrintField("characterWithClanInfo", true, characterWithClanInfo_, writer);
      PrintField("ratingDelta", true, ratingDelta_, writer);
      PrintField("winRewards", true, winRewards_, writer);
      PrintField("attackPrice", true, attackPrice_, writer);
      PrintField("openTime", hasOpenTime, openTime_, writer);
      PrintField("locationChanges", locationChanges_ != null, locationChanges_, writer);
      PrintField("clanResourceDelta", hasClanResourceDelta, clanResourceDelta_, writer);
      PrintField("power", hasPower, power_, writer);
    }
  }
}
