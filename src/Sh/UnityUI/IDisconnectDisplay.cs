/*
 * Disconnect indicator that is set per source type, switched on or off, or reset.
 */
namespace Sh.UnityUI
{
    public interface IDisconnectDisplay
    {
        void SetDisconnectionState(DisconnectionDisplayType type, bool disconnected);
        void SetEnabled(bool value);
        void ResetAll();
    }
}
