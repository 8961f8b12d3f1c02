/*
 * A loss recovery element that adds nothing to the dialog and, when applied, only logs a warning.
 */
using Sh.UnityUI;

using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class EmptyLossRecoveryElement : ILossRecoveryElement
    {
        public void ShowInDialog(ILossRecoveryNotificationView dialog)
        {
        }

        public void Apply()
        {
            Logger.Warning("EmptyLossRecoveryElement.Apply");
        }
    }
}
