using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// The started game's screens of other players and of the game master (on the server stand-in):
    /// the profile and attack log from the main screen, the rating top and a player's tooltip in
    /// it leading to that player's profile and castle; the battle map's PvP point scouting the server's
    /// other player; the custom fight dialog's teams and their
    /// battle; the settings' accounts linked through the server; then the custom fight rows' rules.
    /// </summary>
    [Collection("PlayerLoop")]
    public class ScreensTests
    {
        private static global::Server.GameServer _server;

        [Fact]
        public void MainScreensProfileAndAttackLogShowTheServersAnswers()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.CloseActiveDialogs();
            MainScreen mainScreen = Game.Instance.GetMainScreen();

            // The level bar's profile: the owner's as the server sends it.
            mainScreen.OnProfileClick();
            ProfileDialog profile = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ProfileDialog>(dialog => profile = dialog));
            Text name = Named<Text>(profile, "_characterNameLabel");
            Assert.True(RunUntil(() => name.text == Main.Instance.Session.Owner.Name));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The attack log's main button (as the screen's prefab holds it): no battles yet, on either tab.
            var buttons = (List<MainScreen.ContextButton>) typeof(MainScreen).GetField("contextButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainScreen);
            if (!buttons.Any(button => button.type == ButtonType.AttackLog))
            {
                buttons.Add(new MainScreen.ContextButton { type = ButtonType.AttackLog, button = new GameObject("AttackLog").AddComponent<Button>() });
            }
            ((MainStateBase) Game.Instance.Location.StateManager.GetState()).RefreshMainButtons();
            mainScreen.GetContextButton(ButtonType.AttackLog).Value.button.onClick.Invoke();
            AttackLogDialog log = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<AttackLogDialog>(dialog => log = dialog));
            Text waiting = Named<Text>(log, "_waitForResponseText");
            Assert.True(RunUntil(() => !waiting.gameObject.activeSelf));
            // The defence tab opens first; the attack tab is empty too.
            Assert.Equal(Localization.Get("LID.DefenceLog.Empty"), Named<Text>(log, "_logEmptyLabel").text);
            log.SelectTab(AttackLogPageType.Attack);
            Assert.Equal(Localization.Get("LID.AttackLog.Empty"), Named<Text>(log, "_logEmptyLabel").text);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void RatingTopLeadsThroughAPlayersTooltipToTheirProfileAndCastleAndBack()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.CloseActiveDialogs();
            int strangerId = AnotherPlayer();

            // The battle map's rating button: the players' top comes from the server.
            Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
            Main.Instance.ScreenManager.GetScreen<BattleMapScreen>().ShowRatingDialog();
            RatingAndFriendsDialog rating = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<RatingAndFriendsDialog>(dialog => rating = dialog));
            AddPages(rating);
            // No friends without a Facebook login.
            rating.SelectTab(RatingAndFriendsDialog.PageType.Friends);
            Assert.True(Named<Transform>(rating, "_noFriends").gameObject.activeSelf);
            rating.SelectTab(RatingAndFriendsDialog.PageType.Rating);
            // The stranger's row, scrolled to (the newest player is last of the top).
            Func<PlayersRatingCarouselItem> strangersRow = () =>
            {
                foreach (CharactersRatingCarousel top in rating.GetComponentsInChildren<CharactersRatingCarousel>(true).Where(top => top.IsInitializeComplete()))
                {
                    top.ScrollToItem(entry => entry.Ext.Character.Id == strangerId, false);
                }
                return rating.GetComponentsInChildren<PlayersRatingCarouselItem>(true).FirstOrDefault(item => item.Data != null && item.Data.Ext.Character.Id == strangerId);
            };
            Assert.True(RunUntil(() => strangersRow() != null));

            // The row's tooltip: the profile button shows the stranger's profile from the server.
            strangersRow().OnClick();
            Named<Button>(Tooltip(), "_profileButton").onClick.Invoke();
            ProfileDialog profile = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ProfileDialog>(dialog => profile = dialog));
            Text name = Named<Text>(profile, "_characterNameLabel");
            Assert.True(RunUntil(() => name.text == "Player" + strangerId));

            // Closing the profile goes back to the rating; the visit button loads the stranger's castle.
            profile.Hide(true);
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<RatingAndFriendsDialog>(dialog => rating = dialog));
            AddPages(rating);
            rating.SelectTab(RatingAndFriendsDialog.PageType.Rating);
            Assert.True(RunUntil(() => strangersRow() != null));
            strangersRow().OnClick();
            Named<Button>(Tooltip(), "_visitButton").onClick.Invoke();
            Assert.True(RunUntil(() => Main.Instance.ScreenManager.IsCurrentScreen<VisitScreen>()));
            Assert.IsType<VisitedLocation>(Game.Instance.Location);
            Assert.Equal(strangerId, Game.Instance.Location.Owner.Id);

            bool home = false;
            Action onHome = () => home = true;
            Main.Instance.SceneController.OnGameInitComplete += onHome;
            Main.Instance.ScreenManager.GetScreen<VisitScreen>().HandleGoHome();
            RunUntil(() => home);
            Main.Instance.SceneController.OnGameInitComplete -= onHome;
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
            Assert.Equal(Game.Id, Game.Instance.Location.Owner.Id);
        }

        [Fact]
        public void BattleMapPvpPointScoutsTheServersOpponentsCastleAndGoesHome()
        {
            Assert.True(StartGame());
            // Another player on the server: the travel map of the next location has them at the PvP point.
            int opponentId = AnotherPlayer();
            bool loaded = false;
            Action onLoaded = () => loaded = true;
            Main.Instance.SceneController.OnGameInitComplete += onLoaded;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            Assert.True(RunUntil(() => loaded));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The point's tooltip fills from the server's point info; its visit button scouts the opponent.
            Action scout = () =>
            {
                Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
                Main.Instance.ScreenManager.GetScreen<BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                    .Single(view => view.name == "TravelPoint" + global::Server.GameServer.PvpPointId).HandleClick();
                PvpTravelPointTooltip tooltip = UnityEngine.Object.FindObjectsOfType<PvpTravelPointTooltip>().Last(item => item.gameObject.activeSelf);
                Assert.True(RunUntil(() => Named<Text>(tooltip, "_nickName").text == "Player" + opponentId));
                tooltip.OnPvpVisitClicked();
                Assert.True(RunUntil(() => Main.Instance.ScreenManager.IsCurrentScreen<ScoutScreen>()));
                PlayerLoop.RunFrames(1);
            };
            scout();
            ScoutedLocation scouted = Assert.IsType<ScoutedLocation>(Game.Instance.Location);
            Assert.Equal(opponentId, scouted.Owner.Id);
            // Our squad (the barracks' units) against theirs.
            Assert.NotEmpty(scouted.AttackerUnits);
            Assert.NotEmpty(scouted.Rooms.Find(room => room.Room.Type == Sh.Settings.Room.Types.Type.BARRACKS).GetWorkers());

            // Home: our castle again.
            loaded = false;
            Main.Instance.ScreenManager.GetScreen<ScoutScreen>().HandleGoHome();
            Assert.True(RunUntil(() => loaded));
            Assert.Equal(Game.Id, Game.Instance.Location.Owner.Id);

            // The attack: the server's battle of the two squads, played on the battle screen, then home.
            Main.Instance.GuiManager.CloseActiveDialogs();
            scout();
            Main.Instance.ScreenManager.GetScreen<ScoutScreen>().OnAttack();
            Assert.True(RunUntil(() => Main.Instance.BattleState.IsInBattle()));
            for (int frame = 0; frame < 20000 && !Main.Instance.ScreenManager.IsCurrentScreen<BattleEndScreen>(); frame++)
            {
                PlayerLoop.RunFrames(1);
            }
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<BattleEndScreen>());
            Assert.Equal(Sh.Settings.BattleType.PVP_BATTLE_TYPE, Main.Instance.BattleState.GetCurrentBattleType());
            loaded = false;
            UnityEngine.Object.FindObjectOfType<BattleEndScreen>().BackClicked();
            Assert.True(RunUntil(() => loaded));
            Main.Instance.SceneController.OnGameInitComplete -= onLoaded;
            Assert.Equal(Game.Id, Game.Instance.Location.Owner.Id);
        }

        [Fact]
        public void CustomFightLoadsTheSavedTeamsAndTheServersBattleOfThemIsPlayed()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.CloseActiveDialogs();
            // The game master's saved teams: the file in the persistent data path comes before the bundled one.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "custom_fight_settings.json"),
                "{\"BattleType\": \"PVE_BATTLE_TYPE\", \"Attackers\": [{\"name\": \"hero\", \"stats\": \"HEALTH/100\", \"waves\": \"0/2\"}]," +
                " \"Defenders\": [{\"name\": \"guard\", \"stats\": \"HEALTH/50\"}]}");

            // Nothing in the game opens the dialog or takes its request: the test stands for the game master's
            // tool, which sends the request and plays the battle the server answers with.
            CustomFightDialog dialog = Main.Instance.GuiManager.ShowDialog<CustomFightDialog>();
            Dropdown mode = Named<Dropdown>(dialog, "_attackerBattleModeDropdown");
            mode.captionText = mode.gameObject.AddComponent<Text>();   // the dropdown's label, as the prefab holds it
            AttackResultResponse answer = null;
            dialog.GoToCustomFightAction = request =>
            {
                var send = new ExtendedGameRequest<StartCustomBattleRequest>(BaseRequest.Types.Type.START_CUSTOM_BATTLE, StartCustomBattleRequest.Cmd, request);
                send.SetCustomCompleteDelegate(AttackResultResponse.Cmd, response => answer = response, error => { }, other => { });
                ServerConnector.Instance.Send(send);
            };
            dialog.LoadFromJson();
            File.Delete(Path.Combine(Application.persistentDataPath, "custom_fight_settings.json"));
            dialog.OnAddDefender();
            Assert.Equal("Attacker 1/90", Named<Text>(dialog, "_attackerCountText").text);
            Assert.Equal("Defender 2/90", Named<Text>(dialog, "_defenderCountText").text);
            dialog.OnFight();
            Assert.True(RunUntil(() => answer != null));

            // Two heroes (one row, two in its wave), the loaded guard and the added defender with no name.
            Assert.Equal(new[] { "hero", "hero", "guard", "unit 4" }, answer.Battle.ObjectsList.Select(unit => unit.Unit.Name));
            Main.Instance.GuiManager.CloseActiveDialogs();
            Main.Instance.SceneController.GoToBattle(Sh.Battle.BattleData.CreateWithInitialState(answer.Battle), ResourcesCollection.CreateEmpty());
            Assert.True(RunUntil(() => Main.Instance.ScreenManager.IsCurrentScreen<BattleEndScreen>()));
            bool back = false;
            Action onBack = () => back = true;
            Main.Instance.SceneController.OnGameInitComplete += onBack;
            UnityEngine.Object.FindObjectOfType<BattleEndScreen>().BackClicked();
            RunUntil(() => back);
            Main.Instance.SceneController.OnGameInitComplete -= onBack;
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
        }

        [Fact]
        public void CustomFightRowGivesAUnitPerWaveCountWithTheDefaultStatsAndATeamStopsAtNinety()
        {
            Assert.True(StartGame());
            CustomFightDialog dialog = Main.Instance.GuiManager.ShowDialog<CustomFightDialog>();
            dialog.OnAddAttacker();
            CustomFightUnit row = dialog.GetComponentsInChildren<CustomFightUnit>().Single();
            Named<InputField>(row, "_wavesField").text = "1/2,3";
            Named<InputField>(row, "_statsField").text = "HEALTH/7";
            Named<InputField>(row, "_mobField").text = "5/3";

            var units = row.GetUnitsData();
            Assert.Equal(new[] { 1, 1, 3 }, units.Select(unit => unit.WaveNum));
            Assert.All(units, unit => Assert.Equal(new[] { "HEALTH/7", "SPEED/3", "FIGHTER/1" }, unit.StatsList.Select(stat => stat.Type + "/" + stat.Value)));
            Assert.All(units, unit => Assert.Equal("5/3", unit.Mob.MobId + "/" + unit.Mob.Level));

            for (int i = 0; i < 90; i++)
            {
                dialog.OnAddAttacker();
            }
            Text count = Named<Text>(dialog, "_attackerCountText");
            Assert.Equal("Attacker 90/90", count.text);
            dialog.RemoveUnit(row);
            Assert.Equal("Attacker 89/90", count.text);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void SettingsAccountsListThePlatformAccountThatTheServerLinksAfterItsSignIn()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.CloseActiveDialogs();
            Main.Instance.GuiManager.ShowDialog<Sh.UI.SettingsDialog>().OnAccountsClick();
            AccountsDialogLinkage accounts = null;
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<AccountsDialogLinkage>(dialog => accounts = dialog));
            int checkedGame = 0;
            Sh.ServerInteraction.Commands.CheckAccountsCommand.DeviceAccountGameIdDelegate onChecked = gameId => checkedGame = gameId;
            Sh.ServerInteraction.Commands.CheckAccountsCommand.OnDeviceAccountGameId += onChecked;

            // The link button signs in on the platform (no Android runtime here answers); the platform's
            // callback names the account, which the client checks with the server: a new one is linked to this game.
            accounts.OnLinkClick();
            string account = Guid.NewGuid().ToString("N");
            var platform = new GameObject("AuthorizationDelegate");
            platform.AddComponent<AuthorizationDelegate>().ContinueAccountsProcess("UA|" + account + "|Gamer|");
            UnityEngine.Object.Destroy(platform);
            Text list = Named<Text>(accounts, "_accounts");
            Assert.True(RunUntil(() => checkedGame != 0 && list.text.Contains("GOOGLE_ACCOUNT: Gamer")));
            Sh.ServerInteraction.Commands.CheckAccountsCommand.OnDeviceAccountGameId -= onChecked;
            Assert.Equal(Game.Id, checkedGame);
            Assert.True(AccountsManager.Instance.IsLinkedAccount(AccountType.GOOGLE_ACCOUNT, account));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        // ---- helpers ----

        /// <summary>
        /// The dialog's pages as its prefab holds them (a blank dialog has one page of the base kind).
        /// </summary>
        private static void AddPages(RatingAndFriendsDialog rating)
        {
            typeof(RatingAndFriendsDialog).GetField("_pages", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rating, new AbstractRatingPage[]
            {
                Page<PlayerTopRatingPage>(rating, RatingAndFriendsDialog.PageType.Rating), Page<FriendsPage>(rating, RatingAndFriendsDialog.PageType.Friends)
            });
        }

        private static T Page<T>(RatingAndFriendsDialog dialog, RatingAndFriendsDialog.PageType type) where T : AbstractRatingPage
        {
            T page = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<T>(typeof(T).Name), dialog.transform);
            typeof(AbstractRatingPage).GetField("_pageType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, type);
            foreach (Button button in page.GetComponentsInChildren<Button>(true).Where(button => button.image == null))
            {
                button.image = button.gameObject.AddComponent<Image>();   // a button's own image, as the editor makes buttons
            }
            // The rows' place badges: a colour for the common places and one for each prize place.
            var rowPrefabs = page.GetComponentsInChildren<CharactersRatingCarousel>(true).Select(carousel => (Component) typeof(BaseCarousel<RatingTopCharacterContainerDefault.RatingEntry, PlayersRatingCarouselItem>)
                .GetField("ItemPrefab", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(carousel));
            foreach (RatingPlace place in rowPrefabs.Append(page).SelectMany(owner => owner.GetComponentsInChildren<RatingPlace>(true)))
            {
                typeof(RatingPlace).GetField("_placesColors", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(place, new Palette.Elements[4]);
            }
            return page;
        }

        private static CharacterTooltip Tooltip()
        {
            return UnityEngine.Object.FindObjectsOfType<CharacterTooltip>().Last(tooltip => tooltip.gameObject.activeSelf);   // the newest
        }

        /// <summary>
        /// The dialog's content of that field's name (blank content is named after the fields).
        /// </summary>
        private static T Named<T>(Component owner, string name) where T : Component
        {
            return owner.GetComponentsInChildren<T>(true).First(item => item.name == name);
        }

        private static bool RunUntil(Func<bool> done)
        {
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => done() || Time.realtimeSinceStartup > deadline);
            return done();
        }

        /// <summary>
        /// Another player (own device) authorizes on the game's server; their game id.
        /// </summary>
        private static int AnotherPlayer()
        {
            byte[] authorize = new global::Server.WireWriter().Int(1, (int) BaseRequest.Types.Type.AUTHORIZE).Int(2, 1)
                .Message(101, new global::Server.WireWriter().String(1, Guid.NewGuid().ToString("N"))).ToArray();
            using (var http = new System.Net.Http.HttpClient())
            {
                byte[] answer = http.PostAsync(GameSettings.GameUrls.ServerUrl, new System.Net.Http.ByteArrayContent(authorize)).Result.Content.ReadAsByteArrayAsync().Result;
                return (int) global::Server.WireMessage.Parse(answer).GetMessages(1)[1].GetMessage(101).GetInt(1);
            }
        }

        // ---- start on the stand-ins ----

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
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                global::Start.Program.CreateMainScene();
            }
            else
            {
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
            return RunUntil(() => initComplete);
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();
                DirectoryInfo root = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(root.FullName, "Sh.csproj")))
                {
                    root = root.Parent;
                }
                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(root.FullName, "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }
    }
}
