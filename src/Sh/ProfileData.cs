/*
 * Keeps one PlayerProfileResponse and builds every profile part from it in Refresh, which the
 * constructor calls and which can rebuild all parts from the same response. A missing sub-message
 * falls back to its default instance or to null before a part is built, so parts see zero values
 * and empty lists. Whether the profile is the player's own is decided by comparing the character
 * id with Game.Id, both for the presents buttons and for the achievements and trophies.
 */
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
        public class BattlesPart : IProfileBattlesData
        {
            public int Power { get; private set; }
            public int SuccessfulPvpAttacksCount { get; private set; }
            public int SuccessfulPvpDefencesCount { get; private set; }
            public string AggressionIcon { get; private set; }
            public string AggressionLocalizedName { get; private set; }
            public IList<int> TopSpells { get; private set; }
            /// <summary>
            /// The favourite fighters' set-up carries no fighters in the message, so none are listed.
            /// </summary>
            public IList<string> TopFighters { get; private set; }
            /// <summary>
            /// Kills of the last battles out of their kills and deaths.
            /// </summary>
            public int CurrentEfficiency { get; private set; }
            public int TotalEfficiency { get; private set; }

            public BattlesPart(PlayerProfileData.Types.BattleData data)
            {
                // A null battle message is swapped for the default instance, so the reads below
                // give default values instead of throwing.
                data = data ?? PlayerProfileData.Types.BattleData.DefaultInstance;
                // Power is only known when the server sent the last known one.
                Power = data.HasLastKnownPower ? data.LastKnownPower : 0;
                SuccessfulPvpAttacksCount = data.SuccessfulPvpAttacksCount;
                SuccessfulPvpDefencesCount = data.SuccessfulPvpDefencesCount;
                // The aggression entry is chosen by the helper from the attack part and the
                // defence part together.
                var aggression = DataHelper.Profile.GetAggression(data.AggressionAttacksPart, data.AggressionDefencePart);
                AggressionIcon = aggression.Icon;
                AggressionLocalizedName = aggression.LocalizedDescription;
                TopSpells = data.TopSpellsList;
                // This list is always new and empty.
                TopFighters = new List<string>();
                CurrentEfficiency = data.LastBattlesKills;
                // For example, 6 kills and 2 deaths give a CurrentEfficiency of 6 out of a
                // TotalEfficiency of 8.
                TotalEfficiency = data.LastBattlesKills + data.LastBattlesDeaths;
            }
        }

        /// <summary>
        /// Portal part of the profile: the best portal level reached, 0 when none.
        /// </summary>
        public class PortalsPart : IProfilePortalsData
        {
            private readonly int _bestLevel;

            public PortalsPart(int bestLevel)
            {
                _bestLevel = bestLevel;
            }

            public bool HasBestLevel
            {
                // A best level of 0 or below counts as none.
                get { return _bestLevel > 0; }
            }

            public Sh.Portal.PortalLevel BestLevel
            {
                // A new PortalLevel is created on every read.
                get { return Sh.Portal.PortalLevel.CreateForProfile(_bestLevel); }
            }
        }

        /// <summary>
        /// Presents part of the profile: which of the presents cannot be sent to this player.
        /// </summary>
        public class PresentsPart : IProfilePresentsData
        {
            /// <summary>
            /// The unavailable ids are copied out of the message, so UpdateUnavailablePresents can
            /// replace them without touching the response.
            /// </summary>
            private readonly List<int> _unavailablePresents = new List<int>();
            private readonly PlayerProfileData.Types.PresentData _data;
            private readonly CharacterWithClanInfo _recipient;

            public PresentsPart(PlayerProfileData.Types.PresentData data, CharacterWithClanInfo recipient)
            {
                // A null present message is swapped for the default instance, so all the lists
                // below are empty rather than null.
                _data = data ?? PlayerProfileData.Types.PresentData.DefaultInstance;
                _recipient = recipient;
                _unavailablePresents.AddRange(_data.UnAvailablePresentsList);
            }

            /// <summary>
            /// Presents whose settings are unknown here are left out.
            /// </summary>
            public IEnumerable<IPresentData> GetReceivedPresents()
            {
                // This is a lazy iterator: each enumeration reads the list again and looks up each
                // present again.
                foreach (ReceievedPresentEntry entry in _data.ReceivedPresentsList)
                {
                    IPresentData present = DataHelper.Presents.GetPresent(entry.PresentId);
                    if (present != null)
                        yield return new PresentData(present.ToProto(), entry);
                }
            }

            public IEnumerable<IPresentData> GetPurchasedPresents()
            {
                foreach (int id in _data.PurchasedPresentsList)
                {
                    IPresentData present = DataHelper.Presents.GetPresent(id);
                    if (present != null)
                        yield return present;
                }
            }

            public List<int> GetAvailableGroups()
            {
                // A copy is returned, so the caller can change it without changing the message.
                return new List<int>(_data.AvailableGroupsList);
            }

            public CharacterWithClanInfo GetRecipient()
            {
                return _recipient;
            }

            public string GetEmptyReceivedMessagesLid()
            {
                return IsOurProfile() ? "LID.Profile.Presents.Empty.Own" : "LID.Profile.Presents.Empty";
            }

            /// <summary>
            /// Presents are sent to other players and removed from one's own profile.
            /// </summary>
            public bool IsSendPresentButtonVisible()
            {
                return !IsOurProfile();
            }

            public bool IsRemovePresentButtonVisible()
            {
                return IsOurProfile();
            }

            public bool IsOurProfile()
            {
                // The profile is the player's own when the recipient's character id equals
                // Game.Id.
                return _recipient.Character.Id == Game.Id;
            }

            public bool CheckSendRestrictions(IPresentData present)
            {
                // A present can be sent unless its id is in the unavailable list.
                return !_unavailablePresents.Contains(present.GetId());
            }

            public void UpdateUnavailablePresents(IEnumerable<int> unavailablePresents)
            {
                // The list is cleared first, so the new ids replace the old ones instead of being
                // added to them.
                _unavailablePresents.Clear();
                _unavailablePresents.AddRange(unavailablePresents);
            }
        }

        /// <summary>
        /// The response is kept so that Refresh can rebuild the parts from it.
        /// </summary>
        private readonly PlayerProfileResponse _response;

        public Character Character { get; private set; }
        public ClanInfo ClanInfo { get; private set; }
        public int? RatingPlace { get; private set; }
        public BattlesPart Battles { get; private set; }
        public PortalsPart Portals { get; private set; }
        public PresentsPart Presents { get; private set; }
        public IProfileTourneyData Tourney { get; private set; }
        public IProfileAchievementsData Achievements { get; private set; }
        public IProfileUnitsData Units { get; private set; }
        public IProfileTrophiesData Trophies { get; private set; }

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
            // ClanInfo is null when the player has no clan info.
            ClanInfo = info.HasClanInfo ? info.ClanInfo : null;

            // A missing profile message is swapped for the default instance, so every part below
            // still gets built.
            PlayerProfileData data = _response.ProfileData ?? PlayerProfileData.DefaultInstance;
            // RatingPlace is null rather than 0 when the server sent no top position.
            RatingPlace = data.HasTopPosition ? data.TopPosition : (int?) null;
            Battles = new BattlesPart(data.BattleData);
            Portals = new PortalsPart(data.PortalTopLevel);
            // PresentsPart swaps a null message for the default instance; the character info
            // becomes the recipient.
            Presents = new PresentsPart(data.HasPresents ? data.Presents : null, info);
            Tourney = CreateTourney(data.TourneysData);
            // Achievements and trophies get the same own-profile flag that the presents part works
            // out for itself.
            bool ours = Character.Id == Game.Id;
            Achievements = new ProfileAchievementsData(data.AchievementsList, ours);
            Units = new ProfileUnitsData(data.SettlersData, data.CoolStuffQuantitiesList);
            Trophies = new ProfileTrophiesData(data.HasTrophies ? data.Trophies : null, ours);
        }

        public void Dispose()
        {
            // Only the tourney part is dropped here; every other part keeps its value.
            Tourney = null;
        }

        private static IProfileTourneyData CreateTourney(PlayerProfileData.Types.TourneysData data)
        {
            // The three slots count cups for first, second and third place.
            int[] cups = new int[3];
            var seasonPlaces = new List<KeyValuePair<int, int>>();
            int participations = 0;
            if (data != null)
            {
                // For example, a cup with Place 2 and Quantity 3 adds 3 to cups[1], while Place 4
                // is ignored.
                foreach (PlayerProfileData.Types.TourneyCups cup in data.TourneyCupsList)
                {
                    // Cups are counted for the first three places only.
                    if (cup.Place >= 1 && cup.Place <= cups.Length)
                        cups[cup.Place - 1] += cup.Quantity;
                }
                foreach (PlayerProfileData.Types.SeasonPlace place in data.SeasonPlacesList)
                {
                    // Each pair holds a season number and the place in it, in the message's order.
                    seasonPlaces.Add(new KeyValuePair<int, int>(place.SeasonNumber, place.Place));
                }
                participations = data.HasTourneyParticipations ? data.TourneyParticipations : 0;
            }
            // With no tourney data, every count is 0 and the season list is empty.
            return new ProfileTourneyData(cups[0], cups[1], cups[2], participations, seasonPlaces);
        }
    }
}
