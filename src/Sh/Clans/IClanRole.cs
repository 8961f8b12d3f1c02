using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans
{
    /// <summary>
    /// One rank of a clan as the clan settings define it, linked to the ranks just below and above
    /// it in priority order.
    /// </summary>
    public interface IClanRole
    {
        ClanMemberRole Role { get; }

        string LocalizedName { get; }

        IClanRole Previous { get; }

        IClanRole Next { get; }

        bool HasAlias { get; }

        bool CanEditSquad { get; }

        bool CanEditClanWarMap { get; }

        bool CanDistributeRewards { get; }

        GlobalClanSettings.Types.RoleAuthorities Authorities { get; }
    }
}
