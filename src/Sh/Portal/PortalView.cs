/*
 * Unity component that shows the portal on the map. Init scales it and subscribes to the
 * controller's phase events, mapping started, battles ended and ended to the battles, shop and
 * inactive states of the concrete view; Uninit removes those handlers. Once SetCamera has been
 * called, it turns to face the camera every frame.
 */
using UnityEngine;

namespace Sh.Portal
{
    public class PortalView : MonoBehaviour
    {
        [SerializeField] private Vector3 _scale;
        [SerializeField] private ConcretePortalView _concreteView;

        private PortalController _portal;

        private Camera _cam;

        public void Init()
        {
            gameObject.transform.localScale = _scale;

            _portal = Main.Instance.Session.TravelMap.Portal;
            _portal.OnEventStarted += OnEventStarted;
            _portal.OnEventEnded += OnEventEnded;
            _portal.OnBattlesPhaseEnded += OnBattlesEnded;

            _concreteView.Init();
            // Starts inactive whatever the current phase, and changes state only when a later
            // phase event fires.
            _concreteView.SetInactiveState();
        }

        public void Uninit()
        {
            // Uses the controller stored by Init, so Init must have run first.
            _portal.OnEventStarted -= OnEventStarted;
            _portal.OnEventEnded -= OnEventEnded;
            _portal.OnBattlesPhaseEnded -= OnBattlesEnded;

            _concreteView.Uninit();
        }

        public void SetCamera(Camera cam)
        {
            _cam = cam;
        }

        private void OnEventStarted()
        {
            _concreteView.SetActiveStateBattles();
        }

        private void OnBattlesEnded()
        {
            _concreteView.SetActiveStateShop();
        }

        private void OnEventEnded()
        {
            _concreteView.SetInactiveState();
        }

        private void Update()
        {
            // No rotation happens until SetCamera supplies a camera.
            if (_cam == null)
            {
                return;
            }

            FaceTowardsCamera(_cam);
        }

        private void FaceTowardsCamera(Camera cam)
        {
            if (_concreteView.ShouldFullyRotate())
            {
                gameObject.transform.forward = cam.transform.position - gameObject.transform.position;
            }
            else
            {
                gameObject.transform.forward = cam.transform.position - gameObject.transform.position;
                // After facing the camera, only the x angle is kept and local y and z are fixed,
                // e.g. x 30 gives local angles (30, -90, 90).
                var desiredRotation =
                    new Vector3(gameObject.transform.localRotation.eulerAngles.x, -90, 90);

                gameObject.transform.localRotation = Quaternion.Euler(desiredRotation);
            }
        }
    }
}
