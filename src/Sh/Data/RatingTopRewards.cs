/*
 * Turns per-place reward settings into consecutive place ranges, each paired with its reward list,
 * for a rating top. The constructor sorts the settings by starting place. Each range ends one
 * place before the next setting starts, and the last range runs to maxPlace. Each RewardPerPlaces
 * holds a fixed default reward list and an optional additional list that callers can set or remove
 * later. Its Rewards getter merges the two lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;

namespace Sh.Data
{
    public class RatingTopRewards
    {
        private readonly List<RewardPerPlaces> _rewards;

        /// <summary>
        /// Example: settings at places 1, 4 and 11 with maxPlace 50 give ranges 1–3, 4–10 and
        /// 11–50. An empty settings sequence leaves the list empty.
        /// </summary>
        public RatingTopRewards(IEnumerable<TopPlaceReward> settings, int maxPlace)
        {
            _rewards = new List<RewardPerPlaces>();
            var settingsList = settings.ToList();
            settingsList.Sort((a, b) => a.Place - b.Place);
            for (int i = 0; i < settingsList.Count; i++) {
                int min = settingsList[i].Place;
                IntRange places;

                if (i < settingsList.Count - 1) {
                    places = new IntRange(min, settingsList[i + 1].Place - 1);
                } else {
                    places = new IntRange(min, maxPlace);
                }

                _rewards.Add(new RewardPerPlaces(places, settingsList[i].RewardsList));
            }

            // Orders the entries by each range's minimum through RewardPerPlaces.CompareTo, the
            // same key the settings were sorted by above.
            _rewards.Sort();
        }

        public ReadOnlyCollection<RewardPerPlaces> Rewards
        {
            // The wrapper blocks adding or removing entries, but the RewardPerPlaces items are
            // shared. Setting additional rewards on one of them changes what later reads of this
            // list return.
            get { return _rewards.AsReadOnly(); }
        }
    }

    public class RewardPerPlaces : System.IComparable<RewardPerPlaces>, System.IComparable
    {
        public RewardPerPlaces(IntRange places, IList<Reward> defaultRewards)
        {
            PlacesRange = places;
            DefaultRewards = defaultRewards;
        }

        public IntRange PlacesRange { get; private set; }
        private IList<Reward> DefaultRewards { get; set; }
        private IList<Reward> AdditionalRewards { get; set; }

        public int CompareTo(RewardPerPlaces other)
        {
            return PlacesRange.Min - other.PlacesRange.Min;
        }

        public int CompareTo(object obj)
        {
            // A null argument sorts before this instance, and an argument of another type throws
            // ArgumentException.
            if (ReferenceEquals(null, obj)) {
                return 1;
            }
            if (ReferenceEquals(this, obj)) {
                return 0;
            }
            if (!(obj is RewardPerPlaces)) {
                throw new System.ArgumentException("Object must be of type RewardPerPlaces");
            }
            return CompareTo((RewardPerPlaces)obj);
        }

        public void SetAdditionalRewards(IList<Reward> rewards)
        {
            AdditionalRewards = rewards;
        }

        public void RemoveAdditionalRewards()
        {
            AdditionalRewards = null;
        }

        /// <summary>
        /// Builds a new list on each read, with additional rewards first and then the defaults.
        /// Changing the returned list does not touch the stored lists.
        /// </summary>
        public IList<Reward> Rewards
        {
            get
            {
                List<Reward> result = new List<Reward>();
                if (AdditionalRewards != null) {
                    result.AddRange(AdditionalRewards);
                }

                result.AddRange(DefaultRewards);
                return result;
            }
        }

        /// <summary>
        /// The copy shares the range and the default list but starts without additional rewards.
        /// </summary>
        public RewardPerPlaces Clone()
        {
            return new RewardPerPlaces(PlacesRange, DefaultRewards);
        }
    }
}
