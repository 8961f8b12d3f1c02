/*
 * Lifecycle hooks for one kind of festival content. A provider is started with a start and end
 * time, can be switched off by time or ended, and receives game-time ticks. It declares which
 * server states it accepts and updates from them. There are two binding passes after
 * initialization; only BindAfterInit also receives the festival id.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Festivals
{
    public interface IFestivalContentProvider
    {
        void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime);

        void SwitchOffByTime(FestivalContent data, int festivalId);

        void EndFestivalContent(FestivalContent festivalContent, int festivalId);

        void UpdateGameTime();

        bool ContentApplicableFor(FestivalContentState state);

        void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId);

        void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId);

        void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context);
    }
}
