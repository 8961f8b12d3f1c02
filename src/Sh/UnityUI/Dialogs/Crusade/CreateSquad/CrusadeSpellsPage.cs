/*
 * Lets the player pick spells for a crusade squad by dragging produced spells from the spell
 * factory's stock in the bottom carousel into a fixed row of MaxSpellsCount slots in the top
 * carousel. Stock items carry DropOnOtherItem and top slots carry DropOnTopItem, so each drop is
 * handled according to the carousel that receives it. _topItems is the only selection state.
 * Refresh rebuilds the capacity label and every stock count from it, and every change to the slots
 * ends by calling Refresh. Refresh reads _topItems, so the top row has to exist before
 * InitializeBottom or any drop calls it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Rooms.SpellFactory;
using Sh.UnityUI;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeSpellsPage : CreateCrusadeSquadPage
	{
		[SerializeField] 
		private CrusadeSpellsCarousel _topCarousel;
		
		[SerializeField]
		private Text _capacityValue;

		[SerializeField] 
		private CrusadeSpellManagementCarousel _bottomCarousel;

		[SerializeField] 
		private RectTransform _bottomBack;

		[SerializeField] 
		private RectTransform _emptyLabelBack;
		
		private List<CrusadeSpellsCarouselItemData> _topItems;
		private List<CrusadeSpellManagementCarouselItemData> _bottomItems;
		
		private const int MAX_ITEM_COUNT_IN_VIEW_PORT = 5;

		/// <summary>
		/// The page counts as filled when every slot holds a spell or when every produced spell is
		/// placed. For example, with 6 slots and stacks of 2 and 1, placing 3 is enough. With no
		/// spell factory there is nothing to place, so the page reports filled.
		/// </summary>
		public override bool SelectedListFilled()
		{
			if (GetFactory == null)
			{
				return true;
			}
			
			int selected = _topItems != null ? _topItems.FindAll(item => item.Spell != null).Count : 0;
			int count = GetFactory.GetSpellFactory().GetAllProducedSpells().Sum(item => item.Count);
			return selected == MaxSpellsCount || selected == count;
		}

		public override void ShowNotFilledWarning(IList<CreateCrusadeSquadPage.PageType> checkedTypes, Action<IList<CreateCrusadeSquadPage.PageType>> tryStartCrusade)
		{
			var dialog = Main.Instance.GuiManager.ShowDialog<IncompleteSquadDialog>();
			
			dialog.InitSpells(
				Localization.Get("LID.Attention"),
				Localization.Get("LID.Crusade.CreateSquadDialog.AddProducedSpells"),
				Localization.Get("LID.Window.AddSpell.CancelButton"),
				Localization.Get("LID.Window.AddSpell.Ok"));
			
			// Confirming accepts the page as it is by adding its type to checkedTypes and retrying
			// the start. Declining switches the squad dialog to the spells tab so the player can
			// add spells.
			dialog.OnYesNo = value =>
			{
				if (value)
				{
					checkedTypes.Add(GetPageType());
					tryStartCrusade.Invoke(checkedTypes);
				}
				else
				{
					Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CreateCrusadeSquadDialog>(
						d =>
						{
							d.ChangeBattleTab(BattleInfoTab.BattleTab.SpellsAndDefence);
						});
				}
			};
		}
		
		protected override void InitializeTop()
		{
			// Returning here when already initialized keeps the current slot contents instead of
			// replacing them with empty slots.
			if (_initialized)
			{
				return;
			}
			
			_topItems = new List<CrusadeSpellsCarouselItemData>();
			
			// One empty slot is created per allowed spell, and each slot routes drops onto it to
			// DropOnTopItem.
			for (int i = 0; i < MaxSpellsCount; i++)
			{
				_topItems.Add(new CrusadeSpellsCarouselItemData(DropOnTopItem));
			}
			
			_topCarousel.Init(_topItems);
		}

		protected override void InitializeBottom()
		{
			RoomBase factoryRoom = GetFactory;
			
			// baseCondition ends true only when a factory exists and has produced at least one
			// spell. It decides whether the stock panel or the empty label is shown.
			bool baseCondition = factoryRoom != null;
			
			if (factoryRoom == null)
			{
				_bottomBack.gameObject.SetActive(false);
			}
			else
			{
				SpellFactoryRoom room = factoryRoom.GetSpellFactory();
				baseCondition = room != null && room.GetAllProducedSpells().Count > 0;
				_bottomBack.gameObject.SetActive(baseCondition);
				
				if (baseCondition)
				{
					FillBottom(room);
				}
			}
			
			_emptyLabelBack.gameObject.SetActive(!baseCondition);
			
			Refresh();
		}

		private static RoomBase GetFactory => Game.Instance.Location.Rooms.Find(item =>
			item.Room.Type == Settings.Room.Types.Type.SPELL_FACTORY);

		private void FillBottom(SpellFactoryRoom room)
		{
			_bottomItems = new List<CrusadeSpellManagementCarouselItemData>();
			
			foreach (ISpellStack spell in room.GetAllProducedSpells())
			{
				Settings.Spell actionSpell = DataHelper.Spells.GetSpell(spell.SpellId);
				
				_bottomItems.Add(new CrusadeSpellManagementCarouselItemData(actionSpell,
					DropOnOtherItem, room.GetSpellGrade(actionSpell), spell.Count));
			}

			// Empty items are added so the viewport always shows five cells; for example, two
			// stacks get three blanks. Refresh skips these blanks because their Spell is null.
			if (_bottomItems.Count < MAX_ITEM_COUNT_IN_VIEW_PORT)
			{
				int n = MAX_ITEM_COUNT_IN_VIEW_PORT - _bottomItems.Count;

				for (int i = 0; i < n; i++)
				{
					_bottomItems.Add(new CrusadeSpellManagementCarouselItemData());
				}
			}
			
			_bottomCarousel.RefreshWithNewData(_bottomItems, CarouselRefreshStrategy.RememberRectIndex);
		}

		/// <summary>
		/// Handles a stock item dropped on a top slot. It returns true only for a single placement.
		/// The multi-spell path returns false and fills the slots later, from the dialog callback.
		/// </summary>
		private bool DropOnTopItem(DragItemBase dragged, DragItemBase interacted)
		{
			var sourceSpellItem = dragged.GetComponentInParent<CrusadeSpellManagementCarouselItem>();
			
			if (sourceSpellItem == null)
			{
				return false;
			}

			CrusadeSpellManagementCarouselItemData draggedSlot = sourceSpellItem.Data;
			
			CrusadeSpellsCarouselItem item = interacted.GetComponentInParent<CrusadeSpellsCarouselItem>();
			
			if (draggedSlot == null || item == null || item.Data == null)
			{
				return false;
			}

			int closedSlotCount;
			// The quantity dialog appears only when a stack of more than one is dropped on an
			// empty slot while more than one slot is empty. closedSlotCount holds that number of
			// empty slots and caps the amount offered.
			if (draggedSlot.Count > 1 && item.Data.Spell == null && (closedSlotCount =
				    MaxSpellsCount - _topItems.Count(i => i.Spell != null)) > 1)
			{
				Main.Instance.GuiManager.ShowDialog<DragMultipleSpellsDialog>().Init(
					draggedSlot.Spell, draggedSlot.Count, Math.Min(draggedSlot.Count, closedSlotCount),
					count =>
					{
						// Empty slots are filled in order until count spells are placed or the
						// slots run out. For example, 6 slots with 2 filled and count 3 fills the
						// first three empty slots and leaves leftToDistribute at 0.
						int leftToDistribute = count;

						foreach (CrusadeSpellsCarouselItemData data in _topItems)
						{
							if (data.Spell == null)
							{
								data.SetSpell(draggedSlot.Spell, draggedSlot.Grade);

								leftToDistribute--;
								if (leftToDistribute == 0)
								{
									break;
								}
							}
						}
						
						// Only the spells actually placed, count minus leftToDistribute, are
						// subtracted from the stack.
						draggedSlot.UpdateCount(draggedSlot.Count - (count - leftToDistribute));
						Refresh();
					});
				return false;
			}
			
			// The drop is rejected once the slots already hold as many copies of this spell as its
			// stack contains.
			if (SpellAlreadyPlaced(draggedSlot.Spell))
			{
				return false;
			}

			// The single path takes the grade from the factory rather than from the dragged item,
			// and it overwrites any spell the slot already held.
			int spellGrade = GetFactory.GetSpellFactory().GetSpellGrade(draggedSlot.Spell);
			
			item.Data.SetSpell(draggedSlot.Spell, spellGrade);
			
			Refresh();
			
			return true;
		}

		/// <summary>
		/// Clears a top slot that was dragged away. Drags that start outside the top carousel are
		/// ignored.
		/// </summary>
		private bool DropOnOtherItem(DragItemBase dragged, DragItemBase interacted)
		{
			var target = dragged.GetComponentInParent<CrusadeSpellsCarouselItem>();
			if (target == null)
			{
				return false;
			}
			
			target.Data.SetSpell(null, 0);
			
			Refresh();

			return true;
		}

		private bool SpellAlreadyPlaced(Settings.Spell spell)
		{
			var factoryRoom = GetFactory;
			if (factoryRoom != null)
			{
				var room = factoryRoom.GetSpellFactory();
				// A spell missing from the produced list is logged and treated as not placed, so
				// the drop goes ahead.
				var spellStack = room.GetAllProducedSpells().FirstOrDefault(item => item.SpellId == spell.Id);
				
				if (spellStack == null)
				{
					Logger.Error("can't find spell with id " + spell.Id + "in ready list");
					return false;
				}

				int num = _topItems.FindAll(item => item.Spell != null && item.Spell.Id == spell.Id).Count;
				return num >= spellStack.Count;
			}

			return false;
		}

		public override void PutDataIntoRequest(CreateCrusadeSquadBuilder builder)
		{
			if (_topItems != null)
			{
				// The request gets one id per filled slot, in slot order, so a spell placed twice
				// appears twice.
				List<int> spells = _topItems.FindAll(item => item.Spell != null)
					.Select(spell => spell.Spell.Id).ToList();
				builder.SetSpells(spells);
			}
		}

		public void OnAutoFillButtonClicked()
		{
			RoomBase factoryRoom = GetFactory;
			
			if (factoryRoom == null)
			{
				return;
			}
			
			SpellFactoryRoom room = factoryRoom.GetSpellFactory();
			
			// Autofill replaces the selection, so every slot is cleared first.
			_topItems.ForEach(item => item.SetSpell(null, 0));

			IList<ISpellStack> stacks = room.GetAllProducedSpells();
			
			int slotNum = 0;
			
			if (stacks.Count == 0)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.CreateSquadDialog.EmptySpells.Label"));
				return;
			}
			
			// Stacks are walked in factory order, using one slot per spell unit and stopping when
			// the slots run out. For example, 6 slots with stacks A×4 and B×3 put A in slots 0–3
			// and B in slots 4–5, leaving one B unplaced.
			foreach (ISpellStack stack in stacks)
			{
				int count = stack.Count;
				Settings.Spell spell = DataHelper.Spells.GetSpell(stack.SpellId);
				
				while (count > 0)
				{
					if (slotNum > MaxSpellsCount - 1)
					{
						break;
					}

					CrusadeSpellsCarouselItemData slot = _topItems[slotNum];
						
					slot.SetSpell(spell, room.GetSpellGrade(spell));
					count--;
					slotNum++;
				}

				if (slotNum > MaxSpellsCount)
				{
					break;
				}
			}
			
			Refresh();
		}

		private int MaxSpellsCount => DataHelper.Crusade.MaxSpellsCount;

		public override bool MinCountPlaced => true;

		public override int MinCountForSquad => 0;

		/// <summary>
		/// A drop that lands nowhere clears the dragged top slot, the same as dropping it on the
		/// stock.
		/// </summary>
		protected override Func<DragItemBase, DragItemBase, bool> GetDropFailAction()
		{
			return DropOnOtherItem;
		}

		private void Refresh()
		{
			// The capacity label reads filled over maximum, for example 3/6.
			_capacityValue.text = _topItems.FindAll(item => item.Spell != null).Count + "/" + MaxSpellsCount;
			_topCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
			
			if (_bottomItems != null)
			{
				foreach (CrusadeSpellManagementCarouselItemData item in _bottomItems)
				{
					if (item.Spell == null)
					{
						continue;
					}
					
					// Each stock count is its MaxCount minus its copies in the top slots. It is
					// recomputed from scratch, so drops and autofill do not need to adjust stock
					// counts themselves.
					int leftCount = _topItems.Count(i => i.Spell != null && i.Spell.Id == item.Spell.Id);
					item.UpdateCount(item.MaxCount - leftCount);
				}
				_bottomCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
			}
		}
	}
}
