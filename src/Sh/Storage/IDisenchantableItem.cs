using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Craft;

namespace Sh.Storage
{
    /// <summary>
    /// A storage item the player can break down for rewards (equipment, an equipment view).
    /// </summary>
    public interface IDisenchantableItem
    {
        bool ValidateCanDisenchant();
        IEnumerable<Reward> GetDisenchantRewardsForRender();
        bool IsSameItem(StoredItem storedItem);
        string GetDebugDescription();
        int GetMaxCount();
        DisenchantableDescription GetDisenchantLocalizedQuestion(int count);
        string GetDisenchantBottomText();
        int GetDisenchantPriceInDiamonds(int count);
        void PerformDisenchant(int count);
        BaseRewardSlot CreateFirstDisenchantRewardSlot();
    }

    /// <summary>
    /// The texts of the disenchant question: the question and the item it is about.
    /// </summary>
    public struct DisenchantableDescription
    {
        public string Question;
        public string Item;
    }
}
