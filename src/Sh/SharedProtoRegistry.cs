/*
 * Holds one shared protobuf extension registry, created at type initialization.
 */
using Google.ProtocolBuffers;
using Sh.Settings;

namespace Sh
{
    public static class SharedProtoRegistry
    {
        public static ExtensionRegistry instance = ExtensionRegistry.CreateInstance();
    }
}
