/*
 * Shows a festival point on the travel map and opens its travel dialog on click. Init reads the
 * point's restrictions and whether its id is in the passed PvE travel list, then picks the icon. A
 * click checks in that order: it shows a completed message, the festival travel info dialog, or
 * the unmet requirement texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sh.Restrictions;
using Sh.Settings;
using Sh.UI;
using Sh.UI.BattleMap;
using Sh.Restrictions.Context;
using Sh.UnityUI.Dialogs;

namespace Sh.UnityUI.Screens.BattleMap
{
	public class TravelPointFestivalView : TravelPointConcreteView
	{
#pragma warning disable 0649
		[SerializeField]
		private SpriteStorage _sprites;

		[SerializeField]
		private Text _fakeTitleTransform;
#pragma warning restore 0649

		private bool _completed;
		private Vector2 _iconOffset;
		private TravelPoint _travelPoint;
		private int _currentZoneId;
		private BattleMapScreen _baseScreen;
		private RestrictionsCollection _restrictions;

		public override Vector2 IconOffset
		{
			get
			{
				return _iconOffset;
			}
		}

		public void Init(TravelPointView baseView, BattleMapScreen baseScreen, TravelPoint travelPoint, int zoneId)
		{
			Init(baseView);
			_travelPoint = travelPoint;
			_currentZoneId = zoneId;
			_baseScreen = baseScreen;
			_restrictions = new RestrictionsCollection(travelPoint.RestrictionsList);
			_completed = Main.Instance.Session.TravelMap.PvE.GetPassedTravelList().IndexOf(_travelPoint.Id) >= 0;
			
			UpdateFestivalIcon();
			_icon.SetNativeSize();
		}

		private void UpdateFestivalIcon()
		{
			// Sprite names build on the point's Icon: e.g. Icon "x" gives "xPassed" or "xLocked".
			// Only the passed sprite falls back to a default when it is missing.
			if (_completed)
			{
				_iconOffset = new Vector2(0, -40f);
				var passed = _sprites.GetSprite(_travelPoint.Icon + "Passed");
				if (passed == null)
				{
					passed = _sprites.GetSprite("iconFestivalPassedDefault");
				}
				_icon.sprite = passed;
			}
			else if (CheckRestrictions())
			{
				_icon.sprite = _sprites.GetSprite(_travelPoint.Icon);
			}
			else
			{
				// Locked and passed icons sit lower through their offsets, while the open icon
				// keeps zero.
				_iconOffset = new Vector2(0, -20f);
				_icon.sprite = _sprites.GetSprite(_travelPoint.Icon + "Locked");
			}
		}

		public override void HandleClick()
		{
			ShowFestivalTravelDialog();
		}

		public override RectTransform TitleTransform
		{
			get
			{
				// Returns the transform of _fakeTitleTransform; this view sets no text on it.
				return _fakeTitleTransform.rectTransform;
			}
		}

		private void ShowFestivalTravelDialog()
		{
			// There is no invasion case here, so a passed festival point only ever shows the
			// message.
			if(_completed)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.PveCompleted"));
			}
			else if (CheckRestrictions())
			{
				if (_baseScreen != null)
				{
					// Resources stay hidden while the dialog is open and return through its close
					// callback.
					_baseScreen.SetResourcesVisible(false);
				}
				var travelInfoDialog = Main.Instance.GuiManager.ShowDialog<TravelInfoDialog>();
				travelInfoDialog.InitFestival(_travelPoint, _currentZoneId);
				if (_baseScreen != null)
				{
					travelInfoDialog.AddCloseCallback(() => {
						_baseScreen.SetResourcesVisible(true);
					});
				}
			}
			else
			{
				ShowRestrictionDescriptions();
			}
		}

		private bool CheckRestrictions()
		{
			return _restrictions.Check(RestrictionContext.Simple);
		}

		private void ShowRestrictionDescriptions()
		{
			var result = _restrictions.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
			foreach (var desc in result.NotCompletedData)
			{
				Main.Instance.GuiManager.ShowMessage(desc);
			}
		}

		public override ICollection<TravelPoint.Types.Way> WaysList
		{
			get
			{
				return _travelPoint.WaysList;
			}
		}

		public override bool IsComplete()
		{
			return _completed;
		}
	}
}
