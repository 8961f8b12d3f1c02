/*
 * Clan chat event that shares an equipment item: performing it changes no clan state, and its
 * message body becomes an equipment chat entry, with its text, credited to the initiator.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventChatEquipmentMessage : AbstractClanEvent {
    private readonly EquipmentMsgBody _equipmentMsgBody;

    public ClanEventChatEquipmentMessage(ClanEventParticipant initiator, BaseClanEvent serverData, EquipmentMsgBody equipmentMsgBody) : base(serverData, initiator) {
      _equipmentMsgBody = equipmentMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageEquipment(_equipmentMsgBody.Equipment, Initiator, _equipmentMsgBody.Text, this);
    }
  }
}
