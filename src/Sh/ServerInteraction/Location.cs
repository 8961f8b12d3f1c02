/*
 * Defines three immutable protocol-buffer lite messages, Location, Character and
 * PlayerExtendedInfo, each of which can be built from explicit values, parsed from an
 * ICodedInputStream, written with WriteTo, compared field by field and printed. Every field is
 * readonly and set only in a constructor. Optional scalars carry a separate presence flag, message
 * fields count as present when non-null, and repeated fields are written only when non-empty.
 * Parsing dispatches on each wire tag, whose value is the field number shifted left three bits
 * plus the wire type. WriteTo and CalcSerializedSize apply the same presence rules, so the
 * computed size matches the bytes written.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {

  /// <summary>
  /// Holds a location's state: six repeated message fields, two Resources messages, a
  /// HappinessEntry, three always-written ints and one optional int. Repeated fields are exposed as
  /// read-only collections, so a change means building a new Location rather than editing a list in
  /// place.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Location : pb::GeneratedMessageLite<Location> {
    /// <summary>
    /// Built once in the static constructor and returned by both DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly Location defaultInstance;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> rooms_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> units_;
    private readonly global::Sh.Settings.Resources resources_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.StoredItem> storedItems_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ObstacleEntry> obstacles_;
    private readonly int departedUnitsCount_;
    private readonly int experience_;
    /// <summary>
    /// Presence flag for lastRewardedLevel_. Equals, WriteTo, CalcSerializedSize and PrintTo test
    /// this flag rather than the value itself.
    /// </summary>
    private readonly bool hasLastRewardedLevel;
    private readonly global::Sh.ServerInteraction.HappinessEntry happiness_;
    private readonly int workersCount_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.AnimalEntry> animals_;
    private readonly global::Sh.Settings.Resources safeDeposit_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.AutoClickerEntry> autoClickers_;
    /// <summary>
    /// The initializer runs in the private and deserializing constructors, so a parsed message
    /// without tag 64 reports LastRewardedLevel 1 while HasLastRewardedLevel stays false.
    /// </summary>
    private readonly int lastRewardedLevel_ = 1;

    /// <summary>
    /// Gives every repeated field the cached empty collection, so the public constructor starts
    /// from non-null lists before it overwrites the ones it was given.
    /// </summary>
    private Location() {
      rooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
      units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      storedItems_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StoredItem>();
      obstacles_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ObstacleEntry>();
      animals_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AnimalEntry>();
      autoClickers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AutoClickerEntry>();
    }

    /// <summary>
    /// Builds a message from explicit values. A null list becomes the cached empty collection,
    /// while a non-null list is wrapped by ReadOnlyCollection, not copied, so later changes to the
    /// caller's list show through this message.
    /// </summary>
    public Location(global::Sh.Settings.Resources _resources, int _departedUnitsCount, int _experience, int _workersCount, scg::IList<global::Sh.ServerInteraction.RoomEntry> _rooms, scg::IList<global::Sh.ServerInteraction.UnitEntry> _units, scg::IList<global::Sh.ServerInteraction.StoredItem> _storedItems, scg::IList<global::Sh.ServerInteraction.ObstacleEntry> _obstacles, int? _lastRewardedLevel, global::Sh.ServerInteraction.HappinessEntry _happiness, scg::IList<global::Sh.ServerInteraction.AnimalEntry> _animals, global::Sh.Settings.Resources _safeDeposit, scg::IList<global::Sh.ServerInteraction.AutoClickerEntry> _autoClickers) :
        this() {
      if (_rooms != null) {
        rooms_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry>(_rooms);
      } else {
        rooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
      }
      if (_units != null) {
        units_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry>(_units);
      } else {
        units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      }
      resources_ = _resources;
      if (_storedItems != null) {
        storedItems_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.StoredItem>(_storedItems);
      } else {
        storedItems_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StoredItem>();
      }
      if (_obstacles != null) {
        obstacles_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ObstacleEntry>(_obstacles);
      } else {
        obstacles_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ObstacleEntry>();
      }
      departedUnitsCount_ = _departedUnitsCount;
      experience_ = _experience;
      // Only a supplied level sets the presence flag. Passing null leaves the initializer's 1 in
      // place with the flag false, so field 8 is neither written nor counted in the size.
      if (_lastRewardedLevel.HasValue) {
        lastRewardedLevel_ = _lastRewardedLevel.Value;
        hasLastRewardedLevel = true;
      }
      happiness_ = _happiness;
      workersCount_ = _workersCount;
      if (_animals != null) {
        animals_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.AnimalEntry>(_animals);
      } else {
        animals_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AnimalEntry>();
      }
      safeDeposit_ = _safeDeposit;
      if (_autoClickers != null) {
        autoClickers_ = new sco::ReadOnlyCollection<global::Sh.ServerInteraction.AutoClickerEntry>(_autoClickers);
      } else {
        autoClickers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AutoClickerEntry>();
      }
    }

    /// <summary>
    /// Reads tags until ReadTag reports no more input. Fields may arrive in any order, and each
    /// case assigns its field, so a later occurrence of the same tag replaces what an earlier one
    /// stored.
    /// </summary>
    public Location(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never valid on the wire, so parsing stops with an exception.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            // An end-group tag ends this message at once; any other unrecognised tag is handed to
            // ParseUnknownField.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          // Tag 10 is field 1 with wire type 2 (length-delimited): 1 << 3 | 2 = 10. The other
          // message cases follow the same rule; for example 106 = 13 << 3 | 2 for autoClickers.
          case 10:
            rooms_ = input.ReadMessageArray<global::Sh.ServerInteraction.RoomEntry>(tag, global::Sh.ServerInteraction.RoomEntry.DefaultInstance, extensionRegistry);
            break;
          case 18:
            units_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEntry>(tag, global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
            break;
          case 26:
            resources_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          case 34:
            storedItems_ = input.ReadMessageArray<global::Sh.ServerInteraction.StoredItem>(tag, global::Sh.ServerInteraction.StoredItem.DefaultInstance, extensionRegistry);
            break;
          case 42:
            obstacles_ = input.ReadMessageArray<global::Sh.ServerInteraction.ObstacleEntry>(tag, global::Sh.ServerInteraction.ObstacleEntry.DefaultInstance, extensionRegistry);
            break;
          // Tag 48 is field 6 with wire type 0 (varint): 6 << 3 | 0 = 48. Tags 56, 64 and 80
          // decode the same way to fields 7, 8 and 10.
          case 48:
            input.ReadInt32(out departedUnitsCount_);
            break;
          case 56:
            input.ReadInt32(out experience_);
            break;
          // The bool returned by ReadInt32 becomes the presence flag, so HasLastRewardedLevel is
          // set only when field 8 was actually read.
          case 64:
            hasLastRewardedLevel = input.ReadInt32(out lastRewardedLevel_);
            break;
          case 74:
            happiness_ = input.ReadMessage<global::Sh.ServerInteraction.HappinessEntry>(global::Sh.ServerInteraction.HappinessEntry.DefaultInstance, extensionRegistry);
            break;
          case 80:
            input.ReadInt32(out workersCount_);
            break;
          case 90:
            animals_ = input.ReadMessageArray<global::Sh.ServerInteraction.AnimalEntry>(tag, global::Sh.ServerInteraction.AnimalEntry.DefaultInstance, extensionRegistry);
            break;
          case 98:
            safeDeposit_ = input.ReadMessage<global::Sh.Settings.Resources>(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          case 106:
            autoClickers_ = input.ReadMessageArray<global::Sh.ServerInteraction.AutoClickerEntry>(tag, global::Sh.ServerInteraction.AutoClickerEntry.DefaultInstance, extensionRegistry);
            break;
        }
      }
      // This constructor does not chain to the private one, so a repeated field whose tag never
      // appeared is still null here and is given the cached empty collection.
      if (rooms_ == null) {
        rooms_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.RoomEntry>();
      }
      if (units_ == null) {
        units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      }
      if (storedItems_ == null) {
        storedItems_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StoredItem>();
      }
      if (obstacles_ == null) {
        obstacles_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ObstacleEntry>();
      }
      if (animals_ == null) {
        animals_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AnimalEntry>();
      }
      if (autoClickers_ == null) {
        autoClickers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.AutoClickerEntry>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Builds the shared empty instance with all lists empty, resources, happiness and safeDeposit
    /// null, and the counts at 0. lastRewardedLevel is passed as 1, which also sets
    /// HasLastRewardedLevel, so even the default instance writes field 8.
    /// </summary>
    static Location() {
      defaultInstance = new Location(null, 0, 0, 0, null, null, null, null, 1, null, null, null, null);
      // Reading the Descriptor property runs the static initializer of the Proto.Location type
      // before these messages are used; the comparison result is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
    }

    /// <summary>
    /// Parsing entry point reached through an existing instance, so a prototype such as
    /// DefaultInstance can produce a fresh Location from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.Location(input, extensionRegistry);
    }

    public static Location DefaultInstance {
      get { return defaultInstance; }
    }

    public override Location DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// True when the rooms collection has no elements. Like the other NullOrEmpty properties, it
    /// checks only Count.
    /// </summary>
    public bool RoomsNullOrEmpty {
      get { return rooms_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.RoomEntry> RoomsList {
      get { return rooms_; }
    }

    public bool UnitsNullOrEmpty {
      get { return units_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> UnitsList {
      get { return units_; }
    }

    public global::Sh.Settings.Resources Resources {
      get { return resources_; }
    }

    public bool StoredItemsNullOrEmpty {
      get { return storedItems_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.StoredItem> StoredItemsList {
      get { return storedItems_; }
    }

    public bool ObstaclesNullOrEmpty {
      get { return obstacles_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ObstacleEntry> ObstaclesList {
      get { return obstacles_; }
    }

    public int DepartedUnitsCount {
      get { return departedUnitsCount_; }
    }

    public int Experience {
      get { return experience_; }
    }

    public bool HasLastRewardedLevel {
      get { return hasLastRewardedLevel; }
    }
    public int LastRewardedLevel {
      get { return lastRewardedLevel_; }
    }

    /// <summary>
    /// For message fields, presence means non-null. The optional int field uses a separate flag
    /// instead.
    /// </summary>
    public bool HasHappiness {
      get { return happiness_ != null; }
    }
    public global::Sh.ServerInteraction.HappinessEntry Happiness {
      get { return happiness_; }
    }

    public int WorkersCount {
      get { return workersCount_; }
    }

    public bool AnimalsNullOrEmpty {
      get { return animals_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.AnimalEntry> AnimalsList {
      get { return animals_; }
    }

    public bool HasSafeDeposit {
      get { return safeDeposit_ != null; }
    }
    public global::Sh.Settings.Resources SafeDeposit {
      get { return safeDeposit_; }
    }

    public bool AutoClickersNullOrEmpty {
      get { return autoClickers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.AutoClickerEntry> AutoClickersList {
      get { return autoClickers_; }
    }

    /// <summary>
    /// Writes fields in ascending field-number order. Empty collections and null messages are left
    /// out, but departedUnitsCount, experience and workersCount are written even when 0, so every
    /// Location carries fields 6, 7 and 10.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (rooms_ != null && rooms_.Count > 0) {
        output.WriteMessageArray(1, rooms_);
      }
      if (units_ != null && units_.Count > 0) {
        output.WriteMessageArray(2, units_);
      }
      if (resources_ != null) {
        output.WriteMessage(3, resources_);
      }
      if (storedItems_ != null && storedItems_.Count > 0) {
        output.WriteMessageArray(4, storedItems_);
      }
      if (obstacles_ != null && obstacles_.Count > 0) {
        output.WriteMessageArray(5, obstacles_);
      }
      output.WriteInt32(6, departedUnitsCount_);
      output.WriteInt32(7, experience_);
      if (hasLastRewardedLevel) {
        output.WriteInt32(8, lastRewardedLevel_);
      }
      if (happiness_ != null) {
        output.WriteMessage(9, happiness_);
      }
      output.WriteInt32(10, workersCount_);
      if (animals_ != null && animals_.Count > 0) {
        output.WriteMessageArray(11, animals_);
      }
      if (safeDeposit_ != null) {
        output.WriteMessage(12, safeDeposit_);
      }
      if (autoClickers_ != null && autoClickers_.Count > 0) {
        output.WriteMessageArray(13, autoClickers_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums the tagged size of every field under the same presence rules as WriteTo. An empty
    /// collection adds nothing because its loop runs zero times, which matches WriteTo skipping it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (rooms_ != null) {
        foreach (global::Sh.ServerInteraction.RoomEntry element in rooms_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (units_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEntry element in units_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (resources_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, resources_);
      }
      if (storedItems_ != null) {
        foreach (global::Sh.ServerInteraction.StoredItem element in storedItems_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (obstacles_ != null) {
        foreach (global::Sh.ServerInteraction.ObstacleEntry element in obstacles_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      // Fields 6, 7 and 10 are always counted, matching their unconditional writes. A value of 0
      // costs two bytes, one for tag 48 and one for the varint, while a negative int32
      // sign-extends to a ten-byte varint.
      size += pb::CodedOutputStream.ComputeInt32Size(6, departedUnitsCount_);
      size += pb::CodedOutputStream.ComputeInt32Size(7, experience_);
      if (hasLastRewardedLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, lastRewardedLevel_);
      }
      if (happiness_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(9, happiness_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(10, workersCount_);
      if (animals_ != null) {
        foreach (global::Sh.ServerInteraction.AnimalEntry element in animals_) {
          size += pb::CodedOutputStream.ComputeMessageSize(11, element);
        }
      }
      if (safeDeposit_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(12, safeDeposit_);
      }
      if (autoClickers_ != null) {
        foreach (global::Sh.ServerInteraction.AutoClickerEntry element in autoClickers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(13, element);
        }
      }
      return size;
    }

    /// <summary>
    /// Every Location hashes to 0. This agrees with Equals, and hash-based collections then depend
    /// on Equals alone to tell instances apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field and returns false at the first difference. For each collection, a
    /// shared reference skips the element loop; otherwise the counts must match and elements are
    /// compared pairwise in order, so the same rooms in a different order are unequal.
    /// </summary>
    public override bool Equals(object obj) {
      Location other = obj as Location;
      if (other == null)
        return false;
      if (rooms_ != other.rooms_) {
        if (rooms_.Count != other.rooms_.Count) return false;
        for (int ix = 0; ix < rooms_.Count; ix++) {
          if (!rooms_[ix].Equals(other.rooms_[ix])) return false;
        }
      }
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) return false;
        for (int ix = 0; ix < units_.Count; ix++) {
          if (!units_[ix].Equals(other.units_[ix])) return false;
        }
      }
      // A null on this side matches only a null on the other. When this side is non-null, the
      // result is left to Resources.Equals; safeDeposit and happiness follow the same pattern.
      if ((resources_ == null && other.resources_ != null) || (resources_ != null && !resources_.Equals(other.resources_))) return false;
      if (storedItems_ != other.storedItems_) {
        if (storedItems_.Count != other.storedItems_.Count) return false;
        for (int ix = 0; ix < storedItems_.Count; ix++) {
          if (!storedItems_[ix].Equals(other.storedItems_[ix])) return false;
        }
      }
      if (obstacles_ != other.obstacles_) {
        if (obstacles_.Count != other.obstacles_.Count) return false;
        for (int ix = 0; ix < obstacles_.Count; ix++) {
          if (!obstacles_[ix].Equals(other.obstacles_[ix])) return false;
        }
      }
      if (!departedUnitsCount_.Equals(other.departedUnitsCount_)) return false;
      if (!experience_.Equals(other.experience_)) return false;
      // The presence flags must agree, and the values are compared only when both are present. Two
      // instances without field 8 are therefore equal whatever lastRewardedLevel_ holds.
      if (hasLastRewardedLevel != other.hasLastRewardedLevel || (hasLastRewardedLevel && !lastRewardedLevel_.Equals(other.lastRewardedLevel_))) return false;
      if ((happiness_ == null && other.happiness_ != null) || (happiness_ != null && !happiness_.Equals(other.happiness_))) return false;
      if (!workersCount_.Equals(other.workersCount_)) return false;
      if (animals_ != other.animals_) {
        if (animals_.Count != other.animals_.Count) return false;
        for (int ix = 0; ix < animals_.Count; ix++) {
          if (!animals_[ix].Equals(other.animals_[ix])) return false;
        }
      }
      if ((safeDeposit_ == null && other.safeDeposit_ != null) || (safeDeposit_ != null && !safeDeposit_.Equals(other.safeDeposit_))) return false;
      if (autoClickers_ != other.autoClickers_) {
        if (autoClickers_.Count != other.autoClickers_.Count) return false;
        for (int ix = 0; ix < autoClickers_.Count; ix++) {
          if (!autoClickers_[ix].Equals(other.autoClickers_[ix])) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Prints each field by name. The boolean argument marks presence: true for the always-written
    /// ints, and the flag or a non-null test for optional fields. Collections use the overload
    /// without a flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("rooms", rooms_, writer);
      PrintField("units", units_, writer);
      PrintField("resources", true, resources_, writer);
      PrintField("storedItems", storedItems_, writer);
      PrintField("obstacles", obstacles_, writer);
      PrintField("departedUnitsCount", true, departedUnitsCount_, writer);
      PrintField("experience", true, experience_, writer);
      PrintField("lastRewardedLevel", hasLastRewardedLevel, lastRewardedLevel_, writer);
      PrintField("happiness", happiness_ != null, happiness_, writer);
      PrintField("workersCount", true, workersCount_, writer);
      PrintField("animals", animals_, writer);
      PrintField("safeDeposit", safeDeposit_ != null, safeDeposit_, writer);
      PrintField("autoClickers", autoClickers_, writer);
    }
  }

  /// <summary>
  /// Holds a character summary: an id and a name that are always written, optional level, rating,
  /// throne and isOnline values with presence flags, and an optional ClanMember message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Character : pb::GeneratedMessageLite<Character> {
    private static readonly Character defaultInstance;
    private readonly int id_;
    private readonly string name_;
    private readonly bool hasLevel;
    private readonly int level_;
    private readonly bool hasRating;
    private readonly int rating_;
    private readonly bool hasThrone;
    private readonly int throne_;
    private readonly global::Sh.ServerInteraction.ClanMember clanMember_;
    private readonly bool hasIsOnline;
    private readonly bool isOnline_;

    /// <summary>
    /// Leaves every field at its type default; the public constructor chains to it.
    /// </summary>
    private Character() {
    }

    /// <summary>
    /// Each nullable argument that has a value sets both its field and its presence flag. A null
    /// leaves the field at 0 or false with the flag cleared, so that field is not written.
    /// </summary>
    public Character(int _id, string _name, int? _level, int? _rating, int? _throne, global::Sh.ServerInteraction.ClanMember _clanMember, bool? _isOnline) :
        this() {
      id_ = _id;
      name_ = _name;
      if (_level.HasValue) {
        level_ = _level.Value;
        hasLevel = true;
      }
      if (_rating.HasValue) {
        rating_ = _rating.Value;
        hasRating = true;
      }
      if (_throne.HasValue) {
        throne_ = _throne.Value;
        hasThrone = true;
      }
      clanMember_ = _clanMember;
      if (_isOnline.HasValue) {
        isOnline_ = _isOnline.Value;
        hasIsOnline = true;
      }
    }

    /// <summary>
    /// Uses the same parse loop as Location: tag 8 is field 1 as a varint, tag 18 is field 2
    /// length-delimited, and so on up to tag 56, which is field 7 as a varint bool.
    /// </summary>
    public Character(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 8:
            input.ReadInt32(out id_);
            break;
          case 18:
            input.ReadString(out name_);
            break;
          // Each optional read stores its returned bool as the field's presence flag.
          case 24:
            hasLevel = input.ReadInt32(out level_);
            break;
          case 32:
            hasRating = input.ReadInt32(out rating_);
            break;
          case 40:
            hasThrone = input.ReadInt32(out throne_);
            break;
          case 50:
            clanMember_ = input.ReadMessage<global::Sh.ServerInteraction.ClanMember>(global::Sh.ServerInteraction.ClanMember.DefaultInstance, extensionRegistry);
            break;
          case 56:
            hasIsOnline = input.ReadBool(out isOnline_);
            break;
        }
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The default character has id 0, a null name and no clan member. Level, rating and throne are
    /// 0 and isOnline is false, yet all four are marked present because non-null nullables are
    /// passed.
    /// </summary>
    static Character() {
      defaultInstance = new Character(0, null, 0, 0, 0, null, false);
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.Character(input, extensionRegistry);
    }

    public static Character DefaultInstance {
      get { return defaultInstance; }
    }

    public override Character DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int Id {
      get { return id_; }
    }

    public string Name {
      get { return name_; }
    }

    public bool HasLevel {
      get { return hasLevel; }
    }
    public int Level {
      get { return level_; }
    }

    public bool HasRating {
      get { return hasRating; }
    }
    public int Rating {
      get { return rating_; }
    }

    public bool HasThrone {
      get { return hasThrone; }
    }
    public int Throne {
      get { return throne_; }
    }

    public bool HasClanMember {
      get { return clanMember_ != null; }
    }
    public global::Sh.ServerInteraction.ClanMember ClanMember {
      get { return clanMember_; }
    }

    public bool HasIsOnline {
      get { return hasIsOnline; }
    }
    public bool IsOnline {
      get { return isOnline_; }
    }

    /// <summary>
    /// Id and name are always written. The optional fields appear only when their flag is set or,
    /// for clanMember, when it is non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, name_);
      if (hasLevel) {
        output.WriteInt32(3, level_);
      }
      if (hasRating) {
        output.WriteInt32(4, rating_);
      }
      if (hasThrone) {
        output.WriteInt32(5, throne_);
      }
      if (clanMember_ != null) {
        output.WriteMessage(6, clanMember_);
      }
      if (hasIsOnline) {
        output.WriteBool(7, isOnline_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Mirrors WriteTo field for field, so SerializedSize reports the number of bytes WriteTo
    /// produces.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, name_);
      if (hasLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, level_);
      }
      if (hasRating) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, rating_);
      }
      if (hasThrone) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, throne_);
      }
      if (clanMember_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(6, clanMember_);
      }
      if (hasIsOnline) {
        size += pb::CodedOutputStream.ComputeBoolSize(7, isOnline_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// name_ is compared with the string operator, which compares by value and treats two nulls as
    /// equal.
    /// </summary>
    public override bool Equals(object obj) {
      Character other = obj as Character;
      if (other == null)
        return false;
      if (!id_.Equals(other.id_)) return false;
      if (name_ != other.name_) return false;
      // Optional values count only when present, so two characters without a level are equal even
      // if their level_ values differ.
      if (hasLevel != other.hasLevel || (hasLevel && !level_.Equals(other.level_))) return false;
      if (hasRating != other.hasRating || (hasRating && !rating_.Equals(other.rating_))) return false;
      if (hasThrone != other.hasThrone || (hasThrone && !throne_.Equals(other.throne_))) return false;
      if ((clanMember_ == null && other.clanMember_ != null) || (clanMember_ != null && !clanMember_.Equals(other.clanMember_))) return false;
      if (hasIsOnline != other.hasIsOnline || (hasIsOnline && !isOnline_.Equals(other.isOnline_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("name", true, name_, writer);
      PrintField("level", hasLevel, level_, writer);
      PrintField("rating", hasRating, rating_, writer);
      PrintField("throne", hasThrone, throne_, writer);
      PrintField("clanMember", clanMember_ != null, clanMember_, writer);
      PrintField("isOnline", hasIsOnline, isOnline_, writer);
    }
  }

  /// <summary>
  /// Carries a player's creation time, which is always written, and an optional isPvpParticipant
  /// flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PlayerExtendedInfo : pb::GeneratedMessageLite<PlayerExtendedInfo> {
    private static readonly PlayerExtendedInfo defaultInstance;
    private readonly int createTime_;
    private readonly bool hasIsPvpParticipant;
    private readonly bool isPvpParticipant_;

    private PlayerExtendedInfo() {
    }

    /// <summary>
    /// Passing null for isPvpParticipant leaves it false and absent, so WriteTo omits field 2 and
    /// Equals ignores its value.
    /// </summary>
    public PlayerExtendedInfo(int _createTime, bool? _isPvpParticipant) :
        this() {
      createTime_ = _createTime;
      if (_isPvpParticipant.HasValue) {
        isPvpParticipant_ = _isPvpParticipant.Value;
        hasIsPvpParticipant = true;
      }
    }

    public PlayerExtendedInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          // Tag 8 is field 1 as a varint and tag 16 is field 2 as a varint bool; any other tag
          // goes to ParseUnknownField.
          case 8:
            input.ReadInt32(out createTime_);
            break;
          case 16:
            hasIsPvpParticipant = input.ReadBool(out isPvpParticipant_);
            break;
        }
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The default instance passes false rather than null, so it reports HasIsPvpParticipant as
    /// true and writes field 2.
    /// </summary>
    static PlayerExtendedInfo() {
      defaultInstance = new PlayerExtendedInfo(0, false);
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Location.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.ServerInteraction.PlayerExtendedInfo(input, extensionRegistry);
    }

    public static PlayerExtendedInfo DefaultInstance {
      get { return defaultInstance; }
    }

    public override PlayerExtendedInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int CreateTime {
      get { return createTime_; }
    }

    public bool HasIsPvpParticipant {
      get { return hasIsPvpParticipant; }
    }
    public bool IsPvpParticipant {
      get { return isPvpParticipant_; }
    }

    /// <summary>
    /// Field 1 is written unconditionally, so even a createTime of 0 costs two bytes: the tag byte
    /// 8 and a one-byte varint.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, createTime_);
      if (hasIsPvpParticipant) {
        output.WriteBool(2, isPvpParticipant_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, createTime_);
      if (hasIsPvpParticipant) {
        size += pb::CodedOutputStream.ComputeBoolSize(2, isPvpParticipant_);
      }
      return size;
    }

    /// <summary>
    /// Returns the constant 0, which is consistent with Equals for any pair of instances.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      PlayerExtendedInfo other = obj as PlayerExtendedInfo;
      if (other == null)
        return false;
      if (!createTime_.Equals(other.createTime_)) return false;
      if (hasIsPvpParticipant != other.hasIsPvpParticipant || (hasIsPvpParticipant && !isPvpParticipant_.Equals(other.isPvpParticipant_))) return false;
      return true;
    }

    /// <summary>
    /// createTime is always marked present; isPvpParticipant is printed only when its flag is set.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("createTime", true, createTime_, writer);
      PrintField("isPvpParticipant", hasIsPvpParticipant, isPvpParticipant_, writer);
    }
  }
}
