using System;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Settings;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Workshop traffic: a craft is started and collected, the crafted rewards are given and shown
    /// by the workshop, and stored equipment is disenchanted.
    /// </summary>
    public static class CraftCommands
    {
        private static Action<IList<Reward>> _notifyCompleteCraft;

        public static void SendStartCraft(int roomId, int craftElementId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<StartCraftRequest>(BaseRequest.Types.Type.START_CRAFT,
                StartCraftRequest.Cmd, new StartCraftRequest(roomId, craftElementId)));
        }

        /// <summary>
        /// The workshop's craft is remembered here, since the workshop clears it right after the
        /// request; price is the diamonds paid to finish early.
        /// </summary>
        public static void SendCompeteCraft(int roomId, WorkshopRoomStateHolder workshop, int price = 0)
        {
            var craftElement = workshop.GetActiveCraftElement();
            _notifyCompleteCraft = rewards => workshop.NotifyCompleteCraft(craftElement, rewards);
            ServerConnector.Instance.Send(new ExtendedGameRequest<CompleteCraftRequest>(BaseRequest.Types.Type.COMPLETE_CRAFT,
                CompleteCraftRequest.Cmd, new CompleteCraftRequest(roomId, price)));
        }

        public static void ProcessCompleteCraft(BaseResponse baseResponse)
        {
            IList<Reward> rewards = baseResponse.GetExtension(CompleteCraftResponse.Cmd).RewardsList;
            RewardsManager.GiveWithoutCheck(rewards);
            if (_notifyCompleteCraft != null)
            {
                _notifyCompleteCraft(rewards);
                _notifyCompleteCraft = null;
            }
        }

        public static void SendDisenchant(int index, int count, DisenchantRequest.Types.EquipmentWrapper equipment)
        {
            SendDisenchant(new DisenchantRequest(index, count, equipment, null));
        }

        public static void SendDisenchant(int index, int count, DisenchantRequest.Types.EquipmentViewWrapper equipmentView)
        {
            SendDisenchant(new DisenchantRequest(index, count, null, equipmentView));
        }

        private static void SendDisenchant(DisenchantRequest request)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<DisenchantRequest>(BaseRequest.Types.Type.DISENCHANT, DisenchantRequest.Cmd, request));
        }
    }
}
