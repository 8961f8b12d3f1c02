/*
 * Describes how a reward slot is drawn, as a value type. Because a struct is copied on assignment,
 * each setter copies this, changes the copy and returns it, so calls can chain without touching
 * the original. Default is the base: default slot type, flash scale 1, and only the equipment view
 * decorator flag. The named presets all build on Default.
 */
using Sh.UnityUI.Dialogs.Components.Rewards;
using SlotColorType = Sh.Utils.SlotColorType;

namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// How a slot is drawn: its back sprite, the colour scheme for its rarity, its counter, the
    /// emboss border and flash, and whether it is a premium slot. Each Set/Override returns a
    /// changed copy.
    /// </summary>
    public struct SlotVisualOptions
    {
        public RewardSlotCollection.RewardSlotType SlotType { get; private set; }
        /// <summary>
        /// For each nullable property, null means no choice was made; Default leaves all of them
        /// null.
        /// </summary>
        public SlotBackResource? BackResource { get; private set; }
        public SlotColorType? SlotColorType { get; private set; }
        public SlotCounterType? CounterType { get; private set; }
        public float FlashScale { get; private set; }
        /// <summary>
        /// Only OverrideBackgroundType clears this; the other setters keep its value.
        /// </summary>
        public bool IsDefault { get; private set; }
        /// <summary>
        /// Flags combined bitwise, read through WithEmboss, ShowFlash and HasFlag.
        /// </summary>
        private SlotFlags _flags;

        public bool WithEmboss
        {
            get { return (_flags & SlotFlags.WITH_EMBOSS) != 0; }
        }

        public bool ShowFlash
        {
            get { return (_flags & SlotFlags.SHOW_FLASH) != 0; }
        }

        /// <summary>
        /// A property, so each read builds a new value rather than sharing one.
        /// </summary>
        public static SlotVisualOptions Default
        {
            get
            {
                return new SlotVisualOptions
                {
                    SlotType = RewardSlotCollection.RewardSlotType.DefaultSlot,
                    FlashScale = 1.0f,
                    IsDefault = true,
                    _flags = SlotFlags.SHOW_EQUIPMENT_VIEW_DECORATOR,
                };
            }
        }

        public static SlotVisualOptions CrusadeBattle
        {
            get { return Default.OverrideCounterType(SlotCounterType.FullBottomGolden).OverrideBackgroundType(Sh.Utils.SlotColorType.Inventory); }
        }

        public static SlotVisualOptions GemstoneChests
        {
            get { return Default.OverrideCounterType(SlotCounterType.FullBottomGolden).OverrideBackgroundType(Sh.Utils.SlotColorType.Reward); }
        }

        public static SlotVisualOptions GemstoneFactory
        {
            // Keeps the decorator flag from Default and adds the flash flag.
            get { return Default.OverrideBackgroundType(Sh.Utils.SlotColorType.Inventory).SetFlag(SlotFlags.SHOW_FLASH, true); }
        }

        public SlotVisualOptions SetBackResource(SlotBackResource value)
        {
            SlotVisualOptions result = this;
            result.BackResource = value;
            return result;
        }

        public SlotVisualOptions SetSlotType(RewardSlotCollection.RewardSlotType value)
        {
            SlotVisualOptions result = this;
            result.SlotType = value;
            return result;
        }

        public SlotVisualOptions SetFlag(SlotFlags flag, bool value)
        {
            SlotVisualOptions result = this;
            // True ORs the flag in and false masks it out. With flags 2, setting SHOW_FLASH (8) to
            // true gives 10, and setting it to false on 10 gives 2.
            result._flags = value ? _flags | flag : _flags & ~flag;
            return result;
        }

        public SlotVisualOptions OverrideBackgroundType(SlotColorType value)
        {
            SlotVisualOptions result = this;
            result.SlotColorType = value;
            result.IsDefault = false;
            return result;
        }

        public SlotVisualOptions OverrideCounterType(SlotCounterType value)
        {
            SlotVisualOptions result = this;
            result.CounterType = value;
            return result;
        }

        public bool HasFlag(SlotFlags flag)
        {
            // True if any bit of the argument is set, so a combined argument matches when just one
            // of its flags is on.
            return (_flags & flag) != 0;
        }

        /// <summary>
        /// True when no back sprite was chosen, so the slot keeps the one of its prefab.
        /// </summary>
        public bool NotOverrideBack()
        {
            return BackResource == null;
        }
    }
}
