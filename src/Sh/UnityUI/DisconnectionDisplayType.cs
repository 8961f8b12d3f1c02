/*
 * Disconnection sources shown: empty, server connector, resource loader and resources manifest.
 */
namespace Sh.UnityUI
{
    public enum DisconnectionDisplayType
    {
        Empty,
        ServerConnector,
        ResourceLoader,
        ResourcesManifest
    }
}
