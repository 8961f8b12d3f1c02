/*
 * Builds the carousel of reward pretenders for one reward element and keeps it current. Init
 * stores the element, fills the list, then subscribes to the clan resource manager and the player
 * clan events; OnDestroy removes the same three handlers. Refresh rebuilds the whole list on each
 * player clan change.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Clans.ClanResource;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// The clan members who may get one reward of the last period: first those ready to take it,
    /// then, under a divider, the others. A row's send button opens the confirmation; the dialog
    /// closes once the reward has an owner or the period changes.
    /// </summary>
    public class DistributeClanRewardDialog : BaseDialog
    {
        [SerializeField]
        private DistributeClanRewardDialogCarousel _carousel;

        private ClanResourceRewardElement _rewardElement;

        private static IClanResourceManager Manager => Main.Instance.Session.ClanManager.GetClanResourceManager();

        public void Init(ClanResourceRewardElement rewardElement)
        {
            _rewardElement = rewardElement;
            Refresh();

            Manager.PreviousPeriodRewardGivedOut += OnRewardGivenOut;
            Manager.PeriodChanged += OnPeriodChanged;
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += Refresh;
        }

        private void Refresh()
        {
            // ToList takes one snapshot so both filters below see the same pretenders in the same
            // order.
            List<PretenderForClanReward> pretenders = Manager.GetPretendersForRewards().ToList();
            var items = new List<DistributeClanRewardDialogCarouselItemData>();
            // Places run across both groups without restarting: with two ready and one other
            // pretender, rows get places 1, 2, the divider, then 3.
            int place = 0;
            foreach (PretenderForClanReward pretender in pretenders.Where(item => item.CanGiveReward()))
            {
                items.Add(CreateItem(pretender, ++place));
            }

            List<PretenderForClanReward> others = pretenders.Where(item => !item.CanGiveReward()).ToList();
            // The divider goes in only when both groups have rows, so a list of only ready or only
            // other pretenders has none.
            if (items.Count > 0 && others.Count > 0)
            {
                items.Add(DistributeClanRewardDialogCarouselItemData.CreateDivider());
            }
            foreach (PretenderForClanReward pretender in others)
            {
                items.Add(CreateItem(pretender, ++place));
            }

            _carousel.Init(items);
        }

        private DistributeClanRewardDialogCarouselItemData CreateItem(PretenderForClanReward pretender, int place)
        {
            var item = DistributeClanRewardDialogCarouselItemData.CreateForCharacter(pretender, _rewardElement);
            item.SetPretenderPlace(place);
            return item;
        }

        private void OnRewardGivenOut()
        {
            // The handler checks this element itself, so a give-out that leaves it without an
            // owner keeps the dialog open.
            if (_rewardElement.HasOwner())
            {
                Hide();
            }
        }

        private void OnPeriodChanged()
        {
            Hide();
        }

        protected void OnDestroy()
        {
            // These must match the subscriptions in Init; otherwise the manager and dispatcher
            // would keep calling a destroyed dialog.
            Manager.PreviousPeriodRewardGivedOut -= OnRewardGivenOut;
            Manager.PeriodChanged -= OnPeriodChanged;
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= Refresh;
        }
    }
}
