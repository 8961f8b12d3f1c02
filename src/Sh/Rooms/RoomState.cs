/*
 * Tracks a room's creation time and active flag, read from a RoomEntry, and shows or removes a
 * colored selection frame over the room. Select builds the frame once, on the editor canvas when
 * the location editor is active and otherwise on the location canvas. Disabling the component
 * removes the frame.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms
{
	public class RoomState : MonoBehaviour, IRoomStateHolder
	{
		public int CreationTime { get; set; }
		public bool IsActive { get; private set; }
		public bool OriginalIsUnderConstruction { get; set; }

		private AnchoredUiObjectWithComponent<SelectedRoomGraphicsHolder> _selectedFrame;

		private void Awake()
		{
			IsActive = true;
		}

		public void Load(RoomEntry roomEntry)
		{
			CreationTime = roomEntry.CreateTime;
			// A deactivation time of zero or below counts as still active.
			IsActive = roomEntry.DeactivationTime <= 0;
		}

		public void Save(RoomEntry builder)
		{
		}

		public void InitWithRoomProto(Room roomProto)
		{
		}

		public void Select()
		{
			Select(ColorUtils.Selection);
		}

		public void Select(Color color)
		{
			// While a frame exists, further Select calls do nothing, so a new color is ignored
			// until Deselect runs.
			if (_selectedFrame == null)
			{
				Canvas parentCanvas = UIUtils.LocationUICanvas;
				if (Game.Instance.Location.Editor.IsActive)
				{
					parentCanvas = UIUtils.LocationEditorUICanvas;
				}
				_selectedFrame = Main.Instance.GuiFactory.CreateAnchoredUiObject<SelectedRoomGraphicsHolder>();
				_selectedFrame.GetAnchoredUiObject().MustShowInTutorialView = true;
				_selectedFrame.FitInRoom(parentCanvas, GetComponent<RoomBase>());
				_selectedFrame.GetComponent().SetColor(color);
			}
		}

		public void Deselect()
		{
			if (_selectedFrame != null)
			{
				_selectedFrame.Destroy();
				_selectedFrame = null;
			}
		}

		private void OnDisable()
		{
			Deselect();
		}
	}
}
