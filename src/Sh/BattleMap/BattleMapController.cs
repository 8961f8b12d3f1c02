/*
 * Owns the travel map's PvE, PvP, portal and festival zone controllers, fills them from a
 * TravelMapResponse and then raises TravelMapUpdated. It also answers which zones and travel
 * points are open by checking restrictions, passed points and active invasions. It switches the
 * game into the battle map state to show the global map, a zone, a point or invasions. The
 * invasion controller is taken from the current location during Init, so GetTravelPrice and
 * ShowInvasions need Init to have run first.
 */
using System;
using System.Collections.Generic;
using Sh.Festivals.TravelZone;
using Sh.LocationState;
using Sh.Portal;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UI.BattleMap;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh.BattleMap
{
    public class BattleMapController
    {
        public PvEController PvE
        {
            get;
            private set;
        }

        public PvPController PvP
        {
            get;
            private set;
        }

        public PortalController Portal
        {
            get;
            private set;
        }

        public FestivalTravelZonesManager FestivalZones
        {
            get;
            private set;
        }

        public PortalLevel LastViewedPortalLevel
        {
            get;
            set;
        }

        public GlobalMapCameraParameters CameraParameters
        {
            get;
            private set;
        }

        public BattleMapController()
        {
            PvE = new PvEController();
            PvP = new PvPController();
            Portal = new PortalController();
            FestivalZones = new FestivalTravelZonesManager();
        }

        /// <summary>
        /// Raised at the end of Init after every sub-controller has been filled.
        /// </summary>
        public event Action TravelMapUpdated;

        public void SetCameraParameters(GlobalMapCameraParameters parameters)
        {
            CameraParameters = parameters;
        }

        /// <summary>
        /// Set only in Init from the current location; IsTravelPointAvailable checks it for null,
        /// while GetTravelPrice and ShowInvasions use it directly.
        /// </summary>
        private InvasionController _invasions;

        public void Init(TravelMapResponse response)
        {
            _invasions = Game.Instance.Location.Invasions;
            _invasions.Init(response.InvasionPointsList);
            PvE.Init(response.PvePointsList,response.CompletedPveIdsList, response.BossRewardsList);
            PvP.Init(response.PvpPointsList);
            FestivalZones.Init(response.FestivalPointsList);

            if (TravelMapUpdated != null)
                TravelMapUpdated();
        }

        /// <summary>
        /// Only the festival zone manager is disposed here.
        /// </summary>
        public void Dispose()
        {
            FestivalZones.Dispose();
        }

        public void ShowGlobalMap()
        {
            SwitchToBattleMapState().ShowGlobalMap();
        }

        /// <summary>
        /// Scans zones and their points in data order and returns the first point that meets every
        /// condition: its type is in availableBattleTypes, its zone and the point pass the
        /// session's travel map checks, and its id is not in exceptionIds. exceptionIds may be
        /// null, and when nothing matches both outputs are null.
        /// </summary>
        public void GetAvailableTravelPoint(out TravelZone zone, out TravelPoint point, bool includeInvasions, IList<TravelPoint.Types.Type> availableBattleTypes, IList<int> exceptionIds)
        {
            for (int i = 0; i < DataHelper.TravelMap.GetTravels().Count; i++)
            {
                TravelZone travelZone = DataHelper.TravelMap.GetTravels()[i];

                if (!Main.Instance.Session.TravelMap.IsZoneAvailable(travelZone))
                    continue;

                for (int j = 0; j < travelZone.TravelPointsList.Count; j++)
                {
                    TravelPoint travelPoint = travelZone.TravelPointsList[j];

                    if (!availableBattleTypes.Contains(travelPoint.PointType))
                        continue;

                    if (!Main.Instance.Session.TravelMap.IsTravelPointAvailable(travelPoint,  includeInvasions))
                        continue;

                    if (exceptionIds != null && exceptionIds.Contains(travelPoint.Id))
                        continue;

                    point = travelPoint;
                    zone = travelZone;
                    return;
                }
            }

            point = null;
            zone = null;
        }

        /// <summary>
        /// An unknown id is only logged. An available zone is shown and the tourney notification
        /// panel refreshed; otherwise one message is shown for each restriction of the zone that is
        /// not completed.
        /// </summary>
        public void ShowZoneMap(int zoneId)
        {
            var travelZone = DataHelper.TravelMap.GetZoneById(zoneId);
            if (travelZone == null)
            {
                Logger.Error("No zone with id = " + zoneId);
                return;
            }
            if (IsZoneAvailable(travelZone))
            {
                SwitchToBattleMapState().ShowZoneMap(zoneId);
                Main.Instance.Session.TourneyManager.NotificationPanelController.RefreshAndDisplay();
            }
            else
            {
                RestrictionsCollection restrictionsCollection = new RestrictionsCollection(travelZone.RestrictionsList);

                foreach (BaseRestriction failedRestriction in restrictionsCollection.CheckOrGetNotCompleted(RestrictionContext.Simple).NotCompletedData)
                {
                    Main.Instance.GuiManager.ShowMessage(failedRestriction.GetDescription());
                }
            }
        }

        public void ShowInvasions()
        {
            if (!_invasions.HasActive())
                return;

            SwitchToBattleMapState().ShowInvasions();
        }

        /// <summary>
        /// Reuses the current state when it is already the battle map state, otherwise creates one
        /// and sets it, so the show methods never replace an active battle map state.
        /// </summary>
        private MainStateBattleMap SwitchToBattleMapState()
        {
            var battleMapState = Game.Instance.Location.StateManager.GetState() as MainStateBattleMap;
            if (battleMapState == null)
            {
                battleMapState = new MainStateBattleMap();
                Game.Instance.Location.StateManager.SetState(battleMapState);
            }

            return battleMapState;
        }

        public void ChangePvpOpponent(int pointId)
        {
            TravelMapCommand.SendChangePvpOpponent(pointId);
        }

        /// <summary>
        /// Point id 0 and a point found in no zone (zone 0) both do nothing. Otherwise the zone map
        /// opens and an arrow points at the UI element named after the point, so point 17 targets
        /// "TravelPoint17".
        /// </summary>
        public void ShowArrowOnPoint(int pointId)
        {
            if(pointId == 0)
                return;
            var zoneId = PvE.GetZoneForPoint(pointId);
            if(zoneId == 0)
                return;
            ShowZoneMap(zoneId);
            NavigationUtils.ShowArrowOnUi(string.Format("TravelPoint{0}", pointId), ArrowOrientation.DOWN);
        }

        /// <summary>
        /// Points with an available invasion are priced from the current invasion's throne
        /// settings; all others use the point's own FoodPrice.
        /// </summary>
        public int GetTravelPrice(TravelPoint point) {
            int price;
            var isInvasionPoint = _invasions.IsInvasionAvailable(point.Id);

            if (isInvasionPoint) {
                var invasionSettings = _invasions.GetThroneSettings(_invasions.GetCurrentInvasion().InvasionId);
                price = invasionSettings.FoodPrice;
            } else {
                price = point.FoodPrice;
            }

            return price;
        }

        /// <summary>
        /// While visiting a scouted location whose PvP point matches the response, the loading
        /// scene is shown and that player is scouted again. The PvP info is refreshed in every
        /// case, including a null response.
        /// </summary>
        public void PvpPointInfoProcess(PvpPointInfoResponse response)
        {
            if (Game.IsVisitLocation())
            {
                var scoutedLocation = Game.Instance.Location as ScoutedLocation;
                if (response != null && scoutedLocation != null  && scoutedLocation.PvpPoint.PointId == response.PvpPointInfo.PvpPointId)
                {
                    Main.Instance.SceneController.ShowLoadingScene();
                    ScoutPlayerCommand.ScoutPlayer(response.PvpPointInfo.PvpPointId);
                }
            }

		    PvP.RefreshPvpInfo(response);
        }

        /// <summary>
        /// Returns the highest id among DEFAULT zones that pass their restrictions and have at
        /// least one available point, or 0 if none do. For example, zones 1, 2 and 3 open but only
        /// 1 and 2 with an available point give 2.
        /// </summary>
        public int GetMaxAvailableDefaultTravelZoneId()
        {
            int maxId = 0;
            foreach (var travelZone in DataHelper.TravelMap.GetTravels())
            {
                if (travelZone.Type != TravelZone.Types.ZoneType.DEFAULT)
                {
                    continue;
                }
                if (!IsZoneAvailable(travelZone))
                {
                    continue;
                }

                foreach (var point in travelZone.TravelPointsList)
                {
                    if(!IsTravelPointAvailable(point))
                    {
                        continue;
                    }

                    maxId = UnityEngine.Mathf.Max(maxId, travelZone.ZoneId);
                    break;
                }
            }
            return maxId;
        }

        public bool IsZoneAvailable(TravelZone zone)
        {
            return new RestrictionsCollection(zone.RestrictionsList).Check(RestrictionContext.Simple);
        }

        /// <summary>
        /// PvE and boss points are available when not yet passed and their restrictions hold, or,
        /// if includeInvasions is set, when an invasion is available on them. PvP points need a
        /// matching PvP point; any other type is unavailable.
        /// </summary>
        public bool IsTravelPointAvailable(TravelPoint travelPoint, bool includeInvasions = true)
        {
            switch (travelPoint.PointType)
            {
                case TravelPoint.Types.Type.PVE:
                case TravelPoint.Types.Type.BOSS:
                    return (!PvE.IsTravelPointPassed(travelPoint.Id) && new RestrictionsCollection(travelPoint.RestrictionsList).Check(RestrictionContext.Simple)) ||
                           (includeInvasions && _invasions != null && _invasions.IsInvasionAvailable(travelPoint.Id));
                case TravelPoint.Types.Type.PVP:
                    return PvP.HasPvpPointByTravelPointId(travelPoint.Id);
            }

		    return false;
        }

        public void ShowZoneMapPoint(int zoneId, int pointId)
        {
            SwitchToBattleMapState().ShowZoneMapPoint(zoneId, pointId);
        }
    }
}
