/*
 * Holds the inspector-assigned prefabs and sprites used to build reward slots, reached by
 * RewardSlotGenerator through Main.Instance.SpriteStorages.RewardSlotCollection. Slot prefabs are
 * looked up by reward type in two arrays, premium and default, with the default array as the
 * fallback. Counter prefabs are looked up by their own counter type. Each lookup is a linear scan
 * that returns the first match; a miss is logged.
 */
using System;
using UnityEngine;
using Sh.Settings;
using UnityEngine.UI;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.Components.Rewards;

namespace Sh.UnityUI
{
    public class RewardSlotCollection : MonoBehaviour
    {
        /// <summary>
        /// Pairs a reward type with the slot prefab that displays it; entries are filled in the
        /// inspector.
        /// </summary>
        [Serializable]
        public struct RewardTypeToSlot
        {
            public Reward.Types.Type _type;
            public BaseRewardSlot _slot;
        }
        
        public enum RewardSlotType
        {
            DefaultSlot,
            PremiumSlot
        }
        
        /// <summary>
        /// Searched for default slots and used as the fallback when a premium lookup misses.
        /// </summary>
        [SerializeField] private RewardTypeToSlot[] _slotPrefabs;
        /// <summary>
        /// Consulted only when the slot type is PremiumSlot; types missing here fall back to
        /// _slotPrefabs.
        /// </summary>
        [SerializeField] private RewardTypeToSlot[] _premiumSlotPrefabs;
        [SerializeField] private ResourceRewardSlot _resourcesMultiplierSlot;
        [SerializeField] private GenericGemstoneRewardSlot _genericGemstoneRewardSlot;
        [SerializeField] private GenericEquipmentRewardSlot _genericEquipmentRewardSlot;
        /// <summary>
        /// Matched by each counter's own serialized type; the first element doubles as the fallback
        /// when no counter matches.
        /// </summary>
        [SerializeField] private RewardSlotCounter[] _counters;
        [SerializeField] private Sprite _receivedBackSprite;
        [SerializeField] private ReceivedSlotBackgroundBorder _receivedSlotBackground;
        [SerializeField] private BackgroundSlotFlash _slotFlashPrefab;
        [SerializeField] private Sprite _nonReceivedBackSprite;
        [SerializeField] private EquipmentTemplateRewardSlot _equipmentTemplateRewardSlot;
        
        public GenericGemstoneRewardSlot GetGenericGemstoneRewardSlot() { return _genericGemstoneRewardSlot; }
        public Sprite GetReceivedBackSprite() { return _receivedBackSprite; }
        public ReceivedSlotBackgroundBorder GetReceivedSlotBackgroundBorder() { return _receivedSlotBackground; }

        public GenericEquipmentRewardSlot GetGenericEquipmentRewardSlot() { return _genericEquipmentRewardSlot; }

        /// <summary>
        /// Scans the array for the requested slot type, then the default array, returning the first
        /// entry with a matching type. Example: a premium request for a type absent from
        /// _premiumSlotPrefabs returns the default prefab. If neither array has the type, it logs a
        /// warning and returns null.
        /// </summary>
        public BaseRewardSlot GetPrefabByType(Reward.Types.Type type, RewardSlotType rewardSlotType)
        {
            RewardTypeToSlot[] slots = GetSlots(rewardSlotType);
            foreach (RewardTypeToSlot slot in slots)
            {
                if (slot._type == type)
                {
                    return slot._slot;
                }
            }

            foreach (RewardTypeToSlot slot in _slotPrefabs)
            {
                if (slot._type == type)
                {
                    return slot._slot;
                }
            }

            Sh.Utils.Log.Logger.Warning("Can't find slot prefab by reward type " + type);
            return null;
        }

        /// <summary>
        /// Any value other than PremiumSlot yields the default array.
        /// </summary>
        RewardTypeToSlot[] GetSlots(RewardSlotType rewardSlotType)
        {
            switch (rewardSlotType)
            {
                case RewardSlotType.DefaultSlot:
                    break;
                case RewardSlotType.PremiumSlot:
                    return _premiumSlotPrefabs;
            }

            return _slotPrefabs;
        }
        
        public ResourceRewardSlot GetResourceMultiplierPrefab()
        {
            return _resourcesMultiplierSlot;
        }
        
        /// <summary>
        /// Returns the first counter whose type matches. On a miss it logs an error and returns the
        /// first counter, so a different style shows rather than none; only an empty array gives
        /// null.
        /// </summary>
        public RewardSlotCounter GetCounterPrefab(SlotCounterType counterType)
        {
            for (int i = 0; i < _counters.Length; ++i)
            {
                if (_counters[i].GetCounterType() == counterType)
                {
                    return _counters[i];
                }
            }

            Sh.Utils.Log.Logger.Error("RewardSlotCollection.GetCounterPrefab no counter for type " + counterType);
            return _counters.Length > 0 ? _counters[0] : null;
        }
        
        public BackgroundSlotFlash FlashPrefab
        {
            get { return _slotFlashPrefab; }
        }

        public Sprite GetNonReceivedSprite() { return _nonReceivedBackSprite; }

        public EquipmentTemplateRewardSlot EquipmentTemplateRewardSlot
        {
            get { return _equipmentTemplateRewardSlot; }
        }
    }
}
