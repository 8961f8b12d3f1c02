/*
 * Shows a shop slot for a chest earned by watching ads. The progress bar tracks watched against
 * required views, and the entity's state chooses the open or watch button, the cooldown timer
 * bonus view and the slot background. PrepareData moves the refresh subscription from the previous
 * entity to the new one, so later entity refreshes redraw this content. The watch handler opens an
 * info dialog for the good. The other button handler plays an ad video for the good's placement,
 * unless server-side video watching is stopped, in which case it shows a message.
 */
using System;
using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Chests;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ShopGoodAdsChestContent : ShopGoodContent<AdsChestGoodEntity>
    {
        [SerializeField]
        ValueProgressBar _progress;
        [SerializeField]
        Image _iconChest;
        [SerializeField]
        RectTransform _openButton;
        [SerializeField]
        RectTransform _watchButton;
        [SerializeField]
        Color _timerColor;
        [SerializeField]
        RectTransform _newIcon;

        AdsChestGoodEntity _good;
        Chest _chest;
        ShopGoodBonusViewUpdater _bonusViewUpdater;

        void Awake()
        {
            // The updater is added at runtime so RefreshContent can feed it cooldown states.
            _bonusViewUpdater = gameObject.AddComponent<ShopGoodBonusViewUpdater>();
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.AdsChest;
        }

        public override void RefreshContent()
        {
            if (_chest != null)
            {
                _iconChest.sprite = _chest.GetIcon();
                _iconChest.SetNativeSize();
            }

            _newIcon.gameObject.SetActive(_good.IsNewGood());
            _progress.SetProgress(_good.MaxWatchCount, _good.WatchedCount);

            var state = _good.State;
            _openButton.gameObject.SetActive(state == AdsChestGoodEntity.AdsChestState.CanClaimChest);
            // The watch button shows in every state except CanClaimChest, including cooldown and
            // not available.
            _watchButton.gameObject.SetActive(!(state == AdsChestGoodEntity.AdsChestState.CanClaimChest));

            // For any state other than cooldown the states passed here are null.
            _bonusViewUpdater.Init(CreateBonusViewStates(), OnRefreshView);
        }

        IEnumerable<IShopGoodBonusViewState> CreateBonusViewStates()
        {
            // Only a cooldown produces a bonus view state; RefreshBonusView hides the view in the
            // same cases.
            if(_good.State!=AdsChestGoodEntity.AdsChestState.UnderCooldown)
                return null;

            var states = new List<IShopGoodBonusViewState>();

            // The lambda reads the remaining cooldown live each time, while the last argument is
            // the value at the moment of creation.
            states.Add(StateLeftTime.CreateForAdsChest(() => _good.CooldownLeftTime, _timerColor, _timerColor, _good.CooldownLeftTime));

            return states;
        }

        public override string GetLocalizedName()
        {
            return Localization.Get(_good.Chest.Name);
        }

        public override string GetLocalizedLongDescription()
        {
            return string.Empty;
        }

        protected override void PrepareData(AdsChestGoodEntity shopGood)
        {
            // Unsubscribing the previous good first means one slot is refreshed by just the good
            // it currently shows.
            if (_good != null)
                _good.OnRefresh -= RefreshContent;
            _good = shopGood;
            _good.OnRefresh += RefreshContent;
            _chest = shopGood.Chest;
            // PrepareData runs only when the good's id changes; the base Refresh then calls
            // RefreshContent and OnRefreshView as well.
            OnRefreshView();
        }

        public void OnButtonClick()
        {
            if (!Main.Instance.Session.ServerStop.CanWatchVideo())
            {
                Main.Instance.GuiManager.ShowMessage(Main.Instance.Session.ServerStop.GetStopWatchingVideoDescription());
                return;
            }

            Ad.AdPiligrimIronSourceVideoManager.Instance.Show(_good.GetPlacementId());
        }

        private void OnDestroy()
        {
            _good.OnRefresh -= RefreshContent;
        }


        public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
        {
            switch (_good.State)
            {
                case AdsChestGoodEntity.AdsChestState.UnderCooldown:
                    return ShopGoodCommon.BackgroundStateView.DisabledChest;
                case AdsChestGoodEntity.AdsChestState.CanWatch:
                case AdsChestGoodEntity.AdsChestState.CanClaimChest:
                    // Watchable and claimable chests get the Bonus background on both paths; the
                    // flag only decides whether it is returned here or after the switch.
                    if (!_good.WaitingForNotification)
                        return ShopGoodCommon.BackgroundStateView.Bonus;
                    break;
                case AdsChestGoodEntity.AdsChestState.NotAvailable:
                    return ShopGoodCommon.BackgroundStateView.DisabledChest;
                default:
                    // Any state outside the four listed throws.
                    throw new ArgumentOutOfRangeException();
            }

            return ShopGoodCommon.BackgroundStateView.Bonus;
        }

        public override void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
        {
            if(_good.State!=AdsChestGoodEntity.AdsChestState.UnderCooldown)
                bonusViewController.Hide();
            else
                _bonusViewUpdater.RefreshView(bonusViewController);
        }

        public void OnOpenChestClicked()
        {
            _good.OpenChest();
        }

        public void OnWatchVideoClicked()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<AdsChestContentInfoDialog>();
            dialog.Init(_good);
        }
    }
}
