/*
 * Registers three message extensions on AssistantRestriction, numbered 101, 102 and 103, for the
 * triggered-time, shown-time and shown-count detail messages. The static constructor builds each
 * GeneratedExtensionLite from the two default instances and the field number, then stores it in
 * the detail type's static Ext. RegisterAllExtensions adds those same objects to a registry so
 * that parsing an AssistantRestriction can recognize them.
 */
#region Designer generated code
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Sh.Settings.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class TutorialAssistant {
    #region Extensions
    internal static readonly object Descriptor;
    static TutorialAssistant() {
      // Descriptor stays null; message types read it only to force this static constructor to run.
      Descriptor = null;
      AssistantRestrictionTriggeredTime.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.AssistantRestriction, global::Sh.Settings.AssistantRestrictionTriggeredTime>("Sh.Settings.AssistantRestrictionTriggeredTime.ext", global::Sh.Settings.AssistantRestriction.DefaultInstance, null, global::Sh.Settings.AssistantRestrictionTriggeredTime.DefaultInstance, null, 101, pbd::FieldType.Message);
      AssistantRestrictionShownTime.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.AssistantRestriction, global::Sh.Settings.AssistantRestrictionShownTime>("Sh.Settings.AssistantRestrictionShownTime.ext", global::Sh.Settings.AssistantRestriction.DefaultInstance, null, global::Sh.Settings.AssistantRestrictionShownTime.DefaultInstance, null, 102, pbd::FieldType.Message);
      AssistantRestrictionShownCount.Ext = new pb::GeneratedExtensionLite<global::Sh.Settings.AssistantRestriction, global::Sh.Settings.AssistantRestrictionShownCount>("Sh.Settings.AssistantRestrictionShownCount.ext", global::Sh.Settings.AssistantRestriction.DefaultInstance, null, global::Sh.Settings.AssistantRestrictionShownCount.DefaultInstance, null, 103, pbd::FieldType.Message);
    }
    /// <summary>
    /// Any access to this class, including this call, runs the static constructor first, so the Ext
    /// fields added here are already built.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Sh.Settings.AssistantRestrictionTriggeredTime.Ext);
      registry.Add(global::Sh.Settings.AssistantRestrictionShownTime.Ext);
      registry.Add(global::Sh.Settings.AssistantRestrictionShownCount.Ext);
    }
    #endregion
    
  }
}
#endregion Designer generated code
