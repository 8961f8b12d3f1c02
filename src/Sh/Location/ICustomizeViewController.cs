/*
 * Pairs three item-loaded events with Dispatch methods that take the same item id. It also exposes
 * the current background and bridge ids and the walls texture.
 */
using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    public interface ICustomizeViewController
    {
        event System.Action<int> BridgeLoaded;
        event System.Action<int> BackgroundLoaded;
        event System.Action<int> WallsLoaded;

        void DispatchBridgeLoaded(int itemId);
        void DispatchBackgroundLoaded(int itemId);
        void DispatchWallsLoaded(int itemId);
        int GetBackgroundId();
        int GetBridgeId();
        Texture GetWallsTexture();
    }
}
