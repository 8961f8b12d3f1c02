/*
 * Describes a mob by id, battle class, description text, icon string and an integer power list,
 * and converts these to and from the protocol buffer wire format as fields 1 and 12 to 15. None of
 * the scalar fields tracks presence: WriteTo and the size calculation always include id,
 * description, battle class and icon, and only the power list is skipped when empty. Both public
 * constructors leave power_ non-null by substituting a shared empty collection, which
 * PowerNullOrEmpty, Equals and the size loop depend on.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MobSettings : pb::GeneratedMessageLite<MobSettings> {
    private MobSettings() {
      power_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    /// <summary>
    /// Built with null description, icon and power. The power list becomes the shared empty
    /// collection while both strings stay null.
    /// </summary>
    private static readonly MobSettings defaultInstance = new MobSettings(0, global::Sh.Settings.BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE, null, null, null);

    static MobSettings() {
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new MobSettings(input, extensionRegistry); }
    public static MobSettings DefaultInstance { get { return defaultInstance; } }
    public override MobSettings DefaultInstanceForType { get { return DefaultInstance; } }

    private readonly int id_;
    private readonly string description_;
    private readonly BattleClassType battleClass_;
    private readonly string icon_;
    private readonly ReadOnlyCollection<int> power_;

    public MobSettings(int _id, BattleClassType _battleClass, string _description, string _icon, scg::IList<int> _power) {
      id_ = _id;
      description_ = _description;
      battleClass_ = _battleClass;
      icon_ = _icon;
      // ReadOnlyCollection wraps _power without copying it, so later edits to the caller's list
      // are visible here.
      power_ = _power != null ? new ReadOnlyCollection<int>(_power) : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    public MobSettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) { 
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        switch(tag) {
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
          // Field numbers jump from 1 to 12. Tag 98 is field 12 length-delimited (12 << 3 | 2),
          // 104 is field 13 varint, and 114 is field 14 length-delimited.
          case 98: {
            input.ReadString(out description_);
            break;
          }
          case 104: {
            input.ReadEnum(ref battleClass_);
            break;
          }
          case 114: {
            input.ReadString(out icon_);
            break;
          }
          // Tags 120 and 122 are field 15 in unpacked (varint) and packed (length-delimited) form;
          // the result of ReadInt32Array is assigned to power_.
          case 120:
          case 122: {
            power_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      // Without field 15, power_ is still null here; the empty collection keeps PowerNullOrEmpty
      // and the size loop from dereferencing null.
      if (power_ == null) {
        power_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    public int Id {
      get { return id_; }
    }

    public string Description {
      get { return description_; }
    }

    public BattleClassType BattleClass {
      get { return battleClass_; }
    }

    public string Icon {
      get { return icon_; }
    }

    public bool PowerNullOrEmpty {
      get { return power_.Count == 0; }
    }
    public ReadOnlyCollection<int> PowerList {
      get { return power_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      output.WriteString(12, description_);
      output.WriteEnum(13, (int) battleClass_, battleClass_);
      output.WriteString(14, icon_);
      // An empty power list is omitted entirely, so empty and absent look the same on the wire.
      if (power_ != null && power_.Count > 0) {
        output.WriteInt32Array(15, power_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      // Strings are measured as tag, length prefix and bytes. This method and WriteTo include
      // description and icon unconditionally.
      size += pb::CodedOutputStream.ComputeStringSize(12, description_);
      size += pb::CodedOutputStream.ComputeEnumSize(13,(int) BattleClass);
      size += pb::CodedOutputStream.ComputeStringSize(14, icon_);
      {
        int dataSize = 0;
        foreach (int element in PowerList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // One tag byte per element, since tag 120 fits in a single byte. For example, power [10,
        // 200] adds 1 + 2 data bytes and 2 tag bytes, 5 in total.
        size += power_.Count;
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      MobSettings other = obj as MobSettings;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      // string != compares contents, and two null strings count as equal.
      if (description_ != other.description_) return false;
      if (battleClass_ != other.battleClass_) return false;
      if (icon_ != other.icon_) return false;
      // After a reference-equality shortcut, elements are compared in order, so [1, 2] and [2, 1]
      // differ.
      if (power_ != other.power_) {
        if (power_.Count != other.power_.Count) return false;
        for (int ix = 0; ix < power_.Count; ix++) {
          if (power_[ix] != other.power_[ix]) return false;
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("description", true, description_, writer);
      PrintField("battleClass", true, battleClass_, writer);
      PrintField("icon", true, icon_, writer);
      PrintField("power", power_, writer);
    }
  }
  
  #endregion
}

#endregion Designer generated code
