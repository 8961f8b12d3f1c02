/*
 * Shows clan rewards in a scrolling carousel and keeps two pools of Unity objects so scrolled
 * items can reuse them. Plain reward slots are matched by reward type, and open-chest animation
 * slots by the reference of their effect data provider. PrepareRestoredElement hands each holder
 * this carousel as both caches, and the holders' Clear returns slots through StoreRewardSlot and
 * StoreOpenChestSlot. During the reveal, OnBehaviourShowNext marks the next item as started and
 * may start a coroutine that scrolls toward the first item. When the behaviour with Index 0
 * finishes, OnAnimationFinished is raised once, and CompleteAnimationFinished then clears the
 * carousel and destroys the pooled animation slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans;
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.UnityUI.Dialogs.Chests;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    public class ClanRewardDialogCarousel : BaseCarousel<ClanRewardDialogCarouselItemInfo, ClanRewardDialogCarouselItemHolder>, IBaseRewardsCache, IOpenChestSlotsCache
    {
        /// <summary>
        /// Parking parent for pooled slots: stored slots are moved under it so they leave the
        /// visible layout until they are restored.
        /// </summary>
        [SerializeField]
        private RectTransform _trashHolder;

        /// <summary>
        /// RestoreOpenChestSlot instantiates this prefab when no pooled animation slot matches, so
        /// SetHolderPrefab has to run before that happens.
        /// </summary>
        private OpenChestRewardSlot _holderPrefab;
        /// <summary>
        /// Handle of the running scroll coroutine, or null. OnBehaviourShowNext starts no second
        /// scroll while it is set, and AnimateScrollToBegin sets it back to null when done.
        /// </summary>
        private Coroutine _scrollAnimation;
        private readonly List<BaseRewardSlot> _rewardSlotsCache = new List<BaseRewardSlot>();
        private readonly List<ClanOpenChestRewardSlotBehaviour> _animationsCache = new List<ClanOpenChestRewardSlotBehaviour>();
        /// <summary>
        /// Set when the behaviour with index 0 finishes. After that, new behaviours get no event
        /// handlers and OnBehaviourShowNext returns at once.
        /// </summary>
        private bool _isAnimationFinished;

        public event Action OnAnimationFinished;

        public void SetHolderPrefab(OpenChestRewardSlot slotHolderPrefab)
        {
            _holderPrefab = slotHolderPrefab;
        }

        protected override void StoreElement(CarouselItem<ClanRewardDialogCarouselItemInfo> element)
        {
            // The element's Clear sends its slots back to this carousel's pools before the base
            // class stores the element itself.
            element.Clear();

            base.StoreElement(element);
        }

        protected override void PrepareRestoredElement(CarouselItem<ClanRewardDialogCarouselItemInfo> element)
        {
            // The cast throws for any item type other than the holder. Setting BaseRewardsCache
            // also creates the holder's content item on first use.
            var target = (ClanRewardDialogCarouselItemHolder)element;
            target.OpenChestSlotsCache = this;
            target.BaseRewardsCache = this;
        }

        public void StoreRewardSlot(BaseRewardSlot slot)
        {
            // SetParent with false keeps the local values, so they are reset here and a restored
            // slot starts with unit scale and no rotation.
            slot.transform.SetParent(_trashHolder, false);
            slot.transform.localPosition = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            slot.transform.localScale = Vector3.one;

            _rewardSlotsCache.Add(slot);
        }

        public BaseRewardSlot RestoreRewardSlot(IRewardSlotBuilder builder, Transform parent)
        {
            // Takes the first pooled slot whose current builder has the same reward type. It is
            // removed from the pool and given the new builder, so one pooled slot is never handed
            // out twice.
            for (int i = 0; i < _rewardSlotsCache.Count; i++)
            {
                BaseRewardSlot cache = _rewardSlotsCache[i];
                if (cache.GetBuilder().GetRewardType() == builder.GetRewardType())
                {
                    cache.transform.SetParent(parent, false);
                    cache.SetBuilder(builder);

                    _rewardSlotsCache.RemoveAt(i);
                    cache.GetComponent<RectTransform>().SetAnchorsToFullRect();

                    return cache;
                }
            }

            // With no match, a new default slot for the reward type is instantiated and marked
            // received. Reused slots keep whatever received state they had.
            BaseRewardSlot prefab = Main.Instance.SpriteStorages.RewardSlotCollection.GetPrefabByType(builder.GetRewardType(), RewardSlotCollection.RewardSlotType.DefaultSlot);
            BaseRewardSlot slot = Instantiate(prefab, parent, false);
            slot.SetBuilder(builder);
            slot.SetReceived(true);
            slot.GetComponent<RectTransform>().SetAnchorsToFullRect();

            return slot;
        }

        public void StoreOpenChestSlot(ClanOpenChestRewardSlotBehaviour behaviour)
        {
            // The slot is hidden as well as moved, so it shows again only when restoring code
            // activates it. The holder does this when the item's animation has already started.
            behaviour.OpenChestRewardSlot.gameObject.SetActive(false);
            behaviour.OpenChestRewardSlot.transform.SetParent(_trashHolder, false);
            behaviour.OpenChestRewardSlot.transform.localScale = Vector3.one;
            behaviour.OpenChestRewardSlot.transform.localRotation = Quaternion.identity;
            behaviour.OpenChestRewardSlot.transform.localPosition = Vector3.one;

            _animationsCache.Add(behaviour);
        }

        public ClanOpenChestRewardSlotBehaviour RestoreOpenChestSlot(IRewardSlotBuilder builder, Transform parent)
        {
            // Reuse needs the factory to return the very same provider instance for this builder
            // as for the pooled one, because the match is by reference. Otherwise a new behaviour
            // and slot are created.
            IOpenChestRewardSlotEffectDataProvider effectDataProvider = OpenChestEffectDataProviderFactory.Create(builder);
            for (int i = 0; i < _animationsCache.Count; i++)
            {
                ClanOpenChestRewardSlotBehaviour cache = _animationsCache[i];
                if (ReferenceEquals(cache.EffectsDataProvider, effectDataProvider))
                {
                    cache.OpenChestRewardSlot.transform.SetParent(parent, false);
                    _animationsCache.RemoveAt(i);

                    return cache;
                }
            }

            ClanOpenChestRewardSlotBehaviour behaviour = new ClanOpenChestRewardSlotBehaviour(builder);
            OpenChestRewardSlot slot = Instantiate(_holderPrefab, parent, false);
            slot.Init(behaviour, "cardClan");
            // Only behaviours created before the chain finishes subscribe. Pooled behaviours keep
            // the subscriptions they got when they were created.
            if (!_isAnimationFinished)
            {
                behaviour.OnShowNext += OnBehaviourShowNext;
                behaviour.OnAnimationFinished += OnBehaviourAnimationFinished;
            }

            return behaviour;
        }

        private void OnBehaviourShowNext(IOpenChestRewardSlotBehaviour behaviour)
        {
            if (_isAnimationFinished)
            {
                return;
            }

            // Each step reveals the entry one place before its own index. For example, Index 3
            // looks up data entry 2, and Index 0 gives -1 and stops here.
            int index = behaviour.Index;
            index--;
            if (index < 0)
            {
                return;
            }

            ClanRewardDialogCarouselItemInfo data = GetDataList()[index];
            IList<ClanRewardDialogCarouselItemHolder> visible = GetVisibleItems();
            // When the item is off screen, only the flag is set. Holder Init reads
            // AnimationStarted and activates the slot once the item scrolls into view.
            if (visible.Count == 0)
            {
                data.AnimationStarted = true;
                return;
            }

            ClanRewardDialogCarouselItemHolder element = visible.FirstOrDefault(x => x.Data == data);
            if (element == null)
            {
                data.AnimationStarted = true;
                return;
            }

            if (element.OpenChestRewardSlot != null)
            {
                element.OpenChestRewardSlot.OpenChestRewardSlot.DropState();
                element.Data.AnimationStarted = true;
                element.OpenChestRewardSlot.OpenChestRewardSlot.gameObject.SetActive(true);
            }

            if (_scrollAnimation != null)
            {
                return;
            }

            // No scroll is needed when every item is shown and the first one is fully in view.
            if (GetDataList().Count == visible.Count && IsElementVisible(GetDataList()[0], true))
            {
                return;
            }

            // Scrolls only when the started item is at most 4 places past the first visible one.
            // With the first visible at 10, item 14 scrolls and item 15 does not.
            int firstVisibleIndex = visible[0].Data.AnimationIndex;
            if (element.Data.AnimationIndex - firstVisibleIndex > 4)
            {
                return;
            }

            _scrollAnimation = StartCoroutine(AnimateScrollToBegin());
        }

        private void OnBehaviourAnimationFinished(IOpenChestRewardSlotBehaviour behaviour)
        {
            // The chain counts down, so index 0 is the last step, and the flag stops the event
            // from being raised twice.
            if (behaviour.Index == 0 && !_isAnimationFinished)
            {
                OnAnimationFinished?.Invoke();
                _isAnimationFinished = true;
            }
        }

        public void CompleteAnimationFinished()
        {
            Clear();
            for (int i = 0; i < _animationsCache.Count; i++)
            {
                // Pooled animation slots are destroyed and the pool emptied, so any later restore
                // creates fresh ones.
                Destroy(_animationsCache[i].OpenChestRewardSlot.gameObject);
            }

            _animationsCache.Clear();
        }

        private IEnumerator AnimateScrollToBegin()
        {
            while (!IsElementVisible(GetDataList()[0], false))
            {
                // Velocity is damped more while the first visible item is still near the start of
                // the list. Example: 20 items with the first visible at 15 gives index 5 and
                // smoothStep 0.25, and distance Clamp(40, 35, 50) = 40. At deltaTime 0.02 the
                // candidate is 2000, and SmoothStep(2000, 0, 0.125) gives about 1914.
                float index = GetDataList().Count - GetDataList().IndexOf(GetVisibleItems()[0].Data);
                float smoothStep = index / GetDataList().Count;
                float distanceToScroll = Mathf.Clamp(GetDataList().Count * 2f, 35f, 50f);
                float velocityCandidate = distanceToScroll / Time.deltaTime;

                float velocity = Mathf.SmoothStep(velocityCandidate, 0f, 0.5f * smoothStep);
                GetCarouselScrollRect().velocity = new Vector2(velocity, 0f);

                yield return null;
            }

            // Once the first item is visible, a smooth scroll finishes the approach. Then the
            // velocity is zeroed and the handle cleared, so a later step can scroll again.
            SmoothScrollTo(GetDataList()[0]);

            while (IsSmoothScrollingNow())
            {
                yield return null;
            }

            GetCarouselScrollRect().velocity = Vector2.zero;
            _scrollAnimation = null;
        }
    }
}
