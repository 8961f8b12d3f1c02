using System.Collections.Generic;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// An obstacle being removed: counts down its removal time; once it has run out the removal is
    /// reported, the rewards the server sent are given and the obstacle goes.
    /// </summary>
    public class RemoveStateHolder : MonoBehaviour
    {
        private int _startTime;
        private int _removeTime;
        private bool _completed;
        private IList<Reward> _rewards;

        public void Init(int startTime, int removeTime)
        {
            _startTime = startTime;
            _removeTime = removeTime;
        }

        public int SecondsLeft
        {
            get { return _completed ? 0 : Mathf.Max(0, _startTime + _removeTime - GameTime.ServerTime); }
        }

        public bool IsReadyToRemove()
        {
            return SecondsLeft <= 0;
        }

        public void SetRewards(IList<Reward> rewards)
        {
            _rewards = rewards;
        }

        /// <summary>
        /// Finishes at once, after the player paid for it.
        /// </summary>
        public void Force()
        {
            _completed = true;
            Complete(false);
        }

        private void Update()
        {
            if (!_completed && IsReadyToRemove())
            {
                _completed = true;
                Complete(true);
            }
        }

        private void Complete(bool report)
        {
            if (report)
                RemoveObstacleCommand.CompleteRemoving(gameObject);
            if (_rewards != null)
            {
                RewardsManager.PlayEffects(gameObject, _rewards);
                RewardsManager.Give(_rewards);
            }
            Game.Instance.Location.Obstacles.Remove(gameObject);
        }
    }
}
