using Sh.UnityUI.Tutorial;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Holds the one tutorial view over the GUI while a tutorial runs.
    /// </summary>
    public interface ITutorialGuiManager
    {
        TutorialViewController GetTutorialView();
        TutorialViewController BeginTutorialView();
        void StopTutorialView();
    }
}
