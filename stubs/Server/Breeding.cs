// Stand-in for the game's server (not the real product): breeding in the living room: the
// pregnancy a pair reports, the child it gives and the child's growing up.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type and the requests' extension fields
        private const int RequestPregnancyStatus = 12;
        private const int RequestGrowUpChild = 33;
        private const int PregnancyStatusRequestField = 170;
        private const int GrowUpChildRequestField = 223;
        // BaseResponse.Types.Type and the responses' extension fields
        private const int ResponseNeedGiveBirth = 254;
        private const int ResponseNewBorn = 255;
        private const int NewBornResponseField = 201;
        private const int PregnancyStatusResponseField = 202;
        // A pregnancy of the stand-in lasts no time (the child comes with its answer); a childhood
        // lasts a minute.
        public const int ChildhoodTime = 60;

        /// <summary>
        /// How long a mother rests after a birth before she can breed again, by the throne's level.
        /// </summary>
        public static int BreedingCooldown(int throneLevel)
        {
            return 3600 / throneLevel;
        }

        /// <summary>
        /// PREGNANCY_STATUS (mother 1, father 2): the mother's pregnancy (WOMAN_NEED_GIVE_BIRTH) and
        /// her child (WOMAN_NEW_BORN), pushed to the default handlers, and the mother's cooldown from
        /// the birth (refused while it lasts); GROW_UP_CHILD (unit 1): the child is grown. Null for
        /// other requests.
        /// </summary>
        private List<WireWriter> AnswerBreeding(PlayerLocation state, int type, int number, WireMessage request)
        {
            if (type == RequestGrowUpChild)
            {
                int unitId = (int) request.GetMessage(GrowUpChildRequestField).GetInt(1);
                UnitState child = state.Units.FirstOrDefault(unit => unit.Id == unitId && unit.ChildStart != null);
                if (child == null)
                {
                    return Fail(number, "no such child");
                }
                child.ChildStart = null;
                return new List<WireWriter> { Header(ResponseStatus, number) };
            }
            if (type != RequestPregnancyStatus)
            {
                return null;
            }

            WireMessage pair = request.GetMessage(PregnancyStatusRequestField);
            UnitState mother = state.Units.FirstOrDefault(unit => unit.Id == (int) pair.GetInt(1) && unit.Sex == 2);
            UnitState father = state.Units.FirstOrDefault(unit => unit.Id == (int) pair.GetInt(2) && unit.Sex == 1);
            if (mother == null || father == null || mother.ChildStart != null || father.ChildStart != null)
            {
                return Fail(number, "no such pair");
            }
            if (mother.CooldownStart + mother.CooldownDuration > Now())
            {
                return Fail(number, "the mother rests after her last birth");
            }
            mother.CooldownStart = Now();
            mother.CooldownDuration = BreedingCooldown(state.Rooms.First(room => room.RoomId == SettingsFile.ThroneRoomId).Grade);

            int id = state.Units.Max(unit => unit.Id) + 1;
            UnitState born = new UnitState { Id = id, Sex = 1 + id % 2, Name = "Kid " + id, ChildStart = Now() };
            state.Units.Add(born);
            // PregnancyState: start 1, sex 3, duration 5.
            WireWriter pregnancy = new WireWriter().Int(1, Now()).Int(3, born.Sex).Int(5, 0);
            return new List<WireWriter>
            {
                Header(ResponseStatus, number),
                Header(ResponseNeedGiveBirth, 0).Message(PregnancyStatusResponseField, new WireWriter().Int(1, mother.Id).Message(2, pregnancy)),
                Header(ResponseNewBorn, 0).Message(NewBornResponseField, new WireWriter().Int(1, mother.Id).Message(2, born.ToEntry()))
            };
        }
    }
}
