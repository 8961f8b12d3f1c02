/*
 * Lets the player arrange squads inside one clan war point of an editable map. Init stores the
 * edit manager and point id, and hooks Refresh to ChangesMade, so every edit re-reads the point
 * and rebuilds one carousel item per slot. A swap runs as OnReplaceSquads (pick a squad), then
 * OnChangeReplaceSlotIndex (swap slot indexes locally and record the touched ids in
 * _changedSquads). It ends with OnReplaceSquadsConfirm, which sends ReplaceSquads, or
 * OnCancelReplace, which rebuilds from map data. A sort button reorders the view by squad power.
 * SaveSortedChanges writes that order back as slot indexes on confirm or on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans.ClanWars;
using Sh.Clans.ClanWars.MapInfo;
using Sh.Units;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using Sh.UnityUI.Dialogs.Components.Scrolls;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;
using Sh.UI;
using Sh.UnityUI.Dialogs.ClanWars.ResourcePanel;
using Sh.Units.Power;
using Sh.Utils.Log;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs.ClanWars
{
	public class ClanWarEditPointDialog : BaseDialog
	{
		
		[SerializeField]
		private Text _rewardValue;
		
		[SerializeField]
		private Text _squadsCountValue;
		
		[SerializeField]
		private ClanWarSquadStorage _storagePrefab;

		[SerializeField]
		private ScrollHelper _carousel;

		[SerializeField]
		private RectTransform _storageContainer;

		[SerializeField]
		private Text _title;

		[SerializeField]
		private NormalPointDescriptionBlock _normalPointDescriptionBlock;

		[SerializeField]
		private WarningPointDescriptionBlock _warningPointDescriptionBlock;
		
		[SerializeField]
		private RectTransform _blocker;
		
		[SerializeField]
		private ClanWarSquadCarouselItem _itemPrefab;

		private ClanWarPointInfo _point;
		private EditableClanWarMapInfo _mapInfo;
		private ClanWarMapEditManager _editManager;
		private IList<ClanWarSquadInfo> _squads;
		private ClanWarSquadStorage _storage;
		private UnitsPool _unitsPool;
		/// <summary>
		/// Id of the squad picked by OnReplaceSquads; OnCancelReplace resets it to 0.
		/// </summary>
		private int _replaceSquadId;
		private int _pointId;
		private List<IClanWarSquadCarouselItemInfo> _items;
		/// <summary>
		/// Ids of squads whose slot index changed locally and still has to be sent. Cleared after
		/// every send or cancel.
		/// </summary>
		private IList<int> _changedSquads;
		/// <summary>
		/// Slot picked by OnReplaceSquads; confirming on this same slot does nothing.
		/// </summary>
		private int _selectedSlotIndex;

		/// <summary>
		/// OnSortClick cycles through these by integer value, so their order is the button order:
		/// NONE, then SORT_BY_POWER, then SORT_BY_POWER_REVERSE, then NONE.
		/// </summary>
		public enum SortType
		{
			NONE,
			SORT_BY_POWER,
			SORT_BY_POWER_REVERSE
		}

		[Serializable]
		private struct NormalPointDescriptionBlock
		{
			[SerializeField]
			private GameObject _object;

			[SerializeField]
			private Text _bottomText;

			[SerializeField]
			private Text _headerText;

			public void Hide()
			{
				_object.SetActive(false);
			}

			/// <summary>
			/// The bottom line is hidden for null or empty text; null is stored as an empty string.
			/// </summary>
			public void Show(string headerText, string bottomText = null)
			{
				_headerText.text = headerText;
				_bottomText.gameObject.SetActive(!string.IsNullOrEmpty(bottomText));
				_bottomText.text = bottomText ?? string.Empty;
				_object.SetActive(true);
			}
		}

		[Serializable]
		private struct WarningPointDescriptionBlock
		{
			[SerializeField]
			private GameObject _object;

			[SerializeField]
			private Text _text;

			[SerializeField]
			private GameObject _infoText;

			[SerializeField]
			private GameObject _infoButton;

			[SerializeField]
			private Transform _infoButtonTransform;

			public void Hide()
			{
				_object.SetActive(false);
			}

			/// <summary>
			/// The info text and the info button are shown or hidden together by hasInfo.
			/// </summary>
			public void Show(string text, bool hasInfo)
			{
				_object.SetActive(true);
				_text.text = text;
				_infoText.SetActive(hasInfo);
				_infoButton.SetActive(hasInfo);
			}

			public Vector3 GetTooltipPosition()
			{
				return _infoButtonTransform.position;
			}
		}

		public void Init(ClanWarMapEditManager manager, int pointId)
		{
			_pointId = pointId;
			
			_mapInfo = manager.EditableMap;
			_editManager = manager;
			_editManager.ChangesMade += Refresh;
			
			_storage = ClanWarSquadStorage.CreateInstance(_storagePrefab, _storageContainer);
			
			_unitsPool = new UnitsPool();
			
			_changedSquads = new List<int>();
			
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += OnShortStateChanged;

			// Init resets the static sort so the dialog opens in slot order and RefreshSortButton
			// shows no sort message.
			_sortType = SortType.NONE;
			Refresh();
			RefreshSortButton();
		}
		

		/// <summary>
		/// When the server turns clan wars off, the handler unsubscribes itself and closes the
		/// dialog.
		/// </summary>
		private void OnShortStateChanged()
		{
			if (!Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsClanWarsEnabledOnServer())
			{
				Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= OnShortStateChanged;
				Hide(true);
			}
		}

		private void Refresh()
		{
			InitPoint();
			// A point id missing from the map leaves the view untouched. The blocker covers the
			// dialog while the point is not ready in the editor.
			if (_point != null)
			{
				_blocker.gameObject.SetActive(!_point.IsReadyInEditor);
				_storage.Init(_editManager, _pointId);
			}
		}

		private void InitPoint()
		{
			_point = _mapInfo.Points.FirstOrDefault(item => item.Id == _pointId);
			
			if (_point == null)
				return;
			
			_squads = _mapInfo.GetSquadsInPoint(_point.Id);
			
			_title.text = Localization.Get(_point.PointName);

			_rewardValue.text = StringUtils.FormatInt(_point.ActivityResource);
			
			// For example, 2 squads in a point with 5 slots shows "2/5".
			_squadsCountValue.text = _squads.Count + "/" + _point.MaxSlotsCount;
			
			RefreshSquads();
			RefreshDescription();
		}

		/// <summary>
		/// Builds one item for every slot index from 0 to MaxSlotsCount - 1, including empty slots.
		/// A slot receives units only when a squad has that SlotIndexId and the edit manager holds
		/// units for its character.
		/// </summary>
		private void RefreshSquads()
		{
			foreach (var variable in _squads)
			{
				Log.Logger.Log("characterId is " + variable.CharacterId + " info slotIndex point  " + variable.PointId + " index is " + variable.SlotIndexId);
			}
			
			_items = new List<IClanWarSquadCarouselItemInfo>();
			
			for (var i = 0; i < _point.MaxSlotsCount; ++i)
			{
				var data = new ClanWarSquadCarouselItemInfo(_mapInfo.SquadWasPlaced,
					i, _point.GetMaxUnitsInSquad(), _point.MaxSlotsCount, _point.CheckOnlyLocationRestrictions(), true, false, true, false, _unitsPool);
				
				var clanWarSquadInfo = _squads.FirstOrDefault(item => item.SlotIndexId == i);
				
				data.SetEditCallbacks(OnReplaceSquads, OnExtractSquad, OnChangeReplaceSlotIndex, OnReplaceSquadsConfirm, OnCancelReplace);
				
				if (clanWarSquadInfo != null && _editManager.HasUnits(clanWarSquadInfo.CharacterId))
				{
					var wrapper = _editManager.GetUnitsForSquad(clanWarSquadInfo.CharacterId);
					data.SetUnits(wrapper.Data.Player, wrapper.Data.UnitsList);
				}
				
				_items.Add(data);
			}

			// Sorting reorders only the list shown; slot indexes keep their values until
			// SaveSortedChanges.
			if (_sortType == SortType.SORT_BY_POWER)
			{
				_items.Sort(SortSquadsByPower);
			}
			else if (_sortType == SortType.SORT_BY_POWER_REVERSE)
			{
				_items.Sort(SortSquadsByPowerReverse);
			}

			_carousel.Init(_items, _itemPrefab, (item, data) => { item.Init(data); });
		}

		/// <summary>
		/// Filled slots come first, stronger squads ahead. With power 300 for a and 500 for b it
		/// returns 200, so b is placed before a.
		/// </summary>
		private int SortSquadsByPower(IClanWarSquadCarouselItemInfo a, IClanWarSquadCarouselItemInfo b)
		{
			var preSortResult = PreSort(a, b);
			if (preSortResult != 0)
			{
				return preSortResult;
			}
			var powerA = PowerHelper.FromSquad(a.Units);
			var powerB = PowerHelper.FromSquad(b.Units);
			return powerB - powerA;
		}

		/// <summary>
		/// Same rule as SortSquadsByPower, but weaker squads come first: 300 and 500 return -200,
		/// putting a ahead.
		/// </summary>
		private int SortSquadsByPowerReverse(IClanWarSquadCarouselItemInfo a, IClanWarSquadCarouselItemInfo b)
		{
			var preSortResult = PreSort(a, b);
			if (preSortResult != 0)
			{
				return preSortResult;
			}
			var powerA = PowerHelper.FromSquad(a.Units);
			var powerB = PowerHelper.FromSquad(b.Units);
			return powerA - powerB;
		}

		/// <summary>
		/// Returns -1 when only a has units and 1 when only b has units. Otherwise it returns 0,
		/// leaving the decision to the power comparison.
		/// </summary>
		private int PreSort(IClanWarSquadCarouselItemInfo a, IClanWarSquadCarouselItemInfo b)
		{
			var unitsA = a.Units;
			var unitsB = b.Units;
			if (unitsA != null && unitsB == null)
			{
				return -1;
			}
			if (unitsA == null && unitsB != null)
			{
				return 1;
			}
			if (unitsA == null && unitsB == null)
			{
				return 0;
			}
			return 0;
		}
		
		/// <summary>
		/// Writes the sorted order back as slot indexes. For example, a squad shown third gets slot
		/// 2. Every filled slot is then added to _changedSquads once; ids already there are not
		/// added again.
		/// </summary>
		private void SaveSortedChanges()
		{
			// With no sort, the view order already equals slot order, so there is nothing to
			// write.
			if (_sortType == SortType.NONE)
			{
				return;
			}
		
			for (var i = 0; i < _items.Count; i++)
			{
				if (_items[i].SquadOwner != null)
				{
					_items[i].SetSlotIndex(i);
					if (!_changedSquads.Contains(_items[i].SquadOwner.Id))
						_changedSquads.Add(_items[i].SquadOwner.Id);
				}
			}
		
			// Each recorded id is sent with its item's new SlotIndex and the squad's existing
			// SuitablePoints.
			var squads = new List<ClanWarSquadInfo>();
			foreach (var squadId in _changedSquads)
			{
				var item = _items.First(i => i.SquadOwner != null && i.SquadOwner.Id == squadId);
				var squad = _editManager.EditableMap.GetSquadIfExists(squadId);
				squads.Add(new ClanWarSquadInfo(squadId, _pointId, item.SlotIndex, squad.SuitablePoints));
			}
			_editManager.ReplaceSquads(squads);
			_changedSquads.Clear();
		}

		/// <summary>
		/// Discards the local swaps by rebuilding the items from map data, which still holds the
		/// unsent slot indexes.
		/// </summary>
		private void OnCancelReplace()
		{
			_replaceSquadId = 0;
			_changedSquads.Clear();
			
			RefreshSquads();
		}

		/// <summary>
		/// Dropping on the slot the squad came from changes nothing. Otherwise a pending sort is
		/// saved together with the swap in a single call.
		/// </summary>
		private void OnReplaceSquadsConfirm(int slotIndex)
		{
			if (slotIndex == _selectedSlotIndex)
				return;
			
			// With a sort active, SaveSortedChanges sends the recorded ids along with the sorted
			// order. The sort is then switched off and the plain send below is skipped.
			if (_sortType != SortType.NONE)
			{
				SaveSortedChanges();
				_sortType = SortType.NONE;
				RefreshSortButton();
				return;
			}
			// Every touched squad is sent with the slot its item now holds.
			var squads = new List<ClanWarSquadInfo>();
			foreach (var squadId in _changedSquads)
			{
				var replaceItem = _items.First(item => item.SquadOwner != null && item.SquadOwner.Id == squadId);
				var squad = _editManager.EditableMap.GetSquadIfExists(squadId);
				squads.Add(new ClanWarSquadInfo(squadId, _pointId, replaceItem.SlotIndex, squad.SuitablePoints));
			}
			_editManager.ReplaceSquads(squads);
			_changedSquads.Clear();
		}

		/// <summary>
		/// Swaps slot indexes between the picked squad's item and the item at the target slot. If
		/// the picked squad is in slot 1 and the target is 3, the picked squad gets 3 and the other
		/// item gets 1. Items are then re-sorted by slot, and the carousel is rebuilt and scrolled
		/// to the target.
		/// </summary>
		private void OnChangeReplaceSlotIndex(int slotIndex)
		{	
			var firstData = _items.FirstOrDefault(item => item.SquadOwner != null && item.SquadOwner.Id == _replaceSquadId);
			var secondData = _items.FirstOrDefault(item => item.SlotIndex == slotIndex);
			var temp = firstData.SlotIndex;
			firstData.SetSlotIndex(slotIndex);
			secondData.SetSlotIndex(temp);
			
			_items.Sort((arg1, arg2) => { return arg1.SlotIndex - arg2.SlotIndex; });
			
			_carousel.Init(_items, _itemPrefab, (item, data) => { item.Init(data); });
			_carousel.ScrollToItem((ClanWarSquadCarouselItemInfo item) => item.SlotIndex == slotIndex, true);
			
			// The picked squad was already recorded in OnReplaceSquads; only a filled target slot
			// adds its id here.
			if (secondData.SquadOwner != null && !_changedSquads.Contains(secondData.SquadOwner.Id))
				_changedSquads.Add(secondData.SquadOwner.Id);
		}

		private void OnExtractSquad(int slotIndex)
		{
			// Any pending swap is dropped first, and the slot is then looked up in the rebuilt
			// items.
			OnCancelReplace();
			var item = _items.FirstOrDefault(data => data.SlotIndex == slotIndex);
			var squad = _mapInfo.GetSquadIfExists(item.SquadOwner.Id);

			_editManager.ExtractSquad(squad);
		}

		private void OnReplaceSquads(int slotIndex)
		{
			_selectedSlotIndex = slotIndex;
			// Reads SquadOwner directly, so this is reached only for a filled slot.
			_replaceSquadId = _items.FirstOrDefault(item => item.SlotIndex == slotIndex).SquadOwner.Id;
			
			foreach (var item in _items)
			{
				// Only the picked slot shows its replace content; every other item has it switched
				// off.
				item.ShowReplaceContent = item.SlotIndex == slotIndex;
			}
			
			_changedSquads.Add(_replaceSquadId);
		}

		protected void OnDestroy()
		{
			// A pending sorted order is saved before the handlers are removed, so closing the
			// dialog keeps it.
			SaveSortedChanges();
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= OnShortStateChanged;
			_editManager.ChangesMade -= Refresh;

			if (_unitsPool != null)
				_unitsPool.Clear();
		}

		private void RefreshDescription()
		{
			// Location restrictions take the warning block, which offers the info button only when
			// modifier text exists. Otherwise the normal block shows the modifier text under a
			// caption, or the edit hint alone.
			var text = _point.GetModifiersAndSquadRestrictionsLocalizedText();
			if (_point.HasLocationRestrictions())
			{
				_normalPointDescriptionBlock.Hide();

				_warningPointDescriptionBlock.Show(_point.GetLocationRestrictionsText(), !string.IsNullOrEmpty(text));
			}
			else
			{
				_warningPointDescriptionBlock.Hide();
				if (!string.IsNullOrEmpty(text))
				{
					_normalPointDescriptionBlock.Show(
						Localization.Get("LID.ClanWar.ClanWarPoint.DescriptionCaption"), text);
				}
				else
				{
					_normalPointDescriptionBlock.Show(Localization.Get("LID.ClanWars.EditSquads.Hint"));
				}
			}
		}

		/// <summary>
		/// Shows the point's modifier and restriction text in a tooltip placed at the warning
		/// block's info button.
		/// </summary>
		public void OnRestrictionsInfoClick()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Tooltips.SimpleTooltipWithHeaderVerticalLeftAligned>(
				GetComponentInParent<GuiBase>(), _warningPointDescriptionBlock.GetTooltipPosition());
			
			tooltip.Init(Localization.Get("LID.ClanWar.ClanWarPoint.PointInfoHeader"), _point.GetModifiersAndSquadRestrictionsLocalizedText());
		}

		[Header("Sort")]
		
		[SerializeField]
		private Image _sortArrow;
		[SerializeField]
		private Image _sortBackground;

		/// <summary>
		/// Static, so the value is shared by every instance and outlives the dialog; Init sets it
		/// back to NONE.
		/// </summary>
		private static SortType _sortType;
		
		/// <summary>
		/// Sorting changes only the view; nothing is sent until a swap is confirmed or the dialog
		/// is destroyed.
		/// </summary>
		public void OnSortClick()
		{
			var newSortValue = (int) _sortType;
			newSortValue++;
			var sortTypes = Enum.GetNames(typeof(SortType)).Length;
			// With three names, SORT_BY_POWER_REVERSE (2) plus one gives 3, which wraps back to
			// NONE (0).
			if (newSortValue >= sortTypes)
			{
				newSortValue = 0;
			}
			_sortType = (SortType)newSortValue;
			RefreshSortButton();
			RefreshSquads();
		}

		/// <summary>
		/// NONE hides the arrow and resets the background to white. Each sort state shows the arrow
		/// in its own rotation, tints the background and shows a localized message about the new
		/// order.
		/// </summary>
		private void RefreshSortButton()
		{
			if (_sortType == SortType.NONE)
			{
				_sortArrow.gameObject.SetActive(false);
				_sortBackground.color = Color.white;
			}
			else if (_sortType == SortType.SORT_BY_POWER)
			{
				_sortArrow.gameObject.SetActive(true);
				_sortBackground.color = UIUtils.HexToColor("FFCC00FF");
				_sortArrow.transform.rotation = new Quaternion(180f, 0f, 0f, 0f);
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.EditSquads.SortByPower"));
			}
			else if (_sortType == SortType.SORT_BY_POWER_REVERSE)
			{
				_sortArrow.gameObject.SetActive(true);
				_sortBackground.color = UIUtils.HexToColor("FFCC00FF");
				_sortArrow.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.EditSquads.SortByPowerReverse"));
			}
		}
	}
}
