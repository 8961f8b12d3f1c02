/*
 * Drives a star-rating prompt. Awake starts loading the image and wires each star back to
 * OnRateStarClicked, and the owner must call Init to supply the delay and rate callbacks. Clicking
 * a star stores its id, highlights the stars up to it, and swaps the description for the rate
 * button. The rate button sends a statistic and passes the stored rating to the rate callback.
 * Delay or back calls the delay callback. Both paths then close the dialog.
 */
using System;
using System.Collections.Generic;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.RateMe {
public class RateMeDialog : global::Sh.UnityUI.BaseDialog {
	[SerializeField] private Image _frogusImage;
	[SerializeField] private List<RateMeStar> _stars;
	[SerializeField] private RectTransform _rateButton;
	[SerializeField] private Text _description;
	[SerializeField] private RawIconLoader _iconLoader;

	private Action _delayClickedAction;
	private Action<int> _rateClickedAction;

	/// <summary>
	/// Stays 0 until a star is clicked; the rate button only becomes visible from
	/// OnRateStarClicked, so a rating is normally set before it can be pressed.
	/// </summary>
	private int _selectedRating;

	protected void Awake() {
		// The image stays in its prefab state until the icon has loaded; only the completion
		// callback activates it.
		_iconLoader.Load(_frogusImage, () => {
			_frogusImage.gameObject.SetActive(true);
		}, "FrogusRateMe");

		foreach (var star in _stars) {
			star.Init(OnRateStarClicked);
		}
	}

	public void Init(Action onDelayClicked, Action<int> onRateClicked) {
		_delayClickedAction = onDelayClicked;
		_rateClickedAction = onRateClicked;
	}

	public void OnDelayClicked() {
		if (_delayClickedAction != null)
			_delayClickedAction();

		Hide(false);
	}

	public void OnRateButtonClicked() {
		global::Sh.ServerInteraction.StatisticsCommands.SendCommonStatistics(global::Sh.Settings.ClientStatisticsType.RATE_GAME_CLICKED);

		if (_rateClickedAction != null)
			_rateClickedAction(_selectedRating);

		Hide(false);
	}

	public void OnRateStarClicked(int id) {
		_selectedRating = id;

		foreach (var star in _stars) {
			// Cumulative highlight: clicking the star with id 3 selects every star whose id is 3
			// or less and deselects the rest.
			star.Select(star.GetId() <= id);
		}

		_description.gameObject.SetActive(false);
		_rateButton.gameObject.SetActive(true);
	}

	public override void HandleBack() {
		// Back behaves exactly like the delay button, so it also reports a postponed prompt.
		OnDelayClicked();
	}

	public override bool ShouldBeClosedByClickOutside() {
		return false;
	}
}
}
