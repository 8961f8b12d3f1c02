/*
 * Fetches the clan and clan-war top lists with plain GET requests and passes each parsed response
 * to subscribers of a static event. The Get methods take no callback, so a caller subscribes to
 * onRatingTopProcess or onClanWarTopProcess before requesting, and the matching Process method
 * unpacks the extension and raises the event.
 */
using System;
using Sh.ServerInteraction;

namespace Scripts.ServerInteraction.Commands
{
    public static class ClansTopRatingCommand
    {
        public static readonly int globalLocaleId = 1;
        public delegate void OnRatingTopProcess(Sh.ServerInteraction.ClansTopResponse response);
        public delegate void OnClanWarTopProcess(Sh.ServerInteraction.ClanWarTopResponse response);
        public static event OnRatingTopProcess onRatingTopProcess;
        public static event OnClanWarTopProcess onClanWarTopProcess;
        /// <summary>
        /// The path segment is the enum name in lower case, so GET_CLANS_TOP_REQUEST becomes
        /// get_clans_top_request under static, and the locale id goes in as a query value.
        /// </summary>
        public static void GetRating(int localeId)
        {
            ServerConnector.Instance.SendGet(
                new SimpleGetRequest()
                    .AppendUriPath("static")
                    .AppendUriPath(BaseRequest.Types.Type.GET_CLANS_TOP_REQUEST.ToString().ToLower())
                    .AppendUriQuery("locale", localeId.ToString())
            );
        }

        public static void ProcessRating(BaseResponse response)
        {
            ClansTopResponse clansTopResponse = response.GetExtension(ClansTopResponse.Cmd);
            // With no subscribers the parsed response is dropped.
            onRatingTopProcess?.Invoke(clansTopResponse);
        }
        
        public static void GetClanWarsRating(int localeId)
        {
            ServerConnector.Instance.SendGet(
                new SimpleGetRequest()
                    .AppendUriPath("static")
                    .AppendUriPath(BaseRequest.Types.Type.GET_CLAN_WAR_TOP.ToString().ToLower())
                    .AppendUriQuery("locale", localeId.ToString())
            );
        }

        public static void ProcessClanWarRating(BaseResponse response)
        {
            ClanWarTopResponse clansTopResponse = response.GetExtension(ClanWarTopResponse.Cmd);
            onClanWarTopProcess?.Invoke(clansTopResponse);
        }
    }
}
