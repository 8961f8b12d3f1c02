namespace Sh.ServerInteraction
{
    /// <summary>
    /// Units' wishes: new ones from the server go to the session's wishes; a fulfilled or failed
    /// wish is reported back.
    /// </summary>
    public static class WishCommands
    {
        public static void ProcessNewWishes(BaseResponse response)
        {
            Main.Instance.Session.Wishes.AddWishes(response.GetExtension(NewWishesResponse.Cmd).WishEntriesList);
        }

        public static void SendSuccess(int unitId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<WishSuccessRequest>(BaseRequest.Types.Type.WISH_SUCCESS,
                WishSuccessRequest.Cmd, new WishSuccessRequest(GameTime.ServerTime, unitId)));
        }

        /// <summary>
        /// The wish is named by its unit and its start time.
        /// </summary>
        public static void SendFail(int unitId, int startTime)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<WishSuccessRequest>(BaseRequest.Types.Type.WISH_FAIL,
                WishSuccessRequest.Cmd, new WishSuccessRequest(startTime, unitId)));
        }
    }
}
