/*
 * Describes a tutorial as an immutable protocol buffer message: an id, repeated triggers, steps
 * and restrictions, and two optional flags. No repeated field is ever null after construction,
 * because each constructor substitutes a cached empty ReadOnlyCollection when nothing was given or
 * read. The stream constructor fills fields by tag, WriteTo and CalcSerializedSize emit them in
 * field order 1 to 6, and Equals compares lists element by element in order. Each flag pairs a
 * value with a has flag, so an unset flag and a flag set to its default are kept apart.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Tutorial : pb::GeneratedMessageLite<Tutorial> {
    private static readonly Tutorial defaultInstance;
    /// <summary>
    /// Starts every list as the shared empty collection, so the Count checks in the NullOrEmpty
    /// properties never see null.
    /// </summary>
    private Tutorial() {
      triggers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Trigger>();
      steps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialStep>();
      restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
    }
    public Tutorial(int _id, global::System.Collections.Generic.IList<global::Sh.Settings.Trigger> _triggers, global::System.Collections.Generic.IList<global::Sh.Settings.TutorialStep> _steps, bool? _skipOnReload, bool? _resetToMainScreen, global::System.Collections.Generic.IList<global::Sh.Settings.Restriction> _restrictions) {
      id_ = _id;
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
      // list show through this message.
      triggers_ = _triggers != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Trigger>(_triggers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Trigger>();
      steps_ = _steps != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TutorialStep>(_steps) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialStep>();
      // A null flag leaves the has flag false; true or false sets it.
      if (_skipOnReload != null) { skipOnReload_ = _skipOnReload.Value; hasSkipOnReload = true; }
      if (_resetToMainScreen != null) { resetToMainScreen_ = _resetToMainScreen.Value; hasResetToMainScreen = true; }
      restrictions_ = _restrictions != null ? new sco::ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
    }
    private readonly int id_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Trigger> triggers_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TutorialStep> steps_;
    private readonly bool hasSkipOnReload;
    private readonly bool skipOnReload_;
    private readonly bool hasResetToMainScreen;
    /// <summary>
    /// A parsed message without field 5 reports ResetToMainScreen as true while
    /// HasResetToMainScreen stays false.
    /// </summary>
    private readonly bool resetToMainScreen_ = true;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
    public Tutorial(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Tags: 8 is the id varint; 18, 26 and 50 are triggers, steps and restrictions as
      // length-delimited messages; 32 and 40 are the two flags as varints. For example, 50 is
      // field 6 shifted left three bits plus wire type 2.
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
          case 18: {
            triggers_ = input.ReadMessageArray<global::Sh.Settings.Trigger>(tag, global::Sh.Settings.Trigger.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            steps_ = input.ReadMessageArray<global::Sh.Settings.TutorialStep>(tag, global::Sh.Settings.TutorialStep.DefaultInstance, extensionRegistry);
            break;
          }
          case 32: {
            // The read's result doubles as the has flag, so a flag present on the wire with value
            // false still counts as set.
            hasSkipOnReload = input.ReadBool(out skipOnReload_);
            break;
          }
          case 40: {
            hasResetToMainScreen = input.ReadBool(out resetToMainScreen_);
            break;
          }
          case 50: {
            restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // This constructor does not run the private one, so lists never seen on the wire are still
      // null here and get the cached empty collections.
      if (triggers_ == null) {
        triggers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Trigger>();
      }
      if (steps_ == null) {
        steps_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TutorialStep>();
      }
      if (restrictions_ == null) {
        restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
      }
      input.CheckLastTagZero();
    }
    static Tutorial() { 
      // The default instance has both flags set, skip-on-reload false and reset-to-main-screen
      // true, with all three lists empty.
      defaultInstance = new Tutorial(0, null, null, false, true, null);
      // Forces Proto.Tutorial's static initializer to run when this type is first used.
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new Tutorial(input, extensionRegistry); }
    public static Tutorial DefaultInstance { get { return defaultInstance; } }
    public override Tutorial DefaultInstanceForType { get { return DefaultInstance; } }
    public int Id {
      get { return id_; }
    }
    public bool TriggersNullOrEmpty {
      // The list is never null after construction, so only the count is checked.
      get { return triggers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Trigger> TriggersList {
      get { return triggers_; }
    }
    public bool StepsNullOrEmpty {
      get { return steps_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.TutorialStep> StepsList {
      get { return steps_; }
    }
    public bool HasSkipOnReload {
      get { return hasSkipOnReload; }
    }
    public bool SkipOnReload {
      get { return skipOnReload_; }
    }
    public bool HasResetToMainScreen {
      get { return hasResetToMainScreen; }
    }
    public bool ResetToMainScreen {
      get { return resetToMainScreen_; }
    }
    public bool RestrictionsNullOrEmpty {
      get { return restrictions_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
      get { return restrictions_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, id_);
      // Empty lists produce no bytes here, which matches the size calculation, where an empty loop
      // adds nothing.
      if (triggers_ != null && triggers_.Count > 0) {
        output.WriteMessageArray(2, triggers_);
      }
      if (steps_ != null && steps_.Count > 0) {
        output.WriteMessageArray(3, steps_);
      }
      if (hasSkipOnReload) {
        output.WriteBool(4, skipOnReload_);
      }
      if (hasResetToMainScreen) {
        output.WriteBool(5, resetToMainScreen_);
      }
      if (restrictions_ != null && restrictions_.Count > 0) {
        output.WriteMessageArray(6, restrictions_);
      }
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    /// <summary>
    /// Each list element costs its tag, a length prefix and its own size; for example, two triggers
    /// of 3 bytes each add 2 × (1 + 1 + 3) = 10 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
      if (triggers_ != null) {
        foreach (global::Sh.Settings.Trigger i in triggers_)
          size += pb::CodedOutputStream.ComputeMessageSize(2, i);
      }
      if (steps_ != null) {
        foreach (global::Sh.Settings.TutorialStep i in steps_)
          size += pb::CodedOutputStream.ComputeMessageSize(3, i);
      }
      if (hasSkipOnReload) {
        size += pb::CodedOutputStream.ComputeBoolSize(4, skipOnReload_);
      }
      if (hasResetToMainScreen) {
        size += pb::CodedOutputStream.ComputeBoolSize(5, resetToMainScreen_);
      }
      if (restrictions_ != null) {
        foreach (global::Sh.Settings.Restriction i in restrictions_)
          size += pb::CodedOutputStream.ComputeMessageSize(6, i);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      Tutorial other = obj as Tutorial;
      if (other == null) return false;
      if (id_ != other.id_) return false;
      // The same collection object, such as two shared empty lists, skips the element walk.
      // Otherwise the counts must match and the elements must be equal at each index, so order
      // matters.
      if(triggers_ != other.triggers_) {
        if (triggers_.Count != other.triggers_.Count) return false;
        for (int ix=0; ix < triggers_.Count; ix++)
          if (!triggers_[ix].Equals(other.triggers_[ix])) return false;
      }
      if(steps_ != other.steps_) {
        if (steps_.Count != other.steps_.Count) return false;
        for (int ix=0; ix < steps_.Count; ix++)
          if (!steps_[ix].Equals(other.steps_[ix])) return false;
      }
      // Flag values are compared only when both messages have the flag set.
      if (hasSkipOnReload != other.hasSkipOnReload || hasSkipOnReload && !skipOnReload_.Equals(other.skipOnReload_)) return false;
      if (hasResetToMainScreen != other.hasResetToMainScreen || hasResetToMainScreen && !resetToMainScreen_.Equals(other.resetToMainScreen_)) return false;
      if(restrictions_ != other.restrictions_) {
        if (restrictions_.Count != other.restrictions_.Count) return false;
        for (int ix=0; ix < restrictions_.Count; ix++)
          if (!restrictions_[ix].Equals(other.restrictions_[ix])) return false;
      }
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("id", true, id_, writer);
      // The repeated fields use the PrintField overload that takes no has flag.
      PrintField("triggers", triggers_, writer);
      PrintField("steps", steps_, writer);
      PrintField("skipOnReload", hasSkipOnReload, skipOnReload_, writer);
      PrintField("resetToMainScreen", hasResetToMainScreen, resetToMainScreen_, writer);
      PrintField("restrictions", restrictions_, writer);
    }
  }
  
}
