/*
 * Shows a context tooltip for a spell factory whose buttons all start hidden, so only the actions
 * a caller registers become visible. Each Add*Handler call reveals its button and stores the
 * action. Each OnClick* method runs that action, if one is set, and then hides the tooltip. The
 * force button also shows a diamond price. WatchForQueue hands that same price label, the room and
 * a queue index to a helper component on the same object. The Add calls must come after Awake, or
 * Awake would hide the buttons they revealed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sh.Rooms.SpellFactory;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryContextTooltip : BaseTooltip
    {
        [SerializeField]
        private Button _infoButton;
        [SerializeField]
        private Button _useButton;
        [SerializeField]
        private Button _cancelButton;
        [SerializeField]
        private Button _forceButton;
        [SerializeField]
        private Button _removeButton;

        [SerializeField]
        private Text _forcePriceLabel;

        private Action _onClickInfo;
        private Action _onClickUse;
        private Action _onClickCancel;
        private Action _onClickForce;
        private Action _onClickRemove;

        protected override void Awake()
        {
            base.Awake();

            // GetComponentsInChildren without arguments returns only active children, but it
            // catches every button the prefab leaves enabled, so each one stays hidden until its
            // Add*Handler call.
            var buttons = GetComponentsInChildren<Button>();
            foreach (var button in buttons)
            {
                button.gameObject.SetActive(false);
            }
        }

        public void AddInfoHandler(Action action)
        {
            _infoButton.gameObject.SetActive(true);
            _onClickInfo = action;
        }

        public void AddUseHandler(Action action)
        {
            _useButton.gameObject.SetActive(true);
            _onClickUse = action;
        }

        /// <summary>
        /// The label is written to the first Text found under the remove button, so callers can
        /// reuse this button for differently named removal actions.
        /// </summary>
        public void AddRemoveHandler(Action action, string buttonText)
        {
            _removeButton.GetComponentInChildren<Text>().text = buttonText;
            _removeButton.gameObject.SetActive(true);
            _onClickRemove = action;
        }

        public void AddCancelHandler(Action action)
        {
            _cancelButton.gameObject.SetActive(true);
            _onClickCancel = action;
        }

        /// <summary>
        /// The price is formatted with StringUtils.FormatInt before it is shown, and the same label
        /// is later passed to the queue watcher.
        /// </summary>
        public void AddForceHandler(Action action, int forceDiamonds)
        {
            _forceButton.gameObject.SetActive(true);
            _forcePriceLabel.text = StringUtils.FormatInt(forceDiamonds);
            _onClickForce = action;
        }

        /// <summary>
        /// An existing watcher component is reused, so repeated calls re-initialise one listener
        /// instead of stacking several on the tooltip.
        /// </summary>
        public void WatchForQueue(SpellFactoryRoom room, int indexInQueue)
        {
            var listener = GetComponent<SpellfactoryUIWatchForQueueComponent>();
            if (listener == null)
            {
                listener = gameObject.AddComponent<SpellfactoryUIWatchForQueueComponent>();
            }

            listener.Init(room, _forcePriceLabel, indexInQueue);
        }

        /// <summary>
        /// The tooltip hides even when no handler was registered. The stored action is not cleared
        /// by Hide.
        /// </summary>
        public void OnClickInfo()
        {
            if (_onClickInfo != null)
            {
                _onClickInfo();
            }
            Hide();
        }

        public void OnClickUse()
        {
            if (_onClickUse != null)
            {
                _onClickUse();
            }
            Hide();
        }

        public void OnClickCancelProduction()
        {
            if (_onClickCancel != null)
            {
                _onClickCancel();
            }
            Hide();
        }

        public void OnClickForce()
        {
            if (_onClickForce != null)
            {
                _onClickForce();
            }
            Hide();
        }

        public void OnClickRemove()
        {
            if (_onClickRemove != null)
            {
                _onClickRemove();
            }
            Hide();
        }
    }
}
