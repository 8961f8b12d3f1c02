/*
 * Keeps a festival's rating top in step with the server through timed refresh requests.
 * StartFestivalContent builds the rating top from the content's place rewards and top size and
 * records the festival interval. Game ticks request a TOP refresh at most every 300 seconds, while
 * the rating top's callback may request one after 15. Server TOP states feed the top records and
 * player score, and BindAfterInit attaches the top to commander paths or collections. After
 * switch-off, one final request can pass before refreshing stops.
 */
using System;
using System.Collections.ObjectModel;
using Sh.Collections;
using Sh.Festivals.RatingTop;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh.Festivals
{
    public class FestivalContentTopProvider : IFestivalContentProvider
    {
        /// <summary>
        /// Seconds between regular refresh requests made from UpdateGameTime.
        /// </summary>
        private const int RefreshTopInterval = 300;
        /// <summary>
        /// Shorter gap used when the rating top invokes TryForceUpdate.
        /// </summary>
        private const int ForceRefreshTopInterval = 15;
        private FestivalRatingTop _ratingTop;
        /// <summary>
        /// Supplied by the owner. When it is null, the refresh time still advances but no request
        /// is sent.
        /// </summary>
        private readonly Action<FestivalContentType> _refreshContentAction;
        private TopFestivalContent _settings;
        /// <summary>
        /// A value of -1 lets the first check pass at any server time above 299, for example -1 +
        /// 300 &lt; 1000.
        /// </summary>
        private int _lastRefreshTime = -1;
        private IntRange _timeInterval;
        private RatingChanges _changesState;

        public FestivalContentTopProvider(Action<FestivalContentType> refreshStateAction)
        {
            _refreshContentAction = refreshStateAction;
        }

        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            _settings = festivalContent.GetExtension<TopFestivalContent>(TopFestivalContent.Ext);

            // The rating top receives endTime minus SwitchOffSecondsFromEnd (end 5000 with 600
            // gives 4400) and TryForceUpdate as its callback.
            _ratingTop = new FestivalRatingTop<PlayerRatingTopRecord>(_settings.PlaceRewardsList, _settings.TopSize, PlayerRatingTopRecord.CreateForGameOwner, endTime - festivalContent.SwitchOffSecondsFromEnd, TryForceUpdate);
            _timeInterval = new IntRange(startTime, endTime);
        }

        private void TryForceUpdate()
        {
            UpdateIfNeeded(ForceRefreshTopInterval);
        }

        public void SwitchOffByTime(FestivalContent data, int festivalId)
        {
            // Clearing RequestedLastTime allows one more request after switch-off. UpdateIfNeeded
            // sets the flag again, and the guard then blocks every later request.
            _changesState.Stopped = true;
            _changesState.RequestedLastTime = false;
        }

        public void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
        }

        public void UpdateGameTime()
        {
            UpdateIfNeeded(RefreshTopInterval);
        }

        /// <summary>
        /// Skips outside our normal location and after the final request that follows switch-off.
        /// Otherwise the server time must lie strictly inside the festival interval and beyond the
        /// last refresh plus the interval. With a last refresh at 1000 and an interval of 300, a
        /// tick at 1300 does nothing and a tick at 1301 sends a request.
        /// </summary>
        private void UpdateIfNeeded(int refreshInterval)
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }

            if (_changesState.Stopped && _changesState.RequestedLastTime)
            {
                return;
            }

            if (GameTime.ServerTime > _timeInterval.Min && GameTime.ServerTime < _timeInterval.Max && (_lastRefreshTime + refreshInterval < GameTime.ServerTime))
            {
                _lastRefreshTime = GameTime.ServerTime;

                if (_refreshContentAction != null)
                {
                    // Marked before every request, so it is already true for the one request that
                    // follows SwitchOffByTime.
                    _changesState.RequestedLastTime = true;
                    _refreshContentAction(FestivalContentType.TOP);
                }
            }
        }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            if (state.Type != FestivalContentType.TOP)
            {
                return false;
            }

            FestivalTopState topState = state.GetExtension(FestivalTopState.Ext);
            if (topState == null)
            {
                return false;
            }

            return true;
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId)
        {
            FestivalTopState topState = state.GetExtension(FestivalTopState.Ext);
            if (topState == null)
            {
                return;
            }

            _ratingTop.SetRecordsFromSerialized(topState.TopEntriesList, topState.PlayerScore);
        }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId)
        {
            switch (_settings.GuiDependency)
            {
                case TopFestivalContent.Types.TopFestivalGuiDependencyType.COMMANDER_PATH:
                    var commanderPathData = context.GetDataExtensions<CommanderPathFestivalContent>(FestivalContentType.COMMANDER_PATH, CommanderPathFestivalContent.Ext);
                    // Commander paths that the session does not return are skipped; the count
                    // check runs after binding and only logs.
                    foreach (CommanderPathFestivalContent commanderPathFestivalData in commanderPathData)
                    {
                        CommanderPath.CommanderPathController controller = Main.Instance.Session.CommanderPaths.GetCommanderPath(commanderPathFestivalData.CommanderPathId);
                        if (controller != null)
                        {
                            controller.RatingTop = _ratingTop;
                        }
                    }

                    CheckCount(commanderPathData, "FestivalContentTopProvider.BindAfterInit wrong commanderPaths count");
                    break;
                case TopFestivalContent.Types.TopFestivalGuiDependencyType.COLLECTION:
                    var collections = context.GetContentProviders<CollectionsFestivalContentProvider>(FestivalContentType.COLLECTION);
                    foreach (var pair in collections)
                    {
                        var collectionContent = pair.Value.GetExtension(CollectionFestivalContent.Ext);
                        // Each collection provider gets the top under the set id from its own
                        // content data; no count check is made here.
                        pair.Key.SetRating(collectionContent.CollectionSetId, _ratingTop);
                    }

                    break;
                default:
                    Logger.Error("FestivalContentTopProvider.BindAfterInit wrong guiDependency");
                    break;
            }
        }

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

        /// <summary>
        /// Mutable struct held in a field, so the assignments in SwitchOffByTime and UpdateIfNeeded
        /// change the stored value directly.
        /// </summary>
        private struct RatingChanges
        {
            public bool Stopped;
            public bool RequestedLastTime;
        }
    }
}
