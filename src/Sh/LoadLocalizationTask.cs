namespace Sh
{
    /// <summary>
    /// Loading step that loads the localization of the server's resources (the languages, the lids
    /// and the chosen locale's strings), once the resources manifest is loaded. It loads again only
    /// for a newly chosen locale or a changed locale file.
    /// </summary>
    public class LoadLocalizationTask : LoadingBaseTask
    {
        protected override void Perform()
        {
            Localization.InitializeExternal(Main.Instance.ResourcesManager, Finished, OnError, SetProgress);
        }

        private static void OnError(string error)
        {
            ErrorHandler.CriticalError(ErrorType.FailedToInitializeLocalization, "LoadLocalizationTask: " + error);
        }
    }
}
