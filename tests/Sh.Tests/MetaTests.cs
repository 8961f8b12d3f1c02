using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sh;
using Sh.Checkers;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// Shop, restrictions and checkers: the rules purchases and locked features rest on; chest
    /// content, offers and trophies.
    /// </summary>
    public class MetaTests
    {
        /// <summary>A purse of the test's own, holding fixed amounts.</summary>
        private sealed class Purse : ILocationResourcesContext
        {
            private readonly ResourcesCollection _held;

            public Purse(ResourcesCollection held)
            {
                _held = held;
            }

            public bool HasEnoughResource(ResourceType resType, int amount) => _held.Opt(resType, 0) >= amount;
            public bool HasEnoughResources(ResourcesCollection price) => price.All(p => HasEnoughResource(p.Key, p.Value));
            public bool HasEnoughPlaceForAllResources(ResourcesCollection insufficient) => true;
            public ResourcesCollection GetInsufficientResources(ResourcesCollection price) => price - _held;
            public int GetResource(ResourceType resType) => _held.Opt(resType, 0);
            public void BuyResources(ResourcesCollection resources) { }
            public void DeltaResources(ResourcesCollection resources) { }
            public void OpenShop(Action callback) { }
            public bool IsOwnerResourceAvailable(ResourceType resType) => true;
        }

        [Fact]
        public void PurchaseCheckRefusesWhenResourcesAreShort()
        {
            var price = new ResourcesCollection(ResourceType.DIAMOND, 50);

            var shortCase = CheckerCaseFactory.CreateForHasEnoughResources(new Purse(new ResourcesCollection(ResourceType.DIAMOND, 30)), price, null);
            Assert.False(ComplexChecker.Check(shortCase));
            Assert.Equal("LID.Rooms.Purchase.Failed.Resources", ComplexChecker.GetRestrictMessage(shortCase));

            var enoughCase = CheckerCaseFactory.CreateForHasEnoughResources(new Purse(new ResourcesCollection(ResourceType.DIAMOND, 50)), price, null);
            Assert.True(ComplexChecker.Check(enoughCase));
            Assert.Null(ComplexChecker.GetRestrictMessage(enoughCase));
        }

        [Fact]
        public void RestrictionsLockUntilTheirCheckPassesAndNegateInverts()
        {
            var locked = new RestrictionsCollection(new Restriction(Restriction.Types.Type.ALWAYS_FALSE, null, "short", "LID.Locked"));
            var unlocked = new RestrictionsCollection(new Restriction(Restriction.Types.Type.ALWAYS_FALSE, true, "short", "LID.Locked"));

            Assert.False(locked.Check(RestrictionContext.Simple));
            RestrictionsResult<string> result = locked.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
            Assert.False(result);
            Assert.Equal(new[] { "LID.Locked" }, result.NotCompletedData.ToArray());

            Assert.True(unlocked.Check(RestrictionContext.Simple));
            Assert.True(unlocked.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple));
        }

        [Fact]
        public void ResourcesFromSettingsAddUpAndInvertIntoAPayment()
        {
            var data = new Settings.Resources(new[]
            {
                new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 20),
                new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 5),
            });

            var price = ResourcesCollection.CreateFromData(data);
            Assert.Equal(25, price[ResourceType.DIAMOND]);
            Assert.Equal(-25, price.Invert()[ResourceType.DIAMOND]);
            Assert.Equal(0, price.Opt(ResourceType.FOOD, 0));
            Assert.True((price - price).IsEmpty());
        }

        [Fact]
        public void ChestContentMergesAmountsOfTheSameResourceOnly()
        {
            var diamonds = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 10));
            var moreDiamonds = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 20));
            var food = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.FOOD, 5));

            Assert.True(diamonds.TryMerge(moreDiamonds));
            Assert.Equal(30, diamonds.range.From);
            Assert.Equal(30, diamonds.range.To);
            Assert.False(diamonds.TryMerge(food));
        }

        [Fact]
        public void TrophyStateFromServerFillsPedestalsAndNewTrophies()
        {
            var manager = new Sh.Trophy.TrophyManager();
            manager.Init(new Sh.ServerInteraction.TrophiesInfo(
                new[]
                {
                    new Sh.ServerInteraction.TrophyEntry(7, 1, 100, 3, false, null),
                    new Sh.ServerInteraction.TrophyEntry(8, 2, 90, 10, true, null),
                },
                new[]
                {
                    new Sh.ServerInteraction.TrophiesInfo.Types.PedestalEntry(1, 8, true),
                    new Sh.ServerInteraction.TrophiesInfo.Types.PedestalEntry(2, null, false),
                }));

            Assert.True(manager.HasTrophyOnPedestal(8));
            Assert.False(manager.Pedestals[2].IsOpen);
            Assert.True(manager.HasNewTrophies());
            Assert.Equal(new[] { 7 }, manager.GetTrophiesToOpen().Select(t => t.Id).ToArray());
        }

        /// <summary>An offer logic of the test's own: fixed rewards, nothing else.</summary>
        private sealed class FixedRewardsLogic : Sh.Offers.Logic.IOfferLogic
        {
            private readonly Reward[] _rewards;
            public FixedRewardsLogic(params Reward[] rewards) { _rewards = rewards; }
            public bool IsDeadByCustomLogic(Sh.Offers.Offer offer) => false;
            public void ApplyOnLocation(Sh.Offers.Offer offer) { }
            public System.Collections.Generic.IList<Reward> GetRewardsForUi(Sh.Offers.Offer offer, bool completed) => _rewards;
            public bool ShouldApplyImmediately() => false;
            public void ShowCustomInPage(Sh.Offers.Offer offer, Sh.UnityUI.Offer.OfferDescriptionPage page) { }
            public object[] GetOptionalTextParams(Sh.Offers.Offer offer) => new object[0];
            public void OnCreateOffer(Sh.Offers.Offer offer) { }
            public Sh.News.INewsMessage CreateNewsMessage(Sh.Offers.Offer offer, Sh.ServerInteraction.Notification notification, bool offerWasApplied) => null;
        }

        [Fact]
        public void OfferReplacingADiamondPackAddsItsDiamondsAsBonusToThatPackOnly()
        {
            var display = new Settings.OfferDisplay(Settings.OfferDisplay.Types.Type.SPECIAL_PREMIUM_DISPLAY, 5, null, Settings.OfferDisplay.Types.Type.SPECIAL_PREMIUM_DISPLAY, null, null, "icon", "closeIcon");
            var settings = new Settings.Offer(1, Settings.Offer.Types.Type.REWARDS, display, new Settings.RealPurchase(0.99f, "sku", "sku", "sku"), null, null, null);
            var reward = Sh.RewardsManager.CreateResourceReward(new Settings.Resources(new[] { new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 30) }));
            var offer = new Sh.Offers.Offer(settings, new Sh.ServerInteraction.OfferState(1, 100, 200), new FixedRewardsLogic(reward));

            Assert.Equal(30, offer.GetShopDiamondModifier(5).GetBonusDiamonds());
            Assert.Null(offer.GetShopDiamondModifier(6));
            Assert.Equal("closeIcon", offer.GetCloseConfirmIcon());
        }
    }

    /// <summary>
    /// The shop, chest, offer, premium, trophy, gemstone, craft and refund jobs from the game's start
    /// on the stand-ins (the server stand-in's shop sells a wooden chest for 100 gold that gives 150
    /// gold, maybe diamonds, a diamond pack and a premium account for real money, and an ads chest;
    /// a new player gets a gold offer, has one unclaimed trophy, two rubies, and a workshop with iron
    /// pieces for a sword).
    /// </summary>
    [Collection("PlayerLoop")]
    public class ShopJobsTests
    {
        private static global::Server.GameServer _server;
        private static global::Server.GameServer _refundServer;
        private static bool _swordCrafted;

        private static int Resource(ResourceType type) => Game.Instance.Location.OurResources.Current.Opt(type, 0);

        [Fact]
        public void ChestsBoughtForGoldAreKeptAndOpenedThroughTheServer()
        {
            Assert.True(StartGame());
            var storage = Game.Instance.Location.Storage;
            int chests = storage.Chests.Sum(c => c.Count);
            var chestGood = (ChestGoodEntity) DataHelper.Shop.GetShopGood(global::Server.GameServer.ChestGoodId);

            // The chest card bought until the gold runs out: each chest goes to the storage.
            int bought = 0;
            while (Resource(ResourceType.GOLD) >= global::Server.GameServer.WoodenChestPriceGold)
            {
                int gold = Resource(ResourceType.GOLD);
                Assert.True(chestGood.TryCompletePurchaseWithSimpleStrategy());
                Assert.Equal(gold - global::Server.GameServer.WoodenChestPriceGold, Resource(ResourceType.GOLD));
                bought++;
            }
            Assert.Equal(chests + bought, storage.Chests.Where(c => c.GetItemId() == global::Server.GameServer.WoodenChestId).Sum(c => c.Count));

            // One buy too many: the buy-more dialog asks the diamonds reckoned from the missing gold (below 100 gold, 1).
            Assert.False(chestGood.TryCompletePurchaseWithSimpleStrategy());
            Sh.UI.BuyForResourceDialog buyMore = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UI.BuyForResourceDialog>(d => buyMore = d));
            Assert.Equal(1, (int) Field(buyMore, "_priceAmount"));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // What the chest's content dialog does on open: the server's answer gives the rewards and shows them.
            int before = Resource(ResourceType.GOLD);
            OpenChestCommand.Send(storage.Chests.First(), null);
            Assert.True(RunUntil(() => Main.Instance.GuiManager.HasDialog<OpenChestDialog>()));
            Assert.Equal(before + global::Server.GameServer.WoodenChestRewardGold, Resource(ResourceType.GOLD));
            // The chest's graphics load from their bundles in the resources manifest (the chest's prefab in them is the
            // bundle's own content, blank here).
            Assert.True(RunUntil(() => Main.Instance.ChestResourcesManager.LoadChest(DataHelper.Chests.GetChest(global::Server.GameServer.WoodenChestId).Prefab).IsLoaded));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The server keeps the chests left in the player's storage.
            Assert.True(Reload());
            storage = Game.Instance.Location.Storage;
            Assert.Equal(chests + bought - 1, storage.Chests.Sum(c => c.Count));

            // The rest opened: more gold back than they cost, for the tests after.
            while (storage.Chests.Any())
            {
                before = Resource(ResourceType.GOLD);
                OpenChestCommand.Send(storage.Chests.First(), null);
                Assert.True(RunUntil(() => Resource(ResourceType.GOLD) > before));
            }
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void TheShopsEconomyTabShowsEachGoodOnItsCard()
        {
            Assert.True(StartGame());
            // What the shop's button does for a player short of room: the shop on its economy tab.
            Game.Instance.Location.SetState(new Sh.LocationState.MainStateShop(CategoryType.ECONOMY_CATEGORY));
            ShopDialog shop = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ShopDialog>(d => shop = d));
            var cards = shop.GetComponentsInChildren<ShopGoodCommon>(true).Where(card => card.Data != null).ToList();
            var randomUnit = cards.First(card => card.Data.ShopGood is RandomRewardGoodEntity);
            Assert.Equal(Localization.Get("LID.Shop.RandomUnit"), ((UnityEngine.UI.Text) Field(randomUnit, "_nameLabel")).text);
            ((Sh.LocationState.MainStateShop) Game.Instance.Location.GetState()).Exit();
        }

        [Fact]
        public void RealMoneyGoodsAreAnsweredUnpaid()
        {
            Assert.True(StartGame());
            MRGSWrapper.PurchasesPaid = false;
            int diamonds = Resource(ResourceType.DIAMOND);

            DataHelper.Shop.GetShopGood(global::Server.GameServer.DiamondGoodId).TryPurchase();
            DataHelper.Shop.GetPremiumShopGoodEntity().TryPurchase();
            Sh.UnityUI.Dialogs.Premium.PremiumShopDialog premium = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Premium.PremiumShopDialog>(d => premium = d));
            var weekButton = (UnityEngine.UI.Button) typeof(Sh.UnityUI.Dialogs.Premium.PremiumShopDialog)
                .GetField("_smallButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(premium);
            weekButton.onClick.Invoke();

            Assert.False(ShopManager.DiamondPurchaseInProgress);
            Assert.Equal(diamonds, Resource(ResourceType.DIAMOND));
            Assert.False(Main.Instance.Session.PremiumState.IsPremiumActive());
        }

        [Fact]
        public void OfferFromTheServerShowsItselfAndIsBoughtUnpaid()
        {
            Assert.True(StartGame());
            // The offer auto-shows once per location: a fresh one, as another test may have shown it on this one.
            bool reloaded = false;
            Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            Assert.True(RunUntil(() => reloaded));
            var offers = Main.Instance.Session.Offers;
            Assert.True(RunUntil(() => offers.GetOffersForDialog().OfType<Sh.Offers.IOffer>().Any(o => o.GetId() == global::Server.GameServer.GoldOfferId)));
            // The offer shows itself in the offer dialog once the location is a few seconds old.
            Assert.True(RunUntil(() => Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Offer.OfferDialog>()));

            MRGSWrapper.PurchasesPaid = false;
            int gold = Resource(ResourceType.GOLD);
            offers.GetOffersForDialog().OfType<Sh.Offers.IOffer>().Single(o => o.GetId() == global::Server.GameServer.GoldOfferId).Purchase();
            Assert.False(ShopManager.DiamondPurchaseInProgress);
            Assert.Equal(gold, Resource(ResourceType.GOLD));

            // Home from a won battle of the session: the offers are the location's list, and the offer shows itself again.
            Main.Instance.GuiManager.CloseActiveDialogs();
            Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
            Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                .Single(view => view.name == "TravelPoint2").HandleClick();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.TravelInfoDialog>(dialog => dialog.OnGoButtonClick()));
            Assert.True(RunUntil(() => Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>()));
            Assert.Equal(BattleResultType.WIN, Main.Instance.Session.LastBattleResult.Get().Result);
            var errors = new List<string>();
            Application.LogCallback onLog = (message, stackTrace, type) => errors.Add(message);
            Application.logMessageReceived += onLog;
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Screens.BattleEndScreen>().BackClicked();
            Assert.True(RunUntil(() => Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Offer.OfferDialog>()));
            Application.logMessageReceived -= onLog;
            Assert.DoesNotContain(errors, message => message.Contains("already contains offer"));
            Assert.Equal(new[] { global::Server.GameServer.GoldOfferId }, offers.GetOffersForDialog().OfType<Sh.Offers.IOffer>().Select(o => o.GetId()));
        }

        [Fact]
        public void TrophiesFromTheServerAreClaimedAndPlaced()
        {
            Assert.True(StartGame());
            var trophies = Game.Instance.Location.TrophyManager;
            Assert.True(RunUntil(() => trophies.HasNewTrophies()));

            Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Trophy.OpenTrophyDialog>().Init(trophies.GetTrophiesToOpen());
            trophies.PutTrophyOnPedestal(global::Server.GameServer.FirstTrophyId, global::Server.GameServer.OpenPedestalId);
            // The server's answers come back as the trophy state, through the handlers the game registers.
            Assert.True(RunUntil(() => !trophies.HasNewTrophies()));
            Assert.True(RunUntil(() => trophies.Pedestals[global::Server.GameServer.OpenPedestalId].TrophyId == global::Server.GameServer.FirstTrophyId));
            Assert.False(trophies.Pedestals[global::Server.GameServer.ClosedPedestalId].IsOpen);

            // The trophy room of the player's castle: a tap on it and its button show the trophies.
            TapRoomAndItsButton(Settings.Room.Types.Type.TROPHY_ROOM, ButtonType.TrophyShopInfo);
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Dialogs.Trophy.TrophiesDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void TwoFullGemstonesAreModifiedThroughTheServer()
        {
            Assert.True(StartGame());
            var rubies = Game.Instance.Location.Storage.Gemstones
                .Where(g => g.Entry.GemstoneId == global::Server.GameServer.CommonRubyId)
                .Select(g => new Sh.UnityUI.Dialogs.Gemstones.GemstoneData(g)).ToList();
            Assert.Equal(2, rubies.Count);
            Assert.True(rubies.All(r => r.IsOnMaxExperienceForCurrentLevel()));

            // What the modification panel's insert button does: the request, then the result dialog waiting for the answer.
            IList<GemstoneEntry> result = null;
            GemstonesCommands.SendGemstoneModificationRequest(rubies[0], rubies[1].Gemstone.Index, null);
            Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone.ModificationGemstoneResultDialog>()
                .Init(rubies[0], rubies[1], (first, second, gems) => result = gems);
            Assert.True(RunUntil(() => result != null));
            Assert.Equal(Rarity.UNCOMMON, DataHelper.Gemstones.GetGemstone(result.Single().GemstoneId).Rarity);
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The crafted sword, which has a gem slot, taken off its unit into the inventory (the workshop's test crafts it
            // and drops it on a unit; it runs here first when it hasn't run yet).
            bool IsSword(EquipmentEntry entry) => entry.EquipmentId == global::Server.GameServer.CraftedSwordId;
            if (!_swordCrafted)
                TheWorkshopCraftsASwordFromItsPiecesIntoTheInventory();
            var wearer = Game.Instance.Location.Units.FirstOrDefault(u => u.GetEquipmentContainer().Any(worn => IsSword(worn.EquipmentEntry)));
            if (wearer != null)
                Sh.Units.MoveEquipmentToStorageOperator.Perform(wearer, wearer.GetEquipmentContainer().First(worn => IsSword(worn.EquipmentEntry)), 1);
            var storage = Game.Instance.Location.Storage;
            Assert.Equal(global::Server.GameServer.CraftedSwordGemSlots, storage.Equipments.Single(e => IsSword(e.Entry)).Entry.GemstoneSlotsList.Count);

            // The gemstone room of the player's castle: a tap on it and its button show its dialog on the main panel (the
            // dialog's panels are its prefab's content, made in the editor: the test gives the prefab its main panel and
            // its upgrade equipment panel).
            var prefab = ((GameObject) UnityEngine.Resources.Load("Prefabs/Gui/Dialogs/Gemstones/GemstoneRoomDialog")).GetComponent<Sh.UnityUI.Dialogs.Gemstones.GemstoneRoomDialog>();
            var upgradePanel = new GameObject("UpgradeEquipmentPanel").AddComponent<Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment.UpgradeEquipmentPanel>();
            upgradePanel.transform.SetParent(prefab.transform, false);
            typeof(Sh.UnityUI.Dialogs.Gemstones.GemstoneRoomDialog).GetField("_panels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(prefab, new[] { (Sh.UnityUI.Dialogs.Gemstones.BaseEnchantmentPanel) Field(prefab, "_mainPanel"), upgradePanel });
            Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment.UpgradeEquipmentPanel UpgradeEquipmentPanel()
            {
                TapRoomAndItsButton(Settings.Room.Types.Type.GEMSTONE_ROOM, ButtonType.GemstoneGemstoneActionWindow);
                Sh.UnityUI.Dialogs.Gemstones.GemstoneRoomDialog gemstoneRoom = null;
                Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Gemstones.GemstoneRoomDialog>(d => gemstoneRoom = d));
                Assert.IsType<Sh.UnityUI.Dialogs.Gemstones.GemstonesRoomMain.EnchantmentMainPanel>(Field(gemstoneRoom, "_currentPanel"));
                // The main panel's upgrade equipment button.
                ((Sh.UnityUI.Dialogs.Gemstones.GemstonesRoomMain.EnchantmentMainPanel) Field(gemstoneRoom, "_mainPanel")).ShowUpgradeEquipment();
                return Assert.IsType<Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment.UpgradeEquipmentPanel>(Field(gemstoneRoom, "_currentPanel"));
            }
            List<Sh.UnityUI.Dialogs.Gemstones.GemstoneData> Gems(object panel) => (List<Sh.UnityUI.Dialogs.Gemstones.GemstoneData>) Field(panel, "Gemstones");
            EquipmentGemstoneSlot SwordGem() => storage.Equipments.Single(e => IsSword(e.Entry)).Entry.GemstonesList.SingleOrDefault();

            // A loose gem's Use button sets it into the sword's free slot; the server keeps it there over a reload.
            var gem = Gems(UpgradeEquipmentPanel()).Single(g => !g.IsInEquipment());
            typeof(Sh.UnityUI.Dialogs.Gemstones.GemDragItemDataWithEvents<Sh.UnityUI.Dialogs.Gemstones.GemstoneData>)
                .GetMethod("OnUseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(gem, null);
            Assert.Equal(gem.Gemstone.Entry.GemstoneId, SwordGem().Gemstone.GemstoneId);
            Assert.Empty(storage.Gemstones);
            Assert.True(Reload());
            storage = Game.Instance.Location.Storage;
            Assert.Equal(gem.Gemstone.Entry.GemstoneId, SwordGem().Gemstone.GemstoneId);
            Assert.Empty(storage.Gemstones);

            // The set gem, shown selected on the sword, offers Extract: it goes back to the inventory, and stays there.
            var setGem = Gems(UpgradeEquipmentPanel()).Single(g => g.IsInEquipment());
            typeof(Sh.UnityUI.Dialogs.Gemstones.GemstoneData).GetMethod("OnExtractClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(setGem, null);
            Assert.Null(SwordGem());
            Assert.True(Reload());
            storage = Game.Instance.Location.Storage;
            Assert.Null(SwordGem());
            Assert.Equal(gem.Gemstone.Entry.GemstoneId, storage.Gemstones.Single().Entry.GemstoneId);
            Assert.Equal(gem.Gemstone.Entry.Experience, storage.Gemstones.Single().Entry.Experience);
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
        }

        [Fact]
        public void AGemSlotsReceivedBorderIsReusedWhenTheSlotIsRefreshedAndFramedAgain()
        {
            Assert.True(StartGame());
            // What a gem info view does on each refresh: the plain gemstone slot, then the received (bordered) one.
            var background = new GameObject("Background").AddComponent<UnityEngine.UI.Image>();
            var received = Sh.UnityUI.Dialogs.Components.SlotVisualOptions.GemstoneFactory.SetFlag(Sh.UnityUI.Dialogs.Components.SlotFlags.WITH_EMBOSS, true);
            for (int i = 0; i < 2; i++)
            {
                Sh.Utils.SlotBackgroundDecorator.Decorate(background, Sh.UnityUI.Dialogs.Components.SlotVisualOptions.GemstoneFactory, Rarity.COMMON);
                Sh.Utils.SlotBackgroundDecorator.Decorate(background, received, Rarity.COMMON);
            }
            Assert.Single(background.GetComponentsInChildren<ReceivedSlotBackgroundBorder>(true));
            UnityEngine.Object.Destroy(background.gameObject);
        }

        [Fact]
        public void ChestContentDialogShowsTheSureAndThePossibleRewardsOfItsPack()
        {
            Assert.True(StartGame());
            var chestGood = (ChestGoodEntity) DataHelper.Shop.GetShopGood(global::Server.GameServer.ChestGoodId);
            // The content's line prefab by reward kind is editor-made content the data lacks: the test gives the resources line.
            var line = new GameObject("ResourcesLine");
            typeof(ChestRewardWithText).GetField("_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(line.AddComponent<ChestRewardWithText>(), line.AddComponent<UnityEngine.UI.Text>());
            typeof(ChestRewardSlotFactory).GetField("_prefabs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(Main.Instance.SpriteStorages.ChestRewards, new[] { new ChestRewardSlotFactory.RewardTypeToPrefab { _type = Reward.Types.Type.RESOURCES_REWARD, _prefab = line } });

            // What the chest's shop card does on a tap: its content from the settings' reward pack, with the buy button.
            var dialog = (ChestContentInfoDialog) chestGood.TryPurchaseWithResult();
            var content = Field(dialog, "_chestContentRegular");
            string[] Lines(params string[] containers) => containers
                .SelectMany(c => ((Component) Field(content, c)).GetComponentsInChildren<ChestRewardWithText>(true))
                .Select(view => ((UnityEngine.UI.Text) Field(view, "_text")).text).ToArray();
            Assert.StartsWith(global::Server.GameServer.WoodenChestRewardGold + " ", Assert.Single(Lines("_definitelyRewardsLayout", "_definitelyResourcesGrid")));
            Assert.StartsWith(global::Server.GameServer.WoodenChestMaybeDiamonds + " ", Assert.Single(Lines("_probablyRewardsLayout", "_probablyResourcesGrid")));
            Assert.NotNull(dialog.GetPurchaseButton());
            // The server's settings show the drop chances: the chances button, and the chances dialog as the gemstone chests' one opens it.
            Assert.True(((GameObject) Field(content, "_chancesButton")).activeSelf);
            // (The reward slot prefab by reward kind is editor content too: the test gives the resources slot.)
            var slots = Main.Instance.SpriteStorages.RewardSlotCollection;
            typeof(RewardSlotCollection).GetField("_slotPrefabs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(slots, new[] { new RewardSlotCollection.RewardTypeToSlot { _type = Reward.Types.Type.RESOURCES_REWARD, _slot = (BaseRewardSlot) Field(slots, "_resourcesMultiplierSlot") } });
            var chances = Main.Instance.GuiManager.ShowDialog<Sh.ClientCore.Scripts.UnityUI.Dialogs.Chests.ChestRewardChancesDialog>();
            chances.Init(global::Server.GameServer.WoodenChestId);
            Assert.Equal(2, ((RectTransform) Field(chances, "_rewardsContainer")).GetComponentsInChildren<Sh.UnityUI.Screens.BattleMap.VisualRewardView>(true).Length);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void TheAdsChestSaysNoAdIsAvailableWhenTheAdSdkHasNone()
        {
            Assert.True(StartGame());
            var adsChest = (AdsChestGoodEntity) DataHelper.Shop.GetShopGood(global::Server.GameServer.AdsChestGoodId);
            Assert.Equal(AdsChestGoodEntity.AdsChestState.NotAvailable, adsChest.State);

            // What the ads chest's shop card does on its watch button: the chest's dialog, whose button finds no ad.
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.Chests.AdsChestContentInfoDialog>();
            dialog.Init(adsChest);
            dialog.OnButtonClick();
            Assert.False(adsChest.WaitingForNotification);
            Assert.Contains(Main.Instance.GuiManager.GetComponentsInChildren<UnityEngine.UI.Text>(), text => text.text == Localization.Get("LID.Shop.AdsChest.NotAvailable"));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void ARefundFromTheServerWarnsThenReloadsWithItsDiamondsTakenBack()
        {
            // The refund takes the player's diamonds: a server of this test's own, and back to the game's server after.
            Assert.True(StartGame());
            string gameServer = GameSettings.GameUrls.ServerUrl;
            _refundServer = _refundServer ?? NewServer();
            GameSettings.GameUrls.ChangeNode(new List<string> { _refundServer.Url });
            try
            {
                Assert.True(Reload());
                int diamonds = Resource(ResourceType.DIAMOND);

                // The store refunds the diamond pack: the server tells the client after its next location.
                _refundServer.RefundPayment(Main.Instance.Session.Owner.Id);
                Assert.True(Reload());
                Sh.UnityUI.Dialogs.Refunds.RefundWarningDialog warning = null;
                Assert.True(RunUntil(() => Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Refunds.RefundWarningDialog>(d => warning = d)));
                Assert.Equal(global::Server.GameServer.FirstRefundCaption, ((UnityEngine.UI.Text) Field(warning, "_captionText")).text);
                Assert.True(warning.ShouldReload);

                // Closing the warning applies it and reloads the game with a fresh authorization.
                bool reloaded = false;
                Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
                warning.OnCloseClick();
                Assert.True(RunUntil(() => reloaded));
                Assert.Equal(Math.Max(0, diamonds - global::Server.GameServer.DiamondPackDiamonds), Resource(ResourceType.DIAMOND));
            }
            finally
            {
                GameSettings.GameUrls.ChangeNode(new List<string> { gameServer });
                Reload();
            }
        }

        [Fact]
        public void TheWorkshopCraftsASwordFromItsPiecesIntoTheInventory()
        {
            // The player's pieces make one sword: when the gemstone test has run this already, it is done.
            if (_swordCrafted)
                return;
            _swordCrafted = true;
            Assert.True(StartGame());
            var room = Game.Instance.Location.Rooms.Single(r => r.Room.Type == Settings.Room.Types.Type.WORKSHOP);
            var workshop = room.GetWorkshop();
            var sword = workshop.ActiveCraftRules.ElementGroupsList[0].ElementsList[0];
            var storage = Game.Instance.Location.Storage;
            int pieces = storage.CraftPieces.Sum(p => p.Count);
            int gold = Resource(ResourceType.GOLD);

            // What the craft group dialog does for its group: the craft dialog on the group's element; then its start button.
            Sh.UI.GuiFactory.ShowCraftDialog(room, sword);
            Sh.UnityUI.Craft.CraftDialog dialog = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Craft.CraftDialog>(d => dialog = d));
            dialog.OnStartCraftClicked();
            Assert.True(workshop.IsCraftPerformed());
            // The required resources are hidden while it crafts.
            Assert.False(((Component) Field(dialog, "_resourcesView")).gameObject.activeSelf);
            Assert.Equal(pieces - global::Server.GameServer.SwordCraftPieces, storage.CraftPieces.Sum(p => p.Count));
            Assert.Equal(gold - global::Server.GameServer.SwordCraftGold, Resource(ResourceType.GOLD));

            // Once its time is up, the collect button: the server's answer puts the sword in the inventory.
            Assert.True(RunUntil(() => workshop.CanCollectCraft()));
            dialog.OnCompleteCraft();
            Assert.True(RunUntil(() => storage.Equipments.Any(e => e.Entry.EquipmentId == global::Server.GameServer.CraftedSwordId)));
            Assert.False(workshop.HasActiveCraftElement());

            // One piece is left, short of a second sword: the start is refused.
            dialog.OnStartCraftClicked();
            Assert.False(workshop.HasActiveCraftElement());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // What the inventory does with the sword dropped on a unit; the server keeps it on the unit.
            var unit = Game.Instance.Location.Units.First();
            Sh.Units.MoveEquipmentToUnitOperator.Perform(unit, storage.Equipments.First(e => e.Entry.EquipmentId == global::Server.GameServer.CraftedSwordId));
            Assert.True(Reload());
            unit = Game.Instance.Location.Units.Single(u => u.Id == unit.Id);
            Assert.Contains(unit.GetEquipmentContainer(), worn => worn.EquipmentEntry.EquipmentId == global::Server.GameServer.CraftedSwordId);
        }

        [Fact]
        public void RefundWarningLevelIsTheLargePayersOrTheCountsOrElseTheFirst()
        {
            Assert.True(StartGame());
            Assert.Equal(global::Server.GameServer.FirstRefundCaption, DataHelper.Refunds.GetWarningLevel(1, false).Caption);
            Assert.Equal(global::Server.GameServer.FirstRefundCaption, DataHelper.Refunds.GetWarningLevel(7, false).Caption);
            Assert.NotEqual(global::Server.GameServer.FirstRefundCaption, DataHelper.Refunds.GetWarningLevel(1, true).Caption);
        }

        /// <summary>
        /// A player's tap on the room of the type, then on the room's button on the main screen (the screen prefab's
        /// buttons are editor content: the test gives the one it presses).
        /// </summary>
        private static void TapRoomAndItsButton(Settings.Room.Types.Type type, ButtonType button)
        {
            var mainScreen = Game.Instance.GetMainScreen();
            var buttons = (List<Sh.UnityUI.Screens.MainScreen.ContextButton>) typeof(Sh.UnityUI.Screens.MainScreen)
                .GetField("contextButtons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mainScreen);
            if (!buttons.Any(b => b.type == button))
                buttons.Add(new Sh.UnityUI.Screens.MainScreen.ContextButton { type = button, button = new GameObject(button.ToString()).AddComponent<UnityEngine.UI.Button>() });
            Vector3 screen = Game.Instance.MainCamera.WorldToScreenPoint(Game.Instance.Location.Rooms.GetRoomByType(type).GetCenter());
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(Sh.LocationState.MainStateDefault.Instance);
            Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));
            mainScreen.GetContextButton(button).Value.button.onClick.Invoke();
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        private static bool Reload()
        {
            bool reloaded = false;
            Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            return RunUntil(() => reloaded);
        }

        private static bool RunUntil(Func<bool> done)
        {
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => done() || Time.realtimeSinceStartup > deadline);
            return done();
        }

        private static bool StartGame()
        {
            // On this class's own server: a server of another class holds another player's state.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && GameSettings.GameUrls.ServerUrl == StartServer())
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                // As the host does: the saved server url, the engine's resources, the main scene.
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                UnityEngine.Resources.root = Path.Combine(RepositoryDirectory(), "data", "Resources");
                global::Start.Program.CreateMainScene();
            }
            else
            {
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static string StartServer()
        {
            _server = _server ?? NewServer();
            return _server.Url;
        }

        private static global::Server.GameServer NewServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();

            var server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(RepositoryDirectory(), "data", "settings.bin")));
            server.Start();
            return server;
        }

        private static string RepositoryDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                directory = directory.Parent;
            return directory.FullName;
        }
    }
}
