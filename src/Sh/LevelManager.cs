/*
 * Works out the player's level from accumulated experience using the level table, and asks the
 * server for level-up rewards one level at a time. Init loads the player's own experience and the
 * last level whose rewards were stored. InitForVisit only sets a level for a visited location,
 * which turns off sounds, owner updates and reward requests. ChangedEvent is locked around each
 * change and called once it is unlocked. When a rewards response arrives, ShowRewardWindow records
 * that level, shows the dialog, grants the rewards and asks for the next level if the player is
 * still ahead.
 */
using System;
using System.Linq;
using Sh.Audio;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;

namespace Sh
{
    public class LevelManager
    {
        public readonly LockableVoidEvent ChangedEvent = new LockableVoidEvent();

        private int _lastStoredLevel;
        private bool _rewardForLevelComandSent;
        private int _currentExperience;

        private bool _isVisit;
        
        public Settings.Level CurrentLevel { get; private set; }

        /// <summary>
        /// If the level stays the same outside a visit, only the experience sound plays. The first
        /// call, a visit, or reaching a different level goes through SetLevel.
        /// </summary>
        private void SetExperience(int value)
        {
            _currentExperience = value;
            Settings.Level level = GetLevelByExperience();

            if (CurrentLevel != null && level.Level_ == CurrentLevel.Level_ && !_isVisit)
                Main.Instance.Audio.PlaySound(SoundIds.UI_GainExp);
            else
                SetLevel(GetLevelByExperience());
        }

        /// <summary>
        /// Changes after the first assignment, outside visits, are pushed to the location owner and
        /// the session owner and logged as an achieved-level event; the first assignment during
        /// Init is not.
        /// </summary>
        private void SetLevel(Settings.Level value)
        {
            ChangedEvent.Lock();

            if (CurrentLevel != null && !_isVisit)
            {
                Game.Instance.Location.Owner.SetLevel(value.Level_);
                Main.Instance.Session.Owner.SetLevel(value.Level_);

                FacebookManager.LogAchievedLevelEvent(value.Level_);
            }

            CurrentLevel = value;
            TryGetNextLevelRewards();

            ChangedEvent.Unlock();
            ChangedEvent.Call();
        }

        /// <summary>
        /// Only one rewards request is pending at a time, and it asks for the level after the last
        /// stored one. A jump from 3 to 5 first requests 4, then 5 once ShowRewardWindow calls back
        /// in.
        /// </summary>
        private void TryGetNextLevelRewards()
        {
            if (_rewardForLevelComandSent)
                return;

            if (_isVisit)
                return;

            if (_lastStoredLevel == CurrentLevel.Level_)
                return;

            _rewardForLevelComandSent = true;
            ServerInteraction.Commands.LevelCommands.SendGetLevelRewards(_lastStoredLevel + 1, GameTime.ServerTime);
        }

        /// <summary>
        /// Expects levels ordered by rising RequiredExperience. With thresholds 0, 100 and 250,
        /// experience 180 gives the 100 level, 250 gives the 250 level, and 400 gives the last
        /// level. Experience below the first threshold still gives the first level.
        /// </summary>
        private Settings.Level GetLevelByExperience()
        {
            Settings.Level prevLevel = null;

            foreach (Settings.Level current in DataHelper.Levels.GetLevels())
            {
                if (_currentExperience == current.RequiredExperience)
                    return current;

                if (_currentExperience < current.RequiredExperience && prevLevel != null)
                    return prevLevel;

                prevLevel = current;
            }

            return prevLevel;
        }

        public void Init(int experience, int lastStoredLevel)
        {
            ChangedEvent.Lock();

            _isVisit = false;

            // Raised to at least 1, so the first request is never for level 1.
            _lastStoredLevel = Math.Max(lastStoredLevel, 1);
            SetExperience(experience);

            Initialized = true;

            ChangedEvent.Unlock();
            ChangedEvent.Call();
        }

        public void InitForVisit(int currentLevel)
        {
            ChangedEvent.Lock();

            _isVisit = true;

            SetLevel(DataHelper.Levels.GetLevel(currentLevel));
            Initialized = true;

            ChangedEvent.Unlock();
            ChangedEvent.Call();
        }

        public void AddExperience(int experienceReward)
        {
            SetExperience(_currentExperience + experienceReward);
        }

        public bool Initialized { get; private set; }

        public void ShowRewardWindow(ServerInteraction.LevelRewardsResponse rewardsResponse)
        {
            Main.Instance.Audio.PlaySound(SoundIds.UI_GainLevel);
            
            _lastStoredLevel = rewardsResponse.Level;
            _rewardForLevelComandSent = false;

            Main.Instance.GuiManager.CloseActiveDialogs();
            Main.Instance.GuiManager.DialogsQueue.ShowQueuedDialog<LevelUpDialog>(dialog =>
            {
                LevelUpDialog levelUpDialog = dialog as LevelUpDialog;
                if (levelUpDialog == null)
                    return;

                levelUpDialog.Init(_lastStoredLevel, rewardsResponse.RewardsList);
            });

            RewardsManager.GiveWithoutCheck(rewardsResponse.RewardsList);

            TryGetNextLevelRewards();
        }
    }
}
