/*
 * Data carriers that bundle the server's location payload with the owner's character, clan and
 * castle customization for each way a location can be opened: the player's own location, a visit
 * or a scout. The base LocationData holds the shared parts. Each subclass takes them from its own
 * response type and keeps the extra pieces its mode needs, such as visitor info, trophies or
 * copied location changes.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.UI.BattleMap;
using Sh.Utils;

namespace Sh
{
    /// <summary>
    /// Among the types here, the only one that sets AdsEnabledTrainRoomIds.
    /// </summary>
    public class OurNormalLocationData : LocationData
    {
        public PlayerExtendedInfo ExtendedPlayerInfo { get; private set; }

        public OurNormalLocationData(ServerInteraction.Location location, Character character, ClanInfo clan, CustomizeCastleState customizeState, 
            PlayerExtendedInfo extendedPlayerInfo, IList<int> adsEnabledTrainRoomIds) : base(location, character, clan, customizeState)
        {
            ExtendedPlayerInfo = extendedPlayerInfo;
            AdsEnabledTrainRoomIds = adsEnabledTrainRoomIds;
        }
    }

    public class VisitLocationData : LocationData
    {
        public ClanInfo ClanInfo { get; private set; }
        public VisitorLocationInfo VisitorInfo { get; private set; }
        public TrophiesInfo TrophiesInfo { get; private set; }
        public CopiedLocationChanges LocationChanges { get; private set; }

        /// <summary>
        /// ClanInfo is read from the same response field that supplies the base Clan.
        /// LocationChanges is what GetProfile uses to bypass its profile cache.
        /// </summary>
        public VisitLocationData(VisitPlayerResponse response)
            : base(response.Location, response.CharacterWithClanInfo.Character, response.CharacterWithClanInfo.ClanInfo,
                new CustomizeCastleState(response.CustomizeItems))
        {
            VisitorInfo = response.VisitorInfo;
            ClanInfo = response.CharacterWithClanInfo.ClanInfo;
            TrophiesInfo = response.TrophiesInfo;
            LocationChanges = response.LocationChanges;
        }
    }

    public class ScoutLocationData : LocationData
    {
        public ScoutPlayerResponse ScoutInfo { get; private set; }
        public ClanInfo ClanInfo { get; private set; }
        public TrophiesInfo TrophiesInfo { get; private set; }

        /// <summary>
        /// The character and clan come from the PvP point info, and the trophies are the
        /// defender's.
        /// </summary>
        public ScoutLocationData(ScoutPlayerResponse scoutInfo)
            : base(scoutInfo.Location, scoutInfo.PvpPointInfo.CharacterWithClanInfo.Character, scoutInfo.PvpPointInfo.CharacterWithClanInfo.ClanInfo, 
                new CustomizeCastleState(scoutInfo.CustomizeItems))
        {
            ScoutInfo = scoutInfo;
            ClanInfo = scoutInfo.PvpPointInfo.CharacterWithClanInfo.ClanInfo;
            TrophiesInfo = scoutInfo.DefenderTrophiesInfo;
        }
    }

    public class LocationData
    {
        public ServerInteraction.Location Location { get; private set; }
        public Character Character { get; private set; }
        public ClanInfo Clan { get; private set; }
        public CustomizeCastleState Customize { get; private set; }
        public IList<int> AdsEnabledTrainRoomIds { get; protected set; }

        /// <summary>
        /// Protected, so only the mode-specific subclasses create it.
        /// </summary>
        protected LocationData(ServerInteraction.Location location, Character character, ClanInfo clan, CustomizeCastleState customizeState)
        {
            Location = location;
            Character = character;
            Clan = clan;
            Customize = customizeState;
        }
    }
}
