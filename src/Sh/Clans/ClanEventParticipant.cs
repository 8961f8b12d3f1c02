using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// A member named by a clan event, with the role they had when it happened. Invalid stands in
    /// for events without a participant.
    /// </summary>
    public class ClanEventParticipant
    {
        public static readonly ClanEventParticipant Invalid = new ClanEventParticipant(null, 0, string.Empty, 0, DataHelperClans.RoleError);

        private ClanEventParticipant(Character character, int gameId, string name, int level, IClanRole role)
        {
            Character = character;
            GameId = gameId;
            Name = name;
            Level = level;
            Role = role;
            RoleBeforeEvent = role;
        }

        public static ClanEventParticipant CreateFromCharacter(Character character, IClanRole role)
        {
            return new ClanEventParticipant(character, character.Id, character.Name, character.Level, role);
        }

        public static ClanEventParticipant CreateFromClanMember(ClanMember member, IClanRole role)
        {
            return CreateFromCharacter(member.Character, role);
        }

        /// <summary>
        /// Null for Invalid.
        /// </summary>
        public Character Character { get; private set; }

        public int GameId { get; private set; }

        public int MemberId
        {
            get { return GameId; }
        }

        public string Name { get; private set; }

        public int Level { get; private set; }

        public IClanRole Role { get; private set; }

        public IClanRole RoleBeforeEvent { get; private set; }
    }
}
