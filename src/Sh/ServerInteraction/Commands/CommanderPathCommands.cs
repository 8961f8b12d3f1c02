using System;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Commander path prizes: a slot is unlocked on the server, and the reward it gave is set on
    /// the path's node and given.
    /// </summary>
    public static class CommanderPathCommands
    {
        public static void ProcessUnlockReward(BaseResponse baseResponse)
        {
            CommanderPathUnlockRewardResponse response = baseResponse.GetExtension(CommanderPathUnlockRewardResponse.Cmd);
            var commanderPath = Main.Instance.Session.CommanderPaths.GetCommanderPath(response.CommanderPathId);
            if (commanderPath == null)
            {
                Utils.Log.Logger.Warning("CommanderPathCommands.ProcessUnlockReward unknown commander path " + response.CommanderPathId);
                return;
            }

            commanderPath.GetNode(response.SlotId).SetPurchasedReward(response.Reward);
            RewardsManager.GiveWithoutCheck(response.Reward);
        }

        /// <summary>
        /// onSuccess runs after the answer's own handler has set the reward.
        /// </summary>
        public static void UnlockPrize(int commanderPathId, int slotId, Action onSuccess)
        {
            var request = new ExtendedGameRequest<UnlockCommanderPathSlotRequest>(BaseRequest.Types.Type.UNLOCK_COMMANDER_PATH_SLOT,
                UnlockCommanderPathSlotRequest.Cmd, new UnlockCommanderPathSlotRequest(commanderPathId, slotId));
            request.SetCustomCompleteDelegate(CommanderPathUnlockRewardResponse.Cmd,
                response => onSuccess(),
                error => Utils.Log.Logger.Warning("CommanderPathCommands.UnlockPrize: " + error),
                response => Utils.Log.Logger.Warning("CommanderPathCommands.UnlockPrize unexpected response: " + response.Type));
            ServerConnector.Instance.Send(request);
        }
    }
}
