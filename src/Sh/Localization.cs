/*
 * Holds the global localization state and resolves string keys (lids) to translated text.
 * Initialization runs through a LocalizationInitializer built on either a builtin or an external
 * data loader. Its completion handler swaps in the lid table, the language list and the current
 * locale, and unloads the previous locale's strings. SetNextLocale records a language choice that
 * the next InitializeExternal applies. Lookups fall back to returning the key itself when the
 * state is not ready or the key is unknown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.LocalizationInitializers;
using Sh.ResourceLoading;
using Sh.Utils.Log;

namespace Sh
{
    public static class Localization
    {
        private static LocalizationInitializer _initializer;
        /// <summary>
        /// Server version of the current locale's file at the last completed load; it stays -1
        /// until one is recorded, which makes InitializeExternal reload.
        /// </summary>
        private static long _lastCurrentLocaleVersion = -1;

        private static Dictionary<string, int> _lids;
        private static List<Locale> _locales;
        private static Locale _currentLocale;

        /// <summary>
        /// Language picked by SetNextLocale; it is passed to the next initializer and cleared once
        /// that initializer completes.
        /// </summary>
        private static Locale _nextLocale;

        public static bool IsInitialized
        {
            get { return _locales != null && _lids != null && _currentLocale != null && _currentLocale.IsDataLoaded; }
        }

        public static Locale CurrentLocale
        {
            get { return _currentLocale; }
        }

        public static ReadOnlyCollection<Locale> Locales
        {
            get { return _locales.AsReadOnly(); }
        }

        public static void InitializeBuiltin(IResourcesManager resourcesManager)
        {
            var loader = new BuiltinLocalizationDataLoader(resourcesManager);
            InitializeWithDataLoader(loader, null, OnBuiltinError);

            // The builtin loader wraps its results in ReadyRequest objects, and Unity runs a
            // started coroutine synchronously up to its first yield. The load is expected to
            // finish in that step, so a _initializer that is still set means it did not.
            if (_initializer != null)
            {
                Logger.Error("Localization.InitializeBuiltin not immediate");
            }
        }

        private static void OnBuiltinError(string error)
        {
            Logger.Error("Localization.OnBuiltinError : " + error);
        }

        public static void InitializeExternal(IResourcesManager resourcesManager, Action onComplete, Action<string> onError,
            Action<float> onProgress)
        {
            // Reloads when a new language is pending, nothing is loaded yet, or the server version
            // of the current locale's file differs from the recorded one; otherwise the current
            // data is kept and onComplete runs at once.
            if (_nextLocale != null ||
                _currentLocale == null ||
                _currentLocale.GetVersion() != _lastCurrentLocaleVersion)
            {
                var loader = new ExternalLocalizationDataLoader(resourcesManager);
                InitializeWithDataLoader(loader, onComplete, onError, onProgress);
            }
            else
            {
                onComplete();
            }
        }

        public static void CancelInitialization()
        {
            if (_initializer != null)
            {
                Logger.Warning("Localization.CancelInitialization");
                _initializer.Cancel();
                _initializer = null;
            }
        }

        private static void InitializeWithDataLoader(LocalizationInitializer.IDataLoader dataLoader, Action onComplete,
            Action<string> onError, Action<float> onProgress = null)
        {
            Logger.Log("Localization.InitializeWithDataLoader : " + dataLoader.GetType());
            // Only one initializer runs at a time; a running one is cancelled before the new one
            // starts.
            if (_initializer != null)
            {
                Logger.Error("Localization.InitializeWithInitializer double initialization");
                CancelInitialization();
            }

            _initializer = new LocalizationInitializer(dataLoader,
                (lids, locales, locale) =>
                {
                    // Internal state is updated before the caller's callback, so onComplete
                    // already sees the new locale.
                    InitializerCompleteHandler(lids, locales, locale);
                    if (onComplete != null)
                    {
                        onComplete.Invoke();
                    }
                },
                error =>
                {
                    InitializerFailHandler(error);
                    if (onError != null)
                    {
                        onError(error);
                    }
                },
                progress =>
                {
                    if (onProgress != null)
                    {
                        onProgress(progress);
                    }
                }, _nextLocale);

            _initializer.Start();
        }

        private static void InitializerFailHandler(string error)
        {
            Logger.Warning("Localization.InitializerFailHandler: " + error);
            _initializer = null;
        }

        private static void InitializerCompleteHandler(Dictionary<string, int> lids, List<Locale> locales,
            Locale newLocale)
        {
            Logger.Log("Localization.InitializerCompleteHandler");
            _initializer = null;
            _locales = locales;
            _lids = lids;

            // The replaced locale's strings are released; the new locale instance comes from the
            // freshly loaded language list.
            if (_currentLocale != null)
            {
                _currentLocale.UnloadData();
            }

            _currentLocale = newLocale;
            // If resource versions are not loaded, the old version number is kept, so the next
            // InitializeExternal reloads whenever that number differs from the server's.
            if (Main.Instance.ResourcesVersions.IsLoaded())
            {
                _lastCurrentLocaleVersion = newLocale.GetVersion();
            }

            _nextLocale = null;
        }

        public static string Get(string lid, params object[] args)
        {
            if (lid == null)
            {
                Logger.Error("lid == null");
                return string.Empty;
            }

            if (!IsInitialized)
            {
                Logger.Error("Localization is not initialized!");
                // An uninitialized state and an unknown key both return the key itself; only a
                // null key gives an empty string.
                return lid;
            }

            int id;
            bool found = _lids.TryGetValue(lid, out id);
            if (found)
            {
                return _currentLocale.TryGet(id, args);
            }

            Logger.Warning("Can't find localization for id '" + lid + "'");

            return lid;
        }

        public static string SilentGet(string lid, params object[] args)
        {
            if (lid == null)
            {
                // Same lookup as Get, but a null or unknown key is not logged.
                return string.Empty;
            }

            if (!IsInitialized)
            {
                Logger.Error("Localization is not initialized!");
                return lid;
            }

            int id;
            bool found = _lids.TryGetValue(lid, out id);
            if (found)
            {
                return _currentLocale.TryGet(id, args);
            }

            return lid;
        }

        public static string GetDurationDependent(string defaultLid, int duration)
        {
            if (!IsInitialized)
            {
                Logger.Error("Localization is not initialized!");
                return defaultLid;
            }
            // Duration-specific keys append the number: defaultLid "days" with duration 2 looks up
            // "days.2".
            var lid = $"{defaultLid}.{duration}";

            int id;
            bool found = _lids.TryGetValue(lid, out id);
            if (found)
            {
                return _currentLocale.TryGet(id);
            }

            Logger.Error("Can't find localization for id '" + lid + "'");
            // Falls back to the general text, with the duration substituted for $1.
            return Get(defaultLid, duration);
        }

        public static bool HasLocalization(string lid)
        {
            return _lids.ContainsKey(lid);
        }

        public static void SetNextLocale(Locale selectedLocale)
        {
            _nextLocale = selectedLocale;
        }
    }
}
