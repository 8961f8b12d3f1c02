/*
 * Heads-up display for the battle map, showing resource bars, a level bar and the owner's rating.
 * Start creates the resource bars, and a visibility request that arrives before then is held and
 * applied once they exist. Init stores the level-bar click callback, creates the level bar on
 * first use and fills in the rating. A static helper opens a resource tooltip beside a resource
 * progress bar.
 */
using System;
using static Sh.Settings.Resources.Types;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap
{
	public class ScreenHUD : MonoBehaviour
	{
		[SerializeField] protected LevelBar _levelBarPrefab;
		[SerializeField] private RectTransform _levelBarContainer;
		[SerializeField] private Text _rating;
		[SerializeField] private GameObject _ratingButton;

		private FullScreenResources _resources;
		private LevelBar _levelBar;
		private Action _onLevelBarClicked;
        /// <summary>
        /// Visibility requested before Start; Start applies it and then clears it.
        /// </summary>
        private IFullScreenResourcesVisibility _resourcesVisibilityToSetOnCreateResources;

    	protected virtual void Start()
		{
			_resources = Main.Instance.AddResourceProgressBarsTo(transform, Game.Instance.Location.OurResources, true);
			_resources.SetGridAnchoredPositionX(-36f);
			_resources.SetDiamondsButtonVisible(true);
            if (_resourcesVisibilityToSetOnCreateResources != null)
            {
                _resources.SetResourcesVisibility(_resourcesVisibilityToSetOnCreateResources);
                _resourcesVisibilityToSetOnCreateResources = null;
            }

			// The rating button may be unset in the prefab; when present, it follows the AB-test
			// PvP flag.
			if (_ratingButton != null)
			{
				_ratingButton.SetActive(Main.Instance.Session.ABTesting.IsPvpButtonsEnabled());
			}
		}

        public void SetResourcesVisibility(IFullScreenResourcesVisibility value)
        {
            if (_resources != null)
                _resources.SetResourcesVisibility(value);
            else
                _resourcesVisibilityToSetOnCreateResources = value;
        }

		/// <summary>
		/// The bar is instantiated once and reused by later Init calls; its own Init is skipped
		/// when no click callback was given.
		/// </summary>
		private void InitLevelBar(LevelBar.LevelBarType type)
		{
			if (_levelBar == null)
				_levelBar = Instantiate(_levelBarPrefab, _levelBarContainer, false);

			if (_onLevelBarClicked != null)
				_levelBar.Init(_onLevelBarClicked, type);

            _levelBar.UpdateLevel();
		}

		public virtual void Init(Action onLevelBarClicked, LevelBar.LevelBarType type)
		{
			_onLevelBarClicked = onLevelBarClicked;
			InitLevelBar(type);
			InitCharacterInfo();
		}

		private void InitCharacterInfo()
		{
			BaseLocation location = Game.Instance.Location;

			_rating.text = StringUtils.FormatInt(location.Owner.Rating);

			_levelBar.UpdateLevel();
		}

		// из-за того, что метод статический, его толком не найти перекрестными связями - нужно будет явно закинуть вьюшку
		public static void ShowResourceHint(BaseProgressBar progressBar, GuiBase owner)
		{
			// Rejects null arguments and any bar that is not a ResourceProgressBar. The tooltip is
			// placed at the resource point's position, shifted right by half that point's width.
			if (owner == null)
				throw new ArgumentNullException("owner");
			if (progressBar == null)
				throw new ArgumentNullException("progressBar");

			var resourceProgressBar = progressBar as ResourceProgressBar;
			if (resourceProgressBar == null)
				throw new Exception("Try to show resource hint for not resource progress bar");

			RectTransform point = resourceProgressBar.GetResourcePoint();
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Tooltip>(owner, point.position + new Vector3(point.sizeDelta.x / 2, 0));
			tooltip.SetAlignment(BaseTooltip.TooltipAlignment.Vertical);
			Sh.Settings.ResourceType type = resourceProgressBar.ResourceType;
			tooltip.Init(type);
		}

		/// <summary>
		/// Unlike SetResourcesVisibility, this does nothing before Start has created the bars, and
		/// the request is not remembered.
		/// </summary>
		public void SetResourcesVisible(bool visible)
		{
			if (_resources != null)
			{
				_resources.SetVisible(visible);
			}
		}
	}
}
