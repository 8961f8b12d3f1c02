using System.Linq;
using Sh.BattleMap;
using Sh.Settings;
using Sh.UnityUI.Screens;

namespace Sh.LocationState
{
    /// <summary>
    /// The location shows the travel map on its own screen: the global map or the map of one
    /// zone, as the battle map controller asks; leaving the state hides the map.
    /// </summary>
    public class MainStateBattleMap : MainStateBase
    {
        private BattleMapScreen _screen;

        /// <summary>
        /// The zone whose map is shown: 0 for the global map, -1 before any map is shown.
        /// </summary>
        private int _shownZoneId = -1;

        protected override bool HasMainButtons()
        {
            return false;
        }

        protected override bool SwitchToEditorAllowed()
        {
            return false;
        }

        public override void OnEnter()
        {
            _screen = ScreenManager.ShowScreen<BattleMapScreen>();
        }

        public override void OnExit()
        {
            Game.Instance.Location.BattleMapViews.HideView();
            _screen = null;
            _shownZoneId = -1;
        }

        public void ShowGlobalMap()
        {
            BattleMapViewController views = Game.Instance.Location.BattleMapViews;
            _screen.InitGlobalMap(views.ShowGlobalMap(), views.TourneyFightAnimation);
            _shownZoneId = 0;
        }

        public void ShowZoneMap(int zoneId)
        {
            _screen.InitZoneMap(Game.Instance.Location.BattleMapViews.ShowZoneMap(zoneId), DataHelper.TravelMap.GetZoneById(zoneId));
            _shownZoneId = zoneId;
        }

        /// <summary>
        /// Shows the zone's map (unless it is already shown) and opens the point there as a tap
        /// on it does.
        /// </summary>
        public void ShowZoneMapPoint(int zoneId, int pointId)
        {
            if (_shownZoneId != zoneId)
            {
                ShowZoneMap(zoneId);
            }

            TravelPoint point = DataHelper.TravelMap.GetZoneById(zoneId).TravelPointsList.FirstOrDefault(item => item.Id == pointId);
            if (point != null)
            {
                _screen.OnPointClicked(point);
            }
        }

        /// <summary>
        /// Opens the invasions' progress over the map, showing the global map first when the
        /// state has just been entered.
        /// </summary>
        public void ShowInvasions()
        {
            if (_shownZoneId < 0)
            {
                ShowGlobalMap();
            }

            _screen.ShowInvasions();
        }
    }
}
