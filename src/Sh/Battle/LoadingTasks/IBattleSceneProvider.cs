using Sh.Battle.View;

namespace Sh.Battle.LoadingTasks
{
    /// <summary>
    /// Gives the battle scene once it is loaded.
    /// </summary>
    public interface IBattleSceneProvider
    {
        BattleScene GetBattleScene();
    }
}
