/*
 * Maps the server state type to a new client state, binds it to the manager, then loads the server
 * data into it.
 */
using Sh.ServerInteraction;
using Sh.Tourney.States;
using Sh.Utils.Log;

namespace Sh.Tourney
{
    /// <summary>
    /// Builds the client state for a server tourney state and loads it; types without a client
    /// state of their own show as unavailable.
    /// </summary>
    public class TourneyStateFactory
    {
        private readonly TourneyManager _manager;

        public TourneyStateFactory(TourneyManager manager)
        {
            _manager = manager;
        }

        public AbstractTourneyState CreateFromServerData(TourneyState data)
        {
            AbstractTourneyState state;
            switch (data.Type)
            {
                case TourneyStateType.TOURNEY_STATE_NO_TOURNEY:
                    state = new States.TourneyStateNoTourney();
                    break;
                case TourneyStateType.TOURNEY_STATE_WAITING_FOR_START:
                    state = new States.TourneyStateWaitingForStart();
                    break;
                case TourneyStateType.TOURNEY_STATE_ACTIVE:
                    state = new States.TourneyStateActive();
                    break;
                case TourneyStateType.TOURNEY_STATE_UNAVAILABLE:
                    // Created disabled here; LoadFromServer below replaces the reason when the
                    // data carries one.
                    state = States.TourneyStateUnavailable.CreateDisabled();
                    break;
                // An unknown type is logged and returned as a disabled unavailable state without
                // LoadFromServer, so it keeps the disabled reason whatever the data holds.
                default:
                    Logger.Warning("TourneyStateFactory no client state for " + data.Type);
                    state = States.TourneyStateUnavailable.CreateDisabled();
                    state.SetTourneyManager(_manager);
                    return state;
            }
            // The manager is bound before loading in both paths.
            state.SetTourneyManager(_manager);
            state.LoadFromServer(data);
            return state;
        }
    }
}
