using System;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A shop tile's bonus state that counts down a time left (read anew at each refresh); it
    /// plays for as long as the time was when it was made, and its colour changes once the time is
    /// up.
    /// </summary>
    public class StateLeftTime : IShopGoodBonusViewState
    {
        private readonly string _titleLid;
        private readonly Func<int> _getLeftTime;
        private readonly Color _color;
        private readonly Color _endedColor;
        private readonly int _timeToPlay;

        private StateLeftTime(string titleLid, Func<int> getLeftTime, Color color, Color endedColor, int timeToPlay)
        {
            _titleLid = titleLid;
            _getLeftTime = getLeftTime;
            _color = color;
            _endedColor = endedColor;
            _timeToPlay = timeToPlay;
        }

        /// <summary>
        /// The ads chest's cooldown.
        /// </summary>
        public static StateLeftTime CreateForAdsChest(Func<int> getLeftTime, Color color, Color endedColor, int leftTimeNow)
        {
            return new StateLeftTime("LID.Shop.AdsChest.CooldownTimer", getLeftTime, color, endedColor, leftTimeNow);
        }

        public float GetTimeToPlay()
        {
            return _timeToPlay;
        }

        public void Refresh(ShopGoodBonusViewController bonusViewController)
        {
            int left = _getLeftTime();
            bonusViewController.ShowTimerView(Localization.Get(_titleLid), left, left > 0 ? _color : _endedColor);
        }
    }
}
