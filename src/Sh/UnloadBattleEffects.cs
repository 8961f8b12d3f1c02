/*
 * Loading task that unloads the battle effects held by EffectsFactory, then finishes.
 */
using Sh.VisualEffects.Factory;

namespace Sh
{
    public class UnloadBattleEffects : LoadingBaseTask {
        public UnloadBattleEffects() { }

        protected override void Perform() {
            EffectsFactory.Instance.UnloadBattleEffects();

            Finished();
        }
    }
}
