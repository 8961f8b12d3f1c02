/*
 * Specialises the base location for the player's own castle. Its initialisation hooks are filled
 * from the server's location data: experience, happiness, storage, every unit, resources and the
 * safe deposit. Unlike visit locations, it registers invasions, the fake social network controller
 * and the session's portal controller as time-driven behaviours. While the editor is active,
 * construction completion and per-frame updates go to the editor. Finishing initialisation sets up
 * battle map views, wish views, ad-enabled training rooms, quests and a name prompt, and OnDestroy
 * tears these down again.
 */
using System;
using System.Linq;
using UnityEngine;
using Sh;
using Sh.Audio;
using Sh.ServerInteraction;
using Sh.Battle;
using Sh.Rooms;
using Sh.Units;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Dialogs;
using Sh.BattleMap;
using Sh.Defence;
using Sh.LocationState;
using Sh.Location;
using Sh.Portal;
using Sh.Settings;

namespace Sh
{
    public class OurNormalLocation : BaseLocation
    {
        public override LocationType Type
        {
            get { return LocationType.OurNormal; }
        }

        /// <summary>
        /// Static, so once one load has reported resources over capacity, no later load in the same
        /// run checks again.
        /// </summary>
        private static bool _resourcesExceedsMaxSent;

        private readonly FakeSocialNetworkController _fakeSocialNetworkController;
        private readonly PortalController _portalController;

        private readonly Sh.Units.WishViewController _wishViews;

        public OurNormalLocation(IMutableScreenManager screenManager, CustomizeCastleManager customizeCastle) : base(screenManager, customizeCastle)
        {
            _fakeSocialNetworkController = new FakeSocialNetworkController();
            _portalController = Main.Instance.Session.TravelMap.Portal;
            _wishViews = new Sh.Units.WishViewController();
        }

        protected override void PrepareInit(LocationData locationData)
        {
            var ourLocationData = locationData as OurNormalLocationData;
            // Uses an as-cast, so data of another type arrives as null. The session owner is
            // refreshed before the resource collections exist.
            Main.Instance.Session.Owner.UpdateFromOurLocationData(ourLocationData);

            OurResources = new LocationResourcesCollection();
            // In the own location, the player's resources and the owner's resources are the same
            // collection object.
            LocationOwnerResources = OurResources;
        }

        protected override void InitLevelManager(LocationData locationData)
        {
            LevelManager.Init(locationData.Location.Experience, locationData.Location.LastRewardedLevel);
        }

        protected override LocationDefencesDisplay CreateLocationDefencesDisplay() 
        {
            return new LocationDefencesDisplay(Game.Instance.GetLocationView().GetBackgroundTransform(),
                LocationDefenceObject.PlacementType.MyLocation);
        }

        protected override void InitHappiness(LocationData locationData)
        {
            Happiness.Init(locationData.Location.Happiness.Value, locationData.Location.Happiness.UpdateTime);
        }

        protected override void InitStorage(LocationData locationData)
        {
            Storage.Load(locationData.Location);
        }

        protected override void LoadUnits(LocationData locationData)
        {
            var unitEntries = locationData.Location.UnitsList;
            foreach (var unitEntry in unitEntries)
            {
                Units.AddUnitFromEntry(unitEntry, true);
            }
        }

        protected override void InitResources(LocationData locationData)
        {
            // Relies on PrepareInit having created OurResources. Regular resources and the safe
            // deposit are loaded from separate fields.
            OurResources.InitOurResourcesInOurLocation(ResourcesCollection.CreateFromData(locationData.Location.Resources),
                ResourcesCollection.CreateFromData(locationData.Location.SafeDeposit));
            
            if (!_resourcesExceedsMaxSent) 
            {
                CheckResourcesExceedsMax();
            }
        }

        /// <summary>
        /// Reads through Game.Instance.Location rather than this instance. For example, a Max of
        /// 1000 against a Current of 1200 for one key logs both numbers, sets the flag and stops at
        /// that first key.
        /// </summary>
        private static void CheckResourcesExceedsMax()
        {
            foreach (var pair in Game.Instance.Location.LocationOwnerResources.Max)
            {
                var current = Game.Instance.Location.LocationOwnerResources.Current[pair.Key];
                if (current > pair.Value) 
                {
                    Sh.Utils.Log.Logger.LogFormat("OurNormalLocation.InitResources {0} : {1} / {2}",
                        pair.Key, current, pair.Value);
                    Sh.Utils.Log.Logger.Error("OurNormalLocation.InitResources exceeds max");
                    _resourcesExceedsMaxSent = true;
                    break;
                }    
            }
        }

        protected override void InitGameTimeDependedBehaviours()
        {
            // Base behaviours are registered first, then this location's three extra ones.
            base.InitGameTimeDependedBehaviours();
            _timeDependedObjectsCollection.AddBehaviour(Invasions);
            _timeDependedObjectsCollection.AddBehaviour(_fakeSocialNetworkController);
            _timeDependedObjectsCollection.AddBehaviour(_portalController);
        }

        protected override void OnInitComplete(LocationData data)
        {
            BattleMapViews = new BattleMapViewController();
            BattleMapViews.Init();

            _portalController.InitAfterOurLocationLoaded();
            _wishViews.Init();

            // proc trains
            var trains = Rooms.FindAll(item => data.AdsEnabledTrainRoomIds.IndexOf(item.Id) >= 0);
            // Ad decrease is enabled only for rooms whose Id appears in the ad-enabled train list
            // and that currently have a training.
            foreach (var roomBase in trains)
            {
                if (roomBase.GetTraining() != null)
                {
                    roomBase.GetTraining().SetAdsDecreaseEnable();
                }
            }

            Main.Instance.Session.BackToLocationExecutor.TryExecute();

            Quests.Init();

            // The name dialog opens only when the owner has no name and the main tutorial is not
            // running.
            if (String.IsNullOrEmpty(Owner.Name) && !Main.Instance.Session.Tutorial.IsUnderMainTutorial())
            {
                Main.Instance.GuiManager.ShowDialog<EnterCharacterNameDialog>();
            }
        }

        public override void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant)
        {
            if (Editor.IsActive)
            {
                Editor.OnConstructionComplete(room, buildType, instant);
            }
            else
            {
                Rooms.CompleteConstruction(room, buildType, instant);
            }
            // Workers are refreshed in both branches, whether the editor or the room collection
            // handled completion.
            Game.Instance.GetMainScreen().RefreshWorkers();
        }

        protected override void OnUpdate()
        {
            if (Editor.IsActive)
            {
                Editor.Update();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _wishViews.Dispose();
            // Clears the behaviours registered in InitGameTimeDependedBehaviours.
            _timeDependedObjectsCollection.Reset();
            _fakeSocialNetworkController.Destroy();
            _portalController.OnDestroyOurLocation();
            // Battle map views are created only in OnInitComplete, so they may be missing here.
            // Nulling them keeps a repeated call from disposing them twice.
            if (BattleMapViews != null)
            {
                BattleMapViews.Dispose();
                BattleMapViews = null;
            }
        }

    }
}
