/*
 * Each frame, shows a completed-craft marker over the room while its workshop reports a craft
 * ready to collect, and removes the marker otherwise. The icon is set only when the marker is
 * created; OnDestroy removes any marker still shown.
 */
using Sh.UI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms
{
	public class CompleteCraftDisplay : MonoBehaviour
	{
		private RoomBase _room;
		private WorkshopRoomStateHolder _workshop;
		private AnchoredUiObjectWithComponent<RoomCompleteCraftGraphicsHolder> _display;

		private void Awake()
		{
			_room = GetComponent<RoomBase>();
			_workshop = GetComponent<WorkshopRoomStateHolder>();
		}

		private void Update()
		{
			// A room with no WorkshopRoomStateHolder never shows the marker.
			var show = _workshop != null && _workshop.CanCollectCraft();
			if(!show)
			{
				if(_display != null)
				{
					_display.Destroy();
					_display = null;
				}
			}
			else
			{
				if(_display == null)
				{
					_display = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomCompleteCraftGraphicsHolder>();
					_display.FitInRoom(UIUtils.LocationUICanvas, _room);
					_display.GetComponent().SetIcon(_workshop.ActiveCraftRules.CompleteCraftIcon);
				}
			}
		}

		private void OnDestroy()
		{
			if(_display != null)
			{
				_display.Destroy();
				_display = null;
			}
		}
	}
}
