/*
 * Keeps a sorted received-presents list for each character id, a reserved-presents list for the
 * session owner that may hold copies sharing an id, and a map from entry id to notification id
 * that marks the owner's presents as not viewed. Server data is loaded through SetReceivedPresents
 * and SetReservedPresents. Runtime Add and Remove calls and the expiry pruning in UpdateGameTime
 * change the lists, and each change raises OnPresentsChanged with the character id.
 * TryBuyOrSendPresent either pays with resources or spends a reserved copy, sends the present, and
 * rolls the payment back if the server reports failure, or it starts a real-money purchase.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh {
    public class PresentController : IPresentsController, ITimeDependentBehaviour {
        /// <summary>
        /// Lists are created lazily per character. GetReceivedPresents hands out the stored list
        /// itself, so callers see later changes made to it.
        /// </summary>
        private readonly Dictionary<int, List<IPresentData>> _presentsContainer = new Dictionary<int, List<IPresentData>>();
        /// <summary>
        /// Can hold several entries with the same present id. GetReservedPresentsCount counts them,
        /// and GetReservedPresents shows one per id.
        /// </summary>
        private readonly List<IPresentData> _sessionOwnerReservedPresents = new List<IPresentData>();
        private readonly IEqualityComparer<IPresentData> _equalityComparer = new PresentsEqualityComparerById();
        /// <summary>
        /// Entries are removed one at a time by TryMarkAsViewed and all at once by
        /// MarkAllPresentsAsViewed. A key with no matching present in the owner's list is ignored
        /// by HasAnyNotViewedPresents.
        /// </summary>
        private readonly Dictionary<int /*entryId*/, int /*notificationId*/> _sessionOwnerNotifications = new Dictionary<int, int>();

        public event PresentsChangedDelegate OnPresentsChanged;

        private void DispatchChanges(int characterId, bool addedOrRemoved) {
            if (OnPresentsChanged != null) {
                OnPresentsChanged(characterId, addedOrRemoved);
            }
        }

        /// <summary>
        /// Read-only callers also go through this method, so even a query adds an empty list for
        /// that character id.
        /// </summary>
        private List<IPresentData> GetOrCreatePresents(int characterId) {
            List<IPresentData> presents;
            if (!_presentsContainer.TryGetValue(characterId, out presents)) {
                presents = new List<IPresentData>();
                _presentsContainer[characterId] = presents;
            }

            return presents;
        }

        /// <summary>
        /// Replaces the whole list. Presents already expired at load time are dropped, and the
        /// event is raised even when nothing changed.
        /// </summary>
        public void SetReceivedPresents(int characterId, IEnumerable<IPresentData> presents) {
            var charaterPresents = GetOrCreatePresents(characterId);
            charaterPresents.Clear();
            foreach (var present in presents) {
                if (IsExpired(present)) {
                    continue;
                }
                charaterPresents.Add(present);
            }
            charaterPresents.Sort(ReceivedPresentsComparator);
            DispatchChanges(characterId, addedOrRemoved: true);
        }

        public void AddReceivedPresentFromNotification(IPresentData present, int notificationId) {
            if (IsExpired(present)) {
                Log.Logger.Warning("PresentController.AddReceivedPresentFromNotification: present is expired");
                return;
            }

            if (present.GetEntryId() == 0) {
                //To view and mark as viewed we should have EntryId != 0
                Log.Logger.Error("PresentController.AddReceivedPresentFromNotification: present.GetEntryId() == 0");
                return;
            }

            // The notification is recorded before the add, so listeners woken by the add's
            // dispatch already see the present as not viewed.
            _sessionOwnerNotifications[present.GetEntryId()] = notificationId;
            // Always goes to Game.Id's list, the character whose notifications are tracked here.
            AddReceivedPresentInRuntime(Game.Id, present);
        }

        public void AddReceivedPresentInRuntime(int characterId, IPresentData present) {
            var charaterPresents = GetOrCreatePresents(characterId);
            // A present with the same nonzero entry id is replaced rather than duplicated.
            // Presents with entry id 0 never replace each other, so several can pile up.
            var other = charaterPresents.Find(e => e.GetEntryId() == present.GetEntryId());
            if (other != null && other.GetEntryId() != 0) {
                charaterPresents.Remove(other);
            }
            charaterPresents.Add(present);
            charaterPresents.Sort(ReceivedPresentsComparator);
            DispatchChanges(characterId, addedOrRemoved: true);
        }

        /// <summary>
        /// Orders newest send time first, then higher entry id, then higher present id. Example:
        /// lhs sent at 200 and rhs at 100 gives 100 - 200 = -100, so lhs sorts earlier.
        /// </summary>
        private static int ReceivedPresentsComparator(IPresentData lhs, IPresentData rhs) {
            if (rhs.GetSendTime() == lhs.GetSendTime()) {
                if (rhs.GetEntryId() == lhs.GetEntryId()) {
                    return rhs.GetId() - lhs.GetId();
                }
                return rhs.GetEntryId() - lhs.GetEntryId();
            }

            return rhs.GetSendTime() - lhs.GetSendTime();
        }

        /// <summary>
        /// Removes only when a present with the same nonzero entry id is found. Otherwise it logs
        /// an error, raises no event and returns false, and PresentPresenter then skips the server
        /// removal.
        /// </summary>
        public bool RemoveReceivedPresentInRuntime(int characterId, IPresentData present) {
            var charaterPresents = GetOrCreatePresents(characterId);
            var presentCandidate = charaterPresents
                .Find(e => e.GetEntryId() == present.GetEntryId());
            if (presentCandidate != null && presentCandidate.GetEntryId() != 0 &&
                charaterPresents.Remove(presentCandidate)) {
                DispatchChanges(characterId, addedOrRemoved: false);
                return true;
            }
            
            Log.Logger.Error("PresentController.RemoveReceivedPresentInRuntime: can not remove present by entryId!");
            return false;
        }

        public IEnumerable<IPresentData> GetReceivedPresents(int characterId) {
            return GetOrCreatePresents(characterId);
        }

        public IEnumerable<IPresentData> GetReservedPresents() {
            // Distinct keeps the first reserved entry of each present id, so copies appear once.
            return _sessionOwnerReservedPresents.Distinct(_equalityComparer);
        }

        public bool IsReservedPresent(IPresentData present) {
            return _sessionOwnerReservedPresents.Find(e => e.GetId() == present.GetId()) != null;
        }

        public void TryBuyOrSendPresent(IPresentData present, int recipientId,
            ReceievedPresentEntry.Types.VisibilityState visibilityState, string description) {
            // Both payment paths below run if a present has both prices, and neither runs if it
            // has none.
            if (!Game.LocationExists()) {
                Log.Logger.Error("PresentController.TryBuyOrSendPresent: !Game.LocationExists()");
                return;
            }
            var resourcesCollection = present.GetResourcesPrice();
            if (resourcesCollection != null) {
                TrySendForResources(present, recipientId, visibilityState, description);
            }

            var diamondPrice = present.GetRealPurchasePrice();
            if (diamondPrice != null) {
                TryBuyOrSendForRealPurchase(present, recipientId, visibilityState, description);
            }
        }

        /// <summary>
        /// Deducts the price locally before sending, or spends a reserved copy with the same id
        /// instead of resources, and undoes whichever was used if sending fails.
        /// </summary>
        private void TrySendForResources(IPresentData present, int characterId, 
            ReceievedPresentEntry.Types.VisibilityState visibilityState, string description) {
            var resourcesCollection = present.GetResourcesPrice();
            if (resourcesCollection == null) {
                return;
            }

            var rewardedCandidate = _sessionOwnerReservedPresents.Find(e => e.GetId() == present.GetId());
            if (rewardedCandidate == null) {
                var hasEnoughCase = CheckerCaseFactory.CreateForHasEnoughResources(resourcesCollection, null);
                // The callback re-enters this method with the same arguments, so the resource
                // check is repeated whenever the checker invokes it.
                if (!ComplexChecker.CheckAndShowDialog(hasEnoughCase,
                    () => { TrySendForResources(present, characterId, visibilityState, description); })) {
                    return;
                }

                // Adding the inverted collection subtracts the price. The failure branch below
                // adds the original collection back.
                Game.Instance.Location.OurResources.DeltaResources(resourcesCollection.Invert());
            } else {
                _sessionOwnerReservedPresents.Remove(rewardedCandidate);
                DispatchChanges(Game.Id, addedOrRemoved: false);
            }

            SendPresent(present, characterId, visibilityState, description, (success) => {
                // The captured rewardedCandidate decides the rollback: a null value means
                // resources were spent and are refunded, otherwise the reserved copy is put back.
                // The Game.Instance check skips the rollback when no game instance exists.
                if (!success && Game.Instance != (object)null) {
                    if (rewardedCandidate == null) {
                        Game.Instance.Location.OurResources.DeltaResources(resourcesCollection);
                    } else {
                        _sessionOwnerReservedPresents.Add(rewardedCandidate);
                        DispatchChanges(Game.Id, addedOrRemoved: true);
                    }
                }
            });
        }

        private void TryBuyOrSendForRealPurchase(IPresentData present, int characterId,
            ReceievedPresentEntry.Types.VisibilityState visibilityState, string description) {
            // No new purchase or send starts while another diamond purchase is running.
            if (ShopManager.DiamondPurchaseInProgress) {
                MRGSWrapper.DisplayTransactionInProgressMessage();
                return;
            }

            // A reserved copy is sent directly without buying. On failure it is re-added to the
            // reserved list.
            var reservedCandidate = _sessionOwnerReservedPresents.Find(e => e.GetId() == present.GetId());
            if (reservedCandidate != null) {
                _sessionOwnerReservedPresents.Remove(reservedCandidate);
                DispatchChanges(Game.Id, addedOrRemoved: false);
                
                SendPresent(present, characterId, visibilityState, description, (success) => {
                    if (!success) {
                        _sessionOwnerReservedPresents.Add(reservedCandidate);
                    }
                });
                return;
            }
            

            // This branch only starts the store purchase; its callback shows a message and this
            // method does not send the present.
            var realPurchase = present.GetRealPurchasePrice();
            MRGSWrapper.Buy(new BuyablePresentWrapper(realPurchase, () => {
                Main.Instance.GuiManager.ShowMessage(
                    Localization.Get("LID.Presents.Payment.Got", PresentsPurchasePresenter.GetLocalizedName(present)));
            }));
        }

        private void SendPresent(IPresentData present, int characterId,
            ReceievedPresentEntry.Types.VisibilityState visibilityState, string description,
            System.Action<bool> onResult) {
            var presentId = present.GetId();
            // Built locally with entry id 0, the current server time and the session owner as
            // sender. It is used only to show the result, so presents added from it never replace
            // others in the recipient's list.
            var presentEntry = new ReceievedPresentEntry(0, presentId, Main.Instance.Session.Owner.AsCharacterWithClanProto(), visibilityState, GameTime.ServerTime, description, null);
            PresentCommands.SendPresent(present, characterId, description, visibilityState, 
                response => {
                    HandleSendPresentResult(characterId, presentEntry, response);
                    if (onResult != null) {
                        onResult(response.Success);
                    }
                });
        }

        private static void HandleSendPresentResult(int characterId, ReceievedPresentEntry entry, SendPresentResultResponse response) {

            // The recipient profile's unavailable-presents data is refreshed unless the response
            // flags the whole group as unavailable.
            if (Game.LocationExists() && !response.UnAvailableGroup) {
                Game.Instance.Location.GetProfile(characterId, null, (profileData) => {
                    profileData.Presents.UpdateUnavailablePresents(response.UnAvailablePresentsList);
                });
            }

            // Static present data is looked up again by the entry's present id.
            var present = DataHelper.Presents.GetPresent(entry.PresentId);
            if (present == null) {
                Log.Logger.Error("PresentsPurchasePresenter.HandleSendPresentResult: present == null");
                return;
            }

            var presentProto = present.ToProto();
            if (response.Success) {
                // Only presents with view data are added to the recipient's list. This goes
                // through the session's controller because the method is static.
                if (presentProto.HasViewData) {
                    Main.Instance.Session.Presents.AddReceivedPresentInRuntime(
                        characterId,
                        new PresentData(presentProto, entry));
                }
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.PresentsPurchase.PresentWasSended"));
            } else {
                // A group-unavailable failure gets a fixed message; any other failure gets a
                // restriction message chosen from the present proto.
                var messageLid = !response.UnAvailableGroup
                    ? PresentsPurchasePresenter.GetRestrictionFailLid(presentProto)
                    : "LID.PresentsPurchase.SendFail.UnAvailable";
                Main.Instance.GuiManager.ShowMessage(Localization.Get(messageLid));
            }
        }

        public void SetReservedPresents(IEnumerable<IPresentData> presents) {
            // Replaces the owner's reserved list and reports it under Game.Id.
            _sessionOwnerReservedPresents.Clear();
            _sessionOwnerReservedPresents.AddRange(presents);

            DispatchChanges(Game.Id, addedOrRemoved: true);
        }

        public void AddReservedPresentInRuntime(IPresentData present) {
            _sessionOwnerReservedPresents.Add(present);
            DispatchChanges(Game.Id, addedOrRemoved: true);
        }

        public int GetReservedPresentsCount(IPresentData present) {
            // Counts reserved copies with the same present id; an id that is not reserved gives 0.
            return _sessionOwnerReservedPresents.Count(e => (present.GetId() == e.GetId()));
        }

        public void Dispose() {
            // Last presents are not sent here; the next first packet response restores them
        }

        public void UpdateGameTime() {
            // Only the per-character lists are changed, not the dictionary, so iterating the
            // dictionary stays valid. One event is raised per character that lost presents.
            foreach (var entry in _presentsContainer) {
                var expiredPresents = entry.Value.FindAll(IsExpired);
                if (expiredPresents.Count > 0) {
                    foreach (var present in expiredPresents) {
                        entry.Value.Remove(present);
                    }
                    DispatchChanges(entry.Key, addedOrRemoved: false);
                }
            }
        }

        /// <summary>
        /// Expired when send time plus lifetime is at or before server time. Example: sent at 1000
        /// with lifetime 3600 and server time 4600 gives 0 seconds left, so it is expired. A
        /// present without a lifetime never expires.
        /// </summary>
        public bool IsExpired(IPresentData presentData) {
            var lifeTime = presentData.GetLifeTimeSeconds();
            if (lifeTime.HasValue) {
                var leftTime = presentData.GetSendTime() + lifeTime.Value - GameTime.ServerTime;
                if (leftTime <= 0) {
                    return true;
                }
            }
            return false;
        }

        public TimeDependentType GetTimeDependentType() {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId() {
            return (int) TimeDependentId.PresentController;
        }

        public bool HasAnyNotViewedPresents() {
            // Outside the owner's normal location this always reports false.
            if (!Game.IsOurNormalLocation()) {
                return false;
            }

            var presents = GetOrCreatePresents(Game.Id);
            foreach (var present in _sessionOwnerNotifications) {
                // True only if a notification key matches an unexpired present in Game.Id's list.
                if (presents.Any(p => p.GetEntryId() == present.Key && !IsExpired(p))) {
                    return true;
                }
            }

            return false;
        }

        public bool IsNotViewedPresent(int characterId, IPresentData present) {
            // For the owner, not viewed means a notification is recorded. For any other character,
            // entry id 0 counts as not viewed, which covers presents just sent in this session,
            // because those are built with entry id 0.
            return characterId == Game.Id && _sessionOwnerNotifications.ContainsKey(present.GetEntryId()) || //may not contain entry id if notification view data is absent
                   characterId != Game.Id && present.GetEntryId() == 0;
        }

        public void TryMarkAsViewed(IPresentData present) {
            int notificationId;
            if (_sessionOwnerNotifications.TryGetValue(present.GetEntryId(), out notificationId)) {
                // The server notification is applied only when the present has no reward or the
                // entry ignores it. The local record is dropped either way, so the present stops
                // showing as new.
                if (present.GetReward() == null || present.IgnoreRewardNeeded()) {
                    NotificationCommand.Apply(notificationId);
                }
                _sessionOwnerNotifications.Remove(present.GetEntryId());
                DispatchChanges(Game.Id, false);
            }
        }

        public void MarkAllPresentsAsViewed() {
            var presents = GetOrCreatePresents(Game.Id);
            // The check goes through the session's controller. Notifications are applied only for
            // presents found in the owner's list that have no reward. The map is cleared in every
            // case, and no event is raised.
            if (Main.Instance.Session.Presents.HasAnyNotViewedPresents()) {
                foreach (var present in _sessionOwnerNotifications) {
                    var presentData = presents.Find(e => e.GetEntryId() == present.Key);
                    if (presentData != null && presentData.GetReward() == null) {
                        NotificationCommand.Apply(present.Value);
                    }
                }
            }

            _sessionOwnerNotifications.Clear();
        }
    }

    /// <summary>
    /// Treats presents as equal when their present ids match, and two nulls as equal. The hash is
    /// the id, which keeps Distinct consistent with Equals.
    /// </summary>
    class PresentsEqualityComparerById : IEqualityComparer<IPresentData> {
        public bool Equals(IPresentData x, IPresentData y) {
            if (x == null && y == null) {
                return true;
            }

            if (x == null || y == null) {
                return false;
            }

            return x.GetId() == y.GetId();
        }

        public int GetHashCode(IPresentData obj) {
            return obj.GetId();
        }
    }
}
