/*
 * Keeps a Descriptor field that its static constructor sets to null, and an extension registration
 * hook that adds nothing.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class ChestRewardInfo {
    internal static readonly object Descriptor;

    static ChestRewardInfo() {
      Descriptor = null;
    }

    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}
