  /*
   * Static holder whose extension-registration hook registers nothing and whose Descriptor its
   * static constructor sets to null.
   */
  using Google.ProtocolBuffers;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class DefaultLocation {

    #region Extension registration
    /// <summary>
    /// Accepts a registry but adds no extensions to it.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion

    static DefaultLocation() {
      Descriptor = null;
    }
  }
  
}
