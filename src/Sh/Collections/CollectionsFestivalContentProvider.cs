/*
 * Runs the collection sets of festivals, keyed by collection set id, which is read from the
 * festival content's collection extension. A start builds the set's manager once and enables it
 * until the end time; a switch-off stops its drop; an end disables, disposes and forgets it.
 * Server state loads the shared card holder first and then the set's manager from the same entry.
 * The ad controller, rating, shop and travel zone are handed to the set's manager once it is
 * started.
 */
using System.Collections.Generic;
using Sh.Festivals;
using Sh.Festivals.RatingTop;
using Sh.Festivals.TravelZone;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Collections
{
    /// <summary>
    /// The festivals' collection sets: one manager per set, enabled from the festival's start until
    /// its end, loaded from the server's collection state and linked to the festival's rating, ads,
    /// shop and travel zone.
    /// </summary>
    public class CollectionsFestivalContentProvider : IFestivalContentProvider
    {
        /// <summary>
        /// One manager per running set; entries are added only by StartFestivalContent and removed
        /// only by EndFestivalContent.
        /// </summary>
        private readonly Dictionary<int, CollectionSetManager> _sets = new Dictionary<int, CollectionSetManager>();
        /// <summary>
        /// A single card holder shared by every set's manager; UpdateFromState fills it before the
        /// set reads its entry.
        /// </summary>
        private readonly CardsHolder _cards = new CardsHolder();

        public ICollectionSetManager GetCollectionSet(int collectionSetId)
        {
            CollectionSetManager manager;
            // Null when no festival has started this set.
            return _sets.TryGetValue(collectionSetId, out manager) ? manager : null;
        }

        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            int setId = GetSetId(festivalContent);
            // A repeated start for a running set keeps its manager and only enables it again with
            // the new end time.
            if (!_sets.ContainsKey(setId))
            {
                _sets.Add(setId, new CollectionSetManager(DataHelper.Collections.GetCollectionSet(setId), _cards, null));
            }
            _sets[setId].Enable(endTime, festivalContent.SwitchOffSecondsFromEnd);
        }

        public void SwitchOffByTime(FestivalContent data, int festivalId)
        {
            // The set must already be started; otherwise the dictionary indexer throws
            // KeyNotFoundException, as in the other indexer lookups below.
            _sets[GetSetId(data)].SwitchOffDrop();
        }

        public void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
            int setId = GetSetId(festivalContent);
            CollectionSetManager manager;
            // Ending a set that is not running does nothing.
            if (_sets.TryGetValue(setId, out manager))
            {
                manager.Disable();
                manager.Dispose();
                _sets.Remove(setId);
            }
        }

        public void UpdateGameTime()
        {
        }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            FestivalCollectionState extension = state.GetExtension(FestivalCollectionState.Ext);
            // A state applies only if it carries a collection extension and its set is currently
            // running.
            return extension != null && _sets.ContainsKey(extension.CollectionSetId);
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId)
        {
            FestivalCollectionState extension = state.GetExtension(FestivalCollectionState.Ext);
            // Cards are loaded into the shared holder before the set manager loads from the same
            // entry.
            _cards.LoadFromCollectionState(DataHelper.Collections.GetCollectionSet(extension.CollectionSetId), extension.Entry);
            _sets[extension.CollectionSetId].LoadAfterCardsLoaded(extension.Entry);
        }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId)
        {
        }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context)
        {
        }

        public void SetAdController(int collectionSetId, FestivalAdController adController)
        {
            _sets[collectionSetId].SetAdController(adController);
        }

        public void SetRating(int collectionSetId, FestivalRatingTop rating)
        {
            _sets[collectionSetId].SetRating(rating);
        }

        public void SetShop(FestivalContent collectionContent, IFestivalShop shop)
        {
            _sets[GetSetId(collectionContent)].SetShop(shop);
        }

        public void SetTravelZone(FestivalContent collectionContent, IFestivalTravelZone travelZone)
        {
            _sets[GetSetId(collectionContent)].SetTravelZone(travelZone);
        }

        private static int GetSetId(FestivalContent festivalContent)
        {
            return festivalContent.GetExtension(CollectionFestivalContent.Ext).CollectionSetId;
        }
    }
}
