/*
 * Builds battle and class parameter slots, creating each through a factory method the caller
 * provides.
 */
using System;
using System.Collections.Generic;

namespace Sh.UnityUI
{
    public interface IEquipmentStatsController
    {
        IList<ParameterSlot> GetBattleParameters(Func<ParameterSlot> factoryMethod);
        IList<ParameterSlot> GetClassesParameters(Func<ParameterSlot> factoryMethod);
    }
}
