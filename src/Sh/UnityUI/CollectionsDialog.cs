/*
 * Sets up a collection set's dialog from one manager. Init stores the manager, hands it to every
 * page component below the dialog, and then opens the collections page. Showing the collections
 * rebuilds the card grid from the manager's data each time, so Init must run first.
 */
using System;
using Sh.Collections;
using Sh.UI;
using Sh.UnityUI.Dialogs.Collections;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A collection set's dialog: the cards of every collection of the set with the counts the
    /// player holds, the collectors pass button, and the set's shop page.
    /// </summary>
    public class CollectionsDialog : BaseDialog
    {
        [SerializeField] private GameObject _collectionsPage;
        [SerializeField] private GameObject _shopPage;
        [SerializeField] private RectTransform _cardsContainer;
        [SerializeField] private CollectionCardSlot _cardPrefab;

        private ICollectionSetManager _manager;

        public void Init(ICollectionSetManager manager, Action onClose = null)
        {
            _manager = manager;
            if (onClose != null)
            {
                AddCloseCallback(onClose);
            }

            // The true argument includes inactive children, so pages hidden at this point still
            // get the manager.
            foreach (var page in GetComponentsInChildren<CollectionDialogPageBase>(true))
            {
                page.Init(manager);
            }

            ShowCollections();
        }

        public void ShowCollections()
        {
            _shopPage.SetActive(false);
            _collectionsPage.SetActive(true);
            // Old slots are destroyed first, so showing the collections again does not add a
            // second copy of every card.
            UIUtils.DestroyChildren(_cardsContainer);
            // Groups, their collections and the cards are walked in order, one slot per card. For
            // example, two collections of three cards make six slots.
            foreach (var group in _manager.Data.GetCollectionGroups())
            {
                foreach (var collection in group.GetCollections())
                {
                    foreach (var card in collection.GetCards())
                    {
                        var slot = Instantiate(_cardPrefab, _cardsContainer, false);
                        slot.InitWithManager(_manager, card);
                    }
                }
            }
        }

        public void ShowShop()
        {
            _collectionsPage.SetActive(false);
            _shopPage.SetActive(true);
        }

        public void OnCollectorsPassClick()
        {
            _manager.OpenCollectorPassDialog();
        }
    }
}
