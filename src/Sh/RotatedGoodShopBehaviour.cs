/*
 * Tracks which rotated goods of a shop are currently shown and when each one's cooldown ends. The
 * full set of rotated goods is kept sorted by id for binary search, while RotatedGoodsCollection
 * holds the current slots both in server order and sorted by good id. SetCurrentGoods refills the
 * slots position by position and raises rotate events. UpdateGameTime requests a new shop state
 * once any cooldown has run out, and the visibility and purchase checks hide a rotated good whose
 * cooldown is over.
 */
using System;
using System.Collections.Generic;
using Sh.Data;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh
{
    public sealed class RotatedGoodShopBehaviour : BaseShopBehaviour
    {
        /// <summary>
        /// Sorted by id in SetAllRotatedGoods; FindShopGood and IsRotatedGood depend on that order.
        /// </summary>
        private readonly List<IShopGoodEntity> _allRotatedGoods = new List<IShopGoodEntity>();
        private readonly ShopGoodComparerById _comparerById = new ShopGoodComparerById();
        private readonly FakeShopGoodForSearchById _fakeShopGood = new FakeShopGoodForSearchById();
        private readonly RotatedGoodsCollection _currentRotatedGoods = new RotatedGoodsCollection();

        public RotatedGoodShopBehaviour(IShop shop, ShopEventsDispatcher.Mutable eventsDispatcher) : base(shop, eventsDispatcher)
        {
        }

        public void SetAllRotatedGoods(IEnumerable<IShopGoodEntity> shopGoods)
        {
            _allRotatedGoods.Clear();
            _allRotatedGoods.AddRange(shopGoods);
            _allRotatedGoods.Sort(_comparerById);
        }

        /// <summary>
        /// Reuses one fake good carrying the wanted id as the search key, so a lookup creates no
        /// entity; returns null when the id is not a rotated good.
        /// </summary>
        private IShopGoodEntity FindShopGood(int id)
        {
            _fakeShopGood.SetId(id);
            int result = _allRotatedGoods.BinarySearch(_fakeShopGood, _comparerById);
            return result < 0 ? null : _allRotatedGoods[result];
        }

        /// <summary>
        /// Entry i of the server list updates slot i: an existing slot is refreshed and its event
        /// reports the previous good, while a new slot is added and reports null as previous. Slots
        /// past the end of the server list are left as they were.
        /// </summary>
        public void SetCurrentGoods(IList<PeriodicGoodCooldownEntry> rotatedGoods)
        {
            for (int i = 0; i < rotatedGoods.Count; ++i)
            {
                PeriodicGoodCooldownEntry item = rotatedGoods[i];
                IShopGoodEntity shopGood = FindShopGood(item.ShopGoodId);
                if (shopGood == null)
                {
                    Logger.Error("Cant find shopGood with id " + item.ShopGoodId);
                }

                if (_currentRotatedGoods.Count > i)
                {
                    RotatedGood oldRotatedGood = _currentRotatedGoods[i];
                    IShopGoodEntity prevShopGood = oldRotatedGood.ShopGood;
                    oldRotatedGood.Refresh(shopGood, item.CdFinishTime);
                    EventsDispatcher.CallRotateComplete(prevShopGood, shopGood);
                }
                else
                {
                    _currentRotatedGoods[shopGood] = item.CdFinishTime;
                    EventsDispatcher.CallRotateComplete(null, shopGood);
                }
            }
        }

        /// <summary>
        /// After clearing, the next SetCurrentGoods adds every slot anew, so each rotate event
        /// reports no previous good.
        /// </summary>
        public override void OnRecreateSession()
        {
            _currentRotatedGoods.Clear();
        }

        /// <summary>
        /// Time left is finish time minus server time, never below 0: finish 1000 at server time
        /// 940 gives 60. A good not in a current slot gives 0.
        /// </summary>
        public int GetCooldown(IShopGoodEntity shopGood)
        {
            int result;
            return _currentRotatedGoods.TryGetValue(shopGood, out result) ? Math.Max(0, result - GameTime.ServerTime) : 0;
        }

        /// <summary>
        /// Each slot whose finish time has been reached raises a rotate-cooldown event, but the
        /// shop state is requested only once per call, after the loop.
        /// </summary>
        public override void UpdateGameTime()
        {
            bool needPerformShopRequest = false;
            for (int i = 0; i < _currentRotatedGoods.Count; ++i)
            {
                RotatedGood rotatedGood = _currentRotatedGoods[i];
                if (rotatedGood.CooldownFinishTime - GameTime.ServerTime <= 0)
                {
                    EventsDispatcher.CallRotateCooldown(rotatedGood.ShopGood);
                    needPerformShopRequest = true;
                }
            }
            if (needPerformShopRequest)
            {
                Shop.RequestState();
            }
        }

        public bool IsRotatedGood(IShopGoodEntity shopGood)
        {
            return _allRotatedGoods.BinarySearch(shopGood, _comparerById) >= 0;
        }

        /// <summary>
        /// Purchases follow visibility, so a rotated good cannot be bought once its cooldown ends.
        /// </summary>
        public override bool CanPerformPurchase(IShopGoodEntity shopGood)
        {
            return IsVisibleShopGood(shopGood);
        }

        public override void PurchaseCompleted(IShopGoodEntity shopGood)
        {
        }

        /// <summary>
        /// A good that is not rotated is always visible; a rotated good is visible only while it
        /// sits in a current slot with time left.
        /// </summary>
        public override bool IsVisibleShopGood(IShopGoodEntity shopGood)
        {
            return !IsRotatedGood(shopGood) || GetCooldown(shopGood) > 0;
        }
    }

    /// <summary>
    /// One slot: the good shown and the time its cooldown ends. Refresh lets a slot switch to
    /// another good in place.
    /// </summary>
    public class RotatedGood
    {
        public RotatedGood(IShopGoodEntity shopGood, int cooldownFinishTime)
        {
            Refresh(shopGood, cooldownFinishTime);
        }

        public IShopGoodEntity ShopGood
        {
            get;
            private set;
        }

        public int CooldownFinishTime
        {
            get;
            private set;
        }

        public void Refresh(IShopGoodEntity shopGood, int cooldownFinishTime)
        {
            ShopGood = shopGood;
            CooldownFinishTime = cooldownFinishTime;
        }
    }

    /// <summary>
    /// Holds the same RotatedGood objects twice: _data keeps insertion order for index access, and
    /// _sortedData is sorted by good id for lookups by good.
    /// </summary>
    public class RotatedGoodsCollection
    {
        private readonly List<RotatedGood> _data = new List<RotatedGood>();
        private readonly List<RotatedGood> _sortedData = new List<RotatedGood>();
        private readonly Comparer _comparer = new Comparer();
        /// <summary>
        /// Reused search key; only its good takes part in comparisons.
        /// </summary>
        private readonly RotatedGood _matcher = new RotatedGood(null, 0);
        private readonly FakeShopGoodForSearchById _shopGoodMatcher = new FakeShopGoodForSearchById();

        public int Count
        {
            get
            {
                return _sortedData.Count;
            }
        }

        /// <summary>
        /// Every lookup sorts _sortedData first, because Refresh can change a slot's good id after
        /// the list was sorted. The getter returns 0 for an unknown good; the setter adds a new
        /// slot or updates the one found.
        /// </summary>
        public int this[IShopGoodEntity shopGood]
        {
            get
            {
                _matcher.Refresh(shopGood, 0);
                _sortedData.Sort(_comparer);
                int result = _sortedData.BinarySearch(_matcher, _comparer);
                return result < 0 ? 0 : _sortedData[result].CooldownFinishTime;
            }
            set
            {
                _matcher.Refresh(shopGood, 0);
                _sortedData.Sort(_comparer);
                int find = _sortedData.BinarySearch(_matcher, _comparer);
                if (find < 0)
                {
                    RotatedGood rotatedGood = new RotatedGood(shopGood, value);
                    _data.Add(rotatedGood);
                    _sortedData.Add(rotatedGood);
                    _sortedData.Sort(_comparer);
                }
                else
                {
                    RotatedGood rotatedGood = _sortedData[find];
                    rotatedGood.Refresh(shopGood, value);
                }
            }
        }

        /// <summary>
        /// Works like the getter but also reports whether the good is present; result is 0 when it
        /// is missing.
        /// </summary>
        public bool TryGetValue(IShopGoodEntity shopGood, out int result)
        {
            _matcher.Refresh(shopGood, 0);
            _sortedData.Sort(_comparer);
            int find = _sortedData.BinarySearch(_matcher, _comparer);
            result = find < 0 ? 0 : _sortedData[find].CooldownFinishTime;
            return find >= 0;
        }

        /// <summary>
        /// Indexes by insertion order, not by id order.
        /// </summary>
        public RotatedGood this[int index]
        {
            get
            {
                return _data[index];
            }
        }

        /// <summary>
        /// Wraps the id in a fake good so it can be compared like a real slot's good.
        /// </summary>
        public bool Contains(int shopGoodId)
        {
            _shopGoodMatcher.SetId(shopGoodId);
            _matcher.Refresh(_shopGoodMatcher, 0);
            // Any negative BinarySearch result means the item is missing.
            _sortedData.Sort(_comparer);
            return _sortedData.BinarySearch(_matcher, _comparer) >= 0;
        }

        public void Clear()
        {
            _data.Clear();
            _sortedData.Clear();
        }

        public class Comparer : IComparer<RotatedGood>
        {
            /// <summary>
            /// Orders by the difference of good ids, and a null slot compares equal to anything.
            /// Example: ids 12 and 5 give 7, so 12 sorts after 5.
            /// </summary>
            public int Compare(RotatedGood x, RotatedGood y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }
                return x.ShopGood.GetId().AsInt() - y.ShopGood.GetId().AsInt();
            }
        }
    }
}
