/*
 * Predicate that decides whether something applies to a given room entry.
 */
using Sh.ServerInteraction;

namespace Sh.Rooms
{
    public delegate bool CanBeAppliedToEntry(RoomEntry roomEntry);
}
