namespace Sh.ServerInteraction
{
    /// <summary>
    /// Gifts between friends: the gifts' state and a newly delivered gift go to the session's
    /// gifts manager; the requests send a gift and take a received one.
    /// </summary>
    public static class FriendsGiftsCommand
    {
        public static void ProcessGiftsState(BaseResponse baseResponse)
        {
            Main.Instance.Session.GiftsManager.Init(baseResponse.GetExtension(GiftsStateResponse.Cmd));
        }

        public static void ProcessNewGift(BaseResponse baseResponse)
        {
            Main.Instance.Session.GiftsManager.ReceivedGift(baseResponse.GetExtension(NewGiftWasDeliveredResponse.Cmd));
        }

        public static void SendGift(int gameId, AccountType accountType, string accountId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<SendGiftRequest>(BaseRequest.Types.Type.SEND_GIFT,
                SendGiftRequest.Cmd, new SendGiftRequest(gameId, accountType, accountId)));
        }

        public static void TakeGift(int donorGameId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TakeGiftRequest>(BaseRequest.Types.Type.TAKE_GIFT,
                TakeGiftRequest.Cmd, new TakeGiftRequest(donorGameId)));
        }
    }
}
