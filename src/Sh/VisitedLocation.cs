/*
 * Represents another player's location opened in plain visit mode, filled from VisitLocationData.
 * The session owner and the visitor's own resources come from the visitor info, and copied
 * location changes are exposed to other code. Only units marked Accepted are loaded, and
 * happiness, storage, construction and per-frame updates are no-ops.
 */
using Sh.Defence;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
    public class VisitedLocation : BaseLocation
    {
        public override LocationType Type
        {
            get { return LocationType.Visit; }
        }

        public CopiedLocationChanges LocationChanges { get; private set; }

        public VisitedLocation(IMutableScreenManager screenManager, CustomizeCastleManager customizeCastle) : base(screenManager, customizeCastle)
        {
        }

        protected override void PrepareInit(LocationData locationData)
        {
            // A direct cast, so data of another type throws InvalidCastException.
            var data = (VisitLocationData) locationData;
            Main.Instance.Session.Owner.UpdateFromVisitorInfo(data.VisitorInfo);

            OurResources = new LocationResourcesCollection();
            // Two separate collections, unlike the own location, where both names point to one
            // object.
            LocationOwnerResources = new LocationResourcesCollection();

            LocationChanges = data.LocationChanges;
        }

        protected override void InitLevelManager(LocationData locationData)
        {
            // Uses the level manager's visit mode with Owner's current level instead of experience
            // from the data.
            LevelManager.InitForVisit(Owner.Level);
        }

        protected override LocationDefencesDisplay CreateLocationDefencesDisplay()
        {
            return new LocationDefencesDisplay(Game.Instance.GetLocationView().GetBackgroundTransform(),
                LocationDefenceObject.PlacementType.VisitLocation);
        }

        protected override void InitHappiness(LocationData locationData)
        {
        }

        protected override void InitStorage(LocationData locationData)
        {
        }

        protected override void LoadUnits(LocationData locationData)
        {
            var unitEntries = locationData.Location.UnitsList;
            foreach (var unitEntry in unitEntries)
            {
                // Units not marked Accepted are skipped.
                if (!unitEntry.Accepted)
                {
                    continue;
                }
 
                Units.AddUnitFromEntry(unitEntry, true);
            }
        }

        protected override void InitResources(LocationData locationData)
        {
            var data = (VisitLocationData) locationData;
            // Only the visitor's resources and capacity are loaded here. The owner collection is
            // left as PrepareInit created it.
            OurResources.InitOurResourcesInVisit(data.VisitorInfo.Resources, data.VisitorInfo.ResourcesCapacity);
            TrophyManager.Init(data.TrophiesInfo);
        }

        protected override void InitGameTimeDependedBehaviours()
        {
            base.InitGameTimeDependedBehaviours();
        }

        protected override void OnInitComplete(LocationData data)
        {
        }

        public override void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant)
        {
        }

        protected override void OnUpdate()
        {
        }
    }
}
