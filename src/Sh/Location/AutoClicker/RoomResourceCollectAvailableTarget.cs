/*
 * Auto-clicker target on a room. It can be clicked once the room's producer is ready to collect
 * and the location's resource collection reports HasMaxPosibleResources for the produced resource.
 * A click goes through the rooms manager's collect method.
 */
using Sh.Rooms;
using static Sh.Settings.AutoClicker.Types;
using Sh.Tutorial;
using UnityEngine;

namespace Sh.Location.AutoClicker {

	/// <summary>
	/// Цель для клика - нужно собрать ресурсы из комнаты
	/// </summary>
	public class RoomResourceCollectAvailableTarget : MonoBehaviour, IAutoClickerTarget {

		private LocationResourcesCollection _resourcesCollection;
		private RoomBase _room;
		private RoomResourceProducer _producer;

		private void Awake() {
			_resourcesCollection = Game.Instance.Location.OurResources;
			_room = gameObject.GetComponent<RoomBase>();
		}

		/// <summary>
		/// The producer is looked up lazily and cached once found; while the room has none, each
		/// call asks the room again.
		/// </summary>
		private RoomResourceProducer GetProducer() {
			if (_producer != null) {
				return _producer;
			}
			
			if (_room != null) {
				_producer = _room.GetResourceProducer();
				return _producer;
			}

			return null;
		}

		/// <summary>
		/// Тип цели
		/// </summary>
		public TargetType GetTargetType() {
			return TargetType.ROOM_RESOURCES_COLLECT_AVAILABLE_TARGET;
		}

		public Vector3 GetTargetPosition() {
			Vector3 pos = transform.position;
			// Aims at the horizontal middle of the room, 0.2 above its origin, at a fixed depth of
			// 1.
			return new Vector3(pos.x + _room.GetWidthInMeters() / 2.0f, transform.position.y + 0.2f, 1.0f);
		}

		/// <summary>
		/// Проверяет, нужно ли кликать по цели
		/// </summary>
		public bool CanClick() {
			if (_room == null || _room.IsUnderConstruction() || ScheduledTutorialEntity.IsSchedulingNow()) {
				return false;
			}
			RoomResourceProducer producer = GetProducer();
			return producer != null && 
			       producer.IsReadyToCollect() &&
			       _resourcesCollection != null && _resourcesCollection.HasMaxPosibleResources(producer.GetProducibleResource());
		}

		/// <summary>
		/// Произвести клик
		/// </summary>
		public bool Click() {
			// Returns false when no game instance exists; otherwise it reports whatever
			// TryCollectResources returns for this room.
			return Game.Instance != null && Game.Instance.Location.Rooms.TryCollectResources(_room, false);
		}
	}
}
