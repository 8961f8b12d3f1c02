// Stand-in for the Spine runtime's Unity part (not the real product): the asset that holds a
// skeleton's exported JSON and gives its SkeletonData.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public TextAsset skeletonJSON;
		public float scale = 0.01f;
		private SkeletonData _skeletonData;

		/// <summary>
		/// Read once from skeletonJSON; a blank asset (no JSON, as loaded here without art) gives
		/// a skeleton with no bones, slots, skins or animations.
		/// </summary>
		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (_skeletonData == null)
			{
				_skeletonData = skeletonJSON == null || string.IsNullOrEmpty(skeletonJSON.text)
					? new SkeletonData()
					: SkeletonJson.ReadSkeletonData(skeletonJSON.text, scale);
			}
			return _skeletonData;
		}
	}
}
