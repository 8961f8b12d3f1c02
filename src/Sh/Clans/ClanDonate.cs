/*
 * Defines the clan donation contract and the results of a donation check. CanDonate returns one
 * CanDonateResult for a request event, and TryDonate acts on the same event type. RequestDonate
 * asks for a resource by its type.
 */
using Sh.Settings;

namespace Sh.Clans
{
    public enum CanDonateResult
    {
        Success,
        CannotDonateSelf,
        CannotDonateByPerDayCount,
        CannotDonateByPerBidCount,
        CannotDonateRequestIsFull,
        CannotDonateLocked,
        CannotDonateNotEnoughResources
    }

    /// <summary>
    /// Resource requests and donations between clan mates.
    /// </summary>
    public interface IClanDonateSystem
    {
        bool RequestIsOnCooldown();

        int GetRequestLeftCooldownTime();

        void RequestDonate(ResourceType resourceType);

        CanDonateResult CanDonate(ClanEventRequestDonate clanEvent);

        void TryDonate(ClanEventRequestDonate clanEvent);

        int GetDonatedTodayPieces();

        int GetDonatedPiecesResetTime();
    }
}
