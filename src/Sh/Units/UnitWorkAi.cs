/*
 * Moves a worker along its room's work path and keeps it working at the path's end point. Init
 * reads the path from the workers container. A fresh start walks there in a coroutine, while a
 * load places the unit on the last point at once. At the end point it listens for equipment
 * changes, which choose between the plain work loop and an armed loop that alternates with idle,
 * and it may add a training timer. Animation ACTION events play work on a named target object in
 * the room.
 */
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using Sh.Animations;
using Sh.Rooms;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.Waypoints;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Units {
    public class UnitWorkAi : UnitMovementAI {
        private WorkersContainer _workersContainer;
        
        private Vector3 _roomPosition;

        private SkeletonAnimationComponent _skeletonAnimation;
        
        [CanBeNull]
        public Point EndPoint => _path == null ? null : _path.points[_path.points.Length - 1];

        /// <summary>
        /// Both names are read from the end point only while empty, so the first end point's values
        /// are kept.
        /// </summary>
        private string _endPointAnimationDataName;
        private string _endPointTargetName;

        /// <summary>
        /// Running armed-animation loop, or null; OnItemsChanged checks it so it never starts a
        /// second loop.
        /// </summary>
        private IEnumerator _updateWithWeaponAnimationCoroutine;
        
        public UnitWorkAi() {
            
        }
        
        public void Init(WorkersContainer room, bool fromLoad) {
            Init(GetComponent<Unit>());
            _workersContainer = room;
            _roomPosition = room.gameObject.transform.position;
            _skeletonAnimation = _unit.SkeletonAnimation;
            // Removed again in OnDestroy.
            _skeletonAnimation.AddListener(AnimationEventType.ACTION, OnAnimationAction);

            _path = _workersContainer.GetPath(_unit);
            if (_path == null) {
                // Without a path the unit idles and this component destroys itself.
                SetIdleAndDestroy("path is null!");
                return;
            }
            if (!fromLoad) {
                StartCoroutine(GoToEndPoint());
            } else {
                var di = _path.points.Length - 1;
                // On load the unit goes to the room position plus the last point, takes that
                // point's scale and skips the walk.
                transform.position = _roomPosition + _path.points[di].position;
                var scale = _path.points[di].scale;
                _skeletonAnimation.SetScale(scale, scale);
                UpdateEndpointAnimation(true);
            }
        }
        
        private void OnAnimationAction(AnimationEventType type) {
            if (_endPointTargetName == null) {
                return;
            }
            // Searches the container's children, inactive ones included, for the first transform
            // with the target name.
            var transform =
                _workersContainer.GetComponentsInChildren<Transform>(true)
                        .Where(v => v.name == _endPointTargetName).FirstOrDefault();
            var target = transform == null ? null : transform.gameObject;
            if (target != null) {
                var purchaseReaction = target.GetComponent<Animator>();
                if (purchaseReaction != null) {
                    // A target without an Animator is ignored.
                    purchaseReaction.Play("work");
                }
            } else {
                Logger.Warning("Can't find endoint target, object \"" + _endPointTargetName + "\" not exists in \""
                                    + _workersContainer.Room.PrefabName + "\"!");
            }
        }

        private bool ShouldPlayWithWeaponsAnimation(Unit unit) {
            var worker = unit.GetWorker();
            // Armed animation applies only while working, either in a barracks with a weapon that
            // is not useless or in a training room for the FIGHTER stat.
            if (!worker.Working) {
                return false;
            }
            var room = worker.CurrentWorkingRoom.Room;
            if (room.Type == Settings.Room.Types.Type.BARRACKS && !unit.GetEquipmentContainer().IsWeaponUseless()) {
                return true;
            }
            return room.Type == Settings.Room.Types.Type.TRAINING
                   && room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext).Stat == UnitStat.FIGHTER;
        }

        private void OnDestroy() {
            // Removes both listeners, the one added in Init and the one added in
            // UpdateEndpointAnimation.
            _skeletonAnimation.RemoveListener(AnimationEventType.ACTION, OnAnimationAction);
            if (_unit != null) {
                _unit.GetEquipmentContainer().OnItemsChanged.Remove(OnItemsChanged);
            }
        }

        private void SetIdleAndDestroy(string log = "") {
            if (!string.IsNullOrEmpty(log)) {
                Logger.Error(log);
            }
            _skeletonAnimation.SetAnimation(AnimationData.IDLE);
            Destroy(this);
        }
        
        private bool ValidateEndPointAnimation(EndPoint endPoint) {
            if (endPoint == null) {
                SetIdleAndDestroy("EndPoint is null");
                return false;
            }
            if (string.IsNullOrEmpty(_endPointAnimationDataName)) {
                _endPointAnimationDataName = endPoint.GetAnimation();
            }
            if (string.IsNullOrEmpty(_endPointTargetName)) {
                _endPointTargetName = endPoint.GetTarget();
            }
            // A missing animation name ends the work AI; a missing target name only makes
            // OnAnimationAction return early.
            if (string.IsNullOrEmpty(_endPointAnimationDataName)) {
                SetIdleAndDestroy("Bad EndPoint!");
                return false;
            }
            _skeletonAnimation.SetDirection(endPoint.GetDirection());
            return true;
        }
        
        protected override Vector3 GetPathPositionAdjust() {
            return _roomPosition;
        }

        IEnumerator GoToEndPoint() {
            // Advances one step per frame until StepForward reports the end, then starts the
            // end-point animation.
            while (StepForward()) {
                yield return null;
            }
            UpdateEndpointAnimation(false);
        }

        private void UpdateEndpointAnimation(bool fromInit) {
            var endPoint = _path.points[_path.points.Length - 1] as EndPoint;
            if (!ValidateEndPointAnimation(endPoint)) {
                return;
            }
            
            // Subscribes first, then calls the handler once to set the starting animation.
            _unit.GetEquipmentContainer().OnItemsChanged.Add(OnItemsChanged);
            OnItemsChanged();
            if (_unit.CanShowTrainTimer()) {
                // The timer argument is true on a fresh arrival and false when restoring from
                // load.
                _unit.AddTrainTimer(!fromInit);
            }
        }

        private void OnItemsChanged() {
            // All three must hold: the room calls for weapons, the equipment has a custom
            // animation, and the skeleton has a weapon variant of the end-point animation.
            if (ShouldPlayWithWeaponsAnimation(_unit)
                && _unit.GetEquipmentContainer().HasCustomAnimation()
                && HasAnimationWithWeapon()) {
                // A loop that is already running is left alone, so repeated item changes don't
                // stack coroutines.
                if (_updateWithWeaponAnimationCoroutine == null) {
                    _unit.ShowWeapon = true;
                    _updateWithWeaponAnimationCoroutine = UpdateWithWeaponAnimation();
                    StartCoroutine(_updateWithWeaponAnimationCoroutine);
                }
            } else {
                if (_updateWithWeaponAnimationCoroutine != null) {
                    StopCoroutine(_updateWithWeaponAnimationCoroutine);
                    _updateWithWeaponAnimationCoroutine = null;
                }
                _unit.ShowWeapon = false;
                // Otherwise the loop stops, the weapon is hidden and the plain work animation
                // loops.
                _skeletonAnimation.SetAnimation(new AnimationData(_endPointAnimationDataName, true));
            }
        }

        private bool HasAnimationWithWeapon() {
            var type = _unit.GetEquipmentContainer().GetCurrentWeapon();
            if (type == null) {
                return false;
            }
            string suffix = type.GetWeaponSuffix();
            if (string.IsNullOrEmpty(suffix)) {
                return false;
            }
            // The variant is looked up by the end-point animation name plus the weapon suffix; no
            // weapon or an empty suffix means no variant.
            return _skeletonAnimation.HasAnimationWithWeapon(_endPointAnimationDataName, suffix);
        }

        private IEnumerator UpdateWithWeaponAnimation() {
            // Endless cycle: idle for the configured idle time, then the work animation for
            // exactly its duration.
            while (true) {
                // Idle
                _skeletonAnimation.SetAnimation(AnimationData.IDLE);
                yield return new WaitForSeconds(DataHelper.GetIdleAnimationSeconds());

                // Continue last animation:
                _skeletonAnimation.SetAnimation(new AnimationData(_endPointAnimationDataName, AnimationData.IDLE));
                yield return new WaitForSeconds(_skeletonAnimation.GetAnimationDuration(_endPointAnimationDataName));
            }
        }
        
        /// <summary>
        /// Clears the training timer that may have been added at the end point.
        /// </summary>
        public override void OnRemove() {
            _unit.RemoveTrainTimer();
        }
    }
}
