using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;

namespace Sh.Notifications
{
    /// <summary>
    /// A clan war ended: the clan war's short state is asked for again, and the notification goes
    /// on to the news processor it wraps.
    /// </summary>
    public class ClanWarFinishedNotificationProcess : INotificationProcessor
    {
        private readonly INotificationProcessor _newsProcessor;

        public ClanWarFinishedNotificationProcess(INotificationProcessor newsProcessor)
        {
            _newsProcessor = newsProcessor;
        }

        public void Process(Notification notification)
        {
            ClanWarsCommands.RequestShortClanWarState();
            _newsProcessor.Process(notification);
        }

        public void Dispose()
        {
            _newsProcessor.Dispose();
        }
    }
}
