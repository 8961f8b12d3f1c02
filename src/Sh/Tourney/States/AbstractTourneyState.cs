/*
 * Base for tourney states: each one says whether server state data belongs to it, loads that data,
 * receives time ticks and enter and exit calls, and supplies a UI helper. Manager stays null until
 * SetTourneyManager is called.
 */
using Sh.ServerInteraction;
namespace Sh.Tourney.States
{
    public abstract class AbstractTourneyState
    {
        protected TourneyManager Manager { get; private set; }

        public void SetTourneyManager(TourneyManager value)
        {
            Manager = value;
        }

        public abstract bool CanBeLoadedFrom(TourneyState data);
        public abstract void LoadFromServer(TourneyState data);
        public abstract void UpdateGameTime();
        public abstract void OnEnter();
        public abstract void OnExit();
        public abstract ITourneyStateUiHelper GetUiHelper();
    }
}
