/*
 * Drives the started game through its own UI code and checks the outcome against a local game
 * server that the class creates once and keeps in a static field. Each test first brings the game
 * up on that server through StartGame, Gui or ReloadOnOwnServer. These point the game's node list
 * at the server's url, reload, and run frames until the scene controller reports its init complete
 * or 30 seconds of real time pass. Actions in dialogs are then checked at once, after some frames,
 * or after another reload that fetches the location from the server again. Main, the server and
 * the server's player persist between tests, so later tests see what earlier ones changed. The
 * last tests check tweens, description replacements, tooltip contexts and tutorial steps directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Sh.BattleMap;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// The main screen and the travel map of the started game (on the server stand-in); the GUI
    /// framework as the game's code uses it: dialogs opened through Main's GuiManager (from blank
    /// placeholder prefabs), their closing, the dialogs queue and tooltips; then the
    /// rules of the UI pieces: tweens, ability description placeholders, character tooltip buttons,
    /// tutorial steps built on the client.
    /// </summary>
    [Collection("PlayerLoop")]
    public class UiTests
    {
        /// <summary>
        /// Shared by all tests of the class; StartServer creates it on first use, and the zone map
        /// test clears it so that a new server with a new player is made.
        /// </summary>
        private static global::Server.GameServer _server;

        [Fact]
        public void MainScreenShowsTheOwnersLevelAndItsMainButtonsOpenWhatTheyName()
        {
            // StartGame returns false when init did not complete within 30 seconds, so a slow or
            // failed start fails here rather than later on a missing screen.
            Assert.True(StartGame());
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
            // The level badge that the screen puts in its container (blank content is named after
            // the screen's fields).
            Text level = mainScreen.transform.Find("_levelBarContainer").GetComponentInChildren<LevelBar>(true).GetComponentsInChildren<Text>(true).First(text => text.name == "_level");
            // The badge text must equal the current level number written as text, as the
            // location's level manager holds it.
            Assert.Equal(Game.Instance.Location.LevelManager.CurrentLevel.Level_.ToString(), level.text);

            // The shop button is added now though clicked only near the end; AddMainButtons has
            // the location's state wire every button added so far.
            AddMainButtons(ButtonType.Shop, ButtonType.Settings);
            mainScreen.GetContextButton(ButtonType.Settings).Value.button.onClick.Invoke();
            SettingsDialog settings = null;
            // The call's true result is asserted, and its action captures the open dialog in the
            // local for the calls that follow.
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<SettingsDialog>(dialog => settings = dialog));
            // Its application-icon button opens the icons; a tapped one is saved as the device's icon.
            settings.OnChangeApplicationIconClick();
            SelectApplicationIconDialog icons = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<SelectApplicationIconDialog>(dialog => icons = dialog));
            // A frame is run before the search, so items the icons dialog creates during a frame
            // are found as well.
            PlayerLoop.RunFrames(1);
            UnityEngine.Object.FindObjectsOfType<ApplicationIconItem>().First(item => item.IconName == "icon3").OnClickHandler();
            icons.OnSaveClick();
            // The icon is read back through DeviceUtils, which checks the save step and not just
            // the tapped item.
            Assert.Equal("icon3", DeviceUtils.GetApplicationIcon());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The quests dialog opens on the chapter page, with no error on its first open.
            AddMainButtons(ButtonType.Quests);
            bool exceptionLogged = false;
            // With |= the flag stays true once any exception whose stack trace mentions Quest is
            // logged; other log types leave it as it is.
            Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == LogType.Exception && stackTrace.Contains("Quest");
            Application.logMessageReceived += onLog;
            mainScreen.GetContextButton(ButtonType.Quests).Value.button.onClick.Invoke();
            PlayerLoop.RunFrames(1);
            // The handler is removed right after the single frame, so later logs in this test
            // cannot change the flag.
            Application.logMessageReceived -= onLog;
            Assert.False(exceptionLogged);
            QuestDialog quests = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<QuestDialog>(dialog => quests = dialog));
            // The page control is a private field read by reflection; if _pageControl is renamed,
            // GetField returns null and this line throws.
            var pages = (QuestPageControl) typeof(QuestDialog).GetField("_pageControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(quests);
            Assert.Equal(QuestPageType.ChapterQuestPage, pages.GetCurrentPageType());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The storage, news, achievements and rating buttons open their dialogs; the chat's opens its panel.
            AddMainButtons(ButtonType.Storage, ButtonType.News, ButtonType.Achievements, ButtonType.Rating);
            // A chest bought into the storage: the storage lists it, a tap shows its content, whose open button opens it.
            Assert.True(((ChestGoodEntity) DataHelper.Shop.GetShopGood(global::Server.GameServer.ChestGoodId)).TryCompletePurchaseWithSimpleStrategy());
            mainScreen.GetContextButton(ButtonType.Storage).Value.button.onClick.Invoke();
            StorageDialog storage = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<StorageDialog>(dialog => storage = dialog));
            PlayerLoop.RunFrames(1);
            // Single throws unless exactly one carousel item is named InventoryItem_Chest, so a
            // second chest in storage would fail here too.
            storage.GetComponentsInChildren<Sh.UnityUI.Inventory.InventoryCarouselItem>(true).Single(item => item.name == "InventoryItem_Chest")
                .GetComponentInChildren<Button>(true).onClick.Invoke();
            ChestContentInfoDialog chestInfo = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ChestContentInfoDialog>(dialog => chestInfo = dialog));
            chestInfo.OnOpenChest();
            // The chest leaves storage as soon as it is opened on the client; the open chest
            // dialog comes only later, hence the wait loop below.
            Assert.Empty(Game.Instance.Location.Storage.Chests);
            // Real time, not frame count, bounds the wait, as in every wait of this class.
            float openDeadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => Main.Instance.GuiManager.HasDialog<OpenChestDialog>() || Time.realtimeSinceStartup > openDeadline);
            Assert.True(Main.Instance.GuiManager.HasDialog<OpenChestDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
            mainScreen.GetContextButton(ButtonType.News).Value.button.onClick.Invoke();
            // News, achievements and rating are checked only for their dialog opening, each closed
            // before the next button.
            Assert.True(Main.Instance.GuiManager.HasDialog<Scripts.UnityUI.Dialogs.AdminMessages.NewsDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
            mainScreen.GetContextButton(ButtonType.Achievements).Value.button.onClick.Invoke();
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Dialogs.Achievements.AchievementDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
            mainScreen.GetContextButton(ButtonType.Rating).Value.button.onClick.Invoke();
            Assert.True(Main.Instance.GuiManager.HasDialog<RatingAndFriendsDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
            mainScreen.GetContextButton(ButtonType.Chat).Value.button.onClick.Invoke();
            // The chat is no dialog: its panel is checked with IsChatShowNow and closed with
            // HideChat rather than CloseActiveDialogs.
            Assert.True(Main.Instance.GuiManager.IsChatShowNow());
            Main.Instance.GuiManager.HideChat();

            mainScreen.GetContextButton(ButtonType.Shop).Value.button.onClick.Invoke();
            // Assert.IsType returns the state already cast to MainStateShop, so Exit can be called
            // on it.
            MainStateShop shop = Assert.IsType<MainStateShop>(Game.Instance.Location.StateManager.GetState());
            Assert.True(Main.Instance.GuiManager.HasDialog<ShopDialog>());
            shop.Exit();
            // The default state is compared by reference with the shared MainStateDefault
            // instance.
            Assert.Same(MainStateDefault.Instance, Game.Instance.Location.StateManager.GetState());

            // The settings' language: the server's second locale, chosen and confirmed, reloads the game in it; then back.
            Action<string> chooseLanguage = name =>
            {
                // Dialogs are closed first, so the settings and language dialogs found next are
                // the ones opened here.
                Main.Instance.GuiManager.CloseActiveDialogs();
                Main.Instance.GuiManager.ShowDialog<SettingsDialog>().SelectLanguage();
                SelectLanguageDialog languages = null;
                Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<SelectLanguageDialog>(dialog => languages = dialog));
                // A language's row shows its native name.
                languages.GetComponentsInChildren<Text>(true).Single(text => text.text == Localization.Locales.Single(locale => locale.Name == name).NativeName)
                    .transform.parent.Find("_button").GetComponent<Button>().onClick.Invoke();
                bool reloaded = false;
                Action onReloaded = () => reloaded = true;
                // The handler is added before the yes button starts the reload, so the completion
                // cannot be missed; it is removed after the wait so later reloads leave this flag
                // alone.
                Main.Instance.SceneController.OnGameInitComplete += onReloaded;
                Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<SimpleDialog>(dialog => dialog.OnYesButton()));
                float deadline = Time.realtimeSinceStartup + 30f;
                PlayerLoop.Run(() => reloaded || Time.realtimeSinceStartup > deadline);
                Main.Instance.SceneController.OnGameInitComplete -= onReloaded;
                // Each call asserts its language took; the second call back to English leaves the
                // locale as the following tests expect.
                Assert.Equal(name, Localization.CurrentLocale.Name);
            };
            chooseLanguage("German");
            // The German strings come from the reloaded locale; the {damage} placeholder stays in
            // the text for the description code to fill.
            Assert.Equal("Neu laden", Localization.Get("LID.Common.Reload"));
            Assert.Equal("Schleudert einen Feuerball, der {damage} Schaden zufügt.", Localization.Get("LID.Ability.Fireball"));
            chooseLanguage("English");
            Assert.Equal("Reload", Localization.Get("LID.Common.Reload"));
        }

        [Fact]
        public void TravelMapOpensOnItsOwnScreenAndClosesBackToTheLocation()
        {
            Assert.True(StartGame());
            // The global map prefab's content: a collider per zone (the 9th to 11th stand for the
            // tourney, festival and crusade zones) and a cloud over each zone.
            var globalMap = (GlobalMapView) typeof(BattleMapViewController).GetField("_globalMapView", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Eleven colliders named Collider_01 to Collider_11 by the "00" format are put on the
            // map view that BattleMapViewController holds in a private static field.
            globalMap.zoneColliders = Enumerable.Range(1, 11).Select(id =>
            {
                var collider = new GameObject("Collider_" + id.ToString("00"));
                collider.AddComponent<BoxCollider>();
                return collider.AddComponent<Sh.UnityUI.Screens.BattleMap.TravelZoneCollider>();
            }).ToArray();
            // One animator per travel zone of the settings, each named Cloud_ followed by the
            // zone's id.
            globalMap.clouds = DataHelper.TravelMap.GetTravels().Select(zone => new GameObject("Cloud_" + zone.ZoneId).AddComponent<Animator>()).ToArray();

            Main.Instance.Session.TravelMap.ShowGlobalMap();
            // Showing the global map changes three things at once, the location's state, the
            // current screen and the views' flag, and closing must undo all three.
            Assert.IsType<MainStateBattleMap>(Game.Instance.Location.StateManager.GetState());
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<BattleMapScreen>());
            Assert.True(Game.Instance.Location.BattleMapViews.GlobalMapActive);

            // OnClose is called on the screen directly, as its close button would.
            Main.Instance.ScreenManager.GetScreen<BattleMapScreen>().OnClose();
            Assert.Same(MainStateDefault.Instance, Game.Instance.Location.StateManager.GetState());
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
            Assert.False(Game.Instance.Location.BattleMapViews.GlobalMapActive);
        }

        [Fact]
        public void ZoneMapPointShowsItsTravelInfoAndGoesToItsBattle()
        {
            Assert.True(StartGame());
            // A new player on a server of its own: the server keeps the points won by other tests.
            _server = null;
            ReloadOnOwnServer();
            // The plain zone of the settings, its points' state from the travel map sent after the
            // location; the last point is under no invasion.
            Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<BattleMapScreen>());
            // Point views are named TravelPoint followed by the point's id; HandleClick is what a
            // tap on the view runs.
            Main.Instance.ScreenManager.GetScreen<BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                .Single(view => view.name == "TravelPoint" + global::Server.GameServer.TravelPointsCount).HandleClick();

            TravelInfoDialog info = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(dialog => info = dialog));
            // The label named _price must show the server's food price for the point.
            Assert.Equal(global::Server.GameServer.TravelPointFoodPrice.ToString(), info.GetComponentsInChildren<Text>(true).First(text => text.name == "_price").text);
            Assert.Single(info.GetComponentsInChildren<Sh.UnityUI.Dialogs.Components.EnemySlot>(true));   // the server's guard
            // The go button starts the battle; FightAndGoBack plays it and returns to the
            // location.
            info.OnGoButtonClick();
            FightAndGoBack();
            Assert.Equal(BattleResultType.WIN, Main.Instance.Session.LastBattleResult.Get().Result);
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
        }

        [Fact]
        public void RateMeFollowsAWinAtTheLastPlainPointAndAHighRatingGoesToTheServer()
        {
            IGuiManager gui = Gui();
            // The battle at the last plain point is started directly through the scene controller,
            // without the map or its dialogs, with an empty resources collection.
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToTravelPointTask(global::Server.GameServer.TravelPointsCount, ResourcesCollection.CreateEmpty()));
            FightAndGoBack();

            // The server's state after the location: never shown, so the win brings the prompt (queued
            // behind the location's offer when that shows first).
            float shown = Time.realtimeSinceStartup + 30f;
            // Each frame any open offer is hidden, so a rate-me prompt queued behind it gets its
            // turn; the loop ends when the prompt shows or 30 seconds pass.
            PlayerLoop.Run(() =>
            {
                gui.TryPerformActionOnActiveDialog<Sh.UnityUI.Offer.OfferDialog>(offer => offer.Hide(true));
                return gui.HasDialog<Scripts.UnityUI.Dialogs.RateMe.RateMeDialog>() || Time.realtimeSinceStartup > shown;
            });
            Scripts.UnityUI.Dialogs.RateMe.RateMeDialog rateMe = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<Scripts.UnityUI.Dialogs.RateMe.RateMeDialog>(dialog => rateMe = dialog));
            // Five stars are picked before the rate button, so 5 is the rating the server should
            // get back.
            rateMe.OnRateStarClicked(5);
            rateMe.OnRateButtonClicked();

            // The rated state went to the server: it comes back with the next location.
            RateMeState sent = null;
            Action<RateMeState> taken = state => sent = state;
            // The handler is on a static event, so it is removed right after the reload to keep it
            // out of later tests.
            Scripts.ServerInteraction.Commands.RateMeCommands.OnStateInit += taken;
            bool back = false;
            Main.Instance.SceneController.OnGameInitComplete += () => back = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline);
            Scripts.ServerInteraction.Commands.RateMeCommands.OnStateInit -= taken;
            // The state comes back rated with the reloaded location, and the prompt is not shown
            // again after that reload.
            Assert.True(sent.WasRated);
            Assert.Equal(5, sent.Rating);
            Assert.False(gui.HasDialog<Scripts.UnityUI.Dialogs.RateMe.RateMeDialog>());
        }

        [Fact]
        public void PlannedServerStopIsAnnouncedAfterTheLocationWithTheTimeLeft()
        {
            IGuiManager gui = Gui();
            StartServer();
            // The stop is planned one hour ahead in Unix seconds before the reload, so the
            // reloaded location carries it.
            _server.PlanStop((int) DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600);
            ReloadOnOwnServer();
            // PlanStop is called again with 0 once the reload is over, so later reloads on this
            // server are made with that value instead of the hour ahead.
            _server.PlanStop(0);

            Assert.True(gui.HasDialog<ServerPlannedStopDialog>());
            int left = Main.Instance.Session.ServerStop.GetPlannedStopServerLeftSeconds();
            // At most 3600 seconds can be left since time has passed since the plan; the lower
            // bound of 3500 allows up to 100 seconds for the reload.
            Assert.InRange(left, 3500, 3600);
            // Assert.False on an XOR asserts that both sides agree: a video can be watched exactly
            // when the seconds left exceed the battle stop interval; with an interval of 600, 3590
            // left must allow it.
            Assert.False(Main.Instance.Session.ServerStop.CanWatchVideo() ^ left > DataHelper.StopServer.GetBattleStopTimeInterval());
            gui.CloseActiveDialogs();
        }

        [Fact]
        public void CaptchaAskedAfterABattleIsPassedWithTheRightAnswer()
        {
            IGuiManager gui = Gui();
            ReloadOnOwnServer();
            // The captcha is required on the server for this player before the battle, so the
            // location sent after it brings the quiz.
            _server.RequireCaptcha(Main.Instance.Session.Owner.Id);
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToTravelPointTask(1, ResourcesCollection.CreateEmpty()));
            FightAndGoBack();

            // After the battle the location's captcha state brings the quiz; its answers are equipment tiers.
            CaptchaDialog captcha = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<CaptchaDialog>(dialog => captcha = dialog));
            // Assert.Single returns the only answer slot and fails if the quiz shows more than
            // one.
            CaptchaSlot slot = Assert.Single(captcha.GetComponentsInChildren<CaptchaSlot>(true));
            slot.Checked = true;
            captcha.ConfirmClick();
            float deadline = Time.realtimeSinceStartup + 30f;
            // Unity's == reports a destroyed object as null, so the loop ends once the dialog
            // object is destroyed or the time runs out.
            PlayerLoop.Run(() => captcha == null || Time.realtimeSinceStartup > deadline);
            Assert.False(gui.HasDialog<CaptchaDialog>());
            Assert.True(Main.Instance.Session.Captcha.CheckForBattleDebuff());
        }

        [Fact]
        public void ServerMovingItsPlayersMakesTheClientSaveTheNewUrlAndStartThere()
        {
            Assert.True(StartGame());
            ReloadOnOwnServer();
            // A second server with the same settings file on its own free port, started before the
            // move so its url answers.
            var other = new global::Server.GameServer(FreePort(), File.ReadAllBytes(Path.Combine(Root(), "data", "settings.bin")));
            other.Start();
            // The own server now tells its players to move to the other url; the reload that
            // follows goes through that move.
            _server.MovePlayersTo(other.Url);

            bool loaded = false;
            Action onLoaded = () => loaded = true;
            Main.Instance.SceneController.OnGameInitComplete += onLoaded;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => loaded || Time.realtimeSinceStartup > deadline);
            Main.Instance.SceneController.OnGameInitComplete -= onLoaded;
            // The move is cleared after the reload, so ReloadOnOwnServer at the end lands on this
            // class's server again.
            _server.MovePlayersTo(null);

            Assert.True(loaded);
            Assert.Equal(other.Url, GameSettings.GameUrls.ServerUrl);
            // The new url must also be saved under the last server url key in shared data, not
            // only held in the game's settings.
            Assert.Equal(other.Url, SharedData.Common.LoadString(GameUrls.LastServerUrlKey, string.Empty));
            ReloadOnOwnServer();
            // The other server is stopped only after the game is back on this class's server.
            other.Stop();
        }

        [Fact]
        public void TheServersTutorialTakesATapOnItsTravelPointAndEndsWithTheAttackOnIt()
        {
            IGuiManager gui = Gui();
            ReloadOnOwnServer();
            // The tutorial is started on the server for the player the first reload brought; the
            // second reload fetches the location with the tutorial in it.
            _server.StartTutorial(Main.Instance.Session.Owner.Id);
            ReloadOnOwnServer();
            var tutorial = Main.Instance.Session.Tutorial;
            Assert.True(tutorial.IsUnderMainTutorial(global::Server.GameServer.TutorialId));
            Assert.NotNull(gui.TutorialGui.GetTutorialView());
            // Exactly one current action must be scheduled, of the go-to-available-battle kind; it
            // is kept to check its completion later.
            BaseTutorialAction step = Assert.IsType<TutorialActionGoToAvailableBattle>(Assert.Single(ScheduledTutorialEntity.GetCurrentActions()));
            // A tap lands on the tutorial's layer, which hands it to the step and passes it on only
            // to what the step points at: the map button first, then the zone's button.
            Action<GameObject> tap = ui => gui.TutorialGui.GetTutorialView().OnPointerClick(
                    new UnityEngine.EventSystems.PointerEventData(null) { pointerCurrentRaycast = new UnityEngine.EventSystems.RaycastResult { gameObject = ui } });
            int mapClicks = 0;
            Button map = new GameObject("ButtonMap").AddComponent<Button>();
            map.onClick.AddListener(() => mapClicks++);
            tap(map.gameObject);
            tap(map.gameObject);
            // One click from two taps shows the second tap on the map button was held back.
            Assert.Equal(1, mapClicks);
            UnityEngine.Object.Destroy(map.gameObject);

            // The step leads to the first point open for a PvE battle; a tap on it ends the step.
            TravelZone zone;
            TravelPoint point;
            // Finds an available point of type PVE, giving its zone and the point through the out
            // parameters; the false and null arguments are passed as they stand.
            Main.Instance.Session.TravelMap.GetAvailableTravelPoint(out zone, out point, false, new[] { TravelPoint.Types.Type.PVE }, null);
            Main.Instance.Session.TravelMap.ShowZoneMap(zone.ZoneId);
            tap(Main.Instance.ScreenManager.GetScreen<BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                .Single(view => view.name == "TravelPoint" + point.Id).gameObject);
            Assert.True(step.IsComplete());
            // After one more frame the completed step must be gone from the current actions.
            PlayerLoop.RunFrames(1);
            Assert.Empty(ScheduledTutorialEntity.GetCurrentActions());

            // The attack on the point tells the server the step is passed: its state ends the tutorial.
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToTravelPointTask(point.Id, ResourcesCollection.CreateEmpty()));
            FightAndGoBack();
            // After the battle both the main tutorial flag and the tutorial view are gone.
            Assert.False(tutorial.IsUnderMainTutorial());
            Assert.Null(gui.TutorialGui.GetTutorialView());
        }

        [Fact]
        public void ANewerClientInTheStoreBringsTheUpdateButtonWhichOpensTheUpdateDialog()
        {
            IGuiManager gui = Gui();
            StartServer();
            // The update is offered for one reload only and switched off right after it.
            _server.OfferUpdate(true);
            ReloadOnOwnServer();
            _server.OfferUpdate(false);
            AddMainButtons(ButtonType.UpdateGameAvailable);
            // The button is found because it was just added; activeSelf then shows whether the
            // location's state turned it on.
            Button update = Game.Instance.GetMainScreen().GetContextButton(ButtonType.UpdateGameAvailable).Value.button;
            Assert.True(update.gameObject.activeSelf);
            update.onClick.Invoke();
            UpdateGameDialog dialog = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<UpdateGameDialog>(opened => dialog = opened));
            dialog.OnUpdateClicked();
            // A click on update closes the update dialog.
            Assert.False(gui.HasDialog<UpdateGameDialog>());

            // The authorization tells the client version again: no newer one, no button.
            ReloadOnOwnServer();
            // The reload builds a new main screen, so the button is added again before the check.
            AddMainButtons(ButtonType.UpdateGameAvailable);
            Assert.False(Game.Instance.GetMainScreen().GetContextButton(ButtonType.UpdateGameAvailable).Value.button.gameObject.activeSelf);
        }

        [Fact]
        public void TheRandomUnitGoodsCardShowsItsUnitsPotentialRangeAndItsBuyButton()
        {
            IGuiManager gui = Gui();
            // What the good's shop card does on a tap: its info from the settings' reward pack and generated unit.
            var good = (RandomRewardGoodEntity) DataHelper.Shop.GetShopGood(global::Server.GameServer.RandomUnitGoodId);
            // TryPurchaseWithResult on this good returns its info dialog, and IsType fails on any
            // other result.
            var dialog = Assert.IsType<RandomUnitInfoDialog>(good.TryPurchaseWithResult());
            Assert.Equal(good.GetName(), dialog.GetComponentsInChildren<Text>(true).First(text => text.name == "_unitNameLabel").text);
            // The range read through the good's RandomUnitGood view must match the server's
            // minimum and maximum potential.
            Sh.Settings.IntRange potential = good.As<RandomUnitGood>().GetPotentialRange();
            Assert.Equal(global::Server.GameServer.GeneratedUnitMinPotential, potential.Min);
            Assert.Equal(global::Server.GameServer.GeneratedUnitMaxPotential, potential.Max);
            Assert.True(dialog.GetPurchaseButton().gameObject.activeSelf);
            gui.CloseActiveDialogs();
        }

        [Fact]
        public void ATapOnAUnitOpensItsInfoWithItsName()
        {
            IGuiManager gui = Gui();
            ReloadOnOwnServer();
            // First throws if every unit of the location is a child.
            Sh.Units.Unit unit = Game.Instance.Location.Units.First(item => !item.IsChild());
            bool exceptionLogged = false;
            // Only exceptions whose stack trace mentions Unit set the flag while the tap is
            // handled.
            Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == LogType.Exception && stackTrace.Contains("Unit");
            Application.logMessageReceived += onLog;
            // The unit's position is projected by the main camera to screen coordinates and passed
            // to the location state's click handler, as a tap there would.
            Vector3 screen = Game.Instance.MainCamera.WorldToScreenPoint(unit.transform.position);
            Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));
            PlayerLoop.RunFrames(1);
            Application.logMessageReceived -= onLog;

            UnitInfoDialog info = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<UnitInfoDialog>(dialog => info = dialog));
            Assert.False(exceptionLogged);
            // The tapped unit (or one standing with it) by its name; its power reckoned from its weapon.
            Assert.Contains(info.Unit, Game.Instance.Location.Units);
            Assert.Equal(info.Unit.UnitName, info.GetComponentsInChildren<InputField>(true).First(field => field.name == "_unitName").text);
            // The power label must show PowerHelper's figure for the shown unit, called with false
            // as it stands.
            Assert.Equal(Sh.Units.Power.PowerHelper.FromUnit(info.Unit, false).ToString(), info.GetComponentsInChildren<Text>(true).First(text => text.name == "_powerValue").text);

            // A new name goes through the bad-words filter: a good word that holds a bad one is kept, a bad word is starred out.
            InputField name = info.GetComponentsInChildren<InputField>(true).First(field => field.name == "_unitName");
            // Each rename opens editing first, then sets the field's text and submits it.
            info.OnEditUnitNameClick();
            name.text = "Scunthorpe";
            info.OnUnitNameSubmitted();
            Assert.Equal("Scunthorpe", info.Unit.UnitName);
            info.OnEditUnitNameClick();
            name.text = "Sir Bitch";
            info.OnUnitNameSubmitted();
            Assert.Equal("Sir ***", info.Unit.UnitName);
            // The id is kept because the reload replaces the unit objects.
            int id = info.Unit.Id;
            gui.CloseActiveDialogs();

            // SET_UNIT_NAME kept it on the server: it comes back with the location.
            ReloadOnOwnServer();
            Assert.Equal("Sir ***", Game.Instance.Location.Units.First(item => item.Id == id).UnitName);
        }

        [Fact]
        public void AUnitsNextPotentialIsBoughtFromItsSlotForItsDiamondsAndTheServerKeepsIt()
        {
            IGuiManager gui = Gui();
            ReloadOnOwnServer();
            // First throws unless some grown unit can still raise its potential.
            Sh.Units.Unit unit = Game.Instance.Location.Units.First(item => !item.IsChild() && item.CanIncreasePotential());
            int id = unit.Id;
            int potential = unit.Potential.Id;
            // Diamonds and price are read before the purchase, to check after the reload that
            // exactly the price was taken; with 100 diamonds and a price of 30, 70 must be left.
            int diamonds = Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND];
            int price = unit.GetNextPotential().DiamondCost;
            UnitInfoDialog info = gui.ShowDialog<UnitInfoDialog>();
            info.Init(unit);
            PlayerLoop.RunFrames(1);
            // Single asserts the dialog has one potential slot; its click opens the potential
            // dialog whose purchase runs in the next line.
            info.GetComponentsInChildren<PotentialSlot>(true).Single().OnClick();
            Assert.True(gui.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.UnitInfo.UnitPotentialDialog>(dialog => dialog.OnPurchaseClick()));
            // The client raises the potential id by one at once, before any reload.
            Assert.Equal(potential + 1, unit.Potential.Id);
            gui.CloseActiveDialogs();

            // BUY_SETTLER_STAR raised it and took the diamonds on the server too: both come back with the location.
            ReloadOnOwnServer();
            Assert.Equal(potential + 1, Game.Instance.Location.Units.First(item => item.Id == id).Potential.Id);
            Assert.Equal(diamonds - price, Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND]);
        }

        [Fact]
        public void ARuneTappedInAUnitsStorageGoesIntoItsWeaponOnTheServersAnswer()
        {
            IGuiManager gui = Gui();
            ReloadOnOwnServer();
            // The first grown unit that is not in a queue.
            Sh.Units.Unit unit = Game.Instance.Location.Units.First(item => !item.IsChild() && !item.InQueue);
            var info = gui.ShowDialog<UnitInfoDialog>();
            info.Init(unit);
            info.ShowInventory();
            PlayerLoop.RunFrames(1);
            // The server's rune in the unit dialog's storage page: a tap opens its info (with its group's battle class) for this unit.
            bool exceptionLogged = false;
            // Here any exception counts, whatever its stack trace.
            Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == LogType.Exception;
            Application.logMessageReceived += onLog;
            info.GetComponentsInChildren<Sh.UnityUI.Inventory.InventoryCarouselItem>(true)
                .First(item => item.name == "InventoryItem_Rune_" + global::Server.GameServer.FireRuneId)
                .GetComponentInChildren<Button>(true).onClick.Invoke();
            Application.logMessageReceived -= onLog;
            Assert.False(exceptionLogged);
            RuneInfoDialog runeInfo = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<RuneInfoDialog>(dialog => runeInfo = dialog));
            runeInfo.OnUseClicked();
            ConfirmRuneInsertionDialog confirm = null;
            Assert.True(gui.TryPerformActionOnActiveDialog<ConfirmRuneInsertionDialog>(dialog => confirm = dialog));
            confirm.OnConfirmed();
            // The rune leaves storage as soon as the insertion is confirmed, before the server's
            // answer.
            Assert.Empty(Game.Instance.Location.Storage.Runes);

            Sh.Units.UnitEquipment weapon = unit.GetEquipmentContainer().GetCurrentWeapon();
            float deadline = Time.realtimeSinceStartup + 30f;
            // The wait ends when the weapon's entry has a rune id, set by the server's answer, or
            // after 30 seconds.
            PlayerLoop.Run(() => weapon.EquipmentEntry.HasRuneId || Time.realtimeSinceStartup > deadline);
            Assert.Equal(global::Server.GameServer.FireRuneId, weapon.EquipmentEntry.RuneId);
            // Assert.Single requires exactly one rune result on the weapon, of the fire rune's
            // group.
            Assert.Equal(global::Server.GameServer.FireRuneGroupId, Assert.Single(weapon.EquipmentEntry.ApplyRuneResultsList).GroupId);
            Assert.False(gui.HasDialog<ConfirmRuneInsertionDialog>());
            gui.CloseActiveDialogs();

            // The server keeps it in the weapon: it comes back with the location.
            int id = unit.Id;
            ReloadOnOwnServer();
            // The weapon is looked up again on the reloaded unit by its kept id.
            weapon = Game.Instance.Location.Units.First(item => item.Id == id).GetEquipmentContainer().GetCurrentWeapon();
            Assert.Equal(global::Server.GameServer.FireRuneId, weapon.EquipmentEntry.RuneId);
            Assert.Equal(global::Server.GameServer.FireRuneGroupId, Assert.Single(weapon.EquipmentEntry.ApplyRuneResultsList).GroupId);
        }

        /// <summary>
        /// Plays the started battle to its end screen, then goes back from it to the location.
        /// </summary>
        private static void FightAndGoBack()
        {
            // Up to 20000 single frames are run, stopping early at the battle end screen; the
            // assertion below fails if the battle never ended.
            for (int frame = 0; frame < 20000 && !Main.Instance.ScreenManager.IsCurrentScreen<BattleEndScreen>(); frame++)
            {
                PlayerLoop.RunFrames(1);
            }
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<BattleEndScreen>());
            bool back = false;
            Action onBack = () => back = true;
            // The handler is added before BackClicked starts the way back, and removed after the
            // wait so later reloads leave it alone.
            Main.Instance.SceneController.OnGameInitComplete += onBack;
            UnityEngine.Object.FindObjectOfType<BattleEndScreen>().BackClicked();
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline);
            Main.Instance.SceneController.OnGameInitComplete -= onBack;
        }

        /// <summary>
        /// Puts the main buttons on the main screen as its prefab holds them; the location's state wires them.
        /// </summary>
        private static void AddMainButtons(params ButtonType[] types)
        {
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            // contextButtons is private and read by reflection; the buttons go into the screen's
            // own list, which GetContextButton then finds them in.
            var buttons = (List<MainScreen.ContextButton>) typeof(MainScreen).GetField("contextButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainScreen);
            foreach (ButtonType type in types)
            {
                // Each button is a new game object named after its type, holding a Button.
                buttons.Add(new MainScreen.ContextButton { type = type, button = new GameObject(type.ToString()).AddComponent<Button>() });
            }
            ((MainStateBase) Game.Instance.Location.StateManager.GetState()).RefreshMainButtons();
        }

        /// <summary>
        /// Gives each GUI test a game on this class's server with no dialog open, and returns
        /// Main's GuiManager.
        /// </summary>
        private static IGuiManager Gui()
        {
            Assert.True(StartGame());
            // A closed dialog gives a queued one (the rating prompt behind the offer) its turn.
            while (Main.Instance.GuiManager.HasActiveDialogs())
                Main.Instance.GuiManager.CloseActiveDialogs();
            return Main.Instance.GuiManager;
        }

        [Fact]
        public void MessageDialogRunsOkAndClosesAfterItsHideAnimation()
        {
            IGuiManager gui = Gui();
            bool ok = false;
            // ShowMessage returns the dialog it opened; the OK action only sets the flag.
            SimpleDialog dialog = GuiFactory.ShowMessage("Caption", "Text", "OK", () => ok = true);
            Assert.True(gui.HasDialog<SimpleDialog>());

            dialog.OnOkButton();
            Assert.True(ok);
            Assert.False(gui.HasActiveDialogs());      // closing counts from the start of the hide
            PlayerLoop.RunFrame(0.5f);                  // the fade ends, the dialog is removed
            // Unity's == reports the destroyed dialog as null.
            Assert.True(dialog == null);
        }

        [Fact]
        public void QueuedDialogWaitsUntilTheOpenOneCloses()
        {
            IGuiManager gui = Gui();
            SimpleDialog first = gui.ShowDialog<SimpleDialog>();
            BaseDialog queued = null;
            // The dialog is queued while another is open, so its callback has not run yet.
            gui.DialogsQueue.ShowQueuedDialog<SimpleDialog>(dialog => queued = dialog);
            Assert.Null(queued);
            Assert.True(gui.DialogsQueue.HasQueuedDialogs());

            first.Hide(true);
            // Hiding the open dialog runs the queue at once: the callback gets a new dialog and
            // the queue is empty.
            Assert.NotNull(queued);
            Assert.NotSame(first, queued);
            Assert.False(gui.DialogsQueue.HasQueuedDialogs());
        }

        [Fact]
        public void CloseCallbacksRunOnceAndCloseActiveDialogsEmptiesTheStack()
        {
            IGuiManager gui = Gui();
            SimpleDialog dialog = gui.ShowDialog<SimpleDialog>();
            gui.ShowDialog<SimpleDialog>();
            int closed = 0;
            // The callback is put on the lower dialog, which the second one covers.
            dialog.AddCloseCallback(() => closed++);

            gui.CloseActiveDialogs();
            // Hiding the already closed dialog again must not run its callback a second time, so
            // the count stays 1.
            dialog.Hide(true);
            Assert.Equal(1, closed);
            Assert.False(gui.HasActiveDialogs());
        }

        [Fact]
        public void TooltipIsShownUnderItsOwnerAndRemovedOnHide()
        {
            IGuiManager gui = Gui();
            SimpleDialog owner = gui.ShowDialog<SimpleDialog>();
            SimpleTooltip tooltip = gui.ShowTooltip<SimpleTooltip>(owner, Vector3.zero).Init("Hint", SimpleTooltip.ArrowPointing.Up);
            // The tooltip is parented to its owner's transform.
            Assert.Same(owner.transform, tooltip.transform.parent);

            tooltip.Hide();
            // One frame of 0.1 seconds is enough for the hidden tooltip to be destroyed.
            PlayerLoop.RunFrame(0.1f);
            Assert.True(tooltip == null);
        }

        [Fact]
        public void TheStoragesCarouselPulledPastItsEdgeSpringsBack()
        {
            IGuiManager gui = Gui();
            var storage = gui.ShowDialog<StorageDialog>();
            PlayerLoop.RunFrames(1);
            RectTransform content = storage.GetComponentInChildren<CarouselScrollRect>(true).content;
            Vector2 rest = content.anchoredPosition;
            // Let go past its edge with no velocity: the elastic movement pulls it back.
            content.anchoredPosition = rest + new Vector2(200f, 0f);
            PlayerLoop.RunFrames(60);
            // After 60 frames it must be back within 1 unit of its rest position.
            Assert.True(Vector2.Distance(rest, content.anchoredPosition) < 1f);
            gui.CloseActiveDialogs();
        }

        [Fact]
        public void TweenPositionEasesToItsTargetThenRunsItsCallbacksOnce()
        {
            var go = new GameObject("Panel");
            // The tween runs from x = -13 to x = 827, a distance of 840 in 0.5 seconds.
            go.transform.localPosition = new Vector3(-13, 0);
            int finished = 0;
            TweenPosition tween = TweenPosition.Begin(go, 0.5f, new Vector3(827, 0));
            tween.method = UITweener.Method.EaseOut;
            tween.onFinished = new List<EventDelegate> { new EventDelegate(() => finished++) };

            PlayerLoop.RunFrame(0.25f);
            // A linear tween at half time would be at -13 + 840 / 2 = 407; ease out moves faster
            // at first, so it must be past that.
            Assert.True(go.transform.localPosition.x > 407);   // eased out: past the half way at half time
            Assert.Equal(0, finished);
            PlayerLoop.RunFrame(0.25f);
            PlayerLoop.RunFrame(0.25f);
            // Two more quarter-second frames take the time to 0.75 seconds, past the 0.5 second
            // duration, so x is exactly 827 and the callback has run once.
            Assert.Equal(827, go.transform.localPosition.x);
            Assert.Equal(1, finished);
            UnityEngine.Object.Destroy(go);
        }

        [Fact]
        public void ReplacementsNumberRepeatedKeysAndMergeDifferingValuesIntoRanges()
        {
            var min = new AbilityDescriptionReplacementsInfo(null);
            min.Add("{dmg}", "5");
            min.Add("{dmg}", "7");
            min.Add("{cd}", "2");
            // A repeated key gets a numbered placeholder: the first {dmg} is 5, {dmg:2} is 7, and
            // {cd} is 2, giving "5/7 in 2".
            Assert.Equal("5/7 in 2", min.Replace("{dmg}/{dmg:2} in {cd}"));

            var max = new AbilityDescriptionReplacementsInfo(null);
            max.Add("{dmg}", "9");
            max.Add("{cd}", "2");
            min.Merge(max);
            // Merging takes each key's first value: {dmg} differs, 5 against 9, and becomes the
            // range "[5-9]"; {cd} is 2 in both and stays "2".
            Assert.Equal("[5-9] in 2", min.Replace("{dmg} in {cd}"));
        }

        [Fact]
        public void CharacterTooltipOffersTheButtonsOfItsTypeButNotHiddenOnesNorVisitingOneself()
        {
            // Any id other than the player's; 7 is added only to make it differ.
            var stranger = new Character(Game.Id + 7, "Rival", 3, 1200, null, null, null);

            CharacterTooltipContext visitOnly = CharacterTooltipContext.CreateWithCopyChangesAndType(stranger, null, CharacterTooltipContext.Type.FakeVisit);
            Assert.True(visitOnly.HasButtons());
            visitOnly.HideButtonByType(CharacterTooltipContext.ButtonType.Visit);
            // Hiding the visit button leaves this context type with no buttons.
            Assert.False(visitOnly.HasButtons());

            var self = new Character(Game.Id, "Me", 3, 1200, null, null, null);
            // The same context type for the player's own character has no buttons at all.
            Assert.False(CharacterTooltipContext.CreateWithCopyChangesAndType(self, null, CharacterTooltipContext.Type.FakeVisit).HasButtons());
        }

        [Fact]
        public void BuiltTutorialStepKeepsItsSubstepsAndEachActionIsMadeFromItsExtension()
        {
            // AddSubstep starts a second substep, so the scroll action lands in the first and the
            // NPC action in the second.
            TutorialStep step = TutorialStepBuilder.Create()
                .AddActionScrollToUiElement("ShopButton")
                .AddSubstep()
                .AddActionShowNpc("npc_knight", "LID.Tutorial.Hello")
                .Build();

            Assert.Equal(2, step.SubstepsList.Count);
            TutorialAction scroll = step.SubstepsList[0].ActionsList[0];
            // Create is given null and false, false as they stand; the scroll action is not
            // complete when made.
            BaseTutorialAction scrollAction = BaseTutorialAction.Create(scroll, null, false, false);
            Assert.IsType<TutorialActionScrollToUiElement>(scrollAction);
            Assert.Equal(TutorialAction.Types.Type.TUTORIAL_SCROLL_TO_UI_ELEMENT, scrollAction.Type);
            Assert.False(scrollAction.IsComplete());

            // A kind this client has no action for (the NPC's bubble) completes at once.
            BaseTutorialAction npc = BaseTutorialAction.Create(step.SubstepsList[1].ActionsList[0], null, false, false);
            Assert.Equal(TutorialAction.Types.Type.TUTORIAL_SHOW_NPC, npc.Type);
            Assert.True(npc.IsComplete());
        }

        // ---- start on the stand-ins ----

        /// <summary>
        /// Points the game at this class's server (another class may have started it on its own)
        /// and starts it again there.
        /// </summary>
        private static void ReloadOnOwnServer()
        {
            // Used after tests that must see this class's server state, whatever server the game
            // was on before.
            bool loaded = false;
            Action onLoaded = () => loaded = true;
            GameSettings.GameUrls.ChangeNode(new List<string> { StartServer() });
            Main.Instance.SceneController.OnGameInitComplete += onLoaded;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            float deadline = Time.realtimeSinceStartup + 30f;
            // Waits up to 30 seconds of real time; a reload that never completes only ends the
            // wait, and the caller's assertions then fail.
            PlayerLoop.Run(() => loaded || Time.realtimeSinceStartup > deadline);
            Main.Instance.SceneController.OnGameInitComplete -= onLoaded;
        }

        private static bool StartGame()
        {
            // On this class's own server: a server of another class holds another player's state.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && GameSettings.GameUrls.ServerUrl == StartServer())
            {
                return true;
            }

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                // Before Main exists, the url is saved under the key where the game keeps its last
                // server url, and the main scene is then created.
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                global::Start.Program.CreateMainScene();
            }
            else
            {
                // A running game is pointed at the server through the node list and reloaded.
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            // The handler is added before any frame runs, so the completion is seen during the
            // frames of the wait below.
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                // The server is given a free port and the bytes of the settings file in the
                // project's data folder.
                _server = new global::Server.GameServer(FreePort(), File.ReadAllBytes(Path.Combine(Root(), "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; it is read from the bound endpoint
            // and the listener is stopped, freeing the port for the server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The project's folder (the data folder is in it).
        /// </summary>
        private static string Root()
        {
            // Walks up from the test's base directory until a folder holds Sh.csproj; if none
            // does, directory ends null and reading FullName throws.
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
            {
                directory = directory.Parent;
            }
            return directory.FullName;
        }
    }
}
