using System;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;
using Sh.UnityUI.Dialogs.Tourney.Pages;
using Sh.Utils;
using UnityEngine;

namespace Sh.Tourney.States
{
	// конкретное состояние, в нем мы можем получить данные о текущем турнире
	// когда требуется обновление данных о турнире, то мы можем переключать состояние
	// Например, когда игрок подал заявку на участие в турнире
	// Сервер вернет состояние TourneyStateWaitingForStart
	// Когда пришло состояние TourneyStateWaitingForStart или просрочено состояние TourneyStateWaitingForStart, то можно отправить запрос на получение состояния
	// Сервер в ответ отправит TourneyState с нужным состоянием
	// Мы получим ответ и это все обработает менеджер
	public class TourneyStateWaitingForStart : AbstractTourneyStateWithUiHelper
	{
		/// <summary>
		/// Raised from LoadFromServer only when the found player count differs from the stored one,
		/// not on every server refresh.
		/// </summary>
		public event Action PlayersCountChanged;
		/// <summary>
		/// Raised once per accepted leave request, when the waiting-for-leave flag is first set.
		/// </summary>
		public event Action RequestStateChanged;
		
		
		private int _playersCount;
		private int _maxPlayersCount;
		private int _startTime;

		/// <summary>
		/// Set by LeaveTourney and never cleared here, so a second leave request is ignored for as
		/// long as this state object lives.
		/// </summary>
		private bool _isWaitingForLeaveTourney;
		
		private const int RefreshStateInterval = 5;// в секундах 5 сек - время для отправке команды на обновление
		private const float RefreshStateIntervalAfterLeaving = 0.5f;// в секундах 0,5 сек - время обновления после выхода

		private ServerInteraction.TourneyParticipationDetails _participationDetails;
		
		/// <summary>
		/// Polls the server for the tournament state every 5 seconds while waiting; replaced with a
		/// 0.5 second counter once any leave response arrives.
		/// </summary>
		private TimeIntervalCounter _sendCommandCounter = new TimeIntervalCounter(RefreshStateInterval);

		// входные данные для конфигуратора AbstractTourneyState
		public override bool CanBeLoadedFrom(TourneyState data)
		{
			return data.Type == TourneyStateType.TOURNEY_STATE_WAITING_FOR_START;
		}

		// данные о текущем состоянии 
		public override void LoadFromServer(TourneyState data)
		{
			var extension = data.GetExtension(ServerInteraction.TourneyStateWaitingForStart.Ext);

			bool isChanged = false;

			// Kept unconditionally so the cancel reward and free-participation checks always
			// reflect the latest server data.
			_participationDetails = extension.ParticipationDetails;
			
			if (_playersCount != extension.FoundPlayersCount)
			{
				_playersCount = extension.FoundPlayersCount;
				isChanged = true;
			}

			_maxPlayersCount = extension.MaxPlayers;
			// Max players and start time are overwritten silently; only a change in the found
			// player count triggers notifications.
			_startTime = extension.StartTime;
			
			
			if (isChanged)
			{
				// обновляем панель уведомлений только тогда, когда
				// изменяется значение кол-ва игроков
				Manager.NotificationPanelController.RefreshAndDisplay();
				
				if (PlayersCountChanged != null)
				{
					PlayersCountChanged();
				}
			}
		}

		// обработка игрового цикла
		public override void UpdateGameTime()
		{
			// The state is requested again only after the counter fires, and the counter is reset
			// after the request so polls stay spaced by the current interval.
			if (_sendCommandCounter.Check())
			{
				TourneyCommands.RequestState();

				_sendCommandCounter.Reset();
			}
			
		}

		protected override void OnExitInner()
		{
		}

		protected override void OnEnterInner()
		{
		}

		// получить текущее кол-во игроков
		public int GetPlayersCount()
		{
			return _playersCount;
		}

		// получить максимальное кол-во игроков
		public int GetMaxPlayersCount()
		{
			return _maxPlayersCount;
		}

		// сколько времени прошло с того момента, как турнир заполнился необходимым кол-вом игроков
		public int GetTimeFromStart()
		{
			// на случай рассинхронизации с сервером защищаемся от ухода в минус
			return Mathf.Max(0, GameTime.ServerTime - _startTime);
		}

		// оставить турнир
		public void LeaveTourney()
		{
			if (_isWaitingForLeaveTourney)
			{
				// не обрабатываем двойной запрос на выход
				return;
			}

			// The flag is set before the command is sent so a repeated tap during the same request
			// is rejected by the check above.
			_isWaitingForLeaveTourney = true;
			
			TourneyCommands.LeaveTourney(OnAnyResponse, OnError);
			
			if (RequestStateChanged != null)
			{
				RequestStateChanged();
			}
		}

		/// <summary>
		/// Left empty on purpose: the state keeps polling either way, so a failed leave is settled
		/// by the next state response.
		/// </summary>
		private void OnError(string obj)
		{
			// нам все равно на ошибку. если игрок подал заявку, то мы всегда рефрешим
			// если заявка не была подана, то мы все равно рефрешим состояние, но нам в ответ
			// вернется последнее состояние
		}

		private void OnAnyResponse(BaseResponse response)
		{
			// From now on the state is polled every 0.5 seconds, so the switch to the next state
			// after leaving shows up quickly.
			_sendCommandCounter = new TimeIntervalCounter(RefreshStateIntervalAfterLeaving);
			
			// игноирурем ошибку
			if (response.Type == BaseResponse.Types.Type.ERROR)
			{
				return;
			}
			
			// игнорируем состояние турнира
			if (response.Type == BaseResponse.Types.Type.TOURNEY_STATE)
			{
				return;
			}
			
			// Any other non-error response is followed by an immediate state request, without
			// waiting for the counter.
			TourneyCommands.RequestState();
		}

		public ResourcesCollection GetRewardForCancel()
		{
			// The refund shown for cancelling equals the participation price from the last loaded
			// details.
			return DataHelper.Tourney.GetParticipationPrice(_participationDetails);
		}

		public bool IsFreeParticipation()
		{
			return _participationDetails.ParticipationType == TourneyParticipationType.FREE;
		}

		public bool IsWaitingForLeaveTourney()
		{
			return _isWaitingForLeaveTourney;
		}

		protected override TourneyStateUiHelper CreateUiHelper()
		{
			return new TourneyStateWaitingForStartUiHelper(this);
		}
	}

	public class TourneyStateWaitingForStartUiHelper : TourneyStateUiHelper<TourneyStateWaitingForStart>
	{
		public TourneyStateWaitingForStartUiHelper(TourneyStateWaitingForStart state) : base(state)
		{
		}

		public override bool CanStartTourneyTutorial()
		{
			// The tutorial is never started while the tournament is still filling.
			return false;
		}

		public override TourneyNotificationPanelController.PanelState GetNotificationPanelState()
		{
			return new TourneyNotificationPanelController.PanelState(Localization.Get("LID.Tourney.Panel.WaitingForStart$1$2$3",
				State.GetPlayersCount(),
				State.GetMaxPlayersCount(),
				DateUtils.FormatSeconds(State.GetTimeFromStart(), 2)), true);
		}

		public override void UpdateGameTime()
		{
			Manager.NotificationPanelController.RefreshIfDisplayed();
		}

		protected override DisplayType GetDisplayType()
		{
			return DisplayType.PrepareDialog;
		}

		protected override bool ShouldPreloadTourneyDialogBackground()
		{
			return true;
		}

		public override void DisplayInPrepareDialog(TourneyDialog tourneyDialog)
		{
			tourneyDialog.ShowPage<TourneyPageWaitingForStart>(SlidingDialogPageGroup.Default, (page) =>
			{
				page.Init(State);
			}, false);
		}

		public override void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog)
		{
			Utils.Log.Logger.Warning("TourneyStateWaitingForStartUiHelper.DisplayInTourneyScreen autohide");
			// This state has no active-tournament screen, so that dialog is hidden instead of
			// showing a page.
			tourneyDialog.Hide(false);
		}

		public override bool ChatAvailable()
		{
			return false;
		}
		

		public override bool CanSendChatMessages()
		{
			return false;

		}

		protected override string GetUiUnavailableMessage()
		{
			return string.Empty;
		}
	}
}
