/*
 * Describes how a reward slot should look: received state, default or premium prefab set,
 * equipment view decorator, disenchant permission, and optional overrides for the counter style
 * and background colour. Values start from one of the static presets and are adjusted by chaining
 * the Set and Override methods, each returning a fresh copy. Callers resolve the final counter and
 * background by passing their own default to the GetOverridden methods, which return the override
 * when one was set.
 */
namespace Sh.UnityUI.Dialogs.Components.Rewards
{
    /// <summary>
    /// Every field is readonly and each setter returns a new copy, so the result must be assigned,
    /// as in options = options.SetReceived(true); a bare call changes nothing.
    /// </summary>
    public struct RewardSlotOptions
    {
        public readonly bool IsReceived;
        public readonly RewardSlotCollection.RewardSlotType SlotType;
        public readonly bool IsShowEquipmentViewDecoratorNeeded;
        /// <summary>
        /// Null means no override; GetOverriddenCounterType then falls back to the value the caller
        /// passes in.
        /// </summary>
        private readonly SlotCounterType? _overriddenCounterType;
        /// <summary>
        /// Null means no override; GetOverriddenBackgroundType then returns the caller's value
        /// unchanged.
        /// </summary>
        private readonly Sh.Utils.SlotColorType? _overriddenBackgroundSlotColorType;
        
        public readonly bool AllowDisenchant;

        /// <summary>
        /// The constructor is private, so values come only from the presets and the chained
        /// setters.
        /// </summary>
        private RewardSlotOptions(bool received, 
                                  RewardSlotCollection.RewardSlotType slotType, 
                                  SlotCounterType? overriddenCounterType,
                                  Sh.Utils.SlotColorType? overriddenBackgroundSlotColorType, 
                                  bool isShowEquipmentViewDecoratorNeeded,
                                  bool allowDisenchant)
        {
            IsReceived = received;
            SlotType = slotType;
            _overriddenCounterType = overriddenCounterType;
            _overriddenBackgroundSlotColorType = overriddenBackgroundSlotColorType;
            IsShowEquipmentViewDecoratorNeeded = isShowEquipmentViewDecoratorNeeded;
            AllowDisenchant = allowDisenchant;
        }

        /// <summary>
        /// Each access builds a new value: not received, default slot, no overrides, decorator
        /// shown, disenchant off. A plain default(RewardSlotOptions) differs, because its decorator
        /// flag is false.
        /// </summary>
        public static RewardSlotOptions Default => new RewardSlotOptions(false, 
                                                                         RewardSlotCollection.RewardSlotType.DefaultSlot, default, default, true, false);

        /// <summary>
        /// Same as Default, except it forces the FullBottomGolden counter and the Inventory
        /// background.
        /// </summary>
        public static RewardSlotOptions CrusadeBattle => new RewardSlotOptions(false,
                                                                               RewardSlotCollection.RewardSlotType.DefaultSlot,
                                                                               SlotCounterType.FullBottomGolden, 
                                                                               Utils.SlotColorType.Inventory, true, false);
        
        /// <summary>
        /// Differs from CrusadeBattle only in using the Reward background.
        /// </summary>
        public static RewardSlotOptions GemstoneChests => new RewardSlotOptions(false,
                                                                               RewardSlotCollection.RewardSlotType.DefaultSlot,
                                                                               SlotCounterType.FullBottomGolden, 
                                                                               Utils.SlotColorType.Reward, true, false);
        
        public RewardSlotOptions SetReceived(bool value)
        {
            return new RewardSlotOptions(value, SlotType, _overriddenCounterType, _overriddenBackgroundSlotColorType, IsShowEquipmentViewDecoratorNeeded, 
                                         AllowDisenchant);
        }

        public RewardSlotOptions SetSlotType(RewardSlotCollection.RewardSlotType value)
        {
            return new RewardSlotOptions(IsReceived, value, _overriddenCounterType, _overriddenBackgroundSlotColorType, IsShowEquipmentViewDecoratorNeeded,
                                         AllowDisenchant);
        }

        public RewardSlotOptions SetShowEquipmentViewDecorator(bool isShowNeeded)
        {
            return new RewardSlotOptions(IsReceived, SlotType, _overriddenCounterType, _overriddenBackgroundSlotColorType, isShowNeeded,
                                         AllowDisenchant);
        }

        /// <summary>
        /// No method sets an override back to null, so once set it stays on every copy derived from
        /// this value.
        /// </summary>
        public RewardSlotOptions OverrideCounterType(SlotCounterType value)
        {
            return new RewardSlotOptions(IsReceived, SlotType, value, _overriddenBackgroundSlotColorType, 
                                         IsShowEquipmentViewDecoratorNeeded, AllowDisenchant);
        }

        public RewardSlotOptions OverrideBackgroundType(Utils.SlotColorType  value)
        {
            return new RewardSlotOptions(IsReceived, SlotType, _overriddenCounterType, value, IsShowEquipmentViewDecoratorNeeded,
                                         AllowDisenchant);
        }

        public RewardSlotOptions SetAllowDisenchant(bool value)
        {
            return new RewardSlotOptions(IsReceived, SlotType, _overriddenCounterType, 
                                         _overriddenBackgroundSlotColorType, 
                                         IsShowEquipmentViewDecoratorNeeded, value);
        }

        /// <summary>
        /// Example: with no override, GetOverriddenCounterType(x) returns x; after
        /// OverrideCounterType(FullBottomGolden) it returns FullBottomGolden whatever x is.
        /// </summary>
        public SlotCounterType GetOverriddenCounterType(SlotCounterType source)
        {
            return _overriddenCounterType ?? source;
        } 
        
        public Utils.SlotColorType GetOverriddenBackgroundType(Utils.SlotColorType source)
        {
            return _overriddenBackgroundSlotColorType ?? source;
        }
    }
}
