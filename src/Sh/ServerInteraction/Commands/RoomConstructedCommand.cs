/*
 * Gives the rewards of a constructed room and plays their effects on that room.
 */
using Sh.Rooms;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The rewards of a finished construction are given and played from the room.
    /// </summary>
    public static class RoomConstructedCommand
    {
        public static void Process(BaseResponse response)
        {
            RoomConstructedResponse constructed = response.GetExtension(RoomConstructedResponse.Cmd);
            // Nothing is given when there is no location or the response carries no rewards.
            if (!Game.LocationExists() || constructed.RewardsNullOrEmpty)
            {
                return;
            }

            RewardsManager.GiveWithoutCheck(constructed.RewardsList);
            RoomBase room = Game.Instance.Location.Rooms.GetRoomById(constructed.RoomId);
            // The rewards are given even when the room is not found; only the effect is skipped.
            if (room != null)
            {
                RewardsManager.PlayEffects(room.gameObject, constructed.RewardsList);
            }
        }
    }
}
