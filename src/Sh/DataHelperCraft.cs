using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The craft pieces of the settings by id. Unknown ids give null.
    /// </summary>
    public class DataHelperCraft : IDataHelperElement
    {
        private readonly IMessagesDictionary<CraftPiece> _pieces;

        public DataHelperCraft()
        {
            _pieces = MessagesReaderFactory.CreateForRepeatedWithId(CraftPiece.DefaultInstance, 1218u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _pieces.SetDataReader(reader);
        }

        public void Clear()
        {
            _pieces.Clear();
        }

        public CraftPiece GetCraftPiece(int id)
        {
            CraftPiece result;
            return _pieces.TryGetValue(id, out result) ? result : null;
        }

        public bool HasCraftPiece(int id)
        {
            return _pieces.ContainsKey(id);
        }

        public ReadOnlyCollection<CraftPiece> GetAllCraftPieces()
        {
            return _pieces.GetValues();
        }

        public void PreloadCraftPieces(List<int> ids)
        {
            _pieces.PreloadRange(ids);
        }
    }
}
