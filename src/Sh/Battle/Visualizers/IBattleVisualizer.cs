namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Shows one piece of a battle turn: entered once, updated every frame until complete, then
    /// exited.
    /// </summary>
    public interface IBattleVisualizer
    {
        void OnEnter();
        void Update(float dt);
        bool IsComplete();
        void OnExit();
    }
}
