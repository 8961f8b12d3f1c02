/*
 * Both requests carry the same CustomizeCastleItemRequest body, a category and an item id, and
 * differ only in request type: SET_CUSTOMIZE_CASTLE_ITEM applies the item and
 * UNLOCK_CUSTOMIZE_CASTLE_ITEM unlocks it. Neither request sets a callback or handles an answer.
 */
using Sh.Settings;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The castle's look: an item applied to a category, or a locked item bought.
    /// </summary>
    public static class CustomizeCastleCommands
    {
        public static void SendApplyItem(CustomizeCastleType category, int itemId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<CustomizeCastleItemRequest>(BaseRequest.Types.Type.SET_CUSTOMIZE_CASTLE_ITEM,
                CustomizeCastleItemRequest.Cmd, new CustomizeCastleItemRequest(category, itemId)));
        }

        public static void SendUnlockItem(CustomizeCastleType category, int itemId)
        {
            // The body is identical to the one in SendApplyItem, so only this request type tells
            // the server to unlock the item.
            ServerConnector.Instance.Send(new ExtendedGameRequest<CustomizeCastleItemRequest>(BaseRequest.Types.Type.UNLOCK_CUSTOMIZE_CASTLE_ITEM,
                CustomizeCastleItemRequest.Cmd, new CustomizeCastleItemRequest(category, itemId)));
        }
    }
}
