/*
 * Holds unit action sprites assigned in the inspector and hands them out through getters; random
 * event icons are picked by name.
 */
using UnityEngine;

namespace Sh.UI
{
    public class UnitActionIcons : MonoBehaviour
    {
        /// <summary>
        /// The headers only group these fields in the inspector.
        /// </summary>
        [SerializeField]
        [Header("Common")]
        private Sprite babyBirth;

        [SerializeField]
        private Sprite childGrowUp;

        [SerializeField]
        private Sprite skillAvailable;

        [SerializeField]
        [Header("Random events")]
        private Sprite randomEventFire;

        [SerializeField]
        private Sprite randomEventBane;

        [SerializeField]
        private Sprite randomEventFog;

        public Sprite GetBabyBirthIcon()
        {
            return babyBirth;
        }

        public Sprite GetChildGrowUpIcon()
        {
            return childGrowUp;
        }

        public Sprite GetSkillAvailableIcon()
        {
            return skillAvailable;
        }

        public Sprite GetRandomEventIcon(string name)
        {
            // Matching is exact and case-sensitive. Any other name, including null, falls back to
            // the fire sprite; "Fire" and "storm" both return it.
            switch (name)
            {
                case "fire":
                    return randomEventFire;
                case "bane":
                    return randomEventBane;
                case "fog":
                    return randomEventFog;
                default:
                    return randomEventFire;
            }
        }
    }
}
