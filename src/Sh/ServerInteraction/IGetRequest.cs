/*
 * A GET request: a URI path and query pairs, with handlers for the response or an error.
 */
using System.Collections.Generic;

namespace Sh.ServerInteraction
{
    public interface IGetRequest
    {
        string GetUriPath();

        IDictionary<string, string> GetUriQuery();

        void ProcessResponse(BaseResponse response);

        void ProcessError(string error);
    }
}
