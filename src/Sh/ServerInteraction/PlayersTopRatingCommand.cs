namespace Sh.ServerInteraction
{
    /// <summary>
    /// Player leaderboards, the global one or the one of the player's language. Replies reach
    /// every subscriber through the static event.
    /// </summary>
    public static class PlayersTopRatingCommand
    {
        /// <summary>
        /// Locale that asks for the global leaderboard instead of a language's one.
        /// </summary>
        public const string GlobalTopRating = "global";

        public delegate void OnRatingTopProcess(PlayersTopResponse response);
        public static event OnRatingTopProcess onRatingTopProcess;

        public static void GetGlobalTopRating()
        {
            GetRating(GlobalTopRating);
        }

        public static void GetLocalTopRating()
        {
            GetRating(Localization.CurrentLocale.Code);
        }

        public static void Process(BaseResponse response)
        {
            onRatingTopProcess?.Invoke(response.GetExtension(PlayersTopResponse.Cmd));
        }

        private static void GetRating(string locale)
        {
            ServerConnector.Instance.SendGet(
                new SimpleGetRequest()
                    .AppendUriPath("static")
                    .AppendUriPath(BaseRequest.Types.Type.GET_PLAYERS_TOP.ToString().ToLower())
                    .AppendUriQuery("locale", locale)
            );
        }
    }
}
