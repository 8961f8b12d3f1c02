using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Orders target candidates by what the target settings ask for: DISTANCE by distance from the
    /// caster, HEALTHY by health, HEALTHY_RELATIVE by health over max health, DAMAGE_* by the
    /// unit's damage per second of that type, ARMOR_* by that armor. MOST puts the highest value
    /// first, any other grade the lowest. Ties keep the nearer candidate first, then the lower id,
    /// so the order never depends on the list's previous order.
    /// </summary>
    public class BattlePrioritySortComparer : IComparer<BattleObject>
    {
        private readonly BattleObject _curObject;
        private readonly TargetSettings _targetSettings;

        public BattlePrioritySortComparer(BattleObject curObject, TargetSettings targetSettings)
        {
            _curObject = curObject;
            _targetSettings = targetSettings;
        }

        public int Compare(BattleObject x, BattleObject y)
        {
            if (x == y)
                return 0;

            var result = GetValue(x).CompareTo(GetValue(y));
            if (_targetSettings.TypeGrade == TargetTypeGrade.MOST)
                result = -result;
            if (result == 0)
                result = Distance(x).CompareTo(Distance(y));
            if (result == 0)
                result = x.Id.CompareTo(y.Id);
            return result;
        }

        private double Distance(BattleObject target)
        {
            return (target.CurPos - _curObject.CurPos).magnitude - target.Radius;
        }

        private double GetValue(BattleObject target)
        {
            var unit = target as BattleUnit;
            if (unit == null)
                return Distance(target);

            switch (_targetSettings.Type)
            {
                case TargetType.HEALTHY:
                    return unit.GetCurStat(UnitStat.HEALTH);
                case TargetType.HEALTHY_RELATIVE:
                    return unit.MaxHealth > 0 ? unit.GetCurStat(UnitStat.HEALTH) / unit.MaxHealth : 0;
                case TargetType.DAMAGE_PHYSICAL:
                    return GetDps(unit, DamageType.PHYSICAL);
                case TargetType.DAMAGE_MAGICAL:
                    return GetDps(unit, DamageType.MAGICAL);
                case TargetType.ARMOR_PHYSICAL:
                    return unit.GetCurStat(UnitStat.PHYSICAL_ARMOR);
                case TargetType.ARMOR_MAGICAL:
                    return unit.GetCurStat(UnitStat.MAGICAL_ARMOR);
                default:
                    return Distance(target);
            }
        }

        private static double GetDps(BattleUnit unit, DamageType type)
        {
            var dps = unit.DPSCalculator.GetDPS();
            return dps.ContainsKey(type) ? dps[type] : 0;
        }
    }
}
