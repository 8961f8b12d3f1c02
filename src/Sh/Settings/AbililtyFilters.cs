/*
 * Holds an ability-filter message with two repeated enum fields: tags to include and tags to
 * exclude. Instances are built either from caller lists or by parsing a coded input stream, and
 * either way an absent list ends up as an empty read-only collection, so every reader can rely on
 * non-null collections. Serialization writes each non-empty list as field 1 or 2, and size,
 * equality and printing all walk the same two collections.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbililtyFilters : pb::GeneratedMessageLite<AbililtyFilters> {
    /// <summary>
    /// Passing null for both lists makes the shared default hold two empty cached collections.
    /// </summary>
    private static readonly AbililtyFilters defaultInstance = new AbililtyFilters((scg::IList<Ability.Types.Tag>) null, (scg::IList<Ability.Types.Tag>) null);

    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> includedTags_;
    public bool IncludedTagsNullOrEmpty {
      get { return includedTags_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> IncludedTagsList {
      get { return includedTags_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> excludedTags_;
    public bool ExcludedTagsNullOrEmpty {
      get { return excludedTags_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> ExcludedTagsList {
      get { return excludedTags_; }
    }
    
    public AbililtyFilters(scg::IList<Ability.Types.Tag> _includedTags, scg::IList<Ability.Types.Tag> _excludedTags) {
      // A null list becomes the cached empty collection. Otherwise the caller's list is wrapped
      // rather than copied, so later changes to that list show through this message.
      includedTags_ = _includedTags == null ? pb::ReadOnlyCollectionsCache.Get<Ability.Types.Tag>() : new sco::ReadOnlyCollection<Ability.Types.Tag>(_includedTags);
      excludedTags_ = _excludedTags == null ? pb::ReadOnlyCollectionsCache.Get<Ability.Types.Tag>() : new sco::ReadOnlyCollection<Ability.Types.Tag>(_excludedTags);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbililtyFilters(input, extensionRegistry);
    }

    public AbililtyFilters(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returns false at the end of input, which ends the loop normally.
      while (input.ReadTag(out tag)) {
        switch(tag) {
          default: {
            // A zero tag can never be valid on the wire, so parsing stops with an error.
            if (tag == 0) {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this message does not know are handed to ParseUnknownField and skipped, so
            // reading continues.
            ParseUnknownField(input, extensionRegistry, tag);
            continue;
          }
          // Tag 8 is field 1 sent one varint per element, and tag 10 is the same field sent
          // packed. ReadEnumArray accepts both, and the assignment means a later occurrence
          // replaces the earlier list.
          case 8:
          case 10: {
            includedTags_ = input.ReadEnumArray<global::Sh.Settings.Ability.Types.Tag>(tag);
            continue;
          }
          case 16:
          case 18: {
            excludedTags_ = input.ReadEnumArray<global::Sh.Settings.Ability.Types.Tag>(tag);
            continue;
          }
        }
      }
      // Covers input that never contained the field, keeping the non-null rule.
      if (includedTags_ == null) {
        includedTags_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      }
      if (excludedTags_ == null) {
        excludedTags_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      }
      input.CheckLastTagZero();
    }
    
    public static AbililtyFilters DefaultInstance {
      get { return defaultInstance; }
    }

    public override AbililtyFilters DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    static AbililtyFilters() {
      // Reading the descriptor makes the Abilities type run its static initialization before this
      // type is used.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (includedTags_.Count > 0) {
        output.WriteEnumArray<global::Sh.Settings.Ability.Types.Tag>(1, includedTags_);
      }
      if (excludedTags_.Count > 0) {
        output.WriteEnumArray<global::Sh.Settings.Ability.Types.Tag>(2, excludedTags_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Each element costs its varint size plus one tag byte, because tags 8 and 16 fit in a single
    /// byte. For example, included tags 1 and 300 give 1 + 2 data bytes plus 2 tag bytes, for 5
    /// bytes in total.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        if (includedTags_.Count > 0) {
          foreach (global::Sh.Settings.Ability.Types.Tag element in includedTags_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += includedTags_.Count;
        }
      }
      {
        int dataSize = 0;
        if (excludedTags_.Count > 0) {
          foreach (global::Sh.Settings.Ability.Types.Tag element in excludedTags_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          size += excludedTags_.Count;
        }
      }
      return size;
    }

    public override int GetHashCode() {
      // Every instance hashes alike, which stays consistent with Equals at the cost of spreading
      // poorly in hash tables.
      return 0;
    }

    public override bool Equals(object obj) {
      AbililtyFilters other_ = obj as AbililtyFilters;
      if (other_ == null) {
        return false;
      }
      // When both messages share the same collection, such as the cached empty one, the
      // element-by-element comparison is skipped.
      if (includedTags_ != other_.includedTags_) {
        if (includedTags_.Count != other_.includedTags_.Count) {
          return false;
        }
        for (int c = 0; c < includedTags_.Count; c++) {
          if (includedTags_[c] != other_.includedTags_[c]) {
            return false;
          }
        }
      }
      if (excludedTags_ != other_.excludedTags_) {
        if (excludedTags_.Count != other_.excludedTags_.Count) {
          return false;
        }
        for (int c = 0; c < excludedTags_.Count; c++) {
          if (excludedTags_[c] != other_.excludedTags_[c]) {
            return false;
          }
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<global::Sh.Settings.Ability.Types.Tag>("includedTags", includedTags_, writer);
      PrintField<global::Sh.Settings.Ability.Types.Tag>("excludedTags", excludedTags_, writer);
    }

  }
  
  #endregion
  
}

#endregion Designer generated code
