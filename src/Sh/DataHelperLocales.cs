/*
 * Holds the list of locale records and answers lookups by id with linear scans. An unknown id is
 * logged and replaced by the default locale. The default is the first record, or
 * Locale.DefaultInstance when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using Locale = Sh.Settings.Locale;

namespace Sh {
    public class DataHelperLocales : IDataHelperElement {
        private readonly IMessagesCollection<Settings.Locale> _locales;

        public DataHelperLocales() {
            _locales = MessagesReaderFactory.CreateForRepeated(Settings.Locale.DefaultInstance, 554u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _locales.SetDataReader(reader);
        }

        public void Clear() {
            _locales.Clear();
        }

        public bool HasLocale(int localeId) {
            return _locales.GetCollection().Any(locale => { return locale.Id == localeId; });
        }

        /// <summary>
        /// Never returns null, because a miss logs an error and returns GetDefault. Callers must
        /// use HasLocale to tell a miss from a real match.
        /// </summary>
        public Settings.Locale GetLocale(int localeId) {
            var locale = _locales.GetCollection().FirstOrDefault(_ => _.Id == localeId);
            if (locale == null) {
                Logger.Error("GetLocale no locale with id " + localeId);
                return GetDefault();
            }
            return locale;
        }

        public Settings.Locale GetDefault() {
            // The first locale in read order acts as the default.
            return _locales.GetCollection().Count > 0 ? _locales.GetCollection()[0] : Settings.Locale.DefaultInstance;
        }

        public IList<Settings.Locale> GetAll() {
            return _locales.GetCollection();
        }
    }
}
