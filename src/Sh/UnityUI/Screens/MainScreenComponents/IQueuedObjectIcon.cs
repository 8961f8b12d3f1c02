namespace Sh.UnityUI.Screens.MainScreenComponents
{
    /// <summary>
    /// The main screen's pointer to the head of the location queue, as the head's navigation
    /// provider fills it: the provider turns on the icons it needs.
    /// </summary>
    public interface IQueuedObjectIcon
    {
        void ShowFestivalObjectIcon(string iconName);

        void ShowUnits(int count);

        void ShowAds();
    }
}
