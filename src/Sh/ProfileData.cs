using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.UnityUI;

namespace Sh
{
    /// <summary>
    /// A player's profile as the server sent it (PlayerProfileResponse), split into the parts the
    /// profile dialog shows: battles, portals, presents and tourneys. The location caches it per character.
    /// </summary>
    public class ProfileData
    {
        /// <summary>
        /// Battle part of the profile.
        /// </summary>
        public class BattlesPart
        {
            public int Power { get; private set; }

            public BattlesPart(PlayerProfileData.Types.BattleData data)
            {
                // Power is only known when the server sent the last known one.
                Power = data != null && data.HasLastKnownPower ? data.LastKnownPower : 0;
            }
        }

        /// <summary>
        /// Portal part of the profile: the best portal level reached, 0 when none.
        /// </summary>
        public class PortalsPart
        {
            private readonly int _bestLevel;

            public PortalsPart(int bestLevel)
            {
                _bestLevel = bestLevel;
            }

            public bool HasBestLevel
            {
                get { return _bestLevel > 0; }
            }
        }

        /// <summary>
        /// Presents part of the profile: which of the presents cannot be sent to this player.
        /// </summary>
        public class PresentsPart
        {
            private readonly List<int> _unavailablePresents = new List<int>();

            public PresentsPart(PlayerProfileData.Types.PresentData data)
            {
                if (data != null)
                    _unavailablePresents.AddRange(data.UnAvailablePresentsList);
            }

            public void UpdateUnavailablePresents(IEnumerable<int> unavailablePresents)
            {
                _unavailablePresents.Clear();
                _unavailablePresents.AddRange(unavailablePresents);
            }
        }

        private readonly PlayerProfileResponse _response;

        public Character Character { get; private set; }
        public ClanInfo ClanInfo { get; private set; }
        public int? RatingPlace { get; private set; }
        public BattlesPart Battles { get; private set; }
        public PortalsPart Portals { get; private set; }
        public PresentsPart Presents { get; private set; }
        public IProfileTourneyData Tourney { get; private set; }

        public ProfileData(PlayerProfileResponse response)
        {
            _response = response;
            Refresh();
        }

        /// <summary>
        /// Rebuilds the parts from the server's answer (a cached profile is shown again).
        /// </summary>
        public void Refresh()
        {
            CharacterWithClanInfo info = _response.CharacterWithClanInfo;
            Character = info.Character;
            ClanInfo = info.HasClanInfo ? info.ClanInfo : null;

            PlayerProfileData data = _response.ProfileData ?? PlayerProfileData.DefaultInstance;
            RatingPlace = data.HasTopPosition ? data.TopPosition : (int?) null;
            Battles = new BattlesPart(data.BattleData);
            Portals = new PortalsPart(data.PortalTopLevel);
            Presents = new PresentsPart(data.HasPresents ? data.Presents : null);
            Tourney = CreateTourney(data.TourneysData);
        }

        public void Dispose()
        {
            Tourney = null;
        }

        private static IProfileTourneyData CreateTourney(PlayerProfileData.Types.TourneysData data)
        {
            int[] cups = new int[3];
            var seasonPlaces = new List<KeyValuePair<int, int>>();
            int participations = 0;
            if (data != null)
            {
                foreach (PlayerProfileData.Types.TourneyCups cup in data.TourneyCupsList)
                {
                    // Cups are counted for the first three places only.
                    if (cup.Place >= 1 && cup.Place <= cups.Length)
                        cups[cup.Place - 1] += cup.Quantity;
                }
                foreach (PlayerProfileData.Types.SeasonPlace place in data.SeasonPlacesList)
                {
                    seasonPlaces.Add(new KeyValuePair<int, int>(place.SeasonNumber, place.Place));
                }
                participations = data.HasTourneyParticipations ? data.TourneyParticipations : 0;
            }
            return new ProfileTourneyData(cups[0], cups[1], cups[2], participations, seasonPlaces);
        }
    }
}
