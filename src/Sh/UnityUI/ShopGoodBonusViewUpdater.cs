using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Shows a shop tile's bonus states in turn, each for its own time; at each switch the tile is
    /// told to refresh, and the tile's refresh draws the current state. No states hide the view.
    /// </summary>
    public class ShopGoodBonusViewUpdater : MonoBehaviour
    {
        private List<IShopGoodBonusViewState> _states = new List<IShopGoodBonusViewState>();
        private int _current;
        private float _timeLeft;
        private Action _onRefresh;

        public void Init(IEnumerable<IShopGoodBonusViewState> states, Action onRefresh)
        {
            _states = states == null ? new List<IShopGoodBonusViewState>() : states.Where(s => s != null).ToList();
            _current = 0;
            _timeLeft = _states.Count > 0 ? _states[0].GetTimeToPlay() : 0f;
            _onRefresh = onRefresh;
        }

        private void Update()
        {
            if (_states.Count < 2)
            {
                return;
            }

            _timeLeft -= Time.deltaTime;
            if (_timeLeft > 0f)
            {
                return;
            }

            _current = (_current + 1) % _states.Count;
            _timeLeft = _states[_current].GetTimeToPlay();
            if (_onRefresh != null)
            {
                _onRefresh();
            }
        }

        public void RefreshView(ShopGoodBonusViewController bonusViewController)
        {
            if (_states.Count == 0)
            {
                bonusViewController.Hide();
                return;
            }

            _states[_current].Refresh(bonusViewController);
        }
    }
}
