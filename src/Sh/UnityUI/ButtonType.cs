/*
 * Identifies UI buttons by number, mostly counted in declaration order with a few explicit jumps.
 */
namespace Sh.UnityUI
{
    public enum ButtonType
    {
        Shop,
        CancelRoomPurchase,
        UpgradeRoom,
        ToBattle,

        /// <summary>
        /// Setting this to 5 leaves 4 unnamed, and ForceBuild and RemoveObstacle follow as 6 and 7.
        /// </summary>
        ForceBuildFree = 5,
        ForceBuild,
        RemoveObstacle,

        /// <summary>
        /// Numbering restarts at 10, which leaves 8 and 9 unnamed.
        /// </summary>
        RoomInfo = 10,
        EditLocation,
        VisitGoHome,
        VisitAttack,
        Storage = 15,
        Quests,
        Settings,
        Caravan,
        Achievements,
        Rating,
        AttackLog,
        Chat,
        Arsenal,
        Repair,
        Craft,
        SpellFactory,
        SpellUpgradeFactory,
        CancelGrade,
        Train,
        StopServer,
        UpdateGameAvailable,
        News,
        Clan,
        Offers,
        GlobalHealing,
        Trophy,
        /// <summary>
        /// Setting this to 38 leaves 37 unnamed, and the members after it run from 39 to 55, so
        /// inserting one here shifts every later number.
        /// </summary>
        Gemstone = 38,
        ClanWars,
        ClanWarsActive,
        DecreaseTrainingByWathingAds,
        Captcha,
        CustomizeCastle,
        // Buttons of a selected room (MainStateSelectedRoom).
        Info,
        TrainingInfo,
        RoomLevelUp,
        RoomRepair,
        RoomCancelUpgrade,
        RoomEditLocation,
        ArsenalInfo,
        QuickHospitalHeal,
        SpellFactoryResurrected,
        TrophyShopInfo,
        WorkshopCraft,
        GemstoneGemstoneActionWindow,
    }
}
