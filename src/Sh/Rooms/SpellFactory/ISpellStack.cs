/*
 * A stack of identical spells: a spell id and a count.
 */
namespace Sh.Rooms.SpellFactory
{
    public interface ISpellStack
    {
        int SpellId { get; }

        int Count { get; }
    }
}
