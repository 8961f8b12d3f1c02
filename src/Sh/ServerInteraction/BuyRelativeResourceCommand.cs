using Sh.Settings;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Buys the part (percentage) of a resource's capacity that a relative-resource good sells;
    /// resourceCount is the amount the client computed for it.
    /// </summary>
    public static class BuyRelativeResourceCommand
    {
        public static void Send(ShopGood shopGood, RelativeResourceGood.Types.Percentage percentage, int resourceCount)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<BuyRelativeResourceRequest>(BaseRequest.Types.Type.BUY_RELATIVE_RESOURCE,
                BuyRelativeResourceRequest.Cmd, new BuyRelativeResourceRequest(shopGood.Id, percentage, resourceCount)));
        }
    }
}
