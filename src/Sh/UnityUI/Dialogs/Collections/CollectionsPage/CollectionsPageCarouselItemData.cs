using Sh.Collections;
using Sh.Collections.Data;

namespace Sh.UnityUI.Dialogs.Collections.CollectionsPage
{
    /// <summary>
    /// One collection of the collections page with the set it belongs to.
    /// </summary>
    public class CollectionsPageCarouselItemData
    {
        public CollectionsPageCarouselItemData(ICollectionSetManager manager, CardsCollection collection)
        {
            Manager = manager;
            Collection = collection;
        }

        public ICollectionSetManager Manager { get; private set; }

        public CardsCollection Collection { get; private set; }

        public bool IsReadyToHarvest()
        {
            return Manager.GetProgress().IsCollectionReadyToHarvest(Collection.Id);
        }
    }
}
