/*
 * Keeps a Descriptor field that its static constructor sets to null, and an extension hook that
 * registers nothing.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Chest {
    internal static readonly object Descriptor;

    static Chest() {
      Descriptor = null;
    }

    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}
