/*
 * Scouting variant of the HUD that also lists the win rewards, the rating gain and loss, and any
 * clan-resource gain for the scouted PvP point.
 */
using System;
using static Sh.Settings.Resources.Types;
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.Components
{
	public class ScoutScreenHUD : ScreenHUD
	{
		[SerializeField] private Text _winRatingText;
		[SerializeField] private Text _winClanResourceText;
		[SerializeField] private GameObject _winClanResourceObject;
		[SerializeField] private RectTransform _pricesContainer;
		[SerializeField] private PriceView _pricePrefab;
		[SerializeField] private RectTransform _defeatPanel;
		[SerializeField] private Text _defeatRating;

		private ScoutedLocation _location;

		/// <summary>
		/// Replaces the base Start instead of extending it: resource bars come from the scouted
		/// location, offset −30, with no diamonds button. Init must run first because _location is
		/// set there.
		/// </summary>
		protected override void Start()
		{
			var progress = Main.Instance.AddResourceProgressBarsTo(transform, _location.OurResources, true);
			progress.SetGridAnchoredPositionX(-30f);
			progress.SetDiamondsButtonVisible(false);
			InitRewards();
		}

		public override void Init(Action onLevelClicked, LevelBar.LevelBarType type)
		{
			// Stays null when the current location is not a ScoutedLocation.
			_location = Game.Instance.Location as ScoutedLocation;
			base.Init(onLevelClicked, type);
		}

		private void InitRewards()
		{
			foreach (var item in _location.PvpPointInfo.WinRewards.ValuesList)
			{
				// Ресурс не выбрали, скипаем
				if (!_location.OurResources.Max.Contains(item.Type))
					continue;

				var priceItem = Instantiate(_pricePrefab);
				priceItem.Init(item.Type, item.Value, Color.white);
				priceItem.transform.SetParent(_pricesContainer, false);
			}
			_winRatingText.text = StringUtils.FormatInt(_location.PvpPointInfo.RatingDelta.WinDelta);
			_defeatRating.text = StringUtils.FormatInt(_location.PvpPointInfo.RatingDelta.LoseDelta);
			// Places the defeat panel under the reward list at the container's y, minus 54 per
			// reward, minus half the panel's height. Three rewards and a panel 40 high give
			// container y − 182.
			_defeatPanel.position = new Vector3(_defeatPanel.position.x, _pricesContainer.position.y - _pricesContainer.childCount * 54 - _defeatPanel.sizeDelta.y / 2);

			if (_location.PvpPointInfo.HasClanResourceDelta)
			{
				_winClanResourceObject.SetActive(true);
				_winClanResourceText.text = StringUtils.FormatInt(_location.PvpPointInfo.ClanResourceDelta);
			}
			else
				_winClanResourceObject.SetActive(false);
		}
	}
}
