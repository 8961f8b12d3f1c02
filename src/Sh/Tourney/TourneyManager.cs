/*
 * Owns the client's tourney model: current season state, full tops, history, common data, the
 * notification panel and one current tourney state object. Server data enters through
 * ProcessFullInfo or ProcessState; common data is loaded first, then the current state is either
 * refreshed in place or replaced by a new one from the factory. Every game-time tick goes to the
 * common data, then the current state, then that state's UI helper. The shop block of a full
 * response is applied separately, matching server good ids to local shop goods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Tourney.Seasons;
using Sh.Tourney.States;
using Sh.Utils;
using Sh.Utils.Log;
using TourneyStateUnavailable = Sh.Tourney.States.TourneyStateUnavailable;

namespace Sh.Tourney
{
	public class TourneyManager : ITimeDependentBehaviour
	{
		public event Action StateChanged;
		
		private readonly TourneyStateFactory _stateFactory;
		
		private readonly TourneyCurrentSeasonState _currentSeasonState;
		private readonly TourneySeasonsFullTops _fullTops;
		private readonly TourneySeasonsHistory _history;
		private readonly CommonTourneyData _commonData;
		
		// текущее состояние
		private AbstractTourneyState _currentState;
		
		private readonly TourneyNotificationPanelController _notificationPanelController;

		/// <summary>
		/// Ends by switching to a disabled unavailable state, so _currentState is set before
		/// UpdateGameTime or ProcessState, which use it without a null check.
		/// </summary>
		public TourneyManager()
		{
			_commonData = new CommonTourneyData();
			
			
			_stateFactory = new TourneyStateFactory(this);
			
			_currentSeasonState = new TourneyCurrentSeasonState();
			// A season change clears the stored history; the handler is detached again in Dispose.
			_currentSeasonState.SeasonChanged += OnSeasonChanged;
			
			_fullTops = new TourneySeasonsFullTops();
			
			_history = new TourneySeasonsHistory();
			
			_notificationPanelController = new TourneyNotificationPanelController(this);

			// по умолчанию
			SetState(TourneyStateUnavailable.CreateDisabled());

		}

		public CommonTourneyData Common
		{
			get { return _commonData; }
		}

		public TourneyCurrentSeasonState CurrentSeasonState
		{
			get { return _currentSeasonState; }
		}

		public TourneySeasonsFullTops FullTops
		{
			get { return _fullTops; }
		}

		public TourneySeasonsHistory History
		{
			get { return _history; }
		}

		public TourneyNotificationPanelController NotificationPanelController
		{
			get { return _notificationPanelController; }
		}

		private void OnSeasonChanged()
		{
			_history.Reset();
		}

		public AbstractTourneyState GetState()
		{
			return _currentState;
		}
		
		// типизированное текущее состояние
		[CanBeNull]
		private TTourneyState GetState<TTourneyState>() where TTourneyState :  AbstractTourneyState
		{
			// Gives null when the current state is of another type, which IsShopAvailable relies
			// on.
			return _currentState as TTourneyState;
		}

		/// <summary>
		/// Calls OnExit on the current state without clearing it, then detaches the season handler
		/// and disposes the panel controller.
		/// </summary>
		public void Dispose()
		{
			if (_currentState != null)
			{
				_currentState.OnExit();
			}
			_currentSeasonState.SeasonChanged -= OnSeasonChanged;
			
			_notificationPanelController.Dispose();
		}

		public void UpdateGameTime()
		{
			_commonData.UpdateGameTime();
			
			_currentState.UpdateGameTime();
			_currentState.GetUiHelper().UpdateGameTime();
		}

		public TimeDependentType GetTimeDependentType()
		{
			return TimeDependentType.SessionBehaviour;
		}

		public int GetTimeDependentId()
		{
			return 14;
		}

		public void ProcessState(TourneyState state)
		{
			// Common data is loaded from every incoming state, whether or not the current state
			// object changes.
			_commonData.LoadFromState(state);
			
			// A response of the same kind as the current state reloads that object, keeping fields
			// such as the refresh timer; otherwise SetState runs and the panel is told only after
			// StateChanged has fired.
			if (_currentState.CanBeLoadedFrom(state))
			{
				// данные об этом состоянии уже загружены, так что мы просто подгружаем новые данные с сервера
				_currentState.LoadFromServer(state);
			}
			else
			{
				SetState(_stateFactory.CreateFromServerData(state));
				_notificationPanelController.TourneyStateChanged();
			}
		}

		public void ProcessFullInfo(FullTourneyInfoResponse concreteData)
		{
			_currentSeasonState.Process(concreteData.CurrentSeasonInfo);
			
			// Season info is processed before the player state, and the shop last.
			ProcessState(concreteData.PlayerTourneyState);
			
			ProcessShop(concreteData.ShopEntry);
		}

		/// <summary>
		/// Order kept here: old state's OnExit, assign, new state's OnEnter, then StateChanged, so
		/// listeners always see the entered state.
		/// </summary>
		private void SetState(AbstractTourneyState value)
		{
			if (_currentState != null)
			{
				_currentState.OnExit();
			}
			
			_currentState = value;

			_currentState.OnEnter();
			
			if (StateChanged != null)
			{
				StateChanged();
			}
		}

		public void ProcessShop(TourneyShopEntry shopEntry)
		{
			// A null shop entry leaves the shop as it was.
			if (shopEntry == null)
			{
				return;
			}
			
			var shop = ShopManager.GetShop<TourneyShop>();

			shop.GeneratedEquipmentGoods.ProcessState(shopEntry.GeneratedEquipmentsList);
			
			// обновляем лейблы на карточках
			shop.OnResponse();
			
			var allGoods = shop.GetShopGoods();
			var replaceableGoods = new List<IShopGoodEntity>();
			// Collects local goods for each server id; ids with no local good and repeated goods
			// are logged and skipped, so the list holds each good at most once.
			foreach (GeneratedEquipmentGoodEntry generatedEquipmentGood in shopEntry.GeneratedEquipmentsList)
			{
				var goodEntity = allGoods.FirstOrDefault(element => element.GetId().AsInt() == generatedEquipmentGood.ShopGoodId);

				if (goodEntity == null)
				{
					Logger.ErrorFormat("Cant find shopGood with id {0}", generatedEquipmentGood.ShopGoodId);
					continue;
				}

				if (replaceableGoods.Contains(goodEntity))
				{
					Logger.ErrorFormat("Duplicate shopGood with id {0}", generatedEquipmentGood.ShopGoodId);
					continue;
				}

				replaceableGoods.Add(goodEntity);
			}

			// сортируем товары в порядке, которые пришел с сервера
			replaceableGoods.Sort(DataHelper.Tourney.ReplaceableGoodsComparator);
			
			shop.ReplaceableGoods.ProcessState(shopEntry.CdFinishTime, replaceableGoods);
		}

		// доступен ли турнирный магазин
		public bool IsShopAvailable()
		{
			// True for every state except the unavailable one, including the disabled default set
			// in the constructor.
			return GetState<TourneyStateUnavailable>() == null;
		}

		// показать сообщение о недоступности турнирного интерфейса
		public void DisplayUnavailableMessage()
		{
			GetState().GetUiHelper().DisplayUiUnavailableMessage();
		}

		/// <summary>
		/// Показывает турнирный интерфейс
		/// </summary>
		public void TryOpenUi()
		{
			GetState().GetUiHelper().TryOpenUi();
		}
	}
}
