namespace Sh
{
    /// <summary>
    /// The collection sets of the settings package.
    /// </summary>
    public class DataHelperCollections : IDataHelperElement
    {
        private readonly IMessagesDictionary<Settings.CollectionSet> _sets;

        public DataHelperCollections()
        {
            _sets = MessagesReaderFactory.CreateForRepeatedWithId(Settings.CollectionSet.DefaultInstance, 1178u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _sets.SetDataReader(reader);
        }

        public void Clear()
        {
            _sets.Clear();
        }
    }
}
