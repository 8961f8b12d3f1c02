  /*
   * Holds one immutable item record as a protocol buffer message with fifteen fields: an id, an
   * optional nested obtain-rules message, an optional group id and flag type, ten name strings,
   * and a list of interaction enums. Instances come from the value constructor or from the stream
   * constructor, which decodes each tag into a readonly field. Presence of the two optional
   * scalars is tracked by separate bool flags, and presence of the nested message by a null test.
   * WriteTo, CalcSerializedSize, Equals and PrintTo all apply those same presence tests. The id
   * and the ten strings are written every time.
   */
  using Google.ProtocolBuffers;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Text;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CustomizeCastleItemInfo : Google.ProtocolBuffers.GeneratedMessageLite<CustomizeCastleItemInfo> {
    /// <summary>
    /// Shared empty instance with every optional field absent.
    /// </summary>
    private static readonly CustomizeCastleItemInfo defaultInstance = new CustomizeCastleItemInfo(0, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

    private readonly int id_;
    private readonly global::Sh.Settings.CustomizeCastleItemObtainRules obtainRules_;
    /// <summary>
    /// True only when a group id was supplied or read, since groupId_ alone cannot tell an absent
    /// value from 0.
    /// </summary>
    private readonly bool hasGroupId;
    private readonly int groupId_;
    /// <summary>
    /// True only when a flag type was supplied or successfully read, since flagType_ keeps its
    /// default when absent.
    /// </summary>
    private readonly bool hasFlagType;
    private readonly global::Sh.Settings.CustomizeFlagType flagType_;
    private readonly string iconName_;
    private readonly string meshName_;
    private readonly string textureName_;
    private readonly string prefabName_;
    private readonly string battlePrefabName_;
    private readonly string mainSound_;
    private readonly string skySound_;
    private readonly string waterfallSound_;
    private readonly string backgroundSound_;
    private readonly string badgeIcon_;
    /// <summary>
    /// The value constructor and the normal end of parsing put a cached empty collection here when
    /// no list arrives. Later members read Count without a null test.
    /// </summary>
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.CustomizeInteraction> interactions_;

    private CustomizeCastleItemInfo() {
      interactions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CustomizeInteraction>();
    }

    /// <summary>
    /// Nullable parameters carry presence: null leaves the matching flag false and the field at its
    /// default. For example, _groupId = null gives HasGroupId false and GroupId 0.
    /// </summary>
    public CustomizeCastleItemInfo(int _id, global::Sh.Settings.CustomizeCastleItemObtainRules _obtainRules, int? _groupId, global::Sh.Settings.CustomizeFlagType? _flagType, string _iconName, string _meshName, string _textureName, string _prefabName, string _battlePrefabName, string _mainSound, string _skySound, string _waterfallSound, string _backgroundSound, string _badgeIcon, IList<global::Sh.Settings.CustomizeInteraction> _interactions) {
      this.id_ = _id;
      this.obtainRules_ = _obtainRules;
      if (_groupId.HasValue) {
        this.groupId_ = _groupId.Value;
        hasGroupId=true;
      }
      if (_flagType.HasValue) {
        this.flagType_ = _flagType.Value;
        hasFlagType=true;
      }
      this.iconName_ = _iconName;
      this.meshName_ = _meshName;
      this.textureName_ = _textureName;
      this.prefabName_ = _prefabName;
      this.battlePrefabName_ = _battlePrefabName;
      this.mainSound_ = _mainSound;
      this.skySound_ = _skySound;
      this.waterfallSound_ = _waterfallSound;
      this.backgroundSound_ = _backgroundSound;
      this.badgeIcon_ = _badgeIcon;
      // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes to
      // that list show through. A null list falls back to the cached empty collection.
      this.interactions_ = _interactions != null ? new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.CustomizeInteraction>(_interactions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CustomizeInteraction>();
    }

    public CustomizeCastleItemInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {
      
      
      uint tag;
      
      // Tags follow (field << 3) | wire type: 24 is field 3 as a varint, 42 is field 5
      // length-delimited, and so on up to 120 and 122 for field 15.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 cannot encode a field, because field numbers start at 1.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is embedded as a group.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Unknown tags go to the base class instead of failing the parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
                    case 8:
                    {
                        // Out arguments into readonly fields are allowed only inside a
                        // constructor. A repeated tag overwrites the earlier value.
                        input.ReadInt32(out id_);
                        break;
                    }
                    case 18:
                    {
                        // The nested message is read with its default instance as the type
                        // template. A second field-2 tag replaces the earlier reference.
                        obtainRules_ = input.ReadMessage<global::Sh.Settings.CustomizeCastleItemObtainRules>(global::Sh.Settings.CustomizeCastleItemObtainRules.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 24:
                    {
                        // HasGroupId takes ReadInt32's boolean result rather than being set to
                        // true outright.
                        hasGroupId = input.ReadInt32(out groupId_);
                        break;
                    }
                    case 32:
                    {
                        // The flag becomes true only when ReadEnum returns true. Otherwise
                        // flagType_ and hasFlagType stay as they were.
                        if (input.ReadEnum<global::Sh.Settings.CustomizeFlagType>(ref flagType_)) {
                            hasFlagType = true;
                        }
                        break;
                    }
                    case 42:
                    {
                        input.ReadString(out iconName_);
                        break;
                    }
                    case 50:
                    {
                        input.ReadString(out meshName_);
                        break;
                    }
                    case 58:
                    {
                        input.ReadString(out textureName_);
                        break;
                    }
                    case 66:
                    {
                        input.ReadString(out prefabName_);
                        break;
                    }
                    case 74:
                    {
                        input.ReadString(out battlePrefabName_);
                        break;
                    }
                    case 82:
                    {
                        input.ReadString(out mainSound_);
                        break;
                    }
                    case 90:
                    {
                        input.ReadString(out skySound_);
                        break;
                    }
                    case 98:
                    {
                        input.ReadString(out waterfallSound_);
                        break;
                    }
                    case 106:
                    {
                        input.ReadString(out backgroundSound_);
                        break;
                    }
                    case 114:
                    {
                        input.ReadString(out badgeIcon_);
                        break;
                    }
                    case 120:
                    // Field 15 arrives either as single varints (tag 120, wire type 0) or as a
                    // packed length-delimited block (tag 122, wire type 2). Both go through
                    // ReadEnumArray, and its result replaces interactions_.
                    case 122: {
                        interactions_ = input.ReadEnumArray<global::Sh.Settings.CustomizeInteraction>(tag);
                        break;
                    }
                }
            }

        // If field 15 never appeared, the field is still null here, so the cached empty collection
        // takes its place.
        if (interactions_ == null) {
          interactions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.CustomizeInteraction>();
        }
      
      // Confirms that the last tag read was zero before the message is treated as complete.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading CustomizeCastle.Descriptor makes that class's static initialization run before this
    /// type is used.
    /// </summary>
    static CustomizeCastleItemInfo() {
      object.ReferenceEquals(global::Sh.Settings.CustomizeCastle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
    {
      // Parses a fresh instance through the stream constructor.
      return new CustomizeCastleItemInfo(input, extensionRegistry);
    }
    
    public static CustomizeCastleItemInfo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CustomizeCastleItemInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    public int Id {
      get { return id_; }
    }

    /// <summary>
    /// Presence here is the reference being non-null; no separate flag is kept.
    /// </summary>
    public bool HasObtainRules {
      get { return obtainRules_ != null; }
    }
    public global::Sh.Settings.CustomizeCastleItemObtainRules ObtainRules {
      get { return obtainRules_; }
    }

    public bool HasGroupId {
      get { return hasGroupId; }
    }
    public int GroupId {
      get { return groupId_; }
    }

    public bool HasFlagType {
      get { return hasFlagType; }
    }
    public global::Sh.Settings.CustomizeFlagType FlagType {
      get { return flagType_; }
    }
    
    public string IconName {
      get { return iconName_; }
    }
    
    public string MeshName {
      get { return meshName_; }
    }
    
    public string TextureName {
      get { return textureName_; }
    }
    
    public string PrefabName {
      get { return prefabName_; }
    }
    
    public string BattlePrefabName {
      get { return battlePrefabName_; }
    }
    
    public string MainSound {
      get { return mainSound_; }
    }
    
    public string SkySound {
      get { return skySound_; }
    }
    
    public string WaterfallSound {
      get { return waterfallSound_; }
    }
    
    public string BackgroundSound {
      get { return backgroundSound_; }
    }
    
    public string BadgeIcon {
      get { return badgeIcon_; }
    }
    
    /// <summary>
    /// Tests Count alone and relies on interactions_ already holding a collection.
    /// </summary>
    public bool InteractionsNullOrEmpty {
      get { return (interactions_.Count == 0); }
    }
    public System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.CustomizeInteraction> InteractionsList {
      get { return interactions_; }
    }
    
    /// <summary>
    /// Fields go out in ascending number order. The optional ones use the same presence tests as
    /// CalcSerializedSize, so the measured size matches what is written.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (obtainRules_ != null) {
        output.WriteMessage(2, obtainRules_);
      }
      if (hasGroupId) {
        output.WriteInt32(3, groupId_);
      }
      if (hasFlagType) {
        output.WriteEnum(4, (int) flagType_, flagType_);
      }
      output.WriteString(5, iconName_);
      output.WriteString(6, meshName_);
      output.WriteString(7, textureName_);
      output.WriteString(8, prefabName_);
      output.WriteString(9, battlePrefabName_);
      output.WriteString(10, mainSound_);
      output.WriteString(11, skySound_);
      output.WriteString(12, waterfallSound_);
      output.WriteString(13, backgroundSound_);
      output.WriteString(14, badgeIcon_);
      // An empty list writes nothing for field 15, matching the zero that CalcSerializedSize adds
      // for it.
      if (interactions_.Count > 0) {
        output.WriteEnumArray(15, interactions_);
      }
    }
    
    public override int SerializedSize {
      get {return CalcSerializedSize();}
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (obtainRules_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, obtainRules_);
      }
      if (hasGroupId) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, groupId_);
      }
      if (hasFlagType) {
        size += pb::CodedOutputStream.ComputeEnumSize(4, (int) FlagType);
      }
      size += pb::CodedOutputStream.ComputeStringSize(5, iconName_);
      size += pb::CodedOutputStream.ComputeStringSize(6, meshName_);
      size += pb::CodedOutputStream.ComputeStringSize(7, textureName_);
      size += pb::CodedOutputStream.ComputeStringSize(8, prefabName_);
      size += pb::CodedOutputStream.ComputeStringSize(9, battlePrefabName_);
      size += pb::CodedOutputStream.ComputeStringSize(10, mainSound_);
      size += pb::CodedOutputStream.ComputeStringSize(11, skySound_);
      size += pb::CodedOutputStream.ComputeStringSize(12, waterfallSound_);
      size += pb::CodedOutputStream.ComputeStringSize(13, backgroundSound_);
      size += pb::CodedOutputStream.ComputeStringSize(14, badgeIcon_);
      {
        int dataSize = 0;
        // Counts each element as an untagged varint plus one tag byte, since 15 << 3 = 120 fits in
        // a single varint byte. For example, elements with enum values 1 and 3 give dataSize 2,
        // and size grows by 2 + 2 = 4.
        if (interactions_.Count > 0) {
          foreach (global::Sh.Settings.CustomizeInteraction element in interactions_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += 1 * interactions_.Count;
        }
      }
      return size;
    }


    
    /// <summary>
    /// Every instance returns 0, so equal instances always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CustomizeCastleItemInfo other = obj as CustomizeCastleItemInfo;
      if (other == null) {
        return false;
      }
      if(id_ != other.id_) return false;
      // Two null nested messages are equal. Otherwise this one must be non-null and its Equals
      // must accept the other, and that Equals returns false for null.
      if (!(obtainRules_ == null && other.obtainRules_ == null || (obtainRules_ != null && obtainRules_.Equals(other.obtainRules_)))) return false;
      // Values are compared only when both sides have the field, so two absent group ids are equal
      // whatever groupId_ holds.
      if(hasGroupId != other.hasGroupId || (hasGroupId && !groupId_.Equals(other.groupId_))) return false;
      if(hasFlagType != other.hasFlagType || (hasFlagType && !flagType_.Equals(other.flagType_))) return false;
      // String != compares contents, and two null strings count as equal.
      if(iconName_ != other.iconName_) return false;
      if(meshName_ != other.meshName_) return false;
      if(textureName_ != other.textureName_) return false;
      if(prefabName_ != other.prefabName_) return false;
      if(battlePrefabName_ != other.battlePrefabName_) return false;
      if(mainSound_ != other.mainSound_) return false;
      if(skySound_ != other.skySound_) return false;
      if(waterfallSound_ != other.waterfallSound_) return false;
      if(backgroundSound_ != other.backgroundSound_) return false;
      if(badgeIcon_ != other.badgeIcon_) return false;
      // The reference test skips the loop when both share one collection, such as the cached empty
      // one. Otherwise the counts and then each position must match, so order matters.
      if (interactions_ != other.interactions_) {
        if(interactions_.Count != other.interactions_.Count) return false;
        for(int ix=0; ix < interactions_.Count; ix++) {
          if(!interactions_[ix].Equals(other.interactions_[ix])) return false;
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      // Optional fields pass the same presence test that WriteTo uses.
      PrintField("obtainRules", obtainRules_ != null, obtainRules_, writer);
      PrintField("groupId", hasGroupId, groupId_, writer);
      PrintField("flagType", hasFlagType, flagType_, writer);
      PrintField("iconName", true, iconName_, writer);
      PrintField("meshName", true, meshName_, writer);
      PrintField("textureName", true, textureName_, writer);
      PrintField("prefabName", true, prefabName_, writer);
      PrintField("battlePrefabName", true, battlePrefabName_, writer);
      PrintField("mainSound", true, mainSound_, writer);
      PrintField("skySound", true, skySound_, writer);
      PrintField("waterfallSound", true, waterfallSound_, writer);
      PrintField("backgroundSound", true, backgroundSound_, writer);
      PrintField("badgeIcon", true, badgeIcon_, writer);
      PrintField("interactions", interactions_, writer);
    }
  }
  
}
