// Stand-in for the Spine runtime's Unity part (not the real product): the engine-typed helpers on
// skeletons and bones (colour, skin colour, a bone's matrix).
using UnityEngine;

namespace Spine.Unity
{
	public static class SkeletonExtensions
	{
		public static void SetColor(this Skeleton skeleton, Color color)
		{
			skeleton.r = color.r;
			skeleton.g = color.g;
			skeleton.b = color.b;
			skeleton.a = color.a;
		}

		public static Color GetColor(this Skeleton skeleton)
		{
			return new Color(skeleton.r, skeleton.g, skeleton.b, skeleton.a);
		}

		/// <summary>The tint of the character's own skin, held beside the skeleton's colour.</summary>
		public static void SetSkinColor(this Skeleton skeleton, Color color)
		{
			skeleton.skinR = color.r;
			skeleton.skinG = color.g;
			skeleton.skinB = color.b;
			skeleton.skinA = color.a;
		}

		/// <summary>The bone's world transform in the skeleton's space.</summary>
		public static Matrix4x4 GetMatrix4x4(this Bone bone)
		{
			return new Matrix4x4
			{
				m00 = bone.a, m01 = bone.b, m03 = bone.worldX,
				m10 = bone.c, m11 = bone.d, m13 = bone.worldY,
				m22 = 1, m33 = 1
			};
		}
	}
}
