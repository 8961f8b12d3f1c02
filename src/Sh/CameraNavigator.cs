/*
 * Drives a Unity camera over a location made of rooms and cells. It pans the camera from
 * edge-of-screen touches and drags, zooms it with the mouse wheel or a two-finger pinch, and
 * animates moves with a Tween. The zoom range is derived from room counts through the field of
 * view. Each input method first calls ProcessMovement, which marks a gesture as started, then
 * calls ClampCameraPosition(false). When the camera goes past the bounds, that call resists
 * further movement and records the nearest in-bounds position; after ProcessMoveDone ends the
 * gesture, Update eases the camera back to it. A reference-counted hide request zeroes the culling
 * mask and suspends Update.
 */
using Sh.Tweens;
using Sh.Utils;
using UnityEngine;

namespace Sh
{
    public class CameraNavigator
    {
        /// <summary>
        /// Most negative z, the farthest zoom-out, derived from MaxRoomsInScreen; _maxCameraZ is
        /// the closest zoom-in.
        /// </summary>
        private readonly float _minCameraZ;
        private readonly float _maxCameraZ;

        private readonly Camera _mainCamera;

        public delegate void PositionChanged();

        private Tween _currentTween = null;

        private const float MaxOverDistance = 3.0f;

        /// <summary>
        /// In-bounds position from the latest clamp that overshot; Update eases the camera toward
        /// it.
        /// </summary>
        private Vector3 _lastCorrectPos;
        /// <summary>
        /// Camera position after the previous clamp, used as the anchor that pulls an overshooting
        /// move back.
        /// </summary>
        private Vector3 _lastPos;
        private bool _clamped = false;
        /// <summary>
        /// Wheel zoom has no release event, so it counts as an ongoing gesture until _noZoomTimeout
        /// runs out without scrolling.
        /// </summary>
        private bool _zoomed = false;
        private float _noZoomTimeout = 0.0f;
        /// <summary>
        /// True when no gesture is in progress; only then does Update pull an out-of-bounds camera
        /// back.
        /// </summary>
        private bool _relaxed = true;
        private bool _lockMovement = false;

        /// <summary>
        /// Number of outstanding HideLocationForPerformance requests; it never drops below zero.
        /// </summary>
        private int _hiddenForPerformanceCount = 0;

        private readonly int _defaultCameraCullingMask;
        private int _currentCameraCullingMask;

        public event PositionChanged _onPositionChanged;

        public CameraNavigator(Camera camera)
        {
            this._mainCamera = camera;

            _defaultCameraCullingMask = _mainCamera.cullingMask;
            _currentCameraCullingMask = _defaultCameraCullingMask;
            
            // More rooms give a more negative z, so MaxRoomsInScreen yields the lower z bound and
            // MinRoomsInScreen the upper one.
            this._minCameraZ = CameraZForRoomsCount(GameSettings.CameraSettings.MaxRoomsInScreen);
            this._maxCameraZ = CameraZForRoomsCount(GameSettings.CameraSettings.MinRoomsInScreen);
            float cameraZ = CameraZForRoomsCount(GameSettings.CameraSettings.DefaultRoomsInScreen);
            this._mainCamera.transform.position = new Vector3(this._mainCamera.transform.position.x, this._mainCamera.transform.position.y, cameraZ);
        }

        public void Update()
        {
            // While hidden, the whole update is skipped, so tweens, wheel zoom and snap-back all
            // pause.
            if (IsHiddenForPerformance())
                return;
            
            this.HandleMouseWheel();

            if (this._currentTween != null)
            {
                this._currentTween.Update();
                if (this._currentTween.IsCompleted())
                {
                    if (this._onPositionChanged != null)
                    {
                        this._onPositionChanged();
                    }

                    this._currentTween = null;
                }
            }

            // Moves 18% of the remaining gap each frame, without scaling by deltaTime, and snaps
            // exactly onto the target once within 0.05 units.
            if (this._clamped && this._relaxed)
            {
                this._mainCamera.transform.Translate((this._lastCorrectPos - this._mainCamera.transform.position) * 0.18f);
                if ((this._lastCorrectPos - this._mainCamera.transform.position).magnitude < 0.05f)
                {
                    this._clamped = false;
                    this._mainCamera.transform.position = this._lastCorrectPos;
                }
            }
        }

        public void LockInputMovement(bool lockMovement)
        {
            this._lockMovement = lockMovement;
            // Ending the gesture here lets snap-back resume even when movement is being locked.
            ProcessMoveDone();
        }

        /// <summary>
        /// The view's half-height at distance d is d*tan(fov/2); solving for d so that
        /// roomsCount*RoomHeight fills the height gives this z. For example, fov 60 and RoomHeight
        /// 1 with 4 rooms give -2/0.577 ≈ -3.46.
        /// </summary>
        private float CameraZForRoomsCount(float roomsCount)
        {
            return (-roomsCount * GameSettings.RoomHeight * 0.5f / Mathf.Tan(this._mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad));
        }

        public float CurrentRoomsCountInScreen()
        {
            return (-this._mainCamera.transform.position.z * Mathf.Tan(this._mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) / 2.0f);
        }

        /// <summary>
        /// Orthographic: size changes by -0.5*size*scroll, so size 10 with scroll 0.1 becomes 9.5,
        /// clamped to [2, 20]. Perspective: z moves by scroll*|z|*0.5, so z -10 with scroll 0.1
        /// becomes -9.5, closer in. Either way the step scales with the current zoom.
        /// </summary>
        private void HandleMouseWheel()
        {
            if (_lockMovement)
                return;

            var scroll = Input.GetAxis("Mouse ScrollWheel");
            if (Mathf.Abs(scroll) > float.Epsilon)
            {
                this.ProcessMovement();
                if (_mainCamera.orthographic)
                {
                    var roomsInScreenLambda = -this._mainCamera.orthographicSize * 0.5f;
                    this._mainCamera.orthographicSize = Mathf.Clamp((this._mainCamera.orthographicSize + scroll * roomsInScreenLambda), 2.0f, 20.0f);
                }
                else
                {
                    float centerCamDistance = Mathf.Abs(this._mainCamera.transform.position.z);
                    float roomsInScreenLambda = centerCamDistance;
                    this._mainCamera.transform.position = new Vector3(this._mainCamera.transform.position.x, this._mainCamera.transform.position.y,
                        this._mainCamera.transform.position.z + scroll * roomsInScreenLambda * 0.5f);    
                }
                
                this.ClampCameraPosition(false);
                // Manual zoom cancels any running tween.
                this._currentTween = null;
                this._zoomed = true;
                this._noZoomTimeout = 0.33f;
            }
            else if (this._zoomed)
            {
                // Once 0.33 s pass without scroll input, the wheel gesture ends.
                this._noZoomTimeout -= Time.deltaTime;
                if (this._noZoomTimeout <= 0.0f)
                {
                    this.ProcessMoveDone();
                }
            }
        }

        private void ProcessMovement()
        {
            // When a new gesture starts, a pending snap-back is dropped so that clamping starts
            // over from the current position.
            if (this._relaxed)
            {
                this._clamped = false;
            }

            this._relaxed = false;
        }

        /// <summary>
        /// Edge scrolling: each border band is 20% of the screen. Inside a band, the offset runs
        /// from -1 at the left or bottom edge to 0 at the band's inner edge, and from 0 to 1 toward
        /// the right or top. With width 1000 and x = 100, the offset is 100/200 - 1 = -0.5, which
        /// moves the camera -15 units per second. The tween is cancelled even when no shift
        /// happens.
        /// </summary>
        public void ShiftOnUpdate(Vector2 screenTouchPosition)
        {
            if (_lockMovement)
                return;

            this.ProcessMovement();

            var leftBorder = 0.2f * Screen.width;
            var rightBorder = 0.2f * Screen.width;
            var bottomBorder = 0.2f * Screen.height;
            var topBorder = 0.2f * Screen.height;

            var relativePositionX = screenTouchPosition.x < leftBorder ? screenTouchPosition.x / leftBorder - 1f :
                Screen.width - screenTouchPosition.x < rightBorder ? 1f - (Screen.width - screenTouchPosition.x) / rightBorder : 0;

            var relativePositionY = screenTouchPosition.y < bottomBorder ? (screenTouchPosition.y / bottomBorder) - 1f :
                Screen.height - screenTouchPosition.y < topBorder ? 1f - (Screen.height - screenTouchPosition.y) / topBorder : 0;

            if (Mathf.Abs(relativePositionX) > float.Epsilon || Mathf.Abs(relativePositionY) > float.Epsilon)
            {
                const float screenSpeed = 30.0f;
            
                var deltaX = relativePositionX * screenSpeed * Time.deltaTime;
                var deltaY = relativePositionY * screenSpeed * Time.deltaTime;
                var delta = new Vector3(deltaX, deltaY, 0);
                this._mainCamera.transform.position = this._mainCamera.transform.position + delta;
                
                this.ClampCameraPosition(false);
            }
            this._currentTween = null;
        }

        public void ProcessLocationMove(Vector3 lastPosition, Vector3 newPosition)
        {
            if (_lockMovement)
                return;
            this.ProcessMovement();
        
            Vector3 delta = new Vector3(newPosition.x - lastPosition.x, newPosition.y - lastPosition.y, 0);
            // The camera moves opposite to the finger so the scene follows it; z is left
            // unchanged.
            this._mainCamera.transform.position = this._mainCamera.transform.position - delta;

            this.ClampCameraPosition(false);
            this._currentTween = null;

            if (this._onPositionChanged != null)
            {
                this._onPositionChanged();
            }
        }

        public void ProcessMoveDone()
        {
            this._zoomed = false;
            this._relaxed = true;
        }
        
        /// <summary>
        /// Pinch distances are measured from the second touch to the first touch's previous and
        /// current positions.
        /// </summary>
        public void ProcessLocationZoom(Vector2 prevPosition, Vector2 curPosition, Vector2 secondTouchScreenPosition)
        {
            if (_lockMovement)
                return;

            ProcessMovement();
            float prevDelta = (secondTouchScreenPosition - prevPosition).magnitude;
            float curDelta = (secondTouchScreenPosition - curPosition).magnitude;

            if (_mainCamera.orthographic)
            {
                // Spreading the fingers makes curDelta larger, which shrinks the size and zooms
                // in.
                _mainCamera.orthographicSize = Mathf.Clamp(_mainCamera.orthographicSize * prevDelta / curDelta, 2.0f, 20.0f);
            }
            else
            {
                const float dragSpeed = Mathf.PI;
                // Spreading by 100 px on a 1000 px tall screen gives 1 - 0.1*PI ≈ 0.686, so z -10
                // becomes about -6.86, closer in.
                float xScaleFactor = 1.0f + (prevDelta - curDelta) / Screen.height * dragSpeed;
                this._mainCamera.transform.position = new Vector3(this._mainCamera.transform.position.x, this._mainCamera.transform.position.y,
                    this._mainCamera.transform.position.z * xScaleFactor);
            }
            
            this.ClampCameraPosition(false);
            this._currentTween = null;
        }

        /// <summary>
        /// Returns whether the position was out of bounds. With forceClamp it snaps straight into
        /// bounds; otherwise it applies rubber-band resistance for Update to undo later.
        /// </summary>
        public bool ClampCameraPosition(bool forceClamp)
        {
            // For a negative z this is minus the view's half-height, so subtracting it below
            // raises the lower limit and adding it lowers the upper limit, which keeps the whole
            // view inside the area.
            var camHeight = this._mainCamera.transform.position.z * Mathf.Tan(this._mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            var camWidth = camHeight * this._mainCamera.aspect;

            var locationBounds = DataHelper.GetLocationBounds();
            // With no location bounds the camera is left untouched and false is returned.
            if (locationBounds == LocationBounds.EMPTY)
                return false;

            var minCamPos = new Vector3(GameSettings.CameraSettings.MinViewOffset.x - camWidth,
                GameSettings.CameraSettings.MinViewOffset.y - camHeight, this._minCameraZ);

            var maxCamPos = new Vector3(locationBounds.maxX * GameSettings.CellWidth + GameSettings.CameraSettings.MaxViewOffset.x + camWidth,
                locationBounds.maxY * GameSettings.RoomHeight + GameSettings.CameraSettings.MaxViewOffset.y + camHeight, this._maxCameraZ);

            var cameraPos = this._mainCamera.transform.position;
            var correctCamPos = Vector3.Min(maxCamPos, Vector3.Max(minCamPos, cameraPos));
            bool isClamped = (cameraPos - correctCamPos).magnitude > Mathf.Epsilon;

            if (forceClamp)
            {
                this._mainCamera.transform.position = correctCamPos;
                this._clamped = false;
                this._lastPos = this._mainCamera.transform.position;
                return isClamped;
            }

            if (isClamped)
            {
                if (!this._clamped)
                {
                    this._clamped = true;
                }

                this._lastCorrectPos = correctCamPos;
            }
            else if (this._clamped)
            {
                this._clamped = false;
            }

            if (this._clamped)
            {
                // The resistance grows with the overshoot. At 1.5 units past the bounds the factor
                // is 0.5, so half of this move is undone; from 3 units on, the move is fully
                // reverted to _lastPos, which stops the camera going further out.
                float factor = (cameraPos - this._lastCorrectPos).magnitude / MaxOverDistance;
                factor = factor <= 1.0f ? factor : 1.0f;

                this._mainCamera.transform.position = Vector3.Lerp(this._mainCamera.transform.position, this._lastPos, factor);
            }

            this._lastPos = this._mainCamera.transform.position;
            return isClamped;
        }

        public bool HasTween()
        {
            return this._currentTween != null;
        }

        /// <summary>
        /// Keeps the current x and y and tweens only to the z for the given room count.
        /// </summary>
        public void TweenZoomTo(float visibleRoomsCount)
        {
            this.TweenTo(this._mainCamera.transform.position, visibleRoomsCount);
        }

        public Vector3 GetCameraPosition(Vector3 center, float visibleRoomsCount)
        {
            Vector3 position = new Vector3(center.x, center.y, this.CameraZForRoomsCount(visibleRoomsCount));
            // Only z is limited to the zoom range; x and y are clamped later by
            // ClampCameraPosition.
            position.z = Mathf.Clamp(position.z, this._minCameraZ, this._maxCameraZ);
            return position; 
        }

        public void DeprecatedTweenDeltaPosition(Vector3 deltaPosition, float time)
        {
            // Each call adds another TweenPosition component, and each one moves the camera
            // independently.
            _mainCamera.gameObject.AddComponent<TweenPosition>().Init(deltaPosition, time);
        }

        public bool DeprecatedHasCurrentTweenDeltaPosition()
        {
            return _mainCamera.GetComponent<TweenPosition>() != null;
        }

        public void TweenTo(Vector3 center, float visibleRoomsCount)
        {
            // Replaces any running tween; every step is force-clamped, so the animated path stays
            // inside the bounds.
            this._currentTween = new Tween(this._mainCamera.transform.position, GetCameraPosition(center, visibleRoomsCount),
                (Vector3 newPosition) =>
                {
                    this._mainCamera.transform.position = newPosition;
                    this.ClampCameraPosition(true);
                });
        }


        public void LookAt(Vector3 center, float visibleRoomsCount)
        {
            // Moves immediately, without a tween or rubber-banding.
            this._mainCamera.transform.position = GetCameraPosition(center, visibleRoomsCount);
            ClampCameraPosition(true);
        }

        public bool InMaxZoomIn()
        {
            return this._mainCamera.transform.position.z >= this._maxCameraZ - float.Epsilon;
        }

        public bool InMaxZoomOut()
        {
            return this._mainCamera.transform.position.z <= this._minCameraZ + float.Epsilon;
        }

        public float CurrentVisibleRoomsCount()
        {
            // Uses the same computation as CurrentRoomsCountInScreen.
            return (-this._mainCamera.transform.position.z * Mathf.Tan(this._mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) / 2.0f);
        }

        public float CurrentZoomInFactor()
        {
            // 0 at the farthest zoom and 1 at the closest; for z bounds -20 and -5, z -12.5 gives
            // 0.5.
            return (this._mainCamera.transform.position.z - this._minCameraZ) / (this._maxCameraZ - this._minCameraZ);
        }

        /// <summary>
        /// Each call increments the counter at once; the callback passed to LockRequest decrements
        /// it again, but only while the camera still exists.
        /// </summary>
        public LockRequest HideLocationForPerformance()
        {
            DeltaHiddenForPerformanceCounter(1);
            return new LockRequest(() =>
            {
                if (!IsDestroyed())
                    DeltaHiddenForPerformanceCounter(-1);
            });
        }

        private void DeltaHiddenForPerformanceCounter(int value)
        {
            _hiddenForPerformanceCount += value;
            _hiddenForPerformanceCount = Mathf.Max(0, _hiddenForPerformanceCount);
            RefreshCullingMask();
        }

        public void HideLayers(string[] layerNames)
        {
            var layerMask = LayerMask.GetMask(layerNames);
            // Edits the stored mask; while the location is hidden, the change takes effect only
            // once the hide count returns to zero.
            _currentCameraCullingMask &= ~ layerMask;
            RefreshCullingMask();
        }

        public void ShowLayers(string[] layerNames)
        {
            var layerMask = LayerMask.GetMask(layerNames);
            _currentCameraCullingMask |= layerMask;
            RefreshCullingMask();
        }

        private bool IsHiddenForPerformance()
        {
            return _hiddenForPerformanceCount > 0;
        }

        private void RefreshCullingMask()
        {
            // Mask 0 makes the camera render no layers.
            _mainCamera.cullingMask = IsHiddenForPerformance() ? 0 : _currentCameraCullingMask;
        }
        
        public int GetDefaultCullingMask()
        {
            return _defaultCameraCullingMask;
        }

        private bool IsDestroyed()
        {
            return _mainCamera == null;
        }
        
        public Vector3 GetLastPosition()
        {
            return _lastPos;
        }
    }
}
