using Sh.ServerInteraction;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// The caster starts an ability: it plays what its ability shows (animation, sound, effect)
    /// and the turn lasts until those are done.
    /// </summary>
    public class UseAbilityVisualizer : IBattleVisualizer
    {
        private readonly IVisualizerTarget _target;
        private readonly IVisualizedBattleObject _caster;
        private readonly UseAbilityAction _action;
        private readonly SpawnVisualizer _subVisualizers = new SpawnVisualizer();

        public UseAbilityVisualizer(IVisualizerTarget target, IVisualizedBattleObject caster, UseAbilityAction action)
        {
            _target = target;
            _caster = caster;
            _action = action;
        }

        public void OnEnter()
        {
            _caster.VisualizeAbility(_caster.GetAbility(_action.AbilityId), _target, _subVisualizers);
        }

        public void Update(float dt)
        {
            _subVisualizers.Update(dt);
        }

        public bool IsComplete()
        {
            return _subVisualizers.IsComplete();
        }

        public void OnExit()
        {
            _subVisualizers.OnExit();
        }
    }
}
