/*
 * One scheduled festival. Query methods decide whether it should start, restart or end and whether
 * it is active. Command methods apply the server's festival entry, the time window, per-content
 * state from the server, ad-watch notifications and game-time ticks.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Screens.MainScreenComponents;

namespace Sh.Festivals
{
    public interface IFestivalEntry
    {
        int Id { get; }

        bool ShouldStartOrRestart();

        void StartOrRestart(ServerInteraction.FestivalEntry festivalEntry);

        void StartOrRestartDeactivated();

        bool ShouldEnd();

        void End();

        bool IsStartedAndActive();

        void UpdateGameTime();

        void UpdateContentStateFromServer(FestivalContentStateByTypeResponse state);

        void TryProcessAdWatching(ShowFestivalAdsNotification notification);

        void SetTimeInterval(int festivalEntryStartTime, int festivalEntryEndTime);
    }
}
