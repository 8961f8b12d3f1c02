/*
 * Slides a content container up to show the unit list and down to hide it. It forwards the
 * preferred stat, production mode, selection and drop action to a PageControlUnits. ShowUnits and
 * HideUnits are guarded by a shown flag, so repeated calls start no new tween and raise no new
 * event. Refresh reselects a unit by the preferred stat, but only while the list is shown.
 */
using Sh.UI;

namespace Sh.UnityUI
{
	using UnityEngine;
	using System;
	using Dialogs.Components;
	using Settings;
	using Units;
	
	public class UnitManagementPanel : MonoBehaviour
	{
		[SerializeField]
		PageControlUnits _pageControl;

		[SerializeField]
		UnityEngine.UI.Text _roomDescription;

		[SerializeField]
		UnityEngine.RectTransform _content;

		[SerializeField]
		UnityEngine.RectTransform _customRoomDescriptionContent;

		[SerializeField]
		private int _yOffsetShow = 229;

		[SerializeField]
		private int _yOffsetHide = -460;

		private bool _isUnitsShown;

		/// <summary>
		/// Stays null until SetPreferedUnitStat is called, and it is passed to SelectByStat as it
		/// is.
		/// </summary>
		private UnitStat? _preferedUnitStat;

		public Action OnShowUnits;

		public Action OnHideUnits;

		public void SetPreferedUnitStat(UnitStat stat, bool forProdiuction)
		{
			_preferedUnitStat = stat;
			_pageControl.IsForProduction = forProdiuction;
		    _pageControl.SetPreferredStat(stat);
		}

		public void SetRoomDescription(string text)
		{
			_roomDescription.text = text;
		}

		#region Show/Hide logics

		public void ShowUnits()
		{
			if (_isUnitsShown)
			{
				return;
			}

			_isUnitsShown = true;
			// The tween moves only y over 0.75 seconds and keeps x. OnShowUnits fires as soon as
			// the tween starts, not when it ends.
			var move = TweenPosition.Begin(_content.gameObject, 0.75f, new Vector3(_content.localPosition.x, _yOffsetShow));
			move.method = UITweener.Method.EaseOut;
			if (OnShowUnits != null)
			{
				OnShowUnits();
			}
		}

		public void HideUnits()
		{
			if (!_isUnitsShown)
			{
				return;
			}

			_isUnitsShown = false;
			var move = TweenPosition.Begin(_content.gameObject, 0.75f,  new Vector3(_content.localPosition.x, _yOffsetHide));
			move.method = UITweener.Method.EaseOut;
			if (OnHideUnits != null)
			{
				OnHideUnits();
			}
		}
		#endregion //Show/Hide logics

		public void Refresh()
		{
			if (_isUnitsShown)
			{
				_pageControl.SelectByStat(_preferedUnitStat, true);
			}
		}
        
        public void DeselectUnit()
        {
            _pageControl.DeselectUnit();
        }

	    public void SetSelectedUnit(int unitId) 
        {
            _pageControl.SetSelectedUnit(unitId);
        }

	    public void SetUnitDropAction(Func<DragItemBase, DragItemBase, bool> dropAction)
	    {
			_pageControl.OnDropUnitCallback = dropAction;
		}

		public void SetCustomRoomDescriptionContent(GameObject content)
		{
			// Existing children are destroyed before the new content is attached. Passing false
			// keeps the content's local position and scale relative to its new parent.
			Sh.UI.UIUtils.DestroyChildren(_customRoomDescriptionContent.transform);
			content.transform.SetParent(_customRoomDescriptionContent.transform, false);
		}

	}
}
