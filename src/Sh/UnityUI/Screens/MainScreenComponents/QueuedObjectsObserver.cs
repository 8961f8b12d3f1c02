/*
 * Points a bubble at the head of the location's object queue and moves the camera there on click.
 * While that point is off screen the bubble rides the parent rect's border; once the point is
 * visible, the bubble sits on it with a pulse. Refresh runs on tutorial start and end and, after
 * Init subscribes, on queue provider changes. It hides the bubble during tutorials or outside the
 * normal location; otherwise it fetches the navigation provider and lets it fill the icons through
 * the IQueuedObjectIcon methods. The first Refresh to pass those checks activates the object and
 * starts the shake coroutine, which deactivates the object when its time runs out.
 */
using System;
using System.Collections;
using Sh.Location.QueuedObjectsManagement;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.Tutorials;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.MainScreenComponents
{
    public class QueuedObjectsObserver : MonoBehaviour, IQueuedObjectIcon
    {
        [SerializeField] private RectTransform _contentTransform;
        [SerializeField] private Text _countLabel;
        [SerializeField] private Image _workerIcon;
        [SerializeField] private Image _festivalImage;
        [SerializeField] private GameObject _festivalImageThrobber;

        [SerializeField] private Image _adsIcon;

        /// <summary>
        /// The pulse peaks at 50 units; with Frequency 5, sin² repeats every π/5 ≈ 0.63 s, so the
        /// π-second ShakeDuration covers five pulses.
        /// </summary>
        private const float Amplitude = 50f;
        private const float Frequency = 5f;
        private const float ShakeDuration = Mathf.PI;
        /// <summary>
        /// Seconds before the bubble hides on its own if the target never comes on screen.
        /// </summary>
        private const float AutoHideDuration = 20f;
        /// <summary>
        /// Set once and not cleared in this class, so only the first Refresh that gets past its
        /// checks activates the object and starts the shake; later refreshes only update the icons.
        /// </summary>
        private bool _wasRunning;
        /// <summary>
        /// Kept across deactivation so OnEnable can resume the same run instead of starting a new
        /// one.
        /// </summary>
        private IEnumerator _shakeRoutined;
        private IQueuedObjectNavigationProvider _currentProvider;

        public void Init()
        {
            if (Game.IsOurNormalLocation())
                Game.Instance.Location.Queue.ProvidersChanged += Refresh;
        }

        public void Dispose()
        {
            if (Game.IsOurNormalLocation())
                Game.Instance.Location.Queue.ProvidersChanged -= Refresh;
        }

        protected void Awake()
        {
            Main.Instance.Session.Tutorial.OnStartOrContinueTutorial += Refresh;
            Main.Instance.Session.Tutorial.OnEndTutorial += Refresh;
        }

        protected void OnDestroy()
        {
            Main.Instance.Session.Tutorial.OnStartOrContinueTutorial -= Refresh;
            Main.Instance.Session.Tutorial.OnEndTutorial -= Refresh;
        }

        /// <summary>
        /// Returns where a ray from the rect's center, along the rotated left vector minus the
        /// center, meets the border. It scales that vector until its first axis reaches a
        /// half-extent; a zero component divides to infinity, so that axis loses the comparison.
        /// Example: for a rect with x -100..100 and y -50..50, a 90° rotation turns left into
        /// (0,-1); coofs is (infinity, 50), so the result is (0, -50).
        /// </summary>
        private static Vector2 PointOnRect(Rect rect, Quaternion rotation)
        {
            Vector2 dirFromLeft = rotation * Vector2.left;
            Vector2 fluctuationCenter = dirFromLeft - rect.center;
            Vector2 direction = fluctuationCenter;
            direction.x = Mathf.Abs(direction.x);
            direction.y = Mathf.Abs(direction.y);

            Vector2 coofs = new Vector2(rect.xMax, rect.yMax) - rect.center;
            coofs.x = coofs.x / direction.x;
            coofs.y = coofs.y / direction.y;

            return coofs.x < coofs.y
                ? new Vector2(fluctuationCenter.x > 0 ? rect.xMax : rect.xMin, fluctuationCenter.y * coofs.x + rect.center.y)
                : new Vector2(fluctuationCenter.x * coofs.y + rect.center.x, fluctuationCenter.y > 0 ? rect.yMax : rect.yMin);
        }

        /// <summary>
        /// Signed angle in degrees from +x to the vector, in -180..180 and negative below the x
        /// axis; Mathf.Sign returns 1 for zero, so a vector on the axis gives a non-negative angle.
        /// </summary>
        private static float GetAngle(Vector2 vectorB)
        {
            return Vector2.Angle(Vector2.right, vectorB) * Mathf.Sign(vectorB.y);
        }

        private Vector3 GetQueueHeadPoint()
        {
            // With no provider the target is the world origin.
            if (_currentProvider == null)
                return Vector3.zero;
            return _currentProvider.GetBubblePosition();
        }

        private void OnEnable()
        {
            // Unity stops coroutines when the object is deactivated; starting the stored
            // enumerator again continues it from its last yield.
            if (_shakeRoutined != null)
                StartCoroutine(_shakeRoutined);
        }

        private void Shake()
        {
            if (_shakeRoutined != null)
                return;

            _shakeRoutined = ShakeRoutined();
            // When inactive, the enumerator is only stored, and OnEnable starts it.
            if (gameObject.activeInHierarchy)
                StartCoroutine(_shakeRoutined);
        }

        private Vector2 GetOffset(Vector2 direction, float elapsedTime)
        {
            float offsetAmountX = Mathf.Sin(elapsedTime * Frequency);
            // This squares the sine and scales it, giving 0..Amplitude, so the offset never points
            // against the direction; at t = π/10 ≈ 0.314 s it reaches 50.
            offsetAmountX *= offsetAmountX * Amplitude;
            return direction.normalized * offsetAmountX;
        }

        private IEnumerator ShakeRoutined()
        {
            // Need for hide content without destroy
            MaskableGraphic[] maskableGraphics = GetComponentsInChildren<MaskableGraphic>();
            foreach (MaskableGraphic maskableGraphic in maskableGraphics)
                maskableGraphic.enabled = false;
            yield return null;
            foreach (MaskableGraphic maskableGraphic in maskableGraphics)
                maskableGraphic.enabled = true;

            float duration = AutoHideDuration;
            // This parent's rect is both the area tested for visibility and the border the pointer
            // rides on.
            RectTransform parentRect = transform.parent.transform as RectTransform;
            float elapsedTime = 0;
            // duration starts at AutoHideDuration and is cut at most once, the first time the
            // target is on screen; if first seen at 4 s, the bubble hides at about 4 + π ≈ 7.14 s.
            while (duration > elapsedTime)
            {
                Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, GetQueueHeadPoint());
                bool isScreenContainsPoint = RectTransformUtility.RectangleContainsScreenPoint(parentRect, screenPoint);

                // once the object is on screen, the pointer stays only for ShakeDuration more seconds
                if (isScreenContainsPoint && Math.Abs(duration - AutoHideDuration) < 0.0001f)
                    duration = elapsedTime + ShakeDuration;

                // Off screen, the angle follows the vector from the target to the camera, with z
                // dropped; on screen it is fixed at 90°.
                float angle = isScreenContainsPoint ? 90 : GetAngle(Camera.main.transform.position - GetQueueHeadPoint());
                Quaternion forwardRotation = Quaternion.AngleAxis(angle, Vector3.forward);
                Quaternion backRotation = Quaternion.AngleAxis(angle, Vector3.back);

                // The outer transform turns toward the target while the content is counter-rotated
                // by the same angle, so the icons stay upright.
                transform.localRotation = forwardRotation;
                _contentTransform.localRotation = backRotation;

                // On screen the pulse never stops; off screen it runs only during the first
                // ShakeDuration seconds of the run.
                Vector2 offset = !isScreenContainsPoint && ShakeDuration <= elapsedTime ? Vector2.zero : GetOffset(forwardRotation * Vector3.left, elapsedTime);
                // On screen the bubble sits at the target's screen point plus the pulse; off
                // screen it is placed on the parent's border and moved back along the pulse
                // direction by half the pulse, up to 25 units.
                if (isScreenContainsPoint)
                    transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, GetQueueHeadPoint()) + offset;
                else
                    transform.localPosition = PointOnRect(parentRect.rect, forwardRotation) - offset * 0.5f;

                yield return new WaitForEndOfFrame();
                // Time advances after the end-of-frame wait, by that frame's deltaTime.
                elapsedTime += Time.deltaTime;
            }

            // Clearing the field lets a later Shake create a new run.
            _shakeRoutined = null;
            gameObject.SetActive(false);
        }

        private void Refresh()
        {
            // These checks run on every refresh, not just the first, so a tutorial starting later
            // hides the bubble again.
            if (Main.Instance.Session.Tutorial.IsUnderAnyTutorial() || !Game.IsOurNormalLocation())
            {
                gameObject.SetActive(false);
                return;
            }

            _currentProvider = Game.Instance.Location.Queue.GetNavigationProvider();
            if (_currentProvider == null)
            {
                gameObject.SetActive(false);
                return;
            }

            // Every optional icon is turned off first, so only those the provider turns on through
            // the IQueuedObjectIcon methods show.
            _workerIcon.gameObject.SetActive(false);
            _countLabel.gameObject.SetActive(false);
            _festivalImage.gameObject.SetActive(false);
            _festivalImageThrobber.SetActive(false);
            _adsIcon.gameObject.SetActive(false);

            _currentProvider.DisplayInBubble(this);


            if (_wasRunning)
                return;

            _wasRunning = true;
            gameObject.SetActive(true);
            Shake();
        }

        public void OnClicked()
        {
            // The camera target comes from the current provider, or the origin when there is none.
            Game.Instance.CameraNavigator.TweenTo(GetQueueHeadPoint(), 3);
        }

        public void ShowFestivalObjectIcon(string iconName)
        {
            // The image stays transparent until the icon loads; the callback sets its native size,
            // makes it opaque and hides the throbber.
            _festivalImage.color = new Color(0, 0, 0, 0);
            _festivalImage.gameObject.SetActive(true);
            _festivalImageThrobber.SetActive(true);
            RawIconLoader.Load(_festivalImage, iconName, () =>
            {
                _festivalImage.SetNativeSize();
                _festivalImage.color = Color.white;
                _festivalImageThrobber.SetActive(false);
            });
        }

        public void ShowUnits(int count)
        {
            _workerIcon.gameObject.SetActive(true);
            // A single unit shows only the worker icon; the count label appears from two units up.
            if (count > 1)
            {
                _countLabel.gameObject.SetActive(true);

                _countLabel.text = StringUtils.FormatInt(count);
            }
        }

        public void ShowAds()
        {
            _adsIcon.gameObject.SetActive(true);
        }
    }
}
