using UnityEngine;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// Conversions of the settings' plain value messages to the engine's types, and random values
    /// inside the settings' ranges.
    /// </summary>
    public static class SettingsExtensions
    {
        /// <summary>
        /// Channels are 0..255; the colour keeps the message's own alpha.
        /// </summary>
        public static Color ToUnityColor(this IntColor color)
        {
            return new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }

        /// <summary>
        /// Channels are 0..255; alpha (0..1) replaces the message's own.
        /// </summary>
        public static Color ToUnityColor(this IntColor color, float alpha)
        {
            return new Color(color.R / 255f, color.G / 255f, color.B / 255f, alpha);
        }

        public static Vector3 ToUnity(this Pair pair)
        {
            return new Vector3(pair.X, pair.Y);
        }

        /// <summary>
        /// Whether the pack (or a pack it holds or names) can give a premium account.
        /// </summary>
        public static bool HasPremiumContent(this RewardPack pack)
        {
            foreach (var element in pack.ElementsList)
            {
                if (element.HasReward && element.Reward.Type == Reward.Types.Type.PREMIUM_REWARD
                    || element.HasPack && element.Pack.HasPremiumContent()
                    || element.HasPackRef && DataHelper.RewardPacks.GetRewardPack(element.PackRef.PackId) != null
                       && DataHelper.RewardPacks.GetRewardPack(element.PackRef.PackId).RewardPack.HasPremiumContent())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A value from Min to Max, both included.
        /// </summary>
        public static float GenerateRandom(this FloatRange range)
        {
            return Random.Range(range.Min, range.Max);
        }
    }
}
