/*
 * Notified of breeding events in a living room: pairs added or removed, kissing begun, and a
 * female unit's pregnancy begun.
 */
using Sh.Units;

namespace Sh.Rooms
{
    public interface ILivingRoomStateHolderListener
    {
        void OnAddBreedersPair(BreedersPair breeders);

        void OnBeginKissing(BreedersPair breeders);

        void OnBeginPregnancy(Unit female);

        void OnRemoveBreedersPair(BreedersPair breeders);
    }
}
