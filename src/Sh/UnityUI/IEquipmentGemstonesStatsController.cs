/*
 * Builds battle and class parameter slots and gemstone slot views, making each one with a factory
 * the caller provides.
 */
using System;
using System.Collections.Generic;

namespace Sh.UnityUI
{
    public interface IEquipmentGemstonesStatsController
    {
        IList<ParameterSlot> GetBattleParameters(Func<ParameterSlot> factoryMethod);
        IList<ParameterSlot> GetClassesParameters(Func<ParameterSlot> factoryMethod);
        IList<GemstoneSlotView> GetGemstonesSlots(Func<GemstoneSlotView> factoryMethod);
    }
}
