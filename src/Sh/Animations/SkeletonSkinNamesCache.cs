/*
 * Groups a skeleton's skin names by the second underscore-separated part of each name and caches
 * the grouping per skeleton name in a static dictionary created on first use. The first Skeleton
 * passed for a name decides its entry; later calls return the cached one.
 */
using System.Collections.Generic;
using Sh.Utils.Log;
using Spine;

namespace Sh.Animations {
	public static class SkeletonSkinNamesCache {

		private static Dictionary<string, Dictionary<string, List<string>>> skeletonNamesCache;

		public static Dictionary<string, List<string>> GetSkinSets(string skeletonName, Skeleton skeleton) {
			if (skeletonNamesCache == null) {
				skeletonNamesCache = new Dictionary<string, Dictionary<string, List<string>>>();
			}
			if (!skeletonNamesCache.ContainsKey(skeletonName)) {
				skeletonNamesCache[skeletonName] = CreateSkeletonSkinSets(skeleton);
			}

			return skeletonNamesCache[skeletonName];
		}

		private static Dictionary<string, List<string>> CreateSkeletonSkinSets(Skeleton skeleton) {
			var result = new Dictionary<string, List<string>>();
			foreach (var skin in skeleton.data.skins) {
				var skinName = skin.name;
				if (skinName.Equals("default")) {
					continue;
				}
				// For example "a_hat_2" goes into the list under "hat"; names without an
				// underscore are logged and skipped, and the "default" skin is never grouped.
				var skinNameParts = skinName.Split('_');
				if (skinNameParts.Length >= 2) {
					var skinName2 = skinNameParts[1];
					List<string> skinNames;
					if (!result.ContainsKey(skinName2)) {
						skinNames = new List<string>();
						result[skinName2] = skinNames;
					}
					else {
						skinNames = result[skinName2];
					}
					skinNames.Add(skinName);
				}
				else {
					Logger.Error("skin name doesn't contain essential part " + skinName);
				}
			}
			return result;
		}
	}
}
