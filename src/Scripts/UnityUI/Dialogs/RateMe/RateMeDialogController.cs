/*
 * Reacts to each rate-me state from the server by deciding whether to queue the rating dialog, and
 * writes updated state back through RateMeCommands. The constructor subscribes Init to
 * OnStateInit, and Destroy must be called to unsubscribe. Init stores the state and settings that
 * every later callback reads. CheckForShow applies the show rules, and OnDialogShown hands the
 * dialog its two callbacks. Rating or postponing each sends a fresh RateMeState.
 */
using Scripts.ServerInteraction.Commands;
using Sh;
using Sh.ServerInteraction;
using Sh.Utils;

namespace Scripts.UnityUI.Dialogs.RateMe {
public class RateMeDialogController {
	private RateMeState _state;
	private global::Sh.Settings.GlobalSettings.Types.RateMeDialogSettings _settings;

	public RateMeDialogController() {
		RateMeCommands.OnStateInit += Init;
	}

	/// <summary>
	/// Each OnStateInit replaces _state and rereads the settings; when the feature is disabled or
	/// CheckForShow fails, nothing is queued.
	/// </summary>
	private void Init(RateMeState state) {
		_state = state;
		_settings = DataHelper.GlobalSettings.RateMeDialogSettings;

		if (!_settings.Enable)
			return;

		if (!CheckForShow())
			return;

		Main.Instance.GuiManager.DialogsQueue.ShowQueuedDialog<RateMeDialog>(OnDialogShown);
	}

	private void OnDialogShown(global::Sh.UnityUI.BaseDialog dialog) {
		var rateMeDialog = dialog as RateMeDialog;
		// The cast assumes the queue returns the RateMeDialog that was requested.
		rateMeDialog.Init(OnDelayClicked, OnRateClicked);
	}

	private void OnRateClicked(int rating) {
		// Example with MinRatingForSuccessShow 4: ratings of 4 or 5 open the store page, while 3
		// or lower opens the support request instead.
		if (rating >= _settings.MinRatingForSuccessShow) {
			DeviceUtils.OpenStoreOnApplication();
		} else {
			ShowSupportWindow();
		}

		SendRatedState(rating);
	}

	private void SendRatedState(int rating) {
		// Marks the prompt as rated, sets the shown count to 1 and the battle counter to 0, and
		// stamps the current build version used by the version check.
		var state = new RateMeState(GameTime.ServerTime, true, rating, 1, BuildVersion.Version, 0);
		RateMeCommands.SendState(state);
	}

	private static void ShowSupportWindow() {
		MRGSWrapper.OpenSupportOnMakeRequestCategory();
	}

	private void OnDelayClicked() {
		// Keeps any earlier rating and bumps the shown count, so a missing count becomes 1 and a
		// count of 2 becomes 3. It resets the battle counter to 0 and leaves WasRated false.
		var state = new RateMeState(GameTime.ServerTime, false,
			_state != null && _state.HasRating ? (int?) _state.Rating : null,
			_state == null || !_state.HasShownCount ? 1 : _state.ShownCount + 1,
			BuildVersion.Version, 0);
		RateMeCommands.SendState(state);
	}

	private bool CheckForShow() {
		var lastBattleResult = Main.Instance.Session.LastBattleResult.Get();
		// Without a recorded last battle the prompt is never shown.
		if (lastBattleResult == null)
			return false;

		// First-ever show: only after a PVE win at a travel point id not below LastPassedPve, and
		// only if that point's zone is DEFAULT; an unknown point or zone gives false.
		if (_state == null || _state.LastShownTime == 0) {
			if (lastBattleResult.InitialState.BattleType == global::Sh.Settings.BattleType.PVE_BATTLE_TYPE &&
			    lastBattleResult.Result == global::Sh.Settings.BattleResultType.WIN) {
				if (lastBattleResult.InitialState.TravelPointId < _settings.LastPassedPve)
					return false;

				var point = DataHelper.TravelMap.GetTravelPointById(lastBattleResult.InitialState.TravelPointId);
				if (point != null) {
					var zone = DataHelper.TravelMap.GetTravelZoneFromPoint(point);

					if (zone != null)
						return zone.Type == global::Sh.Settings.TravelZone.Types.ZoneType.DEFAULT;
				}
			}
			return false;
		}

		// Hard cap across all showings, rated or not.
		if (_state.ShownCount >= _settings.MaxShowCount)
			return false;

		// Players who rated high are never asked again. Low raters are asked again only on a
		// different build, and only after enough battles.
		if (_state.WasRated) {
			if (_state.Rating >= _settings.MinRatingForSuccessShow)
				return false;

			if (_state.LastClientVersion == BuildVersion.Version)
				return false;

			// Example with NewVersionBattleCount 3: a stored count of 1 gives 2 < 3, so the count
			// is sent as 2 and the check fails. A stored count of 2 gives 3, which is not below 3,
			// so the dialog shows.
			if (_state.BattlesFromLastShown + 1 < _settings.NewVersionBattleCount) {
				UpdateBattlesCount();
				return false;
			}
			return true;
		}
		// Unrated players see the prompt again once NextShowDelay, in ServerTime units, has passed
		// since the last showing.
		return _state.LastShownTime + _settings.NextShowDelay < GameTime.ServerTime;
	}

	/// <summary>
	/// Re-sends the current state unchanged except for the battle counter. Fields without a value
	/// go out as null, and a missing counter starts at 1.
	/// </summary>
	private void UpdateBattlesCount() {
		RateMeState state;
		if (_state == null) {
			state = new RateMeState(null, null, null, null, null, 1);
		} else {
			state = new RateMeState(_state.HasLastShownTime ? (int?) _state.LastShownTime : null,
				_state.HasWasRated ? (bool?) _state.WasRated : null,
				_state.HasRating ? (int?) _state.Rating : null,
				_state.HasShownCount ? (int?) _state.ShownCount : null,
				_state.LastClientVersion,
				_state.HasBattlesFromLastShown ? _state.BattlesFromLastShown + 1 : (int?) 1);
		}
		RateMeCommands.SendState(state);
	}

	public void Destroy() {
		RateMeCommands.OnStateInit -= Init;
	}
}
}
