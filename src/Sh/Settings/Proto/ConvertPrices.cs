/*
 * Provides the extension-registration hook and descriptor slot for this proto group; registration
 * adds nothing and the descriptor is null.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings.Proto {
  
  [global::System.Diagnostics.DebuggerNonUserCode()]
  public static class ConvertPrices {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor = null;
    #endregion
  }
}
