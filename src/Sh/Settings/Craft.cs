/*
 * Holds a Descriptor field that the static constructor sets to null, plus an
 * extension-registration method with an empty body, so calling it leaves the registry unchanged.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Craft {
    internal static readonly object Descriptor;
    static Craft() {
      Descriptor = null;
    }
    
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
  #endregion

}

#endregion Designer generated code
