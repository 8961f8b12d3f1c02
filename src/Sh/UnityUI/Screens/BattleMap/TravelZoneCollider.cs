/*
 * Turns pointer input on a map zone into a click event. Press, release and drag are forwarded to
 * the map touch handler found under the root transform in Awake. A click that ends a drag is
 * ignored, so panning the map does not also select the zone.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Sh.ClientCore.Scripts.UnityUI.Screens.BattleMap;

namespace Sh.UnityUI.Screens.BattleMap
{
public class TravelZoneCollider : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public UnityEvent onClick;

	public Vector3 uiAnchorOffset;

	private GlobalMapTouchHandler _toucher;

	private void Awake()
	{
	    this._toucher = this.transform.root.GetComponentInChildren<GlobalMapTouchHandler>();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.dragging)
		{
			return;
		}
		this.OnClick();
	}

	private void OnClick()
	{
		if (this.onClick != null)
		{
			this.onClick.Invoke();
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		this._toucher.OnDrag(eventData);
	}

	public void OnPointerDown(PointerEventData eventData)
    {
        this._toucher.OnPointerDown(eventData);
    }

	public void OnPointerUp(PointerEventData eventData)
	{
        this._toucher.OnPointerUp(eventData);
	}
}
}
