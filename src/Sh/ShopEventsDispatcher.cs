/*
 * Publishes shop notifications about single goods (cooldown, limit, replace and rotate steps) and
 * about the shop as a whole. The events can only be raised from inside this class. Code holding
 * the base type can therefore only subscribe, while code holding a Mutable instance raises the
 * events through its Call methods.
 */
using UnityEngine;
using System;
using Sh.Settings;

namespace Sh
{
    public class ShopEventsDispatcher
    {
        /// <summary>
        /// Carries the outgoing and the incoming good of a replacement or rotation.
        /// </summary>
        public delegate void ReplaceGoodsDelegate(IShopGoodEntity from, IShopGoodEntity to);

        public event Action<IShopGoodEntity> OnCooldownChanged;
        public event Action<IShopGoodEntity> OnCooldownEnded;
        public event Action<IShopGoodEntity> OnLimitChanged;
        public event Action<IShopGoodEntity> OnReplaceBegin;
        public event ReplaceGoodsDelegate OnReplaceComplete;
        public event Action<IShopGoodEntity> OnRotateCooldown;
        public event ReplaceGoodsDelegate OnRotateComplete;

        public event Action OnShopStateChanged;
        
        /// <summary>
        /// As a nested type it may invoke the outer class's events. Each Call method does nothing
        /// when no handler is attached.
        /// </summary>
        public class Mutable : ShopEventsDispatcher
        {
            public void CallCooldownChanged(IShopGoodEntity shopGood)
            {
                OnCooldownChanged?.Invoke(shopGood);
            }

            public void CallCooldownEnded(IShopGoodEntity shopGood)
            {
                OnCooldownEnded?.Invoke(shopGood);
            }

            public void CallLimitChanged(IShopGoodEntity shopGood)
            {
                OnLimitChanged?.Invoke(shopGood);
            }

            public void CallReplaceBegin(IShopGoodEntity shopGood)
            {
                OnReplaceBegin?.Invoke(shopGood);
            }

            public void CallReplaceComplete(IShopGoodEntity from, IShopGoodEntity to)
            {
                OnReplaceComplete?.Invoke(from, to);
            }

            public void CallRotateCooldown(IShopGoodEntity shopGood)
            {
                OnRotateCooldown?.Invoke(shopGood);
            }

            public void CallRotateComplete(IShopGoodEntity from, IShopGoodEntity to)
            {
                OnRotateComplete?.Invoke(from, to);
            }

            public void CallStateChanged()
            {
                OnShopStateChanged?.Invoke();
            }
        }
    }
}
