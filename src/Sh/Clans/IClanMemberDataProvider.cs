using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A clan member as lists, tooltips and role operations read it.
    /// </summary>
    public interface IClanMemberDataProvider
    {
        int GameId { get; }

        string Name { get; }

        int Level { get; }

        int Rating { get; }

        int Donations { get; }

        int ClanResources { get; }

        IClanRole Role { get; }

        int JoinTime { get; }

        Character Character { get; }
    }
}
