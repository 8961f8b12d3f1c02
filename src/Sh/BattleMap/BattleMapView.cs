/*
 * Plain data that a map prefab exposes: its camera, two camera settings that get blended by screen
 * aspect, the blend curve, and renderers whose lightmap assignment is restored after loading.
 */
using System;
using UnityEngine;

namespace Sh.BattleMap
{
	public class GlobalMapCameraParameters
	{
		public float Distance;
		public Vector3 CameraLookPos;

		public GlobalMapCameraParameters(float distance, Vector3 cameraLookPos)
		{
			Distance = distance;
			CameraLookPos = cameraLookPos;
		}
	}

	public class BattleMapView : MonoBehaviour
	{
		[Serializable]
		public class CameraSettings
		{
			public Vector3 position;
			public float fov;
		}

		[Serializable]
		public class StaticRenderer
		{
			public Renderer renderer;
			public int lightmapIndex;
			/// <summary>
			/// Defaults to scale (1,1) and offset (0,0). It is copied unchanged into
			/// Renderer.lightmapScaleOffset, so an untouched entry samples the whole lightmap.
			/// </summary>
			public Vector4 lightmapOffsets = new Vector4(1f, 1f, 0f, 0f);
		}

		public UnityEngine.Camera mainCamera;
		public CameraSettings minAspectSettings;
		public CameraSettings maxAspectSettings;
		public AnimationCurve interpolationCurve;
		public StaticRenderer[] renderers;
	}
}
