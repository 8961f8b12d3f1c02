/*
 * Runs a long press and drag of a unit. MainStatePreDragUnit waits after a press, and once 200 ms
 * pass with a single touch on a unit that is not a child, it switches the location to
 * MainStateDragUnit; moving more than 10 screen units or releasing first returns to the default
 * state. MainStateDragUnit shows a ghosted clone that follows the finger and pans and zooms the
 * camera near the screen edges. It also highlights the room under the finger and attaches an icon
 * that previews the stat, time or resource change a move there would bring. Ending the drag with
 * the same touch passes the unit to UnitDropper.TryDrop, and leaving the state runs OnExit, which
 * destroys the ghost and clears the highlight.
 */
using Sh.Rooms;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;
using Object = UnityEngine.Object;
using Types = Sh.Settings.Room.Types.Type;

namespace Sh.LocationState {
	public sealed class MainStateDragUnit : MainStateBase {
		/// <summary>
		/// Clone of the unit made in OnEnter that follows the finger; OnExit destroys it, and each
		/// position and room lookup reads its z.
		/// </summary>
		private GameObject _ghost;
		/// <summary>
		/// Only drag moves and drag ends that carry this touch id move or drop the unit; other
		/// fingers are ignored.
		/// </summary>
		private readonly int _touchId;
		private Vector2 _lastScreenPosition;
		private readonly Vector2 _startScreenPosition;
		/// <summary>
		/// Stays false until the finger has travelled past 1% of screen width plus height from the
		/// start point; from then on Update pans the camera toward the finger every frame.
		/// </summary>
		private bool _dragCameraEnabled;
		/// <summary>
		/// Vertical world offset of the ghost above the finger. It grows by frame time until it
		/// passes 1, so the ghost rises over about a second after pickup.
		/// </summary>
		private float _ghostShift;
		/// <summary>
		/// Room now highlighted under the finger, or null. It is compared by reference, so the
		/// highlight and icon change only when the finger enters a different room.
		/// </summary>
		private RoomBase _lastUnderlyingRoom;
		private CameraNavigator _cameraNavigator;

		public MainStateDragUnit(Units.Unit unit, int touchId, Vector2 startScreenPosition) {
			Unit = unit;
			_touchId = touchId;
			_startScreenPosition = startScreenPosition;
			_lastScreenPosition = startScreenPosition;
		}

		public Units.Unit Unit { get; private set; }

		public override void OnEnter() {
			// Default panning is off so the finger moves the unit instead of the camera; zoom
			// stays available.
			DefaultCameraMoveEnabled = false;
			DefaultCameraZoomEnabled = true;
			_dragCameraEnabled = false;
			Game.Instance.GetMainScreen().ShowUnitInfo(Unit);
			Unit.VisualController.SetSelected(true);
			// The ghost is a dummy clone; the real unit stays where it is until the drop.
			Units.Unit ghost = Units.UnitsManager.CloneDummy(Unit);
			_ghost = ghost.gameObject;
			ghost.VisualController.RefreshSkin();
			Spine.Unity.SkeletonRenderer skeletonRenderer = _ghost.GetComponent<Spine.Unity.SkeletonRenderer>();
			// Runs the renderer's update once now, so the clone shows its refreshed skin right
			// away rather than after the next frame.
			skeletonRenderer.LateUpdate();
			skeletonRenderer.Ghosted = true;
			// Places the ghost under the start point and evaluates the room below it before the
			// first Update.
			UpdateUnitPosition();

			_cameraNavigator = Game.Instance.CameraNavigator;
			// When fully zoomed in, the camera moves -3 along z over 0.3 s so that more of the
			// location is in view while dragging.
			if (_cameraNavigator.InMaxZoomIn())
				_cameraNavigator.DeprecatedTweenDeltaPosition(new Vector3(0, 0, -3), 0.3f);
			Main.Instance.Audio.PlaySound(Audio.SoundIds.UI_DropHuman_Start);
			VibroHelper.Vibrate(VibroPattern.LIGHT_SHORT); //do not use impact as no reaction was expected
		}

		public override void OnExit() {
			Unit.VisualController.SetSelected(false);
			if (_ghost != null) {
				// The preview icon's own Destroy runs before the ghost object is destroyed.
				RoomStatModifierIcon ghostIcon = _ghost.GetComponent<RoomStatModifierIcon>();
				if (ghostIcon != null) ghostIcon.Destroy();
				Object.Destroy(_ghost);
			}

			Game.Instance.GetMainScreen().HideUnitInfo();

			// Clears the highlight that UpdateRoomModifier left on the last room under the finger.
			if (_lastUnderlyingRoom != null)
				_lastUnderlyingRoom.GetComponent<RoomState>().Deselect();
			Main.Instance.Audio.PlaySound(Audio.SoundIds.UI_DropHuman_End);
		}

		public override void Update() {
			bool needUpdate = false;
			// Until the shift passes 1, the ghost is placed again every frame, so its rise shows
			// even while the finger is still.
			if (_ghostShift < 1) {
				_ghostShift += Time.deltaTime;
				needUpdate = true;
			}

			// The rectangle is the middle half of the screen. On 1080x1920 it spans x 270..810 and
			// y 480..1440. A finger outside it zooms out by 1 over 0.15 s, one tween at a time,
			// until maximum zoom out.
			if (!new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2)
				    .Contains(_lastScreenPosition)) {
				if (!_cameraNavigator.InMaxZoomOut() && !_cameraNavigator.DeprecatedHasCurrentTweenDeltaPosition())
					_cameraNavigator.DeprecatedTweenDeltaPosition(new Vector3(0, 0, -1), 0.15f);
			}

			if (_dragCameraEnabled) {
				_cameraNavigator.ShiftOnUpdate(_lastScreenPosition);
				needUpdate = true;
			}

			// A true result, like the camera shift above, means the view moved under a still
			// finger, so the ghost is placed again.
			if (_cameraNavigator.ClampCameraPosition(false)) needUpdate = true;

			if (needUpdate) UpdateUnitPosition();
		}

		public override void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId) {
			if (touchId != _touchId) return;

			_lastScreenPosition = screenPosition;
			// Edge panning turns on once the finger is more than (width + height) * 0.01 from the
			// start, and it stays on. On 1080x1920 that distance is 30 pixels.
			if (!_dragCameraEnabled)
				_dragCameraEnabled = (_startScreenPosition - _lastScreenPosition).magnitude >
				                     (Screen.width + Screen.height) * 0.01f;

			UpdateUnitPosition();
		}

		/// <summary>
		/// Finds the room under the finger and only when it differs from the last one moves the
		/// highlight and rebuilds the preview icon on the ghost. Elevators return before any
		/// highlight or icon change. Rooms without a workers container lose the icon.
		/// </summary>
		private void UpdateRoomModifier() {
			Camera mainCamera = Game.Instance.MainCamera;
			// The depth given is the ghost's distance from the camera along z, so the point lands
			// in the ghost's plane.
			Vector3 worldPosition = mainCamera.ScreenToWorldPoint(new Vector3(
				_lastScreenPosition.x,
				_lastScreenPosition.y,
				_ghost.transform.position.z - mainCamera.transform.position.z));
			RoomBase underlyingRoom = Game.Instance.Location.Rooms.GetInPosition(worldPosition);
			// Staying over the same room, or over no room twice in a row, changes nothing.
			if (_lastUnderlyingRoom == underlyingRoom) return;
			if (_lastUnderlyingRoom != null) _lastUnderlyingRoom.GetComponent<RoomState>().Deselect();

			_lastUnderlyingRoom = underlyingRoom;
			RoomStatModifierIcon roomStatModifierIcon = _ghost.GetComponent<RoomStatModifierIcon>();

			WorkersContainer targetWorkersContainer = underlyingRoom != null ? underlyingRoom.GetWorkers() : null;

			// With no room, or a room without workers, any icon is removed and nothing is
			// highlighted.
			if (underlyingRoom == null || targetWorkersContainer == null) {
				if (roomStatModifierIcon != null) {
					roomStatModifierIcon.Destroy();
					Object.Destroy(roomStatModifierIcon);
				}

				return;
			}

			if (underlyingRoom.Room.Type == Types.ELEVATOR) return;

			bool overSourceRoom = false;
			// If the unit is already among this room's workers, the room gets the warning colour
			// and the helpers below subtract no replaced worker.
			if (targetWorkersContainer.Contains(Unit.Id)) {
				underlyingRoom.GetComponent<RoomState>().Select(ColorUtils.SelectionWarning);
				overSourceRoom = true;
			} else {
				underlyingRoom.GetComponent<RoomState>().Select();
			}

			// Training rooms show their trained stat with a delta of 0 and the full-room flag off.
			if (underlyingRoom.Room.Type == Types.TRAINING) {
				if (roomStatModifierIcon == null) roomStatModifierIcon = _ghost.AddComponent<RoomStatModifierIcon>();
				TrainingRoomArticle trainingRoomArticle =
					underlyingRoom.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);
				roomStatModifierIcon.InitFromStat(trainingRoomArticle.Stat, 0, false);
			} else
				switch (underlyingRoom.Room.Type) {
					case Types.GEMSTONE_ROOM:
					case Types.WORKSHOP:
					case Types.SPELL_FACTORY:
					case Types.SPELL_UPGRADE_FACTORY:
						if (roomStatModifierIcon == null) roomStatModifierIcon = _ghost.AddComponent<RoomStatModifierIcon>();
						float deltaTimeReduce = getDeltaTimeReductionWithLeastAppropriateWorker(targetWorkersContainer, overSourceRoom);
						// The flag is true only when another room is full, that is, when the
						// preview counts as replacing that room's least appropriate worker.
						roomStatModifierIcon.InitFromTimeReduce(deltaTimeReduce, !overSourceRoom && targetWorkersContainer.Full());
						
						break;
					case Types.PRODUCTION:
						if (roomStatModifierIcon == null) roomStatModifierIcon = _ghost.AddComponent<RoomStatModifierIcon>();
						UnitStat attributeStat = underlyingRoom.GetResourceProducer().Article.UnitStatInfluence.Stat;
						ResourceType resourceType = underlyingRoom.GetResourceProducer().Article.ProducibleResource;
						int deltaAttribute = getDeltaStatWithLeastAppropriateWorker(attributeStat, targetWorkersContainer, overSourceRoom);
						// The stat delta is scaled by the stat's production coefficient and
						// rounded. A coefficient of 1.5 and a delta of 3 give 4.5, which
						// Mathf.RoundToInt rounds to even, giving 4.
						int coefficient = Mathf.RoundToInt(UnityUI.Dialogs.UnitInfo.UnitStatToProductionCoefficientMap.GetProductionCoefficient(attributeStat).Value * deltaAttribute);
						roomStatModifierIcon.InitForResources(resourceType, coefficient, !overSourceRoom && targetWorkersContainer.Full());
						break;
					case Types.BARRACKS:
						if (roomStatModifierIcon == null) roomStatModifierIcon = _ghost.AddComponent<RoomStatModifierIcon>();
						int delta = getDeltaStatWithLeastAppropriateWorker(UnitStat.FIGHTER, targetWorkersContainer, overSourceRoom);
						roomStatModifierIcon.InitFromStat(UnitStat.FIGHTER, delta, !overSourceRoom && targetWorkersContainer.Full());
						break;
					// Other room types show no icon.
					default:
						if (roomStatModifierIcon != null) {
							roomStatModifierIcon.Destroy();
							Object.Destroy(roomStatModifierIcon);
						}
						break;
				}
		}

		/// <summary>
		/// Returns this unit's craft time reduction minus that of the worker it would push out.
		/// Nothing is subtracted when the room is not full or is the unit's own room. For example,
		/// 0.25 for self and 0.10 for the replaced worker give 0.15.
		/// </summary>
		private float getDeltaTimeReductionWithLeastAppropriateWorker(WorkersContainer targetWorkersContainer, bool overSourceRoom) {
			// The unit's current room, if it has one, is passed on so that the choice of worker to
			// replace can take it into account.
			RoomBase workingRoom = Unit.GetWorker().CurrentWorkingRoom == null ? null : Unit.GetWorker().CurrentWorkingRoom.GetRoom();
			Units.Unit worker = !overSourceRoom && targetWorkersContainer.Full() ? targetWorkersContainer.GetLeastAppropriateWorker(Unit, workingRoom) : null;
			float rct = worker != null ? BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientForDisplay(worker) : 0;
			float selfRct = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientForDisplay(Unit);
			return selfRct - rct;
		}

		/// <summary>
		/// Same comparison for a unit stat. Each side is rounded with RoundedInt before
		/// subtracting, so the delta is a whole number; with nobody to replace, the other side is
		/// ParameterValue.Zero.
		/// </summary>
		private int getDeltaStatWithLeastAppropriateWorker(UnitStat targetStat, WorkersContainer targetWorkersContainer, bool overSourceRoom) {
			RoomBase workingRoom = Unit.GetWorker().CurrentWorkingRoom == null ? null : Unit.GetWorker().CurrentWorkingRoom.GetRoom();
			Units.Unit worker = !overSourceRoom && targetWorkersContainer.Full() ? targetWorkersContainer.GetLeastAppropriateWorker(Unit, workingRoom) : null;
			Units.ParameterValue targetResulting = worker != null ? worker.GetStats().GetCurrent(targetStat) : Units.ParameterValue.Zero;
			Units.ParameterValue selfRresulting = Unit.GetStats().GetCurrent(targetStat);
			return selfRresulting.RoundedInt() - targetResulting.RoundedInt();
		}

		/// <summary>
		/// Places the ghost at the finger in its own z plane, raised by _ghostShift, then refreshes
		/// the room preview. Runs on entry, on each matching drag move and on frames where the
		/// camera or the shift changed.
		/// </summary>
		private void UpdateUnitPosition() {
			Vector3 world = Game.Instance.MainCamera.ScreenToWorldPoint(new Vector3(
				_lastScreenPosition.x,
				_lastScreenPosition.y,
				_ghost.transform.position.z - Game.Instance.MainCamera.transform.position.z));
			_ghost.transform.position =
				new Vector3(world.x, world.y + _ghostShift, _ghost.transform.position.z);
			UpdateRoomModifier();
		}

		/// <summary>
		/// A cancel ends the drag without a drop, whatever its touch id.
		/// </summary>
		public override void CancelDrag(Vector3 position, Vector2 screenPosition, int touchId) {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override void EndDrag(Vector3 worldPosition, Vector2 screenPosition, int touchId) {
			if (touchId != _touchId) return;

			// Resets the real unit's skeleton scale, then hands the unit to the dropper with the
			// drag event's world position rather than the ghost's.
			Unit.SkeletonAnimation.SetNormalScale();

			UnitDropper.TryDrop(Unit, worldPosition);
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override bool SwitchToMainStateDefaultOnApplicationPause => true;

		protected override bool HasMainButtons() {
			return false;
		}

		protected override bool SwitchToEditorAllowed() {
			return false;
		}

		/// <summary>
		/// A window shown during the drag ends it with no drop.
		/// </summary>
		public override bool TryForceExitOnShowWindow() {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
			return true;
		}
	}

	/// <summary>
	/// Waits briefly after a press on a unit to tell a hold from a tap or a swipe. It moves to the
	/// drag state only from Update.
	/// </summary>
	internal class MainStatePreDragUnit : MainStateBase {
		/// <summary>
		/// Hold time in GameTime milliseconds before dragging starts.
		/// </summary>
		private const long DragDelay = 200;
		/// <summary>
		/// Screen distance the finger may move during the hold before the press counts as a swipe
		/// and is dropped.
		/// </summary>
		private const float DragThreshold = 10f;
		private long _dragStartTimestamp;
		private Units.Unit _unit;
		private readonly int _touchId;
		private readonly Vector2 _startScreenPosition;
		private readonly bool _child; //children cannot be dragged into the world

		public MainStatePreDragUnit(Units.Unit unit, int touchId, Vector2 startScreenPosition) {
			_unit = unit;
			_child = unit.IsChild();
			_touchId = touchId;
			_startScreenPosition = startScreenPosition;
		}

		/// <summary>
		/// Releasing before the delay ends the press without a drag.
		/// </summary>
		public override void OnEndPress(Vector2 screenPosition, int touchId) {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override void OnEnter() {
			base.OnEnter();
			// The hold is timed from entering this state.
			_dragStartTimestamp = GameTime.MillisecondsFromStart;
		}

		public override void OnExit() {
			DisableMainButtons();
			// Drops the unit reference; the drag state got its own reference when Update created
			// it.
			_unit = null;
		}

		public override void Update() {
			long dragDelay = DragDelay;
			if (!_child //no drag for children
			    && GameTime.MillisecondsFromStart - _dragStartTimestamp > dragDelay //waited enough
			    && Input.touchCount == 1) //not multitouch
				Game.Instance.Location.SetState(new MainStateDragUnit(_unit, _touchId, _startScreenPosition));
		}

		public override void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId) {
			// Any touch id counts. A move of 6 across and 8 up (length exactly 10) keeps waiting,
			// while 6 and 9 (about 10.8) cancels.
			if ((_startScreenPosition - screenPosition).magnitude > DragThreshold)
				Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override bool SwitchToMainStateDefaultOnApplicationPause => true;

		protected override bool HasMainButtons() {
			return true;
		}

		protected override bool SwitchToEditorAllowed() {
			return false;
		}

		public override bool TryForceExitOnShowWindow() {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
			return true;
		}
	}
}
