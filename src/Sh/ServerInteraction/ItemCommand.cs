/*
 * Each method wraps its arguments in the extension of one request type and queues it on the shared
 * ServerConnector, which numbers the requests and posts them in order. Equipment views are
 * addressed either by unit, equipment type and slot, or by storage index. SendInsertRune is the
 * only method that attaches a completion, so it is the only one whose caller learns of the answer.
 */
using System;
using Sh.Settings;
using Sh.Units;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Tells the server what the player did to items on the client: custom views put on or taken
    /// off equipment, runes put into or taken out of weapons. The client has already changed its
    /// own state; only inserting a rune waits for the server's ApplyRuneResult.
    /// </summary>
    public static class ItemCommand
    {
        public static void SendApplyEquipmentView(Unit unit, EquipmentType equipmentType, int slotIndex, int viewStorageIndex)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ApplyEquipmentViewRequest>(BaseRequest.Types.Type.APPLY_EQUIPMENT_VIEW,
                ApplyEquipmentViewRequest.Cmd, new ApplyEquipmentViewRequest(unit.Id, equipmentType, slotIndex, viewStorageIndex)));
        }

        public static void SendRevertEquipmentViewFromUnit(Unit unit, EquipmentType equipmentType, int slotIndex)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<RevertEquipmentViewFromUnitRequest>(BaseRequest.Types.Type.REVERT_EQUIPMENT_VIEW_FROM_UNIT,
                RevertEquipmentViewFromUnitRequest.Cmd, new RevertEquipmentViewFromUnitRequest(unit.Id, equipmentType, slotIndex)));
        }

        public static void SendRevertEquipmentViewFromStorage(int storageIndex)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<StorageItemIndexRequest>(BaseRequest.Types.Type.REVERT_EQUIPMENT_VIEW_FROM_STORAGE,
                StorageItemIndexRequest.Cmd, new StorageItemIndexRequest(storageIndex)));
        }

        public static void SendInsertRune(int unitId, int runeStorageIndex, Action<BaseResponse> onResponse)
        {
            var request = new ExtendedGameRequest<InsertRuneRequest>(BaseRequest.Types.Type.INSERT_RUNE,
                InsertRuneRequest.Cmd, new InsertRuneRequest(unitId, runeStorageIndex));
            // The caller's onResponse gets the response that completes this request, whatever its
            // type. An error is only logged as a warning.
            request.SetAnyResponseCompleteDelegate(onResponse, error => Utils.Log.Logger.Warning("ItemCommand.SendInsertRune: " + error));
            ServerConnector.Instance.Send(request);
        }

        public static void SendExtractRuneFromUnit(int unitId)
        {
            // Both extract variants use the EXTRACT_RUNE type and fill one of its two fields, the
            // unit id here and the storage index below, with the other left null.
            ServerConnector.Instance.Send(new ExtendedGameRequest<ExtractRuneRequest>(BaseRequest.Types.Type.EXTRACT_RUNE,
                ExtractRuneRequest.Cmd, new ExtractRuneRequest(unitId, null)));
        }

        public static void SendExtractRuneFromStorage(int storageIndex)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ExtractRuneRequest>(BaseRequest.Types.Type.EXTRACT_RUNE,
                ExtractRuneRequest.Cmd, new ExtractRuneRequest(null, storageIndex)));
        }
    }
}
