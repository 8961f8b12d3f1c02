/*
 * Base tooltip component that a manager activates, places under an owner GUI element, keeps inside
 * the safe screen area and later removes. BaseInit stores the manager and activates the object.
 * Show reparents the tooltip and positions it, then starts a coroutine that waits for the end of
 * the frame before aligning. Alignment shifts the content along the chosen axis and may mirror the
 * content's parent across the other axis; only after that does the CanvasGroup become visible. In
 * Tooltip mode, Update watches touches and hides on input outside the content. Hide deactivates
 * the object and hands the tooltip back to the manager through RemoveTooltip.
 */
using System.Collections;
using System.Linq;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    /// <summary>
    /// The required CanvasGroup keeps the tooltip invisible from Awake until the first alignment
    /// has finished.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CanvasGroup))]
    public class BaseTooltip : GuiBase
    {
        [System.Serializable]
        public enum TooltipAlignment
        {
            None,
            Horizontal,
            Vertical,
        }

        [System.Serializable]
        public enum HideBehavior
        {
            Tooltip,
            Dialog,
        }

        /// <summary>
        /// Rectangle that is measured against the safe screen area and moved by Shift; flipping
        /// mirrors its parent rather than itself, so it needs a parent with a RectTransform.
        /// </summary>
        [SerializeField] private RectTransform _content;
        protected RectTransform Content
        {
            get { return _content; }
            set { _content = value; }
        }

        [SerializeField] private TooltipAlignment _alignment;
        [SerializeField] private HideBehavior _hideBehavior = HideBehavior.Tooltip;

        /// <summary>
        /// Overflows whose absolute value is at or below this are ignored, so a near fit causes no
        /// shift or flip.
        /// </summary>
        private const float Epsilon = .1f;

        /// <summary>
        /// Recorded when a touch starts, so a drag that begins inside the content never hides the
        /// tooltip, wherever it ends.
        /// </summary>
        private bool _touchStartInsideContent;
        /// <summary>
        /// Set on the first frame that has touches, so OnStartTouch runs once per gesture; cleared
        /// once every touch has ended.
        /// </summary>
        private bool _touchInProcess;
        /// <summary>
        /// Lets Hide run its work only once per BaseInit; further calls just log.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Created only in Dialog mode and made the tooltip's parent, so destroying it in Hide also
        /// destroys the tooltip at the end of the frame.
        /// </summary>
        private GameObject _tooltipBackground;
        private CanvasGroup _canvasGroup;
        private TooltipsManager _tooltipsManager;

        protected virtual void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            if (_canvasGroup == null) _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            if (_canvasGroup != null)
            {
                // Starts invisible; RefreshAlign sets alpha to 1 only after aligning, so the
                // tooltip never appears at its unaligned position.
                _canvasGroup.alpha = 0.0f;
            }
        }

        /// <summary>
        /// Must run before Hide: until then _isActive is false and Hide only logs. The manager
        /// stored here is the one Hide reports back to.
        /// </summary>
        public void BaseInit(TooltipsManager manager)
        {
            _tooltipsManager = manager;
            gameObject.SetActive(true);
            _isActive = true;
        }

        protected virtual void Update()
        {
            // Dialog tooltips close only through explicit calls such as HandleBack or Hide.
            if (_hideBehavior == HideBehavior.Dialog)
            {
                return;
            }
            
            if (Input.touches.Length > 0)
            {
                // Only the first touch's position is tested, both at the start and at the end of a
                // gesture.
                if (!_touchInProcess)
                {
                    OnStartTouch(Input.touches[0].position);
                }

                // A gesture ends on a frame where every touch reports Ended; for a quick tap,
                // start and end can both fire in the same frame.
                if (Input.touches.All(element => element.phase == TouchPhase.Ended))
                {
                    OnStopTouch(Input.touches[0].position);
                }
            }
        }

        private void OnStartTouch(Vector2 position)
        {
            _touchInProcess = true;
            _touchStartInsideContent = RectTransformUtility.RectangleContainsScreenPoint(Content, position);
            if (_touchStartInsideContent)
            {
                return;
            }
            
            // A touch that begins outside hides the tooltip at once, without waiting for release.
            Hide();
        }

        private void OnStopTouch(Vector2 position)
        {
            _touchInProcess = false;
            // A gesture that began inside the content is ignored at release, so dragging out of
            // the content does not hide.
            if (_touchStartInsideContent)
            {
                return;
            }
            
            bool isUpsideContent = RectTransformUtility.RectangleContainsScreenPoint(Content, position);
            if (isUpsideContent)
            {
                return;
            }

            Hide();
        }

        /// <summary>
        /// _isActive is cleared before the manager check, so without a manager a second call only
        /// logs. The steps run in order: destroy the background, deactivate the object, then notify
        /// the manager.
        /// </summary>
        public virtual void Hide()
        {
            if (!_isActive)
            {
                Logger.Log("BaseTooltip.Hide while not active");
                return;
            }

            _isActive = false;

            if (_tooltipsManager == null)
            {
                Logger.Error("BaseTooltip.Hide no manager");
                return;
            }
            
            if (_tooltipBackground != null)
            {
                Destroy(_tooltipBackground);
                _tooltipBackground = null;
            }

            gameObject.SetActive(false);
            _tooltipsManager.RemoveTooltip(this);
        }

        public void HandleBack()
        {
            Hide();
        }

        public void SetAlignment(TooltipAlignment alignment)
        {
            _alignment = alignment;
        }

        /// <summary>
        /// Expects a non-null owner. The new parent is set with worldPositionStays false, and
        /// position is assigned afterwards, so the given world position is the one that ends up
        /// applied.
        /// </summary>
        public void Show(GuiBase owner, Vector3 position)
        {
            if (_hideBehavior == HideBehavior.Dialog)
            {
                // The background instance goes under the owner and the tooltip under the
                // background, so the background sits between them in the hierarchy.
                _tooltipBackground = Instantiate(Resources.Load<GameObject>("Prefabs/Gui/Tooltips/TooltipBackground"), owner.transform, false);
                transform.SetParent(_tooltipBackground.transform, false);
            }
            else
            {
                transform.SetParent(owner.transform, false);
            }

            transform.position = position;
            // Draws the tooltip above the new parent's other children.
            transform.SetAsLastSibling();

            // A coroutine cannot start on an inactive object; if the object is inactive here, no
            // alignment runs and alpha stays at 0.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(AlignRoutined());
            }

            // Runs immediately, before the deferred alignment, so that alignment measures the
            // stretched rect.
            if (ShouldBeFullScreenAligned())
            {
                UIUtils.SetAnchorsToFullRect(GetComponent<RectTransform>());
            }
        }

        protected void RefreshAlign()
        {
            // The hook runs first, so subclasses can change the layout before corners are
            // measured.
            OnBeforeAlign();

            switch (_alignment)
            {
                case TooltipAlignment.Horizontal:
                    AlignHorizontal();
                    break;
                case TooltipAlignment.Vertical:
                    AlignVertical();
                    break;
            }

            if (_canvasGroup != null)
            {
                _canvasGroup.alpha = 1.0f;
            }
        }

        protected IEnumerator AlignRoutined()
        {
            // Waiting until the end of the frame gives layout a chance to size the content before
            // its corners are read.
            yield return new WaitForEndOfFrame();

            RefreshAlign();
        }

        protected virtual void OnBeforeAlign()
        {
        }

        /// <summary>
        /// Example: content reaching 20 past the left safe edge gives offset.x 20 and is moved
        /// right by 20. Vertical overflow is not shifted; it is fixed only by mirroring, and only
        /// when mirroring reduces it.
        /// </summary>
        private void AlignHorizontal()
        {
            var offset = GetContentOffset();

            if (Mathf.Abs(offset.x) > Epsilon)
            {
                Shift(new Vector2(offset.x, 0.0f));
            }

            if (Mathf.Abs(offset.y) > Epsilon)
            {
                if (ShouldFlip(vector2 => vector2.y))
                {
                    FlipVertical();
                }
            }
        }

        /// <summary>
        /// Mirror of AlignHorizontal: overflow on y is shifted away, while overflow on x is handled
        /// only by a horizontal flip when that lowers it.
        /// </summary>
        private void AlignVertical()
        {
            var offset = GetContentOffset();

            if (Mathf.Abs(offset.y) > Epsilon)
            {
                Shift(new Vector2(0.0f, offset.y));
            }

            if (Mathf.Abs(offset.x) > Epsilon)
            {
                if (ShouldFlip(vector2 => vector2.x))
                {
                    FlipHorizontal();
                }
            }
        }

        /// <summary>
        /// The content's corners are reflected through a mirror point, computed as flipped =
        /// 2·center − corner. Lb and Rt swap so the result stays left-bottom/right-top. The mirror
        /// point is the parent's pivot values used as a local position and transformed to world
        /// space. Example on y with center 100: content 150..250 becomes −50..50. Returns true only
        /// when the flipped overflow is strictly smaller, so a tie keeps the current side.
        /// </summary>
        private bool ShouldFlip(System.Func<Vector2, float> coordinateFunction)
        {
            Vector3 initialLbCorner, initialRtCorner;
            GetWorldCorners(out initialLbCorner, out initialRtCorner);

            var initialOffScreen = CalculateOffScreenValue(coordinateFunction, initialLbCorner, initialRtCorner);

            var parentCenter = _content.parent.TransformPoint(_content.parent.GetComponent<RectTransform>().pivot);
            var flippedLbCorner = 2.0f * parentCenter - initialRtCorner;
            var flippedRtCorner = 2.0f * parentCenter - initialLbCorner;

            var flippedOffScreen = CalculateOffScreenValue(coordinateFunction, flippedLbCorner, flippedRtCorner);

            if (initialOffScreen > 0.0f && flippedOffScreen > 0.0f)
            {
                Logger.Warning("BaseTooltip.ShouldFlip tooltip is out of screen anyway");
            }

            return initialOffScreen > flippedOffScreen;
        }

        private static float CalculateOffScreenValue(System.Func<Vector2, float> coordinateFunction, Vector3 leftBottomCorner, Vector3 rightTopCorner)
        {
            Rect safeScreenRect = Main.Instance.NativeEditBoxHandler.GetScreenRectWithSafeFields();

            var screenLbCorner = new Vector2(safeScreenRect.xMin, safeScreenRect.yMin);
            var screenRtCorner = new Vector2(safeScreenRect.xMax, safeScreenRect.yMax);

            // Sums the overflow past the low edge and past the high edge of the chosen coordinate;
            // the result is 0 when the span is fully inside. Example: safe y 0..1000 and span
            // −30..1020 gives 30 + 20 = 50.
            return Mathf.Max(coordinateFunction(screenLbCorner) - coordinateFunction(leftBottomCorner), 0.0f) + Mathf.Max(coordinateFunction(rightTopCorner) - coordinateFunction(screenRtCorner), 0.0f);
        }

        private void Shift(Vector2 offset)
        {
            // Moves the content itself in world space, not its parent.
            _content.position += (Vector3) offset;
        }

        /// <summary>
        /// Mirrors the content's parent on y, then mirrors each direct child of the content again.
        /// The children's positions end up mirrored while their own orientation is restored.
        /// Calling it twice restores all scales.
        /// </summary>
        public void FlipVertical()
        {
            Content.parent.localScale = new Vector3(Content.parent.transform.localScale.x, Content.parent.transform.localScale.y * -1.0f, Content.parent.transform.localScale.z);

            for (int i = 0; i < _content.childCount; i++)
            {
                var child = _content.GetChild(i);
                child.localScale = new Vector3(child.localScale.x, child.localScale.y * -1.0f, child.localScale.z);
            }
        }

        /// <summary>
        /// Same as FlipVertical but on x.
        /// </summary>
        protected void FlipHorizontal()
        {
            Content.parent.localScale = new Vector3(Content.parent.transform.localScale.x * -1.0f, Content.parent.transform.localScale.y, Content.parent.transform.localScale.z);

            for (int i = 0; i < _content.childCount; i++)
            {
                var child = _content.GetChild(i);
                child.localScale = new Vector3(child.localScale.x * -1.0f, child.localScale.y, child.localScale.z);
            }
        }

        /// <summary>
        /// For an axis-aligned rect, the result is the bottom-left and top-right corners, even when
        /// mirrored scale reorders them. After a vertical flip, corners[0] is the world top-left,
        /// and the loop still ends on bottom-left and top-right.
        /// </summary>
        private void GetWorldCorners(out Vector3 leftBottomCorner, out Vector3 rightTopCorner)
        {
            var corners = new Vector3[4];
            _content.GetWorldCorners(corners);
            leftBottomCorner = corners[0];
            rightTopCorner = corners[0];
            
            foreach (var corner in corners)
            {
                if (corner.x < leftBottomCorner.x || corner.y < leftBottomCorner.y)
                {
                    leftBottomCorner = corner;
                }

                if (corner.x > rightTopCorner.x || corner.y > rightTopCorner.y)
                {
                    rightTopCorner = corner;
                }
            }
        }

        /// <summary>
        /// Returns the move that brings the content back inside the safe rect. Example: safe x
        /// 0..800 and content x 790..900 give x −100. Content overflowing both edges gets the low
        /// overflow minus the high one.
        /// </summary>
        private Vector3 GetContentOffset()
        {
            Vector3 leftBottomCorner, rightTopCorner;
            GetWorldCorners(out leftBottomCorner, out rightTopCorner);

            var safeRect = Main.Instance.NativeEditBoxHandler.GetScreenRectWithSafeFields();

            var offset = Vector3.zero;

            offset.x += Mathf.Max(safeRect.xMin - leftBottomCorner.x, 0.0f);
            offset.x -= Mathf.Max(rightTopCorner.x - safeRect.xMax, 0.0f);
            offset.y += Mathf.Max(safeRect.yMin - leftBottomCorner.y, 0.0f);
            offset.y -= Mathf.Max(rightTopCorner.y - safeRect.yMax, 0.0f);

            return offset;
        }

        /// <summary>
        /// Subclasses returning true have their anchors stretched to the full parent rect in Show.
        /// </summary>
        public virtual bool ShouldBeFullScreenAligned()
        {
            return false;
        }

        /// <summary>
        /// Affects Show only if called before it, since Show decides whether to create the
        /// background; Update reads the value every frame.
        /// </summary>
        public void OverrideHideBehaviour(HideBehavior value)
        {
            _hideBehavior = value;
        }
    }
}
