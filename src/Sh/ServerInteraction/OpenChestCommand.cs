using Sh.Storage;
using Sh.UnityUI;
using Sh.UnityUI.Inventory;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Opening a stored chest (it leaves the storage at once) or a periodic shop chest; the
    /// server's answer brings the rewards, which are given and shown in the chest dialog.
    /// </summary>
    public static class OpenChestCommand
    {
        public static void Send(StoredChest chest, InventoryItemIndex inventoryIndex = null)
        {
            if (chest == null)
            {
                return;
            }

            Game.Instance.Location.Storage.Remove(chest.Index, 1);
            ServerConnector.Instance.Send(new ExtendedGameRequest<OpenChestRequest>(BaseRequest.Types.Type.OPEN_CHEST,
                OpenChestRequest.Cmd, new OpenChestRequest(chest.GetItemId())));
        }

        public static void SendPeriodic(int shopGoodId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ShopGoodIdRequest>(BaseRequest.Types.Type.BUY_PERIODIC_CHEST,
                ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(shopGoodId)));
        }

        public static void Process(BaseResponse response)
        {
            OpenChestResponse opened = response.GetExtension(OpenChestResponse.Cmd);
            RewardsManager.GiveWithoutCheck(opened.RewardsList);
            Main.Instance.GuiManager.ShowDialog<OpenChestDialog>().InitAsChestRewards(opened.ChestId, opened.RewardsList);
        }
    }
}
