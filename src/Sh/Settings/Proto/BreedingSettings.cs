/*
 * A static holder whose Descriptor stays null; the breeding settings messages read it in their
 * static constructors, and RegisterAllExtensions adds nothing.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class BreedingSettings {
    internal static readonly object Descriptor;

    static BreedingSettings() {
      Descriptor = null;
    }

    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}
