/*
 * Holds a Descriptor field that its static constructor sets to null, plus an extension hook that
 * adds nothing to the registry.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Captcha {
    internal static readonly object Descriptor;

    static Captcha() {
      Descriptor = null;
    }

    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}
