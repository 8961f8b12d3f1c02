/*
 * News entry for a declined join request. Clan data is built from the declined clan, and the
 * localized header and text are fetched on each read, the text filled with the clan's name.
 */
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.News
{
    /// <summary>
    /// A clan declined the player's request to join.
    /// </summary>
    public class JoinToClanRequestCancelledNewsMessage : BaseClanNewsMessage
    {
        public JoinToClanRequestCancelledNewsMessage(Notification notification, JoinClanRequestDeclinedNotification concreteExtension)
            : base(notification, new ClanData(concreteExtension.Clan))
        {
        }

        public override string LocalizedHeader => Localization.Get("LID.Clans.News.JoinRequestDeclined.Header");

        public override string LocalizedText => Localization.Get("LID.Clans.News.JoinRequestDeclined.Text", GetClanData().Name);
    }
}
