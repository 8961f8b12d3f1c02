using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Spine.Unity;
using UnityEngine;

namespace Sh.Animations
{
    /// <summary>
    /// Skeleton assets and names for the units' Spine animations. Loaded skeleton assets are
    /// cached by name until ClearCacheLight.
    /// </summary>
    public static class AnimationUtils
    {
        /// <summary>
        /// The humanoid skeleton that battle units name when they are people rather than creatures.
        /// </summary>
        private const string HumanSkeleton = "man";
        private const string SkeletonsPath = "Skeletons/";

        private static readonly Dictionary<string, SkeletonDataAsset> Skeletons = new Dictionary<string, SkeletonDataAsset>();

        public static SkeletonDataAsset GetSkeleton(string skeletonName)
        {
            SkeletonDataAsset result;
            if (!Skeletons.TryGetValue(skeletonName, out result))
            {
                result = UnityEngine.Resources.Load<SkeletonDataAsset>(SkeletonsPath + skeletonName);
                Skeletons[skeletonName] = result;
            }
            return result;
        }

        public static void ClearCacheLight()
        {
            Skeletons.Clear();
        }

        public static string GetSkeletonModelName(Sex sex, bool isChild = false)
        {
            if (isChild)
            {
                return "child";
            }
            return sex == Sex.FEMALE ? "woman" : HumanSkeleton;
        }

        /// <summary>
        /// A person in battle gets the model of its sex; a creature keeps its own skeleton.
        /// </summary>
        public static string GetBattleCreatureSkeletonName(string skeleton, Sex sex)
        {
            return skeleton == HumanSkeleton ? GetSkeletonModelName(sex) : skeleton;
        }

        /// <summary>
        /// The requested skins that the skeleton has, set by set.
        /// </summary>
        public static IList<string> GetSkinsToShow(ICollection<string> skins, Dictionary<string, List<string>> skinSets)
        {
            if (skinSets == null)
            {
                return new List<string>();
            }
            return skinSets.Values.SelectMany(set => set).Where(skins.Contains).ToList();
        }
    }
}
