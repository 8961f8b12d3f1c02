/*
 * Runs a living-room worker through a per-frame state machine stored in _onUpdate. Each Prepare
 * step picks a path and installs its Update step. That step advances the unit and chooses the next
 * step when movement ends. Ordinary workers alternate between random idle points and fun
 * animations. A worker in a valid, unfinished breeders pair within this room's workers walks to
 * the pair's end point and waits, flirts or kisses there. The living room reports pair changes
 * through the listener methods, which restart the state machine.
 */
using System;
using System.Collections.Generic;
using Sh.Animations;
using Sh.Rooms;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.Waypoints;
using UnityEngine;
using EndPoint = Sh.Waypoints.EndPoint;
using Logger = Sh.Utils.Log.Logger;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Sh.Units {
    public class UnitLivingRoomWorkAi : UnitMovementAI, ILivingRoomStateHolderListener {
        private WorkersContainer _workers;
        private Vector3 _roomPosition;
        private LivingRoomStateHolder _livingRoom;
        private BreedersPair _breeders;
        /// <summary>
        /// Current per-frame step; null stops all updates, as happens once the flirt or kiss pose
        /// is set.
        /// </summary>
        private Action _onUpdate;
        /// <summary>
        /// Seconds left in the current fun animation, counted down by UpdateFunWaitPair.
        /// </summary>
        private float _waitTimeSec;
        /// <summary>
        /// Love effect instance, created only for females; null while not shown.
        /// </summary>
        private GameObject _love;
        /// <summary>
        /// One-shot hook set when a pair forms before the unit reaches its end point; run after the
        /// breeder walk, it adds the breeding timer if the unit arrived, then clears itself.
        /// </summary>
        private Action OnInEndPoint;

        private FunAnimationController _funAnimationController;

        public void Init(WorkersContainer workersContainer, bool fromLoad) {
            Init(GetComponent<Unit>());
            _funAnimationController = _unit.GetComponent<FunAnimationController>();
            // Starts the fun controller with fun_drink excluded.
            _funAnimationController.InitWithDisabledAnimations(new List<string>{"fun_drink"});
            _workers = workersContainer;
            // GetPathPositionAdjust returns this room position as the offset applied to path
            // points.
            _roomPosition = workersContainer.gameObject.transform.position;

            _animation = _unit.SkeletonAnimation;
            _livingRoom = workersContainer.GetRoom().GetLivingRoom();
            if (_livingRoom != null) {
                _livingRoom.AddListener(this);
                // Picks up a pair that already existed when this AI was attached; pairs without
                // this unit are ignored.
                OnAddBreedersPair(_livingRoom.GetBreedersByUnit(_unit));
            }

            if (fromLoad) {
                // The last point is read only when a path exists;
                // GetPathToNextIdlePoint returns null when every point is taken.
                _path = _breeders == null ? GetPathToNextIdlePoint() : GetBreederPath();
                if (_path != null) {
                    transform.position = GetPathPointPosition(_path.points.Length - 1);
                }

                // A loaded breeder goes straight into the flirt or kiss pose, and the state
                // machine stays stopped because SetFlirtAnimation clears _onUpdate.
                if (IsOwnerUnitBreeder()) {
                    SetFlirtAnimation();
                    _animation.ForceUpdateAnimation(true, 0.1f);
                    return;
                }
            }
            // Otherwise the first frame decides between the breeder branch and the idle branch.
            _onUpdate = PrepareGo();
        }
        
        /// <summary>
        /// Unregisters from the living room and removes the breeding timer and love effect, so none
        /// of them outlive this component.
        /// </summary>
        private void OnDestroy() {
            if (_livingRoom != null) {
                _livingRoom.RemoveListener(this);
            }
            _unit.RemoveBreedingTimer();
            TryRemoveLoveAnimation();
        }

        private void TryAddLoveAnimation() {
            if (_unit.Sex != Sex.FEMALE || _love != null) {
                return;
            }
            _love = Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/Effects/Love/love"));
            _love.transform.SetParent(_unit.transform, false);
            // The effect is parented to the unit and placed 3 units above it in local space.
            _love.transform.localPosition = new Vector3(0, 3);
        }

        private void TryRemoveLoveAnimation() {
            if (_love == null) {
                return;
            }
            Object.Destroy(_love.gameObject);
            _love = null;
        }

        public void OnAddBreedersPair(BreedersPair breeders) {
            // Only pairs containing this unit by Id count; OnRemoveBreedersPair applies the same
            // filter.
            if (breeders == null || (breeders.Female.Id != _unit.Id && breeders.Male.Id != _unit.Id)) {
                return;
            }
            _breeders = breeders;
            // The state machine restarts, so a unit that now counts as a breeder heads for the
            // breeding end point.
            _onUpdate = PrepareGo();
            // The timer is added now if the unit is already at the end point; otherwise it waits
            // for OnInEndPoint.
            if (IsOwnerUnitInEndPointOfBreederPath()) {
                if (_unit.CanShowBreedingTimer() && !_unit.HasBreedingTimer()) {
                    _unit.AddBreedingTimer();
                }
            } else {
                OnInEndPoint = () => {
                    if (IsOwnerUnitInEndPointOfBreederPath() && _unit.CanShowBreedingTimer() && !_unit.HasBreedingTimer()) {
                        _unit.AddBreedingTimer();
                    }
                    OnInEndPoint = null;
                };
            }
        }

        public void OnBeginPregnancy(Unit female) {
            
        }
        
        public void OnRemoveBreedersPair(BreedersPair breeders) {
            if (breeders == null || (breeders.Female.Id != _unit.Id && breeders.Male.Id != _unit.Id)) {
                return;
            }
            
            // Leaving a pair clears the timer, path and love effect; PrepareGo then picks the idle
            // branch because _breeders is null.
            _unit.RemoveBreedingTimer();
            _breeders = null;
            RemoveBreederPath();
            _onUpdate = PrepareGo();
            TryRemoveLoveAnimation();
        }

        public void OnBeginKissing(BreedersPair breeders) {
            OnAddBreedersPair(breeders);
        }

        private Path GetBreederPath() {
            return _workers.GetPath(_breeders.Male);
        }

        private void RemoveBreederPath() {
            // Breeder paths are read under the male (see GetBreederPath), so only the male removes
            // one from the container.
            if (_unit.Sex == Sex.FEMALE) {
                return;
            }
            _workers.RemoveUnitPath(_unit);
            SetNewPath(null);
        }

        public bool MustPlayWishAnimation() {
            return _breeders == null;
        }

        private bool IsOwnerUnitInEndPointOfBreederPath() {
            // True only when the path has points, movement has finished, and the last point is an
            // EndPoint with a valid living-room animation.
            if (_path == null || _path.points == null || _path.points.Length == 0 || !IsPathFinished()) {
                return false;
            }
            var point = _path.points[_path.points.Length - 1] as EndPoint;
            return point != null && point.IsCorrectLivingRoomAnimation();
        }
        
        private bool IsOwnerUnitBreeder() {
            // A breeder needs a pair whose parents are both among this room's workers and that is
            // valid and not finished.
            return _breeders != null && _breeders.ParentsAreWorkers(_workers) && _breeders.IsValid() && !_breeders.IsFinished();
        }

        private bool IsBreedersReadyToFlirt() {
            if (_breeders == null || !_breeders.IsValid() || _breeders.IsFinished()) {
                return false;
            }
            // The partners must also stand almost together, with squared distance below Epsilon.
            return IsOwnerUnitInEndPointOfBreederPath() && (_breeders.Female.transform.position - _breeders.Male.transform.position)
                .sqrMagnitude < AbstractMoverByPath.Epsilon;
        }

        protected override Vector3 GetPathPositionAdjust() {
            return _roomPosition;
        }

        private void Update() {
            _onUpdate?.Invoke();
        }

        private void SetNewPath(Path path) {
            _path = path;
            _targetPointIndex = 0;
        }
        
        private Action PrepareGo() {
            if (IsOwnerUnitBreeder()) {
                return PrepareGoToBreedingEndPoint;
            }
            return PrepareGoToNextIdlePoint;
        }

        public Path GetPathToNextIdlePoint() {
            var bannedPoints = new List<Point>();
            // End points held by any worker in the room are banned, this unit's own included if it
            // is listed, so the unit moves to a new spot each time.
            foreach (var unit in _workers) {
                var ai = unit.GetComponent<UnitLivingRoomWorkAi>();
                if (ai != null && ai._path != null && ai._path.points.Length > 0) {
                    bannedPoints.Add(ai._path.points[ai._path.points.Length - 1]);
                }
            }

            var possibleEndPoints = new List<Point>();
            // Candidates are all room path points not banned. For example, 12 points with 2 of
            // them held leaves 10 choices, counted once each if no point appears in two paths.
            var paths = Main.Instance.PathsContainer.GetForRoom(_workers.Room);
            foreach (var path in paths) {
                foreach (var point in path) {
                    if (!bannedPoints.Contains(point)) {
                        possibleEndPoints.Add(point);
                    }
                }
            }

            if (possibleEndPoints.Count == 0) {
                Logger.Warning("empty possible points!");
                return null;
            }

            // With no previous path the result is a one-point path to the chosen spot; otherwise
            // it routes from the last end point.
            if (_path == null || _path.points.Length == 0) {
                var path = new Path();
                path.points = new Point[1];
                path.points[0] = possibleEndPoints[Random.Range(0, possibleEndPoints.Count)];
                return path;
            }
            return paths.GetPathBetweenPoints(_path.points[_path.points.Length - 1], possibleEndPoints[Random.Range(0, possibleEndPoints.Count)]);
        }

        private void PrepareGoToNextIdlePoint() {
            SetNewPath(GetPathToNextIdlePoint());
            _onUpdate = UpdateGoToNextIdlePoint;
        }

        private void UpdateGoToNextIdlePoint() {
            if (StepForward()) {
                return;
            }
            // After an idle point, a breeder heads for the breeding spot and any other worker
            // plays a fun animation.
            _onUpdate = IsOwnerUnitBreeder() ? PrepareGoToBreedingEndPoint : (Action)PrepareFunWaitPair;
        }

        private void PrepareFunWaitPair() {
            var animationDader = _funAnimationController.GetNextAvailableAnimationDataAndDuration();
            _animation.SetAnimation(animationDader.AnimationData);
            // Wait length comes from the chosen fun animation.
            _waitTimeSec = animationDader.Duration;
            _onUpdate = UpdateFunWaitPair;
        }
        
        private void UpdateFunWaitPair() {
            _waitTimeSec -= Time.deltaTime;
            if (_waitTimeSec > 0) {
                return;
            }
            // When the time runs out the cycle repeats, checking breeder status again.
            _onUpdate = IsOwnerUnitBreeder() ? PrepareGoToBreedingEndPoint : (Action)PrepareGoToNextIdlePoint;
        }
        
        private void PrepareGoToBreedingEndPoint() {
            SetNewPath(GetBreederPath());
            // A unit already at the end point, for example after a load, skips walking and goes
            // straight to PrepareFlirt.
            if (!IsOwnerUnitInEndPointOfBreederPath()) {
                _onUpdate = UpdateGoToBreedingEndpoint;
            } else {
                _onUpdate = PrepareFlirt;
            }
        }

        private void UpdateGoToBreedingEndpoint() {
            if (StepForward()) {
                return;
            }
            // A walk that did not end at a valid breeder end point falls back to idle wandering;
            // OnInEndPoint runs only after the next step is chosen.
            _onUpdate = IsOwnerUnitInEndPointOfBreederPath() ? PrepareFlirt : (Action)PrepareGoToNextIdlePoint;
            OnInEndPoint?.Invoke();
        }

        private void SetFlirtAnimation() {
            // The breeding timer is added once, and only if the unit may show one.
            if (_unit.CanShowBreedingTimer() && _unit.GetBreedingTimer() == null) {
                _unit.AddBreedingTimer();
            }
            // Clearing _onUpdate freezes the unit in this pose until a listener event restarts the
            // state machine.
            _onUpdate = null;
            var endPoint = _path.points[_path.points.Length - 1] as EndPoint;
            if (endPoint == null || !endPoint.IsCorrectLivingRoomAnimation()) {
                _animation.SetAnimation(AnimationData.IDLE);
                Logger.Warning("Bad LivingRoom EndPoint!");
                return;
            }
            _animation.SetDirection(endPoint.GetDirection());
            // When the pair is ready to kiss, the kiss animation plays with the love effect;
            // otherwise the flirt animation plays.
            if (_breeders.IsReadyToKiss()) {
                _animation.SetAnimationImmediately(new AnimationData(endPoint.GetLivingRoomKissAnimation(), true));
                TryAddLoveAnimation();
            } else {
                _animation.SetAnimationImmediately(new AnimationData(endPoint.GetLivingRoomFlirtAnimation(), true));
            }
        }

        private void PrepareFlirt() {
            var endPoint = _path.points[_path.points.Length - 1] as EndPoint;
            if (endPoint == null || !endPoint.IsCorrectLivingRoomAnimation()) {
                _animation.SetAnimation(AnimationData.IDLE);
                Logger.Warning("Bad LivingRoom EndPoint!");
                return;
            }
            // Snaps to the exact end point; the female is shifted half Epsilon further in z so the
            // two partners do not share a depth.
            var pointPos = GetPathPointPosition(_path.points.Length - 1);
            if (_unit.Sex == Sex.FEMALE) {
                pointPos.z = pointPos.z + AbstractMoverByPath.Epsilon / 2;
            }
            transform.position = pointPos;
            _animation.SetDirection(endPoint.GetDirection());
            // While the partner is absent, the wait animation plays and _onUpdate stays
            // PrepareFlirt, so the check repeats every frame.
            if (IsBreedersReadyToFlirt()) {
                SetFlirtAnimation();
            } else {
                _animation.SetAnimation(new AnimationData(endPoint.GetLivingRoomWaitAnimation(), true));
            }
        }
    }
}
