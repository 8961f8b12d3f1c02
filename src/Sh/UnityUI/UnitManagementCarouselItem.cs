/*
 * Carousel entry that wraps a UnitTrainSlot for one unit. It shows the name of the room the unit
 * works in and keeps the slot's selection colour in step with the page control. SetOwners must run
 * before Init, because Init reads production mode, the drop callback, the stat and the selection
 * event from the page control. Each item locks the unit photo cache in Awake and unlocks it in
 * OnDestroy.
 */
namespace Sh.UnityUI
{
	using UnityEngine;
	using Settings;
	using Dialogs.Components;
	using Units;
	using Units.Photo;
	using UI;
	using GuiSystem;


	public class UnitManagementCarouselItem : CarouselItem<Unit>
	{
		[SerializeField]
		UnityEngine.UI.Text _roomName;

		[SerializeField]
		Sh.UnityUI.Dialogs.Components.UnitTrainSlot _unitTrainSlot;
		
		private PageControlUnits _pageControl;

		//entry point
		public override Unit Data { get; protected set;}

		public void SetOwners(PageControlUnits pageControlUnits, UnitManagementCarousel carousel)
		{
			_pageControl = pageControlUnits;
		}

		public override void Init(Unit data)
		{
			Data = data;
			_unitTrainSlot.Init(Data, UnitSlot.UnitSlotType.UnitManagemantPanel, _pageControl.IsForProduction);
			// The room name label is shown only when the worker has a current working room.
			if(Data.GetWorker().CurrentWorkingRoom != null)
			{
				 _roomName.gameObject.SetActive(true);
                 _roomName.text = Localization.Get(Data.GetWorker().CurrentWorkingRoom.Room.Name);
			}
			else
			{
				_roomName.gameObject.SetActive(false);
			}
			SetSlotDropAction(_pageControl.OnDropUnitCallback);
			RefreshSlotColors();
			SetStatValue(_pageControl.GetUnitStat(Data));
			// Removing the listener before adding it keeps repeated Init calls from subscribing
			// twice.
			RemoveListeners();
			_pageControl.SelectedUnitChanged += RefreshSlotColors;
		}

		public override void Clear()
		{
			RemoveListeners();
		}
		
		protected void Awake()
		{
			UnitsPhotoContainer.Instance.LockCache();
		}

		private void RemoveListeners()
		{
			if (_pageControl != null)
			{
				_pageControl.SelectedUnitChanged -= RefreshSlotColors;
			}
		}

		protected void OnDestroy()
		{
			RemoveListeners();
			UnitsPhotoContainer.Instance.UnlockCache();
		}

		private bool WorkingRoomIsTraining()
		{
			return Data.GetWorker() != null 
			&& Data.GetWorker().CurrentWorkingRoom != null
			&& Data.GetWorker().CurrentWorkingRoom.Room.Type == Settings.Room.Types.Type.TRAINING
			&& (Data.TrainInfo.CanForceTrain || Data.TrainInfo.TrainCompleted());
		}

		void SetSlotDropAction(System.Func<DragItemBase, DragItemBase, bool> callback)
		{
			if (callback == null)
			{
				return;
			}
			_unitTrainSlot.SetDropAction(callback);
		}

		void SetStatValue(UnitStat stat)
		{
			_unitTrainSlot.SetStatValue(stat);
		}

		private void RefreshSlotColors()
		{
			// The item is selected only when the page control has a selected id equal to this
			// unit's id. A null selection deselects it.
			var isSelected = _pageControl.SelectedUnitId != null && _pageControl.SelectedUnitId.Value == Data.Id;
			_unitTrainSlot.SetSelected(isSelected);
		}
	}
}
