/*
 * Defines two read-only protocol buffer messages that are built either from values or by parsing a
 * coded stream, and have no setters afterwards. ReviveBanAbility carries two lists of float grades
 * and a string. ReviveBanAbilityEntry carries two floats. Both register as extensions of the
 * Ability and AbilityEntry messages under field number 117. Both write, size, compare and print
 * their fields through the same generated pattern: WriteTo and CalcSerializedSize walk the fields
 * in the same order and apply the same presence checks.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReviveBanAbility : pb::GeneratedMessageLite<ReviveBanAbility> {
    /// <summary>
    /// Shared empty instance: the null lists become the cached empty collection and the string
    /// stays null.
    /// </summary>
    private static readonly ReviveBanAbility defaultInstance = new ReviveBanAbility(null, null, null);
    
    /// <summary>
    /// Same number as ReviveBanAbilityEntry.ExtFieldNumber, but the two extend different containing
    /// messages (Ability and AbilityEntry), so the numbers do not clash.
    /// </summary>
    public const int ExtFieldNumber = 117;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.ReviveBanAbility> Ext;
    
    /// <summary>
    /// Wraps each given list in a read-only view instead of copying it, so later changes to the
    /// caller's list show through. A null list becomes the shared empty collection, which keeps the
    /// Count-based properties below from ever seeing null.
    /// </summary>
    public ReviveBanAbility(scg::IList<float> _durationGrades, scg::IList<float> _banDurationGrades, string _targetEffectPrefab) {
      durationGrades_ = _durationGrades != null ?
          new sco::ReadOnlyCollection<float>(_durationGrades) : pb::ReadOnlyCollectionsCache.Get<float>();
      banDurationGrades_ = _banDurationGrades != null ?
          new sco::ReadOnlyCollection<float>(_banDurationGrades) : pb::ReadOnlyCollectionsCache.Get<float>();
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    
    /// <summary>
    /// Reads tags until the stream ends or an end-group tag is met. Tag 0 is invalid and throws,
    /// and any tag not matched below is handed to ParseUnknownField.
    /// </summary>
    public ReviveBanAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tags are (field << 3) | wire type: 10 is field 1 length-delimited, and 13 is field 1
          // as a single 32-bit value, so both forms of durationGrades arrive here. The list is
          // assigned rather than appended each time the tag appears.
          case 10:
          case 13: {
            durationGrades_ = input.ReadFloatArray(tag);
            break;
          }
          // Same for field 2: 18 is length-delimited and 21 is a single 32-bit value.
          case 18:
          case 21: {
            banDurationGrades_ = input.ReadFloatArray(tag);
            break;
          }
          // 34 is field 4, length-delimited. Field number 3 is never read or written by this
          // message.
          case 34: {
            input.ReadString(out targetEffectPrefab_);
            break;
          }
        }
      }
      
      // A field absent from the stream leaves its list null, and replacing it with the empty
      // collection keeps both lists non-null after construction.
      if (durationGrades_ == null) {
        durationGrades_ = pb::ReadOnlyCollectionsCache.Get<float>();
      }
      if (banDurationGrades_ == null) {
        banDurationGrades_ = pb::ReadOnlyCollectionsCache.Get<float>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Touching Abilities.Descriptor forces that type's static initialization to run before this
    /// class is first used. The comparison result is discarded.
    /// </summary>
    static ReviveBanAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ReviveBanAbility(input, extensionRegistry);
    }
    
    public static ReviveBanAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ReviveBanAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #pragma warning disable 1591, 0612, 3021
    private sco::ReadOnlyCollection<float> durationGrades_;
    public bool DurationGradesNullOrEmpty {
      get {
        // Reads Count with no null check and relies on the constructors' non-null invariant. True
        // only for an empty list.
        return durationGrades_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<float> DurationGradesList {
      get { return durationGrades_; }
    }
    #pragma warning restore 1591, 0612, 3021
    
    #pragma warning disable 1591, 0612, 3021
    private sco::ReadOnlyCollection<float> banDurationGrades_;
    public bool BanDurationGradesNullOrEmpty {
      get {
        return banDurationGrades_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<float> BanDurationGradesList {
      get { return banDurationGrades_; }
    }
    #pragma warning restore 1591, 0612, 3021
    
    #pragma warning disable 1591, 0612, 3021
    private string targetEffectPrefab_;
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    #pragma warning restore 1591, 0612, 3021
    
    /// <summary>
    /// Empty lists are skipped, but field 4 is written on every call.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (durationGrades_ != null && durationGrades_.Count > 0) {
        output.WriteFloatArray(1, durationGrades_);
      }
      if (banDurationGrades_ != null && banDurationGrades_.Count > 0) {
        output.WriteFloatArray(2, banDurationGrades_);
      }
      output.WriteString(4, TargetEffectPrefab);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Counts 5 bytes per grade: 4 for the float and 1 for a field tag. Example: 3 duration grades
    /// and 2 ban grades give 15 + 10 = 25 bytes, plus the string's size.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        dataSize = 4 * durationGrades_.Count;
        size += dataSize;
        size += 1 * durationGrades_.Count;
      }
      {
        int dataSize = 0;
        dataSize = 4 * banDurationGrades_.Count;
        size += dataSize;
        size += 1 * banDurationGrades_.Count;
      }
      size += pb::CodedOutputStream.ComputeStringSize(4, TargetEffectPrefab);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ReviveBanAbility other = obj as ReviveBanAbility;
      if (other == null) return false;
      // Lists with the same reference are equal without a scan. Otherwise the counts must match
      // and each element is compared with !=, so a NaN grade makes two otherwise identical
      // messages unequal.
      if (durationGrades_ != other.durationGrades_) {
        if(durationGrades_.Count != other.durationGrades_.Count) {
          return false;
        }
        for (int i = 0; i < durationGrades_.Count; i++) {
          if (durationGrades_[i] != other.durationGrades_[i]) {
            return false;
          }
        }
      }
      if (banDurationGrades_ != other.banDurationGrades_) {
        if(banDurationGrades_.Count != other.banDurationGrades_.Count) {
          return false;
        }
        for (int i = 0; i < banDurationGrades_.Count; i++) {
          if (banDurationGrades_[i] != other.banDurationGrades_[i]) {
            return false;
          }
        }
      }
      // object.Equals treats two null strings as equal.
      if (!object.Equals(targetEffectPrefab_, other.targetEffectPrefab_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("durationGrades", durationGrades_, writer);
      PrintField("banDurationGrades", banDurationGrades_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReviveBanAbilityEntry : pb::GeneratedMessageLite<ReviveBanAbilityEntry> {
    private static readonly ReviveBanAbilityEntry defaultInstance = new ReviveBanAbilityEntry(0F, 0F);
    
    public const int ExtFieldNumber = 117;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.ReviveBanAbilityEntry> Ext;
    private ReviveBanAbilityEntry() { }
    
    public ReviveBanAbilityEntry(float _duration, float _banDuration) {
      duration_ = _duration;
      banDuration_ = _banDuration;
    }
    
    /// <summary>
    /// Tag 13 is field 1 and tag 21 is field 2, each a 32-bit float. A field absent from the stream
    /// keeps the value 0.
    /// </summary>
    public ReviveBanAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            input.ReadFloat(out duration_);
            break;
          }
          case 21: {
            input.ReadFloat(out banDuration_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static ReviveBanAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ReviveBanAbilityEntry(input, extensionRegistry);
    }
    
    public static ReviveBanAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ReviveBanAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private float duration_;
    public float Duration {
      get { return duration_; }
    }
    
    private float banDuration_;
    public float BanDuration {
      get { return banDuration_; }
    }
    
    /// <summary>
    /// Both floats are written on every call, zeros included, so the output is always 10 bytes: a
    /// 1-byte tag plus 4 bytes of float per field.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, Duration);
      output.WriteFloat(2, BanDuration);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, Duration);
      size += pb::CodedOutputStream.ComputeFloatSize(2, BanDuration);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Floats are compared with !=, so a NaN duration or ban duration makes two entries unequal.
    /// </summary>
    public override bool Equals(object obj) {
      ReviveBanAbilityEntry other = obj as ReviveBanAbilityEntry;
      if (other == null) return false;
      if (Duration != other.Duration) return false;
      if (BanDuration != other.BanDuration) return false;
      return true;
    }
    
    /// <summary>
    /// The true argument marks each field as present, so both are always printed.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("duration", true, duration_, writer);
      PrintField("banDuration", true, banDuration_, writer);
    }
  }
  
}

#endregion Designer generated code
