/*
 * Binds one content provider to its content data, the festival's end time and its id, and passes
 * them on each lifecycle call so callers never repeat them. Each game-time tick lets the provider
 * update first and only then checks the time-based switch-off. Server states reach the provider
 * only when it accepts them, and ad notifications reach only a show-ad provider with the same
 * placement. The switch-off flag belongs to the wrapper, so SwitchOffByTime runs at most once for
 * each wrapper.
 */
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Festivals
{
    /// <summary>
    /// A festival content's provider together with its settings, the festival's end time and id,
    /// so the festival can drive the provider without passing them every time. A content with
    /// SwitchOffSecondsFromEnd set is switched off once that many seconds are left.
    /// </summary>
    public class FestivalContentProviderWithData
    {
        private readonly IFestivalContentProvider _provider;
        private readonly FestivalContent _data;
        private readonly int _endTime;
        private readonly int _festivalId;
        private bool _switchedOff;

        public FestivalContentProviderWithData(IFestivalContentProvider provider, FestivalContent data, int endTime, int festivalId)
        {
            _provider = provider;
            _data = data;
            _endTime = endTime;
            _festivalId = festivalId;
        }

        public void CheckSwitchOff()
        {
            // Example: end time 10000 and SwitchOffSecondsFromEnd 600 switch the content off at
            // server time 9400 or later. A value of zero or below never switches off.
            if (_switchedOff || _data.SwitchOffSecondsFromEnd <= 0 || GameTime.ServerTime < _endTime - _data.SwitchOffSecondsFromEnd)
            {
                return;
            }

            // The flag is set before the provider call, so later ticks return early even if that
            // call fails.
            _switchedOff = true;
            _provider.SwitchOffByTime(_data, _festivalId);
        }

        public void UpdateGameTime()
        {
            _provider.UpdateGameTime();
            // The provider gets its tick before the switch-off check, so on the tick that reaches
            // the threshold it updates once more.
            CheckSwitchOff();
        }

        public void TryUpdateFromState(FestivalContentState state)
        {
            // A provider that declines the state, such as the disabled provider, which always
            // returns false, is left untouched.
            if (_provider.ContentApplicableFor(state))
            {
                _provider.UpdateFromState(state, _data, _festivalId);
            }
        }

        public void TryProcessAdWatching(ShowFestivalAdsNotification notification)
        {
            // Every other provider type ignores ad notifications.
            if (_provider is FestivalContentShowAd showAd && showAd.HasSamePlacementId(notification.AdsPlacement))
            {
                showAd.ProcessAdWatching(notification);
            }
        }

        public void BindAfterInit(IFestivalContentBinderContext context)
        {
            _provider.BindAfterInit(_data, context, _festivalId);
        }

        public void AfterFestivalInited(IFestivalContentBinderContext context)
        {
            _provider.AfterFestivalInited(_data, context);
        }

        public void End()
        {
            _provider.EndFestivalContent(_data, _festivalId);
        }

        public FestivalContentType GetContentType()
        {
            return _data.Type;
        }

        public TExtension GetDataExtension<TExtension>(GeneratedExtensionLite<FestivalContent, TExtension> extension)
        {
            return _data.GetExtension(extension);
        }

        public KeyValuePair<T, FestivalContent> GetContentProviderAndData<T>() where T : class, IFestivalContentProvider
        {
            // If the provider is not a T, the pair holds null with the data still filled in.
            return new KeyValuePair<T, FestivalContent>(_provider as T, _data);
        }
    }
}
