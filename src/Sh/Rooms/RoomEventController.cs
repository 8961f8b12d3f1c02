/*
 * Runs a random event in one room. Init spawns an optional effect and a clickable boss with an
 * icon, and tells the listeners on the room and its workers that the event started. It also polls
 * once per second for a worker entering the room. The event is resolved through
 * RandomEventsManager, either from a click on the icon or when the poll finds a worker inside.
 * Finish walks a random worker from inside the room to the boss. FinishDelayed then plays the
 * fight, cleans up, releases the workers and destroys this component. Removing that hero during
 * the event ends it at once through FinishImmediate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using Sh.Rooms.StateListeners;
using static Sh.Settings.RandomEvents;
using static Sh.Settings.RandomEvents.Types;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Units;
using Sh.Utils;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Rooms
{
	public class RoomEventController : MonoBehaviour, IWorkerListener
	{
		/// <summary>
		/// First read in Init, and read again before workers are released, where it is checked for
		/// null.
		/// </summary>
		public WorkersContainer WorkersContainer { get; private set; }

		private RoomBase _room;
		private GameObject _effect;
		private GameObject _boss;
		private GameObject _heroAttackObject;
		private Unit _hero;
		private RandomRoomEvent _roomEvent;
		/// <summary>
		/// Handle of the polling coroutine. While it is non-null, OnAddWorker does not start
		/// another poll, and removals use it to stop the running poll.
		/// </summary>
		private IEnumerator _checkUnitInRoomCoroutine;

		/// <summary>
		/// Starts at Active, the first enum value, and changes only in Finish.
		/// </summary>
		private EventState _state;

		public EventState State
		{
			get
			{
				return _state;
			}
		}

		public RandomRoomEvent GetRoomEvent()
		{
			return _roomEvent;
		}

		public int GetRoomId()
		{
			return _room.Id;
		}

		/// <summary>
		/// Hides the boss and effect without destroying them, so Resume can show them again.
		/// </summary>
		public void Pause()
		{
			if (_boss != null)
			{
				_boss.SetActive(false);
			}

			if (_effect != null)
			{
				_effect.SetActive(false);
			}
		}

		public void Resume()
		{
			if (_boss != null)
			{
				_boss.SetActive(true);
			}

			if (_effect != null)
			{
				_effect.SetActive(true);
			}
		}

		/// <summary>
		/// Needs RoomBase and WorkersContainer on the same GameObject, and must run before any
		/// other method, which all read _room or _boss.
		/// </summary>
		public void Init(RandomRoomEvent roomEvent)
		{
			_roomEvent = roomEvent;
			_room = GetComponent<RoomBase>();
			IRandomEventListener[] eventHandlers = GetComponents<IRandomEventListener>();
			foreach (IRandomEventListener eventHandler in eventHandlers)
			{
				eventHandler.OnRandomEventStarted();
			}

			if (roomEvent.Effect != null)
			{
				// Integer math picks the effect prefab variant. For example, StackSize 2 and
				// CellSize 3 give 2 * 3 / 3 = 2, which loads Effect + "2". A result of 0 or 4
				// falls back to variant 1.
				int size = _room.Room.StackSize * _room.Room.CellSize / 3;
				if (size < 1 || size > 3)
				{
					size = 1;
				}
				_effect = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/" + roomEvent.Effect + size));
				_effect.transform.SetParent(gameObject.transform, false);
			}

			// The boss object is always created. Without a skeleton, it still carries the icon,
			// collider and selectable.
			_boss = new GameObject("EventBoss_" + roomEvent.Id + "_Room_" + _room.Id);

			if (!string.IsNullOrEmpty(roomEvent.Boss.Skeleton))
			{
				SkeletonVisualState skeletonVisualState = SkeletonVisualState.CreateForMob(roomEvent.Boss, true);
				SkeletonAnimationComponent skeletonAnimation = _boss.AddComponent<SkeletonAnimationComponent>();
				skeletonAnimation.SetVisualState(skeletonVisualState);
				skeletonAnimation.SetAnimation(AnimationData.IDLE);
				skeletonAnimation.SetDirection(UnityEngine.Random.Range(0, 2) != 0 ? AnimationDirection.RIGHT : AnimationDirection.LEFT);
				skeletonAnimation.ForceUpdateAnimation(false);
				if (roomEvent.Boss.HasSkeletonScale)
				{
					skeletonAnimation.SetScale(roomEvent.Boss.SkeletonScale, roomEvent.Boss.SkeletonScale);
				}
			}

			_boss.transform.SetParent(_room.transform, false);
			// Placed at the room's horizontal middle, slightly above the floor, at depth 1.
			_boss.transform.localPosition = new Vector3(_room.GetWidthInMeters() / 2, 0.2f, 1);
			EventSelectable selectable = _boss.AddComponent<EventSelectable>();
			selectable.Init(_room.Id);
			UnitPhrase phrase = _boss.AddComponent<UnitPhrase>();
			phrase.SetBubbleImage("bubble");
			// A click resolves the event with fromUserAction set to true, which makes Finish move
			// the camera.
			phrase.Bubble.OnClickAction += OnEventIconClick;
			// A float.MaxValue duration keeps the icon up until Finish removes the phrase
			// component.
			phrase.ShowIcon(Main.Instance.SpriteStorages.UnitActionIcons.GetRandomEventIcon(roomEvent.BossIcon), float.MaxValue);
			CapsuleCollider bossCollider = _boss.AddComponent<CapsuleCollider>();
			bossCollider.radius = 1.5f;
			bossCollider.height = 4;
			// Raising the center by half the height puts the capsule's bottom at the boss's
			// origin.
			bossCollider.center = new Vector3(0, bossCollider.height / 2, 0);

			Game.Instance.Location.Selectables.Add(selectable);

			WorkersContainer = GetComponent<WorkersContainer>();
			// Workers already in the room are handled like newly added ones and set moving.
			foreach (Unit worker in WorkersContainer)
			{
				OnAddWorker(worker);
				worker.GetMovement().Move();
			}
		}

		public void OnEventIconClick()
		{
			Game.Instance.Location.RandomEventsManager.ResolveRoomEvent(_room.Id, true);
		}

		public void OnAddWorker(Unit unit)
		{
			IRandomEventListener[] eventHandlers = unit.GetComponents<IRandomEventListener>();
			foreach (IRandomEventListener eventHandler in eventHandlers)
			{
				eventHandler.OnRandomEventStarted();
			}

			// The polling coroutine starts once, for the first worker that is still outside the
			// room; a worker already inside is left to the manager.
			if (_checkUnitInRoomCoroutine == null && !_room.ContainsPoint(unit.transform.position))
			{
				_checkUnitInRoomCoroutine = CheckUnitInRoom();
				StartCoroutine(_checkUnitInRoomCoroutine);
			}
		}

		/// <summary>
		/// Runs every second. On finding the first non-null worker inside the room, it resolves the
		/// event with fromUserAction false and stops.
		/// </summary>
		private IEnumerator CheckUnitInRoom()
		{
			while (true)
			{
				yield return new WaitForSeconds(1);
				foreach (Unit unit in WorkersContainer)
				{
					if (unit == null)
					{
						continue;
					}
					if (!_room.ContainsPoint(unit.transform.position))
					{
						continue;
					}
					Game.Instance.Location.RandomEventsManager.ResolveRoomEvent(_room.Id, false);
					yield break;
				}
			}
		}

		/// <summary>
		/// Only the unit that Finish picked as the hero counts as fighting.
		/// </summary>
		public bool IsUnitFighting(Unit unit)
		{
			return _hero == unit;
		}

		public void OnRemoveWorker(Unit unit)
		{
			IRandomEventListener[] eventHandlers = unit.GetComponents<IRandomEventListener>();
			foreach (IRandomEventListener eventHandler in eventHandlers)
			{
				eventHandler.OnRandomEventFinished();
			}

			// Polling stops once no workers are left.
			if (WorkersContainer.Count() == 0 && _checkUnitInRoomCoroutine != null)
			{
				StopCoroutine(_checkUnitInRoomCoroutine);
				_checkUnitInRoomCoroutine = null;
			}

			// Losing the hero aborts the fight and ends the event without the animation.
			if (_hero == unit)
			{
				if (_checkUnitInRoomCoroutine != null)
				{
					StopCoroutine(_checkUnitInRoomCoroutine);
					_checkUnitInRoomCoroutine = null;
				}
				FinishImmediate();
			}
		}

		public void Finish(bool fromUserAction)
		{
			_state = EventState.Finishing;

			Game.Instance.Location.Selectables.Remove(_boss.GetComponent<EventSelectable>());
			UnitPhrase bossPhrase = _boss.GetComponent<UnitPhrase>();
			if (bossPhrase != null)
			{
				Destroy(bossPhrase);
			}
			RoomBase room = GetComponent<RoomBase>();

			CameraNavigator cameraNavigator = Game.Instance.CameraNavigator;
			// The camera state is captured before any tween so that FinishDelayed can restore it.
			Vector3 originalCameraPosition = Camera.main.transform.position;
			float originalVisibleRoomsCount = cameraNavigator.CurrentVisibleRoomsCount();
			if (fromUserAction)
			{
				// The zoom shows about a third of the room's width in cells as the visible room
				// count.
				cameraNavigator.TweenTo(room.GetCenter(), room.GetWidthInCells() / 3);
			}

			Game.Instance.Location.SetState(LocationState.MainStateDefault.Instance);
			// The result is used without a null check, so Finish needs at least one worker inside
			// the room.
			_hero = WorkersContainer.GetRandomWithinRoom();

			LocationGraph graph = Game.Instance.Location.Rooms.LocationGraph;
			Vector3 frontOfBossPosition = new Vector3(room.GetCenter().x, room.transform.position.y + 0.2f, 0.9f);
			AnimationDirection bossDirection;
			// The hero stands 1.7 units from the room center on the side it comes from, and the
			// boss turns toward it. Example: center x 10 and hero x 12 give a stand point at 11.7,
			// with the boss facing right.
			if (room.GetCenter().x < _hero.transform.position.x)
			{
				bossDirection = AnimationDirection.RIGHT;
				frontOfBossPosition.x += 1.7f;
			}
			else
			{
				bossDirection = AnimationDirection.LEFT;
				frontOfBossPosition.x -= 1.7f;
			}
			Path path = graph.GetPath(_hero.transform.position, frontOfBossPosition);
			// The stand point is appended so the path ends exactly there.
			path.Add(new Point(frontOfBossPosition));
			SkeletonAnimationComponent bossAnimation = _boss.GetComponent<SkeletonAnimationComponent>();
			if (bossAnimation != null)
			{
				bossAnimation.SetDirection(bossDirection);
			}
			_hero.GetMovement().CurrentStrategy.SetMovementAI<UnitMovePathAI>(_hero).Init(_hero, path, unit => OnMovementComplete(unit, originalCameraPosition, originalVisibleRoomsCount), 2f);

			// Healing stays off during the fight. FinishDelayed or FinishImmediate turns it back
			// on.
			_hero.GetComponent<HealUnitComponent>().enabled = false;
		}

		private void OnMovementComplete(Unit hero, Vector3 originalCameraPosition, float originalVisibleRoomsCount)
		{
			RoomBase room = GetComponent<RoomBase>();
			SkeletonAnimationComponent heroAnimation = hero.GetComponent<SkeletonAnimationComponent>();

			// The hero turns toward the room center to face the boss.
			heroAnimation.SetDirection(room.GetCenter().x < hero.transform.position.x ? AnimationDirection.LEFT : AnimationDirection.RIGHT);

			StartCoroutine(FinishDelayed(hero, originalCameraPosition, originalVisibleRoomsCount));
		}

		public void Cleanup()
		{
			// Deselection is skipped if Game or its Location is already gone.
			if (_boss != null && Game.Instance != null && Game.Instance.Location != null)
			{
				Game.Instance.Location.Selectables.Remove(_boss.GetComponent<EventSelectable>());
			}
			Destroy(_effect);
			Destroy(_boss);
			if (_heroAttackObject != null)
			{
				Destroy(_heroAttackObject);
			}

			if (_hero != null)
			{
				// Undoes the SetUpdateInvisible(true) that FinishDelayed set on the hero.
				_hero.GetComponent<SkeletonAnimationComponent>().SetUpdateInvisible(false);
			}
		}

		/// <summary>
		/// Timeline: the hero attacks, then 0.5 s later the boss attacks. After FightDuration the
		/// boss dies, and after another 1.5 s the event objects are removed. Workers then celebrate
		/// in random order, the finish sound plays, and after 1.5 s more the workers are released,
		/// the camera is restored and this component is destroyed.
		/// </summary>
		private IEnumerator FinishDelayed(Unit hero, Vector3 originalCameraPosition, float originalVisibleRoomsCount)
		{
			const float prefireDelay = 0.5f;

			SkeletonAnimationComponent heroAnimationComponent = hero.GetComponent<SkeletonAnimationComponent>();
			heroAnimationComponent.SetUpdateInvisible(true);
			// An empty HeroBattleAnimation falls back to "attack".
			heroAnimationComponent.SetAnimation(new AnimationData(string.IsNullOrEmpty(_roomEvent.HeroBattleAnimation)
				? "attack"
				: _roomEvent.HeroBattleAnimation, true));
			heroAnimationComponent.ForceUpdateAnimation(true);

			if (!string.IsNullOrEmpty(_roomEvent.HeroAttackObject))
			{
				_heroAttackObject = new GameObject("AttackObject_" + _roomEvent.Id + "_Room_" + _room.Id);
				SkeletonAnimationComponent heroAttackAnimationComponent = _heroAttackObject.AddComponent<SkeletonAnimationComponent>();
				_heroAttackObject.AddComponent<SkeletonAnimationFramerateController>();
				// The attack skeleton name gets "_woman" only for FEMALE heroes and "_man" for
				// every other value.
				SkeletonVisualState heroAttackObjectSVS = SkeletonVisualState.CreateFromSkeletonAndEquipments(_roomEvent.HeroAttackObject + (hero.Sex != Settings.Sex.FEMALE ? "_man" : "_woman"), new List<EquipmentViewData>(), true);
				heroAttackAnimationComponent.SetUpdateInvisible(true);
				heroAttackAnimationComponent.SetVisualState(heroAttackObjectSVS);
				heroAttackAnimationComponent.SetAnimation(new AnimationData(_roomEvent.HeroAttackObject, true));
				heroAttackAnimationComponent.SetDirection(_room.GetCenter().x < hero.transform.position.x ? AnimationDirection.LEFT : AnimationDirection.RIGHT);
				heroAttackAnimationComponent.ForceUpdateAnimation(true);
				_heroAttackObject.GetComponent<MeshRenderer>().sortingOrder = 1;
				_heroAttackObject.transform.position = hero.transform.position;
			}
			yield return new WaitForSeconds(prefireDelay);
			// The boss may have been built without a skeleton, so each boss animation step is
			// null-checked.
			SkeletonAnimationComponent bossSkeletonAnimationComponent = _boss.GetComponent<SkeletonAnimationComponent>();
			if (bossSkeletonAnimationComponent != null)
			{
				bossSkeletonAnimationComponent.SetAnimation(new AnimationData("attack", true));
			}
			yield return new WaitForSeconds(_roomEvent.FightDuration);
			if (bossSkeletonAnimationComponent != null)
			{
				bossSkeletonAnimationComponent.SetAnimation(AnimationData.DEATH);
			}
			yield return new WaitForSeconds(1.5f);

			Cleanup();

			List<Unit> units = new List<Unit>();
			units.AddRange(_room.GetWorkers());
			// Each worker's movement is cleared and its celebration starts after its own random
			// pause of 0 to 0.5 s.
			units.Shuffle();
			foreach (Unit unit in units)
			{
				if (unit.GetMovement().CurrentStrategy != null)
				{
					unit.GetMovement().CurrentStrategy.Clear(unit);
				}
				yield return new WaitForSeconds(UnityEngine.Random.Range(0, 0.5f));
				unit.SkeletonAnimation.SetAnimation(AnimationData.FUN);
			}

			if (!string.IsNullOrEmpty(_roomEvent.FinishSound))
			{
				Main.Instance.Audio.PlaySound(_roomEvent.FinishSound);
			}

			yield return new WaitForSeconds(1.5f);

			WorkersContainer = GetComponent<WorkersContainer>();

			if (WorkersContainer != null)
			{
				foreach (Unit unit in WorkersContainer)
				{
					if (unit != null)
					{
						IRandomEventListener[] eventHandlers = unit.GetComponents<IRandomEventListener>();
						foreach (IRandomEventListener eventHandler in eventHandlers)
						{
							eventHandler.OnRandomEventFinished();
						}
						unit.GetMovement().Move();
					}
				}
			}

			CameraNavigator cameraNavigator = Game.Instance.CameraNavigator;
			Vector2 cameraCurrent = Camera.main.transform.position;
			Vector2 roomCenter = _room.GetCenter();
			// The camera returns only if it is still within 1 unit of the room center. If the
			// player has panned away, it stays put.
			if (Vector2.Distance(cameraCurrent, roomCenter) < 1f)
			{
				cameraNavigator.TweenTo(originalCameraPosition, originalVisibleRoomsCount);
			}

			hero.GetComponent<HealUnitComponent>().enabled = true;

			IRandomEventListener[] eventHandlers0 = GetComponents<IRandomEventListener>();
			foreach (IRandomEventListener eventHandler in eventHandlers0)
			{
				eventHandler.OnRandomEventFinished();
			}

			// Removes only this component. The room and its other components stay.
			Destroy(this);
		}

		/// <summary>
		/// Does the same release as the end of FinishDelayed, but with no fight, celebration, sound
		/// or camera restore.
		/// </summary>
		private void FinishImmediate()
		{
			Cleanup();
			if (_hero != null)
			{
				_hero.GetComponent<HealUnitComponent>().enabled = true;
			}

			WorkersContainer = GetComponent<WorkersContainer>();

			if (WorkersContainer != null)
			{
				foreach (Unit unit in WorkersContainer)
				{
					if (unit != null)
					{
						IRandomEventListener[] eventHandlers = unit.GetComponents<IRandomEventListener>();
						foreach (IRandomEventListener eventHandler in eventHandlers)
						{
							eventHandler.OnRandomEventFinished();
						}
						unit.GetMovement().Move();
					}
				}
			}

			IRandomEventListener[] eventHandlers0 = GetComponents<IRandomEventListener>();
			foreach (IRandomEventListener eventHandler in eventHandlers0)
			{
				eventHandler.OnRandomEventFinished();
			}

			Destroy(this);
		}

		public enum EventState
		{
			Active,
			Finishing,
		}
	}
}
