/*
 * Picks the target an auto-clicker should act on next, and caches it until it is destroyed or
 * skipped. The constructor reads the allowed target types from the auto-clicker's settings. When
 * nothing is cached, GetCurrent scans every room and unit for targets that can be clicked. Targets
 * whose type is not allowed, or that belong to a room with a running random event, are skipped.
 * Among the rest, the lowest priority value wins, and ties go to the target nearest the
 * auto-clicker. GetNext clears the cache to force a fresh scan.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.AutoClicker.Types;
using TargetType = Sh.Settings.AutoClicker.Types.TargetType;
using Sh.Tutorial;
using Sh.Units;
using UnityEngine;

namespace Sh.Location.AutoClicker {

	/// <summary>
	/// Отвечает за поиск нужной цели для автокликера
	/// </summary>
	public class AutoClickerTargetFinder {

		private IAutoClickerTarget _currentTarget;
		private readonly Transform _autoClickerTransform;
		private readonly AutoClickerContract _contract;
		/// <summary>
		/// Filled once in the constructor; a target whose type is absent here is skipped during the
		/// scan.
		/// </summary>
		private readonly HashSet<TargetType> _availableTargets = new HashSet<TargetType>();

		public AutoClickerTargetFinder(AutoClickerContract contract, Transform autoClickerTransform) {
			_contract = contract;
			_autoClickerTransform = autoClickerTransform;
			foreach (Target target in DataHelper.AutoClicker.Get(contract.GetAutoClickerId()).TargetsList) {
				_availableTargets.Add(target.Type);
			}
		}

		public IAutoClickerTarget GetCurrent() {
			if (!_contract.IsActive() || Game.IsNotOurNormalLocation()) {
				return null;
			}

			// Casting to MonoBehaviour uses Unity's overloaded null check, so a target whose
			// object was destroyed compares as null and the cache is cleared instead of returning
			// a dead object.
			if (_currentTarget as MonoBehaviour == null) {
				_currentTarget = null;
			}

			// A null scan result leaves the cache empty, so the next call scans again.
			return _currentTarget ?? (_currentTarget = FindNewTarget());
		}

		public IAutoClickerTarget GetNext() {
			_currentTarget = null;
			return GetCurrent();
		}

		private bool IsTargetAvailableByAutoClicker(IAutoClickerTarget target) {
			return _availableTargets.Contains(target.GetTargetType());
		}

		private static bool IsRoomUnderRandomEvent(RoomBase room) {
			return room != null && room.GetComponent<RoomEventController>() != null;
		}

		private static bool IsUnitUnderRandomEvent(Unit unit) {
			// A unit counts as under an event only through the room it is currently working in.
			return unit != null && unit.GetWorker().CurrentWorkingRoom != null &&
			       IsRoomUnderRandomEvent(unit.GetWorker().CurrentWorkingRoom.GetRoom());
		}

		/// <summary>
		/// Returns false when the target is not a MonoBehaviour or has no component of type T, so
		/// such a target is never treated as under an event.
		/// </summary>
		private static bool CheckTargetWithPredicate<T>(IAutoClickerTarget target, System.Func<T, bool> predicate) {
			MonoBehaviour onClickerTarget = target as MonoBehaviour;
			if (onClickerTarget == null) {
				return false;
			}
			T component = onClickerTarget.GetComponent<T>();
			if (component == null) {
				return false;
			}
			return predicate(component);
		}

		private static bool IsTargetUnderRandomEvent(IAutoClickerTarget target) {
			switch (target.GetTargetType()) {
				case TargetType.UNIT_TRAINING_COMPLETE_TARGET:
					return CheckTargetWithPredicate<Unit>(target, IsUnitUnderRandomEvent);
				case TargetType.ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET:
					return CheckTargetWithPredicate<RoomBase>(target, IsRoomUnderRandomEvent);
			}

			return false;
		}

		private IAutoClickerTarget FindNewTarget() {
			if (Game.Instance == null || ScheduledTutorialEntity.IsSchedulingNow()) {
				return null;
			}
			RoomsManager roomsManager = Game.Instance.Location.Rooms;
			UnitsManager unitsManager = Game.Instance.Location.Units;
			List<IAutoClickerTarget> targetList = new List<IAutoClickerTarget>();
			targetList.AddRange(roomsManager
				.Select(room => room.GetAutoClickerTarget())
				.Where(target => target != null && target.CanClick()).ToList());
			targetList.AddRange(unitsManager
				.Select(unit => unit.GetComponent<IAutoClickerTarget>())
				.Where(target => target != null && target.CanClick()));

			IAutoClickerTarget closestTarget = null;
			foreach (IAutoClickerTarget target in targetList) {
				if (!IsTargetAvailableByAutoClicker(target) || IsTargetUnderRandomEvent(target)) {
					continue;
				}
				if (closestTarget == null) {
					closestTarget = target;
					continue;
				}
				var currentPriority = DataHelper.AutoClicker.GetPriority(_contract.GetAutoClickerId(), closestTarget.GetTargetType());
				var newPriority = DataHelper.AutoClicker.GetPriority(_contract.GetAutoClickerId(), target.GetTargetType());
				// A lower priority value wins: a current priority of 2 is replaced by a new
				// priority of 1. With equal priorities, the target with the smaller squared
				// distance to the auto-clicker wins, which avoids a square root.
				if (currentPriority > newPriority
				    || (currentPriority == newPriority && (Vector3.SqrMagnitude(_autoClickerTransform.position - closestTarget.GetTargetPosition()) > 
				       Vector3.SqrMagnitude(_autoClickerTransform.position - target.GetTargetPosition())))) {
					closestTarget = target;
				}
			}

			return closestTarget;
		}
	}
}
