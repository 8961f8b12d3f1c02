/*
 * Builds the squad screen from the active crusade's units: one slot for each active position and
 * one for each reserve unit. The screen is rebuilt whole by Init and by every Units.Updated event.
 * Clicks, drags and drops reach this class through three callback sets, which are chosen by the
 * slot's state. Each move is first asked of the crusade's unit manager (swap or remove). Only if
 * the manager accepts it are the affected slots re-initialised in place and the power label
 * refreshed. Using a reserve unit from its tooltip either fills the first empty active slot or
 * waits, through the click interceptor, for the player to pick an active slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Crusade;
using Sh.UI;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementSquadsContent : MonoBehaviour
	{
		[SerializeField]
		private CrusadeManagementSquadUnitSlot _unitSlotPrefab;
		[SerializeField]
		private RectTransform _squadContainer;
		[SerializeField]
		private RectTransform _substitutionsContainer;
		[SerializeField]
		private GameObject _noSubsLabel;
		[SerializeField]
		private CrusadeManagementPlayerInfo _ourInfo;
		[SerializeField]
		private CrusadeManagementClickInterceptor _clickInterceptor;
		[SerializeField]
		private GameObject _promoFreeLabel;
		/// <summary>
		/// Indexed like the positions, because UpdateView adds the slots in position order 0, 1, 2
		/// and so on.
		/// </summary>
		private readonly List<CrusadeManagementSquadUnitSlot> _activeSlots = new List<CrusadeManagementSquadUnitSlot>();
		/// <summary>
		/// List order is creation order. The on-screen order is set only by sibling order in
		/// SortReserveItems.
		/// </summary>
		private readonly List<CrusadeManagementSquadUnitSlot> _reserveSlots = new List<CrusadeManagementSquadUnitSlot>();
		/// <summary>
		/// The reserve slot waiting for the player to pick an active target. It is null whenever no
		/// pick is pending.
		/// </summary>
		private CrusadeManagementSquadUnitSlot _reservedItemToActivate;
		private CrusadeEntityManager _crusade;
		private UnitsPool _unitsPool;
		private BattleUnitsPool _battleUnitsPool;

		private CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> DefaultSlotCallbacks{ get; set; }

		/// <summary>
		/// Used for dead reserve units: a click opens the info dialog, and a drag cannot start.
		/// </summary>
		private CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> InactiveSlotCallbacks
		{ get; set; }

		/// <summary>
		/// Used for empty active positions: they have no click and no drag start, but they still
		/// end drags and handle failed drops.
		/// </summary>
		private CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> EmptySlotCallbacks
		{ get; set; }

		private void OnEnable() 
		{
			// The matching unsubscriptions in OnDisable stop a disabled screen from rebuilding
			// when the shop or the units change.
			Main.Instance.Session.CrusadeManager.Active.Shop.MercenaryBought += this.UpdatePromoContent;
			Main.Instance.Session.CrusadeManager.Active.Units.Updated += this.UpdateView;
		}

		private void OnDisable()
		{
			Main.Instance.Session.CrusadeManager.Active.Shop.MercenaryBought -= this.UpdatePromoContent;
			Main.Instance.Session.CrusadeManager.Active.Units.Updated -= this.UpdateView;
		}

		public void Init(CrusadeEntityManager activeCrusade, UnitsPool unitsPool, BattleUnitsPool battleUnitsPool) 
		{
			this.DefaultSlotCallbacks = new CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot>(
				onClick: this.OnItemClicked, 
				onDragStart: this.OnStartDrag, 
				onDragEnd: this.OnEndDrag, 
				onDropFailed: this.OnItemDropFailed);
			this.InactiveSlotCallbacks = new CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot>(
				onClick: this.ShowInfoDialog, 
				onDragStart: null, 
				onDragEnd: this.OnEndDrag, 
				onDropFailed: this.OnItemDropFailed);
			this.EmptySlotCallbacks = new CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot>(
				onClick: null,
				onDragStart: null,
				onDragEnd: this.OnEndDrag,
				onDropFailed: this.OnItemDropFailed);

			this._crusade = activeCrusade;
			this._unitsPool = unitsPool;
			this._battleUnitsPool = battleUnitsPool;

			this.UpdateView();
		}

		/// <summary>
		/// Destroys and recreates every slot. Positions run from 0 to ActiveUnitSlotCount - 1 and
		/// are looked up in the active-unit dictionary. For example, with a count of 5 and units at
		/// keys 0 and 2, positions 1, 3 and 4 become empty, non-draggable slots. Dead reserve units
		/// cannot be dragged and get the inactive callbacks.
		/// </summary>
		private void UpdateView()
		{
			UIUtils.DestroyChildren(this._squadContainer);
			this._activeSlots.Clear();

			var activeUnits = this._crusade.Units.GetActiveCrusadeUnits();

			for (var i = 0; i < this._crusade.Units.ActiveUnitSlotCount; ++i)
			{
				var slot = Instantiate(this._unitSlotPrefab);
				slot.transform.SetParent(this._squadContainer);
				slot.transform.localScale = Vector3.one;
				slot.SetDropAction(this.OnItemDrop);

				if (activeUnits.ContainsKey(i))
				{
					slot.SetDraggable(true);
					slot.Init(i, activeUnits[i], false, false, this.DefaultSlotCallbacks);
				}
				else
				{
					slot.SetDraggable(false);
					slot.Init(i, null, false, false, this.EmptySlotCallbacks);
				}
				this._activeSlots.Add(slot);
			}

			UIUtils.DestroyChildren(this._substitutionsContainer);
			this._reserveSlots.Clear();

			var reserveUnits = this._crusade.Units.GetReserveCrusadeUnits();

			foreach (var kvp in reserveUnits)
			{
				var slot = Instantiate(this._unitSlotPrefab);
				slot.transform.SetParent(this._substitutionsContainer);
				slot.transform.localScale = Vector3.one;
				var isDead = kvp.Value.IsDead;
				slot.SetDropAction(this.OnItemDrop);
				slot.SetDraggable(!isDead);
				slot.Init(kvp.Key, kvp.Value, substitution: true, isEnemy: false, callbacks: isDead ? 
					this.InactiveSlotCallbacks : this.DefaultSlotCallbacks);
				this._reserveSlots.Add(slot);
			}

			this.SortReserveItems();
			this.UpdateLayout();
			// Returns the reserve strip to its starting position after a rebuild.
			this._substitutionsContainer.anchoredPosition = Vector2.zero;
			this.UpdateNoSubsLabel();

			this._ourInfo.UpdatePower(this._crusade.Units.CalculateActiveUnitsPower());
			this.UpdatePromoContent();
		}

		private void UpdatePromoContent()
		{
			this._promoFreeLabel.SetActive(this._crusade.Shop.HasPromoMercenaryAvailable());
		}

		/// <summary>
		/// With more than 6 reserve slots, the container is pinned and anchored at its left middle,
		/// so it extends to the right. With 6 or fewer it is centred. For example, 7 slots are
		/// pinned left and 6 are centred.
		/// </summary>
		private void UpdateLayout()
		{
			var count = this._reserveSlots.Count;

			if (count > 6)
			{
				this._substitutionsContainer.pivot = new Vector2(0.0f, 0.5f);
				this._substitutionsContainer.anchorMin = this._substitutionsContainer.anchorMax = new Vector2(0.0f, 0.5f);
			}
			else
			{
				this._substitutionsContainer.pivot = new Vector2(0.5f, 0.5f);
				this._substitutionsContainer.anchorMin = this._substitutionsContainer.anchorMax = new Vector2(0.5f, 0.5f);
			}
		}

		/// <summary>
		/// Only an active unit that is dropped nowhere is sent back to the reserve. A failed drop
		/// from the reserve changes nothing.
		/// </summary>
		private void OnItemDropFailed(CrusadeManagementSquadUnitSlot slotItem) 
		{
			if (slotItem.IsSubstitution)
				return;

			this.RemoveActiveSlotItem(slotItem);
		}

		/// <summary>
		/// Dragging a reserve unit marks the active slots, and dragging an active unit marks the
		/// reserve slots. The dragged slot and dead units are skipped, but empty slots are marked.
		/// </summary>
		private void OnStartDrag(CrusadeManagementSquadUnitSlot slot)
		{
			var primarySlots = slot.IsSubstitution ? this._activeSlots : this._reserveSlots;
			foreach (var primarySlot in primarySlots)
			{
				if (primarySlot == slot || primarySlot.Unit != null && primarySlot.Unit.IsDead)
					continue;

				primarySlot.SetTroubledAnimation(true);
			}
		}

		/// <summary>
		/// Clears the marks on both groups, whichever group the drag started in.
		/// </summary>
		private void OnEndDrag(CrusadeManagementSquadUnitSlot slot)
		{
			foreach (var primarySlot in this._activeSlots)
			{
				primarySlot.SetTroubledAnimation(false);
			}

			foreach (var primarySlot in this._reserveSlots)
			{
				primarySlot.SetTroubledAnimation(false);
			}
		}

		/// <summary>
		/// Sorts the units, then moves each matching slot to the end in that order, so the final
		/// sibling order equals the sorted order. Slots are matched by unit Id.
		/// </summary>
		private void SortReserveItems()
		{
			var units = this._reserveSlots.Select(s => s.Unit).ToList();
			units.Sort(this.SortReserveUnits);
			foreach (var unit in units)
			{
				this._reserveSlots.First(r => r.Unit.Id == unit.Id).transform.SetAsLastSibling();
			}
		}

		/// <summary>
		/// Order: living mercenaries, other living units, dead non-mercenaries, then dead
		/// mercenaries, with Id ascending inside each group. For example, a living mercenary with
		/// Id 9, a living unit with Id 2, a dead mercenary with Id 1 and a dead unit with Id 5 sort
		/// as 9, 2, 5, 1.
		/// </summary>
		private int SortReserveUnits(CrusadeUnitWrapper x, CrusadeUnitWrapper y)
		{
			if (x.IsDead && y.IsDead)
			{
				if (x.IsMercenary && y.IsMercenary)
				{
					return this.CompareById(x, y);
				}

				if (x.IsMercenary)
					return 1;

				if (y.IsMercenary)
					return -1;

				return this.CompareById(x, y);
			}

			if (x.IsDead)
				return 1;

			if (y.IsDead)
				return -1;

			if(x.IsMercenary && y.IsMercenary)
			{
				return this.CompareById(x, y);
			}

			if (x.IsMercenary)
				return -1;

			if (y.IsMercenary)
				return 1;

			return this.CompareById(x, y);
		}

		private int CompareById(CrusadeUnitWrapper x, CrusadeUnitWrapper y)
		{
			return x.Id.CompareTo(y.Id);
		}

		/// <summary>
		/// A reserve unit's tooltip offers Use, which tries to make it active. An active unit's
		/// tooltip offers Remove, which sends it to the reserve. Both offer Info.
		/// </summary>
		private void OnItemClicked(CrusadeManagementSquadUnitSlot slotItem)
		{
			if (slotItem.Unit == null)
				return;

			var tooltip = slotItem.ShowTooltip();

			if (slotItem.IsSubstitution)
			{
				tooltip.AddUseHandler(() => 
                {
                    this.MakeReserveItemActive(slotItem);
                });
			}
			else
			{
				tooltip.AddRemoveHandler(() =>
				{
                    this.RemoveActiveSlotItem(slotItem);
				}, Localization.Get("LID.SpellFactoryDialog.Remove"));
			}

            tooltip.AddInfoHandler(() => this.ShowInfoDialog(slotItem));
        }

        /// <summary>
        /// The crusade style is popped while the dialog is open and pushed back when it closes, so
        /// the style stack returns to how it was.
        /// </summary>
        private void ShowInfoDialog(CrusadeManagementSquadUnitSlot slotItem)
        {
            Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);

            var dialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
            dialog.AddCloseCallback(() => Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade));

            dialog.InitForCrusade(slotItem.Unit, this.GetNeighborUnits(slotItem), this._unitsPool, this._battleUnitsPool, this._crusade);
        }

		/// <summary>
		/// The list is built from the unit manager, not from the slots. Reserve units are ordered
		/// living before dead and then by key; active units are ordered by position key.
		/// </summary>
		private List<CrusadeUnitWrapper> GetNeighborUnits(CrusadeManagementSquadUnitSlot slotItem)
		{
			List<KeyValuePair<int, CrusadeUnitWrapper>> units;

			if (slotItem.IsSubstitution)
			{
				units = this._crusade.Units.GetReserveCrusadeUnits().ToList();
				units.Sort(this.SortReserveItems);
			}
			else
			{
				units = this._crusade.Units.GetActiveCrusadeUnits().ToList();
				units.Sort(this.SortByIndex);
			}

			return units.Select(kvp => kvp.Value).ToList();
		}

		private int SortByIndex(KeyValuePair<int, CrusadeUnitWrapper> u1, KeyValuePair<int, CrusadeUnitWrapper> u2)
		{
			return u1.Key.CompareTo(u2.Key);
		}

		/// <summary>
		/// Units with the same dead state are ordered by key; otherwise the dead one goes last.
		/// </summary>
		private int SortReserveItems(KeyValuePair<int, CrusadeUnitWrapper> u1, KeyValuePair<int, CrusadeUnitWrapper> u2)
		{
			if (u1.Value.IsDead && u2.Value.IsDead || !u1.Value.IsDead && !u2.Value.IsDead)
			{
				return this.SortByIndex(u1, u2);
			}

			if (u1.Value.IsDead)
				return 1;

			if (u2.Value.IsDead)
				return -1;

			return 0;
		}

		/// <summary>
		/// Returns whether the drop was accepted. It rejects non-slot items, a drop onto itself and
		/// a drop from reserve to reserve. An active unit dropped on a dead reserve unit is sent to
		/// the reserve. Active onto active swaps positions; otherwise an active unit and a reserve
		/// unit are exchanged.
		/// </summary>
		private bool OnItemDrop(DragItemBase draggedItem, DragItemBase interactedItem)
		{
			var from = draggedItem as CrusadeManagementSquadUnitSlot;
			var to = interactedItem as CrusadeManagementSquadUnitSlot;

			if (from == null || to == null || from == to)
				return false;

			if (from.IsSubstitution && to.IsSubstitution)
				return false;

			if (to.IsSubstitution && to.Unit.IsDead)
			{
				if (from.IsSubstitution)
					return false;

				this.RemoveActiveSlotItem(from);
				return true;
			}

			var isActiveSlotSwap = !from.IsSubstitution && !to.IsSubstitution;
			return isActiveSlotSwap ? this.TrySwapActiveUnits(from, to) : this.TrySwapActiveAndReserveUnits(from, to);
		}

		/// <summary>
		/// Slots keep their Index, and only their units move. Dropping onto an empty position moves
		/// the unit there and leaves the source empty and not draggable. Dropping onto an occupied
		/// position exchanges the two units.
		/// </summary>
		private bool TrySwapActiveUnits(CrusadeManagementSquadUnitSlot draggedSlot, CrusadeManagementSquadUnitSlot interactedSlot)
		{
			if (this._crusade.Units.TrySwapActiveUnits(draggedSlot.Index, interactedSlot.Index))
			{
				if (interactedSlot.Unit == null)
				{
					interactedSlot.SetDraggable(true);
					interactedSlot.Init(interactedSlot.Index, draggedSlot.Unit, false, false, this.DefaultSlotCallbacks);
					draggedSlot.SetDraggable(false);
					draggedSlot.Init(draggedSlot.Index, null, false, false, this.EmptySlotCallbacks);
				}
				else
				{
					// Saved before Init overwrites the interacted slot's Unit.
					var interactedUnit = interactedSlot.Unit;
					interactedSlot.SetDraggable(true);
					interactedSlot.Init(interactedSlot.Index, draggedSlot.Unit, false, false, this.DefaultSlotCallbacks);
					draggedSlot.SetDraggable(true);
					draggedSlot.Init(draggedSlot.Index, interactedUnit, false, false, this.DefaultSlotCallbacks);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Works in either drag direction, because the roles come from IsSubstitution. If the
		/// active position was empty, the reserve slot is destroyed. Otherwise it takes the former
		/// active unit and keeps its own Index.
		/// </summary>
		private bool TrySwapActiveAndReserveUnits(CrusadeManagementSquadUnitSlot draggedSlot, CrusadeManagementSquadUnitSlot interactedSlot)
		{
			var reserveSlot = draggedSlot.IsSubstitution ? draggedSlot : interactedSlot;
			var activeSlot = draggedSlot.IsSubstitution ? interactedSlot : draggedSlot;

			if (this._crusade.Units.TrySwapActiveAndReserveUnits(activeSlot.Index, reserveSlot.Index))
			{
				var temp = activeSlot.Unit;
				activeSlot.SetDraggable(true);
				activeSlot.Init(activeSlot.Index, reserveSlot.Unit, substitution: false, isEnemy: false, callbacks: this.DefaultSlotCallbacks);

				if (temp == null)
				{
					// removing substitute
					this._reserveSlots.Remove(reserveSlot);
					this.UpdateLayout();
					// Unity's Destroy is deferred, so the slot is detached first. This way the
					// childCount read by UpdateNoSubsLabel already leaves it out.
					reserveSlot.transform.SetParent(null);
					Destroy(reserveSlot.gameObject);
					this.SortReserveItems();
					this.UpdateNoSubsLabel();
				}
				else
				{
					reserveSlot.SetDraggable(true);
					reserveSlot.Init(reserveSlot.Index, temp, substitution: true, isEnemy: false, callbacks: this.DefaultSlotCallbacks);
				}

				this._ourInfo.UpdatePower(this._crusade.Units.CalculateActiveUnitsPower());

				return true;
			}

			return false;
		}

		/// <summary>
		/// The manager returns the new reserve index for the unit. The old slot becomes empty, and
		/// a new reserve slot is created for the unit under that index.
		/// </summary>
		private void RemoveActiveSlotItem(CrusadeManagementSquadUnitSlot slotItem) 
		{
			int newSlotIndex;

			if (!this._crusade.Units.TryRemoveActiveUnit(slotItem.Index, out newSlotIndex))
				return;

			var unit = slotItem.Unit;
			slotItem.SetDraggable(false);
			slotItem.SetDropAction(this.OnItemDrop);
			slotItem.Init(slotItem.Index, null, false, false, callbacks: this.EmptySlotCallbacks);

			var reserveSlot = Instantiate(this._unitSlotPrefab);
			reserveSlot.transform.SetParent(this._substitutionsContainer);
			reserveSlot.transform.localScale = Vector3.one;
			reserveSlot.SetDraggable(true);
			reserveSlot.SetDropAction(this.OnItemDrop);
			reserveSlot.Init(newSlotIndex, unit, substitution: true, isEnemy: false, callbacks: this.DefaultSlotCallbacks);

			this._reserveSlots.Add(reserveSlot);

			this.UpdateLayout();
			this.SortReserveItems();
			this.UpdateNoSubsLabel();

			this._ourInfo.UpdatePower(this._crusade.Units.CalculateActiveUnitsPower());
		}

		/// <summary>
		/// Takes the first empty position in position order. If there is none, it enters pick mode:
		/// every active slot and the reserve slot are marked, and the interceptor waits for a
		/// click.
		/// </summary>
		private void MakeReserveItemActive(CrusadeManagementSquadUnitSlot slotItem)
		{
			foreach (var primarySlot in this._activeSlots)
			{
				if (primarySlot.Unit != null)
					continue;

				this.TrySwapActiveAndReserveUnits(slotItem, primarySlot);
				return;
			}

			foreach (var primarySlot in this._activeSlots)
			{
				primarySlot.SetTroubledAnimation(true);
			}
			slotItem.SetTroubledAnimation(true);

			this._clickInterceptor.Activate(this.OnClickIntercepted);
			this._reservedItemToActivate = slotItem;

			this.UpdateNoSubsLabel();
			this._ourInfo.UpdatePower(this._crusade.Units.CalculateActiveUnitsPower());
		}

		private void UpdateNoSubsLabel()
		{
			this._noSubsLabel.SetActive(this._substitutionsContainer.childCount == 0);
		}

		/// <summary>
		/// Raycasts the click against the main canvas. The first hit that is a non-enemy active
		/// slot becomes the target, and any other click cancels pick mode. The pending item is
		/// copied before the reset, because the reset clears the field.
		/// </summary>
		private void OnClickIntercepted(BaseEventData eventData)
		{
			if (this._reservedItemToActivate == null)
			{
				this.ResetItemToActivateState();
				return;
			}

			var pointer = eventData as PointerEventData;
			var result = new List<RaycastResult>();
			UIUtils.MainCanvas.GetComponent<GraphicRaycaster>().Raycast(pointer, result);
			foreach (var item in result)
			{
				var slotItem = item.gameObject.GetComponent<CrusadeManagementSquadUnitSlot>();
				if (slotItem == null || slotItem.IsEnemy || slotItem.IsSubstitution)
					continue;

				var reserveItem = this._reservedItemToActivate;
				this.ResetItemToActivateState();
				if(this.TrySwapActiveAndReserveUnits(reserveItem, slotItem))
				{
					slotItem.PlaySelectedAnimation();
				}

				return;
			}

			this.ResetItemToActivateState();
		}

		private void ResetItemToActivateState()
		{
			foreach (var primarySlot in this._activeSlots)
			{
				primarySlot.SetTroubledAnimation(false);
			}
			this._clickInterceptor.Deactivate();
			if (this._reservedItemToActivate != null)
				this._reservedItemToActivate.SetTroubledAnimation(false);
			this._reservedItemToActivate = null;
		}

		/// <summary>
		/// Sets only the enabled flag of each slot component; the slot objects stay active.
		/// </summary>
		public void EnableUi(bool enable)
		{
			foreach (var primarySlot in this._activeSlots)
			{
				primarySlot.enabled = enable;
			}
			foreach (var primarySlot in this._reserveSlots)
			{
				primarySlot.enabled = enable;
			}
		}
	}
}
