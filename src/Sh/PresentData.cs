/*
 * Wraps a static present proto and, optionally, the received entry describing who sent it and
 * when. Prices are built once in the constructor from the proto fields that are set. Without an
 * entry, send time, entry id and the other entry fields keep their defaults, so the present has
 * entry id 0 and a send time of 0.
 */
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh {
    public class PresentData : IPresentData, IPresenterStaticData {
        private readonly Present _staticData;
        private readonly ResourcesCollection _resourcesPrice;
        private readonly RealPurchase _realPurchasePrice;
        private readonly CharacterWithClanInfo _sender;
        private readonly string _description;
        private readonly ReceievedPresentEntry.Types.VisibilityState _senderVisibilityState;
        private readonly int _sendTime;
        private readonly int _entryId;
        private readonly bool _ignoreRewardNeeded;
    
        /// <summary>
        /// A price left null here tells PresentController.TryBuyOrSendPresent to skip that payment
        /// path.
        /// </summary>
        public PresentData(Present staticData, ReceievedPresentEntry entry) {
            _staticData = staticData;
            if (staticData.HasResourcePrice) {
                _resourcesPrice = ResourcesCollection.CreateFromData(staticData.ResourcePrice);
            }
            if (staticData.HasRealPurchase) {
                _realPurchasePrice = new RealPurchase(staticData.RealPurchase);
            }
            // The single-argument constructor passes null, which leaves entry id 0.
            // PresentController neither replaces nor removes presents with that id.
            if (entry != null) {
                _sendTime = entry.SendTime;
                _sender = entry.Sender;
                _description = entry.Description;
                _senderVisibilityState = entry.SenderVisiblity;
                _entryId = entry.EntryId;
                _ignoreRewardNeeded = entry.IgnoreReward;
            }
        }

        public PresentData(Present present) : this(present, null) {

        }

        public int GetSendTime() {
            return _sendTime;
        }

        public Present ToProto() {
            return _staticData;
        }

        public int GetId() => _staticData.Id;

        public string GetNameLid() => _staticData.HasViewData ? _staticData.ViewData.Name : null;

        public string GetIconName() => _staticData.HasViewData ? _staticData.ViewData.Icon : null;

        /// <summary>
        /// Only the first reward of the proto is exposed; with no rewards this is null, which
        /// TryMarkAsViewed treats as rewardless.
        /// </summary>
        public Reward GetReward() => _staticData.RewardsList.FirstOrDefault();

        public CharacterWithClanInfo GetSender() => _sender;

        public string GetDescription() => _description;

        /// <summary>
        /// A null lifetime makes PresentController.IsExpired treat the present as never expiring.
        /// </summary>
        public int? GetLifeTimeSeconds() => _staticData.HasLifeTime ? _staticData.LifeTime : (int?)null;

        public ResourcesCollection GetResourcesPrice() => _resourcesPrice;

        public RealPurchase GetRealPurchasePrice() => _realPurchasePrice;

        public ReceievedPresentEntry.Types.VisibilityState GetSenderVisibilityState() => _senderVisibilityState;

        public int GetEntryId() => _entryId;

        public bool IgnoreRewardNeeded() => _ignoreRewardNeeded;

        public bool HasViewData() => _staticData.HasViewData;
    }

}
