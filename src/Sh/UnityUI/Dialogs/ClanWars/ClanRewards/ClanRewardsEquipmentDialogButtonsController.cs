/*
 * Answers the equipment dialog's button questions with fixed values. Only the root and the share
 * button are reported visible, sharing is limited to the clan, and every action handler returns
 * false without doing anything. No state is kept, so any instance gives the same answers for any
 * item.
 */
using Sh.Settings;
using Sh.UnityUI.Dialogs.ShareToChat;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// Buttons of a clan reward's equipment shown before it is handed out: the item belongs to no
    /// one yet, so it can only be shared to the clan chat.
    /// </summary>
    public class ClanRewardsEquipmentDialogButtonsController : IEquipmentButtonsController
    {
        public bool IsRootVisible()
        {
            return true;
        }

        public bool IsChangeEquipmentsVisible()
        {
            return false;
        }

        public bool IsChangeButtonGreen()
        {
            return false;
        }

        public Color GetChangeItemsButtonColor()
        {
            // This color and the empty text below are only returned to fill the interface; the
            // change button itself is reported hidden by IsChangeEquipmentsVisible.
            return Color.white;
        }

        public string GetChangeItemsButtonLocalizedText()
        {
            return string.Empty;
        }

        public bool TryChangeItemsHandler()
        {
            return false;
        }

        public bool IsDisenchantButtonVisible()
        {
            return false;
        }

        public bool TryDisenchantHandler()
        {
            return false;
        }

        public bool IsDisenchantAllowedByThroneRoomLevel()
        {
            return false;
        }

        public bool IsShareButtonVisible()
        {
            return true;
        }

        public ShareToChatDialogButtons GetShareButtonsType()
        {
            return ShareToChatDialogButtons.OnlyToClan;
        }

        public bool IsPurchaseButtonVisible()
        {
            return false;
        }

        public ResourceType GetPurchaseButtonResourceType()
        {
            // These values pair with IsPurchaseButtonVisible returning false: the default resource
            // type and a zero price describe a button that is reported hidden.
            return default(ResourceType);
        }

        public int GetPurchaseButtonPriceValue()
        {
            return 0;
        }

        public bool IsUseButtonVisible()
        {
            return false;
        }

        public bool TryUseEquipment()
        {
            return false;
        }

        public bool IsRemoveButtonVisible()
        {
            return false;
        }

        public bool TryRemoveEquipment()
        {
            return false;
        }
    }
}
