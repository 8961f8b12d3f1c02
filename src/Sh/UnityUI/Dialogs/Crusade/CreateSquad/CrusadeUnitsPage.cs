/*
 * Builds the unit part of a crusade squad. A top carousel holds MaxUnitsCount squad slots, and a
 * bottom carousel lists eligible location units sorted by power. InitializeTop creates the slots
 * once, filled from barracks workers, and InitializeBottom lists units that are not queued, not
 * children and not being deported. OnDropSlot and OnDropFailed edit slot data on drag-and-drop,
 * then Refresh recomputes total power and the count label. UpdateSlots clears stale slots and
 * rebuilds the bottom list. PlacedUnits is derived fresh from the slots and feeds the fill checks
 * and the request builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.GuiSystem;
using Sh.Units;
using Sh.Units.Power;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeUnitsPage : CreateCrusadeSquadPage
	{

		#region UI items

		[SerializeField]
		private CrusadeSquadCarousel _topCarousel;

		[SerializeField]
		private Text _powerValue;

		[SerializeField]
		private Text _capacityValue;

		[SerializeField]
		private CrusadeUnitsManagementCarousel _bottomCarousel;

		[SerializeField]
		private RectTransform _bottomBack;

		#endregion

		/// <summary>
		/// Null until InitializeTop runs; SelectedListFilled and MinCountPlaced return false while
		/// it is null.
		/// </summary>
		private List<CrusadeSquadUnitCarouselItemData> _topItems = null;
    
		#region Overrides of CreateCrusadeSquadPage

		public override bool SelectedListFilled()
		{
			if (_topItems == null)
			{
				return false;
			}

			int count = PlacedUnits.Count;
			// Filled when every slot is taken or every valid unit is placed. For example, with 5
			// slots and only 3 valid units, placing those 3 counts as filled.
			if (count == MaxUnitsCount || count == GetValidUnits().Count())
			{
				return true;
			}
    
			return false;
		}

		public override void ShowNotFilledWarning(IList<PageType> checkedTypes, Action<IList<PageType>> tryStartCrusade)
		{
			var dialog = Main.Instance.GuiManager.ShowDialog<IncompleteSquadDialog>();
			dialog.InitUnits(Localization.Get("LID.Attention"), Localization.Get("LID.Crusade.CreateSquadDialog.AddMoreUnits"), 
				Localization.Get("LID.Window.AddSpell.CancelButton"),
				Localization.Get("LID.Window.AddSpell.Ok"));
			// "No" returns the squad dialog to the Units tab. "Yes" marks this page as checked and
			// retries starting the crusade with the updated list.
			dialog.OnYesNo = value =>
			{
				if (!value)
				{
					Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CreateCrusadeSquadDialog>(d => d.ChangeBattleTab(BattleInfoTab.BattleTab.Units));
				}
				else
				{
					checkedTypes.Add(GetPageType());
					tryStartCrusade.Invoke(checkedTypes);
				}
			};
		}

		protected override void InitializeTop()
		{
			if (_initialized)
			{
				return;
			}
    
			// Slots are created only once, so placements made earlier survive later InitializeTop
			// calls.
			if (_topItems == null)
			{
				_topItems = CreateDefaultTopItems();
			}

			_topCarousel.SetRefreshAction(UpdateSlots);
			_topCarousel.Init(_topItems, null);
			Refresh();
		}

		private List<CrusadeSquadUnitCarouselItemData> CreateDefaultTopItems()
		{
			var itemDatas = new List<CrusadeSquadUnitCarouselItemData>();

			var barracksWorkers = Game.Instance.Location
				.Rooms.GetRoomByType(Settings.Room.Types.Type.BARRACKS).GetWorkers().ToList();
			int barracksWorkersCount = barracksWorkers.Count();
			
			// Slot i receives barracks worker i if there is one, otherwise it stays empty. With 2
			// workers and 5 slots, slots 0–1 are filled and 2–4 are empty.
			for (int i = 0; i < MaxUnitsCount; i++)
			{
				if (barracksWorkersCount > i)
				{
					itemDatas.Add(new CrusadeSquadUnitCarouselItemData(
						barracksWorkers[i], i, OnDropSlot));
				}
				else
				{
					itemDatas.Add(new CrusadeSquadUnitCarouselItemData(
						null, i, OnDropSlot));
				}
			}

			return itemDatas;
		}

		private IEnumerable<Unit> GetValidUnits()
		{
			var unitCollection = Game.Instance.Location.Units;
			return unitCollection.ToList()
				.FindAll(u => !u.InQueue && !u.IsChild() &&
				              u.GetMovement().GetMovementType() != UnitMovementStrategy.Type.DEPORTATION);
		}


		protected override void InitializeBottom()
		{
			var units = GetValidUnits();
			var itemDatas = new List<CrusadeUnitManagementItemData>();
        
			foreach (var unit in units)
			{
				var slot = new CrusadeUnitManagementItemData(unit, OnDropSlot);
				itemDatas.Add(slot);
			}
    
			itemDatas.Sort(SortUnitsByPower);
    
			_bottomCarousel.SetRefreshAction(UpdateSlots);
			_bottomCarousel.RefreshWithNewData(itemDatas, CarouselRefreshStrategy.RememberRectIndex);
			_bottomBack.gameObject.SetActive(true);
		}

		private void UpdateSlots()
		{
			_topItems.ForEach(slot =>
			{
				var unit = slot.GetUnit();
				if (unit == null)
				{
					return;
				}

				// Each placed unit is looked up again by Id. A slot is cleared when that unit no
				// longer exists or is now being deported.
				var currentUnit = Game.Instance.Location.Units.GetUnitById(unit.Id);
				if (currentUnit == null ||
				    currentUnit.GetMovement().GetMovementType() == UnitMovementStrategy.Type.DEPORTATION)
				{
					slot.SetUnit(null);
				}
			});
			_topCarousel.RefreshWithNewData(_topItems, CarouselRefreshStrategy.RememberRectIndex);
			Refresh();

			// The bottom list is rebuilt from scratch after every top refresh.
			InitializeBottom();
		}

		private int SortUnitsByPower(CrusadeUnitManagementItemData x, CrusadeUnitManagementItemData y)
		{
			// Descending by power. With x=100 and y=300 the result is positive, so y sorts first.
			return y.Power - x.Power;
		}


		private bool OnDropSlot(DragItemBase draggedSlot, DragItemBase interactedSlot)
		{
			var managmentDietDraggedSlot = draggedSlot.GetComponentInParent<CrusadeUnitManagmentCarouselItem>();
			var squadFoodDraggedSlot = draggedSlot.GetComponentInParent<CrusadeSquadCarouselItem>();

			var squadFoodInteractedSlot = interactedSlot.GetComponentInParent<CrusadeSquadCarouselItem>();

			//From squad to squad
			if (squadFoodDraggedSlot != null)
			{
				// Меняем местами war units
				if (squadFoodInteractedSlot == null ||
				    squadFoodDraggedSlot != squadFoodInteractedSlot)
				{
					// Swaps units between two squad slots. When the drop target is not a squad
					// slot, interact stays null and the dragged slot is emptied. Dropping a slot
					// on itself falls through to return false.
					var drag = squadFoodDraggedSlot.Data.GetUnit();
					Unit interact = null;
					if (squadFoodInteractedSlot != null)
					{
						interact = squadFoodInteractedSlot.Data.GetUnit();
						squadFoodInteractedSlot.Data.SetUnit(drag);
						squadFoodInteractedSlot.Init(squadFoodInteractedSlot.Data);
					}

					squadFoodDraggedSlot.Data.SetUnit(interact);
					squadFoodDraggedSlot.Init(squadFoodDraggedSlot.Data);

					Refresh();
					return true;
				}
			}
			//From uintsCarusel to squad
			else
			{
				// From the bottom list, a drop only lands on a squad slot. It rejects units
				// already placed and pregnant units, and it overwrites any unit already in the
				// target slot.
				if (managmentDietDraggedSlot == null || squadFoodInteractedSlot == null)
				{
					return false;
				}

				var draggedUnit = managmentDietDraggedSlot.Data.Unit;
				if (AlreadyInSquad(draggedUnit))
				{
					return false;
				}

				if (managmentDietDraggedSlot.Data.Unit.IsPregnant())
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get(
							"LID.Window.CreateCrusadeSquad.PregnantForbidden"),
						Color.red);

					return false;
				}

				squadFoodInteractedSlot.Data.SetUnit(draggedUnit);

				Refresh();
				return true;
			}

			return false;
		}

		private bool OnDropFailed(DragItemBase draggedSlot, DragItemBase interactedSlot)
		{
			var squadFoodDraggedSlot = draggedSlot.GetComponentInParent<CrusadeSquadCarouselItem>();
			if (squadFoodDraggedSlot == null)
			{
				return false;
			}

			// Dragging a squad unit off to nowhere removes it from its slot; failed drags from the
			// bottom list change nothing.
			squadFoodDraggedSlot.Data.SetUnit(null);
			Refresh();
    
			return true;
		}

		private bool AlreadyInSquad(Unit unit)
		{
			return PlacedUnits.Any(item => item.Id == unit.Id);
		}

		public override void PutDataIntoRequest(CreateCrusadeSquadBuilder builder)
		{
			builder.Units = PlacedUnits.Select(unit => unit.Id).ToList();
		}

		private int MaxUnitsCount => DataHelper.Crusade.MaxUnitsCount;

		public override bool MinCountPlaced
		{
			get
			{
				if (_topItems == null)
				{
					return false;
				}

				var placedCount = PlacedUnits.Count;
				return placedCount >= MinCountForSquad;
			}
		}

		public override int MinCountForSquad => DataHelper.Crusade.MinUnitsCount;

		protected override Func<DragItemBase, DragItemBase, bool> GetDropFailAction() => OnDropFailed;

		private void Refresh()
		{
			_topCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
			var units = PlacedUnits;
			// Power is the sum of PowerHelper.FromUnit over placed units. Capacity reads like
			// "3/5".
			_powerValue.text = StringUtils.FormatInt(units.Sum(item => PowerHelper.FromUnit(item, false)));
			_capacityValue.text = $"{units.Count}/{MaxUnitsCount}";
		}

		#endregion
		
		/// <summary>
		/// Lists placed units in slot order, skips empty slots and builds a new list on each
		/// access.
		/// </summary>
		private IList<Unit> PlacedUnits => _topItems.FindAll(item => item.GetUnit() != null)
			.Select(unit => unit.GetUnit()).ToList();
		
		// Buttons

		public void OnAutomaticallyFillButtonClicked()
		{
		    var recommendedFighterLevel = DataHelper.Crusade.GetRecommendedFighterLevel(); {
				// Candidates are not pregnant, not already placed, and have a FIGHTER stat at
				// least the recommended level. PlacedUnits is recomputed for every candidate.
				var bestInBottom = _bottomCarousel.GetDataList().Where(u =>
				{
					var stats = u.Unit.GetStats();
					var fighterStat = stats.GetCurrent(UnitStat.FIGHTER);
				    return !u.Unit.IsPregnant() && !PlacedUnits.Contains(u.Unit) && !(fighterStat.ExactInt() < recommendedFighterLevel);
				}).ToList();
				if (bestInBottom.Count == 0)
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.CreateSquad.NoMoreFighters", recommendedFighterLevel));
					return;
				}
				bestInBottom.Sort((u1, u2) => u2.Power - u1.Power);

				// Only empty slots are filled, strongest first, and existing placements are kept.
				foreach (var slot in _topItems)
				{
					if (slot.GetUnit() != null) {
						continue;
					}

					if (bestInBottom.Count != 0)
					{
						slot.SetUnit(bestInBottom[0].Unit);
						bestInBottom.RemoveAt(0);
					}
					else
					{
						slot.SetUnit(null);
					}
				}
			}

			Refresh();
		}

		public void OnFillWithPreviousButtonClicked()
		{
			var previousSquadItems = Main.Instance.Session.CrusadeManager.PreviousSquad
				.GetSquad(_bottomCarousel.GetDataList());
			if (previousSquadItems.Count == 0)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.CreateSquadDialog.NoPreviousSquad"));
				return;
			}

			// Replaces every slot in order with the previous squad's units, discarding current
			// placements. With 3 previous units and 5 slots, slots 0–2 take them and 3–4 are
			// emptied.
			foreach (var slot in _topItems)
			{
				if (previousSquadItems.Count == 0) {
					slot.SetUnit(null);
				} else {
					slot.SetUnit(null);
					slot.SetUnit(previousSquadItems.First.Value.Unit);
					previousSquadItems.RemoveFirst();
				}
			}

			Refresh();
		}
	}
}
