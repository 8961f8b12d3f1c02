/*
 * Simple chat message that also carries an EquipmentView.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IEquipmentViewChatMessage : ISimpleChatMessage
    {
        EquipmentView GetEquipmentView();
    }
}
