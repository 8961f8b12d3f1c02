/*
 * Holds three crafting-settings protocol buffer messages with readonly fields: a piece id with a
 * count, the pieces linked to a rarity, and a craft piece's description. Each message is built
 * either from its public constructor or from a coded input stream. The stream route reads tagged
 * fields until the input ends or an end-group tag closes the message, and both routes fill the
 * same fields. Optional scalars carry a separate has-flag that gates writing, size calculation,
 * equality and printing, while ids and strings are always emitted. EquipmentDisenchant nests
 * PiecePack entries and parses them through PiecePack.DefaultInstance.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PiecePack : pb::GeneratedMessageLite<PiecePack> {
    /// <summary>
    /// The default instance is built with count 1, so HasCount is true. A parsed message without
    /// field 2 also has count 1 but HasCount false, so Equals treats the two as different.
    /// </summary>
    private static readonly PiecePack defaultInstance = new PiecePack(0, 1);

    private readonly int craftPieceId_;
    private readonly bool hasCount;
    /// <summary>
    /// Starts at 1 so a parsed or privately built message with no field 2 still reports Count 1
    /// while HasCount stays false.
    /// </summary>
    private readonly int count_ = 1;

    static PiecePack() {
      // Reading Craft.Descriptor forces that type's static initialization before this type is
      // used; the comparison result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Craft.Descriptor, null);
    }

    private PiecePack() {}
    
    /// <summary>
    /// A null _count leaves count_ at its initializer value 1 and HasCount false. Any supplied
    /// value, even 1, sets HasCount and is then written as field 2.
    /// </summary>
    public PiecePack(
        int _craftPieceId,
        int? _count) {
      craftPieceId_ = _craftPieceId;
      if (_count != null) {
        count_ = _count.Value;
        hasCount = true;
      }
    }

    public PiecePack(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag yields false at the end of input, which ends the loop. Each tag is the field
      // number times eight plus the wire type, so 8 is field 1 as a varint and 16 is field 2 as a
      // varint.
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 is never a valid field key, so the stream is rejected.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was embedded as a group and its end has been
            // reached. Parsing stops here instead of consuming the enclosing message's fields.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this message does not know are passed to ParseUnknownField rather than
            // rejected.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out craftPieceId_);
            break;
          }
          case 16: {
            // Presence comes from the read's return value, so HasCount reflects whether field 2
            // was actually read.
            hasCount = input.ReadInt32(out count_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Lets any instance, DefaultInstance included, act as a factory for parsing, as
    /// ReadMessageArray does for EquipmentDisenchant's pieces.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PiecePack(input, extensionRegistry);
    }

    public static PiecePack DefaultInstance {
      get { return defaultInstance; }
    }

    public override PiecePack DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int CraftPieceId {
      get { return craftPieceId_; }
    }
    public bool HasCount {
      get { return hasCount; }
    }
    public int Count {
      get { return count_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Field 1 is written even when it is 0. Field 2 is written only when present, matching the
      // conditions in CalcSerializedSize.
      output.WriteInt32(1, craftPieceId_);
      if (hasCount) {
        output.WriteInt32(2, count_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, craftPieceId_);
      if (hasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, count_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      PiecePack other = obj as PiecePack;
      if (other == null)
        return false;
      if (craftPieceId_ != other.craftPieceId_) return false;
      // Presence must match on both sides, and counts are compared only when both have one.
      if (hasCount != other.hasCount || (hasCount && !count_.Equals(other.count_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("craftPieceId", true, craftPieceId_, writer);
      // The has-flag decides whether count appears in the printed text.
      PrintField("count", hasCount, count_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EquipmentDisenchant : pb::GeneratedMessageLite<EquipmentDisenchant> {
    /// <summary>
    /// A null list gives the shared empty collection, so the default holds COMMON rarity and no
    /// pieces.
    /// </summary>
    private static readonly EquipmentDisenchant defaultInstance = new EquipmentDisenchant(Rarity.COMMON, null);

    private readonly global::Sh.Settings.Rarity rarity_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.PiecePack> pieces_;

    static EquipmentDisenchant() {
      object.ReferenceEquals(global::Sh.Settings.Craft.Descriptor, null);
    }

    private EquipmentDisenchant() {
      // Starts pieces_ at the cached empty collection so it is never null.
      pieces_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.PiecePack>();
    }
    
    public EquipmentDisenchant(
        global::Sh.Settings.Rarity _rarity,
        scg::IList<global::Sh.Settings.PiecePack> _pieces) {
      rarity_ = _rarity;
      // ReadOnlyCollection wraps a non-null list without copying it, so later changes to the
      // caller's list show through this message.
      pieces_ = _pieces == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.PiecePack>() : new sco::ReadOnlyCollection<global::Sh.Settings.PiecePack>(_pieces);
    }

    public EquipmentDisenchant(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Tag 8 is field 1 as a varint. Rarity has no has-flag here, so it stays at the enum's
            // default when the field is absent.
            input.ReadEnum<global::Sh.Settings.Rarity>(ref rarity_);
            break;
          }
          case 18: {
            // Tag 18 is field 2, length-delimited; each entry is parsed with
            // PiecePack.DefaultInstance as its factory.
            pieces_ = input.ReadMessageArray<global::Sh.Settings.PiecePack>(tag, global::Sh.Settings.PiecePack.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If field 2 never appeared, pieces_ is still null after the loop. It is then set to the
      // shared empty collection, so PiecesNullOrEmpty and PiecesList never meet null.
      if (pieces_ == null) {
        pieces_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.PiecePack>();
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new EquipmentDisenchant(input, extensionRegistry);
    }

    public static EquipmentDisenchant DefaultInstance {
      get { return defaultInstance; }
    }

    public override EquipmentDisenchant DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public global::Sh.Settings.Rarity Rarity {
      get { return rarity_; }
    }
    public bool PiecesNullOrEmpty {
      // Checks only the count, since pieces_ is never null once constructed.
      get { return pieces_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.PiecePack> PiecesList {
      get { return pieces_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Rarity is always written, even at its default value.
      output.WriteEnum(1, (int) rarity_, rarity_);
      // An empty list writes nothing, and CalcSerializedSize adds nothing for it, so the two stay
      // in step.
      if (pieces_ != null && pieces_.Count > 0)
      output.WriteMessageArray(2, pieces_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) this.Rarity);
      if (pieces_ != null)
      foreach (global::Sh.Settings.PiecePack element in pieces_)
        size += pb::CodedOutputStream.ComputeMessageSize(2, element);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      EquipmentDisenchant other = obj as EquipmentDisenchant;
      if (other == null)
        return false;
      if (rarity_ != other.rarity_) return false;
      // The same collection object short-circuits. Otherwise the lists must have equal length and
      // equal entries in the same order, so identical packs in a different order make the messages
      // unequal.
      if (pieces_ != other.pieces_) {
        if (pieces_.Count != other.pieces_.Count) return false;
        for (int ix=0; ix < pieces_.Count; ix++) {
          if (!pieces_[ix].Equals(other.pieces_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("rarity", true, rarity_, writer);
      PrintField("pieces", pieces_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CraftPiece : pb::GeneratedMessageLite<CraftPiece> {
    /// <summary>
    /// With every optional argument null, the default has id 0, no has-flags set and every string
    /// null.
    /// </summary>
    private static readonly CraftPiece defaultInstance = new CraftPiece(0, null, null, null, null, null, null, null, null);

    private readonly int id_;
    private readonly bool hasAdditionalAbilityId;
    private readonly int additionalAbilityId_;
    private readonly string name_;
    private readonly string shortDescription_;
    private readonly string icon_;
    private readonly bool hasRarity;
    private readonly global::Sh.Settings.Rarity rarity_;
    private readonly bool hasShowInCraftDialog;
    private readonly bool showInCraftDialog_;
    private readonly string howToGetDescription_;
    private readonly string iconSmall_;

    static CraftPiece() {
      object.ReferenceEquals(global::Sh.Settings.Craft.Descriptor, null);
    }

    private CraftPiece() {}
    
    /// <summary>
    /// Parameter order differs from field numbers: name, icon and the ability id come before the
    /// short description. Positional calls must follow this signature, not the wire order.
    /// </summary>
    public CraftPiece(
        int _id,
        string _name,
        string _icon,
        int? _additionalAbilityId,
        string _shortDescription,
        global::Sh.Settings.Rarity? _rarity,
        bool? _showInCraftDialog,
        string _howToGetDescription,
        string _iconSmall) {
      id_ = _id;
      if (_additionalAbilityId != null) {
        additionalAbilityId_ = _additionalAbilityId.Value;
        hasAdditionalAbilityId = true;
      }
      name_ = _name;
      shortDescription_ = _shortDescription;
      icon_ = _icon;
      if (_rarity != null) {
        rarity_ = _rarity.Value;
        hasRarity = true;
      }
      if (_showInCraftDialog != null) {
        showInCraftDialog_ = _showInCraftDialog.Value;
        hasShowInCraftDialog = true;
      }
      howToGetDescription_ = _howToGetDescription;
      iconSmall_ = _iconSmall;
    }

    public CraftPiece(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Tags are field number times eight plus wire type: 8 id, 16 ability id, 34 name, 42 short
        // description, 58 icon, 64 rarity, 72 show flag, 82 how-to-get text, 90 small icon. Fields
        // 3 and 6 have no case, so they go to ParseUnknownField.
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
            input.ReadInt32(out id_);
            break;
          }
          case 16: {
            // A false read result clears the ability flag here, since the flag is assigned
            // directly.
            hasAdditionalAbilityId = input.ReadInt32(out additionalAbilityId_);
            break;
          }
          case 34: {
            input.ReadString(out name_);
            break;
          }
          case 42: {
            input.ReadString(out shortDescription_);
            break;
          }
          case 58: {
            input.ReadString(out icon_);
            break;
          }
          case 64: {
            // Unlike the other optional fields, a false result leaves HasRarity unchanged instead
            // of clearing it, so a second rarity field cannot unset an earlier one.
            if (input.ReadEnum<global::Sh.Settings.Rarity>(ref rarity_)) {
              hasRarity = true;
            }
            break;
          }
          case 72: {
            hasShowInCraftDialog = input.ReadBool(out showInCraftDialog_);
            break;
          }
          case 82: {
            input.ReadString(out howToGetDescription_);
            break;
          }
          case 90: {
            input.ReadString(out iconSmall_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CraftPiece(input, extensionRegistry);
    }

    public static CraftPiece DefaultInstance {
      get { return defaultInstance; }
    }

    public override CraftPiece DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int Id {
      get { return id_; }
    }
    public bool HasAdditionalAbilityId {
      get { return hasAdditionalAbilityId; }
    }
    public int AdditionalAbilityId {
      get { return additionalAbilityId_; }
    }
    public string Name {
      get { return name_; }
    }
    public string ShortDescription {
      get { return shortDescription_; }
    }
    public string Icon {
      get { return icon_; }
    }
    public bool HasRarity {
      get { return hasRarity; }
    }
    public global::Sh.Settings.Rarity Rarity {
      get { return rarity_; }
    }
    public bool HasShowInCraftDialog {
      get { return hasShowInCraftDialog; }
    }
    public bool ShowInCraftDialog {
      get { return showInCraftDialog_; }
    }
    public string HowToGetDescription {
      get { return howToGetDescription_; }
    }
    public string IconSmall {
      get { return iconSmall_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteInt32(1, id_);
      if (hasAdditionalAbilityId) {
        output.WriteInt32(2, additionalAbilityId_);
      }
      // Strings are written unconditionally with no presence flag, unlike the ability id, rarity
      // and show flag.
      output.WriteString(4, name_);
      output.WriteString(5, shortDescription_);
      output.WriteString(7, icon_);
      if (hasRarity) {
        output.WriteEnum(8, (int) rarity_, rarity_);
      }
      if (hasShowInCraftDialog) {
        output.WriteBool(9, showInCraftDialog_);
      }
      output.WriteString(10, howToGetDescription_);
      output.WriteString(11, iconSmall_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Adds the same fields under the same conditions as WriteTo, so a change to one must be
    /// mirrored in the other.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (hasAdditionalAbilityId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, additionalAbilityId_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(4, name_);
      size += pb::CodedOutputStream.ComputeStringSize(5, shortDescription_);
      size += pb::CodedOutputStream.ComputeStringSize(7, icon_);
      if (hasRarity) {
        size += pb::CodedOutputStream.ComputeEnumSize(8, (int) this.Rarity);
      }
      if (hasShowInCraftDialog) {
        size += pb::CodedOutputStream.ComputeBoolSize(9, showInCraftDialog_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(10, howToGetDescription_);
      size += pb::CodedOutputStream.ComputeStringSize(11, iconSmall_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CraftPiece other = obj as CraftPiece;
      if (other == null)
        return false;
      if (id_ != other.id_) return false;
      if (hasAdditionalAbilityId != other.hasAdditionalAbilityId || (hasAdditionalAbilityId && !additionalAbilityId_.Equals(other.additionalAbilityId_))) return false;
      // String != compares contents, so distinct string objects with equal text match.
      if (name_ != other.name_) return false;
      if (shortDescription_ != other.shortDescription_) return false;
      if (icon_ != other.icon_) return false;
      // Rarity values are compared only when both sides carry one; a set and an unset rarity
      // differ even if both hold the enum's default.
      if (hasRarity != other.hasRarity || (hasRarity && !rarity_.Equals(other.rarity_))) return false;
      if (hasShowInCraftDialog != other.hasShowInCraftDialog || (hasShowInCraftDialog && !showInCraftDialog_.Equals(other.showInCraftDialog_))) return false;
      if (howToGetDescription_ != other.howToGetDescription_) return false;
      if (iconSmall_ != other.iconSmall_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The id and the strings are printed with presence true; the three optional scalars print
      // only when their flags are set.
      PrintField("id", true, id_, writer);
      PrintField("additionalAbilityId", hasAdditionalAbilityId, additionalAbilityId_, writer);
      PrintField("name", true, name_, writer);
      PrintField("shortDescription", true, shortDescription_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("rarity", hasRarity, rarity_, writer);
      PrintField("showInCraftDialog", hasShowInCraftDialog, showInCraftDialog_, writer);
      PrintField("howToGetDescription", true, howToGetDescription_, writer);
      PrintField("iconSmall", true, iconSmall_, writer);
    }
  }
  #endregion
}
#endregion Designer generated code
