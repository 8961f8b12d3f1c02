/*
 * Shows a PvP opponent's details in a map tooltip and handles its change-opponent, scout and
 * profile buttons. Init subscribes to the screen's static PvpPointInfoResponseGot event, and each
 * response goes through RefreshInfo. RefreshInfo accepts a response only if it targets
 * WaitingPointId and names a character other than the one shown, then fills the clan, opponent,
 * reward and button views. ChangeOpponent and GoScout run a checker case first and pass themselves
 * as its retry callback. Changing an opponent deducts the price, shows the throbber and waits for
 * the next response event to fill the tooltip again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;
using static Sh.Settings.Resources;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using Sh.Settings;
using Sh.Checkers;
using Scripts.UnityUI.Dialogs.Clans;

namespace Sh
{
	public class PvpTravelPointTooltip : UnityUI.BaseTooltip
	{
#pragma warning disable 0649
		[SerializeField]
		private RectTransform _graphics;

		[SerializeField]
		private Text _nickName;

		[SerializeField]
		private Text _levelText;

		[SerializeField]
		private Text _ratingText;

		[SerializeField]
		private Text _winRatingValue;

		[SerializeField]
		private Text _defeatRatingValue;

		[SerializeField]
		private Text _winClanResourceValue;

		[SerializeField]
		private GameObject _winClanResourceObject;

		[SerializeField]
		private Text _powerValue;

		[SerializeField]
		private RectTransform _resourcesContainer;

		[SerializeField]
		private UnityUI.PriceView _pricePrefab;

		[SerializeField]
		private ThrobberRotation _throbber;

		[SerializeField]
		private Button _changeOpponentButton;

		[SerializeField]
		private UnityUI.PriceView _changeOpponentPriceView;

		[SerializeField]
		private RectTransform _clanEmblemContainer;

		[SerializeField]
		private ClanEmblemView _emblemPrefab;

		[SerializeField]
		private Text _clanName;
#pragma warning restore 0649

		/// <summary>
		/// Set by Init and may stay null, so its one use in ChangeOpponent is null-checked.
		/// </summary>
		private BattleMapScreen _parentScreen;
		/// <summary>
		/// Captured from the text on the first RefreshClanEmblem and kept for the component's
		/// lifetime; it is nullable so that the first capture can be told apart.
		/// </summary>
		private Color? _clanNameColor;
		/// <summary>
		/// Last accepted point info. It stays null until the first matching response, and the click
		/// handlers check it before acting.
		/// </summary>
		private PvpPointInfo _info;
		private CheckerCase _checkerCase;
		/// <summary>
		/// Created from the prefab on the first refresh and reused on every later one.
		/// </summary>
		private ClanEmblemView _clanEmblem;
		/// <summary>
		/// Zone of the last response. It is used to reopen this map point when a dialog is
		/// dismissed, and it is handed to the back-from-scout execution.
		/// </summary>
		private int _currentZoneId;

		/// <summary>
		/// Point whose response the tooltip waits for. It is set from outside, and responses for
		/// any other point id are ignored.
		/// </summary>
		public int WaitingPointId
		{
			get;
			set;
		}

		public void Init(UnityUI.Screens.BattleMapScreen parentScreen)
		{
			_parentScreen = parentScreen;
			// The event is static, so the handler stays registered until OnDestroy removes it.
			BattleMapScreen.PvpPointInfoResponseGot += OnPvpPointInfoResponseGot;
		}

		protected void OnDestroy()
		{
			BattleMapScreen.PvpPointInfoResponseGot -= OnPvpPointInfoResponseGot;
		}

		private void OnPvpPointInfoResponseGot(int zoneid, PvpPointInfoResponse response)
		{
			RefreshInfo(response, zoneid);
		}

		internal void SetThrobberState(bool showThrobber)
		{
			// Hides the content while the throbber shows, and the reverse; either reference may be
			// unset.
			if (_graphics != null)
			{
				_graphics.gameObject.SetActive(!showThrobber);
			}
			if (_throbber != null)
			{
				_throbber.gameObject.SetActive(showThrobber);
			}
		}

		public void RefreshInfo(PvpPointInfoResponse response, int zoneId)
		{
			_currentZoneId = zoneId;
			// Drops responses for other points, e.g. info for point 7 while WaitingPointId is 5,
			// and any response whose character id equals the one already shown. In both cases the
			// current view and the throbber state stay as they are.
			if (WaitingPointId != response.PvpPointInfo.PvpPointId ||
			    (_info != null &&
			     _info.CharacterWithClanInfo.Character.Id == response.PvpPointInfo.CharacterWithClanInfo.Character.Id))
				return;
			SetThrobberState(false);
			_info = response.PvpPointInfo;
			_powerValue.text = StringUtils.FormatInt(_info.Power);
			RefreshClanEmblem();
			RefreshOpponentInfo();
			RefreshRewards();
			RefreshChangeOpponentButton();
			// Unity can't start a coroutine on an inactive object, so alignment only runs while
			// the tooltip is shown.
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(AlignRoutined());
			}
		}

		private void RefreshClanEmblem()
		{
			var isClanInfo = _info.CharacterWithClanInfo.HasClanInfo;

			if (_clanEmblem == null)
			{
				_clanEmblem = Instantiate(_emblemPrefab);
				_clanEmblem.transform.SetParent(_clanEmblemContainer, false);
			}

			if (_clanNameColor == null)
			{
				_clanNameColor = _clanName.color;
			}

			if (isClanInfo)
			{
				_clanEmblem.Init(_info.CharacterWithClanInfo.ClanInfo.Standard);
				_clanName.text = _info.CharacterWithClanInfo.ClanInfo.Name;
				_clanName.color = _clanNameColor.Value;
			}
			else // empty clan
			{
				_clanEmblem.InitEmpty();
				_clanName.text = Localization.Get("LID.Clans.EmptyClan");
				// The clan branch puts the original colour back, so a rival with a clan shown
				// after one without does not keep this colour.
				_clanName.color = Palette.EmptyClanName;
			}
		}

		private void RefreshOpponentInfo()
		{
			_nickName.text = _info.CharacterWithClanInfo.Character.Name;
			_levelText.text = StringUtils.FormatInt(_info.CharacterWithClanInfo.Character.Level);
			_ratingText.text = StringUtils.FormatInt(_info.CharacterWithClanInfo.Character.Rating);
			_winRatingValue.text = StringUtils.FormatInt(_info.RatingDelta.WinDelta);
			_defeatRatingValue.text = StringUtils.FormatInt(_info.RatingDelta.LoseDelta);
			// The clan resource row and its value are shown together, and only when the response
			// carries a clan resource delta.
			if (!_info.HasClanResourceDelta)
			{
				_winClanResourceObject.SetActive(false);
				_winClanResourceValue.gameObject.SetActive(false);
			}
			else
			{
				_winClanResourceObject.SetActive(true);
				_winClanResourceValue.gameObject.SetActive(true);
				_winClanResourceValue.text = StringUtils.FormatInt(_info.ClanResourceDelta);
			}
		}

		private void RefreshRewards()
		{
			// Clears the views left by the previous opponent before adding the new ones.
			UI.UIUtils.DestroyChildren(_resourcesContainer);
			foreach (var reward in _info.WinRewards.ValuesList)
			{
				// Rewards whose resource type is missing from the player's current resources are
				// skipped, so the container can end up empty.
				if (!Game.Instance.Location.OurResources.Current.Contains(reward.Type))
				{
					continue;
				}
				var resView = Instantiate(_pricePrefab);
				resView.Init(reward.Type, reward.Value, Palette.GetColor(Palette.Text.Alternative));
				resView.transform.SetParent(_resourcesContainer, false);
			}
			// Turning the container off and on re-runs OnDisable and OnEnable on its components,
			// so UI layout components recompute for the new children.
			_resourcesContainer.gameObject.SetActive(false);
			_resourcesContainer.gameObject.SetActive(true);
		}

		private void RefreshChangeOpponentButton()
		{
			// The button shows if the PvP rules allow a change at the current throne room grade,
			// or if the rival belongs to the player's own clan. The price view is filled either
			// way.
			var canChange = Main.Instance.Session.TravelMap.PvP
				.CanChangePvpOpponent(_info, Game.Instance.Location.Rooms.GetThroneRoomGrade());
			canChange = canChange ||
			            Main.Instance.Session.ClanManager.IsPlayerInClan() &&
			            _info.CharacterWithClanInfo.HasClanInfo &&
			            _info.CharacterWithClanInfo.ClanInfo.Id == Main.Instance.Session.ClanManager.GetPlayerClanSafe().Id;
			_changeOpponentButton.gameObject.SetActive(canChange);

			var changeOpponentPrice =
				DataHelper.Pvp.GetChangePvpOpponentPrice(Game.Instance.Location.Rooms.GetThroneRoomGrade());
			_changeOpponentPriceView.Init(changeOpponentPrice.Key, changeOpponentPrice.Value, true);
		}

		public void OnChangeOpponentClicked()
		{
			if (_info == null)
			{
				return;
			}
			ChangeOpponent();
		}

		private void ChangeOpponent()
		{
			// The price comes from the same throne room grade lookup as the button's price view.
			var price = new ResourcesCollection(
				DataHelper.Pvp.GetChangePvpOpponentPrice(Game.Instance.Location.Rooms.GetThroneRoomGrade()));
			// If resources fall short, the dialog's fallback reopens this map point.
			// CheckAndShowDialog gets ChangeOpponent as its retry, so a retry runs the whole check
			// again.
			var hasEnoughResourcesCase = CheckerCaseFactory.CreateForHasEnoughResources(price, () =>
			{
				Main.Instance.Session.TravelMap.ShowZoneMapPoint(_currentZoneId, _info.PvpPointId);
			});
			if (!hasEnoughResourcesCase.CheckAndShowDialog(ChangeOpponent))
			{
				return;
			}

			// Deducts the price locally by adding its inverse, before the server request is sent.
			Game.Instance.Location.OurResources.DeltaResources(price.Invert());
			SetThrobberState(true);
			if (_parentScreen != null)
			{
				_parentScreen.ClearCache(_info.PvpPointId);
			}
			// The new opponent arrives later through PvpPointInfoResponseGot, and RefreshInfo then
			// hides the throbber.
			Main.Instance.Session.TravelMap.ChangePvpOpponent(_info.PvpPointId);
		}

		public void OnPvpVisitClicked()
		{
			if (_info == null)
			{
				return;
			}
			// Each visit click starts with a fresh checker case, and retries through GoScout reuse
			// the one built there.
			_checkerCase = null;
			GoScout();
		}

		private void GoScout()
		{
			if (_checkerCase == null)
			{
				// The first callback does nothing; the second reopens this map point in the
				// current zone.
				_checkerCase = CheckerCaseFactory.CreateForAllReadySpellsInUse(() =>
				{
				}, () =>
				{
					Main.Instance.Session.TravelMap.ShowZoneMapPoint(_currentZoneId, _info.PvpPointId);
				});
			}
			if (!_checkerCase.CheckAndShowDialog(GoScout))
			{
				return;
			}

			ScoutPoint();
		}

		private void ScoutPoint()
		{
			// Shows the loading scene, sends the scout request, queues a back-from-scout execution
			// carrying the current zone id, then hides the tooltip.
			Main.Instance.SceneController.ShowLoadingScene();
			ScoutPlayerCommand.ScoutPlayer(_info.PvpPointId);
			Main.Instance.Session.BackToLocationExecutor.AddExecution(new Location.BackToLocationExecution.BackFromScoutExecution(_currentZoneId));
			Hide();
		}

		public void OnProfileButtonClick()
		{
			var profileDialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
			// Reads _info without a null check, so a response must have been accepted first.
			// Closing the profile reopens this map point.
			profileDialog.Init(_info.CharacterWithClanInfo.Character.Id, _info.LocationChanges);
			profileDialog.AddCloseCallback(() => Main.Instance.Session.TravelMap
				.ShowZoneMapPoint(_currentZoneId, _info.PvpPointId));
		}
	}
}
