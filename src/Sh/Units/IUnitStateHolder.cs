using Sh.ServerInteraction;

namespace Sh.Units
{
    /// <summary>
    /// A unit component that takes its state from the unit's server entry.
    /// </summary>
    public interface IUnitStateHolder
    {
        void Load(UnitEntry entry);
    }
}
