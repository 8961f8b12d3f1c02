/*
 * Shows a not-enough-energy marker over the room while its RoomState is inactive, and resizes the
 * marker when rooms are stacked or unstacked.
 */
using System.Collections.Generic;
using Sh.Rooms.StateListeners;
using Sh.UI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms
{
	public class ConsumerDisplay: MonoBehaviour, IRoomStackListener
	{
		private AnchoredUiObjectWithComponent<RoomNotEnoughEnergyGraphicsHolder> _display;
		private RoomState _state;

		private void Awake()
		{
			_state = gameObject.GetComponent<RoomState>();
		}

		private void Update()
		{
			var shouldShow = !_state.IsActive;
			// Acts only when the wanted visibility differs from whether a marker exists, so a
			// marker is created or destroyed once per change and not every frame.
			if(shouldShow == (_display != null))
				return;

			if(!shouldShow)
			{
				_display.Destroy();
				_display = null;
				return;
			}
			
			_display = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomNotEnoughEnergyGraphicsHolder>();
			_display.FitInRoom(UIUtils.LocationUICanvas, GetComponent<RoomBase>());
		}

		public void OnStack(List<RoomBase> stackedRooms)
		{
			// After stacking the room's size in meters changes, so an existing marker is resized
			// to match.
			if(_display != null)
				_display.GetAnchoredUiObject().SetSize(GetComponent<RoomBase>().GetSizeInMeters());
		}

		public void OnUnstack(RoomBase unstackedRoom, bool isSource)
		{
			if(_display != null)
				_display.GetAnchoredUiObject().SetSize(GetComponent<RoomBase>().GetSizeInMeters());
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
