/*
 * A view for choosing a present, driven by a presenter. Setters fill the texts and panels, and
 * FillList builds one button per present in each tab's list; a button click passes its present to
 * the handler from SetSelectElementHandler. Listeners added in Awake forward the message input and
 * the visibility toggle as events, and OnDestroyed tells the presenter that the dialog is gone.
 * Only the resources list keeps its buttons, so a present can be selected there by id. A tab click
 * first chooses which of the three lists is active, then runs the presenter's tab handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Choosing and sending a present: the presents of each tab (for resources, for real money,
    /// temporary) as buttons, the chosen one's name, life time and description, the message and
    /// the hide-sender toggle. The presenter fills it and gets the player's choices back.
    /// </summary>
    public class PresentsPurchaseDialog : BaseDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private InputField _descriptionInput;
        [SerializeField] private Text _descriptionPlaceholder;
        [SerializeField] private Text _changeVisibilityDescription;
        [SerializeField] private Toggle _visibilityToggle;
        [SerializeField] private Text _realPurchaseDescription;
        [SerializeField] private Text _lifeTimeDescription;
        [SerializeField] private GameObject _lifeTimePanel;
        [SerializeField] private Text _lifeTime;
        [SerializeField] private Text _additionalPresentText;
        [SerializeField] private GameObject _additionalPresentPanel;
        [SerializeField] private Button _sendButton;
        [SerializeField] private Text _sendText;
        [SerializeField] private Text _recipientName;
        [SerializeField] private Text _currentPresentName;
        [SerializeField] private Text _currentPresentDescription;
        [SerializeField] private Button _resourcesTab;
        [SerializeField] private Button _realPurchaseTab;
        [SerializeField] private Button _temporaryTab;
        [SerializeField] private RectTransform _resourcesList;
        [SerializeField] private RectTransform _realPurchaseList;
        [SerializeField] private RectTransform _temporaryList;
        [SerializeField] private Button _presentButtonPrefab;

        private Action<IPresentData> _selectElementHandler;
        /// <summary>
        /// Holds the resources tab's buttons keyed by present. Only SetPresentsForResources fills
        /// it, and TrySelectPresentForResources searches it.
        /// </summary>
        private readonly Dictionary<IPresentData, Button> _resourcesButtons = new Dictionary<IPresentData, Button>();

        public event Action<string> OnDescriptionChanged;
        public event Action<bool> OnVisibilityStateChanged;
        public event Action OnDestroyed;

        private void Awake()
        {
            // Added once in Awake. The events may have no subscribers yet, so each raise checks
            // for null.
            _descriptionInput.onValueChanged.AddListener(text =>
            {
                if (OnDescriptionChanged != null)
                {
                    OnDescriptionChanged(text);
                }
            });
            _visibilityToggle.onValueChanged.AddListener(state =>
            {
                if (OnVisibilityStateChanged != null)
                {
                    OnVisibilityStateChanged(state);
                }
            });
        }

        private void OnDestroy()
        {
            if (OnDestroyed != null)
            {
                OnDestroyed();
            }
        }

        public void SetTitle(string text) { _title.text = text; }

        public void SetDescriptionPlaceholder(string text) { _descriptionPlaceholder.text = text; }

        public void SetChangeVisibilityDescription(string text) { _changeVisibilityDescription.text = text; }

        public void SetRealPurchaseDesription(string text) { _realPurchaseDescription.text = text; }

        public void SetLifeTimeDescription(string text) { _lifeTimeDescription.text = text; }

        public void SetAdditionalPresentText(string text) { _additionalPresentText.text = text; }

        public void SetRecipientName(string name) { _recipientName.text = name; }

        public void SetCurrentPresentName(string name) { _currentPresentName.text = name; }

        public void SetSendPresentText(string text) { _sendText.text = text; }

        public void SetAdditionalPresentPanelVisible(bool visible) { _additionalPresentPanel.SetActive(visible); }

        public void SetLifeTimePanelVisible(bool visible) { _lifeTimePanel.SetActive(visible); }

        public void SetLifeTime(int lifeTimeSeconds) { _lifeTime.text = DateUtils.FormatTimer(lifeTimeSeconds); }

        public void SetDescriptionPanel(IPresentData present) { _currentPresentDescription.text = present.GetDescription(); }

        public void SetSendPresentHandler(string text, Action handler)
        {
            _sendText.text = text;
            // Removing listeners first lets the presenter set the send action again without one
            // click sending twice.
            _sendButton.onClick.RemoveAllListeners();
            _sendButton.onClick.AddListener(() => handler());
        }

        public void SetSelectElementHandler(Action<IPresentData> handler)
        {
            _selectElementHandler = handler;
        }

        public void SetPresentsForResources(List<IPresentData> presents)
        {
            // Cleared before refilling, so entries for buttons of the old list do not stay.
            _resourcesButtons.Clear();
            foreach (var pair in FillList(_resourcesList, presents))
            {
                _resourcesButtons[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// The returned buttons are not kept, so presents of this tab and the temporary tab cannot
        /// be selected by id.
        /// </summary>
        public void SetPresentsForRealPurchase(List<IPresentData> presents) { FillList(_realPurchaseList, presents); }

        public void SetPresentsTemporary(List<IPresentData> presents) { FillList(_temporaryList, presents); }

        /// <summary>
        /// Selects the present when the resources tab lists it.
        /// </summary>
        public void TrySelectPresentForResources(IPresentData present)
        {
            foreach (var listed in _resourcesButtons.Keys)
            {
                // Presents are matched by id, not by reference, and the listed instance is passed
                // on. Only the first match counts, and with no match nothing is selected.
                if (listed.GetId() == present.GetId())
                {
                    Select(listed);
                    return;
                }
            }
        }

        public void SetTabsVisible(PresentsTabType tab, bool visible) { GetTab(tab).gameObject.SetActive(visible); }

        public void SetResourcesTabClickHandler(Action handler) { SetTabHandler(PresentsTabType.Resources, handler); }

        public void SetRealPurchaseTabClickHandler(Action handler) { SetTabHandler(PresentsTabType.RealPurchase, handler); }

        public void SetTemporaryTabClickHandler(Action handler) { SetTabHandler(PresentsTabType.Temporary, handler); }

        /// <summary>
        /// A tab click shows that tab's list only, then runs the presenter's handler.
        /// </summary>
        private void SetTabHandler(PresentsTabType tab, Action handler)
        {
            var button = GetTab(tab);
            // Clearing first makes a repeated call replace the tab's action.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // Only the list of the clicked tab stays active. The lambda captures tab, so each
                // button keeps its own value.
                _resourcesList.gameObject.SetActive(tab == PresentsTabType.Resources);
                _realPurchaseList.gameObject.SetActive(tab == PresentsTabType.RealPurchase);
                _temporaryList.gameObject.SetActive(tab == PresentsTabType.Temporary);
                handler();
            });
        }

        private Button GetTab(PresentsTabType tab)
        {
            switch (tab)
            {
                case PresentsTabType.RealPurchase:
                    return _realPurchaseTab;
                case PresentsTabType.Temporary:
                    return _temporaryTab;
                // Resources, and any other value, map to the resources tab.
                default:
                    return _resourcesTab;
            }
        }

        private Dictionary<IPresentData, Button> FillList(RectTransform list, List<IPresentData> presents)
        {
            // Destroy takes effect at the end of the frame, so the old children are still present
            // while the new buttons are added.
            foreach (Transform child in list)
            {
                Destroy(child.gameObject);
            }

            var buttons = new Dictionary<IPresentData, Button>();
            foreach (var present in presents)
            {
                var button = Instantiate(_presentButtonPrefab, list, false);
                // The prefab's own Image shows the present's icon; a prefab without one gets no
                // icon.
                var icon = button.GetComponent<Image>();
                if (icon != null)
                {
                    icon.sprite = Main.Instance.ResourcesManager.Icons.Get(present.GetIconName());
                }
                // A local copy keeps each click bound to its own present.
                var selected = present;
                button.onClick.AddListener(() => Select(selected));
                // A present that appears twice in the list keeps only its last button in the map,
                // though both buttons are shown.
                buttons[present] = button;
            }

            return buttons;
        }

        private void Select(IPresentData present)
        {
            // With no handler set, a click selects nothing.
            if (_selectElementHandler != null)
            {
                _selectElementHandler(present);
            }
        }
    }
}
