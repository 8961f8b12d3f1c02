/*
 * Bit flags for reward slot options; the values can be combined with bitwise OR.
 */
using System;

namespace Sh.UnityUI.Dialogs.Components
{
    [Flags]
    public enum SlotFlags
    {
        NONE = 0,
        ALLOW_DISENCHANT = 1,
        SHOW_EQUIPMENT_VIEW_DECORATOR = 2,
        WITH_EMBOSS = 4,
        SHOW_FLASH = 8,
    }
}
