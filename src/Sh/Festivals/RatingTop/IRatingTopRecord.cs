/*
 * A row of a festival rating top. It is filled from a serialized TopEntry plus its place, and it
 * can be compared with other rows for sorting.
 */
using System;
using Sh.ServerInteraction;

namespace Sh.Festivals.RatingTop
{
    public interface IRatingTopRecord : IComparable<IRatingTopRecord>
    {
        int Place { get; }

        void InitFromSerialized(TopEntry topEntry, int place);

        int CharacterId { get; }

        int Score { get; }
    }
}
