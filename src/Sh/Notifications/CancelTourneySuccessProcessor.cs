using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// The server confirmed that the player left the tourney. The notification carries nothing the client keeps: it is logged and confirmed.
    /// </summary>
    public class CancelTourneySuccessProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Utils.Log.Logger.Log("CancelTourneySuccessProcessor.Process " + notification.Id);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
