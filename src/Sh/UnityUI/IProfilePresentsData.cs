/*
 * Profile presents: received and purchased lists, available groups, recipient, empty message id,
 * button visibility, an own-profile check and send checks.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
    public interface IProfilePresentsData
    {
        IEnumerable<IPresentData> GetReceivedPresents();
        IEnumerable<IPresentData> GetPurchasedPresents();
        List<int> GetAvailableGroups();
        
        CharacterWithClanInfo GetRecipient();

        string GetEmptyReceivedMessagesLid();
        bool IsSendPresentButtonVisible();
        bool IsRemovePresentButtonVisible();
        bool IsOurProfile();

        /// <summary>
        /// Takes an int sequence of presents that are unavailable.
        /// </summary>
        void UpdateUnavailablePresents(IEnumerable<int> unavailablePresents);

        bool CheckSendRestrictions(IPresentData present);
    }
}
