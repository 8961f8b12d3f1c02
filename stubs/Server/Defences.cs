// Stand-in for the game's server (not the real product): the arsenal's defence types: each type's
// grade, its running upgrade and the subtype in use, kept from the defence requests and written back
// in the arsenal's room entry.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type and DefenceActionRequest (room 1, type or subtype 2, diamonds 3)
        private const int RequestSelectDefenceSubtype = 91;
        private const int RequestUpgradeDefenceType = 92;
        private const int RequestForceUpgradeDefenceType = 93;
        private const int RequestInstantUpgradeDefenceType = 94;
        private const int DefenceActionRequestField = 702;
        // ArsenalRoomEntry, the extension of RoomEntry
        private const int ArsenalRoomEntryField = 102;
        // The settings' tower (SettingsFile.DefenceTypeId): its one subtype and its last grade, which
        // needs the arsenal's grade 2.
        private const int TowerSubtypeId = 1;
        private const int TowerMaxGrade = 3;

        /// <summary>
        /// The gold that upgrades the tower to the grade, and how long it takes.
        /// </summary>
        public static int TowerUpgradeGold(int grade)
        {
            return 100 * (grade - 1);
        }

        public static int TowerUpgradeTime(int grade)
        {
            return 60 * (grade - 1);
        }

        /// <summary>
        /// SELECT_ACTIVE_DEFENCE_SUBTYPE (the subtype) puts the subtype in use; UPGRADE_DEFENCE_TYPE
        /// takes the next grade's price and starts its upgrade; FORCE_UPGRADE_DEFENCE_TYPE finishes
        /// it and INSTANT_UPGRADE_DEFENCE_TYPE makes the next grade at once, each for the diamonds the
        /// request names. Null for other requests.
        /// </summary>
        private List<WireWriter> AnswerDefences(PlayerLocation state, int type, int number, WireMessage request)
        {
            if (type < RequestSelectDefenceSubtype || type > RequestInstantUpgradeDefenceType)
            {
                return null;
            }
            WireMessage action = request.GetMessage(DefenceActionRequestField);
            RoomState arsenal = state.Rooms.FirstOrDefault(room => room.Id == (int) action.GetInt(1) && room.RoomId == SettingsFile.ArsenalId);
            int id = (int) action.GetInt(2);
            if (arsenal == null || id != (type == RequestSelectDefenceSubtype ? TowerSubtypeId : SettingsFile.DefenceTypeId))
            {
                return Fail(number, "no such arsenal or defence");
            }
            DefenceState tower = state.Tower;
            tower.CompleteUpgrade(Now());
            int next = tower.Grade + 1;
            switch (type)
            {
                case RequestSelectDefenceSubtype:
                    tower.Subtype = id;
                    break;
                case RequestForceUpgradeDefenceType:
                    if (tower.UpgradeStart == null)
                    {
                        return Fail(number, "no defence upgrade to finish");
                    }
                    state.Add(LocationDiamond, -(int) action.GetInt(3));
                    tower.Grade = next;
                    tower.UpgradeStart = null;
                    break;
                default:
                    int gold;
                    state.Resources.TryGetValue(LocationGold, out gold);
                    if (tower.UpgradeStart != null || next > TowerMaxGrade || next == TowerMaxGrade && arsenal.Grade < 2
                            || type == RequestUpgradeDefenceType && gold < TowerUpgradeGold(next))
                    {
                        return Fail(number, "can't upgrade this defence");
                    }
                    if (type == RequestUpgradeDefenceType)
                    {
                        state.Add(LocationGold, -TowerUpgradeGold(next));
                        tower.UpgradeStart = Now();
                    }
                    else
                    {
                        state.Add(LocationDiamond, -(int) action.GetInt(3));
                        tower.Grade = next;
                    }
                    break;
            }
            return new List<WireWriter> { Header(ResponseStatus, number) };
        }

        /// <summary>
        /// ArsenalRoomEntry: defence types 1 (DefenceTypeState: type 1, grade 2, unlocked 3 (the
        /// tower's first grade needs the arsenal's first), upgrade start 4, subtype in use 5).
        /// </summary>
        private static WireWriter ArsenalEntry(PlayerLocation state)
        {
            DefenceState tower = state.Tower;
            tower.CompleteUpgrade(Now());
            WireWriter type = new WireWriter().Int(1, SettingsFile.DefenceTypeId).Int(2, tower.Grade).Bool(3, true);
            if (tower.UpgradeStart != null)
            {
                type.Int(4, tower.UpgradeStart.Value);
            }
            return new WireWriter().Message(1, type.Int(5, tower.Subtype));
        }

        private class DefenceState
        {
            public int Grade = 1;
            public int? UpgradeStart;
            public int Subtype;

            /// <summary>
            /// A running upgrade whose time has passed raises the grade.
            /// </summary>
            public void CompleteUpgrade(int time)
            {
                if (UpgradeStart != null && UpgradeStart.Value + TowerUpgradeTime(Grade + 1) <= time)
                {
                    Grade++;
                    UpgradeStart = null;
                }
            }
        }
    }
}
