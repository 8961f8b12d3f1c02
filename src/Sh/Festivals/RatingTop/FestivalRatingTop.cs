using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Festivals.RatingTop
{
    /// <summary>
    /// A festival rating top: the records the server sent, the player's own score, the rewards by
    /// place and the time the top closes. Asks for a forced refresh through the given action.
    /// </summary>
    public abstract class FestivalRatingTop
    {
        private readonly IList<TopPlaceReward> _placeRewards;
        private readonly Action _forceUpdate;

        protected FestivalRatingTop(IList<TopPlaceReward> placeRewards, int topSize, int closeTime, Action forceUpdate)
        {
            _placeRewards = placeRewards;
            TopSize = topSize;
            CloseTime = closeTime;
            _forceUpdate = forceUpdate;
        }

        public event Action OnChanged;

        public int TopSize { get; private set; }

        public int CloseTime { get; private set; }

        public int PlayerScore { get; private set; }

        public abstract IList<IRatingTopRecord> Records { get; }

        /// <summary>
        /// Rewards of the bracket the place falls in: brackets start at their Place and end before
        /// the next one's; the last runs to the top size.
        /// </summary>
        public IList<Reward> GetRewards(int place)
        {
            for (int i = _placeRewards.Count - 1; i >= 0; i--)
            {
                if (place >= _placeRewards[i].Place && place <= TopSize)
                {
                    return _placeRewards[i].RewardsList;
                }
            }
            return new List<Reward>();
        }

        public void ForceUpdate()
        {
            if (_forceUpdate != null)
            {
                _forceUpdate();
            }
        }

        /// <summary>
        /// Replaces the records with the server's entries, placed in the order they came.
        /// </summary>
        public void SetRecordsFromSerialized(IList<TopEntry> entries, int playerScore)
        {
            PlayerScore = playerScore;
            FillRecords(entries);
            if (OnChanged != null)
            {
                OnChanged();
            }
        }

        protected abstract void FillRecords(IList<TopEntry> entries);
    }

    public class FestivalRatingTop<T> : FestivalRatingTop where T : IRatingTopRecord
    {
        private readonly Func<T> _createRecord;
        private readonly List<IRatingTopRecord> _records = new List<IRatingTopRecord>();

        public FestivalRatingTop(IList<TopPlaceReward> placeRewards, int topSize, Func<T> createRecord, int closeTime, Action forceUpdate)
            : base(placeRewards, topSize, closeTime, forceUpdate)
        {
            _createRecord = createRecord;
        }

        public override IList<IRatingTopRecord> Records
        {
            get { return _records; }
        }

        protected override void FillRecords(IList<TopEntry> entries)
        {
            _records.Clear();
            for (int i = 0; i < entries.Count; i++)
            {
                T record = _createRecord();
                record.InitFromSerialized(entries[i], i + 1);
                _records.Add(record);
            }
            _records.Sort();
        }
    }

    /// <summary>
    /// A player's row of a festival top.
    /// </summary>
    public class PlayerRatingTopRecord : IRatingTopRecord
    {
        public static PlayerRatingTopRecord CreateForGameOwner()
        {
            return new PlayerRatingTopRecord();
        }

        public int Place { get; private set; }

        public int CharacterId { get; private set; }

        public int Score { get; private set; }

        public CharacterWithClanInfo Player { get; private set; }

        public bool IsGameOwner
        {
            get { return Main.Instance.Session.Owner.Id == CharacterId; }
        }

        public void InitFromSerialized(TopEntry topEntry, int place)
        {
            Player = topEntry.Player;
            CharacterId = topEntry.Player.Character.Id;
            Score = topEntry.Scores;
            Place = place;
        }

        public int CompareTo(IRatingTopRecord other)
        {
            return Place.CompareTo(other.Place);
        }
    }
}
