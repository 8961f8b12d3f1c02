/*
 * Loads localization data in three sequential stages inside a Unity coroutine: the languages JSON,
 * the lid key list, and the chosen locale's strings, each fetched through an IDataLoader. Progress
 * is reported as thirds of the whole. Any failed request or parse stops the work through
 * FailWithError, which calls the fail delegate and cancels. On success the chosen locale's name is
 * saved in shared data, and the complete delegate receives the lid table, all locales and the
 * chosen locale. The chosen locale is the desired one if it appears in the new list, otherwise the
 * saved choice, the system language or English.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;
using SimpleJSON;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.LocalizationInitializers
{
    public class LocalizationInitializer
    {
        public delegate void LocalizationInitializerDelegate(Dictionary<string, int> lids, List<Locale> locales,
            Locale currentLocale);

        /// <summary>
        /// Shared-data key for the name of the last successfully loaded locale; it is read on the
        /// next start when no locale is requested.
        /// </summary>
        private const string KeySavedLocale = "SavedLocale";

        private const string DefaultLocaleName = "English";

        private readonly IDataLoader _dataLoader;
        private readonly LocalizationInitializerDelegate _completeDelegate;
        private readonly Action<string> _failDelegate;
        private readonly Action<float> _progressDelegate;
        private readonly Locale _desiredNewLocale;

        /// <summary>
        /// Kept so Cancel can stop this coroutine and Start can detect a second start.
        /// </summary>
        private IEnumerator _coroutine;
        /// <summary>
        /// The request of the current stage, kept so Cancel can cancel it mid-download.
        /// </summary>
        private IResourcesRequest<string> _currentRequest;

        public LocalizationInitializer(IDataLoader dataLoader, LocalizationInitializerDelegate completeDelegate,
            Action<string> failDelegate, Action<float> progressDelegate, Locale desiredNewLocale)
        {
            _dataLoader = dataLoader;
            _completeDelegate = completeDelegate;
            _failDelegate = failDelegate;
            _desiredNewLocale = desiredNewLocale;
            _progressDelegate = progressDelegate;
        }

        public void Start()
        {
            if (_coroutine != null)
            {
                Logger.Error("LocalizationInitializer.Start: already started");
                // A second Start cancels the running work before beginning again.
                Cancel();
            }

            _coroutine = Work();
            Main.Instance.StartCoroutine(_coroutine);
        }

        private IEnumerator Work()
        {
            _currentRequest = _dataLoader.CreateLanguagesRequest();

            while (!_currentRequest.IsFinished())
            {
                _progressDelegate(_currentRequest.GetProgress() / 3);
                yield return null;
            }

            if (!_currentRequest.Succeeded())
            {
                FailWithError("Can't load languages");
                yield break;
            }

            // Holds the raw text so MarkLanguagesAsBroken can receive it even when parsing fails.
            string languagesDataAsString = "NA";
            List<Locale> languages;
            try
            {
                languagesDataAsString = _currentRequest.GetResult();
                languages = LoadLanguages(languagesDataAsString);

                // An empty list counts as broken data, so the loader is told to mark it and the
                // load fails.
                if (languages.Count == 0)
                {
                    throw new Exception("no languages in list!");
                }
            }
            catch (Exception exception)
            {
                // Only language-list failures are reported back to the loader; lid and locale
                // failures simply fail.
                _dataLoader.MarkLanguagesAsBroken(languagesDataAsString);
                FailWithException("Cannot load languages", exception);
                yield break;
            }

            _currentRequest = _dataLoader.CreateLidsRequest();

            while (!_currentRequest.IsFinished())
            {
                // Each stage maps its own 0-to-1 progress onto one third: halfway through the lids
                // stage reports 0.33333334 + 0.5 / 3, about 0.5.
                _progressDelegate(0.33333334f + _currentRequest.GetProgress() / 3);
                yield return null;
            }

            if (!_currentRequest.Succeeded())
            {
                FailWithError("Can't load lids");
                yield break;
            }

            Dictionary<string, int> lids;

            try
            {
                lids = LoadLids(_currentRequest.GetResult());
            }
            catch (Exception exception)
            {
                FailWithException("Cannot initialize lids!", exception);
                yield break;
            }

            // Matching by name returns the instance from the newly loaded list, so the completed
            // locale belongs to the list handed to the complete delegate.
            var desiredNewLocaleHacked = DoNextLocaleHack(languages, _desiredNewLocale);
            var nextLocale = desiredNewLocaleHacked ?? LoadLocale(languages);

            if (!nextLocale.IsDataLoaded)
            {
                _currentRequest = _dataLoader.CreateLocalizationRequest(nextLocale.GetFile());

                while (!_currentRequest.IsFinished())
                {
                    _progressDelegate(0.6666667f + _currentRequest.GetProgress() / 3);
                    yield return null;
                }

                if (!_currentRequest.Succeeded())
                {
                    FailWithError("Can't load localization file");
                    yield break;
                }

                try
                {
                    nextLocale.InitStrings(_currentRequest.GetResult());
                }
                catch (Exception exception)
                {
                    FailWithException("Cannot parse translations!", exception);
                    yield break;
                }
            }

            // The name is saved only after all stages succeed, so a failed load keeps the previous
            // saved choice.
            SharedData.Common.SaveString(KeySavedLocale, nextLocale.Name);
            _completeDelegate(lids, languages, nextLocale);
        }

        private static Locale DoNextLocaleHack(IEnumerable<Locale> locales, Locale desiredLocale)
        {
            if (desiredLocale == null)
            {
                return null;
            }

            foreach (var locale in locales)
            {
                // Compared by Name, so a Locale object from an earlier language list still finds
                // its counterpart here.
                if (desiredLocale.Name == locale.Name)
                {
                    return locale;
                }
            }

            Logger.Error("LocalizationInitializer.DoNextLocaleHack cannot find next locale: " + desiredLocale.Code);

            return null;
        }

        private void FailWithException(string error, Exception exception)
        {
            Logger.WarningFormat("LocalizationInitializer.FailWithException: {0} \n {1}", exception.Message,
                exception.StackTrace);
            FailWithError(error);
        }

        private void FailWithError(string error)
        {
            Logger.Warning("LocalizationInitializerError: '" + error + "' dataLoader: " + _dataLoader.GetType());
            _failDelegate(error);
            Cancel();
        }

        public void Cancel()
        {
            // Both fields are cleared, so repeated calls do nothing further.
            if (_currentRequest != null)
            {
                _currentRequest.Cancel();
                _currentRequest = null;
            }

            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        private static List<Locale> LoadLanguages(string data)
        {
            var result = new List<Locale>();

            // Expects a JSON array of objects with name, nativeName, locale and order fields; the
            // locale field becomes Code.
            var root = JSONNode.Parse(data);

            foreach (var node in root.AsArray.Children)
            {
                var locale = new Locale(
                    node.AsObject["name"].AsString,
                    node.AsObject["nativeName"].AsString,
                    node.AsObject["locale"].AsString,
                    node.AsObject["order"].AsInt
                );

                result.Add(locale);
            }

            return result;
        }

        private static Dictionary<string, int> LoadLids(string data)
        {
            var lids = new Dictionary<string, int>();

            int index2 = 0;
            var start = 0;
            for (var i = 0; i < data.Length; i++)
            {
                char c = data[i];
                // Both line-break characters end a key, and the i > start check skips empty
                // segments, so the text a, CR, LF, b, LF gives a = 0 and b = 1.
                if (c == '\n' || c == '\r')
                {
                    if (i > start)
                    {
                        string key = data.Substring(start, i - start);
                        if (!lids.ContainsKey(key))
                        {
                            // IDs count only accepted keys, so a duplicate line does not advance
                            // the numbering of later keys.
                            lids.Add(key, index2++);
                        }
                        else
                        {
                            Logger.Error("Localization LID duplicate : " + key);
                        }
                    }

                    // Text after the last line break is never added, so every key must be followed
                    // by a line break.
                    start = i + 1;
                }
            }

            return lids;
        }

        private static Locale LoadLocale(List<Locale> locales)
        {
            var savedLocaleName = SharedData.Common.LoadString(KeySavedLocale, null);
            if (savedLocaleName == null)
            {
                // With no saved choice, the system language is tried by its enum name, such as
                // English, and English is the fallback.
                var systemLanguage = GetLocaleByName(locales, Application.systemLanguage.ToString());
                return systemLanguage ?? GetLocaleByName(locales, DefaultLocaleName);
            }

            var result = GetLocaleByName(locales, savedLocaleName);
            if (result == null)
            {
                Logger.Error("Can't find saved locale with name '" + savedLocaleName + "'");
                // An unknown saved name also falls back to English.
                return GetLocaleByName(locales, DefaultLocaleName);
            }

            return result;
        }

        private static Locale GetLocaleByName(List<Locale> locales, string localeName)
        {
            // Exact, case-sensitive name match; returns null when no locale matches.
            return locales.Find(locale => locale.Name.Equals(localeName));
        }

        /// <summary>
        /// Source of the three data files; each Create method returns a request that the coroutine
        /// polls until IsFinished.
        /// </summary>
        public interface IDataLoader
        {
            IResourcesRequest<string> CreateLanguagesRequest();
            IResourcesRequest<string> CreateLidsRequest();
            IResourcesRequest<string> CreateLocalizationRequest(string fileName);
            void MarkLanguagesAsBroken(string languagesDataAsString);
        }
    }
}
