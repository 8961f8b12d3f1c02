/*
 * Holds a clan role and clan id as readonly fields set once by the constructor.
 */
namespace Sh.Clans
{
    public class PlayerAsClanMember
    {
        public readonly IClanRole Role;
        public readonly int ClanId;

        public PlayerAsClanMember(IClanRole role, int clanId)
        {
            this.Role = role;
            this.ClanId = clanId;
        }
    }
}
