/*
 * Runs one festival's life cycle and serves as the lookup context that its content providers bind
 * through. The manager sets the time interval and calls StartOrRestart. That call builds a
 * provider for each content entry in the festival's static data, wraps it with its data and
 * applies server states. It then binds all the providers, so each can find its siblings through
 * GetDataExtensions and GetContentProviders. Game ticks, ad notifications and server state
 * responses fan out to every wrapper, and End tears them down once the interval has passed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Google.ProtocolBuffers;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh.Festivals
{
    public class FestivalEntry : IFestivalEntry, IFestivalContentBinderContext
    {
        /// <summary>
        /// NotStarted holds before a start and after End, Started covers active providers, and
        /// Restrictioned means the festival was started with disabled providers.
        /// </summary>
        private enum FestivalState
        {
            NotStarted,
            Started,
            Restrictioned
        }

        private readonly int _id;
        /// <summary>
        /// Start and end in server seconds, set through SetTimeInterval before any start.
        /// </summary>
        private int _startTime;
        private int _endTime;
        private FestivalState _state;
        /// <summary>
        /// Rebuilt on every start and emptied on End; the binding lookups search only this list.
        /// </summary>
        private readonly List<FestivalContentProviderWithData> _content = new List<FestivalContentProviderWithData>();
        private readonly FestivalContentProvidersFactory _contentFactory;

        public FestivalEntry(int id)
        {
            // The factory receives RequestContentState, which sends a content-state request for
            // this festival id and the given content type.
            _contentFactory = new FestivalContentProvidersFactory(RequestContentState);
            _state = FestivalState.NotStarted;
            _id = id;
        }

        public int FestivalId
        {
            get
            {
                return _id;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        private bool IsActiveByTime()
        {
            // Half-open interval: with start 100 and end 200, time 100 is active and time 200 is
            // not.
            return GameTime.ServerTime >= _startTime && GameTime.ServerTime < _endTime;
        }

        public bool IsStartedAndActive()
        {
            return _state == FestivalState.Started;
        }

        public bool ShouldEnd()
        {
            // A NotStarted entry never needs ending, even after its interval has passed.
            return !IsActiveByTime() && (_state == FestivalState.Started || _state == FestivalState.Restrictioned);
        }

        public void End()
        {
            for (int i = 0; i < _content.Count; i++)
            {
                _content[i].End();
            }

            // Each wrapper is ended before the list is dropped. The entry then reads as
            // NotStarted, so ShouldEnd turns false.
            _content.Clear();
            _state = FestivalState.NotStarted;
        }

        public void UpdateGameTime()
        {
            foreach (FestivalContentProviderWithData provider in _content)
            {
                provider.UpdateGameTime();
            }
        }

        public void TryProcessAdWatching(ShowFestivalAdsNotification notification)
        {
            foreach (FestivalContentProviderWithData provider in _content)
            {
                provider.TryProcessAdWatching(notification);
            }
        }

        public bool ShouldStartOrRestart()
        {
            return IsActiveByTime();
        }

        public void StartOrRestart(ServerInteraction.FestivalEntry festivalEntry)
        {
            StartOrRestart(festivalEntry, true);
        }

        public void StartOrRestartDeactivated()
        {
            StartOrRestart(null, false);
        }

        private void StartOrRestart(ServerInteraction.FestivalEntry festivalEntry, bool isActiveByRestrictions)
        {
            // Clearing first makes a restart rebuild every wrapper from the static festival data.
            _content.Clear();

            Festival festival = DataHelper.Festivals.GetFestival(_id);
            foreach (FestivalContent data in festival.ContentList)
            {
                // Active starts take a provider by content type; restricted starts take a disabled
                // provider chosen from the full content data.
                IFestivalContentProvider provider = isActiveByRestrictions ? _contentFactory.GetActiveContentProvider(data.Type) : _contentFactory.GetDisabledContentProvider(data);
                provider.StartFestivalContent(data, _id, _startTime, _endTime);
                var providerWithData = new FestivalContentProviderWithData(provider, data, _endTime, _id);
                // CheckSwitchOff runs for every wrapper right after its start and before any
                // server state is applied.
                providerWithData.CheckSwitchOff();

                // Deactivated starts pass null, so no server state is applied to them.
                if (festivalEntry != null)
                {
                    UpdateProviderFromServer(providerWithData, festivalEntry.ContentStatesList);
                }

                _content.Add(providerWithData);
            }

            // Binding waits until every wrapper is in the list, because providers look up other
            // content types of this festival through this entry.
            foreach (FestivalContentProviderWithData provider in _content)
            {
                provider.BindAfterInit(this);
            }

            // Set after binding but before AfterFestivalInited, so IsStartedAndActive already
            // reports the new state during those hooks.
            _state = isActiveByRestrictions ? FestivalState.Started : FestivalState.Restrictioned;

            foreach (FestivalContentProviderWithData provider in _content)
            {
                provider.AfterFestivalInited(this);
            }
        }

        private static void UpdateProviderFromServer(FestivalContentProviderWithData provider, IEnumerable<FestivalContentState> states)
        {
            foreach (FestivalContentState state in states)
            {
                provider.TryUpdateFromState(state);
            }
        }

        public void SetTimeInterval(int startTime, int endTime)
        {
            _startTime = startTime;
            _endTime = endTime;
        }

        private void RequestContentState(FestivalContentType type)
        {
            FestivalsCommands.RequestContentState(_id, type);
        }

        public void UpdateContentStateFromServer(FestivalContentStateByTypeResponse state)
        {
            foreach (FestivalContentProviderWithData provider in _content)
            {
                UpdateProviderFromServer(provider, state.StatesList);
            }
        }

        /// <summary>
        /// Collects one extension from each wrapper of the given type. Wrappers that lack it are
        /// logged and left out, so the result may be empty.
        /// </summary>
        public ReadOnlyCollection<TExtension> GetDataExtensions<TExtension>(FestivalContentType contentType, GeneratedExtensionLite<FestivalContent, TExtension> extension)
        {
            var extensions = _content
                    .Where(provider => provider.GetContentType() == contentType)
                    .Select(provider => provider.GetDataExtension(extension))
                    .Where(data =>
                    {
                        if (data != null)
                        {
                            return true;
                        }

                        Logger.ErrorFormat("FestivalEntry.GetDataExtensions no data in type {0}", contentType);
                        return false;
                    })
                    .ToList();

            return extensions.AsReadOnly();
        }

        /// <summary>
        /// Keeps the pairs whose provider is of type T; a pair with a null provider is logged and
        /// skipped.
        /// </summary>
        public ReadOnlyCollection<KeyValuePair<T, FestivalContent>> GetContentProviders<T>(FestivalContentType contentType) where T : class, IFestivalContentProvider
        {
            var providers = new List<KeyValuePair<T, FestivalContent>>();
            foreach (var providerWithData in _content)
            {
                if (providerWithData.GetContentType() != contentType)
                {
                    continue;
                }

                var pair = providerWithData.GetContentProviderAndData<T>();
                if (pair.Key != null)
                {
                    providers.Add(pair);
                }
                else
                {
                    Logger.ErrorFormat("FestivalEntry.GetContentProviders wrong contentProviderType {0}", contentType);
                }
            }

            return providers.AsReadOnly();
        }
    }
}
