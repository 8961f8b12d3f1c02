/*
 * Indexes the offer list of one settings message by offer id. The dictionary is built on first
 * access and dropped in Clear, so the next access rebuilds it from newly read data.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh {
    public class DataHelperOffers : IDataHelperElement {
        private readonly IMessageWrapper<OfferSettings> _data;

        /// <summary>
        /// Cache built by the Offers property; null means it has not been built since the last
        /// Clear.
        /// </summary>
        private Dictionary<int, Offer> _offersTmp;

        public DataHelperOffers() {
            _data = MessagesReaderFactory.CreateForMessage(OfferSettings.DefaultInstance, 578u);
        }

        private Dictionary<int, Offer> Offers {
            get {
                if (_offersTmp == null) {
                    // ToDictionary throws if two offers share an id.
                    _offersTmp = _data.GetMessage().OffersList.ToDictionary(e => e.Id, e => e);
                }
                return _offersTmp;
            }
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
            _offersTmp = null;
        }

        public Offer GetById(int id) {
            Offer offer;
            // On a miss, the error is logged and the out value stays at its default, so null is
            // returned.
            if (!Offers.TryGetValue(id, out offer)) {
                Logger.Error("DataHelperOffers.GetById no offer with id " + id);
            }
            return offer;
        }

        public IEnumerable<Offer> GetAll() {
            return Offers.Values;
        }
    }
}
