using Sh.Rooms;
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// The server paid out a rewarded video for shorter training: every training room locked by
    /// that video gets its time decrease.
    /// </summary>
    public class DecreaseTrainTimeNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            foreach (RoomBase room in Game.Instance.Location.Rooms)
            {
                TrainingRoomStateHolder training = room.GetTraining();
                if (training != null && training.ForceLockedByWatchingVideo)
                {
                    training.ApplyTimeDecreaseByWatchingVideo();
                }
            }
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
