using System.Linq;
using Sh.Rooms.HelpingComponents;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The one number a room's info and upgrade dialogs compare between grades: what a storage or
    /// the throne room holds, what a production room makes in an hour, how far a training room
    /// trains, otherwise how many units work in it.
    /// </summary>
    public static class RoomCapacity
    {
        public static int Get(Room room)
        {
            switch (room.Type)
            {
                case Room.Types.Type.STORAGE:
                    return room.GetExtension<StorageArticle>(StorageArticle.Ext).Storage.ValuesList.Select(value => value.Value).DefaultIfEmpty(0).Max();
                case Room.Types.Type.THRONE:
                    return room.GetExtension<ThroneRoomArticle>(ThroneRoomArticle.Ext).Capacity.ValuesList.Select(value => value.Value).DefaultIfEmpty(0).Max();
                case Room.Types.Type.PRODUCTION:
                    return room.GetExtension<ProductionArticle>(ProductionArticle.Ext).ProductionPerHour;
                case Room.Types.Type.TRAINING:
                    return TrainUnitInfo.GetRoomTrainCap(room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext));
                default:
                    return room.MaxWorkers;
            }
        }
    }
}
