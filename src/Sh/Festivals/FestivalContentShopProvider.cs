/*
 * Ties a festival's shop content to the session's shop manager and to how the shop is shown.
 * StartFestivalContent resolves the shop by id and hooks location events. BindAfterInit attaches
 * the shop to an offer wrapper or to collection providers, depending on its visual type. Server
 * states with a matching shop id are pushed into the shop together with the festival end time.
 * EndFestivalContent removes the offer wrapper and notifies shop listeners, and a finished throne
 * room outside merchant mode asks the server for fresh shop state.
 */
using System;
using Sh.Collections;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh.Festivals
{
    public class FestivalContentShopProvider : IFestivalContentProvider
    {
        /// <summary>
        /// Festival end time from StartFestivalContent; it is passed to the shop on each state
        /// update and to the offer wrapper.
        /// </summary>
        private int _endTime;
        private IFestivalShop _festivalShop;
        /// <summary>
        /// Set only in BindAfterInit for the LIKE_OFFER visual; it stays null for every other
        /// visual type.
        /// </summary>
        private FestivalShopLikeOffer _offerWrapper;
        /// <summary>
        /// Zero until StartFestivalContent runs; OnRoomConstructionComplete sends a state request
        /// only when it is positive.
        /// </summary>
        private int _festivalId;
        private bool _expired;

        public FestivalContentShopProvider()
        {
        }

        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            // Room events are hooked only in our normal location. The location-destruction hook
            // below is registered either way, and it removes this one again.
            if (Game.IsOurNormalLocation())
            {
                Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
            }

            AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += OnBeforeLocationDestroyed;
            _festivalId = festivalId;

            var shopContent = festivalContent.GetExtension<ShopFestivalContent>(ShopFestivalContent.Ext);
            _festivalShop = Main.Instance.Session.ShopManager.GetOrCreateFestivalShop(shopContent.ShopId);
            _endTime = endTime;
        }

        public void SwitchOffByTime(FestivalContent data, int festivalId)
        {
            Logger.Error("FestivalContentShopProvider.SwitchOffByTime not supported");
        }

        public void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
            // Mirrors the LIKE_OFFER branch of BindAfterInit, so the wrapper added there to the
            // session offers is taken out when the festival ends.
            if (_festivalShop.VisualSettings != null && _festivalShop.VisualSettingsType == FestivalShopVisual.Types.Type.LIKE_OFFER)
            {
                if (_offerWrapper == null)
                {
                    Logger.Error("can't find offer wrapper for festival shop from festival id " + festivalId);
                }

                Main.Instance.Session.Offers.RemoveAdditionalOffersContent(_offerWrapper);
            }

            // Shop listeners are notified last, after any offer wrapper has been removed.
            _festivalShop.OnChanged.Call();
        }

        public void UpdateGameTime()
        {
        }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            FestivalShopContentState shopState = state.GetExtension(FestivalShopContentState.Ext);
            if (shopState == null)
            {
                return false;
            }

            // Matches only states that carry the shop extension and name the shop id resolved in
            // StartFestivalContent.
            return shopState.ShopId == _festivalShop.Id;
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId)
        {
            FestivalShopContentState shopState = state.GetExtension(FestivalShopContentState.Ext);
            _festivalShop.SetState(shopState, _endTime);
        }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId)
        {
            switch (_festivalShop.VisualSettingsType)
            {
                case FestivalShopVisual.Types.Type.LIKE_OFFER:
                    // The wrapper gets the shop and the festival end time and is registered as
                    // additional offers content; EndFestivalContent removes it.
                    _offerWrapper = new FestivalShopLikeOffer(_festivalShop, _endTime);
                    Main.Instance.Session.Offers.SetAdditionalOffersContent(_offerWrapper);
                    break;
                case FestivalShopVisual.Types.Type.COMMANDER_PATH:
                case FestivalShopVisual.Types.Type.MERCHANT:
                    break;
                case FestivalShopVisual.Types.Type.COLLECTION:
                    // Every collection provider of this festival receives this shop together with
                    // its own content data.
                    var collections = context.GetContentProviders<CollectionsFestivalContentProvider>(FestivalContentType.COLLECTION);
                    foreach (var pair in collections)
                    {
                        pair.Key.SetShop(pair.Value, _festivalShop);
                    }

                    break;
                default:
                    Logger.Error("unknown festivalShopVisualType " + _festivalShop.VisualSettingsType);
                    break;
            }
        }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context)
        {
        }

        private void OnBeforeLocationDestroyed()
        {
            if (Game.IsOurNormalLocation())
            {
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
            }
        }

        private void OnRoomConstructionComplete(Rooms.RoomBase room)
        {
            // Merchant shops skip the refresh. For the other visual types, only a finished throne
            // room triggers a request; for example, festival id 7 requests state for festival 7
            // with type SHOP.
            if (_festivalShop.VisualSettingsType == FestivalShopVisual.Types.Type.MERCHANT)
            {
                return;
            }

            if (room.Room.Type != Room.Types.Type.THRONE)
            {
                return;
            }

            if (_festivalId > 0)
            {
                FestivalsCommands.RequestContentState(_festivalId, FestivalContentType.SHOP);
            }
        }
    }
}
