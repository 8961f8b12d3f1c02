/*
 * Keeps the current location's offers, their fake shop goods and extra dialog pages in step with
 * server messages and game time. Offers come in through ProcessAllLocationOffers or
 * ProcessNewOfferFromServer, pass through the factory and are registered with the normal shop;
 * they leave through expiry in UpdateGameTime, completion, purchase notifications or server
 * removal, and each of these routes goes through RemoveOffer. The OfferChanged event is locked
 * around batch changes. The lock counter from LockOffers widens the expiry check, and the open
 * state of OfferDialog delays removal of extra pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.News;
using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.News.CustomNews;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Offer;
using Sh.Utils.Log;

namespace Sh.Offers
{
    public class OffersManager : ITimeDependentBehaviour
    {
        [NotNull] private readonly List<Offer> _offers = new List<Offer>();
        /// <summary>
        /// Number of live OffersLocker handles; while above zero, expiry checks pass 900 instead of
        /// 0 to IsDeadByTime.
        /// </summary>
        private int _offersLockedCounter;
        [NotNull] private readonly OfferFactory _factory = new OfferFactory();
        /// <summary>
        /// Limits the automatic offer dialog to once per location; reset only by
        /// ProcessAllLocationOffers.
        /// </summary>
        private bool _offersAutoShowedOnThisLocation;
        /// <summary>
        /// Set only through the OfferRewardsLogic premium event, and dropped when its offer is
        /// removed.
        /// </summary>
        private OfferPremiumWrapper _premium;

        public readonly LockableVoidEvent OfferChanged = new LockableVoidEvent();

        [NotNull] private readonly IList<IOfferPageContent> _additionalOffersContent =
            new List<IOfferPageContent>();

        /// <summary>
        /// Pages whose removal was asked for while an OfferDialog was open; UpdateGameTime removes
        /// them once no such dialog is shown.
        /// </summary>
        [NotNull] private readonly IList<IOfferPageContent> _additionalOffersContentToRemove =
            new List<IOfferPageContent>();

        public void ProcessAllLocationOffers(IList<OfferState> allOffers)
        {
            _offersAutoShowedOnThisLocation = false;

            // Clear also unsubscribes the premium handler, so subscribing right after keeps
            // exactly one subscription across repeated location loads.
            Clear();

            OfferRewardsLogic.Instance.OnCreatePremiumOffer += OnCreateOfferWithPremium;

            // Both events stay locked for the whole batch, so the Call in each AddOffer runs under
            // the lock; every exit path, including the duplicate abort, must unlock both.
            OfferChanged.Lock();
            ShopManager.NewGoods.ChangedEvent.Lock();
            foreach (OfferState offerState in allOffers)
            {
                if (HasSameOffer(offerState))
                {
                    Logger.Error("OffersManager.ProcessAllOffersFromServer already contains offer");
                    ShopManager.NewGoods.ChangedEvent.Unlock();
                    OfferChanged.Unlock();
                    // Aborts the batch: offers added before the duplicate stay, and the ones after
                    // it are never processed.
                    return;
                }

                AddOffer(offerState);
            }

            ShopManager.NewGoods.ChangedEvent.Unlock();
            OfferChanged.Unlock();
        }

        public void Clear()
        {
            foreach (Offer offer in _offers)
            {
                if (offer.GetFakeShopGood() != null)
                {
                    ShopManager.GetShop<NormalShop>().RemoveDynamicShopGood(offer.GetFakeShopGood());
                }
            }

            _offers.Clear();
            _premium = null;
            OfferRewardsLogic.Instance.OnCreatePremiumOffer -= OnCreateOfferWithPremium;
        }

        public void ProcessNewOfferFromServer(OfferState offerState)
        {
            if (HasSameOffer(offerState))
            {
                Logger.Error("OffersManager.ProcessNewOfferFromServer already contains offer");
                return;
            }

            AddOffer(offerState);
        }

        private bool HasSameOffer(OfferState offerState)
        {
            // An offer is identified by id plus activation time, so the same id activated at a
            // different time counts as a new offer.
            return _offers.Any(
                offer => offer.GetId() == offerState.OfferId && offer.GetActivationTime() == offerState.ActivateTime);
        }

        private void AddOffer([NotNull] OfferState offerState)
        {
            // The factory may return null for a state it cannot build; that case is skipped with a
            // warning.
            Offer newOffer = _factory.Create(offerState);

            if (newOffer == null)
            {
                Logger.Warning("OffersManager.AddOffer cannot create offer from state");
                return;
            }

            // Zero is passed rather than the locked value, so an offer already past its time is
            // never added, even while offers are locked.
            if (newOffer.IsDeadByTime(0) || newOffer.IsDeadByCustomLogic())
            {
                Logger.Error("OffersManager.AddOffer offer is dead");
                return;
            }

            _offers.Add(newOffer);
            IShopGoodEntity shopGood = newOffer.GetFakeShopGood();
            if (shopGood != null)
            {
                ShopManager.GetShop<NormalShop>().AddDynamicShopGood(shopGood);
            }

            OfferChanged.Call();
        }

        private void OnCreateOfferWithPremium(IOffer offer, PremiumReward premium)
        {
            // Only the first premium offer is kept; later ones are logged and ignored.
            if (_premium != null)
            {
                Logger.Error("Duplicate premium offer!");
                return;
            }

            _premium = new OfferPremiumWrapper(offer, premium);
        }

        private bool Contains(IOffer candidate)
        {
            return _offers.Exists(e => Equals(e, candidate));
        }

        [CanBeNull]
        public OfferPremiumWrapper TryGetOfferPremium()
        {
            // The premium offer may have been removed through a path that does not clear it, so
            // membership is checked again on each read.
            if (_premium != null && !Contains(_premium.Offer))
            {
                _premium = null;
            }

            return _premium;
        }

        public void PurchaseOffer(IOffer offer)
        {
            if (offer == null || !Contains(offer))
            {
                Logger.Error("OffersManager.PurchaseOffer no offer or does not contain this offer");
                return;
            }

            // An offer whose custom logic says it is over is removed and not purchased.
            if (offer.IsDeadByCustomLogic())
            {
                Logger.Log($"Try purchase offer {offer.GetId()}");
                Logger.Error("OffersManager.PurchaseOffer offer is dead");
                RemoveOffer(offer);
                return;
            }

            offer.Purchase();
        }

        public void CompleteOffer(IOffer offer)
        {
            if (offer == null || !Contains(offer))
            {
                Logger.Error("OffersManager.CompleteOffer no offer or does not contain this offer");
                return;
            }

            // Notifies the server first, then drops the offer and its shop good locally.
            OfferCommands.CompleteOffer(offer.GetId());
            RemoveOffer(offer);
        }

        [NotNull]
        public IEnumerable<IShopGoodEntity> GetShopGoods()
        {
            return _offers.Where(offer => !(offer.GetFakeShopGood() == null)).Select(offer => offer.GetFakeShopGood());
        }

        private bool CanShowOfferInDialog(IOfferPageContent offer)
        {
            return offer.CanShowInDialog() && !IsOfferDeadByTime(offer) && !offer.IsDeadByCustomLogic();
        }

        public bool HasAnyOffersForDialog()
        {
            return _offers.Any(CanShowOfferInDialog) || _additionalOffersContent.Any(CanShowOfferInDialog);
        }

        [NotNull]
        public List<IOfferPageContent> GetOffersForDialog()
        {
            // Offers pass the dialog filter, but the extra page content is appended as is.
            List<IOfferPageContent> list = _offers.Select(item => (IOfferPageContent) item)
                .Where(CanShowOfferInDialog)
                .ToList();
            list.AddRange(_additionalOffersContent);
            // One-shot items come first, then items sort by earliest dead time: a one-shot item
            // with dead time 500 precedes a regular one with 100, and among two regular ones, 100
            // precedes 500.
            list.Sort((lhs, rhs) =>
            {
                if (lhs.IsOneShot() != rhs.IsOneShot())
                {
                    return lhs.IsOneShot() ? -1 : 1;
                }

                return Math.Sign(lhs.GetDeadTime() - rhs.GetDeadTime());
            });
            return list;
        }

        public OffersLocker LockOffers()
        {
            _offersLockedCounter++;
            // Each handle's callback decrements the counter, so every LockOffers call needs a
            // matching release of its locker.
            return new OffersLocker(() => { _offersLockedCounter--; });
        }

        private bool IsOfferDeadByTime(IOfferPageContent offer)
        {
            return offer.IsDeadByTime(OffersLocked() ? 900 : 0);
        }

        private bool OffersLocked()
        {
            return _offersLockedCounter > 0;
        }

        public void UpdateGameTime()
        {
            IOffer autoDialogOffer = null;
            OfferChanged.Lock();

            // RemoveOffer shifts later items down, so the index steps back after each removal to
            // avoid skipping the next offer.
            for (var i = 0; i < _offers.Count; i++)
            {
                Offer offer = _offers[i];
                bool isDeadByCustomLogic = offer.IsDeadByCustomLogic();
                if (IsOfferDeadByTime(offer) || isDeadByCustomLogic)
                {
                    RemoveOffer(offer);
                    i--;
                    continue;
                }

                // After the dialog has already shown on this location, the loop continues only to
                // prune dead offers.
                if (_offersAutoShowedOnThisLocation)
                {
                    continue;
                }

                if (!offer.CanAutoShowInDialog())
                {
                    continue;
                }

                // The first eligible offer is taken, and a one-shot offer replaces it only while
                // the current pick is not one-shot; later offers never replace a one-shot pick.
                if (autoDialogOffer == null || offer.IsOneShot() && !autoDialogOffer.IsOneShot())
                {
                    autoDialogOffer = offer;
                }
            }

            for (var i = 0; i < _additionalOffersContentToRemove.Count; i++)
            {
                // The open-dialog check runs for each item; when a dialog is open, the loop ends
                // with all items kept for a later tick.
                if (!Main.Instance.GuiManager.HasDialog<OfferDialog>())
                {
                    IOfferPageContent item = _additionalOffersContentToRemove[i];
                    _additionalOffersContent.Remove(item);
                    _additionalOffersContentToRemove.RemoveAt(i);
                    i--;
                    OfferChanged.Call();
                }
            }

            OfferChanged.Unlock();

            // The dialog is shown after the events are unlocked, and only when the game location's
            // server time is more than 2 past its creation time, so a freshly created location
            // does not show it at once.
            if (autoDialogOffer != null && Game.Instance != null &&
                GameTime.ServerTime - Game.Instance.Location.CreateTime > 2)
            {
                _offersAutoShowedOnThisLocation = true;
                var offerDialog = Main.Instance.GuiManager.ShowDialog<OfferDialog>();
                offerDialog.ShowOffer(autoDialogOffer, true);
            }
        }

        private void RemoveOffer(IOffer offer)
        {
            // All offers equal to the argument are removed, but the shop good and premium are
            // cleared using the argument itself.
            _offers.RemoveAll(e => Equals(offer, e));
            if (offer.GetFakeShopGood() != null)
            {
                ShopManager.GetShop<NormalShop>().RemoveDynamicShopGood(offer.GetFakeShopGood());
            }

            // The premium is cleared by reference, unlike the Equals match used for the list.
            if (_premium != null && ReferenceEquals(_premium.Offer, offer))
            {
                _premium = null;
            }

            OfferChanged.Call();
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId()
        {
            // Fixed id under which this behaviour is registered as time dependent.
            return 5;
        }

        [CanBeNull]
        private IOffer GetActiveOfferById(int offerSettingsId)
        {
            // Returns the first match only, ignoring activation time, so callers by id affect one
            // offer even if several share it.
            return _offers.FirstOrDefault(offer => offer.GetId() == offerSettingsId);
        }

        [CanBeNull]
        private Offer GetActiveOfferByIdAndActivationTime(int offerSettingsId, int activationTime)
        {
            return _offers.FirstOrDefault(offer => offer.GetId() == offerSettingsId && offer.GetActivationTime() == activationTime);
        }

        /// <summary>
        /// Handles a server purchase notice for an offer that may or may not be active here. An
        /// active match gets the new state; otherwise a fresh offer is built from the notice so it
        /// can still be applied, produce news and be logged. The active offer is removed only after
        /// its news message has been built.
        /// </summary>
        public void ProcessPurchased(Notification notification)
        {
            OfferPurchasedNotification concreteNotification = notification.GetExtension(OfferPurchasedNotification.Ext);
            OfferState offerState = concreteNotification.OfferState;
            Offer offer = GetActiveOfferByIdAndActivationTime(offerState.OfferId, offerState.ActivateTime);
            bool isActiveOffer = offer != null;

            if (isActiveOffer)
            {
                offer.UpdateState(offerState);
            }
            
            // Without an active match, a throwaway offer is created and never added to the list.
            offer = offer ?? _factory.Create(concreteNotification.OfferState);

            bool shouldAutoApply = offer.ShouldAutoApply();

            if (shouldAutoApply)
            {
                // Auto-apply confirms the notification to the server and applies the offer
                // locally; otherwise that is left to the news message.
                ApplyOffer(offer, notification);
            }

            INewsMessage newsMessage = offer.GetNewsMessage(notification, shouldAutoApply);
            if (newsMessage != null)
            {
                Main.Instance.Session.NewsAggregator.Add(newsMessage);
                if (newsMessage is OfferNewsMessage)
                {
                    (newsMessage as OfferNewsMessage).ShowWindowIfNeeded();
                }
                else if (newsMessage is OfferUnitMessage)
                {
                    (newsMessage as OfferUnitMessage).ShowWindowIfNeeded();
                }
            }

            if (isActiveOffer)
            {
                RemoveOffer(offer);
            }

            LogPurchase(offer, concreteNotification);
        }

        public void ApplyOffer(IOffer offer, Notification notification)
        {
            // Confirms the notification by id first, then applies the offer's effects locally.
            NotificationCommand.Apply(notification.Id);
            offer.Apply();
        }

        private static void LogPurchase(IOffer offer, [NotNull] OfferPurchasedNotification concreteNotification)
        {
            // The settings are looked up only as a gate; without them no purchase is logged.
            Sh.Settings.Offer settings = DataHelper.Offers.GetById(concreteNotification.OfferState.OfferId);
            if (settings == null)
            {
                Logger.Error("OffersManager no settings");
                return;
            }

            // Analytics errors are reported silently so they cannot break purchase handling.
            try
            {
                FacebookManager.LogPurchase(offer.GetPurchase().PriceUsd, concreteNotification.PaymentNumber);
            }
            catch (Exception exception)
            {
                ErrorHandler.SilentReportException("exception in OffersManager.LogPurchase", exception);
            }
        }

        public void ProcessOfferEndedFromServer(int offerId)
        {
            IOffer offer = GetActiveOfferById(offerId);

            if (offer != null)
            {
                RemoveOffer(offer);
            }
        }

        [CanBeNull]
        public OfferShopDiamondModifier GetShopDiamondModifier(int diamondId)
        {
            // Returns the modifier from the first offer that has one for this diamond id; later
            // offers are not consulted.
            Offer modifierOffer = _offers.FirstOrDefault(offer => !(offer.GetShopDiamondModifier(diamondId) == null));
            return (modifierOffer == null) ? null : modifierOffer.GetShopDiamondModifier(diamondId);
        }
        
        /// <summary>
        /// Drops the first offer with this id, if any, and shows the error message in every case.
        /// </summary>
        public void ProcessOfferApplyFailed(int offerId)
        {
            IOffer offer = GetActiveOfferById(offerId);

            if (offer != null)
            {
                RemoveOffer(offer);
            }

            GuiFactory.ShowMessage(Localization.Get("LID.Errors.Game"),
                Localization.Get("LID.Errors.OfferApplyFailed"),
                Localization.Get("LID.Ok"), delegate { },
                false);
        }

        /// <summary>
        /// Removes every offer with this id, whatever its activation time; the index steps back
        /// after each removal, and OfferChanged stays locked for the whole loop.
        /// </summary>
        public void TryRemoveOffer(int offerId)
        {
            OfferChanged.Lock();
            for (var i = 0; i < _offers.Count; i++)
            {
                if (_offers[i].GetId() != offerId)
                {
                    continue;
                }

                RemoveOffer(_offers[i]);
                i--;
            }

            OfferChanged.Unlock();
        }

        public void SetAdditionalOffersContent(IOfferPageContent offerContent)
        {
            OfferChanged.Lock();
            // Duplicates, judged by Equals, are ignored, and OfferChanged is only called when
            // something was added.
            if (_additionalOffersContent.All(item => !item.Equals(offerContent)))
            {
                _additionalOffersContent.Add(offerContent);
                OfferChanged.Call();
            }

            OfferChanged.Unlock();
        }

        /// <summary>
        /// Removes the first equal page, or, while an OfferDialog is open, queues it for
        /// UpdateGameTime instead. OfferChanged is called even if nothing matched or the removal
        /// was deferred.
        /// </summary>
        public void RemoveAdditionalOffersContent(IOfferPageContent offerContent)
        {
            OfferChanged.Lock();
            var indexToRemove = -1;
            for (var i = 0; i < _additionalOffersContent.Count; i++)
            {
                IOfferPageContent element = _additionalOffersContent[i];
                if (element.Equals(offerContent))
                {
                    if (Main.Instance.GuiManager.HasDialog<OfferDialog>())
                    {
                        _additionalOffersContentToRemove.Add(element);
                    }
                    else
                    {
                        indexToRemove = i;
                    }

                    break;
                }
            }

            if (indexToRemove >= 0)
            {
                _additionalOffersContent.RemoveAt(indexToRemove);
            }

            OfferChanged.Call();
            OfferChanged.Unlock();
        }
    }
}
