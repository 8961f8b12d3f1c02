using Sh.Settings;

namespace Sh.Tourney
{
    /// <summary>
    /// One participant of the tourney: the server's data, with its score and place updated by the
    /// tourney's changes.
    /// </summary>
    public class TourneyParticipantInfo
    {
        private readonly ServerInteraction.TourneyParticipant _data;

        public TourneyParticipantInfo(ServerInteraction.TourneyParticipant data)
        {
            _data = data;
            Score = data.Score;
            Place = data.Place;
        }

        public int Id
        {
            get { return _data.Character.Character.Id; }
        }

        public string Name
        {
            get { return _data.Character.Character.Name; }
        }

        /// <summary>
        /// Null for a participant without a clan.
        /// </summary>
        public ServerInteraction.ClanInfo Clan
        {
            get { return _data.Character.HasClanInfo ? _data.Character.ClanInfo : null; }
        }

        public int Score { get; private set; }

        public int Place { get; private set; }

        public bool HasScoreForVictory
        {
            get { return _data.HasScoreForVictory; }
        }

        /// <summary>
        /// The score range a win against this participant gives.
        /// </summary>
        public IntRange GetScoreForVictory()
        {
            return _data.ScoreForVictory;
        }

        public bool IsMe()
        {
            return Id == Game.Id;
        }

        public void Update(ServerInteraction.TourneyParticipantScore score)
        {
            Score = score.Score;
            Place = score.Place;
        }

        /// <summary>
        /// First place first.
        /// </summary>
        public static int SortByPlace(TourneyParticipantInfo lhs, TourneyParticipantInfo rhs)
        {
            return lhs.Place.CompareTo(rhs.Place);
        }
    }
}
