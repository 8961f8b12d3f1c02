/*
 * An immutable protocol-buffer message that holds happiness settings: a minimum and maximum value,
 * plus ordered lists of scale grades, per-throne-level settings and bonus effect descriptions.
 * Instances are built either from explicit values or by reading tags from a coded input stream.
 * WriteTo and CalcSerializedSize walk the fields in the same order, 1 to 5, so the byte count they
 * agree on matches what is written. Equals compares the fields one by one and in order.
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
  public sealed partial class Happiness : pb::GeneratedMessageLite<Happiness> {
    /// <summary>
    /// Sets each list to the library's cached empty read-only collection. The integer fields keep
    /// their initializers, so min is 0 and max is 100.
    /// </summary>
    private Happiness() {
      scaleGrades_ = pb::ReadOnlyCollectionsCache.Get<HappinessScaleGrade>();
      settingsByThroneLevel_ = pb::ReadOnlyCollectionsCache.Get<HappinessByThroneLevel>();
      effectDescriptions_ = pb::ReadOnlyCollectionsCache.Get<BonusEffectDescription>();
    }
    
    /// <summary>
    /// With null lists, the public constructor puts cached empty collections in place, so the
    /// default instance has min 0, max 100 and three empty lists.
    /// </summary>
    private static readonly Happiness defaultInstance = new Happiness(0, 100, null, null, null);
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.HappinessScaleGrade> scaleGrades_ ;
    public Happiness(
        int _minHappinessValue, 
        int _maxHappinessValue, 
        scg::IList<global::Sh.Settings.HappinessScaleGrade> _scaleGrades, 
        scg::IList<global::Sh.Settings.HappinessByThroneLevel> _settingsByThroneLevel, 
        scg::IList<global::Sh.Settings.BonusEffectDescription> _effectDescriptions) {
      // A non-null list is wrapped in a ReadOnlyCollection, which is a view over the caller's list
      // rather than a copy. Later changes to that list show through this message.
      scaleGrades_ = _scaleGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.HappinessScaleGrade>(_scaleGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HappinessScaleGrade>();
      settingsByThroneLevel_ = _settingsByThroneLevel != null ? new sco::ReadOnlyCollection<global::Sh.Settings.HappinessByThroneLevel>(_settingsByThroneLevel) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HappinessByThroneLevel>();
      minHappinessValue_ = _minHappinessValue;
      maxHappinessValue_ = _maxHappinessValue;
      effectDescriptions_ = _effectDescriptions != null ? new sco::ReadOnlyCollection<global::Sh.Settings.BonusEffectDescription>(_effectDescriptions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BonusEffectDescription>();
    }
    public Happiness(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Each tag is the field number shifted left by 3, or'd with the wire type. For example, 10 =
      // field 1 length-delimited, 24 = field 3 varint, and 42 = field 5 length-delimited.
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // Tag 0 is never a valid field, so a zero here means the input is malformed.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is nested as a group, and control returns
            // immediately.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags this message does not recognise are handed to the base class, so unknown fields
            // do not stop parsing.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            scaleGrades_ = input.ReadMessageArray<global::Sh.Settings.HappinessScaleGrade>(tag, global::Sh.Settings.HappinessScaleGrade.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            settingsByThroneLevel_ = input.ReadMessageArray<global::Sh.Settings.HappinessByThroneLevel>(tag, global::Sh.Settings.HappinessByThroneLevel.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            // If tag 24 never appears, the field initializer stays in effect, leaving min at 0.
            // Likewise max stays at 100 when tag 32 is absent.
            input.ReadInt32(out minHappinessValue_);
            break;
          }
          case 32: {
            input.ReadInt32(out maxHappinessValue_);
            break;
          }
          case 42: {
            effectDescriptions_ = input.ReadMessageArray<global::Sh.Settings.BonusEffectDescription>(tag, global::Sh.Settings.BonusEffectDescription.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // A list whose tag never appeared is still null after the loop. It is given the shared empty
      // collection so the Count-based properties below can rely on a non-null list.
      if (scaleGrades_ == null) {
        scaleGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HappinessScaleGrade>();
      }
      if (settingsByThroneLevel_ == null) {
        settingsByThroneLevel_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HappinessByThroneLevel>();
      }
      if (effectDescriptions_ == null) {
        effectDescriptions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BonusEffectDescription>();
      }
      input.CheckLastTagZero();
    }
    
    static Happiness() {
      // The comparison result is discarded. Reading the descriptor forces the static setup of the
      // Proto.Happiness class before this type is used.
      object.ReferenceEquals(global::Sh.Settings.Proto.Happiness.Descriptor, null);
    }
    
    /// <summary>
    /// Factory the library calls to build a message of this type straight from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new Happiness(input, extensionRegistry);
    }
    
    public static Happiness DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override Happiness DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    /// <summary>
    /// Checks only Count, which depends on every constructor leaving the list non-null.
    /// </summary>
    public bool ScaleGradesNullOrEmpty {
      get { return scaleGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.HappinessScaleGrade> ScaleGradesList {
      get { return scaleGrades_; }
    }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.HappinessByThroneLevel> settingsByThroneLevel_ ;
    public bool SettingsByThroneLevelNullOrEmpty {
      get { return settingsByThroneLevel_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.HappinessByThroneLevel> SettingsByThroneLevelList {
      get { return settingsByThroneLevel_; }
    }
    
    private readonly int minHappinessValue_;
    public int MinHappinessValue {
      get { return minHappinessValue_; }
    }
    
    /// <summary>
    /// The initializer runs before any constructor body, so a stream without field 4 yields 100,
    /// not 0.
    /// </summary>
    private readonly int maxHappinessValue_ = 100;
    public int MaxHappinessValue {
      get { return maxHappinessValue_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.BonusEffectDescription> effectDescriptions_ ;
    public bool EffectDescriptionsNullOrEmpty {
      get { return effectDescriptions_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.BonusEffectDescription> EffectDescriptionsList {
      get { return effectDescriptions_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // An empty list writes nothing at all. The two integers that follow are written even when
      // they equal their defaults.
      if (scaleGrades_ != null && scaleGrades_.Count > 0) {
        output.WriteMessageArray(1, scaleGrades_);
      }
      if (settingsByThroneLevel_ != null && settingsByThroneLevel_.Count > 0) {
        output.WriteMessageArray(2, settingsByThroneLevel_);
      }
      output.WriteInt32(3, minHappinessValue_);
      output.WriteInt32(4, maxHappinessValue_);
      if (effectDescriptions_ != null && effectDescriptions_.Count > 0) {
        output.WriteMessageArray(5, effectDescriptions_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// This must match WriteTo field for field, or the length prefixes written for nested messages
    /// would be wrong. For example, min 0 costs 1 tag byte plus 1 varint byte, and max 100 (below
    /// 128) also costs 2 bytes, so an instance with empty lists sizes at 4.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        if (scaleGrades_ != null) {
          foreach (global::Sh.Settings.HappinessScaleGrade element in scaleGrades_) {
            // Empty lists add nothing because the loop body never runs, which matches WriteTo
            // skipping them.
            size += pb::CodedOutputStream.ComputeMessageSize(1, element);
          }
        }
      }
      {
        if (settingsByThroneLevel_ != null) {
          foreach (global::Sh.Settings.HappinessByThroneLevel element in settingsByThroneLevel_) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, element);
          }
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, minHappinessValue_);
      size += pb::CodedOutputStream.ComputeInt32Size(4, maxHappinessValue_);
      {
        if (effectDescriptions_ != null) {
          foreach (global::Sh.Settings.BonusEffectDescription element in effectDescriptions_) {
            size += pb::CodedOutputStream.ComputeMessageSize(5, element);
          }
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      // Returns the same value for every instance, so it stays consistent with Equals whatever the
      // fields hold.
      return 0;
    }
    
    public override bool Equals(object obj) {
      Happiness other = obj as Happiness;
      if (other == null) return false;
      // When both sides hold the same collection object, for example the cached empty one, the
      // element comparison is skipped. Otherwise the counts must match and the elements must be
      // equal position by position, so two lists with the same items in a different order are not
      // equal.
      if (scaleGrades_ != other.scaleGrades_) {
        if(scaleGrades_.Count != other.scaleGrades_.Count) { return false; }
        for(int ix=0; ix < scaleGrades_.Count; ix++) {
          if(!scaleGrades_[ix].Equals(other.scaleGrades_[ix])) return false;
        }
      }
      if (settingsByThroneLevel_ != other.settingsByThroneLevel_) {
        if(settingsByThroneLevel_.Count != other.settingsByThroneLevel_.Count) { return false; }
        for(int ix=0; ix < settingsByThroneLevel_.Count; ix++) {
          if(!settingsByThroneLevel_[ix].Equals(other.settingsByThroneLevel_[ix])) return false;
        }
      }
      // The integers are compared directly, so min 0 and max 100 set explicitly equal the defaults
      // read from an empty stream.
      if (minHappinessValue_ != other.minHappinessValue_) return false;
      if (maxHappinessValue_ != other.maxHappinessValue_) return false;
      if (effectDescriptions_ != other.effectDescriptions_) {
        if(effectDescriptions_.Count != other.effectDescriptions_.Count) { return false; }
        for(int ix=0; ix < effectDescriptions_.Count; ix++) {
          if(!effectDescriptions_[ix].Equals(other.effectDescriptions_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Fields are printed in field-number order. The integers are passed with a true presence
      // flag, and the lists are passed as whole collections.
      PrintField("scaleGrades", scaleGrades_, writer);
      PrintField("settingsByThroneLevel", settingsByThroneLevel_, writer);
      PrintField("minHappinessValue", true, minHappinessValue_, writer);
      PrintField("maxHappinessValue", true, maxHappinessValue_, writer);
      PrintField("effectDescriptions", effectDescriptions_, writer);
    }
  }
  #endregion
}
#endregion Designer generated code
