using Sh.UnityUI.Dialogs.ClanWars;

namespace Sh.LocationState
{
    /// <summary>
    /// The location shows the map of one clan war (the current one or a past one) on its own
    /// screen; leaving the state closes the map.
    /// </summary>
    public class MainStateClanWarMap : MainStateBase
    {
        private readonly long _clanWarId;
        private ClanWarMapScreen _screen;

        public MainStateClanWarMap(long clanWarId)
        {
            _clanWarId = clanWarId;
        }

        protected override bool HasMainButtons()
        {
            return false;
        }

        protected override bool SwitchToEditorAllowed()
        {
            return false;
        }

        public override void OnEnter()
        {
            _screen = ScreenManager.ShowScreen<ClanWarMapScreen>();
            _screen.Init(_clanWarId);
        }

        public override void OnExit()
        {
            if (_screen != null)
            {
                _screen.Close();
                _screen = null;
            }
        }
    }
}
