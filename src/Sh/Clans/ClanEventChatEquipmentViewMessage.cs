/*
 * Clan chat event sharing an equipment view: performing it changes no clan state, and its chat
 * entry shows the view that the message body names by id.
 */
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans {
  public class ClanEventChatEquipmentViewMessage : AbstractClanEvent {
    private readonly EquipmentViewMsgBody _equipmentViewMsgBody;

    public ClanEventChatEquipmentViewMessage(ClanEventParticipant initiator, BaseClanEvent serverData, EquipmentViewMsgBody equipmentViewMsgBody) : base(serverData, initiator) {
      _equipmentViewMsgBody = equipmentViewMsgBody;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      
    }

    public override IChatMessage CreateClanChatMessage() {
        // The view is resolved from settings data on each call, not when the event is created.
        EquipmentView equipmentView = DataHelper.EquipmentData.GetEquipmentView(_equipmentViewMsgBody.EquipmentViewId);
        return new ClanChatMessageEquipmentView(equipmentView, Initiator, _equipmentViewMsgBody.Text, this);
    }
  }
}
