/*
 * Defines a read-only protocol buffer message that pairs an apply type with optional nested apply
 * settings and a list of float duration grades, plus an entry message holding one float. Both
 * extend the Ability and AbilityEntry messages under field number 118. The nested
 * CustomApplySettings keeps a has-flag for each optional field, and those flags alone decide what
 * gets written, sized, compared and printed. Each message is filled only by its constructors:
 * either from values, where a null argument means unset, or by parsing a coded stream tag by tag.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SubabilityCustomApplyAbility : pb::GeneratedMessageLite<SubabilityCustomApplyAbility> {
    /// <summary>
    /// Default instance: type RANDOM, no apply settings and an empty grade list.
    /// </summary>
    private static readonly SubabilityCustomApplyAbility defaultInstance = new SubabilityCustomApplyAbility(global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplyType.RANDOM, null, null);
    
    public const int ExtFieldNumber = 118;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.SubabilityCustomApplyAbility> Ext;
    /// <summary>
    /// Starts the grade list empty so that an instance built here also meets the non-null invariant
    /// the grade properties rely on.
    /// </summary>
    private SubabilityCustomApplyAbility() {
      this.durationGrades_ = pb::ReadOnlyCollectionsCache.Get<float>();
    }
    
    /// <summary>
    /// applySettings may be null, which WriteTo and CalcSerializedSize treat as an absent field 2.
    /// The grade list is wrapped in a read-only view, or replaced by the shared empty collection
    /// when null.
    /// </summary>
    public SubabilityCustomApplyAbility(global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplyType _type, global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplySettings _applySettings, scg::IList<float> _durationGrades) {
      type_ = _type;
      applySettings_ = _applySettings;
      durationGrades_ = _durationGrades != null ?
          new sco::ReadOnlyCollection<float>(_durationGrades) : pb::ReadOnlyCollectionsCache.Get<float>();
    }
    
    public SubabilityCustomApplyAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 as a varint. The enum is read straight into type_, which otherwise
          // keeps its zero default, RANDOM.
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          // Tag 18 is field 2, length-delimited. The nested message is read against
          // CustomApplySettings.DefaultInstance with the same extension registry, and a repeated
          // occurrence replaces the earlier settings.
          case 18: {
            applySettings_ = input.ReadMessage(global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplySettings.DefaultInstance, extensionRegistry);
            break;
          }
          // 26 is field 3 length-delimited and 29 is field 3 as a single 32-bit value, so both
          // forms of the grade list arrive here.
          case 26:
          case 29: {
            durationGrades_ = input.ReadFloatArray(tag);
            break;
          }
        }
      }
      
      // With no field 3 in the stream the list would stay null, so the shared empty collection
      // restores the non-null invariant.
      if (durationGrades_ == null) {
        durationGrades_ = pb::ReadOnlyCollectionsCache.Get<float>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Touching Abilities.Descriptor forces that type's static initialization before this class is
    /// first used.
    /// </summary>
    static SubabilityCustomApplyAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SubabilityCustomApplyAbility(input, extensionRegistry);
    }
    
    public static SubabilityCustomApplyAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SubabilityCustomApplyAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// The only value is RANDOM = 0, which is also the value type_ holds when field 1 is missing
      /// from the stream.
      /// </summary>
      public enum CustomApplyType {
        RANDOM = 0,
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class CustomApplySettings : pb::GeneratedMessageLite<CustomApplySettings> {
        /// <summary>
        /// Every optional argument gets a non-null value, so the default settings report all
        /// has-flags as true even though the values match the field initializers. For example,
        /// HasTickTargetsCount is true and TickTargetsCount is 1.
        /// </summary>
        private static readonly CustomApplySettings defaultInstance = new CustomApplySettings(global::Sh.Settings.TargetTypeTeam.NO_TEAM, 1F, 1F, false, global::Sh.Settings.WeaponRole.UNKNOWN_ROLE, false);
        private CustomApplySettings() { }
        
        /// <summary>
        /// Each nullable argument sets its has-flag from whether it is null, and its value from the
        /// argument or a fallback. Passing null for _tickTime gives HasTickTime false and TickTime
        /// 1, while passing 2.5 gives true and 2.5. Team is not optional and has no flag.
        /// </summary>
        public CustomApplySettings(global::Sh.Settings.TargetTypeTeam _team, float? _tickTargetsCount, float? _tickTime, bool? _ignorePreviousTarget, global::Sh.Settings.WeaponRole? _weaponRole, bool? _skipInitialTick) {
          team_ = _team;
          hasTickTargetsCount = _tickTargetsCount != null;
          tickTargetsCount_ = _tickTargetsCount ?? 1F;
          hasTickTime = _tickTime != null;
          tickTime_ = _tickTime ?? 1F;
          hasIgnorePreviousTarget = _ignorePreviousTarget != null;
          ignorePreviousTarget_ = _ignorePreviousTarget ?? false;
          hasWeaponRole = _weaponRole != null;
          weaponRole_ = _weaponRole ?? default(global::Sh.Settings.WeaponRole);
          hasSkipInitialTick = _skipInitialTick != null;
          skipInitialTick_ = _skipInitialTick ?? false;
        }
        
        /// <summary>
        /// Fills fields tag by tag. A field missing from the stream keeps its has-flag false and
        /// its initial value, so TickTargetsCount and TickTime read 1 and the rest read their type
        /// defaults.
        /// </summary>
        public CustomApplySettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadEnum(ref team_);
                break;
              }
              // Tags 21 and 29 are fields 2 and 3 as 32-bit floats, and each has-flag takes the
              // reader's return value directly.
              case 21: {
                hasTickTargetsCount = input.ReadFloat(out tickTargetsCount_);
                break;
              }
              case 29: {
                hasTickTime = input.ReadFloat(out tickTime_);
                break;
              }
              // Tags 32 and 48 are fields 4 and 6 as varint booleans, and tag 40 is field 5 as a
              // varint enum.
              case 32: {
                hasIgnorePreviousTarget = input.ReadBool(out ignorePreviousTarget_);
                break;
              }
              case 40: {
                // Unlike the other optional fields, hasWeaponRole is only ever raised here and
                // never cleared. A read that returns false leaves the flag as an earlier
                // occurrence set it.
                if (input.ReadEnum(ref weaponRole_)) {
                  hasWeaponRole = true;
                }
                break;
              }
              case 48: {
                hasSkipInitialTick = input.ReadBool(out skipInitialTick_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        
        static CustomApplySettings() {
          object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new CustomApplySettings(input, extensionRegistry);
        }
        
        public static CustomApplySettings DefaultInstance {
          get { return defaultInstance; }
        }
        
        public override CustomApplySettings DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private global::Sh.Settings.TargetTypeTeam team_;
        public global::Sh.Settings.TargetTypeTeam Team {
          get { return team_; }
        }
        
        private bool hasTickTargetsCount;
        private float tickTargetsCount_ = 1F;
        public bool HasTickTargetsCount {
          get { return hasTickTargetsCount; }
        }
        public float TickTargetsCount {
          get { return tickTargetsCount_; }
        }
        
        private bool hasTickTime;
        private float tickTime_ = 1F;
        public bool HasTickTime {
          get { return hasTickTime; }
        }
        public float TickTime {
          get { return tickTime_; }
        }
        
        private bool hasIgnorePreviousTarget;
        private bool ignorePreviousTarget_;
        public bool HasIgnorePreviousTarget {
          get { return hasIgnorePreviousTarget; }
        }
        public bool IgnorePreviousTarget {
          get { return ignorePreviousTarget_; }
        }
        
        private bool hasWeaponRole;
        private global::Sh.Settings.WeaponRole weaponRole_;
        public bool HasWeaponRole {
          get { return hasWeaponRole; }
        }
        public global::Sh.Settings.WeaponRole WeaponRole {
          get { return weaponRole_; }
        }
        
        private bool hasSkipInitialTick;
        private bool skipInitialTick_;
        public bool HasSkipInitialTick {
          get { return hasSkipInitialTick; }
        }
        public bool SkipInitialTick {
          get { return skipInitialTick_; }
        }
        
        /// <summary>
        /// Team is written on every call. Each optional field is written only when its has-flag is
        /// set, whatever its value.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteEnum(1, (int) Team, Team);
          if (HasTickTargetsCount) {
            output.WriteFloat(2, TickTargetsCount);
          }
          if (HasTickTime) {
            output.WriteFloat(3, TickTime);
          }
          if (HasIgnorePreviousTarget) {
            output.WriteBool(4, IgnorePreviousTarget);
          }
          if (HasWeaponRole) {
            output.WriteEnum(5, (int) WeaponRole, WeaponRole);
          }
          if (HasSkipInitialTick) {
            output.WriteBool(6, SkipInitialTick);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        /// <summary>
        /// Mirrors WriteTo field for field with the same has-flag checks, so a change to one has to
        /// be made in the other to keep the size in step with the bytes written.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Team);
          if (HasTickTargetsCount) {
            size += pb::CodedOutputStream.ComputeFloatSize(2, TickTargetsCount);
          }
          if (HasTickTime) {
            size += pb::CodedOutputStream.ComputeFloatSize(3, TickTime);
          }
          if (HasIgnorePreviousTarget) {
            size += pb::CodedOutputStream.ComputeBoolSize(4, IgnorePreviousTarget);
          }
          if (HasWeaponRole) {
            size += pb::CodedOutputStream.ComputeEnumSize(5, (int) WeaponRole);
          }
          if (HasSkipInitialTick) {
            size += pb::CodedOutputStream.ComputeBoolSize(6, SkipInitialTick);
          }
          return size;
        }
        
        /// <summary>
        /// Every instance returns 0, which stays consistent with the flag-aware Equals below.
        /// </summary>
        public override int GetHashCode() {
          return 0;
        }
        
        public override bool Equals(object obj) {
          CustomApplySettings other = obj as CustomApplySettings;
          if (other == null) return false;
          if (Team != other.Team) return false;
          // Has-flags must match, and values are compared only when set: two instances that both
          // leave tickTime unset are equal even if their stored TickTime values differ. Floats use
          // float.Equals, under which NaN equals NaN.
          if (hasTickTargetsCount != other.hasTickTargetsCount || (hasTickTargetsCount && !TickTargetsCount.Equals(other.TickTargetsCount))) return false;
          if (hasTickTime != other.hasTickTime || (hasTickTime && !TickTime.Equals(other.TickTime))) return false;
          if (hasIgnorePreviousTarget != other.hasIgnorePreviousTarget || (hasIgnorePreviousTarget && !IgnorePreviousTarget.Equals(other.IgnorePreviousTarget))) return false;
          if (hasWeaponRole != other.hasWeaponRole || (hasWeaponRole && !WeaponRole.Equals(other.WeaponRole))) return false;
          if (hasSkipInitialTick != other.hasSkipInitialTick || (hasSkipInitialTick && !SkipInitialTick.Equals(other.SkipInitialTick))) return false;
          return true;
        }
        
        /// <summary>
        /// The has-flags decide whether each optional field is printed, while team is always passed
        /// as present.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("team", true, Team, writer);
          PrintField("tickTargetsCount", hasTickTargetsCount, TickTargetsCount, writer);
          PrintField("tickTime", hasTickTime, TickTime, writer);
          PrintField("ignorePreviousTarget", hasIgnorePreviousTarget, IgnorePreviousTarget, writer);
          PrintField("weaponRole", hasWeaponRole, WeaponRole, writer);
          PrintField("skipInitialTick", hasSkipInitialTick, SkipInitialTick, writer);
        }
      }
      
    }
    #endregion
    
    private global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplyType type_;
    public global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplyType Type {
      get { return type_; }
    }
    
    private global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplySettings applySettings_;
    public global::Sh.Settings.SubabilityCustomApplyAbility.Types.CustomApplySettings ApplySettings {
      get { return applySettings_; }
    }
    
    #pragma warning disable 1591, 0612, 3021
    private sco::ReadOnlyCollection<float> durationGrades_;
    public bool DurationGradesNullOrEmpty {
      get {
        return durationGrades_.Count == 0;
      }
    }
    public sco::ReadOnlyCollection<float> DurationGradesList {
      get { return durationGrades_; }
    }
    #pragma warning restore 1591, 0612, 3021
    
    /// <summary>
    /// Type is written on every call. Field 2 is written only when settings are present, and field
    /// 3 only when the list has elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) Type, Type);
      if (applySettings_ != null) {
        output.WriteMessage(2, applySettings_);
      }
      if (durationGrades_ != null && durationGrades_.Count > 0) {
        output.WriteFloatArray(3, durationGrades_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Grades count 5 bytes each: 4 for the float and 1 for a tag. Example: type RANDOM takes 2
    /// bytes (1 tag byte plus 1 varint byte for 0), so with no settings and 4 grades the total is 2
    /// + 20 = 22.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      if (applySettings_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, applySettings_);
      }
      {
        int dataSize = 0;
        dataSize = 4 * durationGrades_.Count;
        size += dataSize;
        size += 1 * durationGrades_.Count;
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      SubabilityCustomApplyAbility other = obj as SubabilityCustomApplyAbility;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      // Null settings on both sides compare equal. When only this side holds settings,
      // CustomApplySettings.Equals returns false for the null other.
      if ((applySettings_ == null && other.applySettings_ != null) || (applySettings_ != null && !applySettings_.Equals(other.applySettings_))) return false;
      // Lists with the same reference skip the scan. Otherwise the counts and then each element
      // must match under !=, so a NaN grade never matches.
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
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, Type, writer);
      // applySettings is passed as present on every call, whether or not it is null.
      PrintField("applySettings", true, applySettings_, writer);
      PrintField("durationGrades", durationGrades_, writer);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SubabilityCustomApplyAbilityEntry : pb::GeneratedMessageLite<SubabilityCustomApplyAbilityEntry> {
    /// <summary>
    /// Default entry has duration 0.
    /// </summary>
    private static readonly SubabilityCustomApplyAbilityEntry defaultInstance = new SubabilityCustomApplyAbilityEntry(0F);
    
    /// <summary>
    /// Shares 118 with SubabilityCustomApplyAbility.ExtFieldNumber, but the two extend different
    /// messages.
    /// </summary>
    public const int ExtFieldNumber = 118;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.SubabilityCustomApplyAbilityEntry> Ext;
    private SubabilityCustomApplyAbilityEntry() { }
    
    public SubabilityCustomApplyAbilityEntry(float _duration) {
      duration_ = _duration;
    }
    
    /// <summary>
    /// Only tag 13, field 1 as a 32-bit float, is read. Other tags besides 0 and end-group go to
    /// ParseUnknownField, and a missing field leaves the duration at 0.
    /// </summary>
    public SubabilityCustomApplyAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static SubabilityCustomApplyAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SubabilityCustomApplyAbilityEntry(input, extensionRegistry);
    }
    
    public static SubabilityCustomApplyAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SubabilityCustomApplyAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private float duration_;
    public float Duration {
      get { return duration_; }
    }
    
    /// <summary>
    /// The duration is written even when 0, so the output is always 5 bytes: a 1-byte tag and 4
    /// bytes of float.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, Duration);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, Duration);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compared with !=, so a NaN duration never equals another entry's duration.
    /// </summary>
    public override bool Equals(object obj) {
      SubabilityCustomApplyAbilityEntry other = obj as SubabilityCustomApplyAbilityEntry;
      if (other == null) return false;
      if (Duration != other.Duration) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("duration", true, duration_, writer);
    }
  }
  
}

#endregion Designer generated code
