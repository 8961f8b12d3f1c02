using System.Linq;
using Sh.Clans.ClanResource;
using Sh.UnityUI.Dialogs.Chests;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// The rewards the clan earned in the last period, each with its owner once handed out; a
    /// reward's info dialog offers its distribution.
    /// </summary>
    public class ClanRewardsDialog : BaseDialog
    {
        [SerializeField]
        private ClanRewardDialogCarousel _carousel;

        [SerializeField]
        private OpenChestRewardSlot _openChestSlotPrefab;

        private static IClanResourceManager Manager => Main.Instance.Session.ClanManager.GetClanResourceManager();

        public void Init()
        {
            _carousel.SetHolderPrefab(_openChestSlotPrefab);
            Refresh();

            Manager.PreviousPeriodRewardGivedOut += Refresh;
            Manager.PeriodChanged += Refresh;
        }

        private void Refresh()
        {
            _carousel.Init(Manager.GetPreviousPeriodRewardElements()
                .Select(element => new ClanRewardDialogCarouselItemInfo(element))
                .ToList());
        }

        protected void OnDestroy()
        {
            Manager.PreviousPeriodRewardGivedOut -= Refresh;
            Manager.PeriodChanged -= Refresh;
        }
    }
}
