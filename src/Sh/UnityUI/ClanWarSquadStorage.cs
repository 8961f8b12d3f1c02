/*
 * Shows the squads pulled off the clan-war map during map editing as a sliding carousel, and lets
 * the user put one back onto the selected point. Init binds a ClanWarMapEditManager and a point
 * id, then Refresh rebuilds the carousel immediately and again on each ChangesMade event from that
 * manager. A replace click checks for a free slot and for the squad's allowed points before asking
 * the manager to place the squad. All carousel items share one UnitsPool, which is cleared when
 * the panel hides, is disabled or is destroyed, and is replaced on each Init.
 */
using System;
using System.Collections.Generic;
using Sh.Clans.ClanWars;
using Sh.Clans.ClanWars.MapInfo;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ClanWarSquadStorage : MonoBehaviour
	{
		#region  Data memebers
		[SerializeField] private Text _emptyDescription;
		[SerializeField] private Text _filledDescription;
		[SerializeField] private VerticalSlidingPanel _slidingBehaviour;
		[SerializeField] private ClanWarExtractedUnitsCarousel _carousel;

		/// <summary>
		/// Set by Init and read by Refresh and by click handling, so Init must run before either.
		/// </summary>
		private ClanWarMapEditManager _manager = null;
		/// <summary>
		/// Zero means no point is selected: the filled text shows the exit warning and replace
		/// clicks are ignored.
		/// </summary>
		private int _pointId;
		/// <summary>
		/// Keeps repeated Init calls from adding Refresh to ChangesMade more than once, and tells
		/// OnDestroy whether there is a handler to remove.
		/// </summary>
		private bool _subscribed = false;
		private UnitsPool _unitsPool;
		#endregion

		/// <summary>
		/// Receives the new hidden state each time the sliding panel changes state.
		/// </summary>
		public Action<bool> PanelHidden { private get; set; }
		public bool IsHidden
		{
			get { return _slidingBehaviour.IsHidden; }
		}


		#region UnityEvents
		private void OnEnable()
		{
			_slidingBehaviour.HiddenStateChanged += OnHiddenStateChanged;
		}

		private void OnDisable()
		{
			_slidingBehaviour.HiddenStateChanged -= OnHiddenStateChanged;
			ClearUnitsPool();
		}
		/// <summary>
		/// Forwards the state first, then releases pooled units if the panel has just become
		/// hidden.
		/// </summary>
		private void OnHiddenStateChanged()
		{
			if (PanelHidden != null)
				PanelHidden(_slidingBehaviour.IsHidden);

			if (_slidingBehaviour.IsHidden)
				ClearUnitsPool();
		}

		protected void OnDestroy()
		{
			if (_subscribed)
                _manager.ChangesMade -= Refresh;

			ClearUnitsPool();
		}
		#endregion


		#region Static members
		/// <summary>
		/// Parents the copy without keeping its world position, then resets scale and anchored
		/// position so it sits at the container's anchor whatever transform the prefab was saved
		/// with.
		/// </summary>
		public static ClanWarSquadStorage CreateInstance(ClanWarSquadStorage prefab, RectTransform container)
		{
			var copy = GameObject.Instantiate(prefab);
			copy.transform.SetParent(container, false);
			var copyRectTransform = (RectTransform)copy.transform;
			copyRectTransform.localScale = Vector3.one;
            copyRectTransform.anchoredPosition = Vector3.zero;
			return copy;
		}
		#endregion


		public void Init(ClanWarMapEditManager manager, int pointId = 0)
		{
			// Clears the previous pool before replacing it, so units held since an earlier Init
			// are released.
			ClearUnitsPool();

			_unitsPool = new UnitsPool();
			_manager = manager;
			_pointId = pointId;
			Refresh();

			if (!_subscribed)
			{
				_manager.ChangesMade += Refresh;
				_subscribed = true;
			}
		}

		private void ClearUnitsPool()
		{
			if (_unitsPool != null)
				_unitsPool.Clear();
		}

		private void Refresh()
		{
			// The two description texts are mutually exclusive: with zero squads only the empty
			// text shows.
			var squads = _manager.GetSortedExtractedSquads();
			_emptyDescription.gameObject.SetActive(squads.Count == 0);
			_filledDescription.gameObject.SetActive(squads.Count > 0);
			
			if (_pointId == 0)
				_filledDescription.text = Localization.Get("LID.ClanWar.MapUi.EditMode.ExitWarning");
			else
			{
				var point = _manager.EditableMap.GetPointById(_pointId);
				_filledDescription.text = Localization.Get("LID.ClanWar.MapUi.EditMode.Hint", Localization.Get(point.PointName));
			}

			var infos = new List<ClanWarExtractedSquadItemInfo>();

			foreach (var wrapper in squads)
			{
                // Each item is told whether the selected point appears in that squad's
                // SuitablePoints list.
                var squadInfo = _manager.GetExtractedSquad(wrapper.Data.Player.Id);
				infos.Add(new ClanWarExtractedSquadItemInfo(wrapper, OnSuqadReplaceClicked, 
                    squadInfo.SuitablePoints.IndexOf(_pointId) >= 0, _unitsPool));
			}

			_carousel.RefreshWithNewData(infos, CarouselRefreshStrategy.RememberRectIndex);
		}		

		private void OnSuqadReplaceClicked(ClanWarExtractedSquadItemInfo info)
		{
			if (_pointId == 0)
				return;

            // A negative index means the point has no free slot. This is checked before the
            // restriction test, so a full point shows the full-point dialog even for a squad that
            // is not allowed there.
            var placementSlotIndex = _manager.EditableMap.GetFirstSuitableSlotIndexInPoint(_pointId);
			if (placementSlotIndex < 0)
            {
                // эта проверка может быть неактуальна, поскольку сквад возвращать можно
                var notPlacementDialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                notPlacementDialog.InitOkDialog(
                    Localization.Get("LID.ClanWar.Edit.CantReplace.FullPoint.Title"),
                    Localization.Get("LID.ClanWar.Edit.CantReplace.FullPoint.Description"),
                    Localization.Get("LID.Ok")
                );
                return;
            }
            
            // проверка на возможность размещения сквада в данном поинте
            var squadInfo = _manager.GetExtractedSquad(info.Player.Id);
            if (squadInfo.SuitablePoints.IndexOf(_pointId) < 0)
            {
                var pointInfo = _manager.EditableMap.GetPointById(_pointId);

                var noRestrictionsDialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                noRestrictionsDialog.InitOkDialog(
                    Localization.Get("LID.ClanWar.Edit.CantReplace.Restrictions.Title"),
                    Localization.Get("LID.ClanWar.Edit.CantReplace.Restrictions.Description", pointInfo.PointName),
                    Localization.Get("LID.Ok")
                );
                return;
            }

			if (placementSlotIndex >= 0)
				_manager.PlaceSquad(info.Player.Id, _pointId, placementSlotIndex);
		}

		public void ShowExpandButton(bool show)
		{
			_slidingBehaviour.ShowExpandButton(show);
		}


		public void HideImmediate()
		{
			_slidingBehaviour.HideImmediate();
		}


		/// <summary>
		/// Toggles only while hidden, so calling Show on an open panel leaves it open.
		/// </summary>
		public void Show()
		{
			if (_slidingBehaviour.IsHidden)
				_slidingBehaviour.ToggleState();
		}
	}
}
