using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News.TopAwards
{
    /// <summary>
    /// A notice without rewards (a top award, a finished training, a new pvp point); its title
    /// and text are named after the notification's type.
    /// </summary>
    public class TopAwardsNewsMessage : RewardsNotificationNewsMessage
    {
        private static readonly IList<Reward> EmptyList = new List<Reward>().AsReadOnly();

        public TopAwardsNewsMessage(Notification notification)
            : base(notification, new NewsMessage("LID.News." + notification.Type + ".Title", "LID.News." + notification.Type + ".Description", "newsMailTopAwards"))
        {
            RewardWasClaimed = true;
        }

        public override IList<Reward> Rewards => EmptyList;

        /// <summary>
        /// With nothing to claim, reading the notice is what confirms it to the server.
        /// </summary>
        public override void SetWasRead()
        {
            if (!WasRead)
            {
                NotificationCommand.Apply(GetNotificationId());
            }
            base.SetWasRead();
        }
    }
}
