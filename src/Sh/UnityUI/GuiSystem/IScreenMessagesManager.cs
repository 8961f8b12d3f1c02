using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Short text messages over the screen that go away by themselves.
    /// </summary>
    public interface IScreenMessagesManager
    {
        void ShowMessage(string message);
        void ShowMessage(string message, Color color);
    }
}
