using System;
using Sh.Ad;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Festivals
{
    /// <summary>
    /// The festival's ad settings: the placement that replaces the usual one, the reward one
    /// watch brings and the cooldown between watches.
    /// </summary>
    public class AdFestivalSettings
    {
        public AdFestivalSettings(ShowAdsFestivalContent content)
        {
            ReplaceId = content.AdsPlacement;
            RewardType = content.RewardType;
            RewardValue = content.RewardValue;
            Cooldown = content.Cooldown;
        }

        public string ReplaceId { get; private set; }

        public ResourceType RewardType { get; private set; }

        public int RewardValue { get; private set; }

        public int Cooldown { get; private set; }
    }

    /// <summary>
    /// Watching a festival's rewarded ad: shown when the ad is available and the cooldown has run
    /// out; locked from the start of a watch until the server's reward or the cancel arrives.
    /// </summary>
    public class FestivalAdController
    {
        private AdFestivalSettings _settings;
        private int _nextWatchTime;
        private int _lastTimeToCanWatch;

        public event Action OnChanged;

        public string ReplaceId
        {
            get { return _settings.ReplaceId; }
        }

        public ResourceType RewardType
        {
            get { return _settings.RewardType; }
        }

        public int RewardValue
        {
            get { return _settings.RewardValue; }
        }

        public bool AdsEnabled
        {
            get { return AdBrirolorIronSourceVideoManager.Instance.IsAvailable(ReplaceId); }
        }

        public bool IsLocked { get; private set; }

        public int TimeToCanWatch
        {
            get { return Math.Max(0, _nextWatchTime - GameTime.ServerTime); }
        }

        public bool CanShow
        {
            get { return TimeToCanWatch <= 0; }
        }

        public void InitSettings(AdFestivalSettings settings)
        {
            _settings = settings;
        }

        public void SetState(FestivalContentState state)
        {
            _nextWatchTime = state.GetExtension(FestivalAdsState.Ext).AdsEntry.NextWatchTime;
            IsLocked = false;
            Changed();
        }

        public void StartWatch()
        {
            IsLocked = true;
            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled += OnCanceled;
            AdBrirolorIronSourceVideoManager.Instance.Show(ReplaceId);
            Changed();
        }

        /// <summary>
        /// The server granted the watch's reward: the cooldown starts now.
        /// </summary>
        public void ProcessWatchedReward()
        {
            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled -= OnCanceled;
            _nextWatchTime = GameTime.ServerTime + _settings.Cooldown;
            IsLocked = false;
            Changed();
        }

        /// <summary>
        /// Tells the listeners once when the cooldown runs out.
        /// </summary>
        public void UpdateGameTime()
        {
            int timeToCanWatch = TimeToCanWatch;
            if (_lastTimeToCanWatch > 0 && timeToCanWatch == 0)
            {
                Changed();
            }
            _lastTimeToCanWatch = timeToCanWatch;
        }

        private void OnCanceled()
        {
            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled -= OnCanceled;
            IsLocked = false;
            Changed();
        }

        private void Changed()
        {
            if (OnChanged != null)
            {
                OnChanged();
            }
        }
    }
}
