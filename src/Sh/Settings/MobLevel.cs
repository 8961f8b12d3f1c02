/*
 * Pairs a mob id with an optional level and converts them to and from the protocol buffer wire
 * format as fields 1 and 2. The id is always written. The level carries a presence flag and reads
 * as 1 when absent, and serialization, equality and printing all check that flag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MobLevel : pb::GeneratedMessageLite<MobLevel> {
    private MobLevel() { }
    /// <summary>
    /// Level 1 is passed as a value, so the default instance reports HasLevel true and writes field
    /// 2. A parsed message without field 2 also has level 1, but HasLevel false.
    /// </summary>
    private static readonly MobLevel defaultInstance = new MobLevel(0, 1);

    static MobLevel() {
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new MobLevel(input, extensionRegistry); }
    public static MobLevel DefaultInstance { get { return defaultInstance; } }
    public override MobLevel DefaultInstanceForType { get { return DefaultInstance; } }

    private readonly int mobId_;
    private readonly bool hasLevel;
    /// <summary>
    /// The initial 1 keeps Level at 1 when the level is omitted by either constructor.
    /// </summary>
    private readonly int level_ = 1;

    public MobLevel(int _mobId, int? _level) {
      mobId_ = _mobId;
      if (_level != null) {
        level_ = _level.Value;
        hasLevel = true;
      }
    }
    public MobLevel(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 and tag 16 is field 2, both with varint wire type; a repeated field
          // keeps its later value.
          case 8: {
            input.ReadInt32(out mobId_);
            break;
          }
          case 16: {
            hasLevel = input.ReadInt32(out level_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    public int MobId {
      get { return mobId_; }
    }

    public bool HasLevel {
      get { return hasLevel; }
    }
    public int Level {
      get { return level_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, mobId_);
      if (hasLevel) {
        output.WriteInt32(2, level_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // For example, mob id 7 with no level costs 2 bytes, while id 300 with level 5 costs 3 + 2 =
      // 5 bytes.
      size += pb::CodedOutputStream.ComputeInt32Size(1, mobId_);
      if (hasLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, level_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      MobLevel other = obj as MobLevel;
      if (other == null) return false;
      if (mobId_ != other.mobId_) return false;
      // Levels count only when both sides have them, so (7, unset) equals another (7, unset)
      // whatever level is stored.
      if (hasLevel != other.hasLevel || (hasLevel && !level_.Equals(other.level_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("mobId", true, mobId_, writer);
      PrintField("level", hasLevel, level_, writer);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
