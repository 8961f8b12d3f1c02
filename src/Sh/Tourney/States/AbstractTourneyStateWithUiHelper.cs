/*
 * Gives a state one UI helper, created lazily and reused, and seals OnEnter and OnExit so that the
 * state's own hook always runs before the helper's. Subclasses supply CreateUiHelper and the two
 * Inner hooks.
 */
namespace Sh.Tourney.States
{
    public abstract class AbstractTourneyStateWithUiHelper : AbstractTourneyState
    {
        private TourneyStateUiHelper _uiHelper;

        protected abstract TourneyStateUiHelper CreateUiHelper();

        public override ITourneyStateUiHelper GetUiHelper()
        {
            return GetUiHelperInner();
        }

        private TourneyStateUiHelper GetUiHelperInner()
        {
            // The helper is created on the first call and reused by every later one.
            return _uiHelper ?? (_uiHelper = CreateUiHelper());
        }

        public sealed override void OnEnter()
        {
            OnEnterInner();
            GetUiHelperInner().OnEnter();
        }

        protected abstract void OnEnterInner();

        public sealed override void OnExit()
        {
            OnExitInner();
            GetUiHelperInner().OnExit();
        }

        protected abstract void OnExitInner();
    }
}
