/*
 * Tracks one timed upgrade by its server start time, with -1 meaning idle, and hands grade data
 * and completion to an IUpgradeDataProvider. StartUpgrade records the start time, and elapsed and
 * remaining times are derived from GameTime.ServerTime. FinishUpgrade and InstantUpgrade reset the
 * time, apply the next grade through the provider and raise OnUpgradeComplete. Nothing here
 * finishes an upgrade automatically: callers check IsUpgradeComplete and then call FinishUpgrade.
 */
using UnityEngine;
using System;

namespace Sh.Defence
{
    public class UpgradeState : IUpgradeState
    {
        private readonly IUpgradeDataProvider _dataProvider;

        /// <summary>
        /// -1 means idle. IsUpgrading tests for a value above zero, so a start time of 0 also reads
        /// as idle.
        /// </summary>
        private int _startUpgradeTime = -1;

        public UpgradeState(IUpgradeDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public event VoidDelegate OnUpgradeComplete;

        public event VoidDelegate OnUpgradeStart;

        public bool IsUpgrading()
        {
            return _startUpgradeTime > 0;
        }

        public bool IsUpgradeComplete()
        {
            if (IsUpgrading() == false)
            {
                Sh.Utils.Log.Logger.Error("IsUpgradeComplete not upgrading");
                return false;
            }

            return GetCompletedUpgradeTime() >= GetFullUpgradeTime();
        }

        public int GetCompletedUpgradeTime()
        {
            // Clamped to zero when server time is before the start time. For example, a start of
            // 1000 and a current time of 1090 give 90.
            return Math.Max(0, GameTime.ServerTime - _startUpgradeTime);
        }

        public int GetStartUpgradeTime()
        {
            return _startUpgradeTime;
        }

        /// <summary>
        /// Not clamped: with a full time of 60 and 90 seconds elapsed, the result is -30.
        /// </summary>
        public int GetLeftUpdateTime()
        {
            return GetFullUpgradeTime() - GetCompletedUpgradeTime();
        }

        public int GetFullUpgradeTime()
        {
            return _dataProvider.GetFullUpgradeTime();
        }

        public void FinishUpgrade()
        {
            if (_dataProvider.HasUpgrade() == false)
            {
                Sh.Utils.Log.Logger.Error("FinishUpgrade : no next upgrade");
                return;
            }

            if (IsUpgrading() == false)
            {
                Sh.Utils.Log.Logger.Error("FinishUpgrade : is not upgrading");
                return;
            }

            // The time is cleared before the provider applies the grade, so OnUpgradeComplete
            // listeners see an idle state.
            _startUpgradeTime = -1;
            _dataProvider.CompleteUpgrade();

            if (OnUpgradeComplete != null)
            {
                OnUpgradeComplete();
            }
        }

        public void StartUpgrade(int startServerTime)
        {
            if (IsUpgrading() == true)
            {
                Sh.Utils.Log.Logger.Error("StartUpgrade: already under upgrade");
                return;
            }

            _startUpgradeTime = startServerTime;
            if (OnUpgradeStart != null)
            {
                OnUpgradeStart();
            }
        }

        /// <summary>
        /// Skips the timer entirely; it is refused while a timed upgrade is running or when there
        /// is no next grade.
        /// </summary>
        public void InstantUpgrade()
        {
            if (_dataProvider.HasUpgrade() == false)
            {
                Sh.Utils.Log.Logger.Error("InstantUpgrade: no next upgrade");
                return;
            }

            if (IsUpgrading())
            {
                Sh.Utils.Log.Logger.Error("InstantUpgrade: already under upgrade");
                return;
            }

            _dataProvider.CompleteUpgrade();
            _startUpgradeTime = -1;

            if (OnUpgradeComplete != null)
            {
                OnUpgradeComplete();
            }
        }

        public interface IUpgradeDataProvider
        {
            bool HasUpgrade();

            int GetFullUpgradeTime();

            void CompleteUpgrade();
        }
    }
}
