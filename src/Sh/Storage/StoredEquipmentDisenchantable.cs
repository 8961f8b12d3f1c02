/*
 * Adapts a StoredEquipment to the disenchant flow. Validation requires disenchant settings for the
 * equipment, its presence in the location storage, a positive count, a changeable item and a valid
 * index. PerformDisenchant first extracts any gemstones, then sends the disenchant request for the
 * resulting item and removes it from storage. It then grants craft-piece rewards once per unit and
 * adds the item's custom view and rune back to storage as separate items. The render reward list
 * also shows gemstones, view and rune, while the list actually granted holds only craft pieces.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using Sh.UnityUI;
using Sh.UnityUI.Craft;

namespace Sh.Storage
{
    public class StoredEquipmentDisenchantable : IDisenchantableItem
    {
        private readonly StoredEquipment _equipment;

        public StoredEquipmentDisenchantable(StoredEquipment equipment)
        {
            _equipment = equipment;
        }

        private bool HasDisenchantPrice()
        {
            // A null settings entry means the equipment cannot be disenchanted at all.
            return DataHelper.Craft.GetEquipmentDisenchantSettings(_equipment.Description) != null;
        }

        public bool ValidateCanDisenchant()
        {
            // The conditions short-circuit in order, so the storage lookup only runs for equipment
            // that has disenchant settings.
            return HasDisenchantPrice()
                && Game.Instance.Location.Storage.Contains(_equipment)
                && GetMaxCount() > 0
                && _equipment.CanChangeStoredItem
                && _equipment.Index != StoredItemIndex.Invalid;
        }

        private IEnumerable<Reward> GetDisenchantRewards()
        {
            return GetRewards(false);
        }

        public IEnumerable<Reward> GetDisenchantRewardsForRender()
        {
            return GetRewards(true);
        }

        private IEnumerable<Reward> GetRewards(bool forRender)
        {
            // The same lookup that HasDisenchantPrice tests; the result is used here without a
            // null check.
            var discChantSettings = DataHelper.Craft.GetEquipmentDisenchantSettings(_equipment.Description);
            // Builds one craft-piece reward per pack, carrying the pack's piece id and count for a
            // single disenchanted item.
            var rewards = discChantSettings.PiecesList.Select(pack =>
            {
                var reward = new Reward(Reward.Types.Type.CRAFT_PIECE_REWARD);
                reward.SetExtension(ServerInteraction.CraftPieceReward.Ext, new ServerInteraction.CraftPieceReward(pack.CraftPieceId, pack.Count));
                return reward;
            }).ToList();

            // Adds display-only entries: one reward per socketed gemstone with a count of 1, the
            // custom view when views are enabled, and the rune if present.
            if (forRender)
            {
                for (var i = 0; i < _equipment.Entry.GemstonesList.Count; ++i)
                {
                    var gemstone = _equipment.Entry.GemstonesList[i].Gemstone;
                    var reward = new Reward(Reward.Types.Type.GEMSTONE_REWARD);
                    reward.SetExtension(ServerInteraction.GemstoneReward.Ext, new ServerInteraction.GemstoneReward(gemstone, 1));
                    rewards.Add(reward);
                }

                if (GameSettings.EnableEquipmentView && HasCustomEquipmentView())
                {
                    var reward = new Reward(Reward.Types.Type.EQUIPMENT_VIEW_REWARD);
                    reward.SetExtension(ServerInteraction.EquipmentViewReward.Ext,
                        new ServerInteraction.EquipmentViewReward(GetCustomEquipmentViewId()));
                    rewards.Add(reward);
                }

                if (_equipment.Entry.HasRuneId)
                {
                    var reward = new Reward(Reward.Types.Type.RUNE_REWARD);
                    reward.SetExtension(ServerInteraction.RuneReward.Ext,
                        new ServerInteraction.RuneReward(_equipment.Entry.RuneId, 1));
                    rewards.Add(reward);
                }
            }

            return rewards;
        }

        public bool IsSameItem(StoredItem storedItem)
        {
            return _equipment.Equals(storedItem);
        }

        public string GetDebugDescription()
        {
            return string.Format("StoredEquipment id = {0} index = {1}", _equipment.GetItemId(), _equipment.Index);
        }

        public int GetMaxCount()
        {
            return _equipment.Count;
        }

        private bool HasCustomEquipmentView()
        {
            return _equipment.HasCustomView();
        }

        private int GetCustomEquipmentViewId()
        {
            return _equipment.GetCustomViewId();
        }

        public DisenchantableDescription GetDisenchantLocalizedQuestion(int count)
        {
            // The question switches to a gem-specific text when the entry has gemstones; the item
            // line is the rarity-colored name with the count.
            return new DisenchantableDescription
            {
                Question = !_equipment.Entry.GemstonesNullOrEmpty
                        ? Localization.Get("LID.Craft.Disenchant.Item.QuestionWithGem")
                        : Localization.Get("LID.Craft.Disenchant.Item.Question"),
                Item = DisenchantItemDialog.GetColoredItemName(_equipment.GetName(), count, _equipment.GetRarity())
            };
        }

        public string GetDisenchantBottomText()
        {
            return _equipment.Entry.GemstonesNullOrEmpty
                ? null
                : Localization.Get("LID.Craft.Disenchant.ExtractGemFromEquipment");
        }

        public int GetDisenchantPriceInDiamonds(int count)
        {
            // Sums the diamond parts of each socketed gem's extract price, then multiplies by
            // count. For example, gems costing 5 and 3 diamonds give 8 per item, or 24 for a count
            // of 3. Non-diamond price parts are logged and left out of the sum.
            var price = 0;
            for (var i = 0; i < _equipment.Entry.GemstonesList.Count; ++i)
            {
                var gemstone = _equipment.Entry.GemstonesList[i].Gemstone;
                var gemDescription = DataHelper.Gemstones.GetGemstone(gemstone.GemstoneId);
                foreach (var value in gemDescription.ExtractPrice.ValuesList)
                {
                    if (value.Type == ResourceType.DIAMOND)
                    {
                        price += value.Value;
                    }
                    else
                    {
                        Utils.Log.Logger.Error("StoredEquipmentDisenchantable.GetDisenchantPriceInDiamonds gemstone with not diamond disenchant price");
                    }
                }
            }

            return price * count;
        }

        public void PerformDisenchant(int count)
        {
            // resultItem starts as _equipment and is replaced by whatever the gem extraction
            // returns; the request and removal below use its index, which the log reports as the
            // index after removing gems.
            var resultItem = _equipment;
            for (var i = 0; i < count; ++i)
            {
                if (!_equipment.Entry.GemstonesNullOrEmpty)
                {
                    var slotsIndices = _equipment.Entry.GemstonesList.Select(slot => slot.SlotId);
                    resultItem = ExtractGemstoneFromItemOperator.PerformFromStorage(slotsIndices.ToList(), _equipment);
                }
            }

            // The server receives the post-extraction index and the equipment and tier ids before
            // local storage is changed.
            ServerInteraction.CraftCommands.SendDisenchant((int) resultItem.Index, count,
                new ServerInteraction.DisenchantRequest.Types.EquipmentWrapper(resultItem.Entry.EquipmentId, resultItem.Tier.Id));

            Utils.Log.Logger.LogFormat("[STORAGE_OPERATION] REMOVE equipment Disenchant {0} (index after removing gems = {1})",
                GetDebugDescription(), resultItem.Index);
            Game.Instance.Location.Storage.Remove(resultItem.Index, count);
            for (var i = 0; i < count; ++i)
            {
                // Rewards are granted once per unit, because each reward list covers a single
                // item.
                RewardsManager.GiveWithoutCheck(GetDisenchantRewards());
            }

            // The view and rune return as storage items with the same count rather than as
            // rewards; the view only does so when the setting is enabled.
            if (GameSettings.EnableEquipmentView && HasCustomEquipmentView())
            {
                var viewData = DataHelper.EquipmentData.GetEquipmentView(GetCustomEquipmentViewId());
                var viewItem = StoredItemFactory.CreateEquipmentViewCandidate(viewData, count);
                Utils.Log.Logger.LogFormat("[STORAGE_OPERATION] ADD CustomView {0}", GetCustomEquipmentViewId());
                Game.Instance.Location.Storage.Add(viewItem);
            }

            if (_equipment.Entry.HasRuneId)
            {
                var rune = DataHelper.Runes.GetRune(_equipment.Entry.RuneId);
                var runeItem = StoredItemFactory.CreateRuneCandidate(rune, count);
                Utils.Log.Logger.LogFormat("[STORAGE_OPERATION] ADD Rune {0}", _equipment.Entry.RuneId);
                Game.Instance.Location.Storage.Add(runeItem);
            }
        }

        public BaseRewardSlot CreateFirstDisenchantRewardSlot()
        {
            // Shows the first craft-piece reward; if the settings list no pieces, FirstOrDefault
            // passes null.
            return RewardSlotGenerator.CreateReward(
                GetDisenchantRewards().FirstOrDefault(),
                UnityUI.Dialogs.Components.SlotVisualOptions.Default.SetBackResource(UnityUI.Dialogs.Components.SlotBackResource.Filled));
        }
    }
}
