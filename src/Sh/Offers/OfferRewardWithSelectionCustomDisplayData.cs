using System;
using Sh.Settings;

namespace Sh.Offers
{
    /// <summary>
    /// Display data of an offer whose reward the player chooses: the prefab of its page content and
    /// the event that tells the content the chosen reward changed.
    /// </summary>
    public class OfferRewardWithSelectionCustomDisplayData : IOfferCustomDisplayData
    {
        private readonly string _prefabPath;

        public event Action<Reward> RewardSelectionChanged;

        public OfferRewardWithSelectionCustomDisplayData(string prefabPath)
        {
            _prefabPath = prefabPath;
        }

        public string GetPrefabPath()
        {
            return _prefabPath;
        }

        public void DispatchRewardSelectionChanged(Reward reward)
        {
            if (RewardSelectionChanged != null)
            {
                RewardSelectionChanged(reward);
            }
        }
    }
}
