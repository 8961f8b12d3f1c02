using Sh.Battle.Visualizers;
using Sh.Settings;
using Sh.VisualEffects;

namespace Sh.Battle
{
    /// <summary>
    /// A battle object on the scene that uses abilities: a unit, a defence or the player.
    /// </summary>
    public interface IVisualizedBattleObject
    {
        bool IsDefender { get; }
        BattleUnitAbility GetAbility(int id);
        ProjectileEmitter CreateProjectileEmitter(Ability ability);
        void VisualizeAbility(BattleUnitAbility ability, IVisualizerTarget target, SpawnVisualizer subVisualizers);
    }
}
