using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// For the entry's Duration, every TickTime picks TickTargetsCount random living units of the
    /// settings' team (seen from the caster), of the settings' weapon role when one is set, and
    /// casts the sub-abilities on each. IgnorePreviousTarget keeps the last tick's units out of the
    /// next pick, and SkipInitialTick leaves out the tick at the start.
    /// </summary>
    public class BattleAbilitySubabilityCustomApply : BattleAbility
    {
        private double _nextTickTime = double.NaN;
        private List<BattleUnit> _previousTargets = new List<BattleUnit>();

        public override bool Process()
        {
            var settings = _battleEffectAbility.AbilityData.Ability.GetExtension(SubabilityCustomApplyAbility.Ext).ApplySettings;
            if (settings == null)
            {
                _battleEffectAbility.Apply();
                return true;
            }

            if (double.IsNaN(_nextTickTime))
            {
                _nextTickTime = _battleCalculator.BattleTime + (settings.SkipInitialTick ? settings.TickTime : 0);
            }

            while (_nextTickTime - _battleCalculator.BattleTime < 0.01 && _battleEffectAbility.EndTime - _nextTickTime > 0.01)
            {
                Tick(settings);
                _nextTickTime += Math.Max(settings.TickTime, 0.05);
            }
            return true;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }

        private void Tick(SubabilityCustomApplyAbility.Types.CustomApplySettings settings)
        {
            var caster = _battleEffectAbility.Caster;
            var candidates = new List<BattleUnit>();
            if (settings.Team != TargetTypeTeam.TEAMMATES)
                candidates.AddRange(caster.EnemyUnits());
            if (settings.Team != TargetTypeTeam.ENEMY)
                candidates.AddRange(caster.TeammateUnits());

            candidates = candidates.Where(u => u.IsAlive() && !u.IsDying() && !u.IsTeleport() &&
                                               (!settings.HasWeaponRole || u.Role == settings.WeaponRole) &&
                                               !(settings.IgnorePreviousTarget && _previousTargets.Contains(u)))
                .OrderBy(u => _battleCalculator.SyncedRandom.Range(0, int.MaxValue))
                .Take((int) Math.Round(settings.TickTargetsCount))
                .ToList();

            foreach (var target in candidates)
            {
                caster.CheckSubAbilities(_battleEffectAbility.AbilityData, _battleEffectAbility.DependedValue, target, true,
                    new List<int> { target.Id }, _battleEffectAbility.Context);
            }
            _previousTargets = candidates;
        }
    }
}
