using System.Collections.Generic;

namespace Sh.VisualEffects
{
    /// <summary>
    /// Makes effects by name; battle effects can be loaded ahead and unloaded after the battle.
    /// </summary>
    public interface IEffectsFactory<out T>
    {
        T Create(string effectName);
        void UnloadBattleEffects();
        void PreloadBattleEffects(IEnumerable<string> effectNames);
    }
}
