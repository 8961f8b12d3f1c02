/*
 * Defines a node of a commander path: an int id and a list of ints named unlockedBy, stored as an
 * immutable protobuf-lite message. The static CommanderPath class supplies the Descriptor that the
 * message's static constructor reads before first use, and it registers no extensions. Parsing
 * accepts the list in both packed and unpacked encodings, and sizing assumes one key byte per
 * element.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Static variables
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class CommanderPath {
    #region Extensions
    /// <summary>
    /// Adds nothing to the registry, since no extensions are declared.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    /// <summary>
    /// Descriptor is always null here; reading it exists only to run this static initializer.
    /// </summary>
    static CommanderPath() {
      Descriptor = null;
    }
    #endregion
  }
  #endregion
  #region Messages
  /// <summary>
  /// The list field is never null: the constructors and the parser fall back to the empty
  /// collection from ReadOnlyCollectionsCache.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CommanderPathRewardNode : pb::GeneratedMessageLite<CommanderPathRewardNode> {
    private CommanderPathRewardNode() {
      unlockedBy_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    public CommanderPathRewardNode(
      int _id,
      scg::IList<int> _unlockedBy) {
      id_ = _id;
      // A supplied list is wrapped rather than copied, so later changes to the caller's list show
      // through.
      unlockedBy_ = _unlockedBy != null ? new sco::ReadOnlyCollection<int>(_unlockedBy) : pb::ReadOnlyCollectionsCache.Get<int>();
    }
    public CommanderPathRewardNode(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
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
          // Field 2 arrives as key 16 (one varint per element) or key 18 (a length-delimited
          // packed block); both go through ReadInt32Array with the tag, so it can tell the two
          // apart.
          case 16:
          case 18: {
            unlockedBy_ = input.ReadInt32Array(tag);
            break;
          }
        }
      }
      
      // A stream without field 2 leaves the field unset, so it is replaced with the empty
      // collection.
      if (unlockedBy_ == null) {
        unlockedBy_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }
    private static readonly CommanderPathRewardNode defaultInstance = new CommanderPathRewardNode(0, null);
    static CommanderPathRewardNode() { object.ReferenceEquals(global::Sh.Settings.CommanderPath.Descriptor, null); }
public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new CommanderPathRewardNode(input, extensionRegistry); }

public static CommanderPathRewardNode DefaultInstance {
      get { return defaultInstance; }
    }
    
public override CommanderPathRewardNode DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int id_;
    public int Id {
      get { return id_; }
    }
    
    private readonly sco::ReadOnlyCollection<int> unlockedBy_;
    public bool UnlockedByNullOrEmpty {
      get { return unlockedBy_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> UnlockedByList {
      get { return unlockedBy_; }
    }

public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      if (unlockedBy_ != null && unlockedBy_.Count > 0) {
        output.WriteInt32Array(2, unlockedBy_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// For example, id 7 with unlockedBy [3, 300] gives 2 for field 1, a dataSize of 1 + 2 = 3, and
    /// one key byte per element, 2, for a total of 7.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      {
        int dataSize = 0;
        foreach (int element in UnlockedByList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one byte per element for its field-2 key, which matches the one-byte unpacked key
        // 16.
        size += unlockedBy_.Count;
      }
      return size;
    }

public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      CommanderPathRewardNode other = obj as CommanderPathRewardNode;
      if (other == null) { return false; }
      if (id_ != other.id_) return false;
      // Identical list instances skip the loop; otherwise length and then each value in order must
      // match.
      if (unlockedBy_ != other.unlockedBy_) {
        if (unlockedBy_.Count != other.unlockedBy_.Count) { return false; }
        for (int ix=0; ix < unlockedBy_.Count; ++ix) {
          if (unlockedBy_[ix] != other.unlockedBy_[ix]) { return false; }
        }
      }
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      PrintField("unlockedBy", unlockedBy_, writer);
    }
  }

  #endregion
  
}
