/*
 * A camera rig that renders trophy models into textures for the UI, with an optional second camera
 * for a glow pass. Models are parented to placement anchors that are looked up by id, and each
 * anchor can have a rotator that is turned on or off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Trophy
{
	public class TrophyUICamera : MonoBehaviour
	{
		[SerializeField] private Camera _camera;
		[SerializeField] private Camera _glowCamera;
		[SerializeField] private List<PlacementObject> _placements;

		public void Destroy()
		{
			// The texture is detached before the object is destroyed, so the owner can destroy the
			// texture on its own side.
			_camera.targetTexture = null;
			Destroy(gameObject);
		}

		public void SetRenderTex(RenderTexture texture)
		{
			_camera.targetTexture = texture;
		}

		public void SetGlowRenderTex(RenderTexture texture)
		{
			_glowCamera.gameObject.SetActive(true);
			_glowCamera.targetTexture = texture;
		}

		public void DockRenderObjectInCenter(GameObject obj, bool isActiveRotation = true)
		{
			// Placement id 1 is the centre anchor.
			DockRenderObject(obj, 1, isActiveRotation);
		}

		public void DockRenderObject(GameObject obj, int placementId, bool isActiveRotation = true)
		{
			// First throws if no placement has this id, so every id passed in must be set in the
			// prefab's list.
			PlacementObject placement = _placements.First(p => p.Id == placementId);
			// The local transform is reset so the model sits exactly on the anchor, whatever
			// transform it had before.
			obj.transform.parent = placement.Transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			if (placement.Rotater != null)
			{
				placement.Rotater.SetActive(isActiveRotation);
			}
		}

		[Serializable]
		private struct PlacementObject
		{
			public int Id;
			public Transform Transform;
			public TrophyPedestalGyroscopeRotater Rotater;
		}
	}
}
