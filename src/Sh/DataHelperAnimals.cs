/*
 * Holds animal definitions keyed by id from the config stream and resolves an id to its definition
 * once SetDataReader has supplied a reader.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperAnimals : IDataHelperElement
    {
        private readonly IMessagesDictionary<Animal> _animals;

        public DataHelperAnimals()
        {
            _animals = MessagesReaderFactory.CreateForRepeatedWithId<Animal>(Animal.DefaultInstance,
                (uint) Config.CONFIG_ANIMAL);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _animals.SetDataReader(reader);
        }

        public void Clear()
        {
            _animals.Clear();
        }

        public Animal GetById(int animalId)
        {
            Animal result;
            if (!_animals.TryGetValue(animalId, out result))
            {
                Logger.Error("DataHelperAnimals.GetById no animal");
                // An unknown id is logged and falls back to the first stored animal, or to null
                // when no animals are loaded.
                return _animals.GetCount() > 0 ? _animals.GetFirstOrDefault() : null;
            }
            return result;
        }
    }
}
