using static Sh.Settings.AutoClicker.Types;
using Sh.Tutorial;
using Sh.Units;
using UnityEngine;

namespace Sh.Location.AutoClicker {

	/// <summary>
	/// Цель для клика - нужно завершить терминорвание для юнита
	/// </summary>
	public class UnitTrainingCompleteTarget : MonoBehaviour, IAutoClickerTarget {

		private Unit _unit;

		private void Awake() {
			_unit = gameObject.GetComponent<Unit>();
		}

		/// <summary>
		/// Тип цели
		/// </summary>
		public TargetType GetTargetType() {
			return TargetType.UNIT_TRAINING_COMPLETE_TARGET;
		}

		public Vector3 GetTargetPosition() {
			// Reads _unit without a null check, unlike CanClick and Click.
			return _unit.transform.position;
		}

		/// <summary>
		/// Проверяет, нужно ли кликать по цели
		/// </summary>
		public bool CanClick() {
			// Same tutorial guard as room targets, so no target type is clickable while
			// scheduling.
			return _unit != null && _unit.TrainInfo.TrainCompleted() && !ScheduledTutorialEntity.IsSchedulingNow();
		}

		/// <summary>
		/// Произвести клик
		/// </summary>
		public bool Click() {
			if (_unit == null) {
				return false;
			}
			// Rechecked here because the state may have changed since CanClick; returns true only
			// when the cycle was completed.
			if (_unit.TrainInfo.TrainCompleted()) {
				_unit.TrainInfo.CompleteCycle();
				return true;
			}
			return false;
		}
	}
}
