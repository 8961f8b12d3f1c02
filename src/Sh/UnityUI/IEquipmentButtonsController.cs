/*
 * Drives each equipment dialog button (change items, disenchant, share, purchase, use and remove)
 * as well as root visibility.
 */
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat;
using UnityEngine;

namespace Sh.UnityUI
{
    public interface IEquipmentButtonsController
    {
        bool IsRootVisible();
        
        /// <summary>
        /// Each button pairs a visibility query with a Try handler that returns bool; the change
        /// button also supplies a color and text.
        /// </summary>
        bool IsChangeEquipmentsVisible();
        bool IsChangeButtonGreen();
        Color GetChangeItemsButtonColor();
        string GetChangeItemsButtonLocalizedText();
        bool TryChangeItemsHandler();
        
        bool IsDisenchantButtonVisible();
        bool TryDisenchantHandler();
        bool IsDisenchantAllowedByThroneRoomLevel();
        
        bool IsShareButtonVisible();
        ShareToChatDialogButtons GetShareButtonsType();
        
        /// <summary>
        /// The purchase button gives its price as a resource type and an int value.
        /// </summary>
        bool IsPurchaseButtonVisible();
        ResourceType GetPurchaseButtonResourceType();
        int GetPurchaseButtonPriceValue();
        
        bool IsUseButtonVisible();
        bool TryUseEquipment();
        
        bool IsRemoveButtonVisible();
        bool TryRemoveEquipment();
    }
}
