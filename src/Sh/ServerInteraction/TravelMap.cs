/*
 * Holds a Descriptor field that its static constructor sets to null, and an extension-registration
 * method whose body adds nothing.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class TravelMap {
    #region Static variables
    internal static readonly object Descriptor;
    #endregion

    static TravelMap() {
      Descriptor = null;
    }

    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
  }
}
