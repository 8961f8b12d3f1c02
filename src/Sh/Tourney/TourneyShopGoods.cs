using System;
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Tourney
{
    /// <summary>
    /// The tourney shop's generated equipment goods: the equipment the server generated for each
    /// good, by good id, as of the last shop state.
    /// </summary>
    public class GeneratedEquipmentGoods
    {
        private readonly Dictionary<int, GeneratedEquipmentGoodEntry> _entries = new Dictionary<int, GeneratedEquipmentGoodEntry>();

        public void ProcessState(IList<GeneratedEquipmentGoodEntry> entries)
        {
            _entries.Clear();
            foreach (var entry in entries)
            {
                _entries[entry.ShopGoodId] = entry;
            }
        }
    }

    /// <summary>
    /// The tourney shop goods that a refresh replaces, in the server's order, and the time until
    /// the next free refresh.
    /// </summary>
    public class ReplaceableGoods
    {
        private readonly List<IShopGoodEntity> _goods = new List<IShopGoodEntity>();
        private int _cdFinishTime;

        public void ProcessState(int cdFinishTime, List<IShopGoodEntity> goods)
        {
            _cdFinishTime = cdFinishTime;
            _goods.Clear();
            _goods.AddRange(goods);
        }

        public int GetReplaceableGoodsCount()
        {
            return _goods.Count;
        }

        public int GetReplaceLeftTime()
        {
            return Math.Max(0, _cdFinishTime - GameTime.ServerTime);
        }

        public bool IsReplaceableShopGood(IShopGoodEntity shopGood)
        {
            return _goods.Contains(shopGood);
        }
    }
}
