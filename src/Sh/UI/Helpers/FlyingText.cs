/*
 * Moves a text label upward each frame and fades it out, destroying it once it has travelled 1600
 * units. The label shifts its AnchoredUiObject's adjust when Start found one, or else its own
 * local position; SetText can also request that the anchor's object be destroyed at the end.
 */
using Sh;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log.Logger;

namespace Sh.UI.Helpers {
    /// <summary> Объект для вывода анимированного текста (выплывающего вверх и исчезающего)  </summary>
    public class FlyingText : MonoBehaviour {

        [SerializeField] private Text _text;
        [SerializeField] private CanvasGroup _canvasGroup;

        private AnchoredUiObject _anchoredUiObject;
        private float _maxDistance = 1600;
        private float _distance;
        private bool _needRemoveAnchor;

        public void SetText(string text, Color color, bool needRemoveAnchor) {
            this._text.text = text;
            this._text.color = color;
            this._needRemoveAnchor = needRemoveAnchor;
        }

        private float GetDistancePerSecond() {
            // Speed falls as zoom rises: factor 0 gives 800 units per second, 1 gives 400 (four
            // seconds to finish), and 2 or more stops movement.
            return 800 * Mathf.Clamp01((2 - Game.Instance.CameraNavigator.CurrentZoomInFactor()) * 0.5f);
        }

        protected void Update() {
            if (Game.Instance == null) {
                Log.Warning("FlyingText.Update no game");
                Destroy(this.gameObject);
                return;
            }

            float dist = this.GetDistancePerSecond() * Time.deltaTime;
            if (this._anchoredUiObject != null) {
                this._anchoredUiObject.SetAdjust(this._anchoredUiObject.Adjust + new Vector3(0, dist * UIUtils.UiToWorldScale.y, 0));
            } else {
                this.transform.localPosition += new Vector3(0, dist, 0);
            }
            this._distance += dist;
            // Alpha falls linearly with distance and reaches 0 at the same point the object is
            // destroyed.
            this._canvasGroup.alpha = 1 - this._distance / this._maxDistance;
            if (this._distance >= this._maxDistance) {
                if (this._needRemoveAnchor) {
                    Destroy(this._anchoredUiObject.Anchor.gameObject);
                }
                Destroy(this.gameObject);
            }
        }

        protected void Start() {
            this._anchoredUiObject = this.GetComponent<AnchoredUiObject>();
        }
    }
}
