/*
 * Static holder that CreatureBehavior, MobLevel and MobSettings initialize by reading Descriptor
 * in their own static constructors. Its static constructor sets Descriptor to null, and it
 * registers no extensions.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings.Proto {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class BattleSettings {

    #region Static variables

    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// Adds nothing to the given registry.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static constructor
    static BattleSettings() {
      Descriptor = null;
    }
    #endregion
  }

  #endregion
  
}

#endregion Designer generated code
