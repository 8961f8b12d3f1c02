using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The prefabs of a chest's content lines, one per reward kind.
    /// </summary>
    public class ChestRewardSlotFactory : MonoBehaviour
    {
        [Serializable]
        public struct RewardTypeToPrefab
        {
            public Reward.Types.Type _type;
            public GameObject _prefab;
        }

        [SerializeField] private RewardTypeToPrefab[] _prefabs;

        /// <summary>
        /// Null when the kind has no prefab; callers skip such rewards.
        /// </summary>
        public GameObject GetPrefab(Reward.Types.Type type)
        {
            if (_prefabs != null)
            {
                foreach (RewardTypeToPrefab prefab in _prefabs)
                {
                    if (prefab._type == type)
                    {
                        return prefab._prefab;
                    }
                }
            }
            return null;
        }
    }
}
