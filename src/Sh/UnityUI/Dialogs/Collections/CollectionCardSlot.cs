/*
 * Displays one collection card: its icon loaded asynchronously, a desaturated look when none are
 * owned, a count badge for duplicates, a new mark, and drop animations. InitWithManager ties the
 * slot to a set manager, subscribes to card count and new-card events so the slot refreshes
 * itself, and makes clicks open the info dialog. InitWithCard only shows a fixed count and
 * disables the button. Clear, which also runs from OnDestroy, removes those subscriptions.
 */
using System.Collections.Generic;
using Sh.Collections;
using Sh.Collections.Data;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections
{
    public class CollectionCardSlot : MonoBehaviour
    {
        [SerializeField]
        private Image _cardImage;

        [SerializeField]
        private Image _frameImage;

        [SerializeField]
        private GameObject _throbber;

        [SerializeField]
        private GameObject _counter;

        [SerializeField]
        private Text _counterText;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private GameObject _newIcon;

        /// <summary>
        /// Animator state played for each drop source; Show and ShowImmediate throw
        /// KeyNotFoundException for any drop type not listed here.
        /// </summary>
        private readonly Dictionary<CollectionCardsDropNotification.Types.DropSourceType, string> _animMap =
            new Dictionary<CollectionCardsDropNotification.Types.DropSourceType, string>()
            {
                {CollectionCardsDropNotification.Types.DropSourceType.SHOP_PURCHASE, "crd_a1"},
                {CollectionCardsDropNotification.Types.DropSourceType.DROP_RULE, "crd_a2"},
            };

        private CollectionCard _card;
        private ICollectionSetManager _manager;
        /// <summary>
        /// Anchored position of the new mark before the first MoveNewMarkUp, cached so the shift is
        /// applied only once.
        /// </summary>
        private Vector2? _originalNewIconPosition;

        public void InitWithManager(ICollectionSetManager manager, CollectionCard card)
        {
            // Events are re-subscribed only when the manager changes, so calling again with the
            // same manager adds no duplicate handlers. A different manager is first unsubscribed
            // by Clear.
            if (!ReferenceEquals(_manager, manager))
            {
                Clear();

                _manager = manager;
                _manager.GetCards().CardCountChanged += OnCardCountChanged;
                _manager.GetCounters().NewCardsChanged += OnNewCardsChanged;
            }

            _card = card;

            RefreshCardImage(card);

            RefreshCount(manager.GetCards().GetCollectedCardCount(card.Id));

            EnableOpenInfoDialog();

            RefreshNewIcon();
        }

        public void InitWithCard(CollectionCard card, int count, bool markAsNew)
        {
            RefreshCardImage(card);

            RefreshCount(count);

            _newIcon.SetActive(markAsNew);

            _button.enabled = false;
        }

        public void MoveNewMarkUp()
        {
            var rect = _newIcon.GetComponent<RectTransform>();
            if (!_originalNewIconPosition.HasValue)
                _originalNewIconPosition = rect.anchoredPosition;
            // The mark always sits 20 units above the cached original, so repeated calls do not
            // stack; for example, an original y of 10 gives 30 every time.
            rect.anchoredPosition = new Vector2(_originalNewIconPosition.Value.x, _originalNewIconPosition.Value.y + 20);
        }

        public void Show(CollectionCardsDropNotification.Types.DropSourceType dropType)
        {
            _animator.enabled = true;
            // Normalized time 0 plays the state from its start, while ShowImmediate uses 1 to jump
            // to its end.
            _animator.Play(_animMap[dropType], 0, 0f);
        }

        public void ShowImmediate(CollectionCardsDropNotification.Types.DropSourceType dropType)
        {
            _animator.enabled = true;
            _animator.Play(_animMap[dropType], 0, 1f);
        }

        private void EnableOpenInfoDialog()
        {
            SetClickHandler(OpenInfo);
        }

        private void OpenInfo()
        {
            if (_manager == null)
                return;
            // Marks the card as watched, then opens the info dialog with the current owned count
            // and this set's id.
            _manager.GetCounters().CollectionCardWatched(_card);
            var dialog = Main.Instance.GuiManager.ShowDialog<CollectionCardInfoDialog>();
            dialog.Init(new CollectionCardWithCount(_card, _manager.GetCards().GetCollectedCardCount(_card.Id), false), _manager.Data.Id);
        }

        private void SetClickHandler(UnityEngine.Events.UnityAction callback)
        {
            _button.enabled = true;
            // Old listeners are removed first, so re-initialising the slot never stacks click
            // handlers.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(callback);
        }

        private void RefreshCardImage(CollectionCard card)
        {
            _cardImage.enabled = false;
            _throbber.SetActive(true);
            RawIconLoader.Load(_cardImage, card.GetIconName(), () =>
            {
                _cardImage.preserveAspect = true;
                _cardImage.enabled = true;
                _throbber.SetActive(false);
            });
        }

        private void RefreshCount(int count)
        {
            // Example: 0 shows the card desaturated with no badge, 1 shows it normally with no
            // badge, and 3 shows the formatted count followed by x.
            bool empty = count <= 0;
            Desaturation.SetEnabled(_cardImage.gameObject, empty);
            Desaturation.SetEnabled(_frameImage.gameObject, empty);
            if (count > 1)
            {
                _counterText.text = StringUtils.FormatInt(count) + "x";
                _counter.SetActive(true);
            }
            else
            {
                _counter.SetActive(false);
            }
        }

        protected void OnDestroy()
        {
            // Unsubscribing here stops the manager's events from calling into a destroyed slot.
            Clear();
        }

        private void Clear()
        {
            if (_manager != null)
            {
                _manager.GetCards().CardCountChanged -= OnCardCountChanged;
                _manager.GetCounters().NewCardsChanged -= OnNewCardsChanged;
                _manager = null;
            }
            _card = null;
        }

        private void RefreshNewIcon()
        {
            _newIcon.SetActive(_manager != null && _card != null && _manager.GetCounters().IsNewCard(_card));
        }

        private void OnNewCardsChanged()
        {
            RefreshNewIcon();
        }

        private void OnCardCountChanged(CollectionCard card)
        {
            // Count changes arrive for any card, so only a card whose id matches this slot's card
            // triggers a refresh.
            if (_manager != null && _card != null && card.Id == _card.Id)
            {
                RefreshCount(_manager.GetCards().GetCollectedCardCount(card.Id));
            }
        }
    }
}
