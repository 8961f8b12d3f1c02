using System;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Festivals.TravelZone;

namespace Sh.Festivals
{
    /// <summary>
    /// Makes the content provider of one festival content by its type. Contents switched off by
    /// restrictions get a provider that only keeps their place (a travel zone shows itself
    /// disabled).
    /// </summary>
    public class FestivalContentProvidersFactory
    {
        private readonly Action<FestivalContentType> _requestContentState;

        public FestivalContentProvidersFactory(Action<FestivalContentType> requestContentState)
        {
            _requestContentState = requestContentState;
        }

        public IFestivalContentProvider GetActiveContentProvider(FestivalContentType type)
        {
            switch (type)
            {
                case FestivalContentType.LOTTERY:
                    return new FestivalContentLotteryProvider();
                case FestivalContentType.CURRENCY_DROP:
                    return new FestivalContentCurrencyDropProvider();
                case FestivalContentType.SHOW_ADS:
                    return new FestivalContentShowAd();
                case FestivalContentType.SHOP:
                case FestivalContentType.CURRENCY_SHOP:
                    return new FestivalContentShopProvider();
                case FestivalContentType.COMMANDER_PATH:
                    return Main.Instance.Session.CommanderPaths;
                case FestivalContentType.TOP:
                    return new FestivalContentTopProvider(_requestContentState);
                case FestivalContentType.COLLECTION:
                    return Main.Instance.Session.Collections;
                case FestivalContentType.TRAVEL_ZONE:
                    return new FestivalContentTravelZoneProvider(true);
                default:
                    return new FestivalContentDisabledProvider();
            }
        }

        public IFestivalContentProvider GetDisabledContentProvider(FestivalContent data)
        {
            if (data.Type == FestivalContentType.TRAVEL_ZONE)
            {
                return new FestivalContentTravelZoneProvider(false);
            }
            return new FestivalContentDisabledProvider();
        }
    }

    /// <summary>
    /// A content that does nothing: switched off, or of a type the client has no part for.
    /// </summary>
    public class FestivalContentDisabledProvider : IFestivalContentProvider
    {
        public virtual void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime) { }

        public void SwitchOffByTime(FestivalContent data, int festivalId) { }

        public virtual void EndFestivalContent(FestivalContent festivalContent, int festivalId) { }

        public void UpdateGameTime() { }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            return false;
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId) { }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId) { }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context) { }
    }

    /// <summary>
    /// Festival currency drop: the commander path reads its switch-off time through the binding
    /// context; the drops themselves come with the server's rewards.
    /// </summary>
    public class FestivalContentCurrencyDropProvider : FestivalContentDisabledProvider
    {
    }

    /// <summary>
    /// A festival lottery: runs in the session's lotteries from its start until the festival's end.
    /// </summary>
    public class FestivalContentLotteryProvider : FestivalContentDisabledProvider
    {
        public override void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            Main.Instance.Session.Lotteries.AddOrUpdateLottery(GetLotteryId(festivalContent), endTime);
        }

        public override void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
            Main.Instance.Session.Lotteries.FinishLottery(GetLotteryId(festivalContent));
        }

        private static int GetLotteryId(FestivalContent festivalContent)
        {
            return festivalContent.GetExtension(LotteryFestivalContent.Ext).LotteryId;
        }
    }
}
