/*
 * Declares the player's clan as dialogs and event builders use it: membership and lock checks, the
 * player's clan and role, join eligibility, the clan resource manager, and requests to create,
 * edit, leave or join a clan.
 */
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// The player's clan as dialogs and event builders use it.
    /// </summary>
    public interface IClanManager
    {
        ClanEventsDispatcher EventDispatcher { get; }

        bool IsPlayerInClan();

        bool IsLocked();

        IClanDataFull GetPlayerClan();

        IClanDataFull GetPlayerClanSafe();

        IClanRole GetPlayerRole();

        bool CanTryJoinToClan(IClanData data);

        IClanResourceManager GetClanResourceManager();

        void CreateClan(ClanInfo newInfo);

        void EditClan(EditClanInfo newInfo);

        void LeaveClan();

        void TryJoinClan(IClanData clanData);
    }
}
