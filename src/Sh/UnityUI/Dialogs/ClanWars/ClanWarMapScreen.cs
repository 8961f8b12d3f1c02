/*
 * Init wraps the war's map info from the clan wars map cache in a ClanWarMapManager and subscribes
 * Refresh to its update and editor mode events. Close removes both subscriptions and destroys the
 * manager, so it relies on Init having run. Refresh shows a loading status until the map is
 * loaded, then creates each point view once per point id and updates it, refills the clan list and
 * picks one of three status panel modes.
 */
using System.Collections.Generic;
using Sh.Clans.ClanWars;
using Sh.Clans.ClanWars.MapInfo;
using Sh.LocationState;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    /// <summary>
    /// The map of one clan war: a marker per point, the clans' scores and the war's status. The
    /// map is asked for on opening and follows the server's changes; a click on a point opens its
    /// dialog, back returns to the location.
    /// </summary>
    public class ClanWarMapScreen : BaseScreen
    {
        [SerializeField]
        private RectTransform _pointsHolder;

        [SerializeField]
        private ClanWarMapPointView _pointPrefab;

        [SerializeField]
        private SpriteStorage _pointSprites;

        [SerializeField]
        private ClanWarStatusPanel _statusPanel;

        [SerializeField]
        private ClanWarClanListPanel _clanListPanel;

        /// <summary>
        /// Keyed by point id so repeated refreshes reuse each view; entries are only added here,
        /// never removed.
        /// </summary>
        private readonly Dictionary<int, ClanWarMapPointView> _pointViews = new Dictionary<int, ClanWarMapPointView>();
        private ClanWarMapManager _manager;

        private static ClanWarsManager ClanWars => (ClanWarsManager)Main.Instance.Session.ClanManager.ClanWars;

        public void Init(long clanWarId)
        {
            ClanWarMapInfo info = ClanWars.Maps.GetOrCreate(clanWarId);
            _manager = new ClanWarMapManager(info);
            info.OnUpdate += Refresh;
            info.OnEditorModeChanged += Refresh;
            Refresh();
        }

        private void Refresh()
        {
            ClanWarMapInfo info = _manager.Info;
            if (!info.IsLoaded())
            {
                _statusPanel.InitLoading();
                return;
            }

            foreach (ClanWarPointInfo point in info.Points.Values)
            {
                if (!_pointViews.TryGetValue(point.Id, out ClanWarMapPointView view))
                {
                    view = Instantiate(_pointPrefab, _pointsHolder, false);
                    view.Init(info, point, _pointSprites, OnPointClick);
                    _pointViews.Add(point.Id, view);
                }
                // Runs on every refresh for new and reused views alike, passing whether the
                // current player has units at the point.
                view.UpdateView(info.HasUnitsForCharacter(point.Id, Game.Id));
            }

            _clanListPanel.Init(info);

            ShortClanWarInfo shortInfo = ClanWars.ShortInfo;
            // Remaining time from the short info, e.g. a finish time of 1000 and a server time of
            // 940 give 60 seconds.
            int secondsLeft = shortInfo.FinishTime - GameTime.ServerTime;
            // A war whose id differs from the short info's current war counts as complete, as does
            // one finished by its own logic; otherwise the short info's fighting flag chooses
            // fighting over management.
            if (info.ClanWarLogicallyFinished() || shortInfo.ClanWarId != info.ClanWarId)
            {
                _statusPanel.InitComplete();
            }
            else if (shortInfo.IsFighting())
            {
                _statusPanel.InitFighting(secondsLeft);
            }
            else
            {
                _statusPanel.InitManagement(_manager, secondsLeft, info.GetPointIdForOurSquad());
            }
        }

        private void OnPointClick(ClanWarPointInfo point)
        {
            Main.Instance.GuiManager.ShowDialog<ClanWarPointDialog>().Init(point, _manager);
        }

        public override void HandleBack()
        {
            Game.Instance.Location.SetState(MainStateDefault.Instance);
        }

        /// <summary>
        /// Called by the map state on leaving: stops following the map.
        /// </summary>
        public void Close()
        {
            _manager.Info.OnUpdate -= Refresh;
            _manager.Info.OnEditorModeChanged -= Refresh;
            _manager.Destroy();
        }
    }
}
