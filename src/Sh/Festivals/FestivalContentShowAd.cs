/*
 * Drives a festival's show-ads content through one ad controller, built from the content settings
 * at start. The controller is fed game ticks and server states whose ad placement equals its
 * ReplaceId. BindAfterInit hands that same controller to the festival's lotteries, commander paths
 * or collection providers, depending on the content's GUI dependency. A watched-ad notification
 * carrying this content's placement updates the controller and grants the notified rewards.
 */
using System.Collections.ObjectModel;
using Sh.Collections;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh.Festivals
{
    public class FestivalContentShowAd : IFestivalContentProvider
    {
        /// <summary>
        /// Extension read in StartFestivalContent; BindAfterInit and the placement checks read it,
        /// so they need the start to have run first.
        /// </summary>
        private ShowAdsFestivalContent _content;
        private FestivalAdController _adController;

        public FestivalContentShowAd()
        {
        }

        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            _content = festivalContent.GetExtension<ShowAdsFestivalContent>(ShowAdsFestivalContent.Ext);
            var settings = new AdFestivalSettings(_content);
            _adController = new FestivalAdController();
            _adController.InitSettings(settings);
        }

        public void SwitchOffByTime(FestivalContent data, int festivalId)
        {
            Logger.Error("FestivalContentShowAd.SwitchOffByTime not supported");
        }

        public void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
        }

        public void UpdateGameTime()
        {
            _adController.UpdateGameTime();
        }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            if (state.Type != FestivalContentType.SHOW_ADS)
            {
                return false;
            }

            // Only SHOW_ADS states are inspected. The controller null check keeps states that
            // arrive before StartFestivalContent from matching.
            FestivalAdsEntry adsEntry = state.GetExtension(FestivalAdsState.Ext).AdsEntry;
            return _adController != null && adsEntry.AdsPlacement == _adController.ReplaceId;
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId)
        {
            _adController.SetState(state);
        }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId)
        {
            // Each branch looks up the sibling content of one type and points every item it finds
            // at this same controller object.
            switch (_content.GuiDependency)
            {
                case ShowAdsFestivalContent.Types.GuiType.LOTTERY:
                    var lotteryData = context.GetDataExtensions<LotteryFestivalContent>(FestivalContentType.LOTTERY, LotteryFestivalContent.Ext);
                    // A count other than one is only logged; binding still goes ahead for whatever
                    // items were found, including none.
                    CheckCount(lotteryData, "FestivalContentShowAd.BindAfterInit wrong lottery content count");

                    foreach (var lottery in lotteryData)
                    {
                        Main.Instance.Session.Lotteries.GetLottery(lottery.LotteryId).AdController = _adController;
                    }

                    break;
                case ShowAdsFestivalContent.Types.GuiType.COMMANDER_PATH:
                    var commanderPathData = context.GetDataExtensions<CommanderPathFestivalContent>(FestivalContentType.COMMANDER_PATH, CommanderPathFestivalContent.Ext);
                    CheckCount(commanderPathData, "FestivalContentShowAd.BindAfterInit wrong commander path content count");

                    foreach (var commanderPathFestivalData in commanderPathData)
                    {
                        Main.Instance.Session.CommanderPaths.GetCommanderPath(commanderPathFestivalData.CommanderPathId).AdController = _adController;
                    }

                    break;
                case ShowAdsFestivalContent.Types.GuiType.COLLECTIONS:
                    var collectionsData = context.GetContentProviders<CollectionsFestivalContentProvider>(FestivalContentType.COLLECTION);
                    CheckCount(collectionsData, "FestivalContentShowAd.BindAfterInit wrong collections count");

                    foreach (var pair in collectionsData)
                    {
                        // Collections are keyed by set id, so the provider's own content data
                        // supplies the id under which the controller is registered.
                        int collectionSetId = pair.Value.GetExtension(CollectionFestivalContent.Ext).CollectionSetId;
                        pair.Key.SetAdController(collectionSetId, _adController);
                    }

                    break;
                default:
                    Logger.Error("FestivalContentShowAd.BindAdProvider unknown gui type");
                    break;
            }
        }

        /// <summary>
        /// Expects exactly one matching content; zero or several only write the given error text to
        /// the log.
        /// </summary>
        private static void CheckCount<T>(ReadOnlyCollection<T> contents, string errorText)
        {
            if (contents.Count != 1)
            {
                Logger.Error(errorText);
            }
        }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context)
        {
        }

        public bool HasSamePlacementId(string placementId)
        {
            // Compares against the placement in the content settings, not against the controller's
            // ReplaceId that ContentApplicableFor uses.
            return _content.AdsPlacement == placementId;
        }

        /// <summary>
        /// On a placement match, the controller records the watch first and the notified rewards
        /// are then granted without a check; a notification for another placement is only logged.
        /// </summary>
        public void ProcessAdWatching(ShowFestivalAdsNotification notification)
        {
            if (HasSamePlacementId(notification.AdsPlacement))
            {
                _adController.ProcessWatchedReward();
                RewardsManager.GiveWithoutCheck(notification.RewardsList);
            }
            else
            {
                Logger.Error("content has not same placement Id" + notification);
            }
        }
    }
}
