/*
 * A game request that carries one protobuf extension payload on a BaseRequest of a given type.
 * Both message builders create a fresh BaseRequest from the base class's type, operation time and
 * command number, then attach the stored payload through the stored extension. The full message
 * also adds the session id and resend count. For a commands-pack request, the authorization and
 * disconnect-icon checks look at the commands nested inside the pack instead of the pack's own
 * type.
 */
namespace Sh.ServerInteraction
{
    using System;
    using Google.ProtocolBuffers;

    public class ExtendedGameRequest<TExtensionType> : GameRequest where TExtensionType : IMessageLite
    {
        private readonly GeneratedExtensionLite<BaseRequest, TExtensionType> _extension;
        private readonly TExtensionType _data;

        public ExtendedGameRequest(BaseRequest.Types.Type type, GeneratedExtensionLite<BaseRequest, TExtensionType> extension, TExtensionType data)
                : base(type)
        {
            _data = data;
            _extension = extension;
        }

        public ExtendedGameRequest(BaseRequest.Types.Type type, int operationTime, GeneratedExtensionLite<BaseRequest, TExtensionType> extension, TExtensionType data)
                : base(type, operationTime)
        {
            _data = data;
            _extension = extension;
        }

        public override BaseRequest CreateFullMessage(string sessionId, int resendCount)
        {
            // A resend count of zero is sent as null, so a first send carries no resend field; a
            // count of 2 is sent as 2.
            BaseRequest request = new BaseRequest(GetRequestType(), GetOperationTime(), GetCommandNumber(), sessionId, resendCount == 0 ? null : (int?) resendCount);
            request.SetExtension(_extension, _data);
            return request;
        }

        public override BaseRequest GetRequestData()
        {
            // Builds the same body as the full message but leaves out the session id and resend
            // count.
            BaseRequest request = new BaseRequest(GetRequestType(), GetOperationTime(), GetCommandNumber(), null, null);
            request.SetExtension(_extension, _data);
            return request;
        }

        public override bool ShouldBeAuthorized()
        {
            if (GetRequestType() == BaseRequest.Types.Type.COMMANDS_PACK)
            {
                // The `as` cast gives null when the payload is some other message type, and the
                // helper then logs an error and returns false.
                return RecursivelyParseCommandsPackWithCheckFunction(_data as CommandsPackRequest, IsAuthorizedRequestType);
            }

            return IsAuthorizedRequestType(GetRequestType());
        }

        public override bool ShouldDisplayDisconnectIcon()
        {
            if (GetRequestType() == BaseRequest.Types.Type.COMMANDS_PACK)
            {
                return RecursivelyParseCommandsPackWithCheckFunction(_data as CommandsPackRequest, ShouldDisplayDisconnectIconOnType);
            }

            return ShouldDisplayDisconnectIconOnType(GetRequestType());
        }

        /// <summary>
        /// Walks a commands pack depth-first, descending into nested packs, and returns true as
        /// soon as any leaf command type passes the check; an empty pack gives false. With the
        /// authorization check, a pack of PING, AUTHORIZE and one other type gives true, false,
        /// then true on the third and stops.
        /// </summary>
        private bool RecursivelyParseCommandsPackWithCheckFunction(CommandsPackRequest request, Func<BaseRequest.Types.Type, bool> checkFunction)
        {
            if (request == null)
            {
                Utils.Log.Logger.Error("RecursivelyParseCommandsPackWithCheckFunction no request");
                return false;
            }

            bool result = false;
            foreach (BaseRequest command in request.CommandsList)
            {
                if (command.Type == BaseRequest.Types.Type.COMMANDS_PACK)
                {
                    result |= RecursivelyParseCommandsPackWithCheckFunction(command.GetExtension(CommandsPackRequest.Cmd), checkFunction);
                }
                else
                {
                    result |= checkFunction(command.Type);
                }

                // Short-circuits: once one command passes, the remaining commands are not
                // examined.
                if (result)
                {
                    break;
                }
            }

            return result;
        }
    }
}
