/*
 * Disenchant adapter for an equipment view. It repeats the storage, count, changeability and index
 * checks of equipment disenchanting but has no settings check, no rewards to show, no bottom text
 * and a zero diamond price. Performing it sends the request with the view id and removes the units
 * from storage, granting nothing locally.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Storage
{
    public class StoredEquipmentViewDisenchantable : IDisenchantableItem
    {
        private readonly StoredEquipmentView _equipmentView;

        public StoredEquipmentViewDisenchantable(StoredEquipmentView view)
        {
            _equipmentView = view;
        }

        public bool ValidateCanDisenchant()
        {
            return Game.Instance.Location.Storage.Contains(_equipmentView)
                && GetMaxCount() > 0
                && _equipmentView.CanChangeStoredItem
                && _equipmentView.Index != StoredItemIndex.Invalid;
        }

        public IEnumerable<Reward> GetDisenchantRewardsForRender()
        {
            // An empty sequence, because a view yields no displayable rewards.
            yield break;
        }

        public bool IsSameItem(StoredItem storedItem)
        {
            return _equipmentView.Equals(storedItem);
        }

        public string GetDebugDescription()
        {
            return string.Format("StoredEquipmentView id = {0} index = {1}", _equipmentView.GetItemId(), _equipmentView.Index);
        }

        public int GetMaxCount()
        {
            return _equipmentView.Count;
        }

        public DisenchantableDescription GetDisenchantLocalizedQuestion(int count)
        {
            return new DisenchantableDescription
            {
                Question = Localization.Get("LID.Craft.Disenchant.EquipmentView.Question.$1",
                    string.Format("<color={0}>{1}</color>", Palette.HexString(Palette.Text.Highlited), _equipmentView.GetName())),
                Item = string.Empty
            };
        }

        public string GetDisenchantBottomText()
        {
            return null;
        }

        public int GetDisenchantPriceInDiamonds(int count)
        {
            return 0;
        }

        public void PerformDisenchant(int count)
        {
            // The request goes out before local removal, using the index the view holds before
            // storage changes.
            ServerInteraction.CraftCommands.SendDisenchant((int) _equipmentView.Index, count,
                new ServerInteraction.DisenchantRequest.Types.EquipmentViewWrapper(_equipmentView.GetItemId()));
            Utils.Log.Logger.LogFormat("[STORAGE_OPERATION] REMOVE equipmentView Disenchant {0}", GetDebugDescription());
            Game.Instance.Location.Storage.Remove(_equipmentView.Index, count);
        }

        public BaseRewardSlot CreateFirstDisenchantRewardSlot()
        {
            // A view has no reward slot, so callers receive null.
            return null;
        }
    }
}
