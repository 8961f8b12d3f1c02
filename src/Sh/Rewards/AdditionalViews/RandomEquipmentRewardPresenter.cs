/*
 * Presenter for a reward slot that stands for random equipment. It reads the reward pack once, in
 * the constructor, to derive rarity, item count and the range of stat requirements. It then pushes
 * those values into the slot view and, on click, into a newly shown info dialog. PrepareView must
 * run for clicks to open the dialog.
 */
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.Utils.Log;

namespace Sh.Rewards.AdditionalViews
{
    public class RandomEquipmentRewardPresenter : IRandomEquipmentRewardPresenter
    {
        private readonly Rarity _rarity;
        private readonly int _count;
        private readonly int _minFighterValue;
        private readonly int _maxFighterValue;

        public RandomEquipmentRewardPresenter(ReusableRewardPack rewardPack)
        {
            var processResult = ChestContentInfoDialogLogic.ProcessPack(
                rewardPack.RewardPack, false, ChestContentLogicContext.Default);

            // Definite and probable rewards are combined for rarity and stat range, while the
            // count below uses only definite rewards.
            var rewards = processResult.definitelyRewards.Concat(processResult.probablyRewards).ToList();
            var equipments = rewards.Cast<EquipmentChestReward>().ToList();
            if (rewards.Count == 0)
            {
                Logger.ErrorFormat("Empty random items in rewardPack {0} :(", rewardPack.Id);
                // Returning early leaves rarity, count and range at their default values.
                return;
            }

            // Rarity is taken from the first item only.
            _rarity = equipments[0].GetRarity();
            _count = processResult.definitelyRewards.Count;
            
            // Falling back to the default instance keeps Min and Max from throwing when no item
            // has a UNIT_STAT restriction.
            var fighterRestrictions = equipments
                .SelectMany(e => e.Equipment.RestrictionsList)
                .Where(e => e.Type == Restriction.Types.Type.UNIT_STAT)
                .Select(e => e.GetExtension(UnitStatRestriction.Ext))
                .DefaultIfEmpty(UnitStatRestriction.DefaultInstance)
                .ToList();
            
            // A random requirement contributes its own bounds and a fixed one its single value:
            // fixed 20 and random 15 to 30 give a range of 15 to 30.
            _minFighterValue = fighterRestrictions.Min(e => e.HasRequiredValueRandom ? e.RequiredValueRandom.Min : e.RequiredValue);
            _maxFighterValue = fighterRestrictions.Max(e => e.HasRequiredValueRandom ? e.RequiredValueRandom.Max : e.RequiredValue);
        }

        public void PrepareView(IRandomEquipmentRewardView view)
        {
            view.SetBackgroundColor(_rarity);
            view.SetCount(_count);
            view.SetClickHandler(HandleOpenRandomItemDescriptionView);
        }

        public void PrepareDescriptionView(IRandomEquipmentRewardDescriptionView view)
        {
            view.SetTitle(Localization.Get("LID.RandomEquipmentRewardDialog.Title"));
            view.SetRarity(_rarity);
            view.SetDescription(GetLocalizedDescription(_rarity));
            view.SetFighterRange(_minFighterValue, _maxFighterValue);
        }

        private static string GetLocalizedDescription(Rarity rarity)
        {
            // Every rarity other than LEGENDARY gets the epic text.
            if (rarity == Rarity.LEGENDARY)
            {
                return Localization.Get("LID.RandomEquipmentRewardDialog.Description.Legendary");
            }

            return Localization.Get("LID.RandomEquipmentRewardDialog.Description.Epic");
        }
        

        private void HandleOpenRandomItemDescriptionView()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomEquipmentRewardInfoDialog>();
            PrepareDescriptionView(dialog);
        }
    }
}
