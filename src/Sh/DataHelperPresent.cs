/*
 * Sorts the presents of a settings message into three id-keyed tables: temporary-group presents,
 * real-purchase presents and presents bought with resources. It also keeps a sorted list of
 * present ids for each group. LazyInit builds all of these on first use, and every public query
 * calls it first. Clear only resets the ready flag, so the next query rebuilds the tables from the
 * current message. The group-filtered queries return the presents whose id belongs to any
 * requested group.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh {
    public class DataHelperPresent : IDataHelperElement {
        private readonly IMessageWrapper<PresentSettings> _data;
        /// <summary>
        /// Presents in non-temporary groups that have no real purchase.
        /// </summary>
        private readonly Dictionary<int, IPresentData> _presentsForResources = new Dictionary<int, IPresentData>();
        /// <summary>
        /// Presents in non-temporary groups that have HasRealPurchase set.
        /// </summary>
        private readonly Dictionary<int, IPresentData> _presentsForRealPurchase = new Dictionary<int, IPresentData>();
        /// <summary>
        /// Every present of a group marked Temporary, whatever its purchase kind.
        /// </summary>
        private readonly Dictionary<int, IPresentData> _presentsTemporary = new Dictionary<int, IPresentData>();
        /// <summary>
        /// Maps a group id to its presents' ids, kept sorted so BinarySearch can be used on it.
        /// </summary>
        private readonly Dictionary<int, List<int>> _groups = new Dictionary<int, List<int>>();
        /// <summary>
        /// Set only after a complete build. When the settings are empty it stays false, so every
        /// query retries the build.
        /// </summary>
        private bool _ready;

        public DataHelperPresent() {
            _data = MessagesReaderFactory.CreateForMessage(PresentSettings.DefaultInstance, 890u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
            _ready = false;
        }

        public void LazyInit() {
            if (_ready) {
                return;
            }

            var message = _data.GetMessage();
            // Returns before clearing anything, so tables from an earlier build stay in use when
            // the message is missing or has no groups.
            if (message == null || message.GroupsNullOrEmpty) {
                Logger.Error("DataHelperPresent.SetData: Empty present settings!");
                return;
            }
            _presentsForResources.Clear();
            _presentsForRealPurchase.Clear();
            _presentsTemporary.Clear();
            _groups.Clear();
            for (var i = 0; i < message.GroupsList.Count; i++) {
                var group = message.GroupsList[i];
                var presentsList = group.PresentsList;
                // Sorting is required by the BinarySearch in GetAvailabePresentsFromCollection. A
                // repeated group id replaces the earlier list.
                _groups[group.Id] = presentsList.Select(element => element.Id).ToList();
                _groups[group.Id].Sort();
                
                for (var j = 0; j < presentsList.Count; j++) {
                    var present = presentsList[j];
                    // Membership in a temporary group takes precedence over HasRealPurchase.
                    // Dictionary.Add throws if the same present id lands twice in one table.
                    if (group.Temporary) {
                        _presentsTemporary.Add(present.Id, new PresentData(present));
                    } else if (present.HasRealPurchase) {
                        _presentsForRealPurchase.Add(present.Id, new PresentData(present));
                    } else {
                        _presentsForResources.Add(present.Id, new PresentData(present));
                    }
                }
            }

            _ready = true;
        }

        public IPresentData GetPresent(int id) {
            LazyInit();

            // Looks in the resources table first, then real purchase, then temporary; the first
            // hit wins, and null means the id is absent from all three.
            return GetPresentFromCollection(id, _presentsForResources) ?? GetPresentFromCollection(id, _presentsForRealPurchase) ?? GetPresentFromCollection(id, _presentsTemporary);
        }

        public List<IPresentData> GetPresentsForResources(List<int> availableGroups) {
            LazyInit();
            return GetAvailabePresentsFromCollection(_presentsForResources.Values, availableGroups);
        }

        public List<IPresentData> GetPresentsForRealPurchase(List<int> availableGroups) {
            LazyInit();
            return GetAvailabePresentsFromCollection(_presentsForRealPurchase.Values, availableGroups);
        }

        public List<IPresentData> GetPresentsTemporary(List<int> availableGroups) {
            LazyInit();
            return GetAvailabePresentsFromCollection(_presentsTemporary.Values, availableGroups);
        }

        /// <summary>
        /// A present is added once for each requested group that contains its id, so a present that
        /// sits in two requested groups appears twice. Requested group ids that are unknown are
        /// skipped.
        /// </summary>
        private List<IPresentData> GetAvailabePresentsFromCollection(IEnumerable<IPresentData> collection, List<int> availableGroups) {
            LazyInit();
            var presents = new List<IPresentData>();
            foreach (var presentData in collection) {
                foreach (var availableGroup in availableGroups) {
                    List<int> group;
                    if (_groups.TryGetValue(availableGroup, out group) && group.BinarySearch(presentData.GetId()) >= 0) {
                        presents.Add(presentData);
                    }
                }
            }

            return presents;
        }

        [CanBeNull]
        private static IPresentData GetPresentFromCollection(int id, Dictionary<int, IPresentData> collection) {
            IPresentData present;
            return !collection.TryGetValue(id, out present)
                ? null : present;
        }

        public IEnumerable<RealPurchase> GetAllRealPurchases() {
            LazyInit();
            List<RealPurchase> realPurchases = new List<RealPurchase>();
            realPurchases.AddRange(_presentsForRealPurchase.Values.Select(e => e.GetRealPurchasePrice()));
            // Real-purchase presents are taken as they are, while temporary presents contribute
            // only when GetRealPurchasePrice is not null.
            realPurchases.AddRange(_presentsTemporary.Values.Where(e => e.GetRealPurchasePrice() != null).Select(e => e.GetRealPurchasePrice()));
            return realPurchases;
        }
    }
}
