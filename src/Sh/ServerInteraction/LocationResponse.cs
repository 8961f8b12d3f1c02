/*
 * Immutable lite protocol-buffer message that holds a location reply: the location, a current
 * time, a character, optional player info, shop entry, castle customisation and test state, plus
 * three repeated lists. An instance is built either from values through the public constructor or
 * by parsing a coded stream. Parsing matches tags to fields 1–10 and passes every other tag to
 * ParseUnknownField. WriteTo emits the fields in field-number order, and CalcSerializedSize
 * applies the same skip rules to predict the byte count. Equals compares field by field, PrintTo
 * renders a text form, and the static constructor builds the shared default instance that parsers
 * of nested messages start from.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class LocationResponse : pb::GeneratedMessageLite<LocationResponse> {
    /// <summary>
    /// Shared empty message built in the static constructor, with every message field null,
    /// currentTime 0 and each list an empty cached collection.
    /// </summary>
    private static readonly LocationResponse defaultInstance;
    
    public const int CmdFieldNumber = 200;
    /// <summary>
    /// Extension handle typed as a LocationResponse carried inside a BaseResponse, paired with
    /// CmdFieldNumber 200; the other response types below use 201, 202 and 203.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.LocationResponse> Cmd;
    
    /// <summary>
    /// Message-typed fields are null when absent; the Has properties and the null tests in WriteTo,
    /// CalcSerializedSize and Equals all treat null as "not set".
    /// </summary>
    private readonly Location location_;
    
    private readonly int currentTime_;
    
    private readonly Character character_;
    
    private readonly PlayerExtendedInfo playerExtendedInfo_;
    
    /// <summary>
    /// Repeated fields are read-only collections; each constructor path that completes normally
    /// replaces a missing list with the shared empty collection, so Count can be read directly.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState> offers_;
    
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> periodicGoodsCooldownsDEPRECATED_;
    
    private readonly SimpleShopEntry shopEntry_;
    
    private readonly sco::ReadOnlyCollection<int> adsEnabledTrainRoomIds_;
    
    private readonly CustomizeCastleState customizeCastleState_;
    
    private readonly ABTestState abTests_;
    
    /// <summary>
    /// Sets only the three lists to the shared empty collections; every other field keeps its
    /// language default of null or 0.
    /// </summary>
    private LocationResponse() {
      this.offers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.OfferState>();
      this.periodicGoodsCooldownsDEPRECATED_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      this.adsEnabledTrainRoomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    
    /// <summary>
    /// Each supplied list is wrapped in a ReadOnlyCollection, which is a view over the caller's
    /// list rather than a copy, so later changes to that list show through. A null list becomes the
    /// shared empty collection.
    /// </summary>
    public LocationResponse(Location _location, int _currentTime, Character _character, PlayerExtendedInfo _playerExtendedInfo, scg::IList<global::Sh.ServerInteraction.OfferState> _offers, scg::IList<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> _periodicGoodsCooldownsDEPRECATED, SimpleShopEntry _shopEntry, scg::IList<int> _adsEnabledTrainRoomIds, CustomizeCastleState _customizeCastleState, ABTestState _abTests) {
      this.location_ = _location;
      this.currentTime_ = _currentTime;
      this.character_ = _character;
      this.playerExtendedInfo_ = _playerExtendedInfo;
      this.offers_ = _offers != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState>(_offers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.OfferState>();
      this.periodicGoodsCooldownsDEPRECATED_ = _periodicGoodsCooldownsDEPRECATED != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>(_periodicGoodsCooldownsDEPRECATED) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      this.shopEntry_ = _shopEntry;
      this.adsEnabledTrainRoomIds_ = _adsEnabledTrainRoomIds != null ? new sco::ReadOnlyCollection<int>(_adsEnabledTrainRoomIds) : pb::ReadOnlyCollectionsCache.Get<int>();
      this.customizeCastleState_ = _customizeCastleState;
      this.abTests_ = _abTests;
    }
    
    /// <summary>
    /// Reads tags until the stream ends; each tag is the field number shifted left by three,
    /// combined with the wire type. For example, 26 = 3&lt;&lt;3 | 2 is the length-delimited field
    /// 3, and 16 = 2&lt;&lt;3 | 0 is the varint field 2.
    /// </summary>
    public LocationResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // No field key can encode as 0, so a zero tag aborts the parse with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was read as a group, so parsing stops and the
            // constructor returns at once.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any unmatched field number is handed to ParseUnknownField, so unknown fields and
            // extensions are consumed instead of stopping the loop.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            location_ = input.ReadMessage<global::Sh.ServerInteraction.Location>(global::Sh.ServerInteraction.Location.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            input.ReadInt32(out currentTime_);
            break;
          }
          case 26: {
            character_ = input.ReadMessage<global::Sh.ServerInteraction.Character>(global::Sh.ServerInteraction.Character.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            playerExtendedInfo_ = input.ReadMessage<global::Sh.ServerInteraction.PlayerExtendedInfo>(global::Sh.ServerInteraction.PlayerExtendedInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            // Field 5 holds repeated messages; the tag is passed so ReadMessageArray knows which
            // key its elements carry.
            offers_ = input.ReadMessageArray<global::Sh.ServerInteraction.OfferState>(tag, global::Sh.ServerInteraction.OfferState.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            periodicGoodsCooldownsDEPRECATED_ = input.ReadMessageArray<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>(tag, global::Sh.ServerInteraction.PeriodicGoodCooldownEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 58: {
            shopEntry_ = input.ReadMessage<global::Sh.ServerInteraction.SimpleShopEntry>(global::Sh.ServerInteraction.SimpleShopEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            customizeCastleState_ = input.ReadMessage<global::Sh.ServerInteraction.CustomizeCastleState>(global::Sh.ServerInteraction.CustomizeCastleState.DefaultInstance, extensionRegistry);
            break;
          }
          case 82: {
            abTests_ = input.ReadMessage<global::Sh.ServerInteraction.ABTestState>(global::Sh.ServerInteraction.ABTestState.DefaultInstance, extensionRegistry);
            break;
          }
          // Field 8 is accepted in both encodings: tag 66 (8<<3 | 2) for a packed length-delimited
          // block and tag 64 (8<<3 | 0) for a single unpacked varint.
          case 66:
          case 64: {
            adsEnabledTrainRoomIds_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      
      // After the loop ends normally, any list that received no elements is set to the shared
      // empty collection, matching the value constructor.
      if (offers_ == null) {
        offers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.OfferState>();
      }
      if (periodicGoodsCooldownsDEPRECATED_ == null) {
        periodicGoodsCooldownsDEPRECATED_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>();
      }
      if (adsEnabledTrainRoomIds_ == null) {
        adsEnabledTrainRoomIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      // Confirms with the stream that the last tag read was zero, which is how the loop above
      // finishes at end of input.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Goes through the value constructor so the default instance gets empty cached lists. The
    /// ReferenceEquals call only reads LocationResponses.Descriptor, which forces that class's
    /// static initialisation to run first.
    /// </summary>
    static LocationResponse() {
      defaultInstance = new LocationResponse(null, 0, null, null, null, null, null, null, null, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    /// <summary>
    /// Factory the library calls to parse a fresh instance of this type from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new LocationResponse(input, extensionRegistry);
    }
    
    public static LocationResponse DefaultInstance {
      get {return defaultInstance;}
    }
    
    public override LocationResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public Location Location {
      get { return location_; }
    }
    
    public int CurrentTime {
      get { return currentTime_; }
    }
    
    public Character Character {
      get { return character_; }
    }
    
    /// <summary>
    /// Only some message fields have a Has property; Location and Character are returned as they
    /// are and may be null.
    /// </summary>
    public bool HasPlayerExtendedInfo {
      get { return playerExtendedInfo_ != null; }
    }
    public PlayerExtendedInfo PlayerExtendedInfo {
      get { return playerExtendedInfo_; }
    }
    
    /// <summary>
    /// Tests Count alone, because a list left by the constructors is the shared empty collection
    /// rather than null.
    /// </summary>
    public bool OffersNullOrEmpty {
      get { return offers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.OfferState> OffersList {
      get { return offers_; }
    }
    
    public bool PeriodicGoodsCooldownsDEPRECATEDNullOrEmpty {
      get { return periodicGoodsCooldownsDEPRECATED_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry> PeriodicGoodsCooldownsDEPRECATEDList {
      get { return periodicGoodsCooldownsDEPRECATED_; }
    }
    
    public bool HasShopEntry {
      get { return shopEntry_ != null; }
    }
    public SimpleShopEntry ShopEntry {
      get { return shopEntry_; }
    }
    
    public bool AdsEnabledTrainRoomIdsNullOrEmpty {
      get { return adsEnabledTrainRoomIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> AdsEnabledTrainRoomIdsList {
      get { return adsEnabledTrainRoomIds_; }
    }
    
    public bool HasCustomizeCastleState {
      get { return customizeCastleState_ != null; }
    }
    public CustomizeCastleState CustomizeCastleState {
      get { return customizeCastleState_; }
    }
    
    public bool HasAbTests {
      get { return abTests_ != null; }
    }
    public ABTestState AbTests {
      get { return abTests_; }
    }
    
    /// <summary>
    /// Fields are written in ascending number order, skipping null messages and empty lists.
    /// currentTime is always written, so even a value of 0 costs two bytes: one tag byte and one
    /// varint byte.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (location_ != null) {
        output.WriteMessage(1, location_);
      }
      output.WriteInt32(2, currentTime_);
      if (character_ != null) {
        output.WriteMessage(3, character_);
      }
      if (playerExtendedInfo_ != null) {
        output.WriteMessage(4, playerExtendedInfo_);
      }
      if (offers_ != null && offers_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.OfferState>(5, offers_);
      }
      if (periodicGoodsCooldownsDEPRECATED_ != null && periodicGoodsCooldownsDEPRECATED_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.PeriodicGoodCooldownEntry>(6, periodicGoodsCooldownsDEPRECATED_);
      }
      if (shopEntry_ != null) {
        output.WriteMessage(7, shopEntry_);
      }
      // The int32 list goes out under field 8 through WriteInt32Array.
      if (adsEnabledTrainRoomIds_ != null && adsEnabledTrainRoomIds_.Count > 0) {
        output.WriteInt32Array(8, adsEnabledTrainRoomIds_);
      }
      if (customizeCastleState_ != null) {
        output.WriteMessage(9, customizeCastleState_);
      }
      if (abTests_ != null) {
        output.WriteMessage(10, abTests_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Follows the same skip rules as WriteTo to compute the encoded length. For example, a
    /// currentTime of 1000 adds 3 bytes (one tag byte plus a two-byte varint), and a negative int32
    /// adds 11, because it is encoded as a ten-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (location_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, location_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(2, currentTime_);
      if (character_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, character_);
      }
      if (playerExtendedInfo_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, playerExtendedInfo_);
      }
      // Each repeated message element is sized with its own tag and length prefix, one element per
      // tag.
      if (offers_ != null) {
        foreach (global::Sh.ServerInteraction.OfferState element in offers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (periodicGoodsCooldownsDEPRECATED_ != null) {
        foreach (global::Sh.ServerInteraction.PeriodicGoodCooldownEntry element in periodicGoodsCooldownsDEPRECATED_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (shopEntry_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(7, shopEntry_);
      }
      {
        // Field 8 is sized as one tag byte per element plus each element's varint, with no length
        // prefix. For [5, 300] that is 1 + 2 data bytes plus 2 tag bytes, 5 in all; an empty list
        // adds nothing.
        int dataSize = 0;
        foreach (int element in AdsEnabledTrainRoomIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += adsEnabledTrainRoomIds_.Count;
      }
      if (customizeCastleState_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(9, customizeCastleState_);
      }
      if (abTests_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(10, abTests_);
      }
      return size;
    }
    
    /// <summary>
    /// Every instance returns the same value, which keeps equal messages hashing alike.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Message fields are equal when both are null or when Equals holds. Lists must match in length
    /// and element by element in the same order, so the same elements in a different order compare
    /// unequal.
    /// </summary>
    public override bool Equals(object obj) {
      LocationResponse other = obj as LocationResponse;
      if (other == null) return false;
      if (location_ == null) {
        if (other.location_ != null) return false;
      } else  if (!location_.Equals(other.location_)) return false;
      
      if (currentTime_ != other.currentTime_) return false;
      if (character_ == null) {
        if (other.character_ != null) return false;
      } else  if (!character_.Equals(other.character_)) return false;
      
      if (playerExtendedInfo_ == null) {
        if (other.playerExtendedInfo_ != null) return false;
      } else  if (!playerExtendedInfo_.Equals(other.playerExtendedInfo_)) return false;
      
      if (offers_.Count != other.offers_.Count) return false;
      for (int ix=0; ix < offers_.Count; ix++)
        if (!offers_[ix].Equals(other.offers_[ix])) return false;
      if (periodicGoodsCooldownsDEPRECATED_.Count != other.periodicGoodsCooldownsDEPRECATED_.Count) return false;
      for (int ix=0; ix < periodicGoodsCooldownsDEPRECATED_.Count; ix++)
        if (!periodicGoodsCooldownsDEPRECATED_[ix].Equals(other.periodicGoodsCooldownsDEPRECATED_[ix])) return false;
      if (shopEntry_ == null) {
        if (other.shopEntry_ != null) return false;
      } else  if (!shopEntry_.Equals(other.shopEntry_)) return false;
      
      if (adsEnabledTrainRoomIds_.Count != other.adsEnabledTrainRoomIds_.Count) return false;
      for (int ix=0; ix < adsEnabledTrainRoomIds_.Count; ix++)
        if (adsEnabledTrainRoomIds_[ix] != other.adsEnabledTrainRoomIds_[ix]) return false;
      if (customizeCastleState_ == null) {
        if (other.customizeCastleState_ != null) return false;
      } else  if (!customizeCastleState_.Equals(other.customizeCastleState_)) return false;
      
      if (abTests_ == null) {
        if (other.abTests_ != null) return false;
      } else  if (!abTests_.Equals(other.abTests_)) return false;
      
      return true;
    }
    
    /// <summary>
    /// location, currentTime and character are passed with a presence flag of true even when null,
    /// the other message fields pass whether they are set, and the lists are passed whole.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("location", true, location_, writer);
      PrintField("currentTime", true, currentTime_, writer);
      PrintField("character", true, character_, writer);
      PrintField("playerExtendedInfo", playerExtendedInfo_ != null, playerExtendedInfo_, writer);
      PrintField("offers", offers_, writer);
      PrintField("periodicGoodsCooldowns_DEPRECATED", periodicGoodsCooldownsDEPRECATED_, writer);
      PrintField("shopEntry", shopEntry_ != null, shopEntry_, writer);
      PrintField("adsEnabledTrainRoomIds", adsEnabledTrainRoomIds_, writer);
      PrintField("customizeCastleState", customizeCastleState_ != null, customizeCastleState_, writer);
      PrintField("abTests", abTests_ != null, abTests_, writer);
    }
  }
  
}
