using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The gemstones of the settings by id. Unknown ids give null.
    /// </summary>
    public class DataHelperGemstones : IDataHelperElement
    {
        private readonly IMessagesDictionary<Settings.Gemstone> _gemstones;

        public DataHelperGemstones()
        {
            _gemstones = MessagesReaderFactory.CreateForRepeatedWithId(Settings.Gemstone.DefaultInstance, 1210u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _gemstones.SetDataReader(reader);
        }

        public void Clear()
        {
            _gemstones.Clear();
        }

        public Settings.Gemstone GetGemstone(int id)
        {
            Settings.Gemstone result;
            return _gemstones.TryGetValue(id, out result) ? result : null;
        }

        public bool HasGemstone(int id)
        {
            return _gemstones.ContainsKey(id);
        }

        public ReadOnlyCollection<Settings.Gemstone> GetAllGemstones()
        {
            return _gemstones.GetValues();
        }
    }
}
