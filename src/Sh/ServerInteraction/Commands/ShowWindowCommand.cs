using System;
using System.Linq;
using Sh.UnityUI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The server asks for a window by its dialog class's name; the location's state is left
    /// first when it holds the screen.
    /// </summary>
    public static class ShowWindowCommand
    {
        public static void Process(BaseResponse response)
        {
            string windowName = response.GetExtension(ShowWindowResponse.Cmd).WindowName;
            Type dialogType = typeof(BaseDialog).Assembly.GetTypes()
                .FirstOrDefault(type => type.Name == windowName && typeof(BaseDialog).IsAssignableFrom(type) && !type.IsAbstract);
            if (dialogType == null)
            {
                Logger.Warning("ShowWindowCommand: no window " + windowName);
                return;
            }

            if (Game.LocationExists())
            {
                Game.Instance.Location.GetState().TryForceExitOnShowWindow();
            }
            typeof(Sh.UnityUI.GuiSystem.GuiManager).GetMethod("ShowDialog").MakeGenericMethod(dialogType).Invoke(Main.Instance.GuiManager, null);
        }
    }
}
