namespace Sh.UI {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.UnityUI.Dialogs;
    using Scripts.UnityUI.Dialogs;
    using Scripts.UnityUI.Dialogs.AdminMessages;
    using Scripts.UnityUI.Dialogs.Clans;
    using Scripts.UnityUI.Dialogs.RateMe;
    using Scripts.UnityUI.LocationObjectsElements;
    using Sh.Battle.View;
    using Sh.ClientCore.Scripts.UnityUI.Dialogs.Chests;
    using Sh.ClientCore.Scripts.UnityUI.Dialogs.Clans.Roles;
    using Sh.ClientCore.Scripts.UnityUI.Dialogs.TravelInfo;
    using Sh.Defence;
    using Sh.Lottery;
    using Sh.Rooms;
    using Sh.ServerInteraction;
    using Sh.UI.Helpers;
    using Sh.UI.Windows;
    using Sh.UnityUI;
    using Sh.UnityUI.BattleStatistic;
    using Sh.UnityUI.Craft;
    using Sh.UnityUI.Defence;
    using Sh.UnityUI.Dialogs;
    using Sh.UnityUI.Dialogs.Achievements;
    using Sh.UnityUI.Dialogs.Barracks;
    using Sh.UnityUI.Dialogs.Chests;
    using Sh.UnityUI.Dialogs.Clans;
    using Sh.UnityUI.Dialogs.ClanWars;
    using Sh.UnityUI.Dialogs.ClanWars.ClanRewards;
    using Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory;
    using Sh.UnityUI.Dialogs.ClanWars.ClanWarResult;
    using Sh.UnityUI.Dialogs.ClanWars.Components;
    using Sh.UnityUI.Dialogs.ClanWars.ResourcePanel;
    using Sh.UnityUI.Dialogs.Collections;
    using Sh.UnityUI.Dialogs.Collections.ChestBottomContents;
    using Sh.UnityUI.Dialogs.Collections.NewCardsNotification;
    using Sh.UnityUI.Dialogs.CommanderPath;
    using Sh.UnityUI.Dialogs.Components;
    using Sh.UnityUI.Dialogs.Crusade.CreateSquad;
    using Sh.UnityUI.Dialogs.FlexibleDialog;
    using Sh.UnityUI.Dialogs.Gemstones;
    using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
    using Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone;
    using Sh.UnityUI.Dialogs.Gemstones.Tooltip;
    using Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment;
    using Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones;
    using Sh.UnityUI.Dialogs.Inventory;
    using Sh.UnityUI.Dialogs.Invasions;
    using Sh.UnityUI.Dialogs.Offer;
    using Sh.UnityUI.Dialogs.Premium;
    using Sh.UnityUI.Dialogs.PveActionProgress;
    using Sh.UnityUI.Dialogs.Refunds;
    using Sh.UnityUI.Dialogs.ShareToChat;
    using Sh.UnityUI.Dialogs.SpellFactories;
    using Sh.UnityUI.Dialogs.Tourney;
    using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;
    using Sh.UnityUI.Dialogs.Tourney.NotificationPanel;
    using Sh.UnityUI.Dialogs.Trophy;
    using Sh.UnityUI.Dialogs.UnitInfo;
    using Sh.UnityUI.LocationObjectsElements;
    using Sh.UnityUI.Maintenance;
    using Sh.UnityUI.Offer;
    using Sh.UnityUI.Portal;
    using Sh.UnityUI.ProgressBars;
    using Sh.UnityUI.Screens;
    using Sh.UnityUI.Screens.BattleMap.FestivalGlobalProgress;
    using Sh.UnityUI.Screens.Components;
    using Sh.UnityUI.Tooltips;
    using Sh.UnityUI.Tutorial;
    using Sh.Utils.Log;

    public class GuiFactoryPathToResources {
        public const string Throbber = "Prefabs/Gui/Throbber";

        private readonly Dictionary<Type, string> _uiTypeToResourcesPath = new Dictionary<Type, string> {
            //SCREENS
            { typeof(BattleScreen), "Prefabs/Gui/Screens/BattleScreen" },
            { typeof(BattleEndScreen), "Prefabs/Gui/Screens/BattleEndScreen" },
            { typeof(LoadingScreen), "Prefabs/Gui/Screens/LoadingScreen" },
            { typeof(BattleMapScreen), "Prefabs/Gui/Screens/BattleMapScreen" },
            { typeof(TutorialViewController), "Prefabs/Gui/Tutorial/TutorialViewController" },
            { typeof(DebugSettingsDialog), "Prefabs/Gui/Dialogs/DebugSettingsDialog" },
            { typeof(SelectServerDialog), "Prefabs/Gui/Dialogs/SelectServerDialog" },
            { typeof(CustomFightDialog), "Prefabs/Gui/CustomFightDialog" },
            { typeof(SettingsDialogStandalone), "Prefabs/Gui/Dialogs/Settings/SettingsDialogStandalone" },
            { typeof(MainScreen), "Prefabs/Gui/Screens/MainScreen" },
            { typeof(LocationEditorScreen), "Prefabs/Gui/Screens/LocationEditorScreen" },
            { typeof(ScoutScreen), "Prefabs/Gui/Screens/ScoutScreen" },
            { typeof(VisitScreen), "Prefabs/Gui/Screens/VisitScreen" },
            { typeof(ClanWarMapScreen), "Prefabs/Gui/Screens/ClanWarMapScreen" },

            //DIALOGS
            { typeof(StorageInfoDialog), "Prefabs/Gui/Dialogs/Rooms/StorageInfoDialog" },
            { typeof(StorageUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/StorageRoomUpgradeDialog" },
            { typeof(LivingRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/LivingRoomInfoDialog" },
            { typeof(LivingRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/LivingRoomUpgradeDialog" },
            { typeof(ProductionRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/ProductionRoomInfoDialog" },
            { typeof(ProductionRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/ProductionRoomUpgradeDialog" },
            { typeof(TrainingRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/TrainingRoomInfoDialog" },
            { typeof(TrainingRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/TrainingRoomUpgradeDialog" },
            { typeof(BarracksInfoDialog), "Prefabs/Gui/Dialogs/Rooms/BarracksInfoDialog" },
            { typeof(ProgressUpgradeRoomDialog), "Prefabs/Gui/Dialogs/Rooms/BarracksUpgradeDialog" },
            { typeof(ThroneRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/ThroneRoomInfoDialog" },
            { typeof(ThroneRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/ThroneRoomUpgradeDialog" },
            { typeof(ArsenalInfoDialog), "Prefabs/Gui/Dialogs/Rooms/ArsenalInfoDialog" },
            { typeof(ArsenalUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/ArsenalUpgradeDialog" },
            { typeof(WorkshopRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/WorkshopRoomInfoDialog" },
            { typeof(WorkshopRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/WorkshopRoomUpgradeDialog" },
            { typeof(SpellUpgradeRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/SpellUpgradeRoomInfoDialog" },
            { typeof(SpellUpgradeRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/SpellUpgradeRoomUpgradeDialog" },
            { typeof(HospitalRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/HospitalRoomInfoDialog" },
            { typeof(HospitalRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/HospitalRoomUpgradeDialog" },
            { typeof(GlobalHospitalDialog), "Prefabs/Gui/Dialogs/GlobalHospitalDialog" },
            { typeof(ClanHallInfoDialog), "Prefabs/Gui/Dialogs/Rooms/ClanHallInfoDialog" },
            { typeof(ClanHallUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/ClanHallUpgradeDialog" },
            { typeof(GemstonesRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/GemstonesRoomInfoDialog" },

            { typeof(UnitPotentialDialog), "Prefabs/Gui/Dialogs/UnitPotentialDialog" },
            { typeof(AccountsDialogConfirmLink), "Prefabs/Gui/Dialogs/Accounts/AccountsDialogConfirmLink" },
            { typeof(AccountsDialogSelect), "Prefabs/Gui/Dialogs/Accounts/AccountsDialogSelect" },
            { typeof(AccountsDialogConfirm), "Prefabs/Gui/Dialogs/Accounts/AccountsDialogConfirm" },
            { typeof(AccountsDialogConfirmWithWarning), "Prefabs/Gui/Dialogs/Accounts/AccountsDialogConfirmWithWarning" },
            { typeof(AccountsDialogLinkage), "Prefabs/Gui/Dialogs/Accounts/AccountsDialogLinkage" },
            { typeof(SelectLanguageDialog), "Prefabs/Gui/Dialogs/Settings/SelectLanguageDialog" },
            { typeof(SettingsDialog), "Prefabs/Gui/Dialogs/Settings/SettingsDialog" },
            { typeof(SettingsDialogTutorial), "Prefabs/Gui/Dialogs/Settings/SettingsDialogTutorial" },
            { typeof(SelectApplicationIconDialog), "Prefabs/Gui/Dialogs/Settings/SelectApplicationIconDialog" },
            { typeof(NotificationsSettingsDialog), "Prefabs/Gui/Dialogs/Settings/NotificationsSettingsDialog" },
            { typeof(RequestNotificationsDialog), "Prefabs/Gui/Dialogs/Settings/RequestNotificationsDialog" },
            { typeof(GooglePlayLogoutDialog), "Prefabs/Gui/Dialogs/Settings/GooglePlayLogoutDialog" },
            { typeof(CrusadeDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeDialog" },
            { typeof(CrusadeManagementDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeManagementDialog" },
            { typeof(CreateCrusadeSquadDialog), "Prefabs/Gui/Dialogs/Crusade/CreateSquad/CreateCrusadeSquadDialog" },
            { typeof(CrusadeShopDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeShopDialog" },
            { typeof(CrusadeMercenaryInfoDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeMercenaryInfoDialog" },
            { typeof(CrusadeChestContentInfoDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeChestContentInfoDialog" },
            { typeof(CrusadeWinDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeWinDialog" },
            { typeof(DragMultipleSpellsDialog), "Prefabs/Gui/Dialogs/Crusade/CreateSquad/DragMultipleSpellsDialog" },

            { typeof(SimpleDialog), "Prefabs/Gui/Dialogs/SimpleDialog" },
            { typeof(ItemsInfoDialog), "Prefabs/Gui/Dialogs/Equipments/ItemsInfoDialog" },
            { typeof(OpenChestDialog), "Prefabs/Gui/Dialogs/OpenChestDialog" },
            { typeof(UnitInfoDialog), "Prefabs/Gui/Dialogs/UnitInfoDialog" },
            { typeof(ChildInfoDialog), "Prefabs/Gui/Dialogs/ChildInfoDialog" },
            { typeof(ShopDialog), "Prefabs/Gui/Dialogs/Shop/ShopDialog" },
            { typeof(StorageDialog), "Prefabs/Gui/Dialogs/StorageDialog" },
            { typeof(TravelInfoDialog), "Prefabs/Gui/Dialogs/TravelInfoDialog" },
            { typeof(QuestDialog), "Prefabs/Gui/Dialogs/Quest/QuestDialog" },
            { typeof(BuyForResourceDialog), "Prefabs/Gui/Dialogs/BuyForResourceDialog" },
            { typeof(ChildBornDialog), "Prefabs/Gui/Dialogs/ChildBornDialog" },
            { typeof(LevelUpDialog), "Prefabs/Gui/Dialogs/LevelUpDialog" },
            { typeof(AchievementDialog), "Prefabs/Gui/Dialogs/AchievementDialog" },
            { typeof(EnterCharacterNameDialog), "Prefabs/Gui/Dialogs/EnterCharacterNameDialog" },
            { typeof(RatingAndFriendsDialog), "Prefabs/Gui/Dialogs/Rating/RatingAndFriendsDialog" },
            { typeof(FriendsGiftsDialog), "Prefabs/Gui/Dialogs/Rating/FriendsGiftsDialog" },
            { typeof(AttackLogDialog), "Prefabs/Gui/Dialogs/AttackLogDialog" },
            { typeof(ShareToChatDialog), "Prefabs/Gui/Dialogs/ShareToChatDialog" },
            { typeof(ArsenalDialog), "Prefabs/Gui/Dialogs/Defence/ArsenalDialog" },
            { typeof(PveActivityProgressDialog), "Prefabs/Gui/Dialogs/PveActivityProgressDialog" },
            { typeof(InvasionRewardDialog), "Prefabs/Gui/Dialogs/InvasionRewardDialog" },
            { typeof(CraftDialog), "Prefabs/Gui/Dialogs/Craft/CraftDialog" },
            { typeof(SelectCraftGroupDialog), "Prefabs/Gui/Dialogs/Craft/SelectCraftGroupDialog" },
            { typeof(CraftPieceInfoDialog), "Prefabs/Gui/Dialogs/CraftPieceInfoDialog" },
            { typeof(TourneyTicketInfoDialog), "Prefabs/Gui/Dialogs/Tourney/TourneyTicketInfoDialog" },
            { typeof(DisenchantItemDialog), "Prefabs/Gui/Dialogs/Craft/DisenchantItemDialog" },
            { typeof(SpellFactoryDialog), "Prefabs/Gui/Dialogs/SpellFactories/SpellFactoryDialog" },
            { typeof(SpellFactoryRoomInfoDialog), "Prefabs/Gui/Dialogs/Rooms/SpellFactoryRoomInfoDialog" },
            { typeof(SpellFactoryRoomUpgradeDialog), "Prefabs/Gui/Dialogs/Rooms/SpellFactoryRoomUpgradeDialog" },
            { typeof(SpellUpgradeFactoryDialog), "Prefabs/Gui/Dialogs/SpellFactories/SpellUpgradeFactoryDialog" },
            { typeof(OfferMoveAccountDialog), "Prefabs/Gui/Dialogs/OfferMoveAccountDialog" },
            { typeof(AddSpellsToSlotDialog), "Prefabs/Gui/Dialogs/AddSpellsToSlotDialog" },
            { typeof(CancelRoomConstructionDialog), "Prefabs/Gui/Dialogs/CancelRoomConstructionDialog" },
            { typeof(PveMobDescription), "Prefabs/Gui/Dialogs/PveMobDescription" },
            { typeof(NewDefencesDialog), "Prefabs/Gui/Dialogs/NewDefences/NewDefencesDialog" },
            { typeof(PvpFailDialog), "Prefabs/Gui/Dialogs/PvpFailDialog" },
            { typeof(BuyWorkerDialog), "Prefabs/Gui/Dialogs/BuyWorkerDialog" },
            { typeof(MaintenanceDialog), "Prefabs/Gui/Dialogs/Maintenance/MaintenanceDialog" },
            { typeof(ChestContentInfoDialog), "Prefabs/Gui/Dialogs/ChestContentInfoDialog" },
            { typeof(RelativeResourceContentInfoDialog), "Prefabs/Gui/Dialogs/RelativeResourceContentInfoDialog" },
            { typeof(PremiumShopDialog), "Prefabs/Gui/Premium/PremiumShopDialog" },
            { typeof(PremiumRewardDialog), "Prefabs/Gui/Premium/PremiumRewardDialog" },
            { typeof(RateMeDialog), "Prefabs/Gui/Dialogs/RateMeDialog" },
            { typeof(ServerPlannedStopDialog), "Prefabs/Gui/Dialogs/ServerPlannedStopDialog" },
            { typeof(UpdateGameDialog), "Prefabs/Gui/Dialogs/UpdateGameDialog" },
            { typeof(NewsDialog), "Prefabs/Gui/Dialogs/News/NewsDialog" },
            { typeof(ClanDialog), "Prefabs/Gui/Dialogs/Clans/ClanDialog" },
            { typeof(SelectClanRegionDialog), "Prefabs/Gui/Dialogs/Clans/SelectClanRegionDialog" },
            { typeof(PortalDialog), "Prefabs/Gui/Dialogs/Portal/PortalDialog" },
            { typeof(PortalLevelWinsDialog), "Prefabs/Gui/Dialogs/Portal/PortalLevelWinsDialog" },
            { typeof(RandomEquipmentInfoDialog), "Prefabs/Gui/Dialogs/RandomEquipmentInfoDialog" },
            { typeof(RandomResourcesInfoDialog), "Prefabs/Gui/Dialogs/RandomResourcesInfoDialog" },
            { typeof(RandomUnitInfoDialog), "Prefabs/Gui/Dialogs/RandomUnitInfoDialog" },
            { typeof(NewUnitInfoDialog), "Prefabs/Gui/Dialogs/NewUnitInfoDialog" },
            { typeof(SoulModifierInfoDialog), "Prefabs/Gui/Dialogs/SoulModifierInfoDialog" },
            { typeof(PortalNotEnoughResourcesDialog), "Prefabs/Gui/Dialogs/Portal/Shop/PortalNotEnoughResourcesDialog" },
            { typeof(RequestResourcesDonateDialog), "Prefabs/Gui/Dialogs/Clans/RequestResourcesDonateDialog" },
            { typeof(AttackWarningDialog), "Prefabs/Gui/Dialogs/AttackWarningDialog" },
            { typeof(OfferDialog), "Prefabs/Gui/Dialogs/Offer/OfferDialog" },
            { typeof(AnimalPurchaseInfoDialog), "Prefabs/Gui/Dialogs/Animals/AnimalPurchaseInfoDialog" },
            { typeof(AnimalInfoDialog), "Prefabs/Gui/Dialogs/Animals/AnimalInfoDialog" },
            { typeof(AutoClickerPurchaseInfoDialog), "Prefabs/Gui/Dialogs/AutoClicker/AutoClickerPurchaseInfoDialog" },
            { typeof(AutoClickerPortalPurchaseInfoDialog), "Prefabs/Gui/Dialogs/AutoClicker/AutoClickerPortalPurchaseInfoDialog" },
            { typeof(ProfileDialog), "Prefabs/Gui/Dialogs/Profile/ProfileDialog" },
            { typeof(TrophyInfoDialog), "Prefabs/Gui/Dialogs/Trophy/TrophyInfoDialog" },
            { typeof(TrophiesDialog), "Prefabs/Gui/Dialogs/Trophy/TrophiesDialog" },
            { typeof(OpenTrophyDialog), "Prefabs/Gui/Dialogs/Trophy/OpenTrophyDialog" },
            { typeof(TourneyDialog), "Prefabs/Gui/Dialogs/Tourney/TourneyDialog" },
            { typeof(TourneyActiveOrFinishedDialog), "Prefabs/Gui/Dialogs/Tourney/ActiveOrFinished/TourneyActiveOrFinishedDialog" },
            { typeof(TourneyNotEnoughResourcesDialog), "Prefabs/Gui/Dialogs/Tourney/TourneyNotEnoughResourcesDialog" },
            { typeof(CreateTourneySquadDialog), "Prefabs/Gui/Dialogs/Tourney/CreateTourneySquadDialog" },
            { typeof(BuyTourneyTicketsDialog), "Prefabs/Gui/Dialogs/Tourney/BuyTourneyTicketsDialog" },
            { typeof(TourneyBattleInfoDialog), "Prefabs/Gui/Dialogs/Tourney/TourneyBattleInfoDialog" },
            { typeof(GoogleCouponDialog), "Prefabs/Gui/Dialogs/Shop/GoogleCouponDialog" },
            { typeof(FlexibleContentDialog), "Prefabs/Gui/Dialogs/FlexibleContentDialog/FlexibleContentDialog" },
            { typeof(BattleStatisticDialog), "Prefabs/Gui/Dialogs/BattleStatistic/BattleStatisticDialog" },
            { typeof(CreateClanWarSquadDialog), "Prefabs/Gui/Dialogs/ClanWars/CreateClanWarSquadDialog" },
            { typeof(ClanWarPointDialog), "Prefabs/Gui/Dialogs/ClanWars/ClanWarPointDialog" },
            { typeof(ClanWarDialog), "Prefabs/Gui/Dialogs/ClanWars/ClanWarDialog" },
            { typeof(ClanRewardsDialog), "Prefabs/Gui/Dialogs/Clans/ClanRewards/ClanRewardsDialog" },
            { typeof(DistributeClanRewardDialog), "Prefabs/Gui/Dialogs/Clans/ClanRewards/DistributeClanRewardDialog" },
            { typeof(ClanWarResultDialog), "Prefabs/Gui/Dialogs/ClanWars/ClanWarResult/ClanWarResultDialog" },
            { typeof(ClanWarsHistoryDialog), "Prefabs/Gui/Dialogs/ClanWars/Logs/ClanWarsHistoryDialog" },
            { typeof(DistributeClanRewardsConfirmDialog), "Prefabs/Gui/Dialogs/Clans/ClanRewards/DistributeClanRewardsConfirmDialog" },
            { typeof(ClanWarEditPointDialog), "Prefabs/Gui/Dialogs/ClanWars/ClanWarEditPointDialog" },
            { typeof(GemstoneRoomDialog), "Prefabs/Gui/Dialogs/Gemstones/GemstoneRoomDialog" },
            { typeof(ReplaceGemDustDialog), "Prefabs/Gui/Dialogs/Gemstones/ReplaceGemDustDialog" },
            { typeof(GemItemInfoDialog), "Prefabs/Gui/Dialogs/Gemstones/GemItemInfoDialog/GemItemInfoDialog" },
            { typeof(ModificationGemstoneResultDialog), "Prefabs/Gui/Dialogs/Gemstones/ModificationGemstoneResultDialog" },
            { typeof(ExtractGemstoneDialog), "Prefabs/Gui/Dialogs/Gemstones/ExtractGemstoneDialog" },
            { typeof(MoveCraftPiecesDialog), "Prefabs/Gui/Dialogs/Gemstones/MoveCraftPiecesDialog" },
            { typeof(ClanChatSettingsDialog), "Prefabs/Gui/Dialogs/Chat/ClanChatSettingsDialog" },
            { typeof(EquipmentViewInfoDialog), "Prefabs/Gui/Dialogs/EquipmentView/EquipmentViewInfoDialog" },
            { typeof(ConfirmEquipmentViewDialog), "Prefabs/Gui/Dialogs/EquipmentView/ConfirmEquipmentViewDialog" },
            { typeof(RefundWarningDialog), "Prefabs/Gui/Dialogs/Refunds/RefundWarningDialog" },
            { typeof(GemstoneChestsPurchaseDialog), "Prefabs/Gui/Dialogs/GemstoneChests/GemstoneChestsPurchaseDialog" },
            { typeof(GenericGemstoneInfoDialog), "Prefabs/Gui/Dialogs/Gemstones/GemItemInfoDialog/GenericGemstoneInfoDialog" },
            { typeof(IncompleteSquadDialog), "Prefabs/Gui/Dialogs/IncompleteSquadDialog" },
            { typeof(GemScrollPurchaseDialog), "Prefabs/Gui/Dialogs/Gemstones/GemScrollPurchase/GemScrollPurchaseDialog" },
            { typeof(AdsChestContentInfoDialog), "Prefabs/Gui/Dialogs/AdsChestContentInfoDialog" },
            { typeof(CaptchaDialog), "Prefabs/Gui/Dialogs/Portal/CaptchaDialog" },
            { typeof(CustomizeCastleDialog), "Prefabs/Gui/Dialogs/CustomizeCastle/CustomizeCastleDialog" },
            { typeof(MerchantPurchaseDialog), "Prefabs/Gui/Dialogs/Merchant/MerchantPurchaseDialog" },
            { typeof(OneShotOfferConfirmDialog), "Prefabs/Gui/Dialogs/Offer/OneShotOfferConfirmDialog" },
            { typeof(LotteryDialog), "Prefabs/Gui/Dialogs/Lottery/LotteryDialog" },
            { typeof(AutoClickerInfoDialog), "Prefabs/Gui/Dialogs/AutoClicker/AutoClickerInfoDialog" },
            { typeof(CustomizeCastleInfoDialog), "Prefabs/Gui/Dialogs/CustomizeCastle/CustomizeCastleInfoDialog" },
            { typeof(PremiumInfoDialog), "Prefabs/Gui/Premium/PremiumInfoDialog" },
            { typeof(WatchLotteryAdDialog), "Prefabs/Gui/Dialogs/Lottery/WatchLotteryAdDialog" },
            { typeof(HasNotFestivalResourceDialog), "Prefabs/Gui/Dialogs/Lottery/HasNotEnoughFestivalResourceDialog" },
            { typeof(LossRecoveryNotificationDialog), "Prefabs/Gui/Dialogs/LossRecovery/LossRecoveryNotificationDialog" },
            { typeof(RewardListEquipmentViewsPurchaseDialog), "Prefabs/Gui/Dialogs/EquipmentView/RewardListEquipmentViewsPurchaseDialog" },
            { typeof(PresentsPurchaseDialog), "Prefabs/Gui/Dialogs/Presents/PresentsPurchaseDialog" },
            { typeof(PresentDescriptionDialog), "Prefabs/Gui/Dialogs/Presents/PresentDescriptionDialog" },
            { typeof(StoredPresentDescriptionDialog), "Prefabs/Gui/Dialogs/Presents/StoredPresentDescriptionDialog" },
            { typeof(RuneInfoDialog), "Prefabs/Gui/Dialogs/Runes/RuneInfoDialog" },
            { typeof(ConfirmRuneInsertionDialog), "Prefabs/Gui/Dialogs/Runes/ConfirmRuneInsertionDialog" },
            { typeof(CollectionsDialog), "Prefabs/Gui/Dialogs/Collections/CollectionsDialog" },
            { typeof(ForceResetFestivalZoneDialog), "Prefabs/Gui/Dialogs/ForceResetFestivalZoneDialog" },
            { typeof(RandomEquipmentRewardInfoDialog), "Prefabs/Gui/Dialogs/RandomEquipmentRewardInfoDialog" },
            { typeof(CollectionCardInfoDialog), "Prefabs/Gui/Dialogs/Collections/CollectionCard/CollectionCardInfoDialog" },
            { typeof(CollectorPassDialog), "Prefabs/Gui/Dialogs/Collections/CollectorPath/CollectorPassDialog" },
            { typeof(LastClanWarSeasonStateDialog), "Prefabs/Gui/Dialogs/Clans/ClanRewards/LastClanWarSeasonStateDialog" },
            { typeof(UniqueCustomizeDialog), "Prefabs/Gui/Dialogs/UniqueCustomizeDialog" },
            { typeof(ClanRolesDialog), "Prefabs/Gui/Dialogs/Clans/ClanRolesDialog" },
            { typeof(CommanderPathDialog), "Prefabs/Gui/Dialogs/CommanderPath/CommanderPathDialog" },
            { typeof(UniqueItemDialog), "Prefabs/Gui/Dialogs/UniqueItemDialog" },
            { typeof(CurrencyShopDialog), "Prefabs/Gui/Dialogs/CommanderPath/CurrencyShopDialog" },
            { typeof(CrusadeNotEnoughResourcesDialog), "Prefabs/Gui/Dialogs/Crusade/CrusadeShop/CrusadeNotEnoughResourcesDialog" },

            //TOOLTIPS
            { typeof(Tooltip), "Prefabs/Gui/Tooltips/Tooltip" },
            { typeof(SimpleTooltip), "Prefabs/Gui/Tooltips/SimpleTooltip" },
            { typeof(ProfileTourneyPlacesTooltip), "Prefabs/Gui/Tooltips/ProfileTourneyPlacesTooltip" },
            { typeof(UnitInfoTooltip), "Prefabs/Gui/Tooltips/UnitInfoTooltip" },
            { typeof(SpellFactoryContextTooltip), "Prefabs/Gui/Tooltips/SpellFactoryContextTooltip" },
            { typeof(SpellFactoryInfoTooltip), "Prefabs/Gui/Tooltips/SpellFactoryInfoTooltip" },
            { typeof(HappinessInfoTooltip), "Prefabs/Gui/Tooltips/HappinessInfoTooltip" },
            { typeof(CraftInfoTooltip), "Prefabs/Gui/Tooltips/CraftInfoTooltip" },
            { typeof(CraftSuccessChanceTooltip), "Prefabs/Gui/Tooltips/CraftSuccessChanceTooltip" },
            { typeof(CraftRequiredResourcesTooltip), "Prefabs/Gui/Tooltips/CraftRequiredResourcesTooltip" },
            { typeof(DisenchantResultResourcesTooltip), "Prefabs/Gui/Tooltips/DisenchantResultResourcesTooltip" },
            { typeof(PvpTravelPointTooltip), "Prefabs/Gui/Tooltips/PvpTooltip" },
            { typeof(CharacterTooltip), "Prefabs/Gui/Tooltips/CharacterTooltip" },
            { typeof(BattleParametersTooltip), "Prefabs/Gui/Tooltips/BattleParametersTooltip" },
            { typeof(DefenceTypeUpgradeTooltip), "Prefabs/Gui/Tooltips/DefenceTypeUpgradeTooltip" },
            { typeof(UnitAspectsTooltip), "Prefabs/Gui/Tooltips/UnitAspectsTooltip" },
            { typeof(TimeReductionUnitTooltip), "Prefabs/Gui/Tooltips/TimeReductionUnitTooltip" },
            { typeof(ClanResoursecDonateTooltip), "Prefabs/Gui/Tooltips/ClanResourcesDonateTooltip" },
            { typeof(PortalInfoTooltip), "Prefabs/Gui/Tooltips/PortalInfoTooltip" },
            { typeof(DarkSoulsTooltip), "Prefabs/Gui/Tooltips/DarkSoulsTooltip" },
            { typeof(SpeedUpButtonTooltip), "Prefabs/Gui/Tooltips/SpeedUpButtonTooltip" },
            { typeof(PremiumInfoTooltip), "Prefabs/Gui/Tooltips/PremiumInfoTooltip" },
            { typeof(AdditionalGiftsFromPremiumTooltip), "Prefabs/Gui/Tooltips/AdditionalGiftsFromPremiumTooltip" },
            { typeof(WorkerRewardSlotTooltip), "Prefabs/Gui/Tooltips/WorkerRewardSlotTooltip" },
            { typeof(FriendsGiftsTooltip), "Prefabs/Gui/Tooltips/FriendsGiftsTooltip" },
            { typeof(AchievementCrownTooltip), "Prefabs/Gui/Tooltips/AchievementCrownTooltip" },
            { typeof(SimpleTooltipWithHeader), "Prefabs/Gui/Tooltips/SimpleTooltipWithHeader" },
            { typeof(FakeSocialLikesTooltip), "Prefabs/Gui/Dialogs/Quest/FakeSocialLikesTooltip" },
            { typeof(WorkersStateTooltip), "Prefabs/Gui/Tooltips/WorkersStateTooltip" },
            { typeof(SoulModifierOfferTooltip), "Prefabs/Gui/Tooltips/SoulModifierOfferTooltip" },
            { typeof(TrophyInfoTooltip), "Prefabs/Gui/Dialogs/Trophy/TrophyInfoTooltip" },
            { typeof(TrophyPlacementTooltip), "Prefabs/Gui/Dialogs/Trophy/TrophyPlacementTooltip" },
            { typeof(LivingRoomSlotTooltip), "Prefabs/Gui/Tooltips/LivingRoomSlotTooltip" },
            { typeof(SimpleTooltipWithHeaderLeftAligned), "Prefabs/Gui/Tooltips/SimpleTooltipWithHeaderLeftAligned" },
            { typeof(ResourceTooltip), "Prefabs/Gui/Tooltips/ResourceTooltip" },
            { typeof(OfferInfoTooltip), "Prefabs/Gui/Dialogs/Offer/OfferInfoTooltip" },
            { typeof(InvasionTooltip), "Prefabs/Gui/Tooltips/InvasionTooltip" },
            { typeof(UnitParametersTooltip), "Prefabs/Gui/Tooltips/UnitParametersTooltip" },
            { typeof(BattleStatisticTooltip), "Prefabs/Gui/Dialogs/BattleStatistic/BattleStatisticTooltip" },
            { typeof(MessageOfTheDayTooltip), "Prefabs/Gui/Tooltips/MessageOfTheDayTooltip" },
            { typeof(ClanWarResultTooltip), "Prefabs/Gui/Dialogs/ClanWars/ClanWarResult/ClanWarResultTooltip" },
            { typeof(ClanResourcePanelTooltip), "Prefabs/Gui/Dialogs/Clans/ClanRewards/ClanResourcePanelTooltip" },
            { typeof(ClanWarSquadEditTooltip), "Prefabs/Gui/Dialogs/ClanWars/Components/ClanWarSquadEditTooltip" },
            { typeof(SimpleTooltipWithHeaderVerticalLeftAligned), "Prefabs/Gui/Tooltips/SimpleTooltipWithHeaderVerticalLeftAligned" },
            { typeof(ClanWarSquadPlacedTooltip), "Prefabs/Gui/Dialogs/ClanWars/Components/ClanWarSquadPlacedTooltip" },
            { typeof(GemstoneRoomTooltip), "Prefabs/Gui/Dialogs/Gemstones/Tooltip/GemstoneRoomTooltip" },
            { typeof(EquipmentViewTooltip), "Prefabs/Gui/Tooltips/EquipmentViewTooltip" },
            { typeof(ProlongPremiumTooltip), "Prefabs/Gui/Tooltips/ProlongPremiumTooltip" },
            { typeof(CrusadeManagementSlotTooltip), "Prefabs/Gui/Tooltips/CrusadeManagementSlotTooltip" },
            { typeof(LotteryResourceTooltip), "Prefabs/Gui/Dialogs/Lottery/LotteryResourceTooltip" },
            { typeof(ClanGiftTooltip), "Prefabs/Gui/Tooltips/ClanGiftTooltip" },
            { typeof(RuneTooltip), "Prefabs/Gui/Tooltips/RuneTooltip" },
            { typeof(TextWithIconTooltip), "Prefabs/Gui/Tooltips/TextWithIconTooltip" },
            { typeof(ClanRoleTooltip), "Prefabs/Gui/Dialogs/Clans/ClanRoleTooltip" },

            //LOCATION OBJECTS
            { typeof(UnitTrainTime), "Prefabs/Gui/Components/UnitsManagement/UnitTrainTime" },
            { typeof(TrainingCompleteIcon), "Prefabs/Gui/Components/UnitsManagement/TrainingCompleteIcon" },
            { typeof(UnitActionIcon), "Prefabs/Gui/Components/CharacterActionIcons" },
            { typeof(UnitsBreedingTime), "Prefabs/Gui/Components/UnitsManagement/UnitsBreedingTime" },
            { typeof(UnitBubble), "Prefabs/Gui/Components/UnitBubble" },
            { typeof(UnitBattlePopupItem), "Prefabs/Gui/Components/UnitBattlePopupItem" },
            { typeof(BaseProgressBar), "Prefabs/Gui/Components/ProgressBars/BattleUnitHealthBar" },
            { typeof(UnitStatRoomModifier), "Prefabs/Gui/Components/UnitRoomModifier" },
            { typeof(BreedingCooldownIcon), "Prefabs/Gui/Components/BreedingCooldownIcon" },
            { typeof(DefenceObjectLocationUI), "Prefabs/Gui/Components/UnderUpgradeGear/DefenceObjectLocationUI" },
            { typeof(RoomNotEnoughEnergyGraphicsHolder), "Prefabs/Gui/Rooms/RoomNotEnoughEnergy" },
            { typeof(RoomPlaceHolderGraphicsHolder), "Prefabs/Gui/Rooms/RoomPlaceholder" },
            { typeof(RoomCompleteCraftGraphicsHolder), "Prefabs/Gui/Rooms/CompleteCraft" },
            { typeof(ResourceProducerCollectGraphicsHolder), "Prefabs/Gui/Rooms/RoomCollectResource" },
            { typeof(SelectedRoomGraphicsHolder), "Prefabs/Gui/Rooms/RoomSelection" },
            { typeof(ConstructionProgressBarGraphicsHolder), "Prefabs/Gui/Components/ProgressBars/ConstructionProgressBar" },
            { typeof(SpellFactoryProgressBar), "Prefabs/Gui/Rooms/SpellFactoryProgressBar" },
            { typeof(TrainFighterHint), "Prefabs/Gui/Rooms/TrainFighterHint" },
            { typeof(FlyingText), "Prefabs/Gui/FlyingText" },
            { typeof(AutoClickerContractDisplay), "Prefabs/Gui/Dialogs/AutoClicker/AutoClickerContractDisplay" },
            { typeof(AutoClickerContractExpiredDisplay), "Prefabs/Gui/Dialogs/AutoClicker/AutoClickerContractExpiredDisplay" },
            { typeof(VisitBarraksPowerUiObject), "Prefabs/Gui/Rooms/VisitBarraksPowerUiObject" },
            { typeof(UnitTimer), "Prefabs/Gui/Components/UnitsManagement/UnitTimer" },
            { typeof(BattleTourneyScoreUI), "Prefabs/Gui/TourneyBattle/TourneyScoreDisplay" },
            { typeof(CaptchaAttentionDialog), "Prefabs/Gui/Dialogs/Portal/CaptchaAttentionDialog" },
            { typeof(TourneyNotificationPanel), "Prefabs/Gui/TourneyNotificationPanel" },
            { typeof(NotificationMessageView), "Prefabs/Gui/Components/NotificationMessageView" },

            //BUTTONS
            { typeof(BuyShopGoodEntityButton), "Prefabs/Gui/Components/BuyButton" },

            //CHAT
            { typeof(ChatPanel), "Prefabs/Gui/Dialogs/Chat/ChatPanel" },

            //COMMANDER PATH
            { typeof(CommanderPathItemPurchaseContent), "Prefabs/Gui/Dialogs/CommanderPath/CommanderPathItemPurchaseContent" },
            { typeof(CommanderPathShopGoodPurchaseContent), "Prefabs/Gui/Dialogs/CommanderPath/CommanderPathShopGoodPurchaseContent" },

            //NEW CARDS NOTIFICATIONS
            { typeof(NewCardsNotificationPanel), "Prefabs/Gui/Dialogs/Collections/NewCardsNotificationPanel" },

            //COLLECTIONS
            { typeof(CollectionChestBottomContent), "Prefabs/Gui/Dialogs/Collections/ChestBottomContents/CollectionChestBottomContent" },
            { typeof(CollectionFullRewardChestBottomContent), "Prefabs/Gui/Dialogs/Collections/ChestBottomContents/CollectionFullRewardChestBottomContent" },
            { typeof(ChestBottomContentWithText), "Prefabs/Gui/Dialogs/Chests/ChestBottomContentWithText" },

            //COLLECTIONS
            { typeof(CollectionChestMiddleContent), "Prefabs/Gui/Dialogs/Collections/ChestBottomContents/CollectionChestMiddleContent" },
            { typeof(CollectionMainPrizeUniqueItemContent), "Prefabs/Gui/Dialogs/Collections/CollectionMainPrizeUniqueItemContent" },

            //LOTTERY
            { typeof(LotteryPrizeUniqueCustomizeItemContent), "Prefabs/Gui/Dialogs/Lottery/LotteryPrizeUniqueCustomizeItemContent" },
            { typeof(LotteryPrizeUniqueEquipmentItemContent), "Prefabs/Gui/Dialogs/Lottery/LotteryPrizeUniqueEquipmentItemContent" },
            { typeof(LotteryPrizeApplyContent), "Prefabs/Gui/Dialogs/Lottery/LotteryPrizeApplyContent" },

            //GIFT OPENING CONTENTS
            { typeof(FestivalGlobalProgressDialogBottomContent), "Prefabs/Gui/Components/BattleMap/GlobalFestivalProgress/FestivalGlobalProgressDialogBottomContent" },

            //BOSS REWARDS
            { typeof(TravelPointBossRewardsDialog), "Prefabs/Gui/Dialogs/TravelPointBossRewardsDialog" },

            //CHEST CONTENTS
            { typeof(ChestRewardChancesDialog), "Prefabs/Gui/Dialogs/Chests/ChestRewardChancesDialog" },
#if ADS
            { typeof(AdVideoFoodDialog), "Prefabs/Gui/Dialogs/AdVideoFoodDialog" },
            { typeof(AdVideoTestDialog), "Prefabs/Gui/Dialogs/AdVideoTestDialog" },
#endif
        };

        public string GetPath(Type type, out bool success) {
            success = false;
            if (type == null) {
                Logger.Error("GuiFactoryPathToResources.GetPath type is null");
                return string.Empty;
            }

            string value;
            if (_uiTypeToResourcesPath.TryGetValue(type, out value)) {
                success = true;
                return value;
            }

            Logger.Error("GuiFactoryPathToResources.GetPath no path for " + type.Name);
            return string.Empty;
        }

        public List<string> GetPathsToPreloadFromLocationResponse(LocationResponse locationResponse) {
            var types = new List<Type> {
                typeof(MainScreen)
            };

            if (IsUnderTutorial(locationResponse)) {
                types.Add(typeof(UnitInfoDialog));
                types.Add(typeof(ProgressUpgradeRoomDialog));
                types.Add(typeof(ItemsInfoDialog));
                types.Add(typeof(BattleMapScreen));
                types.Add(typeof(TravelInfoDialog));
                types.Add(typeof(ShopDialog));
                types.Add(typeof(StorageDialog));
                types.Add(typeof(ChestContentInfoDialog));
                types.Add(typeof(OpenChestDialog));
                types.Add(typeof(ThroneRoomUpgradeDialog));
                types.Add(typeof(QuestDialog));
                types.Add(typeof(EnterCharacterNameDialog));
                types.Add(typeof(BattleEndScreen));
            }

            bool success;
            return types.Select((type, i) => GetPath(type, out success)).ToList();
        }

        private static bool IsUnderTutorial(LocationResponse locationResponse) {
            return locationResponse.Location.RoomsList.Any(entry => {
                var room = DataHelper.GetRoomAnySizeAndGrade(entry.RoomId);
                return room != null && room.Type == Sh.Settings.Room.Types.Type.THRONE && entry.Grade <= 1;
            });
        }
    }
}
