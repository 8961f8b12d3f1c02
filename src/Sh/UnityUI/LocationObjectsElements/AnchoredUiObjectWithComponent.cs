/*
 * Pairs a UI component with the AnchoredUiObject on the same GameObject, adding one if absent; the
 * GameObject must have a RectTransform or construction throws.
 */
using System;
using Sh.Rooms;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class AnchoredUiObjectWithComponent<T> where T : MonoBehaviour
	{
		private T _component;
		private AnchoredUiObject _anchoredUiObject;

		public AnchoredUiObjectWithComponent(T component)
		{
			_component = component;
			_anchoredUiObject = GetOrCreateAnchoredUiObject(_component.gameObject);
		}

		private static AnchoredUiObject GetOrCreateAnchoredUiObject(GameObject go)
		{
			if (go.GetComponent<RectTransform>() == null)
			{
				throw new Exception("GameObject without RectTransform can't be AnchoredUiObject");
			}

			// The check uses UnityEngine.Object's == operator, so a destroyed-but-not-null component
			// counts as missing.
			AnchoredUiObject existing = go.GetComponent<AnchoredUiObject>();
			return existing != null ? existing : go.AddComponent<AnchoredUiObject>();
		}

		public T GetComponent()
		{
			return _component;
		}

		public AnchoredUiObject GetAnchoredUiObject()
		{
			return _anchoredUiObject;
		}

		public void FitInRoom(Canvas canvas, RoomBase room)
		{
			// Anchors to the room's transform, offset by half the room size to its center and 0.01
			// forward on z, with the room size as fixed size; e.g. 4 by 3 gives offset (2, 1.5).
			Vector3 size = (Vector3) room.GetSizeInMeters();
			_anchoredUiObject.Init(
				room.transform,
				canvas,
				size / 2f + new Vector3(0f, 0f, -0.01f),
				(Vector2) size);
		}

		/// <summary>
		/// Destroys the whole GameObject, taking the AnchoredUiObject with it; clearing references
		/// makes a second call do nothing.
		/// </summary>
		public void Destroy()
		{
			if (_component != null)
			{
				UnityEngine.Object.Destroy(_component.gameObject);
				_component = null;
				_anchoredUiObject = null;
			}
		}
	}
}
