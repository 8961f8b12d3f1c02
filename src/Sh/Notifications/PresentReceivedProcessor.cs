using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A present another player sent arrives among the owner's received presents; presents whose
    /// settings are gone are dropped.
    /// </summary>
    public class PresentReceivedProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            var entry = notification.GetExtension<PresentReceivedNotification>(PresentReceivedNotification.Ext).Present;
            var present = DataHelper.Presents.GetPresent(entry.PresentId);
            if (present == null)
            {
                Utils.Log.Logger.Error("PresentReceivedProcessor.Process unknown present " + entry.PresentId);
                return;
            }

            Main.Instance.Session.Presents.AddReceivedPresentFromNotification(new PresentData(present.ToProto(), entry), notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
