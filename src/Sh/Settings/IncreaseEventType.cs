/*
 * Game events that count as an increase: birth, growing up, training, construction, upgrade and
 * obstacle removal come first, followed by battle wins for each battle mode.
 */
namespace Sh.Settings
{
    public enum IncreaseEventType
    {
        BABY_BIRTH = 1,
        CHILD_GROWING_UP = 2,
        TRAINING_COMPLETE = 3,
        ROOM_CONSTRUCT_COMPLETE = 4,
        ROOM_UPGRADE_COMPLETE = 5,
        OBSTACLE_REMOVING = 6,

        PVE_BATTLE_WIN = 7,

        INVASION_BATTLE_WIN = 8,

        PORTAL_BATTLE_WIN = 9,

        PVP_BATTLE_WIN = 10,

        TOURNEY_BATTLE_WIN = 11,

        CRUSADE_BATTLE_WIN = 12,
    }
}
