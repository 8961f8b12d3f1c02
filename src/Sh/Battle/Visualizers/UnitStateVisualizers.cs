using Sh.Battle.View;
using Sh.Settings;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Base of the visualizers that change a unit's view at once and are done.
    /// </summary>
    public abstract class InstantUnitVisualizer : IBattleVisualizer
    {
        protected readonly BattleUnit _unit;

        protected InstantUnitVisualizer(BattleUnit unit)
        {
            _unit = unit;
        }

        public void OnEnter()
        {
            if (_unit != null)
            {
                Apply();
            }
        }

        protected abstract void Apply();

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return true;
        }

        public void OnExit()
        {
        }
    }

    /// <summary>
    /// The unit dies.
    /// </summary>
    public class UnitDeathVisualizer : InstantUnitVisualizer
    {
        public UnitDeathVisualizer(BattleUnit unit) : base(unit)
        {
        }

        protected override void Apply()
        {
            _unit.Die();
        }
    }

    /// <summary>
    /// The unit leaves the battle: its view fades out.
    /// </summary>
    public class UnitDestroyVisualizer : InstantUnitVisualizer
    {
        public UnitDestroyVisualizer(BattleUnit unit) : base(unit)
        {
        }

        protected override void Apply()
        {
            _unit.Hide();
        }
    }

    /// <summary>
    /// The unit's maximum health changed.
    /// </summary>
    public class UnitMaxHealthChangedVisualizer : InstantUnitVisualizer
    {
        private readonly int _maxHealth;

        public UnitMaxHealthChangedVisualizer(BattleUnit unit, int maxHealth) : base(unit)
        {
            _maxHealth = maxHealth;
        }

        protected override void Apply()
        {
            _unit.SetMaxHealth(_maxHealth);
        }
    }

    /// <summary>
    /// Shows on the unit the effect named after the custom effect type (eff_CHARGED_ATTACK).
    /// </summary>
    public class ShowCustomEffectVisualizer : InstantUnitVisualizer
    {
        private readonly CustomEffectType _type;

        public ShowCustomEffectVisualizer(BattleUnit unit, CustomEffectType type) : base(unit)
        {
            _type = type;
        }

        public static string GetEffectPrefabName(CustomEffectType type)
        {
            return "eff_" + type;
        }

        protected override void Apply()
        {
            BattleFxHelper.ShowEffectOnTarget(_unit, GetEffectPrefabName(_type), true);
        }
    }
}
