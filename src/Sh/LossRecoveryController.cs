/*
 * Decides whether a lost battle can be undone by watching a rewarded video, and starts that video.
 * A recovery is available only when the server has allowed it through SetAvailableByServer, the
 * battle data's own check passes and the ad manager has a video ready. Perform spends the server
 * permission and marks the ad as started. When a reward video then opens, the permission is
 * restored and the scene reloads with the ads reason. Loading a location clears the permission and
 * the started state, and a Perform that cannot run raises OnPerformFailed.
 */
using System;

using JetBrains.Annotations;
using Sh.Ad;
using Sh.Battle;
using Sh.Location;
using Sh.ServerInteraction;
using Sh.Session;
using Sh.Utils.Log;

namespace Sh
{
    public class LossRecoveryController : ILossRecoveryController
    {
        public event Action OnPerformFailed;

        /// <summary>
        /// Set by the server, cleared by each Perform and by location load, and restored when the
        /// video opens or when an ad that had started fails.
        /// </summary>
        private bool _isAvailableByServer;
        private bool _isAdsStarted;
        /// <summary>
        /// Set when Show is called. It is cleared by SetWaitingForRewardComplete or a failure, not
        /// by the video opening.
        /// </summary>
        private bool _waitingForReward;

        public LossRecoveryController()
        {
            // These subscriptions are paired with Dispose; skipping Dispose leaves this object
            // subscribed to both singletons.
            Main.Instance.SceneController.OnGameInitComplete += OnLocationLoaded;
            Sh.Ad.AdIronSourceVideoManager.Instance.OnRewardVideoOpened += OnRewardVideoOpened;
        }

        public void Dispose()
        {
            Main.Instance.SceneController.OnGameInitComplete -= OnLocationLoaded;
            Sh.Ad.AdIronSourceVideoManager.Instance.OnRewardVideoOpened -= OnRewardVideoOpened;
        }

        private void OnLocationLoaded()
        {
            _isAvailableByServer = false;
            _isAdsStarted = false;
        }

        private void OnLoadAdFailed()
        {
            // Perform calls this only before marking an ad as started, so in that path the server
            // flag is left as it was.
            if (_isAdsStarted)
            {
                _isAvailableByServer = true;
            }
            _isAdsStarted = false;
            _waitingForReward = false;

            if (OnPerformFailed.IsNotNull())
            {
                OnPerformFailed();
            }
        }

        private static bool IsAvailableByBattle(BattleData data, [CanBeNull] BattleResult result)
        {
            return data.IsRewardedVideoAvailable(result);
        }

        public void SetAvailableByServer()
        {
            _isAvailableByServer = true;
        }

        public bool ShouldReloadAfterUnpause()
        {
            // True from a successful Perform until the reward video opens or a failure resets it.
            return _isAdsStarted;
        }

        public bool IsWaitingForReward()
        {
            return _waitingForReward;
        }

        public void SetWaitingForRewardComplete()
        {
            _waitingForReward = false;
        }

        public bool IsAvailable(BattleData battleData, BattleResult result)
        {
            if (battleData == null)
            {
                Logger.Error("LossRecoveryController.IsAvailable: battleData == null");
                return false;
            }

            // The battle check runs only when the server flag is set, because of the
            // short-circuit.
            if (!_isAvailableByServer || !IsAvailableByBattle(battleData, result))
            {
                return false;
            }
            
            return Sh.Ad.AdIronSourceVideoManager.Instance.IsAvailable();
        }

        public void Perform(BattleData battleData, BattleResult result)
        {
            if (_isAdsStarted)
            {
                Logger.Error("LossRecoveryController.Perform: ad already started");
                return;
            }

            if (!IsAvailable(battleData, result))
            {
                Logger.Error("LossRecoveryController.Perform: IsAvailable == false");
                OnLoadAdFailed();
                return;
            }
            
            // Spending the server flag before Show makes IsAvailable false until it is restored,
            // which blocks a second recovery.
            _isAvailableByServer = false;
            _isAdsStarted = true;

            // Availability is checked again here, and _waitingForReward is set only when Show is
            // actually called.
            if (Sh.Ad.AdIronSourceVideoManager.Instance.IsAvailable())
            {
                _waitingForReward = true;
                Sh.Ad.AdIronSourceVideoManager.Instance.Show(DataHelper.LossRecovery.GetIronSourcePlacementId());
            }
        }

        private void OnRewardVideoOpened()
        {
            // Only a video opened after Perform triggers the reload; other reward videos leave
            // this state untouched. The reload happens when the video opens, not when a reward is
            // granted.
            if (_isAdsStarted)
            {
                _isAdsStarted = false;
                _isAvailableByServer = true;
                Main.Instance.SceneController.Reload(ReloadReason.ReturnFromBattleByAds);
            }
        }
    }
}
