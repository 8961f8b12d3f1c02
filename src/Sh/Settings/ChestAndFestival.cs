/*
 * Defines Chest and Festival, two immutable settings messages in the protocol buffers lite format.
 * Each can be built from values or parsed from a coded stream. Parsing maps wire tags to fields
 * and hands unknown tags to ParseUnknownField, while WriteTo and CalcSerializedSize use the same
 * field numbers in the other direction. Equality compares every field in order. Chest also
 * resolves its icons through the game's sprite stores, and Festival has static helpers that show a
 * festival's restriction texts and collect rewards for active festivals.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {

  #region Messages

  /// <summary>
  /// Chest settings record; every field is readonly and set only in a constructor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Chest : pb::GeneratedMessageLite<Chest> {

    /// <summary>
    /// Shared instance with zero numbers and null strings, built in the static constructor. Because
    /// COMMON is passed, its HasRarity is true.
    /// </summary>
    private static readonly Chest defaultInstance;

    public static Chest DefaultInstance {
      get { return defaultInstance; }
    }

    public override Chest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int id_;
    public int Id {
      get { return id_; }
    }

    private readonly string name_;
    public string Name {
      get { return name_; }
    }

    private readonly string longDescription_;
    public string LongDescription {
      get { return longDescription_; }
    }

    private readonly string icon_;
    public string Icon {
      get { return icon_; }
    }

    private readonly int rewardPackId_;
    public int RewardPackId {
      get { return rewardPackId_; }
    }

    /// <summary>
    /// Records whether a rarity was given, so an absent rarity differs from an explicit enum value.
    /// </summary>
    private readonly bool hasRarity;
    private readonly global::Sh.Settings.Rarity rarity_;
    public bool HasRarity {
      get { return hasRarity; }
    }
    public global::Sh.Settings.Rarity Rarity {
      get { return rarity_; }
    }

    private readonly string prefab_;
    public string Prefab {
      get { return prefab_; }
    }

    private readonly string sound_;
    public string Sound {
      get { return sound_; }
    }

    private readonly string smallIcon_;
    public string SmallIcon {
      get { return smallIcon_; }
    }

    private Chest() {}

    /// <summary>
    /// A null _rarity leaves HasRarity false and Rarity at the enum's default value.
    /// </summary>
    public Chest(int _id, string _name, string _longDescription, string _icon, int _rewardPackId, global::System.Nullable<global::Sh.Settings.Rarity> _rarity, string _prefab, string _sound, string _smallIcon) {
      id_ = _id;
      name_ = _name;
      longDescription_ = _longDescription;
      icon_ = _icon;
      rewardPackId_ = _rewardPackId;
      if (_rarity != null) { rarity_ = _rarity.Value; hasRarity = true; }
      prefab_ = _prefab;
      sound_ = _sound;
      smallIcon_ = _smallIcon;
    }

    /// <summary>
    /// Reads the descriptor only so that its type's static initialization runs; the comparison
    /// result is discarded.
    /// </summary>
    static Chest() {
      defaultInstance = new Chest(0, null, null, null, 0, global::Sh.Settings.Rarity.COMMON, null, null, null);
      object.ReferenceEquals(global::Sh.Settings.Proto.Chest.Descriptor, null);
    }

    public UnityEngine.Sprite GetIcon() {
      return Main.Instance.ResourcesManager.Icons.Get(this.Icon);
    }

/// <summary>
/// Falls back to Icon when SmallIcon is null or empty, and looks the name up in the small reward
/// icon store instead of the store GetIcon uses.
/// </summary>
public UnityEngine.Sprite GetSmallIcon() {
var iconName = (!string.IsNullOrEmpty(SmallIcon)) ? this.SmallIcon : this.Icon;
return Main.Instance.SpriteStorages.SmallRewardIcons.GetSprite(iconName);
}

    /// <summary>
    /// Reads tags until the stream ends or an end-group tag arrives. Each tag is the field number
    /// times 8 plus the wire type, so 8 is field 1 as a varint, 18 is field 2 length-delimited, 42
    /// is field 5 and 98 is field 12.
    /// </summary>
    public Chest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Tag 0 is never valid in the wire format and is rejected.
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        switch (tag) {
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags not listed, such as those for fields 4, 8 or 11, go to the base class handler.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            input.ReadString(out name_);
            break;
          }
          case 26: {
            input.ReadString(out longDescription_);
            break;
          }
          case 42: {
            input.ReadString(out icon_);
            break;
          }
          case 48: {
            input.ReadInt32(out rewardPackId_);
            break;
          }
          case 56: {
            // HasRarity is set only when ReadEnum reports success.
            if(input.ReadEnum(ref rarity_)) {
              hasRarity = true;
            }
            break;
          }
          case 74: {
            input.ReadString(out prefab_);
            break;
          }
          case 82: {
            input.ReadString(out sound_);
            break;
          }
          case 98: {
            input.ReadString(out smallIcon_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Chest(input, extensionRegistry);
    }

    /// <summary>
    /// Compares field by field. Rarity is compared only when both sides have one, so two chests
    /// without rarity match whatever rarity_ holds.
    /// </summary>
    public override bool Equals(object obj) {
      Chest other = obj as Chest;
      if (other == null) {
        return false;
      }
      if(id_ != other.id_) return false;
      if(name_ != other.name_) return false;
      if(longDescription_ != other.longDescription_) return false;
      if(icon_ != other.icon_) return false;
      if(rewardPackId_ != other.rewardPackId_) return false;
      if(hasRarity != other.hasRarity || (hasRarity && !rarity_.Equals(other.rarity_))) return false;
      if(prefab_ != other.prefab_) return false;
      if(sound_ != other.sound_) return false;
      if(smallIcon_ != other.smallIcon_) return false;
      return true;
    }

    /// <summary>
    /// Constant hash: equal chests always share a hash, and hash-based collections fall back to
    /// Equals for every entry.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }


    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("name", true, name_, writer);
      PrintField("longDescription", true, longDescription_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("rewardPackId", true, rewardPackId_, writer);
      PrintField("rarity", hasRarity, rarity_, writer);
      PrintField("prefab", true, prefab_, writer);
      PrintField("sound", true, sound_, writer);
      PrintField("smallIcon", true, smallIcon_, writer);
    }
    /// <summary>
    /// Writes fields in field-number order; rarity only when present, every other field each time.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(2, name_);
      output.WriteString(3, longDescription_);
      output.WriteString(5, icon_);
      output.WriteInt32(6, rewardPackId_);
      if (hasRarity) {
        output.WriteEnum(7, (int) rarity_, rarity_);
      }
      output.WriteString(9, prefab_);
      output.WriteString(10, sound_);
      output.WriteString(12, smallIcon_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums each field's tag and value size. For example, id 150 takes 1 tag byte plus 2 varint
    /// bytes, 3 in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      size += pb::CodedOutputStream.ComputeStringSize(2, name_);
      size += pb::CodedOutputStream.ComputeStringSize(3, longDescription_);
      size += pb::CodedOutputStream.ComputeStringSize(5, icon_);
      size += pb::CodedOutputStream.ComputeInt32Size(6, rewardPackId_);
      if (hasRarity) {
        size += pb::CodedOutputStream.ComputeEnumSize(7, (int) Rarity);
      }
      size += pb::CodedOutputStream.ComputeStringSize(9, prefab_);
      size += pb::CodedOutputStream.ComputeStringSize(10, sound_);
      size += pb::CodedOutputStream.ComputeStringSize(12, smallIcon_);
      return size;
    }
  }

  /// <summary>
  /// Festival settings record: an id plus restriction and content lists, both held as read-only
  /// collections.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Festival : pb::GeneratedMessageLite<Festival> {

    private static readonly Festival defaultInstance;

    public static Festival DefaultInstance {
      get { return defaultInstance; }
    }

    public override Festival DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    private readonly int id_;
    public int Id {
      get { return id_; }
    }

    /// <summary>
    /// Never null once any constructor finishes, so RestrictionsNullOrEmpty only needs Count.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    public bool RestrictionsNullOrEmpty {
      get { return restrictions_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }

    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.FestivalContent> content_;
    public bool ContentNullOrEmpty {
      get { return content_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.FestivalContent> ContentList {
      get { return content_; }
    }

    private Festival() {
      restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      content_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FestivalContent>();
    }

    /// <summary>
    /// The lists are wrapped, not copied, so later changes to the caller's list show through; a
    /// null list becomes the cached empty collection.
    /// </summary>
    public Festival(int _id, scg::IList<global::Sh.Settings.Restriction> _restrictions, scg::IList<global::Sh.Settings.FestivalContent> _content) {
      id_ = _id;
      restrictions_ = _restrictions != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      content_ = _content != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.FestivalContent>(_content) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FestivalContent>();
    }

    /// <summary>
    /// Same descriptor access as in Chest, done for its initialization side effect.
    /// </summary>
    static Festival() {
      defaultInstance = new Festival(0, null, null);
      object.ReferenceEquals(global::Sh.Settings.Proto.Festival.Descriptor, null);
    }

    /// <summary>
    /// Looks up the festival by id and shows its restriction descriptions in a message, each
    /// followed by a line break. A missing festival or an empty description list only logs an
    /// error.
    /// </summary>
    public static void ShowRestrictionedText(int festivalId) {
      var festival = DataHelper.Festivals.GetFestival(festivalId);
      if (festival == null) {
        Sh.Utils.Log.Logger.Error("Festival.ShowRestrictionedText no festival found");
        return;
      }

      var restrictions = new Sh.Restrictions.RestrictionsCollection(festival.RestrictionsList);
      var descriptions = restrictions.GetAllDescriptions();
      if (descriptions.Count == 0) {
        Sh.Utils.Log.Logger.Error("Festival.ShowRestrictionedText no descriptions");
        return;
      }

      var descriptionBuilder = new System.Text.StringBuilder();
      foreach (var description in descriptions) {
        descriptionBuilder.Append(description);
        descriptionBuilder.AppendLine();
      }

      Main.Instance.GuiManager.ShowMessage(descriptionBuilder.ToString());
    }

    /// <summary>
    /// Appends, in order, the rewards of each entry whose festival is active in the session and
    /// skips the rest. targetRewards is changed in place and duplicates are kept.
    /// </summary>
    public static void AddFestivalRewardsToListIfNeeded(System.Collections.Generic.List<Reward> targetRewards,
                       System.Collections.ObjectModel.ReadOnlyCollection<Sh.ServerInteraction.FestivalRewards> festivalRewardsList) {
      foreach (var festivalRewards in festivalRewardsList) {
        if (!Main.Instance.Session.Festival.HasActiveFestival(festivalRewards.FestivalId)) continue;
        targetRewards.AddRange(festivalRewards.RewardsList);
      }
    }

    public Festival(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        switch (tag) {
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out id_);
            break;
          }
          case 18: {
            // Tag 18 is field 2 length-delimited and tag 26 is field 3; the value read replaces
            // the current list.
            restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            content_ = input.ReadMessageArray<global::Sh.Settings.FestivalContent>(tag, global::Sh.Settings.FestivalContent.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Fields absent from the stream get the shared empty collection, which keeps the non-null
      // rule for the parsing constructor too.
      if (restrictions_ == null) {
        restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      if (content_ == null) {
        content_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FestivalContent>();
      }

      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Festival(input, extensionRegistry);
    }

    /// <summary>
    /// Lists are compared element by element in order, so the same restrictions in a different
    /// order make two festivals unequal.
    /// </summary>
    public override bool Equals(object obj) {
      Festival other = obj as Festival;
      if (other == null) {
        return false;
      }
      if(id_ != other.id_) return false;
      if(restrictions_.Count != other.restrictions_.Count) return false;
      else for(int i = 0; i < restrictions_.Count; i++) {
        if(!restrictions_[i].Equals(other.restrictions_[i])) return false;
      }
      if(content_.Count != other.content_.Count) return false;
      else for(int i = 0; i < content_.Count; i++) {
        if(!content_[i].Equals(other.content_[i])) return false;
      }
      return true;
    }

    public override int GetHashCode() {
      return 0;
    }


    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("restrictions", restrictions_, writer);
      PrintField("content", content_, writer);
    }
    /// <summary>
    /// Repeated fields are written only when non-empty. An empty list produces no bytes and reads
    /// back as the empty collection.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(2, restrictions_);
      }
      if (content_ != null && content_.Count > 0) {
        output.WriteMessageArray(3, content_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Each list element adds its own tag and length-prefixed size; for example, three restrictions
    /// add three message sizes under field 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction i in restrictions_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, i);
        }
      }
      if (content_ != null) {
        foreach (global::Sh.Settings.FestivalContent i in content_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, i);
        }
      }
      return size;
    }
  }

  #endregion

}

#endregion Designer generated code
