using Sh.UnityUI;

namespace Sh
{
    /// <summary>
    /// One part of a loss recovery (resources, spells, units' health...): shown in the recovery
    /// notification, then given to the player.
    /// </summary>
    public interface ILossRecoveryElement
    {
        void ShowInDialog(ILossRecoveryNotificationView dialog);
        void Apply();
    }
}
