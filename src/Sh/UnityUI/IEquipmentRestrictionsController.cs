/*
 * Equipment restriction display: rebuild, visibility, stat and value text, pass check, unit, and a
 * useless-item check with its description.
 */
using Sh.Settings;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    public interface IEquipmentRestrictionsController
    {
        void Rebuild();
        bool IsRootVisible();
        UnitStat GetStat();
        string GetFormattedStatValue();
        bool CheckRestrictionsNeeded();
        bool IsPassed();
        Unit GetUnit();
        bool CheckItemUseless();
        string GetUselessDescription();
    }
}
