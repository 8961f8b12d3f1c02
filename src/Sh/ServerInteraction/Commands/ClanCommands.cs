/*
 * Sends clan requests to the server and passes clan responses to the session's clan manager. Each
 * Process method reads one typed extension from a BaseResponse and hands it to
 * Main.Instance.Session.ClanManager. Outgoing operations wrap a payload in an ExtendedGameRequest,
 * or use an EmptyGameRequest when there is none. Most of them go through WrapAndSendRequest, so
 * the caller's callback gets a ClanOperationResult. Duel info and duel acceptance can be answered
 * with two response types, so their wrappers switch on the type. Chat messages and invite declines
 * are sent with no callback.
 */
using System;
using JetBrains.Annotations;
using Sh.Chat;
using Sh.Clans;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.ServerInteraction.Commands
{
    public static class ClanCommands
    {
        /// <summary>
        /// The Process methods share one shape: read a single extension by its Cmd key and pass it
        /// to the matching ClanManager method, so Main.Instance.Session must exist when a response
        /// arrives.
        /// </summary>
        public static void ProcessOperationResult(BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(ClanOperationResult.Cmd);
            Main.Instance.Session.ClanManager.ProcessOperationResultResponse(response);
        }

        public static void ProcessPlayerClan(BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(PlayerClanResponse.Cmd);
            Main.Instance.Session.ClanManager.ProcessPlayerClanResponse(response);
        }

        public static void ProcessFullClanInfo(BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(FullClanInfoResponse.Cmd);
            Main.Instance.Session.ClanManager.ProcessFullClanInfoResponse(response);
        }

        public static void ProcessSearchResult(BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(SearchForClansResponse.Cmd);
            Main.Instance.Session.ClanManager.ProcessSearchResult(response);
        }

        public static void ProcessClanEvents(BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(ClanEventsResponse.Cmd);
            Main.Instance.Session.ClanManager.ProcessClanEvents(response);
        }

        /// <summary>
        /// Create and edit share the CreateOrEditClanRequest payload, and only the request type,
        /// CREATE_CLAN or EDIT_CLAN, tells them apart.
        /// </summary>
        public static void SendCreate(ClanInfo clanInfo, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<CreateOrEditClanRequest>(BaseRequest.Types.Type.CREATE_CLAN,
                    CreateOrEditClanRequest.Cmd, new CreateOrEditClanRequest(clanInfo));

            WrapAndSendRequest(request, onReponse);
        }

        public static void SendEdit(ClanInfo newInfo, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<CreateOrEditClanRequest>(BaseRequest.Types.Type.EDIT_CLAN,
                    CreateOrEditClanRequest.Cmd, new CreateOrEditClanRequest(newInfo));

            WrapAndSendRequest(request, onReponse);
        }

        /// <summary>
        /// Leave, join, join request and accepting or declining an invite carry a clan id in
        /// ClanIdRequest. Kick, invite and accepting or declining a join request carry a character
        /// id in ClanPlayerIdRequest.
        /// </summary>
        public static void SendLeave(int clanId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanIdRequest>(BaseRequest.Types.Type.LEAVE_CLAN,
                    ClanIdRequest.Cmd, new ClanIdRequest(clanId));

            WrapAndSendRequest(request, onReponse);
        }

        public static void SendJoin(int clanId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanIdRequest>(BaseRequest.Types.Type.JOIN_CLAN,
                    ClanIdRequest.Cmd, new ClanIdRequest(clanId));

            WrapAndSendRequest(request, onReponse);
        }

        public static void SendJoinRequest(int clanId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanIdRequest>(BaseRequest.Types.Type.SEND_JOIN_CLAN_REQUEST,
                    ClanIdRequest.Cmd, new ClanIdRequest(clanId));

            WrapAndSendRequest(request, onReponse);
        }

        public static void SendKick(int characterId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanPlayerIdRequest>(BaseRequest.Types.Type.KICK_FROM_CLAN,
                    ClanPlayerIdRequest.Cmd, new ClanPlayerIdRequest(characterId));

            WrapAndSendRequest(request, onReponse);
        }

        /// <summary>
        /// Both the current and the new role are sent, read from IClanRole.Role, so currentRole
        /// must not be null. The callback gets the server's ClanOperationResult.
        /// </summary>
        public static void SendChangeRole(int playerId, IClanRole currentRole, IClanRole role,
            Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ChangeClanMemberRoleRequest>(
                BaseRequest.Types.Type.CHANGE_CLAN_MEMBER_ROLE,
                ChangeClanMemberRoleRequest.Cmd,
                new ChangeClanMemberRoleRequest(playerId, currentRole.Role, role.Role)
            );

            WrapAndSendRequest(request, onReponse);
        }


        /// <summary>
        /// Each chat sender builds a ChatMsgBody whose type matches the extension set on it, such
        /// as SIMPLE_CHAT_MSG with SimpleMsgBody or RUNE_MSG with RuneMsgBody, then posts it to
        /// clan chat with no response callback.
        /// </summary>
        public static void SendChatMessage(string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.SIMPLE_CHAT_MSG);
            body.SetExtension(SimpleMsgBody.Ext, new SimpleMsgBody(text));
            SendClanChatMessage(body);
        }

        public static void SendReplayChatMessage(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.REPLAY_CHAT_MSG);
            // Only the text, the replay id and the copied location changes are filled in; the
            // other four ReplayMsgBody arguments are passed as null.
            body.SetExtension(ReplayMsgBody.Ext, new ReplayMsgBody(text, replayId, null, null, null, null, copiedLocationChanges));
            SendClanChatMessage(body);
        }

        public static void SendEquipmentChatMessage(EquipmentEntry equipmentEntry, string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.EQUIPMENT_MSG);
            body.SetExtension(EquipmentMsgBody.Ext, new EquipmentMsgBody(text, equipmentEntry));
            SendClanChatMessage(body);
        }

        public static void SendEquipmentViewChatMessage(int equipmentViewId, string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.EQUIPMENT_VIEW_MSG);
            body.SetExtension(EquipmentViewMsgBody.Ext, new EquipmentViewMsgBody(text, equipmentViewId));
            SendClanChatMessage(body);
        }

        public static void SendRuneChatMessage(int runeId, string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.RUNE_MSG);
            body.SetExtension(RuneMsgBody.Ext, new RuneMsgBody(text, runeId));
            SendClanChatMessage(body);
        }

        public static void SendGemstoneChatMessage(GemstoneEntry gemstone, string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.GEMSTONE_MSG);
            body.SetExtension(GemstoneMsgBody.Ext, new GemstoneMsgBody(text, gemstone));
            SendClanChatMessage(body);
        }

        public static void SendResourceChatMessage(ResourceType resource,int count, string text)
        {
            // Resource and craft-piece messages get their body from ChatFactory instead of
            // building it here.
            SendClanChatMessage(ChatFactory.CreateResourceChatMessageBody(resource, count, text));
        }

        public static void SendCraftPieceChatMessage(CraftPiece craftPiece, int count, string text)
        {
            SendClanChatMessage(ChatFactory.CreateCraftPieceChatMessBody(craftPiece, count, text));
        }

        /// <summary>
        /// The request goes straight to the connector with no complete delegate, so neither the
        /// success nor the failure of a chat message reaches the caller.
        /// </summary>
        private static void SendClanChatMessage(ChatMsgBody body)
        {
            ExtendedGameRequest<SendClanMessageRequest> request = new ExtendedGameRequest<SendClanMessageRequest>(BaseRequest.Types.Type.SEND_CLAN_MSG,
                SendClanMessageRequest.Cmd, new SendClanMessageRequest(body));
            ServerConnector.Instance.Send(request);
        }

        public static void SendAcceptJoinRequest(int characterId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanPlayerIdRequest>(BaseRequest.Types.Type.ACCEPT_JOIN_CLAN_REQUEST,
                    ClanPlayerIdRequest.Cmd, new ClanPlayerIdRequest(characterId));

            WrapAndSendRequest(request, onReponse);
        }

        public static void SendDeclineJoinRequest(int characterId, Action<ClanOperationResult> onReponse)
        {
            var request = new ExtendedGameRequest<ClanPlayerIdRequest>(BaseRequest.Types.Type.DECLINE_JOIN_CLAN_REQUEST,
                    ClanPlayerIdRequest.Cmd, new ClanPlayerIdRequest(characterId));

            WrapAndSendRequest(request, onReponse);
        }

        /// <summary>
        /// Invites are addressed by character id, while accepting or declining an invite below uses
        /// a clan id instead.
        /// </summary>
        public static void InviteToClan(int characterId, Action<ClanOperationResult> onResponse)
        {
            var request = new ExtendedGameRequest<ClanPlayerIdRequest>(BaseRequest.Types.Type.SEND_INVITE_TO_CLAN,
                    ClanPlayerIdRequest.Cmd, new ClanPlayerIdRequest(characterId));

            WrapAndSendRequest(request, onResponse);
        }

        public static void SendAcceptInviteRequest(int clanId, Action<ClanOperationResult> onResponse)
        {
            var request = new ExtendedGameRequest<ClanIdRequest>(BaseRequest.Types.Type.ACCEPT_CLAN_INVITE,
                    ClanIdRequest.Cmd, new ClanIdRequest(clanId));

            WrapAndSendRequest(request, onResponse);
        }

        /// <summary>
        /// Unlike accepting an invite, declining sends with no callback and no error handler.
        /// </summary>
        public static void SendDeclineInviteRequest(int clanId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClanIdRequest>(BaseRequest.Types.Type.DECLINE_CLAN_INVITE,
                ClanIdRequest.Cmd, new ClanIdRequest(clanId)));
        }

        /// <summary>
        /// Asks for one resource type through PLACE_CLAN_DONATE_BID and sends no amount, whereas
        /// SendDonate carries a game id, the resource and a count.
        /// </summary>
        public static void SendRequestDonate(ResourceType resource, Action<ClanOperationResult> onResponse)
        {
            var request = new ExtendedGameRequest<SendClanDonateBidRequest>(BaseRequest.Types.Type.PLACE_CLAN_DONATE_BID,
                    SendClanDonateBidRequest.Cmd, new SendClanDonateBidRequest(resource));

            WrapAndSendRequest(request, onResponse);
        }

        /// <summary>
        /// gameId, resource and resourcesCount go into ClanDonateRequest as given, and the outcome
        /// arrives through onResponse as a ClanOperationResult.
        /// </summary>
        public static void SendDonate(int gameId, ResourceType resource, int resourcesCount, Action<ClanOperationResult> onResponse)
        {
            var request =
                new ExtendedGameRequest<ClanDonateRequest>(
                    BaseRequest.Types.Type.DONATE_CLAN_BID,
                    ClanDonateRequest.Cmd,
                    new ClanDonateRequest(gameId, resource, resourcesCount));

            WrapAndSendRequest(request, onResponse);
        }

        /// <summary>
        /// Starting and cancelling a duel carry no payload, so an EmptyGameRequest with just the
        /// type is enough.
        /// </summary>
        public static void SendInitiateDuel(Action<ClanOperationResult> onResponse)
        {
            var request = new EmptyGameRequest(BaseRequest.Types.Type.CREATE_DUEL_BID);
            WrapAndSendRequest(request, onResponse);
        }

        public static void SendCancelDuel(Action<ClanOperationResult> onResponse)
        {
            var request = new EmptyGameRequest(BaseRequest.Types.Type.CANCEL_DUEL_BID);
            WrapAndSendRequest(request, onResponse);
        }

        /// <summary>
        /// The server may answer with duel info or with a ClanOperationResult, so both callbacks
        /// are needed. eventId and initiatorId are captured and handed back to onDuelInfoResponse
        /// along with the info.
        /// </summary>
        public static void SendGetDuelInfo(long eventId, int initiatorId, Action<DuelBidInfoResponse, long, int> onDuelInfoResponse, Action<ClanOperationResult> onClanOperationResultResponse)
        {
            var request = new ExtendedGameRequest<DuelBidEventRequest>(BaseRequest.Types.Type.GET_DUEL_BID_INFO,
                DuelBidEventRequest.Cmd, new DuelBidEventRequest(eventId, initiatorId));
            WrapAndSendRequestDuelInfo(request, eventId, initiatorId, onDuelInfoResponse, onClanOperationResultResponse);
        }

        public static void ProcessDuelInfo(BaseResponse response)
        {

        }

        /// <summary>
        /// Accepting a duel can bring an AttackResultResponse or a ClanOperationResult, and
        /// OnResponseFromDuel routes each to its own callback.
        /// </summary>
        public static void SendAcceptDuel(long eventId, int initiatorId, Action<AttackResultResponse> onAttack, Action<ClanOperationResult> onAttackFail)
        {
            var request = new ExtendedGameRequest<DuelBidEventRequest>(BaseRequest.Types.Type.ACCEPT_DUEL_BID,
                DuelBidEventRequest.Cmd, new DuelBidEventRequest(eventId, initiatorId));

            WrapAndSendRequestDuel(request, onAttack, onAttackFail);
        }

        /// <summary>
        /// Registers onResponse against the ClanOperationResult extension. OnHttpError, which only
        /// logs a warning, is the error handler, and OnAnotherResponse is the fallback for other
        /// response types. The delegate is set before Send, so it is in place when the answer
        /// comes.
        /// </summary>
        private static void WrapAndSendRequest(GameRequest request, Action<ClanOperationResult> onResponse)
        {
            request.SetCustomCompleteDelegate(ClanOperationResult.Cmd, onResponse, OnHttpError, OnAnotherResponse);
            ServerConnector.Instance.Send(request);
        }

        private static void WrapAndSendRequestDuelInfo(GameRequest request, long eventId, int initiatorId, Action<DuelBidInfoResponse, long, int> onDuelInfoResponse,
            Action<ClanOperationResult> onClanOperationResultResponse)
        {
            // The lambda closes over eventId and initiatorId, so the handler can return them to
            // the caller without storing state on this static class.
            request.SetAnyResponseCompleteDelegate(response => OnResponseFromDuelInfo(response, eventId, initiatorId, onDuelInfoResponse, onClanOperationResultResponse), OnHttpError);
            ServerConnector.Instance.Send(request);
        }

        private static void WrapAndSendRequestDuel(GameRequest request, Action<AttackResultResponse> onAttackResponse, Action<ClanOperationResult> onClanOperationResponse)
        {
            request.SetAnyResponseCompleteDelegate(baseResponse => OnResponseFromDuel(baseResponse, onAttackResponse, onClanOperationResponse), OnHttpError);
            ServerConnector.Instance.Send(request);
        }

        private static void OnHttpError(string error)
        {
            Logger.Warning("ClanCommands.OnHttpError: " + error);
        }

        /// <summary>
        /// An ERROR response passes through with no action here. Any other type, such as
        /// ATTACK_RESULT arriving where a ClanOperationResult was registered, raises a critical
        /// ClanResponseError that names the type.
        /// </summary>
        private static void OnAnotherResponse(BaseResponse response)
        {
            if (response.Type != BaseResponse.Types.Type.ERROR)
            {
                ErrorHandler.CriticalError(ErrorType.ClanResponseError, "response: " + response.Type);
            }
        }

        private static void OnResponseFromDuelInfo(BaseResponse response, long eventId, int initiatorId, Action<DuelBidInfoResponse, long, int> onDuelInfoResponse,
            Action<ClanOperationResult> onClanOperationResultResponse)
        {
            // The callback is picked by response type. Anything other than DUEL_BID_INFO or
            // CLAN_OPERATION_RESULT falls to OnAnotherResponse, so an ERROR response reaches
            // neither callback.
            switch (response.Type)
            {
                case BaseResponse.Types.Type.DUEL_BID_INFO:
                    onDuelInfoResponse(response.GetExtension(DuelBidInfoResponse.Cmd), eventId, initiatorId);
                    break;
                case BaseResponse.Types.Type.CLAN_OPERATION_RESULT:
                    onClanOperationResultResponse(response.GetExtension(ClanOperationResult.Cmd));
                    break;
                default:
                    OnAnotherResponse(response);
                    break;
            }
        }

        private static void OnResponseFromDuel(BaseResponse response, Action<AttackResultResponse> onAttack, Action<ClanOperationResult> onClanOperationResult)
        {
            // Routes like the duel-info handler but matches ATTACK_RESULT instead. An ERROR
            // response calls neither onAttack nor onClanOperationResult.
            switch (response.Type)
            {
                case BaseResponse.Types.Type.ATTACK_RESULT:
                    onAttack(response.GetExtension(AttackResultResponse.Cmd));
                    break;
                case BaseResponse.Types.Type.CLAN_OPERATION_RESULT:
                    onClanOperationResult(response.GetExtension(ClanOperationResult.Cmd));
                    break;
                default:
                    OnAnotherResponse(response);
                    break;
            }
        }



        /// <summary>
        /// The reward state is applied to the clan manager here, not in RequestClanRewardState,
        /// whose callback receives no data.
        /// </summary>
        public static void ProcessRewardState(BaseResponse data)
        {
            ClanRewardStateResponse result = data.GetExtension(ClanRewardStateResponse.Cmd);
            Main.Instance.Session.ClanManager.ProcessRewardState(result);
        }

        public static void RequestClanRewardState(Action onAnyResponseOrError)
        {
            var request = new EmptyGameRequest(BaseRequest.Types.Type.GET_CLAN_REWARD_STATE);
            // The response path and the error path both discard their argument and call the same
            // parameterless callback. The caller learns only that the request finished, not
            // whether it succeeded.
            request.SetAnyResponseCompleteDelegate(s => onAnyResponseOrError(), 
                s => onAnyResponseOrError());
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// The payload constructor takes the arguments in a different order: periodStartTime first,
        /// then rewardId and clanMemberId.
        /// </summary>
        public static void GiveoutReward(int rewardId, int clanMemberId, int periodStartTime, Action<ClanOperationResult> onAnyResponseOrError)
        {
            var request = new ExtendedGameRequest<GiveOutClanWarRewardRequest>(BaseRequest.Types.Type.GIVE_OUT_CLAN_WAR_REWARD,
                GiveOutClanWarRewardRequest.Cmd, new GiveOutClanWarRewardRequest(periodStartTime, rewardId, clanMemberId));
            WrapAndSendRequest(request, onAnyResponseOrError);
        }



        public static void SendClanMessageOfTheDay(string message, Action<ClanOperationResult> onAnyResponseOrError)
        {
            // An empty string is sent as null, so passing an empty message and passing null have
            // the same effect.
            var motdRequest = new SetClanMessageOfTheDayRequest(string.IsNullOrEmpty(message) ? null : message);
            var request = new ExtendedGameRequest<SetClanMessageOfTheDayRequest>(
                BaseRequest.Types.Type.SET_CLAN_MESSAGE_OF_THE_DAY, SetClanMessageOfTheDayRequest.Cmd, motdRequest);
            WrapAndSendRequest(request, onAnyResponseOrError);
        }

        /// <summary>
        /// The gift is named by its event id, and the outcome comes back only as a
        /// ClanOperationResult through WrapAndSendRequest.
        /// </summary>
        public static void RequestClanGift(int clanGiftEventId, Action<ClanOperationResult> onClanOperationResultCallback)
        {
            var request = new ExtendedGameRequest<GetClanGiftRequest>(
                BaseRequest.Types.Type.GET_CLAN_GIFT, GetClanGiftRequest.Cmd, new GetClanGiftRequest(clanGiftEventId));

            WrapAndSendRequest(request, onClanOperationResultCallback);
        }

        /// <summary>
        /// roleName may be null, as its annotation allows. The role is identified by data.Role, the
        /// same value SendChangeRole sends.
        /// </summary>
        public static void RequestChangeRoleName(IClanRole data, [CanBeNull] string roleName, Action<ClanOperationResult> onClanOperationResultCallback)
        {
            var request = new ExtendedGameRequest<ChangeClanRoleNameRequest>(
                BaseRequest.Types.Type.CHANGE_CLAN_ROLE_NAME, ChangeClanRoleNameRequest.Cmd, new ChangeClanRoleNameRequest(data.Role, roleName));

            WrapAndSendRequest(request, onClanOperationResultCallback);
        }
    }
}
