using System.Collections.Generic;

namespace Sh.Collections.Data
{
    /// <summary>
    /// One card of the collections: its name, its picture and where it can be got.
    /// </summary>
    public class CollectionCard
    {
        private readonly global::Sh.Settings.CollectionCardSettings _data;

        public CollectionCard(global::Sh.Settings.CollectionCardSettings data)
        {
            _data = data;
        }

        public int Id
        {
            get { return _data.Id; }
        }

        public string GetIconName()
        {
            return _data.Icon;
        }

        public string GetLocalizedName()
        {
            return Localization.Get(_data.Name);
        }

        /// <summary>
        /// The ways to get the card named in its settings; they are the same in every set.
        /// </summary>
        public IList<global::Sh.Settings.CollectionCardSettings.Types.Source> GetSources(int collectionSetId)
        {
            return _data.SourcesList;
        }
    }
}
