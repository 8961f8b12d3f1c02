/*
 * Supplies localization data to LocalizationInitializer from resources built into the application.
 * Each result is wrapped in an already-created ReadyRequest instead of being loaded
 * asynchronously. The languages list, the lid table and each locale file are read by path through
 * the resources manager.
 */
using Sh.ResourceLoading;
using Sh.ResourceLoading.Requests;

namespace Sh.LocalizationInitializers
{
    public class BuiltinLocalizationDataLoader : LocalizationInitializer.IDataLoader
    {
        private readonly IResourcesManager _resourcesManager;

        public BuiltinLocalizationDataLoader(IResourcesManager resourcesManager)
        {
            _resourcesManager = resourcesManager;
        }

        public IResourcesRequest<string> CreateLanguagesRequest()
        {
            return new ReadyRequest<string>(_resourcesManager.GetBuiltin<string>("localization/languages.json"));
        }

        public IResourcesRequest<string> CreateLidsRequest()
        {
            return new ReadyRequest<string>(_resourcesManager.GetBuiltin<string>("localization/localization.lid"));
        }

        public IResourcesRequest<string> CreateLocalizationRequest(string fileName)
        {
            return new ReadyRequest<string>(_resourcesManager.GetBuiltin<string>(fileName));
        }

        /// <summary>
        /// Left empty: builtin data is not removed when the languages list fails to parse.
        /// </summary>
        public void MarkLanguagesAsBroken(string languagesDataAsString)
        {
        }
    }
}
