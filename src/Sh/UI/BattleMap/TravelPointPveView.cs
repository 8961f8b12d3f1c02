/*
 * Shows a PvE or boss point on the travel map and chooses what a click opens. Init reads the
 * point's restrictions, whether it is passed and its boss rewards, then sets the icon and title
 * from them. A click opens the travel info dialog when the restrictions pass. When they fail but
 * boss rewards exist, it opens the boss rewards chest. Otherwise it takes the PvE branch, which
 * shows a completed message or the unmet requirement texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Screens;
using Sh.UnityUI.Screens.BattleMap;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.ClientCore.Scripts.UnityUI.Dialogs.TravelInfo;

namespace Sh.UI.BattleMap
{
	public class TravelPointPveView : TravelPointConcreteView
	{
#pragma warning disable 0649
		[SerializeField]
		private SpriteStorage _sprites;

		[SerializeField]
		private Text _title;

		[SerializeField]
		private GameObject _animatedBossIcon;
#pragma warning restore 0649

		/// <summary>
		/// True when the point id is in the passed travel list at Init time; nothing updates it
		/// later.
		/// </summary>
		private bool _completed;
		private bool _underInvasion;
		private Vector2 _iconOffset;
		private TravelPoint _travelPoint;
		private int _currentZoneId;
		private BattleMapScreen _baseScreen;
		private RestrictionsCollection _restrictions;
		private IList<RewardInfoFromDescription> _bossRewardList;

		public override Vector2 IconOffset
		{
			get
			{
				return _iconOffset;
			}
		}

		public void Init(TravelPointView baseView, BattleMapScreen baseScreen, TravelPoint travelPoint, 
		                 int zoneId, bool underInvasion)
		{
			Init(baseView);
			_travelPoint = travelPoint;
			_currentZoneId = zoneId;
			_baseScreen = baseScreen;
			_underInvasion = underInvasion;
			_restrictions = new RestrictionsCollection(travelPoint.RestrictionsList);
			_completed = Main.Instance.Session.TravelMap.PvE.GetPassedTravelList().IndexOf(_travelPoint.Id) >= 0;
			_bossRewardList = Main.Instance.Session.TravelMap.PvE.GetBossRewardsForPoint(_travelPoint.Id);

			UpdateIcon();
			_icon.SetNativeSize();
			// The title shows on the next goal (not passed, restrictions met) or on any invaded
			// point, and an invasion also swaps its text.
			_title.gameObject.SetActive(IsNextGoal() || _underInvasion);
			_title.text = _underInvasion ?
				Localization.Get("LID.Invasion.TravelPoint") :
				Localization.Get(_travelPoint.Title);
		}

		public override void HandleClick()
		{
			// Example: with restrictions met, the info dialog opens even if boss rewards exist.
			// With restrictions unmet and two boss rewards, the chest opens. With restrictions
			// unmet and no rewards, the call falls to ShowPveDialog's restriction messages, or to
			// its completed message.
			if (CheckRestrictions() || !HasBossRewards())
			{
				ShowPveDialog();
			}
			else
			{
				ShowBossRewardsChest();
			}
		}

		private bool HasBossRewards()
		{
			return _bossRewardList != null && _bossRewardList.Count > 0;
		}

		private void ShowBossRewardsChest()
		{
			bool isBossTutorial = Main.Instance.Session.Tutorial.IsSubtutorialSchedulingNow();
			var dialog = Main.Instance.GuiManager.ShowDialog<TravelPointBossRewardsDialog>();
			dialog.Init(_bossRewardList);
			// During a subtutorial, the unmet requirement texts are shown after the chest dialog
			// opens.
			if (isBossTutorial && !CheckRestrictions())
			{
				ShowRestrictionDescriptions();
			}
		}

		public override RectTransform TitleTransform
		{
			get
			{
				return _title.rectTransform;
			}
		}

		private void UpdateIcon()
		{
			// The order of checks sets priority: invasion, then passed, then boss rewards, then
			// met or locked restrictions. The offsets move each icon down, and the boss-reward
			// branch leaves the offset at zero.
			if(_underInvasion)
			{
				_iconOffset = new Vector2(0, -30f);
				_icon.sprite = _sprites.GetSprite("icon_invasion");
			}
			else if(_completed)
			{
				_iconOffset = new Vector2(0, -40f);
				_icon.sprite = _sprites.GetSprite("icon_pve_passed");
			}
			else if (HasBossRewards())
			{
				ShowAnimatedBossIcon();
			}
			else if (CheckRestrictions())
			{
				_icon.sprite = _sprites.GetSprite(_travelPoint.PointType == TravelPoint.Types.Type.PVE ? "icon_pve" : "icon_boss");
			}
			else
			{
				_iconOffset = new Vector2(0, -20f);
				_icon.sprite = _sprites.GetSprite(_travelPoint.PointType == TravelPoint.Types.Type.PVE ?
				                                  "icon_pve_locked" : "icon_boss_locked");
			}
		}

		private void ShowAnimatedBossIcon()
		{
			// The static icon is hidden and an animated copy is created as a child of this view in
			// its place.
			_icon.gameObject.SetActive(false);
			Instantiate(_animatedBossIcon, transform, false);
		}

		private void ShowPveDialog()
		{
			// A passed point under invasion skips the completed message and can open the dialog
			// again.
			if(_completed && !_underInvasion)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.PveCompleted"));
			}
			else if (CheckRestrictions())
			{
				if (_baseScreen != null)
				{
					// Resources are hidden while the dialog is open and brought back by its close
					// callback; both steps need the screen.
					_baseScreen.SetResourcesVisible(false);
				}
				var travelInfoDialog = Main.Instance.GuiManager.ShowDialog<TravelInfoDialog>();
				
				if (_underInvasion)
				{
					travelInfoDialog.InitInvasion(_travelPoint, _currentZoneId);
				}
				else
				{
					travelInfoDialog.InitSimple(_travelPoint, _currentZoneId);
				}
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
			// One message is shown for each unmet restriction description.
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

		private bool IsNextGoal()
		{
			return !_completed && CheckRestrictions();
		}

		private TravelZone CurrentZone
		{
			get
			{
				return DataHelper.TravelMap.GetZoneById(_currentZoneId);
			}
		}
	}
}
