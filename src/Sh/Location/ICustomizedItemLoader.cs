/*
 * Loads a customization item by id and reports completion through a callback and the Loaded flag.
 */
using Sh.Settings;

namespace Sh.Location
{
    public interface ICustomizedItemLoader
    {
        bool Loaded { get; }

        void Load(int itemId, System.Action onLoaded);
    }
}
