using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The location's happiness as the rest of the game reads and changes it.
    /// </summary>
    public interface IHappinessManager
    {
        void Init(int happiness, int lastDecreaseTime);
        int GetCurrent();
        int GetMax();
        void DeltaCurrent(int value);
        void Increase(IncreaseEventType eventType);
        float GetBonusCoefficient(BonusEffectType type);
        IList<HappinessScaleGrade.Types.EquipmentInfo> GetCurrentDefaultEquipments();
    }
}
