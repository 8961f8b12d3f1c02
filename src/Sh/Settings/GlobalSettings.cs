/*
 * Holds one immutable bundle of game-wide settings and converts it between the protocol buffer
 * wire format and typed read-only properties. A message is built either from explicit values
 * through the long public constructor or by the stream constructor, which loops over tags and
 * fills readonly fields. WriteTo and CalcSerializedSize then walk the same fields in ascending
 * field-number order, so the byte count matches what is written. Optional scalars carry a separate
 * has-flag, message fields use null for absent, and lists fall back to a shared cached empty
 * collection. Three nested message types, WorkerDiamondPrice, UnitsIdleSettings and
 * RateMeDialogSettings, follow the same pattern and are read and written as embedded messages.
 */
namespace Sh.Settings {
  /// <summary>
  /// DebuggerNonUserCode tells the debugger to treat this class as non-user code, so stepping
  /// passes over it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GlobalSettings : Google.ProtocolBuffers.GeneratedMessageLite<GlobalSettings> {
    /// <summary>
    /// Shared default returned by DefaultInstance. The arguments follow the public constructor's
    /// parameter order, not field order. The four plain numbers are 0, and every list and message
    /// is null, so lists become the cached empty collection. Every nullable int receives a value,
    /// so each has-flag is set in this instance: HasMillisecondsBeforeSwitchToEditor is true with
    /// 2000, and HasBuildTimeRestForFreeForce is true with 0.
    /// </summary>
    private static readonly GlobalSettings defaultInstance = new GlobalSettings(0, 0F, 0, 0, null, 0, null, null, 2000, null, null, 3, null, null, 5, 8640, 300, 4, null, 0, 0, 5);

    static GlobalSettings() {
    	// Reading the Descriptor property of the Proto.GlobalSettings class runs that class's
    	// static initialization before this type is first used. The comparison result itself is
    	// discarded.
    	object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
    }

    /// <summary>
    /// Factory hook for the base class: any instance, such as DefaultInstance, can produce a
    /// freshly parsed message of this type through the stream constructor below.
    /// </summary>
    public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
    	return new GlobalSettings(input, extensionRegistry);
    }

    /// <summary>
    /// Returns the same static object on every call; its readonly fields cannot change after
    /// construction.
    /// </summary>
    public static GlobalSettings DefaultInstance {
    	get { return defaultInstance; }
    }

    /// <summary>
    /// Instance-level route to the same shared default, for code that works through the generic
    /// base type.
    /// </summary>
    public override GlobalSettings DefaultInstanceForType {
    	get { return DefaultInstance; }
    }

    /// <summary>
    /// No has-flag. This field and buildReducePortionPerUnit_ are always written, as fields 1 and
    /// 3, so a stored 0 cannot be told apart from an absent value.
    /// </summary>
    private readonly int roomProductionInterval_;
    private readonly float buildReducePortionPerUnit_;

    /// <summary>
    /// Starts as the cached empty collection, so a parsed message with no field-4 entries still has
    /// a non-null list.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Potential> potentials_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<Potential>();

    /// <summary>
    /// Pattern for every optional scalar below. The bool records whether a value was supplied or
    /// read, and the value field keeps its initializer (0 here) when it was not. WriteTo,
    /// CalcSerializedSize, Equals and PrintTo all consult the flag.
    /// </summary>
    private readonly bool hasBuildTimeRestForFreeForce;
    private readonly int buildTimeRestForFreeForce_;

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice> workerDiamondPrices_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>();

    /// <summary>
    /// Embedded message; null means absent, and HasUnitsIdleSettings tests exactly that.
    /// </summary>
    private readonly global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings unitsIdleSettings_;

    private readonly bool hasMillisecondsBeforeSwitchToEditor;
    /// <summary>
    /// The initializer 2000 runs before either constructor body. A message parsed without field 11
    /// therefore still returns 2000, while HasMillisecondsBeforeSwitchToEditor stays false.
    /// </summary>
    private readonly int millisecondsBeforeSwitchToEditor_ = 2000;

    private readonly global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings rateMeDialogSettings_;

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify> roomTimeByStatModifiers_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify>();

    private readonly bool hasShowBannersCountLimit;
    /// <summary>
    /// Default 3 applies when field 15 is absent; the has-flag then stays false and WriteTo omits
    /// the field.
    /// </summary>
    private readonly int showBannersCountLimit_ = 3;

    private readonly global::Sh.Settings.ShopButtonAnimalIcon shopButtonAnimalIcon_;
    private readonly global::Sh.Settings.PremiumSettings premiumSettings_;

    private readonly bool hasBattleTypeFilterMinThroneRoomGrade;
    /// <summary>
    /// Defaults 5, 8640, 300 and 4 on this field and the next three behave like the 2000 above. The
    /// getters return them when the tag never arrived, but they are not written back out.
    /// </summary>
    private readonly int battleTypeFilterMinThroneRoomGrade_ = 5;

    private readonly bool hasTimeToRefreshDailyClanMessage;
    private readonly int timeToRefreshDailyClanMessage_ = 8640;

    private readonly bool hasLockByWatchingAdsInterval;
    private readonly int lockByWatchingAdsInterval_ = 300;

    private readonly bool hasDisenchantButtonUnlockThroneRoomLevel;
    private readonly int disenchantButtonUnlockThroneRoomLevel_ = 4;

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.SharingItemsInfoToChat> sharingRestrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.SharingItemsInfoToChat>();

    private readonly bool hasSkipSpendDiamondDialog;
    /// <summary>
    /// No initializer, so an absent field 24 reads as 0.
    /// </summary>
    private readonly int skipSpendDiamondDialog_;

    /// <summary>
    /// Always written, as fields 25 and 26, like the two fields at the top, so they carry no
    /// has-flag.
    /// </summary>
    private readonly int maxChatMessageLength_;
    private readonly int maxChatShareMessageLength_;

    private readonly bool hasSuperEventsShowInterval;
    /// <summary>
    /// No initializer: when field 27 is absent the value is 0 and HasSuperEventsShowInterval is
    /// false.
    /// </summary>
    private readonly int superEventsShowInterval_;

    private readonly bool hasMinThroneLevelForShowSuperEvents;
    /// <summary>
    /// Default 5 with its own has-flag, handled like the other defaulted optional ints.
    /// </summary>
    private readonly int minThroneLevelForShowSuperEvents_ = 5;

    #region Constructors
    /// <summary>
    /// Runs only the field initializers, giving empty lists, null messages and the listed defaults
    /// with every has-flag false.
    /// </summary>
    private GlobalSettings() { }

    /// <summary>
    /// Builds a message from explicit values. Parameter order differs from field-number order: the
    /// two chat lengths come third and fourth. A null list becomes the cached empty collection, and
    /// a non-null list is wrapped in a ReadOnlyCollection rather than copied, so later changes to
    /// the caller's list show through. A null nullable int leaves both the initializer value and a
    /// false has-flag. Message arguments are stored as given, with null meaning absent.
    /// </summary>
    public GlobalSettings(int _roomProductionInterval, float _buildReducePortionPerUnit, int _maxChatMessageLength, int _maxChatShareMessageLength, global::System.Collections.Generic.IList<global::Sh.Settings.Potential> _potentials, int? _buildTimeRestForFreeForce, global::System.Collections.Generic.IList<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice> _workerDiamondPrices, global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings _unitsIdleSettings, int? _millisecondsBeforeSwitchToEditor, global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings _rateMeDialogSettings, global::System.Collections.Generic.IList<global::Sh.Settings.RoomTimeByStatModify> _roomTimeByStatModifiers, int? _showBannersCountLimit, global::Sh.Settings.ShopButtonAnimalIcon _shopButtonAnimalIcon, global::Sh.Settings.PremiumSettings _premiumSettings, int? _battleTypeFilterMinThroneRoomGrade, int? _timeToRefreshDailyClanMessage, int? _lockByWatchingAdsInterval, int? _disenchantButtonUnlockThroneRoomLevel, global::System.Collections.Generic.IList<global::Sh.Settings.SharingItemsInfoToChat> _sharingRestrictions, int? _skipSpendDiamondDialog, int? _superEventsShowInterval, int? _minThroneLevelForShowSuperEvents) {
    	roomProductionInterval_ = _roomProductionInterval;
    	buildReducePortionPerUnit_ = _buildReducePortionPerUnit;
    	if (_potentials == null) {
    		potentials_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Potential>();
    	} else {
    		potentials_ = new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Potential>(_potentials);
    	}
    	// Any non-null argument sets the has-flag, an explicit 0 included; this is how the default
    	// instance ends up with HasBuildTimeRestForFreeForce true.
    	if (_buildTimeRestForFreeForce != null) {
    		buildTimeRestForFreeForce_ = _buildTimeRestForFreeForce.Value;
    		hasBuildTimeRestForFreeForce = true;
    	}
    	if (_workerDiamondPrices == null) {
    		workerDiamondPrices_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>();
    	} else {
    		workerDiamondPrices_ = new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>(_workerDiamondPrices);
    	}
    	// Stored as given; a null argument leaves HasUnitsIdleSettings false.
    	unitsIdleSettings_ = _unitsIdleSettings;
    	if (_millisecondsBeforeSwitchToEditor != null) {
    		millisecondsBeforeSwitchToEditor_ = _millisecondsBeforeSwitchToEditor.Value;
    		hasMillisecondsBeforeSwitchToEditor = true;
    	}
    	rateMeDialogSettings_ = _rateMeDialogSettings;
    	if (_roomTimeByStatModifiers == null) {
    		roomTimeByStatModifiers_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify>();
    	} else {
    		roomTimeByStatModifiers_ = new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify>(_roomTimeByStatModifiers);
    	}
    	if (_showBannersCountLimit != null) {
    		showBannersCountLimit_ = _showBannersCountLimit.Value;
    		hasShowBannersCountLimit = true;
    	}
    	shopButtonAnimalIcon_ = _shopButtonAnimalIcon;
    	premiumSettings_ = _premiumSettings;
    	if (_battleTypeFilterMinThroneRoomGrade != null) {
    		battleTypeFilterMinThroneRoomGrade_ = _battleTypeFilterMinThroneRoomGrade.Value;
    		hasBattleTypeFilterMinThroneRoomGrade = true;
    	}
    	if (_timeToRefreshDailyClanMessage != null) {
    		timeToRefreshDailyClanMessage_ = _timeToRefreshDailyClanMessage.Value;
    		hasTimeToRefreshDailyClanMessage = true;
    	}
    	if (_lockByWatchingAdsInterval != null) {
    		lockByWatchingAdsInterval_ = _lockByWatchingAdsInterval.Value;
    		hasLockByWatchingAdsInterval = true;
    	}
    	if (_disenchantButtonUnlockThroneRoomLevel != null) {
    		disenchantButtonUnlockThroneRoomLevel_ = _disenchantButtonUnlockThroneRoomLevel.Value;
    		hasDisenchantButtonUnlockThroneRoomLevel = true;
    	}
    	if (_sharingRestrictions == null) {
    		sharingRestrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.SharingItemsInfoToChat>();
    	} else {
    		sharingRestrictions_ = new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.SharingItemsInfoToChat>(_sharingRestrictions);
    	}
    	if (_skipSpendDiamondDialog != null) {
    		skipSpendDiamondDialog_ = _skipSpendDiamondDialog.Value;
    		hasSkipSpendDiamondDialog = true;
    	}
    	// Plain ints assigned late in the body but, like the first two fields, they are always
    	// present.
    	maxChatMessageLength_ = _maxChatMessageLength;
    	maxChatShareMessageLength_ = _maxChatShareMessageLength;
    	if (_superEventsShowInterval != null) {
    		superEventsShowInterval_ = _superEventsShowInterval.Value;
    		hasSuperEventsShowInterval = true;
    	}
    	if (_minThroneLevelForShowSuperEvents != null) {
    		minThroneLevelForShowSuperEvents_ = _minThroneLevelForShowSuperEvents.Value;
    		hasMinThroneLevelForShowSuperEvents = true;
    	}
    }

    /// <summary>
    /// Parses one message by reading tags until the reader reports none left. Each tag is the field
    /// number shifted left three bits plus the wire type. For example, case 8 is field 1 as a
    /// varint, case 29 is field 3 as a 32-bit float (3*8+5), and case 34 is field 4
    /// length-delimited (4*8+2). Field initializers have already run, so any field not seen keeps
    /// its default and a false has-flag.
    /// </summary>
    public GlobalSettings(
        global::Google.ProtocolBuffers.ICodedInputStream input,
        global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
    {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // Tag 0 is never valid in protocol buffers, so parsing stops with an exception.
            throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group. The method then
            // returns at once after CheckLastTagZero, bypassing the code after the loop.
            if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other tag, including field numbers this class does not define, is handed to the
            // base class's ParseUnknownField instead of raising an error.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out roomProductionInterval_);
            break;
          }
          case 29: {
            input.ReadFloat(out buildReducePortionPerUnit_);
            break;
          }
          case 34: {
            // Assigns the collection the reader returns, replacing any earlier one for this field.
            potentials_ = input.ReadMessageArray<global::Sh.Settings.Potential>(tag, global::Sh.Settings.Potential.DefaultInstance, extensionRegistry);
            break;
          }
          case 56: {
            // ReadInt32 returns a bool, which becomes the has-flag, so presence is recorded from
            // the read itself.
            hasBuildTimeRestForFreeForce = input.ReadInt32(out buildTimeRestForFreeForce_);
            break;
          }
          case 74: {
            workerDiamondPrices_ = input.ReadMessageArray<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>(tag, global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice.DefaultInstance, extensionRegistry);
            break;
          }
          case 82: {
            // Nested message parsed with its type's default instance as prototype. A later tag 82
            // replaces the earlier value instead of merging with it.
            unitsIdleSettings_ = input.ReadMessage<global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings>(global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings.DefaultInstance, extensionRegistry);
            break;
          }
          case 88: {
            hasMillisecondsBeforeSwitchToEditor = input.ReadInt32(out millisecondsBeforeSwitchToEditor_);
            break;
          }
          case 98: {
            rateMeDialogSettings_ = input.ReadMessage<global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings>(global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings.DefaultInstance, extensionRegistry);
            break;
          }
          case 106: {
            roomTimeByStatModifiers_ = input.ReadMessageArray<global::Sh.Settings.RoomTimeByStatModify>(tag, global::Sh.Settings.RoomTimeByStatModify.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 120 is field 15, the highest field number whose tag still fits in one varint byte.
          case 120: {
            hasShowBannersCountLimit = input.ReadInt32(out showBannersCountLimit_);
            break;
          }
          case 138: {
            // Tag 138 is field 17 length-delimited (17*8+2). Field numbers from 16 up need a
            // two-byte tag on the wire.
            shopButtonAnimalIcon_ = input.ReadMessage<global::Sh.Settings.ShopButtonAnimalIcon>(global::Sh.Settings.ShopButtonAnimalIcon.DefaultInstance, extensionRegistry);
            break;
          }
          case 146: {
            premiumSettings_ = input.ReadMessage<global::Sh.Settings.PremiumSettings>(global::Sh.Settings.PremiumSettings.DefaultInstance, extensionRegistry);
            break;
          }
          case 152: {
            hasBattleTypeFilterMinThroneRoomGrade = input.ReadInt32(out battleTypeFilterMinThroneRoomGrade_);
            break;
          }
          case 160: {
            hasTimeToRefreshDailyClanMessage = input.ReadInt32(out timeToRefreshDailyClanMessage_);
            break;
          }
          case 168: {
            hasLockByWatchingAdsInterval = input.ReadInt32(out lockByWatchingAdsInterval_);
            break;
          }
          case 176: {
            hasDisenchantButtonUnlockThroneRoomLevel = input.ReadInt32(out disenchantButtonUnlockThroneRoomLevel_);
            break;
          }
          case 186: {
            // Tag 186 is field 23 length-delimited; like the other lists, the returned collection
            // replaces any previous one.
            sharingRestrictions_ = input.ReadMessageArray<global::Sh.Settings.SharingItemsInfoToChat>(tag, global::Sh.Settings.SharingItemsInfoToChat.DefaultInstance, extensionRegistry);
            break;
          }
          case 192: {
            hasSkipSpendDiamondDialog = input.ReadInt32(out skipSpendDiamondDialog_);
            break;
          }
          case 200: {
            // Fields 25 and 26 are read without keeping the return value, since they have no
            // has-flag.
            input.ReadInt32(out maxChatMessageLength_);
            break;
          }
          case 208: {
            input.ReadInt32(out maxChatShareMessageLength_);
            break;
          }
          case 216: {
            hasSuperEventsShowInterval = input.ReadInt32(out superEventsShowInterval_);
            break;
          }
          case 224: {
            hasMinThroneLevelForShowSuperEvents = input.ReadInt32(out minThroneLevelForShowSuperEvents_);
            break;
          }
        }
      }
      
      // Replaces any list the reader left null, so the NullOrEmpty properties and Equals can read
      // Count without a null check.
      if (potentials_ == null) {
        potentials_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.Potential>();
      }
      if (workerDiamondPrices_ == null) {
        workerDiamondPrices_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>();
      }
      if (roomTimeByStatModifiers_ == null) {
        roomTimeByStatModifiers_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.RoomTimeByStatModify>();
      }
      if (sharingRestrictions_ == null) {
        sharingRestrictions_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.SharingItemsInfoToChat>();
      }
      // Final check on the last tag read, the same call made before the early end-group return
      // above.
      input.CheckLastTagZero();
    }
    #endregion
    public int RoomProductionInterval {
      get { return roomProductionInterval_; }
    }
    
    public float BuildReducePortionPerUnit {
      get { return buildReducePortionPerUnit_; }
    }
    
    /// <summary>
    /// Despite the name, this only tests Count; both constructors leave the list non-null.
    /// </summary>
    public bool PotentialsNullOrEmpty {
      get { return potentials_.Count == 0; }
    }
    /// <summary>
    /// Returns the stored read-only collection itself; callers can read it but not modify it
    /// through this reference.
    /// </summary>
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Potential> PotentialsList {
      get { return potentials_; }
    }
    
    public bool HasBuildTimeRestForFreeForce {
      get { return hasBuildTimeRestForFreeForce; }
    }
    /// <summary>
    /// Returns 0 when HasBuildTimeRestForFreeForce is false, so check the flag whenever 0 is a
    /// meaningful value.
    /// </summary>
    public int BuildTimeRestForFreeForce {
      get { return buildTimeRestForFreeForce_; }
    }
    
    public bool WorkerDiamondPricesNullOrEmpty {
      get { return workerDiamondPrices_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice> WorkerDiamondPricesList {
      get { return workerDiamondPrices_; }
    }
    
    /// <summary>
    /// For message fields, presence is derived from null rather than stored in a flag.
    /// </summary>
    public bool HasUnitsIdleSettings {
      get { return unitsIdleSettings_ != null; }
    }
    public global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings UnitsIdleSettings {
      get { return unitsIdleSettings_; }
    }
    
    public bool HasMillisecondsBeforeSwitchToEditor {
      get { return hasMillisecondsBeforeSwitchToEditor; }
    }
    /// <summary>
    /// Returns 2000 when the field was absent from parsed input;
    /// HasMillisecondsBeforeSwitchToEditor tells the two cases apart.
    /// </summary>
    public int MillisecondsBeforeSwitchToEditor {
      get { return millisecondsBeforeSwitchToEditor_; }
    }
    
    public bool HasRateMeDialogSettings {
      get { return rateMeDialogSettings_ != null; }
    }
    public global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings RateMeDialogSettings {
      get { return rateMeDialogSettings_; }
    }
    
    public bool RoomTimeByStatModifiersNullOrEmpty {
      get { return roomTimeByStatModifiers_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.RoomTimeByStatModify> RoomTimeByStatModifiersList {
      get { return roomTimeByStatModifiers_; }
    }
    
    public bool HasShowBannersCountLimit {
      get { return hasShowBannersCountLimit; }
    }
    /// <summary>
    /// Returns 3 when unset.
    /// </summary>
    public int ShowBannersCountLimit {
      get { return showBannersCountLimit_; }
    }
    
    public bool HasShopButtonAnimalIcon {
      get { return shopButtonAnimalIcon_ != null; }
    }
    public global::Sh.Settings.ShopButtonAnimalIcon ShopButtonAnimalIcon {
      get { return shopButtonAnimalIcon_; }
    }
    
    public bool HasPremiumSettings {
      get { return premiumSettings_ != null; }
    }
    public global::Sh.Settings.PremiumSettings PremiumSettings {
      get { return premiumSettings_; }
    }
    
    public bool HasBattleTypeFilterMinThroneRoomGrade {
      get { return hasBattleTypeFilterMinThroneRoomGrade; }
    }
    /// <summary>
    /// Returns 5 when unset, the same fallback as MinThroneLevelForShowSuperEvents below.
    /// </summary>
    public int BattleTypeFilterMinThroneRoomGrade {
      get { return battleTypeFilterMinThroneRoomGrade_; }
    }
    
    public bool HasTimeToRefreshDailyClanMessage {
      get { return hasTimeToRefreshDailyClanMessage; }
    }
    /// <summary>
    /// Returns 8640 when unset.
    /// </summary>
    public int TimeToRefreshDailyClanMessage {
      get { return timeToRefreshDailyClanMessage_; }
    }
    
    public bool HasLockByWatchingAdsInterval {
      get { return hasLockByWatchingAdsInterval; }
    }
    /// <summary>
    /// Returns 300 when unset.
    /// </summary>
    public int LockByWatchingAdsInterval {
      get { return lockByWatchingAdsInterval_; }
    }
    
    public bool HasDisenchantButtonUnlockThroneRoomLevel {
      get { return hasDisenchantButtonUnlockThroneRoomLevel; }
    }
    /// <summary>
    /// Returns 4 when unset.
    /// </summary>
    public int DisenchantButtonUnlockThroneRoomLevel {
      get { return disenchantButtonUnlockThroneRoomLevel_; }
    }
    
    /// <summary>
    /// Tests Count only, like the other NullOrEmpty properties.
    /// </summary>
    public bool SharingRestrictionsNullOrEmpty {
      get { return sharingRestrictions_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.SharingItemsInfoToChat> SharingRestrictionsList {
      get { return sharingRestrictions_; }
    }
    
    public bool HasSkipSpendDiamondDialog {
      get { return hasSkipSpendDiamondDialog; }
    }
    public int SkipSpendDiamondDialog {
      get { return skipSpendDiamondDialog_; }
    }
    
    /// <summary>
    /// Always present; returns 0 when the stream carried no field 25.
    /// </summary>
    public int MaxChatMessageLength {
      get { return maxChatMessageLength_; }
    }
    
    public int MaxChatShareMessageLength {
      get { return maxChatShareMessageLength_; }
    }
    
    public bool HasSuperEventsShowInterval {
      get { return hasSuperEventsShowInterval; }
    }
    public int SuperEventsShowInterval {
      // Returns 0 when unset.
      get { return superEventsShowInterval_; }
    }
    
    public bool HasMinThroneLevelForShowSuperEvents {
      get { return hasMinThroneLevelForShowSuperEvents; }
    }
    public int MinThroneLevelForShowSuperEvents {
      get { return minThroneLevelForShowSuperEvents_; }
    }
    
    /// <summary>
    /// Writes fields in ascending field-number order, matching CalcSerializedSize term for term.
    /// Fields 1, 3, 25 and 26 are always written, even when zero. Optional scalars are written only
    /// when their has-flag is set, messages only when non-null, and lists only when non-empty.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteInt32(1, roomProductionInterval_);
      output.WriteFloat(3, buildReducePortionPerUnit_);
      // An empty list emits nothing; the size calculation reaches the same result by looping over
      // zero elements.
      if (potentials_ != null && potentials_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.Potential>(4, potentials_);
      }
      if (hasBuildTimeRestForFreeForce) {
        output.WriteInt32(7, buildTimeRestForFreeForce_);
      }
      if (workerDiamondPrices_ != null && workerDiamondPrices_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>(9, workerDiamondPrices_);
      }
      if (unitsIdleSettings_ != null) {
        output.WriteMessage(10, unitsIdleSettings_);
      }
      if (hasMillisecondsBeforeSwitchToEditor) {
        output.WriteInt32(11, millisecondsBeforeSwitchToEditor_);
      }
      if (rateMeDialogSettings_ != null) {
        output.WriteMessage(12, rateMeDialogSettings_);
      }
      if (roomTimeByStatModifiers_ != null && roomTimeByStatModifiers_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.RoomTimeByStatModify>(13, roomTimeByStatModifiers_);
      }
      if (hasShowBannersCountLimit) {
        output.WriteInt32(15, showBannersCountLimit_);
      }
      if (shopButtonAnimalIcon_ != null) {
        output.WriteMessage(17, shopButtonAnimalIcon_);
      }
      if (premiumSettings_ != null) {
        output.WriteMessage(18, premiumSettings_);
      }
      if (hasBattleTypeFilterMinThroneRoomGrade) {
        output.WriteInt32(19, battleTypeFilterMinThroneRoomGrade_);
      }
      if (hasTimeToRefreshDailyClanMessage) {
        output.WriteInt32(20, timeToRefreshDailyClanMessage_);
      }
      if (hasLockByWatchingAdsInterval) {
        output.WriteInt32(21, lockByWatchingAdsInterval_);
      }
      if (hasDisenchantButtonUnlockThroneRoomLevel) {
        output.WriteInt32(22, disenchantButtonUnlockThroneRoomLevel_);
      }
      if (sharingRestrictions_ != null && sharingRestrictions_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.SharingItemsInfoToChat>(23, sharingRestrictions_);
      }
      if (hasSkipSpendDiamondDialog) {
        output.WriteInt32(24, skipSpendDiamondDialog_);
      }
      // Written unconditionally, so a zero chat length still costs three bytes: a two-byte tag
      // (200) plus a one-byte value.
      output.WriteInt32(25, maxChatMessageLength_);
      output.WriteInt32(26, maxChatShareMessageLength_);
      if (hasSuperEventsShowInterval) {
        output.WriteInt32(27, superEventsShowInterval_);
      }
      if (hasMinThroneLevelForShowSuperEvents) {
        output.WriteInt32(28, minThroneLevelForShowSuperEvents_);
      }
    }
    
    /// <summary>
    /// Recomputed on every access rather than cached, so each read walks every field and nested
    /// message.
    /// </summary>
    public override int SerializedSize {
        get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums tag bytes plus value bytes for exactly the fields WriteTo writes. For example,
    /// roomProductionInterval_ = 300 costs one tag byte (tag 8) plus two varint bytes, 3 bytes in
    /// all. The float at field 3 always costs 1 + 4 = 5 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, roomProductionInterval_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(3, buildReducePortionPerUnit_);
      // Each element adds its own tag, length prefix and body; an empty list adds 0, matching the
      // skip in WriteTo.
      if (potentials_ != null) {
        foreach (global::Sh.Settings.Potential element in potentials_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (hasBuildTimeRestForFreeForce) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, buildTimeRestForFreeForce_);
      }
      if (workerDiamondPrices_ != null) {
        foreach (global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice element in workerDiamondPrices_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(9, element);
        }
      }
      if (unitsIdleSettings_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(10, unitsIdleSettings_);
      }
      if (hasMillisecondsBeforeSwitchToEditor) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, millisecondsBeforeSwitchToEditor_);
      }
      if (rateMeDialogSettings_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(12, rateMeDialogSettings_);
      }
      if (roomTimeByStatModifiers_ != null) {
        foreach (global::Sh.Settings.RoomTimeByStatModify element in roomTimeByStatModifiers_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(13, element);
        }
      }
      if (hasShowBannersCountLimit) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(15, showBannersCountLimit_);
      }
      if (shopButtonAnimalIcon_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(17, shopButtonAnimalIcon_);
      }
      if (premiumSettings_ != null) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(18, premiumSettings_);
      }
      if (hasBattleTypeFilterMinThroneRoomGrade) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(19, battleTypeFilterMinThroneRoomGrade_);
      }
      if (hasTimeToRefreshDailyClanMessage) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(20, timeToRefreshDailyClanMessage_);
      }
      if (hasLockByWatchingAdsInterval) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(21, lockByWatchingAdsInterval_);
      }
      if (hasDisenchantButtonUnlockThroneRoomLevel) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(22, disenchantButtonUnlockThroneRoomLevel_);
      }
      if (sharingRestrictions_ != null) {
        foreach (global::Sh.Settings.SharingItemsInfoToChat element in sharingRestrictions_) {
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(23, element);
        }
      }
      if (hasSkipSpendDiamondDialog) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(24, skipSpendDiamondDialog_);
      }
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(25, maxChatMessageLength_);
      size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(26, maxChatShareMessageLength_);
      if (hasSuperEventsShowInterval) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(27, superEventsShowInterval_);
      }
      if (hasMinThroneLevelForShowSuperEvents) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(28, minThroneLevelForShowSuperEvents_);
      }
      return size;
    }
    /// <summary>
    /// Every instance hashes to 0. This agrees with Equals, since equal messages share a hash, but
    /// it places all instances in the same bucket of a hashed collection.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Value comparison field by field in field-number order, returning false at the first
    /// difference; null or another type gives false.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.GlobalSettings other = obj as global::Sh.Settings.GlobalSettings;
      if (other == null) return false;
      if (roomProductionInterval_ != other.roomProductionInterval_) return false;
      if (buildReducePortionPerUnit_ != other.buildReducePortionPerUnit_) return false;
      // The same reference, including two holders of the shared cached empty collection, skips the
      // element loop. Otherwise the lengths and then the elements are compared in order, so the
      // same items in a different order are unequal.
      if (potentials_ != other.potentials_) {
        if (potentials_.Count != other.potentials_.Count) return false;
        for (int i = 0; i < potentials_.Count; i++) {
          if (!potentials_[i].Equals(other.potentials_[i])) return false;
        }
      }
      // Values are compared only when both flags are set, so two messages lacking field 7 are
      // equal. A present and an absent field are unequal even when both hold 0; for example, the
      // default instance (flag true, 0) differs from an empty parsed message (flag false, 0).
      if (hasBuildTimeRestForFreeForce != other.hasBuildTimeRestForFreeForce || (hasBuildTimeRestForFreeForce && !buildTimeRestForFreeForce_.Equals(other.buildTimeRestForFreeForce_))) return false;
      if (workerDiamondPrices_ != other.workerDiamondPrices_) {
        if (workerDiamondPrices_.Count != other.workerDiamondPrices_.Count) return false;
        for (int i = 0; i < workerDiamondPrices_.Count; i++) {
          if (!workerDiamondPrices_[i].Equals(other.workerDiamondPrices_[i])) return false;
        }
      }
      // Null on both sides is equal, and null on one side is not; otherwise the nested message's
      // own Equals decides.
      if (unitsIdleSettings_ == null && other.unitsIdleSettings_ != null || unitsIdleSettings_ != null && !unitsIdleSettings_.Equals(other.unitsIdleSettings_)) return false;
      if (hasMillisecondsBeforeSwitchToEditor != other.hasMillisecondsBeforeSwitchToEditor || (hasMillisecondsBeforeSwitchToEditor && !millisecondsBeforeSwitchToEditor_.Equals(other.millisecondsBeforeSwitchToEditor_))) return false;
      if (rateMeDialogSettings_ == null && other.rateMeDialogSettings_ != null || rateMeDialogSettings_ != null && !rateMeDialogSettings_.Equals(other.rateMeDialogSettings_)) return false;
      if (roomTimeByStatModifiers_ != other.roomTimeByStatModifiers_) {
        if (roomTimeByStatModifiers_.Count != other.roomTimeByStatModifiers_.Count) return false;
        for (int i = 0; i < roomTimeByStatModifiers_.Count; i++) {
          if (!roomTimeByStatModifiers_[i].Equals(other.roomTimeByStatModifiers_[i])) return false;
        }
      }
      if (hasShowBannersCountLimit != other.hasShowBannersCountLimit || (hasShowBannersCountLimit && !showBannersCountLimit_.Equals(other.showBannersCountLimit_))) return false;
      if (shopButtonAnimalIcon_ == null && other.shopButtonAnimalIcon_ != null || shopButtonAnimalIcon_ != null && !shopButtonAnimalIcon_.Equals(other.shopButtonAnimalIcon_)) return false;
      if (premiumSettings_ == null && other.premiumSettings_ != null || premiumSettings_ != null && !premiumSettings_.Equals(other.premiumSettings_)) return false;
      if (hasBattleTypeFilterMinThroneRoomGrade != other.hasBattleTypeFilterMinThroneRoomGrade || (hasBattleTypeFilterMinThroneRoomGrade && !battleTypeFilterMinThroneRoomGrade_.Equals(other.battleTypeFilterMinThroneRoomGrade_))) return false;
      if (hasTimeToRefreshDailyClanMessage != other.hasTimeToRefreshDailyClanMessage || (hasTimeToRefreshDailyClanMessage && !timeToRefreshDailyClanMessage_.Equals(other.timeToRefreshDailyClanMessage_))) return false;
      if (hasLockByWatchingAdsInterval != other.hasLockByWatchingAdsInterval || (hasLockByWatchingAdsInterval && !lockByWatchingAdsInterval_.Equals(other.lockByWatchingAdsInterval_))) return false;
      if (hasDisenchantButtonUnlockThroneRoomLevel != other.hasDisenchantButtonUnlockThroneRoomLevel || (hasDisenchantButtonUnlockThroneRoomLevel && !disenchantButtonUnlockThroneRoomLevel_.Equals(other.disenchantButtonUnlockThroneRoomLevel_))) return false;
      if (sharingRestrictions_ != other.sharingRestrictions_) {
        if (sharingRestrictions_.Count != other.sharingRestrictions_.Count) return false;
        for (int i = 0; i < sharingRestrictions_.Count; i++) {
          if (!sharingRestrictions_[i].Equals(other.sharingRestrictions_[i])) return false;
        }
      }
      if (hasSkipSpendDiamondDialog != other.hasSkipSpendDiamondDialog || (hasSkipSpendDiamondDialog && !skipSpendDiamondDialog_.Equals(other.skipSpendDiamondDialog_))) return false;
      // Plain ints compared directly, with no presence involved.
      if (maxChatMessageLength_ != other.maxChatMessageLength_) return false;
      if (maxChatShareMessageLength_ != other.maxChatShareMessageLength_) return false;
      if (hasSuperEventsShowInterval != other.hasSuperEventsShowInterval || (hasSuperEventsShowInterval && !superEventsShowInterval_.Equals(other.superEventsShowInterval_))) return false;
      if (hasMinThroneLevelForShowSuperEvents != other.hasMinThroneLevelForShowSuperEvents || (hasMinThroneLevelForShowSuperEvents && !minThroneLevelForShowSuperEvents_.Equals(other.minThroneLevelForShowSuperEvents_))) return false;
      return true;
    }
    
    /// <summary>
    /// Emits a text form of each field in field-number order through the base PrintField helper.
    /// Always-present fields pass true as the presence argument, optional scalars pass their
    /// has-flag and messages pass a non-null test. Lists use the overload that takes only the
    /// collection.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer)
    {
      PrintField("roomProductionInterval", true, roomProductionInterval_, writer);
      PrintField("buildReducePortionPerUnit", true, buildReducePortionPerUnit_, writer);
      PrintField<global::Sh.Settings.Potential>("potentials", potentials_, writer);
      PrintField("buildTimeRestForFreeForce", hasBuildTimeRestForFreeForce, buildTimeRestForFreeForce_, writer);
      PrintField<global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice>("workerDiamondPrices", workerDiamondPrices_, writer);
      PrintField("unitsIdleSettings", unitsIdleSettings_ != null, unitsIdleSettings_, writer);
      PrintField("millisecondsBeforeSwitchToEditor", hasMillisecondsBeforeSwitchToEditor, millisecondsBeforeSwitchToEditor_, writer);
      PrintField("rateMeDialogSettings", rateMeDialogSettings_ != null, rateMeDialogSettings_, writer);
      PrintField<global::Sh.Settings.RoomTimeByStatModify>("roomTimeByStatModifiers", roomTimeByStatModifiers_, writer);
      PrintField("showBannersCountLimit", hasShowBannersCountLimit, showBannersCountLimit_, writer);
      PrintField("shopButtonAnimalIcon", shopButtonAnimalIcon_ != null, shopButtonAnimalIcon_, writer);
      PrintField("premiumSettings", premiumSettings_ != null, premiumSettings_, writer);
      PrintField("battleTypeFilterMinThroneRoomGrade", hasBattleTypeFilterMinThroneRoomGrade, battleTypeFilterMinThroneRoomGrade_, writer);
      PrintField("timeToRefreshDailyClanMessage", hasTimeToRefreshDailyClanMessage, timeToRefreshDailyClanMessage_, writer);
      PrintField("lockByWatchingAdsInterval", hasLockByWatchingAdsInterval, lockByWatchingAdsInterval_, writer);
      PrintField("disenchantButtonUnlockThroneRoomLevel", hasDisenchantButtonUnlockThroneRoomLevel, disenchantButtonUnlockThroneRoomLevel_, writer);
      PrintField<global::Sh.Settings.SharingItemsInfoToChat>("sharingRestrictions", sharingRestrictions_, writer);
      PrintField("skipSpendDiamondDialog", hasSkipSpendDiamondDialog, skipSpendDiamondDialog_, writer);
      PrintField("maxChatMessageLength", true, maxChatMessageLength_, writer);
      PrintField("maxChatShareMessageLength", true, maxChatShareMessageLength_, writer);
      PrintField("superEventsShowInterval", hasSuperEventsShowInterval, superEventsShowInterval_, writer);
      PrintField("minThroneLevelForShowSuperEvents", hasMinThroneLevelForShowSuperEvents, minThroneLevelForShowSuperEvents_, writer);
    }
    #region Nested types
    /// <summary>
    /// Static holder for the message types nested under GlobalSettings; their instances sit in the
    /// outer class's workerDiamondPrices_, unitsIdleSettings_ and rateMeDialogSettings_.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class WorkerDiamondPrice : Google.ProtocolBuffers.GeneratedMessageLite<WorkerDiamondPrice> {
        /// <summary>
        /// Default has both values 0.
        /// </summary>
        private static readonly WorkerDiamondPrice defaultInstance = new WorkerDiamondPrice(0, 0);

        static WorkerDiamondPrice() {
        	// Same static-initialization trigger as the outer class.
        	object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
        }

        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
        	return new WorkerDiamondPrice(input, extensionRegistry);
        }

        public static WorkerDiamondPrice DefaultInstance {
        	get { return defaultInstance; }
        }

        public override WorkerDiamondPrice DefaultInstanceForType {
        	get { return DefaultInstance; }
        }

        /// <summary>
        /// Neither field has a has-flag, so 0 is both the default and a value that gets written.
        /// </summary>
        private readonly int currentWorkersCount_;
        private readonly int newWorkerPrice_;

        #region Constructors
        private WorkerDiamondPrice() { }

        public WorkerDiamondPrice(int _currentWorkersCount, int _newWorkerPrice) {
        	currentWorkersCount_ = _currentWorkersCount;
        	newWorkerPrice_ = _newWorkerPrice;
        }

        /// <summary>
        /// Same tag loop as the outer parser, with tag 8 for field 1 and tag 16 for field 2, both
        /// varints; unseen fields stay 0.
        /// </summary>
        public WorkerDiamondPrice(
            global::Google.ProtocolBuffers.ICodedInputStream input,
            global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
        {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 0: {
                throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out currentWorkersCount_);
                break;
              }
              case 16: {
                input.ReadInt32(out newWorkerPrice_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        #endregion
        public int CurrentWorkersCount {
          get { return currentWorkersCount_; }
        }
        
        public int NewWorkerPrice {
          get { return newWorkerPrice_; }
        }
        
        /// <summary>
        /// Writes both fields unconditionally, so a pair of zeros still costs 4 bytes: a one-byte
        /// tag and a one-byte value each.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, currentWorkersCount_);
          output.WriteInt32(2, newWorkerPrice_);
        }
        
        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Example: count 3 and price 150 give 1+1 plus 1+2 = 5 bytes, since 150 is above 127 and
        /// needs two varint bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, currentWorkersCount_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, newWorkerPrice_);
          return size;
        }
        /// <summary>
        /// Constant hash, consistent with Equals as in the outer class.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Equal only when both ints match.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice other = obj as global::Sh.Settings.GlobalSettings.Types.WorkerDiamondPrice;
          if (other == null) return false;
          if (currentWorkersCount_ != other.currentWorkersCount_) return false;
          if (newWorkerPrice_ != other.newWorkerPrice_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer)
        {
          // Both fields are printed as present, matching how they are always written.
          PrintField("currentWorkersCount", true, currentWorkersCount_, writer);
          PrintField("newWorkerPrice", true, newWorkerPrice_, writer);
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class UnitsIdleSettings : Google.ProtocolBuffers.GeneratedMessageLite<UnitsIdleSettings> {
        /// <summary>
        /// The default passes 0F as the nullable float, so its HasDisableFunSeconds is true with
        /// value 0, and its range is null.
        /// </summary>
        private static readonly UnitsIdleSettings defaultInstance = new UnitsIdleSettings(0F, null);

        static UnitsIdleSettings() {
        	object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
        }

        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
        	return new UnitsIdleSettings(input, extensionRegistry);
        }

        public static UnitsIdleSettings DefaultInstance {
        	get { return defaultInstance; }
        }

        public override UnitsIdleSettings DefaultInstanceForType {
        	get { return DefaultInstance; }
        }

        /// <summary>
        /// The flag records presence of the float; idleSecondsRange_ uses null instead.
        /// </summary>
        private readonly bool hasDisableFunSeconds;
        private readonly float disableFunSeconds_;
        private readonly global::Sh.Settings.FloatRange idleSecondsRange_;

        #region Constructors
        /// <summary>
        /// A null float leaves the flag false and the value 0; the range is stored as given.
        /// </summary>
        public UnitsIdleSettings(float? _disableFunSeconds, global::Sh.Settings.FloatRange _idleSecondsRange) {
        	if (_disableFunSeconds != null) {
        		disableFunSeconds_ = _disableFunSeconds.Value;
        		hasDisableFunSeconds = true;
        	}
        	idleSecondsRange_ = _idleSecondsRange;
        }

        /// <summary>
        /// Tag 13 is field 1 as a fixed 32-bit float (1*8+5), and tag 18 is field 2
        /// length-delimited (2*8+2). Any other tag goes to ParseUnknownField, and tag 0 throws as
        /// in the outer parser.
        /// </summary>
        public UnitsIdleSettings(
            global::Google.ProtocolBuffers.ICodedInputStream input,
            global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
        {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 0: {
                throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 13: {
                // The bool returned by ReadFloat becomes the has-flag.
                hasDisableFunSeconds = input.ReadFloat(out disableFunSeconds_);
                break;
              }
              case 18: {
                idleSecondsRange_ = input.ReadMessage<global::Sh.Settings.FloatRange>(global::Sh.Settings.FloatRange.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        #endregion
        public bool HasDisableFunSeconds {
          get { return hasDisableFunSeconds; }
        }
        public float DisableFunSeconds {
          get { return disableFunSeconds_; }
        }
        
        public bool HasIdleSecondsRange {
          get { return idleSecondsRange_ != null; }
        }
        public global::Sh.Settings.FloatRange IdleSecondsRange {
          get { return idleSecondsRange_; }
        }
        
        /// <summary>
        /// Writes only what is present, so an instance with no float and no range writes nothing.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
          int size = SerializedSize;
          if (hasDisableFunSeconds) {
            output.WriteFloat(1, disableFunSeconds_);
          }
          if (idleSecondsRange_ != null) {
            output.WriteMessage(2, idleSecondsRange_);
          }
        }
        
        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Example: a present float with an absent range gives 1 tag byte plus 4 value bytes, 5 in
        /// all.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          if (hasDisableFunSeconds) {
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(1, disableFunSeconds_);
          }
          if (idleSecondsRange_ != null) {
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, idleSecondsRange_);
          }
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }
        public override bool Equals(object obj) {
          global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings other = obj as global::Sh.Settings.GlobalSettings.Types.UnitsIdleSettings;
          if (other == null) return false;
          // float.Equals is used rather than ==, so two NaN values compare equal here; the float
          // is compared only when both flags are set.
          if (hasDisableFunSeconds != other.hasDisableFunSeconds || (hasDisableFunSeconds && !disableFunSeconds_.Equals(other.disableFunSeconds_))) return false;
          // The range follows the same null rules as the message fields in the outer Equals.
          if (idleSecondsRange_ == null && other.idleSecondsRange_ != null || idleSecondsRange_ != null && !idleSecondsRange_.Equals(other.idleSecondsRange_)) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer)
        {
          // Presence for the float comes from its flag, and for the range from a null test.
          PrintField("disableFunSeconds", hasDisableFunSeconds, disableFunSeconds_, writer);
          PrintField("idleSecondsRange", idleSecondsRange_ != null, idleSecondsRange_, writer);
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class RateMeDialogSettings : Google.ProtocolBuffers.GeneratedMessageLite<RateMeDialogSettings> {
        /// <summary>
        /// Default has every int 0 and enable false.
        /// </summary>
        private static readonly RateMeDialogSettings defaultInstance = new RateMeDialogSettings(0, 0, 0, 0, 0, false);

        static RateMeDialogSettings() {
        	object.ReferenceEquals(global::Sh.Settings.Proto.GlobalSettings.Descriptor, null);
        }

        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
        	return new RateMeDialogSettings(input, extensionRegistry);
        }

        public static RateMeDialogSettings DefaultInstance {
        	get { return defaultInstance; }
        }

        public override RateMeDialogSettings DefaultInstanceForType {
        	get { return DefaultInstance; }
        }

        /// <summary>
        /// No has-flags: an absent field and an explicit 0 or false look the same.
        /// </summary>
        private readonly int minRatingForSuccessShow_;
        private readonly int nextShowDelay_;
        private readonly int newVersionBattleCount_;
        private readonly int maxShowCount_;
        private readonly int lastPassedPve_;
        private readonly bool enable_;

        #region Constructors
        private RateMeDialogSettings() { }

        public RateMeDialogSettings(int _minRatingForSuccessShow, int _nextShowDelay, int _newVersionBattleCount, int _maxShowCount, int _lastPassedPve, bool _enable) {
        	minRatingForSuccessShow_ = _minRatingForSuccessShow;
        	nextShowDelay_ = _nextShowDelay;
        	newVersionBattleCount_ = _newVersionBattleCount;
        	maxShowCount_ = _maxShowCount;
        	lastPassedPve_ = _lastPassedPve;
        	enable_ = _enable;
        }

        /// <summary>
        /// Tags 8 through 40 step by 8 for fields 1 to 5 as varints, and tag 48 is field 6 read as
        /// a bool. Unseen fields stay 0 or false.
        /// </summary>
        public RateMeDialogSettings(
            global::Google.ProtocolBuffers.ICodedInputStream input,
            global::Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
        {
          uint tag;
          while (input.ReadTag(out tag)) {
            switch(tag) {
              case 0: {
                throw global::Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
              }
              default: {
                if (global::Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                  input.CheckLastTagZero();
                  return;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                input.ReadInt32(out minRatingForSuccessShow_);
                break;
              }
              case 16: {
                input.ReadInt32(out nextShowDelay_);
                break;
              }
              case 24: {
                input.ReadInt32(out newVersionBattleCount_);
                break;
              }
              case 32: {
                input.ReadInt32(out maxShowCount_);
                break;
              }
              case 40: {
                input.ReadInt32(out lastPassedPve_);
                break;
              }
              case 48: {
                input.ReadBool(out enable_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        #endregion
        public int MinRatingForSuccessShow {
          get { return minRatingForSuccessShow_; }
        }
        
        public int NextShowDelay {
          get { return nextShowDelay_; }
        }
        
        public int NewVersionBattleCount {
          get { return newVersionBattleCount_; }
        }
        
        public int MaxShowCount {
          get { return maxShowCount_; }
        }
        
        public int LastPassedPve {
          get { return lastPassedPve_; }
        }
        
        public bool Enable {
          get { return enable_; }
        }
        
        /// <summary>
        /// Writes all six fields even when zero; every tag fits in one byte, since all field
        /// numbers are below 16.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, minRatingForSuccessShow_);
          output.WriteInt32(2, nextShowDelay_);
          output.WriteInt32(3, newVersionBattleCount_);
          output.WriteInt32(4, maxShowCount_);
          output.WriteInt32(5, lastPassedPve_);
          output.WriteBool(6, enable_);
        }
        
        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Minimum size is 12 bytes: each of the six fields costs a one-byte tag and at least one
        /// value byte, and a bool always takes exactly one.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, minRatingForSuccessShow_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, nextShowDelay_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, newVersionBattleCount_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, maxShowCount_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, lastPassedPve_);
          size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(6, enable_);
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Compares the six fields in field-number order, stopping at the first mismatch.
        /// </summary>
        public override bool Equals(object obj) {
          global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings other = obj as global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings;
          if (other == null) return false;
          if (minRatingForSuccessShow_ != other.minRatingForSuccessShow_) return false;
          if (nextShowDelay_ != other.nextShowDelay_) return false;
          if (newVersionBattleCount_ != other.newVersionBattleCount_) return false;
          if (maxShowCount_ != other.maxShowCount_) return false;
          if (lastPassedPve_ != other.lastPassedPve_) return false;
          if (enable_ != other.enable_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer)
        {
          // All six fields are printed with presence true, matching how they are always written.
          PrintField("minRatingForSuccessShow", true, minRatingForSuccessShow_, writer);
          PrintField("nextShowDelay", true, nextShowDelay_, writer);
          PrintField("newVersionBattleCount", true, newVersionBattleCount_, writer);
          PrintField("maxShowCount", true, maxShowCount_, writer);
          PrintField("lastPassedPve", true, lastPassedPve_, writer);
          PrintField("enable", true, enable_, writer);
        }
      }
      
    }
    #endregion
    
  }
  
}
