namespace Sh.ServerInteraction
{
    using System;
    using System.Collections.Generic;
    using Google.ProtocolBuffers;
    using JetBrains.Annotations;

    public abstract class GameRequest : IGameRequest
    {
        /// <summary>
        /// The single outcome handler for this request; while it is null, Complete does nothing.
        /// </summary>
        [ItemCanBeNull]
        private ICompleteDelegate _completeDelegate;

        /// <summary>
        /// Stays zero until SetCommandNumber runs, so messages built before that call carry command
        /// number zero.
        /// </summary>
        private int _commandNumber;
        private readonly int _operationTime;
        private readonly BaseRequest.Types.Type _type;
        /// <summary>
        /// Defaults to true; it is only read and written through IsFlushing and SetFlushing.
        /// </summary>
        private bool _flushing = true;

        protected GameRequest(BaseRequest.Types.Type type)
        {
            _type = type;
            // Read from the server clock when the request is constructed, not when it is sent, so
            // a request created early keeps that earlier time.
            _operationTime = GameTime.ServerTime;
        }

        protected GameRequest(BaseRequest.Types.Type type, int operationTime)
        {
            _type = type;
            _operationTime = operationTime;
        }

        public bool IsLogDisabled { get; private set; }

        public abstract BaseRequest CreateFullMessage(string sessionId, int resendCount);

        public abstract BaseRequest GetRequestData();

        public void SetCommandNumber(int value)
        {
            _commandNumber = value;
        }

        /// <summary>
        /// Installs a handler that expects the response to carry the given extension. A second call
        /// logs an error but still replaces the earlier handler.
        /// </summary>
        public void SetCustomCompleteDelegate<TExtensionType>(GeneratedExtensionLite<BaseResponse, TExtensionType> extensionType, Action<TExtensionType> onSuccess, Action<string> onHttpError, Action<BaseResponse> onAnotherResponse) where TExtensionType : IMessageLite
        {
            if (_completeDelegate != null)
            {
                Utils.Log.Logger.Error("GameRequest.SetCustomCompleteDelegate _completeDelegate already exists");
            }

            _completeDelegate = new ConcreteCompleteDelegate<TExtensionType>(extensionType, onSuccess, onHttpError, onAnotherResponse, _type);
        }

        /// <summary>
        /// Installs a handler that receives the whole response on success; either callback may be
        /// null. As with the typed handler, a second call logs an error and replaces the earlier
        /// one.
        /// </summary>
        public void SetAnyResponseCompleteDelegate(Action<BaseResponse> onSuccess, Action<string> onError)
        {
            if (_completeDelegate != null)
            {
                Utils.Log.Logger.Error("GameRequest.SetCustomCompleteDelegate _customCompleteDelegate already exists");
            }

            _completeDelegate = new AnyResponseCompleteDelegate(onSuccess, onError, _type);
        }

        public void SetReleaseLogDisabled()
        {
            IsLogDisabled = true;
        }

        public bool IsFlushing()
        {
            return _flushing;
        }

        public void SetFlushing(bool value)
        {
            _flushing = value;
        }

        public int GetCommandNumber()
        {
            return _commandNumber;
        }

        /// <summary>
        /// A non-null error takes precedence and the response is ignored. With no handler
        /// installed, the outcome is dropped silently.
        /// </summary>
        public void Complete(BaseResponse response, string error)
        {
            if (_completeDelegate != null)
            {
                if (error != null)
                {
                    _completeDelegate.Error(error);
                }
                else
                {
                    _completeDelegate.Complete(response);
                }
            }
        }

        public BaseRequest.Types.Type GetRequestType()
        {
            return _type;
        }

        protected int GetOperationTime()
        {
            return _operationTime;
        }

        /// <summary>
        /// True for every type except the three listed ones, which are sent without authorization.
        /// </summary>
        protected bool IsAuthorizedRequestType(BaseRequest.Types.Type requestType)
        {
            return !(requestType == BaseRequest.Types.Type.AUTHORIZE
                     || requestType == BaseRequest.Types.Type.GET_PLAYERS_TOP
                     || requestType == BaseRequest.Types.Type.GET_CLIENT_VERSION_INFO);
        }

        /// <summary>
        /// Pings and packs never show the icon on their own type; ExtendedGameRequest judges packs
        /// by their contents.
        /// </summary>
        protected bool ShouldDisplayDisconnectIconOnType(BaseRequest.Types.Type requestType)
        {
            return requestType != BaseRequest.Types.Type.PING && requestType != BaseRequest.Types.Type.COMMANDS_PACK;
        }

        public abstract bool ShouldBeAuthorized();

        public abstract bool ShouldDisplayDisconnectIcon();

        private interface ICompleteDelegate
        {
            void Complete(BaseResponse response);

            void Error(string error);
        }

        /// <summary>
        /// Response types allowed to arrive in place of the expected one. Both handlers log these
        /// as warnings and run no callback for them.
        /// </summary>
        private static readonly HashSet<BaseResponse.Types.Type> AllowedReplacingResponses = new HashSet<BaseResponse.Types.Type>
                                                                                             {
                                                                                                     BaseResponse.Types.Type.PLAYER_WAS_ATTACKED
                                                                                             };

        /// <summary>
        /// Typed handler: success means the response carries the requested extension.
        /// </summary>
        private class ConcreteCompleteDelegate<TExtensionType> : ICompleteDelegate where TExtensionType : IMessageLite
        {
            private readonly Action<BaseResponse> _onAnotherResponse;
            private readonly Action<string> _onHttpError;
            private readonly Action<TExtensionType> _onSuccess;
            private readonly GeneratedExtensionLite<BaseResponse, TExtensionType> _extensionType;
            private readonly BaseRequest.Types.Type _requestType;

            public ConcreteCompleteDelegate(GeneratedExtensionLite<BaseResponse, TExtensionType> extensionType, Action<TExtensionType> onSuccess, Action<string> onHttpError,
                                            Action<BaseResponse> onAnotherResponse, BaseRequest.Types.Type requestType)
            {
                _extensionType = extensionType;
                _onSuccess = onSuccess;
                _onHttpError = onHttpError;
                _onAnotherResponse = onAnotherResponse;
                _requestType = requestType;
            }

            public void Complete(BaseResponse response)
            {
                // Null data means the response lacks the requested extension, so it answers
                // something other than what was asked for.
                TExtensionType data = response.GetExtension(_extensionType);
                if (data == null)
                {
                    if (AllowedReplacingResponses.Contains(response.Type))
                    {
                        Utils.Log.Logger.WarningFormat("ConcreteCompleteDelegate.Complete response {0} for request {1}", response.Type, _requestType);
                    }
                    else
                    {
                        Utils.Log.Logger.Error($"ConcreteCompleteDelegate.Complete no requested extension. Request: {_requestType} Response: {response.Type}");
                        // A missing extension on a response type outside the allowed set is logged
                        // as an error, and the whole response is handed to onAnotherResponse.
                        _onAnotherResponse(response);
                    }
                }
                else
                {
                    _onSuccess(data);
                }
            }

            public void Error(string error)
            {
                _onHttpError(error);
            }
        }

        private class AnyResponseCompleteDelegate : ICompleteDelegate
        {
            private readonly Action<BaseResponse> _onSuccess;
            private readonly Action<string> _onError;
            private readonly BaseRequest.Types.Type _requestType;

            public AnyResponseCompleteDelegate(Action<BaseResponse> onSuccess, Action<string> onError, BaseRequest.Types.Type requestType)
            {
                _requestType = requestType;
                _onSuccess = onSuccess;
                _onError = onError;
            }

            /// <summary>
            /// Unlike the typed handler, every response type counts as success except the allowed
            /// replacing ones, which are dropped after a warning.
            /// </summary>
            public void Complete(BaseResponse response)
            {
                if (AllowedReplacingResponses.Contains(response.Type))
                {
                    Utils.Log.Logger.WarningFormat("AnyResponseCompleteDelegate.Complete response {0} for request {1}", response.Type, _requestType);
                    return;
                }

                if (_onSuccess != null)
                {
                    _onSuccess(response);
                }
            }

            public void Error(string error)
            {
                if (_onError != null)
                {
                    _onError(error);
                }
            }
        }
    }
}
