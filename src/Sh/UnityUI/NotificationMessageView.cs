/*
 * Shows a notification's title and body and holds two callbacks: the click handler runs on tap,
 * and the hide handler runs whenever the object is destroyed.
 */
using System;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {
    public class NotificationMessageView : MonoBehaviour {
        [SerializeField] private Text _title;
        [SerializeField] private Text _body;

        private Action _clickHandler;
        private Action _hideHandler;

        public void Init(NotificationMessageData data, Action clickHandler, Action hideHandler) {
            _title.text = data.title;
            _body.text = data.body;
            _clickHandler = clickHandler;
            _hideHandler = hideHandler;
        }

        public void OnEndAnimation() {
            // Destroying the object triggers OnDestroy, which runs the hide handler.
            if(_title != null) Destroy(gameObject);
        }

        public void OnClick() {
            // Without a click handler a tap does nothing and the view stays open.
            if (_clickHandler != null) {
                _clickHandler();
                OnEndAnimation();
            }
        }

        protected void OnDestroy() {
            // Runs on every destroy path, so after a click the hide handler fires after the click
            // handler.
            if (_hideHandler != null) _hideHandler();
        }
    }
}
