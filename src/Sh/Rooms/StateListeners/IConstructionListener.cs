/*
 * Notified when construction starts and completes, on instant upgrades, and when a grade is
 * cancelled.
 */
namespace Sh.Rooms.StateListeners
{
    public interface IConstructionListener
    {
        void OnConstructionStarted();

        void OnConstructionComplete();

        void OnInstantUpgrade();

        void CancelGrade();
    }
}
