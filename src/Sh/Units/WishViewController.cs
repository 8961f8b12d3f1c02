/*
 * Connects the session's wish list to WishComponents on location units. Init subscribes to wish
 * additions and unit departures and shows every wish already active; Dispose removes both
 * handlers. ShowWish attaches a component only when the unit exists, holds no unresolved wish
 * component and the wish id has data, logging the reason otherwise. A departure destroys the
 * unit's wish component.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Logger = Sh.Utils.Log.Logger;
using UnityEngine;

namespace Sh.Units
{
    public class WishViewController
    {
        public void Init()
        {
            Main.Instance.Session.Wishes.WishAdded += OnWishAdded;
            Main.Instance.Session.Wishes.UnitDeparted += OnUnitDeparted;

            var wishes = Main.Instance.Session.Wishes.GetActiveWishes();
            for (int i = 0; i < wishes.Count; i++)
            {
                WishEntry wish = wishes[i];
                ShowWish(wish);
            }
        }

        public void Dispose()
        {
            Main.Instance.Session.Wishes.WishAdded -= OnWishAdded;
            Main.Instance.Session.Wishes.UnitDeparted -= OnUnitDeparted;
        }

        private void OnWishAdded(WishEntry wishEntry)
        {
            ShowWish(wishEntry);
        }

        private void ShowWish(WishEntry wishEntry)
        {
            var location = Game.Instance.Location;
            // Without a loaded location the unit counts as missing, so the wish is only logged.
            var unit = location != null ? location.Units.GetUnitById(wishEntry.UnitId) : null;
            
            if (unit == null)
            {
                Logger.LogFormat("unit for wish is null (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})",
                    GameTime.ServerTime, wishEntry.WishId, wishEntry.UnitId, wishEntry.StartTime, wishEntry.Duration, wishEntry.StartTime + wishEntry.Duration);
                return;
            }
            
            var wishComponent = unit.gameObject.GetComponent<WishComponent>();
            // A component that is resolved but not yet destroyed does not block a new wish, so a
            // unit can briefly hold two WishComponents.
            if (wishComponent != null && !wishComponent.IsDestroyed())
            {
                Logger.LogFormat(
                    "wishComponent for wish is not null (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})",
                    GameTime.ServerTime, wishEntry.WishId, wishEntry.UnitId, wishEntry.StartTime, wishEntry.Duration, wishEntry.StartTime + wishEntry.Duration);
                return;
            }
            var wishDataEntry = DataHelper.GetWish(wishEntry.WishId);
            if (wishDataEntry == null)
            {
                Logger.LogFormat("wish for wish is null (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})",
                    GameTime.ServerTime, wishEntry.WishId, wishEntry.UnitId, wishEntry.StartTime, wishEntry.Duration, wishEntry.StartTime + wishEntry.Duration);
                return;
            }

            Logger.LogFormat("Add wish to unit (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})",
                GameTime.ServerTime, wishEntry.WishId, wishEntry.UnitId, wishEntry.StartTime, wishEntry.Duration, wishEntry.StartTime + wishEntry.Duration);
            var subscriber = unit.gameObject.AddComponent<WishComponent>();
            subscriber.Init(wishEntry, wishDataEntry);
            // Checked at once, so a wish loaded after its deadline fails immediately instead of
            // waiting for the next time tick.
            subscriber.UpdateGameTime();
            // on load not at start may be null
            if (Game.Instance.Location != null)
                Game.Instance.Location.RandomEventsManager.UnitGotComponent(unit, subscriber);
        }

        private void OnUnitDeparted(int unitId)
        {
            var location = Game.Instance.Location;
            var unit = location != null ? location.Units.GetUnitById(unitId) : null;
            if (unit != null)
                Object.Destroy(unit.GetComponent<WishComponent>());
        }
    }
}
