/*
 * Holds a static descriptor field that the static constructor sets to null, and an
 * extension-registration method that adds nothing to the registry it is given.
 */
#region Designer generated code
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class PlayerProfileData {
    #region Static variables
    internal static readonly object Descriptor;

    #endregion
    #region Extensions
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static constructor
    static PlayerProfileData() {
      Descriptor = null;
    }
    #endregion
  }
}
#endregion Designer generated code
