/*
 * Processes server notifications one at a time and releases its resources on Dispose.
 */
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    public interface INotificationProcessor
    {
        void Process(Notification notification);

        void Dispose();
    }
}
