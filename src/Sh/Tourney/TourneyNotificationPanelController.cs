using Sh.UnityUI.Dialogs.Tourney.NotificationPanel;

namespace Sh.Tourney
{
    /// <summary>
    /// The tourney banner over the location: its text comes from the current state's UI helper.
    /// A state with no panel state hides it; a click opens the tourney UI.
    /// </summary>
    public class TourneyNotificationPanelController
    {
        /// <summary>
        /// The banner's text, and whether it stays shown rather than only refreshing while shown.
        /// </summary>
        public class PanelState
        {
            public PanelState(string text, bool alwaysDisplay)
            {
                Text = text;
                AlwaysDisplay = alwaysDisplay;
            }

            public string Text { get; private set; }

            public bool AlwaysDisplay { get; private set; }
        }

        private readonly TourneyManager _manager;
        private TourneyNotificationPanel _panel;

        public TourneyNotificationPanelController(TourneyManager manager)
        {
            _manager = manager;
        }

        private bool IsDisplayed
        {
            get { return _panel != null; }
        }

        public void TourneyStateChanged()
        {
            PanelState state = _manager.GetState().GetUiHelper().GetNotificationPanelState();
            if (state != null && state.AlwaysDisplay)
            {
                RefreshAndDisplay();
            }
            else
            {
                RefreshIfDisplayed();
            }
        }

        /// <summary>
        /// Shows the banner with the state's text, creating it over the location if needed.
        /// </summary>
        public void RefreshAndDisplay()
        {
            PanelState state = _manager.GetState().GetUiHelper().GetNotificationPanelState();
            if (state == null || !Game.IsOurNormalLocation())
            {
                Hide();
                return;
            }
            if (_panel == null)
            {
                _panel = Main.Instance.GuiFactory.CreateGui<TourneyNotificationPanel>();
                _panel.Clicked += OnPanelClicked;
            }
            _panel.SetText(state.Text);
            _panel.Show();
        }

        public void RefreshIfDisplayed()
        {
            if (IsDisplayed)
            {
                RefreshAndDisplay();
            }
        }

        private void OnPanelClicked()
        {
            _manager.TryOpenUi();
        }

        private void Hide()
        {
            if (_panel == null)
            {
                return;
            }
            _panel.Clicked -= OnPanelClicked;
            _panel.Destroy(false);
            _panel = null;
        }

        public void Dispose()
        {
            if (_panel != null)
            {
                _panel.Clicked -= OnPanelClicked;
                _panel.Destroy(true);
                _panel = null;
            }
        }
    }
}
