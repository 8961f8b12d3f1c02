/*
 * Adapts the location's invasion controller to the battle map's PvE progress interface. It
 * subscribes to the controller's updates in the constructor and unsubscribes in Destroy. Each
 * update shows or hides the icon given through SetPveActivityIcon and runs the map's refresh
 * action. Every ExtractRewards call builds the rewards fresh from the current invasion's settings
 * and the points still available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UI.BattleMap;
using Sh.UnityUI.Screens.BattleMap;

namespace Sh.UnityUI.Dialogs.PveActionProgress
{
    /// <summary>
    /// Invasion progress on the battle map: its icon is shown while an invasion runs; the unique
    /// rewards are the bonuses for completed points, the common ones those of the points still
    /// open. Follows the location's invasion changes.
    /// </summary>
    public class InvasionProgressManager : IPveActivityProgressManager
    {
        private readonly InvasionController _invasions;
        private Action _refresh;
        private PveActivityIcon _icon;

        public InvasionProgressManager()
        {
            _invasions = Game.Instance.Location.Invasions;
            _invasions.InvasionUpdated += OnInvasionUpdated;
        }

        public void SetRefreshAction(Action refresh)
        {
            _refresh = refresh;
        }

        public void SetPveActivityIcon(PveActivityIcon icon)
        {
            _icon = icon;
        }

        public bool NeedShowPveIcon()
        {
            return _invasions.HasActive();
        }

        public IList<VisualReward> ExtractRewards(bool unique)
        {
            if (!_invasions.HasActive())
            {
                // With no active invasion it returns an empty list, not null, so callers can
                // always count and iterate the result.
                return new List<VisualReward>();
            }

            // Unique rewards are all rewards of every bonus in the current invasion's settings,
            // flattened into one sequence. Common rewards are each available point's rewards
            // joined together, so a reward offered by two points appears twice.
            IEnumerable<Reward> rewards = unique
                ? _invasions.GetInvasionSettings(_invasions.GetCurrentInvasion().InvasionId).BonusRewardsList.SelectMany(bonus => bonus.RewardsList)
                : _invasions.GetAvailableInvasionList().SelectMany(pointId => _invasions.GetRewardsForPoint(pointId));
            return rewards.Select(reward => new VisualReward(reward, null, unique, null, null)).ToList();
        }

        public void SetSelectedZoneId(int zoneId)
        {
        }

        public void Destroy()
        {
            _invasions.InvasionUpdated -= OnInvasionUpdated;
        }

        public void UpdateGameTime()
        {
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return (int) TimeDependentId.PveActivityProgress;
        }

        private void OnInvasionUpdated()
        {
            if (_icon != null)
            {
                // The icon's visibility follows HasActive on every update, so it appears and
                // disappears with the invasion.
                _icon.gameObject.SetActive(NeedShowPveIcon());
                _icon.Refresh();
            }
            if (_refresh != null)
            {
                _refresh();
            }
        }
    }
}
