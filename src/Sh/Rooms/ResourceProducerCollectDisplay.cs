/*
 * Manages the collect marker over a resource-producing room. The marker shows only while the
 * producer is ready to collect and the room is neither under construction nor in a random event.
 * Its background switches when the overflow flag changes. Listener callbacks update the flags, and
 * UpdateVisible and UpdateOwerflowState push them to the marker. Stacking changes resize the
 * marker and re-read readiness.
 */
using System.Collections.Generic;
using Sh.Rooms.StateListeners;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms
{
	public class ResourceProducerCollectDisplay : MonoBehaviour, IRoomStackListener, IConstructionListener, IRandomEventListener
	{
		private RoomBase _room;
		private IResourceCollector _producer;
		private AnchoredUiObjectWithComponent<ResourceProducerCollectGraphicsHolder> _display;

		/// <summary>
		/// The flags can be set by callbacks before Start creates the marker; Start then applies
		/// them through UpdateVisible.
		/// </summary>
		private bool _readyToCollect;
		private bool _underRandomEvent;
		private bool _underConstruction;
		private bool _storagesOverflow;

		/// <summary>
		/// Small negative z offset added to the marker's adjust; a room size of (4, 2, 1) gives an
		/// adjust of (2, 1, 0.49).
		/// </summary>
		private static readonly Vector3 AdditionalAdjust = new Vector3(0f, 0f, -0.01f);

		private void Start()
		{
			_room = GetComponent<RoomBase>();
			_producer = GetComponent<IResourceCollector>();
			_display = Main.Instance.GuiFactory.CreateAnchoredUiObject<ResourceProducerCollectGraphicsHolder>();
			_display.FitInRoom(UIUtils.LocationUICanvas, _room);

			_display.GetComponent().SetResourceIcon(Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(_producer.GetProducibleResource()));

			// Overflow is re-evaluated on every resource change, whatever resource changed.
			Game.Instance.Location.OurResources.OnResourceChanged += OnResourcesChanged;
			_storagesOverflow = IsStoragesOverflow();
			UpdateVisible();
			UpdateOwerflowState();
		}

		#region listener_calbacks

		public void OnRandomEventStarted()
		{
			_underRandomEvent = true;
			UpdateVisible();
		}

		public void OnRandomEventFinished()
		{
			_underRandomEvent = false;
			UpdateVisible();
		}

		public void OnConstructionStarted()
		{
			_underConstruction = true;
			UpdateVisible();
		}

		public void OnConstructionComplete()
		{
			_underConstruction = false;
			UpdateVisible();
		}

		/// <summary>
		/// These callbacks have no effect on the marker.
		/// </summary>
		public void OnInstantUpgrade() { }
		public void CancelGrade() { }

		private void OnResourcesChanged(ResourceType resource)
		{
			_storagesOverflow = IsStoragesOverflow();
			UpdateOwerflowState();
		}

		public void OnReadyToCollect(bool ready)
		{
			_readyToCollect = ready;
			UpdateVisible();
		}

		#endregion

		#region update_logic

		private void UpdateVisible()
		{
			if(_display == null)
				return;

			if(_display.GetComponent() == null)
				return;

			bool visible = _readyToCollect && !_underRandomEvent && !_underConstruction;
			_display.GetComponent().SetVisible(visible);
		}

		private void UpdateSize()
		{
			if(_display == null)
				return;

			var size = (Vector3)_room.GetSizeInMeters();

			_display.GetAnchoredUiObject().SetAdjust(size / 2f + AdditionalAdjust);
			_display.GetAnchoredUiObject().SetSize(size);
		}

		private void UpdateOwerflowState()
		{
			if(_display == null)
				return;

			_display.GetComponent().SetOverflow(_storagesOverflow);
		}

		private bool IsStoragesOverflow()
		{
			// True whenever HasMaxPosibleResources returns false for the produced resource.
			return !Game.Instance.Location.OurResources.HasMaxPosibleResources(_producer.GetProducibleResource());
		}

		#endregion

		#region IRoomStackListener

		public void OnStack(List<RoomBase> stackedRooms)
		{
			UpdateSize();
			if(_producer != null)
				OnReadyToCollect(_producer.IsReadyToCollect());
		}

		public void OnUnstack(RoomBase unstackedRoom, bool isSource)
		{
			UpdateSize();
			if(_producer != null)
				OnReadyToCollect(_producer.IsReadyToCollect());
		}
		#endregion

		private void OnDestroy()
		{
			if(_display != null)
			{
				_display.Destroy();
				_display = null;
			}

			// Unsubscribes only while the game and location still exist, since they may already be
			// torn down when this component is destroyed.
			if (Game.Instance != null && Game.Instance.Location != null)
				Game.Instance.Location.OurResources.OnResourceChanged -= OnResourcesChanged;
		}
	}
}
