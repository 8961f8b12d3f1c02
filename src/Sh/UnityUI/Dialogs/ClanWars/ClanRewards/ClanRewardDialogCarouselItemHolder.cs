/*
 * Wraps a ClanRewardDialogCarouselItem as a carousel cell and, when the data asks for the chest
 * animation, places it inside a pooled open-chest animation slot. Init builds or reuses the
 * content item, restores an animation slot from OpenChestSlotsCache and sets its index for the
 * reveal chain. Clear returns both the content's reward slot and the animation slot to the
 * carousel's pools.
 */
using UnityEngine;
using Sh.Clans.ClanResource;
using Sh.UnityUI.Dialogs.Chests;
using Sh.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    public class ClanRewardDialogCarouselItemHolder : CarouselItem<ClanRewardDialogCarouselItemInfo>
    {
        [SerializeField]
        private ClanRewardDialogCarouselItem _contentPrefab;
        [SerializeField]
        private RectTransform _openChestSlotHolder;

        private ClanRewardDialogCarouselItem _content;

        public override ClanRewardDialogCarouselItemInfo Data { get; protected set; }
        public ClanOpenChestRewardSlotBehaviour OpenChestRewardSlot { get; set; }
        public IOpenChestSlotsCache OpenChestSlotsCache { get; set; }

        /// <summary>
        /// Write-only setter that also creates the content on first use, because the carousel sets
        /// it in PrepareRestoredElement before Init runs.
        /// </summary>
        public IBaseRewardsCache BaseRewardsCache
        {
            set
            {
                if (_content == null)
                {
                    _content = Instantiate(_contentPrefab);
                }

                _content.BaseRewardsCache = value;
            }
        }

        public override void Init(ClanRewardDialogCarouselItemInfo data)
        {
            Data = data;
            name = $"ClanRewardCarouselItem_{Data.RewardElement.GetId()}";

            // The animation path needs both the flag and a cache. Otherwise the content is placed
            // directly in the holder.
            if (Data.ShouldPlayAnimation && OpenChestSlotsCache != null)
            {
                IRewardSlotBuilder slotBuilder = ClanRewardDialogCarouselItem.GetRewardSlotBuilder(Data);
                OpenChestRewardSlot = OpenChestSlotsCache.RestoreOpenChestSlot(slotBuilder, _openChestSlotHolder);

                RectTransform rt = OpenChestRewardSlot.OpenChestRewardSlot.GetComponent<RectTransform>();
                rt.localPosition = Vector3.zero;
                rt.localScale = Vector3.one;
                rt.localRotation = Quaternion.identity;

                // The carousel's ShowNext chain reads this index to find the next entry to reveal.
                OpenChestRewardSlot.Index = Data.AnimationIndex;
                OpenChestRewardSlot.OpenChestRewardSlot.DropState();
                // After DropState the slot is shown only if the reveal already reached this item.
                // Otherwise it stays hidden until OnBehaviourShowNext activates it.
                if (Data.AnimationStarted)
                {
                    OpenChestRewardSlot.OpenChestRewardSlot.gameObject.SetActive(true);
                }
            }
            else
            {
                OpenChestRewardSlot = null;
            }

            if (_content == null)
            {
                _content = Instantiate(_contentPrefab);
            }

            _content.Init(data);
            if (Data.ShouldPlayAnimation && OpenChestRewardSlot != null)
            {
                OpenChestRewardSlot.OpenChestRewardSlot.SetWrappedSlot(_content, 1f);
            }
            else
            {
                _content.transform.SetParent(_openChestSlotHolder, false);
                _content.transform.localScale = Vector3.one;

                _content.GetComponent<RectTransform>().SetAnchorsToFullRect();
            }
        }

        public override void Clear()
        {
            if (_content != null)
            {
                _content.Clear();
            }

            // Only an animation slot that was taken from the cache is returned to it, and both
            // fields are reset so the holder can be initialised again.
            if (Data != null && Data.ShouldPlayAnimation && OpenChestRewardSlot != null && OpenChestSlotsCache != null)
            {
                OpenChestSlotsCache.StoreOpenChestSlot(OpenChestRewardSlot);
            }

            Data = null;
            OpenChestRewardSlot = null;
        }
    }
}
