namespace Sh.ABTesting
{
    /// <summary>
    /// The player's A/B test groups for the session. The server's AB test state carries no groups
    /// for this client, so every test stays in its default group: the feature is on.
    /// </summary>
    public class ABTestingManager
    {
        public ABTest OneShotOffer { get; } = new ABTest();

        private readonly ABTest _pvpButtons = new ABTest();
        private readonly ABTest _achievementsButton = new ABTest();

        public bool IsPvpButtonsEnabled()
        {
            return _pvpButtons.IsOn();
        }

        public bool IsAchievementsButtonEnabled()
        {
            return _achievementsButton.IsOn();
        }
    }

    /// <summary>
    /// One A/B test: on for the default group.
    /// </summary>
    public class ABTest
    {
        private readonly bool _isOn = true;

        public bool IsOn()
        {
            return _isOn;
        }
    }
}
