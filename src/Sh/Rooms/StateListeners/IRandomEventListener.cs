/*
 * Notified when a room's random event starts and finishes.
 */
namespace Sh.Rooms.StateListeners
{
    public interface IRandomEventListener
    {
        void OnRandomEventStarted();

        void OnRandomEventFinished();
    }
}
