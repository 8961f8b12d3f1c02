/*
 * Every request goes out through the server connector, and the state answer is passed whole to the
 * session's lottery handler. Only the spin request sets its own completion delegates: its reward
 * answer goes to the caller's callback, while errors and responses of other types are logged as
 * warnings. Getting the state, spinning and applying the prize all name the lottery by the same
 * id.
 */
using System;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Lottery traffic: its state, a spin paid with a resource, and the prize taken.
    /// </summary>
    public static class LotteriesCommands
    {
        public static void ProcessLotteryState(BaseResponse baseResponse)
        {
            Main.Instance.Session.Lotteries.HandleLotteryState(baseResponse.GetExtension(LotteryStateResponse.Cmd));
        }

        public static void GetLotteryState(int lotteryId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<LotteryIdRequest>(BaseRequest.Types.Type.GET_LOTTERY_STATE,
                LotteryIdRequest.Cmd, new LotteryIdRequest(lotteryId)));
        }

        /// <summary>
        /// The price is spent locally before the answer; the answer brings the prize.
        /// </summary>
        public static void SendSpinLotteryForResource(int lotteryId, int price, ResourceType resource, Action<SpinLotteryRewardResponse> onResponse)
        {
            // The negative delta lowers the local amount of the resource by the price before the
            // request is even built.
            Game.Instance.Location.OurResources.DeltaResources(resource, -price);
            var request = new ExtendedGameRequest<SpinLotteryRequest>(BaseRequest.Types.Type.SPIN_LOTTERY,
                SpinLotteryRequest.Cmd, new SpinLotteryRequest(lotteryId, resource));
            // The callback receives the answer only as a SpinLotteryRewardResponse, and a response
            // of any other type goes to the third delegate.
            request.SetCustomCompleteDelegate(SpinLotteryRewardResponse.Cmd, onResponse,
                error => Logger.Warning("LotteriesCommands.OnHttpError: " + error),
                response => Logger.Warning("LotteriesCommands unexpected response: " + response.Type));
            ServerConnector.Instance.Send(request);
        }

        public static void ApplyPrize(int lotteryId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<LotteryIdRequest>(BaseRequest.Types.Type.APPLY_LOTTERY_REWARD,
                LotteryIdRequest.Cmd, new LotteryIdRequest(lotteryId)));
        }
    }
}
