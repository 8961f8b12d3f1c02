namespace Sh.Battle.LoadingTasks
{
    /// <summary>
    /// Bundle names of the castle's battleground: the castle itself and the battle versions of the
    /// customized background and bridge (the town's versions are named by the Customize*Loader
    /// classes of the location).
    /// </summary>
    public static class CustomizedCastleBattlegroundLoader
    {
        public static string GetCastleBundleName()
        {
            return "assets/battlefields/castle";
        }

        public static string GetBackgroundBundleName(string prefabName)
        {
            return "assets/battlefields/backgrounds/" + prefabName;
        }

        public static string GetBridgeBundleName(string prefabName)
        {
            return "assets/battlefields/bridges/" + prefabName;
        }
    }
}
