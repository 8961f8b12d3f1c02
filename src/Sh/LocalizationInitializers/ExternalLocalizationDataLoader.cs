/*
 * Supplies localization data to LocalizationInitializer by requesting files asynchronously from
 * the resources manager. When the initializer reports an unreadable languages list, this loader
 * logs its content and deletes the stored file.
 */
using Sh.ResourceLoading;
using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;

namespace Sh.LocalizationInitializers
{
    public class ExternalLocalizationDataLoader : LocalizationInitializer.IDataLoader
    {
        /// <summary>
        /// Used by both the languages request and the delete in MarkLanguagesAsBroken, so both act
        /// on the same path.
        /// </summary>
        private const string LanguagesFileName = "localization/languages.json";
        
        private readonly IResourcesManager _resourcesManager;

        public ExternalLocalizationDataLoader(IResourcesManager resourcesManager)
        {
            _resourcesManager = resourcesManager;
        }

        public IResourcesRequest<string> CreateLanguagesRequest()
        {
            return _resourcesManager.GetAsync<string>(LanguagesFileName);
        }

        public IResourcesRequest<string> CreateLidsRequest()
        {
            return _resourcesManager.GetAsync<string>("localization/localization.lid");
        }

        public IResourcesRequest<string> CreateLocalizationRequest(string fileName)
        {
            return _resourcesManager.GetAsync<string>(fileName);
        }

        public void MarkLanguagesAsBroken(string languagesDataAsString)
        {
            // The content is logged first because the file is deleted right after.
            Logger.WarningFormat("ExternalLocalizationDataLoader.MarkLanguagesAsBroken with content\n{0}",
                languagesDataAsString);
            _resourcesManager.Delete(LanguagesFileName);
        }
    }
}
