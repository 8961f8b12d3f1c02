/*
 * News entry for being excluded from a clan. Clan data comes from the notification's clan, and the
 * localized text, fetched on each read, fills in that clan's name.
 */
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.News
{
    /// <summary>
    /// The player was excluded from a clan.
    /// </summary>
    public class KickedFromClanNewsMessage : BaseClanNewsMessage
    {
        public KickedFromClanNewsMessage(Notification notification, KickedFromClanNotification concreteExtension)
            : base(notification, new ClanData(concreteExtension.Clan))
        {
        }

        public override string LocalizedHeader => Localization.Get("LID.Clans.News.KickedFromClan.Header");

        public override string LocalizedText => Localization.Get("LID.Clans.News.KickedFromClan.Text", GetClanData().Name);
    }
}
