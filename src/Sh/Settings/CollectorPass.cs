/*
 * Provides an extension registration hook that adds nothing and a Descriptor field that its static
 * constructor always leaves null.
 */
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class CollectorPass {
    #region Extension registration
    public static void RegisterAllExtensions(Google.ProtocolBuffers.ExtensionRegistry registry) {
    }
    #endregion
    #region Descriptor
    internal static readonly object Descriptor;
    static CollectorPass() {
      Descriptor = null;
    }
    #endregion
  }
  
}
