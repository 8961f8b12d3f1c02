/*
 * Connects the session's crusade manager to the server. Incoming responses are passed as they are
 * to CrusadeManager, to its Active crusade or to its PeriodsInfo. Outgoing requests take one of
 * three forms: plain sends with no callback; Send, which hands the response or error to the
 * caller; and RequestPeriodTop, which accepts only a CrusadePeriodTopResponse and logs anything
 * else. The four swap methods share SendSwap and differ only in request type.
 */
using System;
using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Crusade.CreateSquad;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Crusade traffic: the Process* handlers hand the short and full states, battle results,
    /// purchases and period tops to the session's crusade manager; the requests start the crusade,
    /// rearrange its squad and buy from its shop.
    /// </summary>
    public static class CrusadeCommands
    {
        private static CrusadeManager Manager
        {
            get { return Main.Instance.Session.CrusadeManager; }
        }

        public static void ProcessShortState(BaseResponse baseResponse)
        {
            Manager.ProcessShortState(baseResponse.GetExtension(CrusadeShortStateResponse.Cmd));
        }

        public static void ProcessState(BaseResponse baseResponse)
        {
            Manager.ProcessState(baseResponse.GetExtension(CrusadeFullStateResponse.Cmd));
        }

        /// <summary>
        /// Manager.Active is used without a null check, so this handler and the two purchase
        /// handlers need an active crusade when their response arrives.
        /// </summary>
        public static void ProcessBattleResult(BaseResponse baseResponse)
        {
            Manager.Active.ProcessChanges(baseResponse.GetExtension(CrusadeBattleResultResponse.Cmd).Changes);
        }

        public static void ProcessBuyMercenary(BaseResponse baseResponse)
        {
            Manager.Active.ProcessBuyMercenary(baseResponse.GetExtension(CrusadeBuyMercenaryResponse.Cmd));
        }

        public static void ProcessBuySpell(BaseResponse baseResponse)
        {
            Manager.Active.ProcessBuySpell(baseResponse.GetExtension(CrusadeBuySpellResponse.Cmd));
        }

        public static void ProcessTop(BaseResponse baseResponse)
        {
            Manager.PeriodsInfo.RefreshPeriodTop(baseResponse.GetExtension(CrusadePeriodTopResponse.Cmd));
        }

        /// <summary>
        /// The server turned crusades off: the short state is asked for again, and it closes the
        /// crusade's dialog.
        /// </summary>
        public static void OnCrusadeDisabled(BaseResponse baseResponse)
        {
            // The response body is not read; only the fact that it came matters.
            Manager.UpdateShortState();
        }

        public static void RequestShortState()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_CRUSADE_SHORT_STATE));
        }

        /// <summary>
        /// The caller gets whatever response arrives and must check its type itself.
        /// </summary>
        public static void RequestState(Action<BaseResponse> onResponse, Action<string> onError)
        {
            Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_CRUSADE_FULL_STATE), onResponse, onError);
        }

        public static void StartCrusade(CreateCrusadeSquadBuilder squad, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // Only the builder's Units and Spells go in the request.
            Send(new ExtendedGameRequest<StartCrusadeRequest>(BaseRequest.Types.Type.START_CRUSADE,
                StartCrusadeRequest.Cmd, new StartCrusadeRequest(squad.Units, squad.Spells)), onResponse, onError);
        }

        public static void RequestPeriodTop(int startTime, Action<CrusadePeriodTopResponse> onResponse)
        {
            var request = new ExtendedGameRequest<CrusadePeriodTopRequest>(BaseRequest.Types.Type.GET_CRUSADE_PERIOD_TOP,
                CrusadePeriodTopRequest.Cmd, new CrusadePeriodTopRequest(startTime));
            // Only a CrusadePeriodTopResponse reaches onResponse; on an HTTP error or another
            // response type the error is only logged and onResponse is never called.
            request.SetCustomCompleteDelegate(CrusadePeriodTopResponse.Cmd, onResponse, OnHttpError, OnAnotherResponse);
            ServerConnector.Instance.Send(request);
        }

        public static void CollectCrusadeReward()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.COLLECT_CRUSADE_REWARD));
        }

        public static void SwapActiveCrusadeUnits(int index1, int index2)
        {
            // Both indexes are active slots; they are sent in the caller's order.
            SendSwap(BaseRequest.Types.Type.SWAP_ACTIVE_CRUSADE_UNITS, index1, index2);
        }

        /// <summary>
        /// An active slot with a reserve one.
        /// </summary>
        public static void SwapCrusadeUnits(int activeIndex, int reserveIndex)
        {
            // activeIndex goes first in the request, so the argument order matters.
            SendSwap(BaseRequest.Types.Type.SWAP_CRUSADE_UNIT, activeIndex, reserveIndex);
        }

        public static void SwapActiveCrusadeSpells(int index1, int index2)
        {
            SendSwap(BaseRequest.Types.Type.SWAP_ACTIVE_CRUSADE_SPELLS, index1, index2);
        }

        /// <summary>
        /// Mirrors SwapCrusadeUnits for spells, with activeIndex first.
        /// </summary>
        public static void SwapCrusadeSpells(int activeIndex, int reserveIndex)
        {
            SendSwap(BaseRequest.Types.Type.SWAP_CRUSADE_SPELLS, activeIndex, reserveIndex);
        }

        public static void SendBuyShopGood(int shopGoodId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ShopGoodIdRequest>(BaseRequest.Types.Type.BUY_CRUSADE_GOOD,
                ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(shopGoodId)));
        }

        /// <summary>
        /// The body is only the two indexes; the request type says whether units or spells are
        /// swapped and which slots.
        /// </summary>
        private static void SendSwap(BaseRequest.Types.Type type, int index1, int index2)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<SwapCrusadeSlotsRequest>(type,
                SwapCrusadeSlotsRequest.Cmd, new SwapCrusadeSlotsRequest(index1, index2)));
        }

        private static void Send(GameRequest request, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // Unlike RequestPeriodTop, no response type is named, so onResponse is not limited to
            // one kind of answer.
            request.SetAnyResponseCompleteDelegate(onResponse, onError);
            ServerConnector.Instance.Send(request);
        }

        private static void OnHttpError(string error)
        {
            // Only logs the error for RequestPeriodTop; its caller is not told.
            Logger.Warning("CrusadeCommands.OnHttpError: " + error);
        }

        private static void OnAnotherResponse(BaseResponse response)
        {
            // Logs the type of a response that was not the expected period top.
            Logger.Warning("CrusadeCommands unexpected response: " + response.Type);
        }
    }
}
