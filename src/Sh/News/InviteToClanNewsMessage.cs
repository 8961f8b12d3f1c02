/*
 * News entry for a clan invitation. The base class gets the notification and clan data built from
 * the invite's clan, the inviter is kept for GetCharacter, and the text inserts the clan's name
 * into a localized string.
 */
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.News
{
    /// <summary>
    /// A clan invites the player; the news shows the clan and who invited.
    /// </summary>
    public class InviteToClanNewsMessage : BaseClanNewsMessage
    {
        private readonly Character _inviter;

        public InviteToClanNewsMessage(Notification notification, InviteToClanNotification concreteExtension)
            : base(notification, new ClanData(concreteExtension.Clan))
        {
            _inviter = concreteExtension.Inviter;
        }

        public override string LocalizedHeader => Localization.Get("LID.Clans.News.InviteToClan.Header");

        public override string LocalizedText => Localization.Get("LID.Clans.News.InviteToClan.Text", GetClanData().Name);

        public Character GetCharacter()
        {
            return _inviter;
        }
    }
}
