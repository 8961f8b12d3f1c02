/*
 * Keeps a progress bar above the upgrade room in step with its current upgrade. Init subscribes to
 * the room's OnChanged, and each change builds or removes the bar, so a bar exists only while an
 * upgrade runs. The bar shows the upgraded spell's icon and a localized label. Update refreshes
 * the elapsed time at most every half second of unscaled time, so pausing or time scaling does not
 * stall it. OnDestroy unsubscribes and destroys the bar.
 */
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms.SpellFactory
{
    public class SpellUpgradeFactoryProgressBarManager : MonoBehaviour
    {
        private const float UpdatePeriod = 0.5f;
        
        private SpellUpgradeFactoryRoom _room;
        private SpellFactoryProgressBar _progressBar;
        private float _lastUpdateTime;

        public void Init(SpellUpgradeFactoryRoom room)
        {
            // Drops the handler on any earlier room, so calling Init again leaves no stale
            // subscription.
            ClearRoom();
            
            _room = room;
            _room.OnChanged.Add(OnChanged);
            RecreateProgresBar();
            
            // Calling Update here fills the bar at once instead of waiting for the next frame.
            Update();
        }

        private void ClearRoom()
        {
            if (_room != null) {
                _room.OnChanged.Remove(OnChanged);
                _room = null;
            }
        }

        protected void OnDestroy()
        {
            ClearRoom();

            if (_progressBar != null) {
                _progressBar.Destroy();
                _progressBar = null;
            }
        }

        private void OnChanged()
        {
            RecreateProgresBar();
            Update();
        }

        protected void Update()
        {
            if (_progressBar != null && _room != null)
            {
                float time = Time.unscaledTime;
                if (time - _lastUpdateTime < UpdatePeriod) {
                    return;
                }
                _lastUpdateTime = time;
                
                int full = _room.GetRealFullUpgradeTime();
                // Elapsed time is full time minus time left; e.g. full 600 and left 150 give 450.
                int currentCompleteTime = full - _room.GetRealLeftUpgradeTime();
                
                _progressBar.SetTime(full, currentCompleteTime);
            }
        }

        private void RecreateProgresBar()
        {
            // Reads _room without a null check, so a room must already be set by Init.
            if (!_room.IsUpgradingNow())
            {
                if (_progressBar != null) {
                    _progressBar.Destroy();
                    _progressBar = null;
                }
            }
            else
            {
                if (_progressBar == null) {
                    var roomBase = _room.Base;
                    _progressBar = SpellFactoryProgressBar.CreateForRoom(roomBase);
                }
                var upgrade = _room.GetCurrentUpgrade();
                var article = DataHelper.Spells.GetSpell(upgrade.SpellId);
                _progressBar.Init(article.Icon, Localization.Get("LID.SpellUpgradeFactoryRoom.LocationUI.Upgrading"));
                // A zero stamp lets the next Update pass the half-second gate at once, provided
                // unscaled time is past 0.5 s.
                _lastUpdateTime = 0f;
            }
        }

    }
}
