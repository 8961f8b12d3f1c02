/*
 * Declares a static Descriptor that its static constructor always sets to null, plus an extension
 * registration method with an empty body that leaves any given registry unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {

  #region Static variables
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Crusade {
    internal static readonly object Descriptor;
    static Crusade() {
      Descriptor = null;
    }
    #endregion
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
  }
  
}

#endregion Designer generated code
