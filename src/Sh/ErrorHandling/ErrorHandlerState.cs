/*
 * Tracks which phase the game is in, the loading tasks in progress and the server response being
 * processed. It turns these into the short state strings attached to error reports. The phase also
 * decides whether ErrorHandler treats an error as critical (loading phases) or only logs it.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.ErrorHandling {
	public class ErrorHandlerState {
		public void EnterLoadingTask(LoadingBaseTask task) {
			// A duplicate task only produces a warning; the set keeps a single entry.
			if (_currentLoadingTasks.Contains(task)) {
				Logger.Warning("ErrorHandlerState.EnterLoadingTask already contains this task: " + task.GetType().Name);
				return;
			}
			_currentLoadingTasks.Add(task);
		}

		public void StartReloading() {
			// Reloading drops all tracked tasks and any response in progress.
			_currentLoadingTasks.Clear();
			_currentState = State.Reload;
			_currentlyProcessingServerResponse = 0;
		}

		public void StartInitLocation() {
			_currentState = State.InitingLocation;
		}

		public void FinishInitLocation() {
			_currentState = State.Location;
		}

		public void StartLoadingBattle() {
			_currentState = State.LoadingBattle;
		}

		public void BattleControllerInited() {
			_currentState = State.Battle;
		}

		public void ExitLoadingTask(LoadingBaseTask task) {
			// Removing a task that is not tracked does nothing.
			if (_currentLoadingTasks.Contains(task)) {
				_currentLoadingTasks.Remove(task);
			}
		}

		public void StartProcessingResponse(BaseResponse.Types.Type type) {
			_currentlyProcessingServerResponse = (int) type;
		}

		public void StopProcessingResponse() {
			_currentlyProcessingServerResponse = 0;
		}

		public void SetLastServerErrorTicket(string ticket) {
			_lastServerErrorTicket = ticket;
		}

		public string GenerateErrorId(ErrorType errorType) {
			return (int) errorType.GetUniqueId() + "." + GetStateAsString() + (errorType.GetOption(ErrorType.Option.ShowServerTicket) ? "." + _lastServerErrorTicket : string.Empty);
		}

		public string GetStateAsString() {
			// The phase number, then the numeric type of the response in progress, or 0 when there
			// is none.
			return _currentState.Value + "." + _currentlyProcessingServerResponse;
		}

		public bool IsInLoading() {
			return _currentState.IsLoading;
		}

		public string GetCurrentTasksAsString() {
			try {
				return string.Join(", ", _currentLoadingTasks.Select(task => task.GetType().Name).ToArray());
			} catch (System.Exception ex) {
				return "Error: " + ex.Message;
			}
		}

		/// <summary>
		/// A closed set of phases. Value is what appears in state strings, and IsLoading is true
		/// for values 0, 1, 2 and 4.
		/// </summary>
		private class State {
			public readonly int Value;
			public readonly bool IsLoading;

			private State(int value, bool isLoading) {
				Value = value;
				IsLoading = isLoading;
			}
			
			public static readonly State BeforeInit = new State(0, true);
			public static readonly State Reload = new State(1, true);
			public static readonly State InitingLocation = new State(2, true);
			public static readonly State Location = new State(3, false);
			public static readonly State LoadingBattle = new State(4, true);
			public static readonly State Battle = new State(5, false);
		}

		private State _currentState = State.BeforeInit;
		private int _currentlyProcessingServerResponse;
		private readonly HashSet<LoadingBaseTask> _currentLoadingTasks = new HashSet<LoadingBaseTask>();
		private string _lastServerErrorTicket = "0";
	}
}
