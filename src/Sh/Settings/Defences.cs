  /*
   * Static holder with an empty extension-registration hook and a Descriptor that stays null after
   * static initialization.
   */
  using Google.ProtocolBuffers;
  using pb = global::Google.ProtocolBuffers;
  
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Defences {

    #region Extension registration
    /// <summary>
    /// Accepts a registry but leaves it unchanged.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion

    static Defences() {
      Descriptor = null;
    }
  }
  
}
