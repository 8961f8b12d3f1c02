/*
 * Simple chat message that also carries an EquipmentEntry.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IEquipmentChatMessage : ISimpleChatMessage
    {
        EquipmentEntry GetEquipment();
    }
}
