using Sh.UnityUI.Screens;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// What a location state or a battle may do with the screens: show its own and remove it
    /// again.
    /// </summary>
    public interface IMutableScreenManager
    {
        T ShowScreen<T>() where T : BaseScreen;
        void RemoveScreen(BaseScreen screen);
    }
}
