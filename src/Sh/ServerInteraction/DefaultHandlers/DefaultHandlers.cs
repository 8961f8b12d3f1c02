/*
 * Maps each server response type to its handler, wrapping plain delegates so they report
 * completion at once. Registering a type twice logs an error and keeps the later handler. Lookups
 * give null for an unbound type, leaving the caller to decide what to do.
 */
using System;
using System.Collections.Generic;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.DefaultHandlers
{
    /// <summary>
    /// The handler of each type of server response. A plain method handles its response at once;
    /// an IServerCommandHandler may take frames.
    /// </summary>
    public class DefaultHandlers
    {
        private readonly Dictionary<BaseResponse.Types.Type, IServerCommandHandler> _handlers = new Dictionary<BaseResponse.Types.Type, IServerCommandHandler>();

        public void AddHandler(BaseResponse.Types.Type type, Action<BaseResponse> handler)
        {
            AddHandler(type, new ImmediateHandler(handler));
        }

        public void AddHandler(BaseResponse.Types.Type type, IServerCommandHandler handler)
        {
            if (_handlers.ContainsKey(type))
            {
                Logger.Error("DefaultHandlers.AddHandler second handler for " + type);
            }

            // The indexer is used rather than Add, so a duplicate type overwrites instead of
            // throwing.
            _handlers[type] = handler;
        }

        /// <summary>
        /// Null when no handler is bound to the type.
        /// </summary>
        public IServerCommandHandler GetHandler(BaseResponse.Types.Type type)
        {
            IServerCommandHandler handler;
            return _handlers.TryGetValue(type, out handler) ? handler : null;
        }

        private class ImmediateHandler : IServerCommandHandler
        {
            private readonly Action<BaseResponse> _handler;

            public ImmediateHandler(Action<BaseResponse> handler)
            {
                _handler = handler;
            }

            public void Handle(BaseResponse response)
            {
                _handler(response);
            }

            /// <summary>
            /// This is true as soon as Handle returns, since the delegate has already run to the
            /// end inside it.
            /// </summary>
            public bool IsHandlingComplete()
            {
                return true;
            }

            /// <summary>
            /// There is nothing to stop, because the work finished inside Handle.
            /// </summary>
            public void Abort()
            {
            }
        }
    }
}
