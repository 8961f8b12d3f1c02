/*
 * Dialog showing one collection card in detail: its name and card view with count, a not-available
 * label when none are owned, and one how-to-get row per source listed for the set. Init fills
 * everything and stores the set id. The shop button's handler later uses that id to find or build
 * a CollectionsDialog, shows its shop, and then hides this dialog.
 */
using Sh.Collections;
using Sh.Collections.Data;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections
{
    internal class CollectionCardInfoDialog : BaseDialog
    {
        [SerializeField]
        private Text _titleLabel;

        [SerializeField]
        private Text _notAvailableLabel;

        [SerializeField]
        private RectTransform _cardViewHolder;

        [SerializeField]
        private CollectionCardSlot _cardPrefab;

        [SerializeField]
        private Text _shortDescriptionLabel;

        [SerializeField]
        private Text _howToGetDescriptionLabel;

        [SerializeField]
        private RectTransform _howToGetViewsHolder;

        [SerializeField]
        private CollectionCardHowToGetBlock _howToGetPrefab;

        [SerializeField]
        private Button _openShopButton;

        [SerializeField]
        private Text _openShopLabel;

        [SerializeField]
        private Text _openShopDescriptionLabel;

        /// <summary>
        /// Id of the collection set the card was opened from; a value of zero stops the shop button
        /// from doing anything.
        /// </summary>
        private int _collectionSetId;

        public void Init(CollectionCardWithCount cardInfo, int collectionSetId)
        {
            _collectionSetId = collectionSetId;

            CollectionCard card = cardInfo.Card;
            int count = cardInfo.Count;

            SetTitle(card.GetLocalizedName());

            // The label appears only when the player owns zero copies of the card.
            SetNotAvailableLabelVisible(count == 0);
            SetNotAvailableText(Localization.Get("LID.Collection.Card.NotAvailable"));

            SetCard(card, count);

            SetShortDescription(Localization.Get("LID.Collection.Card.ShortDescription"));

            SetHowToGetDescription(Localization.Get("LID.Collection.Card.HowToGetDescription"));

            // Rows are appended to the holder; each source supplies an icon name and a
            // localization key for its caption.
            foreach (var source in card.GetSources(collectionSetId))
            {
                AddHowToGetView(source.Icon, Localization.Get(source.Caption));
            }

            //for shop
            SetOpenShopDescription(Localization.Get("LID.Collection.Card.Source.Shop"));
            SetOpenShopHandler(Localization.Get("LID.Collection.Card.OpenShop"), OpenShopHandler);
        }

        private void OpenShopHandler()
        {
            // Zero means no set is known, so the shop cannot be opened; the error is logged and
            // this dialog stays open.
            if (_collectionSetId == 0)
            {
                Utils.Log.Logger.Error("CollectionCardInfoDialog.OpenShopHandler: _collectionSetId == 0");
                return;
            }

            IGuiManager guiManager = Main.Instance.GuiManager;
            // If a CollectionsDialog is already the active dialog, its shop is shown in place and
            // no new dialog is created.
            bool isActiveDialog = guiManager.TryPerformActionOnActiveDialog<CollectionsDialog>(dialog =>
            {
                dialog.ShowShop();
            });

            if (!isActiveDialog)
            {
                var dialog = guiManager.ShowDialog<CollectionsDialog>();
                ICollectionSetManager manager = Main.Instance.Session.Collections.GetCollectionSet(_collectionSetId);
                // Init must run before ShowShop so the new dialog holds the manager for this
                // card's set.
                dialog.Init(manager);

                dialog.ShowShop();
            }

            // Hides this info dialog in both branches so the shop is what remains visible.
            Hide(true);
        }

        private void SetTitle(string text)
        {
            _titleLabel.text = text;
        }

        private void SetNotAvailableText(string text)
        {
            _notAvailableLabel.text = text;
        }

        private void SetNotAvailableLabelVisible(bool visible)
        {
            _notAvailableLabel.gameObject.SetActive(visible);
        }

        private void SetCard(CollectionCard card, int count)
        {
            UIUtils.DestroyChildren(_cardViewHolder);

            var cardView = Instantiate(_cardPrefab, _cardViewHolder, false);
            // Passing false hides the new mark, and InitWithCard disables the slot's button, so
            // the card here cannot be clicked to open another info dialog.
            cardView.InitWithCard(card, count, false);
            // Stretches the card view to fill the holder.
            UIUtils.SetAnchorsToFullRect((RectTransform)cardView.transform);
        }

        private void SetShortDescription(string text)
        {
            _shortDescriptionLabel.text = text;
        }

        private void SetHowToGetDescription(string text)
        {
            _howToGetDescriptionLabel.text = text;
        }

        private void AddHowToGetView(string icon, string text)
        {
            var view = Instantiate(_howToGetPrefab, _howToGetViewsHolder, false);
            view.SetIcon(icon);
            view.SetText(text);
        }

        private void SetOpenShopDescription(string text)
        {
            _openShopDescriptionLabel.text = text;
        }

        private void SetOpenShopHandler(string openShopText, UnityEngine.Events.UnityAction openShopHandler)
        {
            _openShopLabel.text = openShopText;
            _openShopButton.onClick.AddListener(openShopHandler);
        }
    }
}
