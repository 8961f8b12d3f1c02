/*
 * Keeps a UI element pinned over a world-space anchor Transform. Init parents it to a canvas,
 * ranks it among sibling anchored objects by SortOrder and places it; LateUpdate then repositions
 * it each frame and destroys it once the anchor is gone. With dynamic size it is projected onto
 * the plane z = -1 along the line to the camera and scaled by zoom, and an optional
 * IVisibleAnchorUIContent is shown or hidden from the camera position. The tutorial hooks move it
 * between the location and tutorial canvases unless MustShowInTutorialView is set.
 */
using System;
using Sh.Rooms;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UI;
using Sh.Utils.Log;
using Scripts.UnityUI.LocationObjectsElements;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
	[RequireComponent(typeof(RectTransform))]
	public class AnchoredUiObject : MonoBehaviour
	{
		/// <summary>
		/// Later values stay above earlier ones among siblings, so ROOM_PLACEHOLDER sits lowest and
		/// UNIT_BUBBLE highest.
		/// </summary>
		public enum SortOrder
		{
			ROOM_PLACEHOLDER,
			DEFAULT,
			FACTORY_PROGRESS_BAR,
			UNIT_BUBBLE
		}

		private Single _minZForVisible;
		private Vector2 _horizontalBorder = Vector2.zero;
		private Vector2 _verticalBorder = Vector2.zero;

		private IVisibleAnchorUIContent _visibleContent;

		private SortOrder _sortOrder = SortOrder.DEFAULT;

		private Single _forcedVisibilityTime = Single.MinValue;

		public Transform Anchor { get; private set; }

		public Vector3 Adjust { get; private set; }

		public Boolean IsDynamicSize { get; set; }

		public RectTransform RectTransform => transform as RectTransform;

		public virtual Boolean MustShowInTutorialView { get; set; }

		public void Init(Transform anchor)
		{
			Init(anchor, null, null);
		}

		public void Init(Transform anchor, Vector3 adjust)
		{
			Init(anchor, adjust, null);
		}

		public void Init(Transform anchor, Vector3? adjust, Vector2? size)
		{
			Init(anchor, UIUtils.LocationUICanvas, adjust, size);
		}

		public void Init(Transform anchor, Canvas parent, Vector3? adjust, Vector2? size)
		{
			// Set first because SetAnchor below calls UpdatePosition, which branches on it;
			// passing no size means camera-relative placement.
			IsDynamicSize = !size.HasValue;
			SetParent(MustShowInTutorialView || !ScheduledTutorialEntity.IsHideAnchoredUiObjectsNeeded() ? parent : UIUtils.TutorialLocationUICanvas);
			SetAnchor(anchor);
			if (adjust.HasValue)
			{
				SetAdjust(adjust.Value);
			}

			if (size.HasValue)
			{
				SetSize(size.Value);
			}

			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}

		private void SetParent(Canvas parent)
		{
			transform.SetParent(parent.transform, false);
			transform.localScale = UIUtils.UiToWorldScale;

			UpdateSiblingIndex();
		}

		/// <summary>
		/// Scans active siblings from the top of the draw order down; if higher-ranked ones lie
		/// above, it moves this object just above the first lower-or-equal one, or to index 0 if
		/// none. Example: siblings A(DEFAULT), B(UNIT_BUBBLE), this(DEFAULT): B sets needToMove, A
		/// ends the scan, and this moves to index 1, between A and B.
		/// </summary>
		private void UpdateSiblingIndex()
		{
			Transform parentTransform = transform.parent;
			if (parentTransform == null)
			{
				return;
			}

			Int32 childCount = parentTransform.childCount;
			Boolean needToMove = false;
			for (Int32 i = childCount - 1; i >= 0; i--)
			{
				GameObject child = parentTransform.GetChild(i).gameObject;
				if (child == gameObject || !child.activeSelf)
				{
					continue;
				}

				AnchoredUiObject anchoredObj = child.GetComponent<AnchoredUiObject>();

				if (anchoredObj._sortOrder > _sortOrder)
				{
					needToMove = true;
				}
				else
				{
					if (needToMove)
					{
						this.gameObject.transform.SetSiblingIndex(i + 1);
						needToMove = false;
					}

					break;
				}
			}

			if (needToMove)
			{
				this.gameObject.transform.SetSiblingIndex(0);
			}
		}

		private void SetAnchor(Transform anchor)
		{
			if (anchor == null)
			{
				throw new Exception("Anchor can't be null!");
			}

			Anchor = anchor;
			UpdatePosition();
		}

		public void SetAdjust(Vector3 adjust)
		{
			Adjust = adjust;
			UpdatePosition();
		}

		public void SetSize(Vector2 size)
		{
			// Divided by the scale set in SetParent so the world size equals size; e.g. 2 world
			// units at scale 0.01 gives 200.
			RectTransform.sizeDelta = new Vector2(size.x / UIUtils.UiToWorldScale.x,
				size.y / UIUtils.UiToWorldScale.y);
		}

		private void UpdatePosition()
		{
			if (Anchor == null)
			{
				Logger.Warning("Anchor is null!");
				return;
			}

			if (IsDynamicSize)
			{
				var cam = Game.Instance != null ? Game.Instance.MainCamera : Camera.main;
				var nav = Game.Instance != null ? Game.Instance.CameraNavigator : null;
				Vector3 camPos = cam.transform.position;
				var anchorPoint = Anchor.transform.position + Adjust;
				Single z = -1.0f;
				// Fraction of the anchor-to-camera segment at which z reaches -1, keeping the
				// element on the same view ray. Example: anchor z 0 and camera z -11 give 1/11,
				// and the lerp lands at z -1.
				Single distanceFactor = (z - anchorPoint.z) / (camPos.z - anchorPoint.z);
				
				// Runs before the new position is assigned, so the border checks use the previous
				// frame's position.
				ManageVisibleRules(camPos);
				transform.position = Vector3.Lerp(anchorPoint, camPos, distanceFactor);
				
				Single zoom = nav == null ? 1.0f : nav.CurrentZoomInFactor();
				
				Single maxScaleForTutorial = 1.2f;
				if (zoom > 1.0f)
				{
					// Zoom past 1 cuts the cap fast: zoom 1.1 gives 1.2 - 0.6 = 0.6, and zoom 1.17
					// or more gives 0.2.
					maxScaleForTutorial -= Mathf.Clamp01((zoom - 1.0f) * 6.0f);
				}

				// Mathf.Lerp clamps zoom to 0..1; zoom 0.5 gives 1.2 * 0.665 = 0.798 times the
				// canvas scale.
				transform.localScale = UIUtils.UiToWorldScale * maxScaleForTutorial * Mathf.Lerp(1.0f, 0.33f, zoom);
			}
			else
			{
				transform.position = Anchor.transform.position + Adjust;
				transform.localScale = UIUtils.UiToWorldScale;
			}
		}

		private void ManageVisibleRules(Vector3 cameraPosition)
		{
			if (_visibleContent == null)
			{
				return;
			}

			if (Time.time < _forcedVisibilityTime)
			{
				_visibleContent.SetVisible(true);
				return;
			}
			
			// Borders are offsets from this object's position and a zero vector turns the check
			// off; e.g. horizontal (-5, 5) at x 10 keeps it visible for camera x 5 to 15.
			Boolean isVisible = cameraPosition.z > _minZForVisible;
			if (_horizontalBorder != Vector2.zero)
			{
				isVisible = isVisible && cameraPosition.x >= transform.position.x + _horizontalBorder.x &&
				            cameraPosition.x <= transform.position.x + _horizontalBorder.y;
			}

			if (_verticalBorder != Vector2.zero)
			{
				isVisible = isVisible && cameraPosition.y >= transform.position.y + _verticalBorder.x &&
				            cameraPosition.y <= transform.position.y + _verticalBorder.y;
			}

			_visibleContent.SetVisible(isVisible);
		}

		public void SetVisibleContent(IVisibleAnchorUIContent content, Single minZForVisible,
			Vector2 horizontalBorder, Vector2 verticalBorder)
		{
			_minZForVisible = minZForVisible;
			_visibleContent = content;
			_horizontalBorder = horizontalBorder;
			_verticalBorder = verticalBorder;
		}

		private void LateUpdate()
		{
			// Unity's null check is also true for a destroyed anchor, so the element removes
			// itself along with its anchor.
			if (Anchor == null)
			{
				Destroy(gameObject);
				return;
			}

			UpdatePosition();
		}

		public void SetSortOrder(SortOrder value)
		{
			// Only stored; sibling order is recomputed at the next SetParent, which runs in Init
			// and the tutorial hooks.
			_sortOrder = value;
		}

		public void OnHideInTutorial()
		{
			if (MustShowInTutorialView)
			{
				return;
			}

			SetParent(UIUtils.TutorialLocationUICanvas);
		}

		public void OnShowAfterTutorial()
		{
			if (MustShowInTutorialView)
			{
				return;
			}

			SetParent(UIUtils.LocationUICanvas);
		}

		public void BeAlwaysVisibleForSeconds(Single secondsToBeVisible)
		{
			_forcedVisibilityTime = Time.time + secondsToBeVisible;
		}
	}
}
