/*
 * Each Send* method builds its message from the caller's gemstone, equipment, room or price data
 * and hands it to the private generic Send. Send wraps the message with its request type and
 * extension into an ExtendedGameRequest for the server connector, and none of the sends waits for
 * an answer. The single handler reads the modification answer and passes its gemstone list,
 * through the GUI manager's TryPerformActionOnActiveDialog, to a ModificationGemstoneResultDialog.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Gemstone requests (experience, modification, craft piece diffusion, a gem into or out of an
    /// item in storage) and the modification's result, which goes to the open modification result
    /// dialog.
    /// </summary>
    public static class GemstonesCommands
    {
        public static void ProcessGemstoneModificationResponce(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            var response = baseResponse.GetExtension(GemstoneModificationResponce.Cmd);
            // The lambda captures the parsed response, so the dialog gets the list only when the
            // GUI manager invokes the action.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ModificationGemstoneResultDialog>(dialog => dialog.ShowResult(response.GemstonesList));
        }

        public static void SendAddGemstoneExperienceRequest(GemstoneData gemstone, Settings.Resources dustResources, Settings.Resources additionalPrice)
        {
            // The gemstone is named by its placement rather than its data, together with the dust
            // resources spent and any additional price.
            Send(BaseRequest.Types.Type.ADD_GEMSTONE_EXPERIENCE, AddGemstoneExperienceRequest.Cmd,
                new AddGemstoneExperienceRequest(gemstone.GetPlacement(), dustResources, additionalPrice));
        }

        public static void SendGemstoneModificationRequest(GemstoneData gemstone, int secondGemstoneIndex, ResourceType? gemScroll)
        {
            // The second gemstone is named only by index, and a null gemScroll is passed into the
            // request unchanged.
            Send(BaseRequest.Types.Type.GEMSTONE_MODIFICATION, GemstoneModificationRequest.Cmd,
                new GemstoneModificationRequest(gemstone.GetPlacement(), secondGemstoneIndex, gemScroll));
        }

        public static void SendStartCraftPieceDefuseRequest(int roomId, Settings.Resources price, IList<DiffuseCraftPiecesRequest.Types.CraftPieceIndex> craftPieces)
        {
            // This starts the diffusion in the given room; the complete request below finishes it
            // for the same room id.
            Send(BaseRequest.Types.Type.START_CRAFT_PIECE_DIFFUSE, DiffuseCraftPiecesRequest.Cmd,
                new DiffuseCraftPiecesRequest(roomId, price, craftPieces));
        }

        public static void SendCompleteCraftPieceDiffuseRequest(int roomId, int? forcePrice)
        {
            // A null forcePrice is passed on as is.
            Send(BaseRequest.Types.Type.COMPLETE_CRAFT_PIECE_DIFFUSE, CompleteCraftPieceDiffuseRequest.Cmd,
                new CompleteCraftPieceDiffuseRequest(roomId, forcePrice));
        }

        public static void SendInsertGemstoneRequest(StoredEquipment equipment, GemstoneData gemstone)
        {
            // Both stored indexes are cast to int for the message, and the single gemstone goes in
            // a one-element array together with the slot id from its data.
            Send(BaseRequest.Types.Type.INSERT_GEMSTONE, InsertGemstoneRequest.Cmd,
                new InsertGemstoneRequest(new EquipmentPlacement((int) equipment.Index),
                    new[] { new InsertGemstoneRequest.Types.InsertGemstone((int) gemstone.Gemstone.Index, gemstone.GetEquipmentSlotId()) }));
        }

        public static void SendExtractGemstoneRequest(GemstoneData gemstone)
        {
            // The equipment comes from the gemstone itself, and the slot is given by
            // GetEquipmentSlotIndex, whereas insertion uses GetEquipmentSlotId.
            Send(BaseRequest.Types.Type.EXTRACT_GEMSTONE, ExtractGemstoneRequest.Cmd,
                new ExtractGemstoneRequest(new EquipmentPlacement((int) gemstone.Equipment.Index), new[] { gemstone.GetEquipmentSlotIndex() }));
        }

        /// <summary>
        /// The constraint ties the extension's message type to the request body, so a Cmd and a
        /// request of different types do not compile together.
        /// </summary>
        private static void Send<T>(BaseRequest.Types.Type type, Google.ProtocolBuffers.GeneratedExtensionLite<BaseRequest, T> cmd, T request)
            where T : Google.ProtocolBuffers.IMessageLite
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<T>(type, cmd, request));
        }
    }
}
