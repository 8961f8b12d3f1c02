using System.Collections;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Loading step that takes the resources manifest (each file's size and version) from the
    /// resources url the server gave, unless it was already taken from that url. The resources
    /// manager serves only the files the manifest lists.
    /// </summary>
    public class LoadResourcesManifestTask : LoadingBaseTask
    {
        protected override void Perform()
        {
            if (!GameSettings.GameUrls.ShouldReloadResourcesManifest())
            {
                Finished();
                return;
            }

            Main.Instance.ResourcesVersions.Load(GameSettings.GameUrls.ResourcesUrl, SetProgress);
            StartCoroutine(WaitLoaded());
        }

        private IEnumerator WaitLoaded()
        {
            while (Main.Instance.ResourcesVersions.IsLoading())
            {
                yield return null;
            }

            // A failed load has already raised the critical error.
            if (Main.Instance.ResourcesVersions.IsLoaded())
            {
                GameSettings.GameUrls.ResourcesManifestLoaded(GameSettings.GameUrls.ResourcesUrl, Main.Instance.ResourcesVersions.GetLastVersion());
                Finished();
            }
        }
    }
}
