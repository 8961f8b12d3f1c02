// Stand-in for the Spine runtime's Unity part (not the real product): the component that holds a
// skeleton built from its SkeletonDataAsset; it draws nothing.
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		[System.NonSerialized] public Skeleton skeleton;
		[System.NonSerialized] internal bool valid;

		/// <summary>Drawn highlighted (held only: nothing is drawn).</summary>
		public bool Selected { get; set; }

		/// <summary>Drawn see-through (held only: nothing is drawn).</summary>
		public bool Ghosted { get; set; }

		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return skeleton;
			}
		}

		public virtual void Awake()
		{
			Initialize(false);
		}

		/// <summary>Rebuilds the skeleton from the asset.</summary>
		public virtual void Reset()
		{
			Initialize(true);
		}

		/// <summary>Builds the skeleton unless one is already built and overwrite is false.</summary>
		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			valid = false;
			skeleton = null;
			if (skeletonDataAsset == null) return;
			skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
			valid = true;
		}

		/// <summary>Where the mesh would be built; only the bones' world transforms are brought up to date.</summary>
		public virtual void LateUpdate()
		{
			if (!valid) return;
			skeleton.UpdateWorldTransform();
		}
	}
}
