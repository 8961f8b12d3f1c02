/*
 * Shows one unit in the unit management carousel. Init shows either a plain unit slot with a power
 * value or a training slot. The training slot is used when the unit works in a training room and
 * its training can be forced or is complete. Each instance locks the unit photo cache in Awake and
 * unlocks it in OnDestroy, so locks and unlocks stay paired per item. Init calls into _carousel,
 * so SetOwner must run first; the owning carousel does this when it prepares the item.
 */
using System;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeUnitManagmentCarouselItem : CarouselItem<CrusadeUnitManagementItemData>
	{
		[SerializeField] 
		private UnitSlot _unitSlot;

		[SerializeField] 
		private UnitTrainSlot _unitTrainSlot;

		[SerializeField] 
		private Image _separator;

		[SerializeField] 
		private Text _powerValue;

		[SerializeField] 
		private RectTransform _powerContainer;
		
		private CrusadeUnitsManagementCarousel _carousel;
		private Action _onRefresh;

		public override CrusadeUnitManagementItemData Data { get; protected set; }

		private Sh.Units.Unit Unit
		{
			get
			{
				if (Data != null)
				{
					return Data.Unit;
				}

				return null;
			}
		}

		public RectTransform Rect { get; private set; }

		private void Awake()
		{
			Rect = GetComponent<RectTransform>();
			
			Units.Photo.UnitsPhotoContainer.Instance.LockCache();
		}

		public void SetOwner(CrusadeUnitsManagementCarousel carousel)
		{
			_carousel = carousel;
		}

		public override void Init(CrusadeUnitManagementItemData data)
		{
			Data = data;

			// Unit is dereferenced here and in WorkingRoomIsTraining, so data must carry a
			// non-null unit.
			bool workingInTraining = WorkingRoomIsTraining();
			
			_unitSlot.Init(Unit, UnitSlot.UnitSlotType.UnitManagemantPanel, false);
			_unitSlot.gameObject.SetActive(!workingInTraining);
			_unitSlot.SetClickAction(ShowUnitInfo);
			
			_unitTrainSlot.Init(Unit, UnitSlot.UnitSlotType.UnitManagemantPanel, false);
			_unitTrainSlot.gameObject.SetActive(workingInTraining);

			// Power is recomputed from the unit here rather than read from Data.Power.
			_powerValue.text = StringUtils.FormatInt(Units.Power.PowerHelper.FromUnit(Unit, false));
			_powerContainer.gameObject.SetActive(!workingInTraining);
			
			SetSlotDropAction(Data.DropAction);
			SetStatValue(UnitStat.FIGHTER);
			ShowSeparator(_carousel.IsShowSeparatorNeeded(Data));
		}

		public void SetRefreshAction(Action onRefresh)
		{
			_onRefresh = onRefresh;
		}

		private void ShowUnitInfo(int slotId)
		{
			Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);
			var unitDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
			
			unitDialog.AddCloseCallback(() => Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade));
			
			// The info dialog gets every unit listed in the owning carousel, skipping null ones.
			// The crusade style is restored when the dialog closes.
			var squadList = _carousel.GetDataList().Select(d => d.Unit).Where(u => u != null).ToList();
				
			unitDialog.Init(Unit, squadList);
				
			if (_onRefresh != null)
			{
				unitDialog.AddCloseCallback(_onRefresh);
			}
		}

		public void SetStatValue(UnitStat stat)
		{
			_unitSlot.SetStatValue(stat);
			_unitTrainSlot.SetStatValue(stat);
		}

		public void ShowSeparator(bool show)
		{
			_separator.gameObject.SetActive(show);
		}

		private bool WorkingRoomIsTraining()
		{
			return Unit.GetWorker() != null && Unit.GetWorker().CurrentWorkingRoom != null &&
				   Unit.GetWorker().CurrentWorkingRoom.Room.Type == Settings.Room.Types.Type.TRAINING &&
				   (Unit.TrainInfo.CanForceTrain || Unit.TrainInfo.TrainCompleted());
		}

		/// <summary>
		/// A null callback leaves the slot's existing drop action in place. Only the plain unit
		/// slot gets the handler; the training slot does not.
		/// </summary>
		private void SetSlotDropAction(Func<DragItemBase, DragItemBase, bool> callback)
		{
			if (callback == null)
			{
				return;
			}

			_unitSlot.SetDropAction(callback);
		}

		public override void Clear()
		{
		}

		protected void OnDestroy()
		{
			Units.Photo.UnitsPhotoContainer.Instance.UnlockCache();
		}
	}
}
