/*
 * Builds a GET from its parts: path parts are joined with '/', and query values are kept by key
 * for ServerConnector.SendGet to read. Each parsed response is handed straight to the default
 * handler of its type.
 */
using System.Collections.Generic;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// A GET built from path parts and query values; its answers go to the default handlers of
    /// their types, as a posted request's do.
    /// </summary>
    public class SimpleGetRequest : IGetRequest
    {
        private readonly List<string> _path = new List<string>();
        private readonly Dictionary<string, string> _query = new Dictionary<string, string>();

        public SimpleGetRequest AppendUriPath(string part)
        {
            _path.Add(part);
            return this;
        }

        public SimpleGetRequest AppendUriQuery(string key, string value)
        {
            // Assigning through the indexer means a repeated key keeps its last value instead of
            // throwing.
            _query[key] = value;
            return this;
        }

        public string GetUriPath()
        {
            // Parts are joined as given, with no escaping. For example, 'static' and
            // 'get_players_top' give 'static/get_players_top'.
            return string.Join("/", _path);
        }

        public IDictionary<string, string> GetUriQuery()
        {
            return _query;
        }

        public void ProcessResponse(BaseResponse response)
        {
            IServerCommandHandler handler = ServerConnector.Instance.DefaultHandlers.GetHandler(response.Type);
            if (handler == null)
            {
                Logger.Warning("SimpleGetRequest: no handler for response " + response.Type);
                return;
            }

            // Handle is called without waiting on IsHandlingComplete and without calling Abort on
            // an exception, unlike ServerConnector's queue.
            handler.Handle(response);
        }

        public void ProcessError(string error)
        {
            Logger.Warning("SimpleGetRequest " + GetUriPath() + ": " + error);
        }
    }
}
