/*
 * Gathers the return actions registered while away. TryExecute runs only the highest-priority one
 * and then discards them all. While Game.IsNotOurNormalLocation is true, nothing runs and the list
 * is kept.
 */
using System;
using System.Collections.Generic;

namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Выполняющий возвращение на локацию при её загрузке, выполняет всех возможных зарегистрированных исполнителей
	/// </summary>
	public class BackToLocationLoadExecutor: IBackToLocationExecutor {

		private readonly List<IBackToLocationExecution> _possibleExecutions;

		public BackToLocationLoadExecutor() {
			_possibleExecutions = new List<IBackToLocationExecution>();
		}
		
		public void AddExecution(IBackToLocationExecution execution) {
			_possibleExecutions.Add(execution);
		}
		
		public void TryExecute() {
			if (Game.IsNotOurNormalLocation()) {
				return;
			}
			if (_possibleExecutions.Count > 0) {
				_possibleExecutions.Sort(SortByPriority);
				IBackToLocationExecution execution = _possibleExecutions[0];
				execution.Execute();
				_possibleExecutions.Clear();
			}
		}
		
		public void Clear() {
			_possibleExecutions.Clear();
		}

		public void Dispose() {
			Clear();
		}
		
		private int SortByPriority(IBackToLocationExecution x, IBackToLocationExecution y) {
			// Sorts in descending order: priorities 1 and 0 give -1, which puts the priority-1
			// action first.
			return y.GetPriority() - x.GetPriority();
		}
	}
}
