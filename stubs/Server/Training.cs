// Stand-in for the game's server (not the real product): where the location's units work, their
// training in the training room (its cycles and the stat they raise) and a wounded unit's healing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type and the requests' extension fields
        private const int RequestTrainingComplete = 30;
        private const int TrainingCompleteRequestField = 221;
        private const int MoveUnitToRoomRequestField = 723;
        private const int MoveUnitToBaseRequestField = 724;
        private const int RequestBuySettlerStar = 154;
        private const int BuySettlerStarRequestField = 722;
        // BaseResponse.Types.Type UPDATE_TRAIN and its TrainResultResponse
        private const int ResponseUpdateTrain = 250;
        private const int TrainResultResponseField = 203;
        // Sh.Settings.UnitStat: the training room's stat and health
        public const int FighterStat = 1;
        public const int HealthStat = 5;

        /// <summary>
        /// MOVE_UNIT_TO_ROOM (unit 1, room 2, time 3) puts the unit to work there from then, and
        /// MOVE_UNIT_TO_BASE (unit 1) takes it off work; TRAINING_COMPLETE (unit 1, stat 2, value 3,
        /// diamonds that forced it 4) gives the stat its value; BUY_SETTLER_STAR (unit 1, potential 2)
        /// raises the unit's potential to the next for its diamonds. A unit in the training room then
        /// starts its next cycle, told with UPDATE_TRAIN (unit 1, start 2, duration 3). Null for
        /// other requests.
        /// </summary>
        private List<WireWriter> AnswerUnits(PlayerLocation state, int type, int number, WireMessage request)
        {
            int time = Now();
            UnitState unit;
            switch (type)
            {
                case RequestMoveUnitToRoom:
                    WireMessage move = request.GetMessage(MoveUnitToRoomRequestField);
                    unit = state.Units.FirstOrDefault(item => item.Id == (int) move.GetInt(1));
                    RoomState room = state.Rooms.FirstOrDefault(item => item.Id == (int) move.GetInt(2));
                    if (unit == null || room == null)
                    {
                        return Fail(number, "no such unit or room");
                    }
                    time = (int) move.GetInt(3, time);
                    MoveUnit(state, unit, room.Id, time);
                    break;
                case RequestMoveUnitToBase:
                    unit = state.Units.FirstOrDefault(item => item.Id == (int) request.GetMessage(MoveUnitToBaseRequestField).GetInt(1));
                    if (unit == null)
                    {
                        return Fail(number, "no such unit");
                    }
                    MoveUnit(state, unit, 0, time);
                    break;
                case RequestTrainingComplete:
                    WireMessage complete = request.GetMessage(TrainingCompleteRequestField);
                    unit = state.Units.FirstOrDefault(item => item.Id == (int) complete.GetInt(1));
                    if (unit == null)
                    {
                        return Fail(number, "no such unit");
                    }
                    unit.Stats[(int) complete.GetInt(2)] = (int) complete.GetInt(3);
                    state.Add(LocationDiamond, -(int) complete.GetInt(4));
                    break;
                case RequestBuySettlerStar:
                    WireMessage star = request.GetMessage(BuySettlerStarRequestField);
                    unit = state.Units.FirstOrDefault(item => item.Id == (int) star.GetInt(1));
                    if (unit == null || (int) star.GetInt(2) != unit.Potential + 1)
                    {
                        return Fail(number, "no such unit or potential");
                    }
                    // The settings' potentials cost 10 diamonds more each (0, 10, 20).
                    unit.Potential = (int) star.GetInt(2);
                    state.Add(LocationDiamond, -(unit.Potential - 1) * 10);
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                default:
                    return null;
            }

            List<WireWriter> answer = new List<WireWriter> { Header(ResponseStatus, number) };
            unit.TrainStart = null;
            RoomState training = state.Rooms.FirstOrDefault(item => item.Id == unit.RoomId && item.RoomId == SettingsFile.TrainingRoomId);
            int stat;
            unit.Stats.TryGetValue(FighterStat, out stat);
            if (training != null && training.Build == null && SettingsFile.TrainDuration(training.Grade, stat) > 0)
            {
                unit.TrainStart = time;
                unit.TrainDuration = SettingsFile.TrainDuration(training.Grade, stat);
                answer.Add(Header(ResponseUpdateTrain, 0).Message(TrainResultResponseField, new WireWriter()
                        .Int(1, unit.Id).Int(2, time).Int(3, unit.TrainDuration)));
            }
            return answer;
        }

        /// <summary>
        /// The unit heals at its old room's rate up to the move; its heal time starts anew when it
        /// leaves or enters the hospital.
        /// </summary>
        private static void MoveUnit(PlayerLocation state, UnitState unit, int roomId, int time)
        {
            Heal(state, unit, time);
            if (IsHospital(state, unit.RoomId) || IsHospital(state, roomId))
            {
                unit.HealTime = time;
            }
            unit.RoomId = roomId;
        }

        private static bool IsHospital(PlayerLocation state, int roomId)
        {
            return state.Rooms.Any(room => room.Id == roomId && room.RoomId == SettingsFile.HospitalId);
        }

        /// <summary>
        /// A wounded unit gets its room's health (the hospital's, else the castle's) for each whole
        /// interval since its heal time, up to its full health.
        /// </summary>
        private static void Heal(PlayerLocation state, UnitState unit, int time)
        {
            int full;
            if (unit.Health == null || !unit.Stats.TryGetValue(HealthStat, out full))
            {
                return;
            }
            RoomState hospital = state.Rooms.FirstOrDefault(room => room.Id == unit.RoomId && room.RoomId == SettingsFile.HospitalId && room.Build != BuildConstruct);
            int value = hospital != null
                    ? SettingsFile.HospitalHeal(hospital.Grade)
                    : SettingsFile.CastleHeal(state.Rooms.First(room => room.RoomId == SettingsFile.ThroneRoomId).Grade);
            int intervals = Math.Max(0, time - unit.HealTime) / SettingsFile.HealInterval;
            unit.Health = Math.Min(full, unit.Health.Value + intervals * value);
            unit.HealTime += intervals * SettingsFile.HealInterval;
        }
    }
}
