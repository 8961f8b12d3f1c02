/*
 * Drives the game client's tourney, crusade, festival, lottery, portal and invasion code end to
 * end against an in-process GameServer on a loopback port, and also checks some models built by
 * hand without any session. The session tests call StartGame, which starts the shared server once,
 * points the game's node list at it and then creates or reloads the main scene. They then act
 * through handlers, UI methods and private fields reached by reflection, while PlayerLoop.Run
 * pumps frames until a condition holds or a realtime deadline passes. Tests that change static
 * GameServer settings (minimum level, wait and phase seconds) restore them in finally blocks, so
 * the next test sees the defaults again. The "PlayerLoop" collection keeps these tests from
 * running in parallel over the shared Main and Game singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sh.Crusade;
using Sh.Festivals;
using Sh.Festivals.RatingTop;
using Sh.Festivals.TravelZone;
using Sh.Lottery;
using Sh.Portal;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tourney;
using Sh.UnityUI.Dialogs.PveActionProgress;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    using Character = Sh.ServerInteraction.Character;
    using CharacterWithClan = Sh.ServerInteraction.CharactersWithClansInfo.Types.CharacterWithClan;
    using Lottery = Sh.Settings.Lottery;
    using UnavailableReason = Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason;

    /// <summary>
    /// Tourney, crusade, festivals, lottery, portal and PvE progress through the game's own code;
    /// the tests that need a session start the game against the server stand-in.
    /// </summary>
    [Collection("PlayerLoop")]
    public class EventsTests
    {
        /// <summary>
        /// Created lazily by StartServer and never stopped in this class, so every test after the
        /// first talks to the same server and sees the player state earlier tests left there.
        /// </summary>
        private static global::Server.GameServer _server;

        // ---- jobs ----

        [Fact]
        public void TourneyStateComesFromTheServerThroughItsHandler()
        {
            // Each test needs a live location first; a false result means the scene did not finish
            // loading within 30 seconds of real time.
            Assert.True(StartGame());
            TourneyManager tourney = Main.Instance.Session.TourneyManager;
            // Feeding states straight into ProcessState goes through the same handler the server's
            // answers use, with no request sent.
            tourney.ProcessState(WaitingForStart(1));
            // An UNAVAILABLE state built locally carries no reason extension, and the next line
            // asserts that it reads as DISABLED. That lets the wait below tell the server's real
            // answer apart from this local one.
            tourney.ProcessState(new TourneyState(TourneyStateType.TOURNEY_STATE_UNAVAILABLE, 0));
            Assert.Equal(UnavailableReason.TOURNEY_UNAVAILABLE_REASON_DISABLED, Unavailable(tourney).GetReason());

            // The request only goes out here; the answer is processed while PlayerLoop.Run pumps
            // frames below.
            Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
            float deadline = Time.realtimeSinceStartup + 30f;
            // The wait ends when the reason changes or after 30 seconds of real time. A timeout
            // does not throw here, so the assertion that follows is the one that fails.
            PlayerLoop.Run(() => Unavailable(tourney).GetReason() != UnavailableReason.TOURNEY_UNAVAILABLE_REASON_DISABLED
                                 || Time.realtimeSinceStartup > deadline);

            // TourneyMinLevel is left at the default that the other tests restore, so the server
            // answers that the player does not meet the tourney's requirements.
            Assert.Equal(UnavailableReason.TOURNEY_UNAVAILABLE_REASON_REQUIREMENTS, Unavailable(tourney).GetReason());

            // The current season (a week here) and the player's score in it (the tourney wins').
            tourney.CurrentSeasonState.RefreshCurrentLeadersIfNeeded();
            // Each later wait adds its own offset to the same deadline, so the whole test has one
            // growing time budget rather than a fresh 30 seconds per step.
            PlayerLoop.Run(() => tourney.CurrentSeasonState.HasCurrentPlayerScore() || Time.realtimeSinceStartup > deadline + 10f);
            // The season score must be a whole number of tourney wins. For example, it is 0 for a
            // fresh player or TourneyVictoryScore after one win that an earlier test left on the
            // shared server.
            Assert.Equal(0, tourney.CurrentSeasonState.GetCurrentPlayerScore() % global::Server.GameServer.TourneyVictoryScore);
            // 7 * 24 * 3600 = 604800 seconds, one week; the season must have at least one second
            // left.
            Assert.InRange(tourney.CurrentSeasonState.TimeToCurrentSeasonEnd, 1, 7 * 24 * 3600);
        }

        /// <summary>
        /// Walks one player through food, ticket-purchase and free joins, with leaves and reloads
        /// in between. It checks after each step that the client's resources match what the server
        /// kept.
        /// </summary>
        [Fact]
        public void TourneyRegistrationGoesToTheServerAndBack()
        {
            Assert.True(StartGame());
            TourneyManager tourney = Main.Instance.Session.TourneyManager;
            // Lowered so the player qualifies for registration; the finally block puts back the
            // default of 5 that the first test relies on.
            global::Server.GameServer.TourneyMinLevel = 1;
            try
            {
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                float deadline = Time.realtimeSinceStartup + 30f;
                // Waits for the server's answer to turn the state into NoTourney, the only state
                // from which StartTourney is called here.
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline);
                var noTourney = Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState());
                // The dialog's pages read the tourney currencies: none may throw (the game reloads).
                var exceptionLogged = false;
                // The handler ORs in every log entry of type Exception, so one exception anywhere
                // during the window sets the flag for good.
                UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == UnityEngine.LogType.Exception;
                UnityEngine.Application.logMessageReceived += onLog;
                noTourney.GetUiHelper().TryOpenUi();
                // Ten frames give the dialog time to build its pages, which is when they read the
                // tourney currencies.
                PlayerLoop.RunFrames(10);
                // Unsubscribed before the assertions, so a failing assertion does not leave the
                // handler attached for later tests.
                UnityEngine.Application.logMessageReceived -= onLog;
                Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Dialogs.Tourney.TourneyDialog>());
                Assert.False(exceptionLogged);
                Main.Instance.GuiManager.CloseActiveDialogs();

                // Snapshot taken before the join so the entry fee can be checked as a difference.
                int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
                noTourney.StartTourney(TourneyParticipationType.FOOD);
                // Asserted right after the call, before any frame runs, so the NoTourney state
                // must report the pending join without waiting for the server.
                Assert.True(noTourney.IsWaitingForStart());
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateWaitingForStart || Time.realtimeSinceStartup > deadline + 10f);
                var waiting = Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState());
                // For example, with 1000 food and a price of 100, the location must show 900 once
                // the server confirms the wait.
                Assert.Equal(food - global::Server.GameServer.TourneyFoodPrice, Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
                // Leaving while waiting gives back the whole food price, which the state reports
                // before the leave happens.
                Assert.Equal(global::Server.GameServer.TourneyFoodPrice, waiting.GetRewardForCancel()[ResourceType.FOOD]);

                waiting.LeaveTourney();
                // Leaving brings the state back to NoTourney, so the same object type is checked
                // again before the ticket join.
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline + 20f);
                Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState());

                // No tickets: joining for tickets opens their purchase, whose diamonds buy the ticket that joins.
                int diamonds = Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND]
                        - MoneyUtils.GetDiamondsToBuyResources(ResourceType.TOURNEY_TICKET, 1, Main.Instance.Session.Owner.ThroneRoomGrade);
                // With no tickets held, joining for a ticket does not join at once; it opens
                // BuyTourneyTicketsDialog instead.
                Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState()).StartTourney(TourneyParticipationType.TOURNEY_TICKET);
                // TryPerformActionOnActiveDialog returns false if no such dialog is active, so
                // this also asserts that the purchase dialog opened.
                Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Tourney.BuyTourneyTicketsDialog>(dialog => dialog.OnBuyClick()));
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateWaitingForStart || Time.realtimeSinceStartup > deadline + 30f);
                Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState());
                // Only the ticket price left the diamonds, because the bought ticket was spent on
                // the join.
                Assert.Equal(diamonds, Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND]);
                // The server kept the purchase: the same amounts come back with the location.
                bool reloaded = false;
                // This handler stays subscribed for the rest of the test; later reloads reuse it
                // by setting reloaded back to false first.
                Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
                // A debug reload reloads the location from the server, so the resource checks
                // below test what the server stored, not what the client counted.
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
                PlayerLoop.Run(() => reloaded || Time.realtimeSinceStartup > deadline + 60f);
                Assert.Equal(diamonds, Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND]);
                // The bought ticket was used for the join, so the reloaded location holds none.
                Assert.Equal(0, Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET]);
                // The manager is read again after each reload, because the reload may replace the
                // session's manager.
                tourney = Main.Instance.Session.TourneyManager;
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateWaitingForStart || Time.realtimeSinceStartup > deadline + 70f);
                // The server still had the player waiting after the reload; leaving returns the
                // state to NoTourney for the free join.
                Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState()).LeaveTourney();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline + 80f);

                // The free entry used up and the ticket given back with the location: the dialog's page opens on the
                // ticket side and its join button pays the ticket, not food.
                Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState()).StartTourney(TourneyParticipationType.FREE);
                // The free join must reach WaitingForStart; the server then counts the free entry
                // as used.
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateWaitingForStart || Time.realtimeSinceStartup > deadline + 85f);
                Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState()).LeaveTourney();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline + 88f);
                // Reset so the handler subscribed earlier can report the next reload.
                reloaded = false;
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
                PlayerLoop.Run(() => reloaded || Time.realtimeSinceStartup > deadline + 90f);
                // After leaving the free join, the reloaded location holds one ticket again.
                Assert.Equal(1, Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET]);
                tourney = Main.Instance.Session.TourneyManager;
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline + 95f);
                // Snapshot taken so the check below can show that the join paid with the ticket
                // and left food unchanged.
                food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
                Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState()).GetUiHelper().TryOpenUi();
                // Assigned inside the wait's condition, so when the loop ends it holds the page
                // found on the last frame, or null on timeout.
                Sh.UnityUI.Dialogs.Tourney.Pages.TourneyPageNoTourney page = null;
                PlayerLoop.Run(() => (page = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Dialogs.Tourney.Pages.TourneyPageNoTourney>()) != null || Time.realtimeSinceStartup > deadline + 100f);
                Assert.NotNull(page);
                // The join button picks the payment by itself; the asserts below show that it
                // chose the ticket.
                page.OnJoinButtonClick();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateWaitingForStart || Time.realtimeSinceStartup > deadline + 110f);
                Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState());
                // The only ticket was spent and food is the same as in the snapshot.
                Assert.Equal(0, Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET]);
                Assert.Equal(food, Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
                // Dialogs are closed before leaving so they do not stay open into the next test.
                Main.Instance.GuiManager.CloseActiveDialogs();
                Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState()).LeaveTourney();
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline + 120f);
            }
            finally
            {
                // Restored even when an assertion throws, so later tests see the default minimum
                // level.
                global::Server.GameServer.TourneyMinLevel = 5;
            }
        }

        /// <summary>
        /// Checks the first phase of a tourney that starts at once, then ends it by shortening the
        /// phases.
        /// </summary>
        [Fact]
        public void StartedTourneyRunsItsPhasesWithTheRivalsAndEnds()
        {
            // InStartedTourney leaves the tourney active before the callback runs.
            InStartedTourney(tourney =>
            {
                // Nobody else comes: the tourney starts when its wait is over, with the stand-in's rivals.
                var active = Assert.IsType<Sh.Tourney.States.TourneyStateActive>(tourney.GetState());
                // The count is the player plus the server's fixed number of rivals.
                Assert.Equal(1 + global::Server.GameServer.TourneyRivals, active.GetInfo().ParticipantsCount);
                Assert.Equal(1, active.GetInfo().GetLastPhaseNumber());
                Assert.False(active.PlayerHadAttackedThisPhase());

                // At least a second of the first phase remains, and no more than the phase length
                // the server uses.
                Assert.InRange(active.GetTimeToPhaseEnd(), 1, global::Server.GameServer.TourneyPhaseSeconds);
                Assert.Equal(0, active.GetInfo().GetPlayer().Score);

                // Its phases over, the tourney ends and the player may join a new one.
                EndTourney(tourney);
            });
        }

        /// <summary>
        /// Wins one tourney battle through the real battle scene, checks the score in the tourney
        /// and the season, then ends the tourney and claims the winner's rewards from the news
        /// dialog.
        /// </summary>
        [Fact]
        public void TourneyBattleWonAgainstARivalGivesTheWinnersRewardsAtTheTourneysEnd()
        {
            InStartedTourney(tourney =>
            {
                // Set here for the battle's setup, then reset to the current time once the battle
                // ends, so the later offsets measure from the battle's end.
                float deadline = Time.realtimeSinceStartup + 30f;
                // The arena's scoreboard finds the battlefield in the battle scene; no exception reaches the log (the game would reload).
                var exceptionLogged = false;
                UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == UnityEngine.LogType.Exception;
                UnityEngine.Application.logMessageReceived += onLog;
                // Attacking starts the move to the battle scene; the loop below only runs frames.
                Assert.IsType<Sh.Tourney.States.TourneyStateActive>(tourney.GetState()).Attack(global::Server.GameServer.TourneyRivalFirstId);
                // Bounded by a count of frames rather than realtime, at most 20000 frames,
                // checking for the end screen after each one.
                for (var frame = 0; frame < 20000 && !Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>(); frame++)
                    PlayerLoop.RunFrames(1);
                Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>());
                Assert.Equal(BattleResultType.WIN, Main.Instance.Session.LastBattleResult.Get().Result);

                // Reset so the offsets of the waits below count from the end of the battle, not
                // from its start.
                deadline = Time.realtimeSinceStartup;
                bool back = false;
                Main.Instance.SceneController.OnGameInitComplete += () => back = true;
                // BackClicked returns to the location, which fires OnGameInitComplete once the
                // location has loaded.
                UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Screens.BattleEndScreen>().BackClicked();
                PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline + 60f);
                tourney = Main.Instance.Session.TourneyManager;
                // The null-conditional gives null while the state is not active, and a lifted
                // comparison of null with 0 is false, so the loop keeps running until an active
                // state shows a positive score.
                PlayerLoop.Run(() => (tourney.GetState() as Sh.Tourney.States.TourneyStateActive)?.GetInfo().GetPlayer().Score > 0
                                     || Time.realtimeSinceStartup > deadline + 70f);
                var active = Assert.IsType<Sh.Tourney.States.TourneyStateActive>(tourney.GetState());
                // One win is worth exactly TourneyVictoryScore points.
                Assert.Equal(global::Server.GameServer.TourneyVictoryScore, active.GetInfo().GetPlayer().Score);
                // The server's battle list shows this phase's attack made: no second one this phase.
                Assert.True(active.PlayerHadAttackedThisPhase());
                // The win counts in the season: the player's score and its place in the season's top.
                int player = Main.Instance.Session.Owner.Id;
                // The season score equals one win here, which also shows that no earlier test on
                // the shared server left a season win for this player.
                Assert.Equal(global::Server.GameServer.TourneyVictoryScore, tourney.CurrentSeasonState.GetCurrentPlayerScore());
                int season = tourney.CurrentSeasonState.ActiveOrFinishedSeasonNumber;
                tourney.FullTops.RequestIfNeeded(season);
                // RequestIfNeeded only starts the request; DataLoaded turns true when the server's
                // top has been applied.
                PlayerLoop.Run(() => tourney.FullTops.Get(season).DataLoaded || Time.realtimeSinceStartup > deadline + 80f);
                // Finding the player in the season's top and checking its place both come from the
                // loaded leaders.
                Assert.Equal(1, tourney.FullTops.Get(season).Leaders.GetPlayer(player).Place);

                // At its end the winner's rewards come as news, and are taken from the news dialog.
                EndTourney(tourney);
                // Read once after EndTourney; the messages it holds are filled in as the server's
                // notifications arrive.
                var news = Main.Instance.Session.NewsAggregator;
                // Matches only a tourney rewards message that has rewards and is not yet claimed,
                // so messages from earlier tourneys that were already claimed do not count.
                Func<object, bool> won = state => state is Sh.UnityUI.Dialogs.News.TourneyRewardsNewsMessage rewards && rewards.Rewards.Count > 0 && !rewards.RewardWasClaimed;
                PlayerLoop.Run(() => news.Messages.Any(won) || Time.realtimeSinceStartup > deadline + 100f);
                // Snapshot taken just before claiming, so the difference below is only the claimed
                // reward.
                int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
                Game.Instance.Location.News.ShowNews();
                Scripts.UnityUI.Dialogs.AdminMessages.NewsDialog dialog = null;
                // The lambda stores the active NewsDialog; if none is active, dialog stays null
                // and the next line throws.
                Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Scripts.UnityUI.Dialogs.AdminMessages.NewsDialog>(d => dialog = d);
                // Single requires exactly one matching row; clicking it opens that message's
                // content inside the dialog.
                dialog.GetComponentsInChildren<Scripts.UnityUI.Dialogs.AdminMessages.NewsItemView>(true).Single(row => won(row.GetState())).OnClick();
                // Several news contents may exist in the dialog, and only the one placed directly
                // under the dialog's own transform is the opened message.
                dialog.GetComponentsInChildren<global::UnityUI.Dialogs.News.OneNewsDynamicContent>(true)
                    .Single(content => content.transform.parent == dialog.transform).OnClaimRewardsClick();
                // The winner's food reward is asserted as five times the tourney's food entry
                // price.
                Assert.Equal(food + 5 * global::Server.GameServer.TourneyFoodPrice, Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
                Main.Instance.GuiManager.CloseActiveDialogs();
                // The log handler covers everything from the attack to the claim, and it is
                // removed before the final check.
                UnityEngine.Application.logMessageReceived -= onLog;
                Assert.False(exceptionLogged);
            });
        }

        /// <summary>
        /// One long run through a whole crusade: start with the barracks' squad, hire a mercenary,
        /// win every rival's battle, collect the reward, check the period top, then two refusals
        /// from the server.
        /// </summary>
        [Fact]
        public void CrusadeStartsWithItsSquadHiresAMercenaryWinsItsBattlesAndCollectsTheReward()
        {
            Assert.True(StartGame());
            CrusadeManager crusade = Main.Instance.Session.CrusadeManager;
            float deadline = Time.realtimeSinceStartup + 30f;
            // The crusade's short state arrives after the location, so IsEnabled turns true only
            // while frames run.
            PlayerLoop.Run(() => crusade.IsEnabled || Time.realtimeSinceStartup > deadline);
            // The server's short state, sent after the location: enabled, its price and the running period.
            Assert.True(crusade.IsEnabled);
            Assert.Equal(global::Server.GameServer.CrusadeFoodPrice, crusade.Price.Value);
            // The server's current time must fall inside the crusade's current period, ends
            // included.
            Assert.InRange(GameTime.ServerTime, crusade.PeriodsInfo.CurrentPeriodStartTime, crusade.PeriodsInfo.CurrentPeriodEndTime);
            Assert.False(crusade.HasActive);

            // The crusade dialog's start opens the squad dialog with the barracks' units, which start the crusade.
            crusade.TryOpenUi();
            // The dialog opened by TryOpenUi on the line above is found by type in the scene.
            var crusadeDialog = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeDialog>();
            // Reads a private instance field of the CrusadeDialog by name. The lambda captures the
            // crusadeDialog variable, not its value, so after that variable is reassigned below it
            // reads the new dialog.
            Func<string, object> field = name => typeof(Sh.UnityUI.CrusadeDialog).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(crusadeDialog);
            ((Sh.UnityUI.Dialogs.Crusade.Pages.CrusadePageDefault) ((Sh.UnityUI.SlidingDialogPageContainer) field("_pageContainer")).CurrentPage).StartCrusade();
            // Starting from the squad dialog may raise up to two warnings about an incomplete
            // squad, one for the units and one for the spells, before the start request is sent.
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Dialogs.Crusade.CreateSquad.CreateCrusadeSquadDialog>().OnStartClicked();
            // The squad (and its spells) not full: the warnings' yes starts it as it is.
            for (var warning = 0; warning < 2; warning++)
            {
                // Takes the first warning whose callback is still set, so a warning already
                // answered is skipped.
                var incomplete = UnityEngine.Object.FindObjectsOfType<Sh.UnityUI.IncompleteSquadDialog>().FirstOrDefault(dialog => dialog.OnYesNo != null);
                Action<bool> yes = incomplete?.OnYesNo;
                // The callback is cleared before it is invoked, so the same warning cannot be
                // answered twice in the second pass.
                if (incomplete != null) incomplete.OnYesNo = null;
                // If no warning is showing, yes is null and nothing happens, so the loop also
                // works when the squad is full.
                yes?.Invoke(true);
            }
            PlayerLoop.Run(() => Main.Instance.GuiManager.HasDialog<Sh.UnityUI.CrusadeManagementDialog>() || Time.realtimeSinceStartup > deadline + 20f);
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.CrusadeManagementDialog>());
            // Every worker in the barracks joins the squad, so the active unit count equals the
            // barracks' worker count.
            Assert.Equal(Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.BARRACKS).GetWorkers().Count(), crusade.Active.Units.GetActiveCrusadeUnitCount());
            Assert.Equal(global::Server.GameServer.CrusadeRivals, crusade.Active.Enemies.Count);
            // A crusade that has just started has no wins.
            Assert.Equal(0, crusade.Active.GetWinCount());

            // The battle shop's mercenary, tapped in the management dialog's mercenary shop, shows its
            // parameters and is hired for the crusade's diamonds; it joins the squad.
            CrusadeMercenaryShopItem mercenary = crusade.Active.Shop.Mercenaries[global::Server.GameServer.CrusadeMercenarySlotId];
            Assert.False(mercenary.IsBought);
            // These are the crusade's own diamonds, read from the active crusade, not the
            // location's.
            int diamonds = crusade.Active.GetResource(ResourceType.DIAMOND);
            var exceptionLogged = false;
            UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == UnityEngine.LogType.Exception;
            // This handler is subscribed and unsubscribed several times below; the flag is never
            // reset, so one exception in any window fails the later checks.
            UnityEngine.Application.logMessageReceived += onLog;
            // Opens the shop from the management dialog, as a tap on its shop button would.
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeManagementDialog>().ShowMercenaryShop();
            var shop = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeShopDialog>();
            // Invokes onClick on the private _button of the shop's only item; Single throws if the
            // shop shows no items or more than one.
            Action tapMercenary = () => ((UnityEngine.UI.Button) typeof(Sh.UnityUI.CrusadeShopItem).GetField("_button", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(shop.GetComponentsInChildren<Sh.UnityUI.CrusadeShopItem>().Single())).onClick.Invoke();
            tapMercenary();
            // Buy sends the hire request; the wait below ends when the server's answer marks the
            // item as bought.
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeMercenaryInfoDialog>().Buy();
            PlayerLoop.Run(() => mercenary.IsBought || Time.realtimeSinceStartup > deadline + 30f);
            Assert.True(mercenary.IsBought);
            Assert.Equal(diamonds - global::Server.GameServer.CrusadeMercenaryDiamonds, crusade.Active.GetResource(ResourceType.DIAMOND));
            // The asserted count now includes the hired mercenary along with the barracks' units.
            Assert.Equal(3, crusade.Active.Units.GetActiveCrusadeUnitCount());
            // The hired mercenary tapped again shows its parameters (its attack among them).
            tapMercenary();
            PlayerLoop.RunFrames(2);
            UnityEngine.Application.logMessageReceived -= onLog;
            Assert.False(exceptionLogged);
            // Both dialogs are hidden before the battles so only the management dialog stays for
            // TryStartBattle.
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeMercenaryInfoDialog>().Hide(true);
            shop.Hide(true);

            // Each rival's fight, won by the squad: each fight before the last goes on under the
            // management dialog with the win, the last one opens the crusade's win dialog (the
            // game's own offer may show between them).
            Sh.UnityUI.BaseDialog shown = null;
            // Keeps only management or win dialogs in shown and leaves it unchanged for any other
            // dialog, such as an offer shown between fights.
            Action<Sh.UnityUI.BaseDialog> onShow = dialog => shown = dialog is Sh.UnityUI.CrusadeManagementDialog || dialog is Sh.UnityUI.CrusadeWinDialog ? dialog : shown;
            Main.Instance.GuiManager.OnShowDialog += onShow;
            // Rivals are numbered from 1, so after each battle the win count equals the loop's
            // rival number.
            for (int rival = 1; rival <= global::Server.GameServer.CrusadeRivals; rival++)
            {
                // Cleared before each battle so the wait below sees only the dialog this battle's
                // end shows.
                shown = null;
                UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeManagementDialog>().TryStartBattle();
                // Each battle gets its own 40 seconds of real time.
                deadline = Time.realtimeSinceStartup + 40f;
                PlayerLoop.Run(() => shown != null || Time.realtimeSinceStartup > deadline);
                // For example, with two rivals, rival 1 expects the management dialog and rival 2
                // expects the win dialog.
                Assert.IsType(rival < global::Server.GameServer.CrusadeRivals ? typeof(Sh.UnityUI.CrusadeManagementDialog) : typeof(Sh.UnityUI.CrusadeWinDialog), shown);
                // The management or win dialog appears over the battle screen, which stays the
                // current screen.
                Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleScreen>());
                Assert.Equal(rival, crusade.Active.GetWinCount());
                if (rival < global::Server.GameServer.CrusadeRivals)
                {
                    // The squad moves on to the next zone of the same battle scene.
                    PlayerLoop.RunFrames(2);
                    // After each fight but the last, the battle screen's zone number is asserted
                    // to be 1 once two frames have run.
                    Assert.Equal(1, Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleScreen>().ZoneNum);
                }
            }
            // The win dialog's button leads to the management dialog with every rival beaten.
            ((Sh.UnityUI.CrusadeWinDialog) shown).ReturnToManagement();
            // The win dialog's button showed the management dialog before this line, and the
            // handler recorded it in shown.
            Main.Instance.GuiManager.OnShowDialog -= onShow;
            Assert.IsType<Sh.UnityUI.CrusadeManagementDialog>(shown);

            // Collecting the reward ends the crusade and brings the player home.
            bool back = false;
            // A new handler for this reload; the earlier back variable and its flag serve the
            // later reload too.
            Main.Instance.SceneController.OnGameInitComplete += () => back = true;
            // CollectRewards ends the crusade on the server and leads to a reload of the location.
            crusade.Active.CollectRewards();
            deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline);
            Assert.True(back);
            // Read again after the reload, which may replace the session's manager.
            crusade = Main.Instance.Session.CrusadeManager;
            PlayerLoop.Run(() => crusade.IsEnabled || Time.realtimeSinceStartup > deadline + 10f);
            Assert.True(crusade.IsEnabled);
            // The collected crusade is no longer active, although crusades stay enabled for the
            // period.
            Assert.False(crusade.HasActive);

            // The period top, opened from the crusade dialog's leaders, shows the player first with
            // the wins' scores, and the top's rewards.
            UnityEngine.Application.logMessageReceived += onLog;
            // Reopening the crusade dialog creates a new instance, which the next line finds.
            crusade.TryOpenUi();
            // Reassigning this variable points the field lambda above at the new dialog.
            crusadeDialog = UnityEngine.Object.FindObjectOfType<Sh.UnityUI.CrusadeDialog>();
            ((Sh.UnityUI.Dialogs.Tourney.CrusadeDialogLeadersBlock) field("_leadersBlock")).OnOpenLeadersClick();
            // The pages' slide animation ends (the engine calls its event).
            ((Sh.UnityUI.SlidingDialogPageContainer) field("_pageContainer")).OnPageHidden();
            // Ends when a period top carousel becomes active, when an exception is logged, or on
            // timeout, so an exception stops the wait early instead of waiting out the deadline.
            PlayerLoop.Run(() => crusadeDialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Crusade.Components.CrusadePeriodTopCarousel>(true).Any(top => top.gameObject.activeSelf)
                                 || exceptionLogged || Time.realtimeSinceStartup > deadline + 20f);
            UnityEngine.Application.logMessageReceived -= onLog;
            Assert.False(exceptionLogged);
            // The score and first place come from the server's period info after the crusade's
            // wins.
            Assert.Equal(6 * global::Server.GameServer.CrusadeRivalScores, crusade.PeriodsInfo.MyScore.Score);
            Assert.Equal(1, crusade.PeriodsInfo.MyScore.Place);
            Main.Instance.GuiManager.CloseActiveDialogs();

            // A start the server refuses (a squad of no unit) keeps the squad the last crusade
            // started with; the next request's answer comes after the refusal's.
            string squad = SharedData.AccountDependent.LoadString("Crusade.PreviousSquad", string.Empty);
            // The last successful start saved a non-empty squad under this account key.
            Assert.NotEqual(string.Empty, squad);
            // Set by either callback below, so it turns true on an answer or an error.
            bool answered = false;
            // An empty builder makes a squad of no unit, which the server refuses.
            crusade.StartCrusade(new Sh.UnityUI.Dialogs.Crusade.CreateSquad.CreateCrusadeSquadBuilder());
            // Answers come in the order of the requests, so once this one is answered the refusal
            // before it has been handled.
            Sh.ServerInteraction.Commands.CrusadeCommands.RequestState(r => answered = true, e => answered = true);
            PlayerLoop.Run(() => answered || Time.realtimeSinceStartup > deadline + 40f);
            Assert.True(answered);
            // The refused start left the saved squad as it was.
            Assert.Equal(squad, SharedData.AccountDependent.LoadString("Crusade.PreviousSquad", string.Empty));
            back = false;
            // A reload from error brings the player back to the location; the handler subscribed
            // earlier sets back again.
            Main.Instance.SceneController.Reload(ReloadReason.FromError);
            PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline + 70f);
            Assert.True(back);

            // A state request that the server refuses (no crusade is under way) opens no crusade
            // management either: it waits under the refusal's dialog.
            UnityEngine.Application.logMessageReceived += onLog;
            // Returning from a replay requests the crusade state; with no crusade under way the
            // server refuses it.
            Main.Instance.Session.CrusadeManager.ReturnFromReplay();
            // The refusal shows a SimpleDialog, which the wait expects.
            PlayerLoop.Run(() => Main.Instance.GuiManager.HasDialog<Sh.UnityUI.SimpleDialog>() || Time.realtimeSinceStartup > deadline + 100f);
            // The steps after the request, had it finished, run within these frames.
            PlayerLoop.RunFrames(30);
            // Thirty frames ran under the refusal's dialog, and only then is the handler removed.
            UnityEngine.Application.logMessageReceived -= onLog;
            // The refusal's dialog is still open, so no crusade management replaced it.
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.SimpleDialog>());
            Assert.False(exceptionLogged);
        }

        /// <summary>
        /// Checks that the server's festival is active with its lottery, then buys the festival
        /// shop's good through the offer dialog's buy button.
        /// </summary>
        [Fact]
        public void FestivalFromTheServerStartsWithItsLotteryAndShop()
        {
            Assert.True(StartGame());
            float deadline = Time.realtimeSinceStartup + 30f;
            // The festival arrives after the location, so the check waits while frames run.
            PlayerLoop.Run(() => Main.Instance.Session.Festival.HasActiveFestival(global::Server.GameServer.EventsFestivalId) || Time.realtimeSinceStartup > deadline);

            Assert.True(Main.Instance.Session.Festival.HasActiveFestival(global::Server.GameServer.EventsFestivalId));
            Assert.True(Main.Instance.Session.Lotteries.HasLottery(global::Server.GameServer.EventsLotteryId));
            // Only the server's festival is active; id 2 is asserted not to be.
            Assert.False(Main.Instance.Session.Festival.HasActiveFestival(2));

            // The shop shows as an offer's page, with its good and the buy button, which buys it: the
            // food paid and the diamonds given as the server took and gave them.
            IShopGoodEntity good = Main.Instance.Session.ShopManager.GetOrCreateFestivalShop(global::Server.GameServer.FestivalShopId).GetFirstShopGood(g => g.GetId().AsInt() == global::Server.GameServer.FestivalShopGoodId);
            // Both resources are captured so the purchase can be checked as a cost in food and a
            // gain in diamonds.
            int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
            int diamonds = Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND];
            IShopGoodEntity bought = null;
            Action<IShopGoodEntity> onBought = g => bought = g;
            // The event is static, so it is removed right after the wait to keep it from firing
            // into later tests.
            ShopManager.OnShopGoodPurchaseComplete += onBought;
            var offers = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Offer.OfferDialog>();
            // Single requires exactly one festival shop-like offer among the offers for the
            // dialog.
            offers.ShowOffer(Main.Instance.Session.Offers.GetOffersForDialog().OfType<FestivalShopLikeOffer>().Single());
            // The dialog's current page is private, so it is read by reflection to reach its
            // private buy button on the next line.
            var page = typeof(Sh.UnityUI.Offer.OfferDialog).GetField("_currentPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(offers);
            ((UnityEngine.UI.Button) typeof(Sh.UnityUI.Offer.OfferDescriptionPage).GetField("_buyButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(page)).onClick.Invoke();
            // The purchase completes when the server's answer changes the diamonds, which is what
            // the wait watches.
            PlayerLoop.Run(() => Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND] != diamonds || Time.realtimeSinceStartup > deadline + 10f);
            ShopManager.OnShopGoodPurchaseComplete -= onBought;
            // The event passes the very entity that the shop lookup returned, not a copy.
            Assert.Same(good, bought);
            Assert.Equal(food - global::Server.GameServer.FestivalShopGoodFood, Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
            // The server gives five diamonds for this good, as asserted here.
            Assert.Equal(diamonds + 5, Game.Instance.Location.OurResources.Current[ResourceType.DIAMOND]);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        /// <summary>
        /// Checks the server's festival travel zone, with its points, refresh time and force-reset
        /// price, then wins a battle at its first point.
        /// </summary>
        [Fact]
        public void FestivalTravelZoneComesWithItsPointsAndRenewalTime()
        {
            Assert.True(StartGame());
            Sh.Festivals.TravelZone.FestivalTravelZonesManager zones = Main.Instance.Session.TravelMap.FestivalZones;
            float deadline = Time.realtimeSinceStartup + 30f;
            // Festival zones arrive after the location, so HasActive turns true only while frames
            // run.
            PlayerLoop.Run(() => zones.HasActive() || Time.realtimeSinceStartup > deadline);

            // Single fails if the festival has no zone or more than one.
            FestivalContentTravelZoneProvider zone = Assert.Single(zones.GetFestivalZones());
            Assert.Equal(global::Server.GameServer.FestivalTravelZoneId, zone.ZoneId);
            // Its own zone (not the plain zone's) holds its points.
            Assert.Equal(Enumerable.Range(global::Server.GameServer.FestivalZoneFirstPointId, global::Server.GameServer.FestivalZonePointsCount),
                DataHelper.TravelMap.GetZoneById(zone.ZoneId).TravelPointsList.Select(point => point.Id));
            // The zone is available and a click on it is accepted.
            Assert.True(zone.IsAvailable());
            Assert.True(zone.GetZoneClickedResult().Result);
            // Its map is renewed on the full hours (the server's next one, then every interval).
            Assert.True(zone.NextRefreshTime > GameTime.ServerTime);
            // The next refresh falls on a multiple of the reset interval. For example, with 3600
            // seconds, a time of 7200 passes and 7300 fails.
            Assert.Equal(0, zone.NextRefreshTime % global::Server.GameServer.FestivalZoneResetSeconds);
            Assert.Equal(global::Server.GameServer.LotteryDiamondsSpinPrice, zone.ForceResetPrice);

            // The travel map after the location holds the zone's points, each with its reward and guard.
            Sh.Festivals.TravelZone.FestivalPointWrapper point = zones.GetPoint(global::Server.GameServer.FestivalZoneFirstPointId);
            // Each point has exactly one generated enemy and one resources reward.
            Assert.Single(point.GeneratedEnemiesList);
            Assert.Equal(Reward.Types.Type.RESOURCES_REWARD, Assert.Single(point.RewardsList).Type);

            // The zone opened from the global map, its point's battle won: its price (the throne grade's)
            // taken, the reward its travel info shows given, the point passed, as the server kept them.
            int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
            // Opening the festival zone from the global map shows the zone map whose point views
            // WinAtPoint taps.
            Game.Instance.Location.BattleMapViews.OnFestivalZoneClicked();
            // Rewards are compared by their serialized bytes, so the check is on content: the
            // reward shown on the point must equal the one the battle gave.
            Assert.Equal(point.RewardsList.Single().ToByteArray(), WinAtPoint(point.PointId, global::Server.GameServer.FestivalZonePointPrice).ToByteArray());
            // Food falls by the point's price and rises by the point's food reward.
            Assert.Equal(food - global::Server.GameServer.FestivalZonePointPrice + global::Server.GameServer.FestivalZonePointFood,
                Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
            // The point is passed in the PvE travel state after the reload, as the server kept it.
            Assert.True(Main.Instance.Session.TravelMap.PvE.IsTravelPointPassed(point.PointId));
        }

        /// <summary>
        /// Spins the festival lottery for diamonds through the server, then applies the prize the
        /// server picked.
        /// </summary>
        [Fact]
        public void LotteryOfTheServersFestivalSpinsAndAppliesThePrize()
        {
            Assert.True(StartGame());
            LotteriesManager lotteries = Main.Instance.Session.Lotteries;
            float deadline = Time.realtimeSinceStartup + 30f;
            // Waits both for the lottery to exist and for its current model to be initialized,
            // which come in separate steps.
            PlayerLoop.Run(() => (lotteries.HasLottery(global::Server.GameServer.EventsLotteryId) && lotteries.GetLottery(global::Server.GameServer.EventsLotteryId).CurrentLottery.IsInitialized())
                                 || Time.realtimeSinceStartup > deadline);
            LotteryController lottery = lotteries.GetLottery(global::Server.GameServer.EventsLotteryId);
            Assert.True(lottery.CurrentLottery.IsInitialized());

            SpinLotteryRewardResponse won = null;
            // OnResponse passes the server's answer to the spin.
            lottery.OnResponse += response => won = response;
            lottery.SpinForDiamond();
            // The lottery locks as soon as the request is sent, before any frame runs.
            Assert.True(lottery.IsLocked());
            PlayerLoop.Run(() => won != null || Time.realtimeSinceStartup > deadline + 10f);

            // The answer unlocks the lottery again.
            Assert.False(lottery.IsLocked());
            // The server's prize id must match exactly one of the lottery's prizes, or Single
            // throws.
            ILotteryPrize prize = lottery.CurrentLottery.GetPrizes().Single(p => p.Id == won.PrizeId);
            int given = prize.GivenCount;
            // Applying the prize counts it as given one more time.
            lottery.ApplyPrize(prize, won.Reward);
            Assert.Equal(given + 1, prize.GivenCount);
        }

        /// <summary>
        /// Checks the festival's ad settings from the server, then shows that trying to watch an ad
        /// reports none available.
        /// </summary>
        [Fact]
        public void FestivalLotteryAdIsOfferedButTheAdSdkHasNone()
        {
            Assert.True(StartGame());
            LotteriesManager lotteries = Main.Instance.Session.Lotteries;
            float deadline = Time.realtimeSinceStartup + 30f;
            // Waits until the lottery exists and has an ad controller, which the festival sets up
            // after the location.
            PlayerLoop.Run(() => (lotteries.HasLottery(global::Server.GameServer.EventsLotteryId) && lotteries.GetLottery(global::Server.GameServer.EventsLotteryId).AdController != null) || Time.realtimeSinceStartup > deadline);
            FestivalAdController ad = lotteries.GetLottery(global::Server.GameServer.EventsLotteryId).AdController;
            Assert.Equal(global::Server.GameServer.FestivalAdsPlacement, ad.ReplaceId);
            Assert.Equal(global::Server.GameServer.FestivalAdFood, ad.RewardValue);
            Assert.True(ad.CanShow);

            // Short of the lottery's resource, the lottery offers its ad; the ad SDK has none to show.
            var offer = Main.Instance.GuiManager.ShowDialog<Sh.Lottery.HasNotFestivalResourceDialog>();
            // Init binds the dialog to this ad controller, and the watch click on the next line
            // goes through it.
            offer.Init(ad);
            offer.OnWatchClick();
            // With no ad to show, the controller is not left locked.
            Assert.False(ad.IsLocked);
            // Searches every Text under the GUI manager for the localized not-available string.
            Assert.Contains(Main.Instance.GuiManager.GetComponentsInChildren<UnityEngine.UI.Text>(), text => text.text == Localization.Get("LID.Shop.AdsChest.NotAvailable"));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        /// <summary>
        /// Checks the portal's levels, top and shop from the server, then wins level 1 and checks
        /// what changes back home.
        /// </summary>
        [Fact]
        public void PortalLevelsTopAndShopComeFromTheServer()
        {
            Assert.True(StartGame());
            Sh.Portal.PortalController portal = Main.Instance.Session.TravelMap.Portal;
            float deadline = Time.realtimeSinceStartup + 30f;
            // Levels arrive after the location; an empty list means the server's portal data has
            // not come yet.
            PlayerLoop.Run(() => portal.GetLevels().Count > 0 || Time.realtimeSinceStartup > deadline);

            // Exactly three levels, numbered from 1, and only the first one open.
            Assert.Equal(new[] { 1, 2, 3 }, portal.GetLevels().Select(level => level.Level));
            Assert.Equal(new[] { true, false, false }, portal.GetLevels().Select(level => level.IsOpened));
            Assert.True(portal.GetLevels().Last().IsLastWave);
            Assert.True(portal.IsShopAvailable());

            // The portal opens with the player's souls (every resource the game uses has its description).
            var exceptionLogged = false;
            UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => exceptionLogged |= type == UnityEngine.LogType.Exception;
            // The window covers opening the portal dialog and two frames of building it.
            UnityEngine.Application.logMessageReceived += onLog;
            portal.TryOpenUi();
            PlayerLoop.RunFrames(2);
            UnityEngine.Application.logMessageReceived -= onLog;
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Portal.PortalDialog>());
            Assert.False(exceptionLogged);
            // The player holds no souls before any portal battle.
            Assert.Equal(0, portal.GetLocationPortalResourceValue());
            Main.Instance.GuiManager.CloseActiveDialogs();

            PortalRatingTopContainer top = null;
            // GetTop answers through the callback once the server replies; top stays null until
            // then.
            portal.GetTop(container => top = container);
            PlayerLoop.Run(() => top != null || Time.realtimeSinceStartup > deadline + 10f);
            // The player appears in the portal's top.
            Assert.Contains(top.GetRatingEntriesList(), entry => entry.Ext.Character.Id == Main.Instance.Session.Owner.Id);

            IShopGoodEntity good = DataHelper.Portal.GetShop().GetAllShopGoods().Single(g => g.GetId().AsInt() == global::Server.GameServer.PortalShopGoodId);
            // With no souls the purchase cannot be paid, so it opens the not-enough-resources
            // dialog instead.
            good.TryPurchase();
            Assert.True(Main.Instance.GuiManager.HasDialog<Sh.UnityUI.Portal.PortalNotEnoughResourcesDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // Level 1's battle, played and won: back home the level counts its win, the next level
            // opens, and the rating and the souls come with it.
            Sh.Portal.PortalLevel first = portal.GetLevels().First();
            // Starts the battle through the same loading task the portal uses, with level 1's
            // number and price.
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToPortalLevelTask(first.Level, first.Price));
            // Like the tourney battle, bounded by 20000 frames rather than by realtime.
            for (var frame = 0; frame < 20000 && !Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>(); frame++)
                PlayerLoop.RunFrames(1);
            Assert.Equal(BattleResultType.WIN, Main.Instance.Session.LastBattleResult.Get().Result);
            // A fresh flag and handler for this reload; the handler stays subscribed afterwards.
            bool back = false;
            Main.Instance.SceneController.OnGameInitComplete += () => back = true;
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Screens.BattleEndScreen>().BackClicked();
            // Sixty seconds from the end of the battle for the return to the location and the
            // portal data.
            deadline = Time.realtimeSinceStartup + 60f;
            // && binds tighter than ||, so the loop waits for the reload, a non-empty level list
            // and an open second level (index 1), or for the timeout.
            PlayerLoop.Run(() => back && Main.Instance.Session.TravelMap.Portal.GetLevels().Count > 0 && Main.Instance.Session.TravelMap.Portal.GetLevels()[1].IsOpened
                                 || Time.realtimeSinceStartup > deadline);
            // Read again after the reload, which may replace the portal controller.
            portal = Main.Instance.Session.TravelMap.Portal;
            // Only level 1 counts a completion, and level 2 is now open.
            Assert.Equal(new[] { 1, 0, 0 }, portal.GetLevels().Select(level => level.CompletedCount));
            Assert.Equal(new[] { true, true, false }, portal.GetLevels().Select(level => level.IsOpened));
            // The rating and the souls equal what the server grants for one portal level.
            Assert.Equal(global::Server.GameServer.PortalLevelRating, portal.GetSessionOwnerPortalRaing());
            Assert.Equal(global::Server.GameServer.PortalLevelSouls, portal.GetLocationPortalResourceValue());
        }

        /// <summary>
        /// Checks a separate InvasionProgressManager against the location's invasion as the test
        /// swaps it, then puts back the server's invasion.
        /// </summary>
        [Fact]
        public void InvasionProgressFollowsTheRunningInvasion()
        {
            Assert.True(StartGame());
            // The location's invasion controller is the state the new progress manager reads, so
            // changing it changes the manager's answers.
            Sh.UI.BattleMap.InvasionController location = Game.Instance.Location.Invasions;
            // Kept so the server's invasion can be restored at the end for later tests.
            InvasionResponse running = location.GetCurrentInvasion();
            // Built by the test and destroyed below.
            var invasions = new InvasionProgressManager();
            // The invasion running from the start (told after the location) shows its progress.
            Assert.True(invasions.NeedShowPveIcon());

            // Id 1 starting ten seconds ago counts as a running invasion.
            location.SetInvasion(Invasion(1, GameTime.ServerTime - 10));
            Assert.True(invasions.NeedShowPveIcon());
            // With true, only the bonus rewards are extracted; there is exactly one, and it is
            // unique.
            VisualReward bonus = Assert.Single(invasions.ExtractRewards(true));
            Assert.True(bonus.Unique);
            // The travel map after the location holds the invasion's points, each with its reward.
            Assert.Equal(global::Server.GameServer.InvasionPointsCount, invasions.ExtractRewards(false).Count);

            // Id 0 with start time 0 is treated as no invasion: no icon and no bonus rewards.
            location.SetInvasion(Invasion(0, 0));
            Assert.False(invasions.NeedShowPveIcon());
            Assert.Empty(invasions.ExtractRewards(true));
            // Destroyed before the running invasion is restored, so the manager is no longer
            // around when that change happens.
            invasions.Destroy();
            location.SetInvasion(running);
        }

        /// <summary>
        /// Waits for the running invasion's state and points from the server, then wins point 2's
        /// battle for the food its dialog showed.
        /// </summary>
        [Fact]
        public void RunningInvasionAsksTheServerForItsStateAndPoints()
        {
            Assert.True(StartGame());
            Sh.UI.BattleMap.InvasionController invasions = Game.Instance.Location.Invasions;
            // The running invasion is told after the location; once it starts, the location asks for the travel map and the invasion.
            float deadline = Time.realtimeSinceStartup + 30f;
            // && binds tighter than ||, so the loop waits for both the invasion's points and its
            // last generation time, or for the timeout.
            PlayerLoop.Run(() => invasions.GetAvailableInvasionList().Count > 0 && invasions.GetCurrentInvasion().HasLastGenerationTime
                                 || Time.realtimeSinceStartup > deadline);

            Assert.Equal(global::Server.GameServer.InvasionId, invasions.GetCurrentInvasion().InvasionId);
            Assert.Equal(new[] { 1, 2, 3 }, invasions.GetAvailableInvasionList());
            Assert.Single(invasions.GetMobsForPoint(2));
            // The start time is the server time rounded down to the hour. For example, 7300 gives
            // 7300 - 100 = 7200.
            Assert.Equal(GameTime.ServerTime - GameTime.ServerTime % 3600, invasions.GetCurrentInvasion().StartTime);
            Assert.True(invasions.HasActive());

            // An invaded point's battle won from its dialog gives the food the dialog shows.
            Reward shown = invasions.GetRewardsForPoint(2).Single();
            int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
            // Showing the zone map creates the point views that WinAtPoint taps.
            Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
            // The battle's reward must equal the one shown, byte for byte.
            Assert.Equal(shown.ToByteArray(), WinAtPoint(2, global::Server.GameServer.TravelPointFoodPrice).ToByteArray());
            // The food gained is the single resource value inside the shown reward's extension,
            // minus the point's price.
            Assert.Equal(food - global::Server.GameServer.TravelPointFoodPrice + shown.GetExtension(ResourcesReward.Ext).Resources.ValuesList.Single().Value,
                Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
        }

        // ---- rules ----

        [Fact]
        public void TourneyStateOfTheSameTypeIsReloadedInPlace()
        {
            // ProcessState is fed locally built states here, so only the client's switching rule
            // is tested.
            Assert.True(StartGame());
            TourneyManager tourney = Main.Instance.Session.TourneyManager;

            tourney.ProcessState(WaitingForStart(3));
            var waiting = Assert.IsType<Sh.Tourney.States.TourneyStateWaitingForStart>(tourney.GetState());
            // A second state of the same type updates the current state object in place; the next
            // line checks that it is the same instance.
            tourney.ProcessState(WaitingForStart(4));
            Assert.Same(waiting, tourney.GetState());

            // A state of another type replaces the current object.
            tourney.ProcessState(new TourneyState(TourneyStateType.TOURNEY_STATE_UNAVAILABLE, 0));
            Assert.IsType<Sh.Tourney.States.TourneyStateUnavailable>(tourney.GetState());
        }

        [Fact]
        public void TourneyRewardsNewsTakesTheMessageOfThePlaceAndListsTheChestLast()
        {
            // The game is started only for its loaded settings and localization, which the news
            // constructor reads.
            Assert.True(StartGame());
            Reward food = new Reward(Reward.Types.Type.RESOURCES_REWARD);
            Reward chest = new Reward(Reward.Types.Type.CHEST_REWARD);
            // Builds a tourney rewards notification for a place, its rewards and an optional
            // special reward, then turns it into a news message through the game's constructor.
            Func<int, IList<Reward>, Reward, Sh.UnityUI.Dialogs.News.TourneyRewardsNewsMessage> news = (place, rewards, special) =>
            {
                var notification = new Notification(1, Notification.Types.NotificationType.TOURNEY_REWARDS, 1000);
                notification.SetExtension(TourneyRewardsNotification.Ext, new TourneyRewardsNotification(place, rewards, null, special));
                return Assert.IsType<Sh.UnityUI.Dialogs.News.TourneyRewardsNewsMessage>(Sh.Notifications.NotificationToNewsProcessor.TourneyRewardsConstructor(notification));
            };

            // The stand-in's settings title each message by its field: 6 super prize, 7 winner, 8 no reward, 10 default.
            var special = news(5, new[] { food }, chest);
            Assert.Equal(Localization.Get("LID.Tourney.News.Title6"), special.LocalizedHeader);
            // The special reward is listed after the regular ones.
            Assert.Equal(new[] { food, chest }, special.Rewards);
            // Only the place and whether the reward list is empty change between these cases, and
            // each case picks a different title.
            Assert.Equal(Localization.Get("LID.Tourney.News.Title7"), news(3, new Reward[0], null).LocalizedHeader);
            Assert.Equal(Localization.Get("LID.Tourney.News.Title8"), news(4, new Reward[0], null).LocalizedHeader);
            Assert.Equal(Localization.Get("LID.Tourney.News.Title10"), news(4, new[] { food }, null).LocalizedHeader);
        }

        [Fact]
        public void CrusadeOpponentCarriesItsNameLevelClanAndReward()
        {
            // The pack is compared by reference below, so the wrapper must keep the given
            // instance.
            var pack = new RewardPack(new List<RewardElement>());
            // An opponent with no clan and no units.
            var opponent = new CrusadeOpponentWrapper(new CrusadeOpponent(3, "Rival", 12, null, new List<CrusadeUnit>()), pack, true, false, 0L);

            Assert.Equal(3, opponent.BattleNum);
            Assert.Equal("Rival", opponent.Name);
            Assert.Equal(12, opponent.Level);
            Assert.Null(opponent.Clan);
            Assert.Same(pack, opponent.Reward);
            // With no units, the opponent's power is 0.
            Assert.Equal(0, opponent.Power);
        }

        [Fact]
        public void FestivalContentsGetTheProviderOfTheirType()
        {
            // A callback that does nothing is enough; only the factory's choice of provider type
            // is checked.
            var factory = new FestivalContentProvidersFactory(type => { });

            // Active contents map TOP, SHOW_ADS and LOTTERY to their own providers;
            // GLOBAL_PROGRESS gets the disabled provider.
            Assert.IsType<FestivalContentTopProvider>(factory.GetActiveContentProvider(FestivalContentType.TOP));
            Assert.IsType<FestivalContentShowAd>(factory.GetActiveContentProvider(FestivalContentType.SHOW_ADS));
            Assert.IsType<FestivalContentLotteryProvider>(factory.GetActiveContentProvider(FestivalContentType.LOTTERY));
            Assert.IsType<FestivalContentDisabledProvider>(factory.GetActiveContentProvider(FestivalContentType.GLOBAL_PROGRESS));
            // Among disabled contents, a travel zone still gets its own provider, while a shop
            // gets the disabled one.
            Assert.IsType<FestivalContentTravelZoneProvider>(factory.GetDisabledContentProvider(new FestivalContent(1, FestivalContentType.TRAVEL_ZONE, 0)));
            Assert.IsType<FestivalContentDisabledProvider>(factory.GetDisabledContentProvider(new FestivalContent(2, FestivalContentType.SHOP, 0)));
        }

        [Fact]
        public void PortalFarmersTopIsHighestScoreFirst()
        {
            // Three characters, none with a clan.
            var characters = new CharactersWithClansInfo(new List<CharacterWithClan>
            {
                new CharacterWithClan(new Character(1, "a", 1, 0, 1, null, false), null),
                new CharacterWithClan(new Character(2, "b", 1, 0, 1, null, false), null),
                new CharacterWithClan(new Character(3, "c", 1, 0, 1, null, false), null)
            }, new List<ClanInfo>());
            // Scores for characters 1 (50) and 2 (90); character 3 has no entry.
            var top = new PortalRatingTopContainer(characters, new List<PortalFarmersTopResponse.Types.Entry>
            {
                new PortalFarmersTopResponse.Types.Entry(1, 50), new PortalFarmersTopResponse.Types.Entry(2, 90)
            });

            var entries = top.GetRatingEntriesList();
            // Sorted by score from highest: 90, then 50, then the character with no entry.
            Assert.Equal(new[] { 2, 1, 3 }, entries.Select(e => e.Ext.Character.Id));
            // Places are 1-based and consecutive in sort order.
            Assert.Equal(new[] { 1, 2, 3 }, entries.Select(e => e.Place));
            // A character with no entry scores 0.
            Assert.Equal(0, entries[2].Ext.Scores);
        }

        [Fact]
        public void LotterySpinPricesComeFromThePlayersThroneGrade()
        {
            // Two throne-grade entries; the asserts below show grade 5's entry giving 20 resources
            // and 2 diamonds per spin.
            var settings = new Lottery(7, ResourceType.FOOD, "icon", new List<Lottery.Types.ThroneLotteryPrizes>
            {
                new Lottery.Types.ThroneLotteryPrizes(4, 10, 1, new List<Lottery.Types.LotteryPrize>()),
                new Lottery.Types.ThroneLotteryPrizes(5, 20, 2, new List<Lottery.Types.LotteryPrize>())
            });

            // A model ending 60 seconds from now, for the player's throne grade 5.
            var lottery = new LotteryModel(settings, GameTime.ServerTime + 60, 5);
            Assert.Equal(ResourceType.FOOD, lottery.GetEventResourceType());
            Assert.Equal(20, lottery.GetResourcesSpinPrice());
            Assert.Equal(2, lottery.GetDiamondsSpinPrice());
            Assert.False(lottery.IsFinished());
            // A freshly built model is not initialized.
            Assert.False(lottery.IsInitialized());
            // Grade 9 has no entry in the settings, so the resources price is 0.
            Assert.Equal(0, new LotteryModel(settings, GameTime.ServerTime, 9).GetResourcesSpinPrice());
        }

        [Fact]
        public void RatingTopRewardBracketsRunToTheNextStartAndStopAtTheTopSize()
        {
            Reward first = new Reward(Reward.Types.Type.RESOURCES_REWARD);
            Reward rest = new Reward(Reward.Types.Type.CHEST_REWARD);
            bool forced = false;
            // Rewards start at places 1 and 4; the top holds 10 places.
            var top = new FestivalRatingTop<PlayerRatingTopRecord>(new List<TopPlaceReward>
            {
                new TopPlaceReward(1, new List<Reward> { first }), new TopPlaceReward(4, new List<Reward> { rest })
            }, 10, PlayerRatingTopRecord.CreateForGameOwner, 1000, () => forced = true);

            // A bracket runs up to the place before the next one starts: place 3 still gets the
            // first reward.
            Assert.Same(first, top.GetRewards(3).Single());
            Assert.Same(rest, top.GetRewards(4).Single());
            // The last bracket runs to the top size, so place 10 gets it and place 11 gets
            // nothing.
            Assert.Same(rest, top.GetRewards(10).Single());
            Assert.Empty(top.GetRewards(11));

            // Records keep the given order and get places from 1; the last argument becomes the
            // player's score.
            top.SetRecordsFromSerialized(new List<TopEntry>
            {
                new TopEntry(new CharacterWithClanInfo(new Character(8, "x", 1, 0, 1, null, false), null), 70, 0),
                new TopEntry(new CharacterWithClanInfo(new Character(9, "y", 1, 0, 1, null, false), null), 40, 0)
            }, 15);
            Assert.Equal(new[] { 8, 9 }, top.Records.Select(r => r.CharacterId));
            Assert.Equal(new[] { 1, 2 }, top.Records.Select(r => r.Place));
            Assert.Equal(15, top.PlayerScore);
            // ForceUpdate calls the callback given to the constructor.
            top.ForceUpdate();
            Assert.True(forced);
        }

        [Fact]
        public void FestivalAdCooldownLocksAndUnlocks()
        {
            // Settings are built by hand; the asserts below read 600 as the cooldown in seconds.
            var ad = new FestivalAdController();
            ad.InitSettings(new AdFestivalSettings(new ShowAdsFestivalContent("placement", ShowAdsFestivalContent.Types.GuiType.LOTTERY, ResourceType.FOOD, 30, 600)));
            int changes = 0;
            // OnChanged is counted across the watch start and the reward.
            ad.OnChanged += () => changes++;

            Assert.True(ad.CanShow);
            // AdsEnabled reads false while CanShow reads true.
            Assert.False(ad.AdsEnabled);
            ad.StartWatch();
            // StartWatch locks the controller until the reward is processed.
            Assert.True(ad.IsLocked);
            ad.ProcessWatchedReward();

            Assert.False(ad.IsLocked);
            Assert.False(ad.CanShow);
            // After the reward, the cooldown starts: just under or exactly 600 seconds remain.
            Assert.InRange(ad.TimeToCanWatch, 599, 600);
            // Two changes are counted across the watch and the reward.
            Assert.Equal(2, changes);
        }

        // ---- helpers ----

        /// <summary>
        /// Joins a tourney for food with no wait, so that it starts with the stand-in's rivals, and plays it.
        /// </summary>
        private static void InStartedTourney(Action<TourneyManager> play)
        {
            // Shared by the tourney battle tests; the player joins with food and the callback runs
            // only once the tourney is active.
            Assert.True(StartGame());
            global::Server.GameServer.TourneyMinLevel = 1;
            // No wait before the start, so the tourney starts as soon as the join is processed.
            global::Server.GameServer.TourneyWaitSeconds = 0;
            try
            {
                TourneyManager tourney = Main.Instance.Session.TourneyManager;
                Sh.ServerInteraction.Commands.TourneyCommands.RequestState();
                float deadline = Time.realtimeSinceStartup + 30f;
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline);
                Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState()).StartTourney(TourneyParticipationType.FOOD);
                // The join goes through WaitingForStart on the server; only the active state ends
                // the wait.
                PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateActive || Time.realtimeSinceStartup > deadline + 20f);
                play(tourney);
            }
            finally
            {
                global::Server.GameServer.TourneyMinLevel = 5;
                global::Server.GameServer.TourneyWaitSeconds = 600;
                // Restored here because EndTourney shortens the phases to one second.
                global::Server.GameServer.TourneyPhaseSeconds = 3600;
            }
        }

        /// <summary>
        /// Shortening the phases to one second makes the server finish the remaining phases and end
        /// the tourney quickly; InStartedTourney's finally restores the length.
        /// </summary>
        private static void EndTourney(TourneyManager tourney)
        {
            global::Server.GameServer.TourneyPhaseSeconds = 1;
            float deadline = Time.realtimeSinceStartup + 30f;
            // The tourney is over when the state falls back to NoTourney.
            PlayerLoop.Run(() => tourney.GetState() is Sh.Tourney.States.TourneyStateNoTourney || Time.realtimeSinceStartup > deadline);
            Assert.IsType<Sh.Tourney.States.TourneyStateNoTourney>(tourney.GetState());
        }

        private static Sh.Tourney.States.TourneyStateUnavailable Unavailable(TourneyManager tourney)
        {
            // Throws a test failure if the state is of any other type.
            return Assert.IsType<Sh.Tourney.States.TourneyStateUnavailable>(tourney.GetState());
        }

        private static InvasionResponse Invasion(int id, int startTime)
        {
            // Builds an invasion with the given id and start time for the owner's throne grade; id
            // 0 with start 0 stands for no invasion.
            return new InvasionResponse(id, 0, startTime, null, Main.Instance.Session.Owner.ThroneRoomGrade, 0, null,
                new List<InvasionResponse.Types.BonusReward>(), new List<Reward>(), null, null);
        }

        /// <summary>
        /// The point tapped on the zone map shown and Go pressed on its travel info (showing the price):
        /// its battle fought to the end screen, then home, the server keeping the food the client
        /// counted; the reward the server gave.
        /// </summary>
        private static Reward WinAtPoint(int pointId, int price)
        {
            // The point's view is found by the name "TravelPoint" followed by the id, for example
            // "TravelPoint2"; Single throws if none or several match.
            Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                .Single(view => view.name == "TravelPoint" + pointId).HandleClick();
            // TryPerformActionOnActiveDialog returns false if no TravelInfoDialog is active, which
            // fails the assert.
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.TravelInfoDialog>(dialog =>
            {
                // The first Text named "_price" must show the given price.
                Assert.Equal(price.ToString(), dialog.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(text => text.name == "_price").text);
                dialog.OnGoButtonClick();
            }));
            float deadline = Time.realtimeSinceStartup + 60f;
            // Bounded by 60 seconds of real time, unlike the frame-counted battle loops.
            while (!Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>() && Time.realtimeSinceStartup < deadline)
                PlayerLoop.RunFrames(1);
            BattleResult result = Main.Instance.Session.LastBattleResult.Get();
            Assert.Equal(BattleResultType.WIN, result.Result);
            // Read on the end screen, before going home, so the next check compares the client's
            // count with the location the server sends back.
            int food = Game.Instance.Location.OurResources.Current[ResourceType.FOOD];
            bool back = false;
            Main.Instance.SceneController.OnGameInitComplete += () => back = true;
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Screens.BattleEndScreen>().BackClicked();
            PlayerLoop.Run(() => back || Time.realtimeSinceStartup > deadline + 30f);
            Assert.True(back);
            // The food after the reload equals the food counted before it.
            Assert.Equal(food, Game.Instance.Location.OurResources.Current[ResourceType.FOOD]);
            // The battle must give exactly one reward; Single throws otherwise.
            return result.AttackerChanges.RewardsList.Single();
        }

        private static TourneyState WaitingForStart(int found)
        {
            // A waiting state ending 100 seconds from now, with found as its second number and
            // ticket participation.
            var state = new TourneyState(TourneyStateType.TOURNEY_STATE_WAITING_FOR_START, 0);
            state.SetExtension(Sh.ServerInteraction.TourneyStateWaitingForStart.Ext,
                new Sh.ServerInteraction.TourneyStateWaitingForStart(GameTime.ServerTime + 100, found,
                    new TourneyParticipationDetails(1, TourneyParticipationType.TOURNEY_TICKET), 8));
            return state;
        }

        /// <summary>
        /// Returns true when the game has a live location on this class's server, whether it was
        /// already running or was just loaded.
        /// </summary>
        private static bool StartGame()
        {
            // On this class's own server: a server of another class holds another player's state.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && GameSettings.GameUrls.ServerUrl == StartServer())
                return true;

            bool initComplete = false;
            // Points the game's node list at the server before the scene is created or reloaded.
            GameSettings.GameUrls.ChangeNode(new List<string> { StartServer() });
            if (Main.Instance == null)
            {
                // Resource loading reads from the repository's data/Resources folder, set before
                // the main scene is created.
                UnityEngine.Resources.root = Path.Combine(RepositoryDirectory(), "data", "Resources");
                global::Start.Program.CreateMainScene();
                // Subscribed after the scene is created; initialization completes only while
                // frames run below, so it is not missed.
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
            }
            else
            {
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
                // Subscribed before the reload so the event cannot fire before the handler is
                // attached.
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            // False means the scene did not finish loading within 30 seconds of real time.
            return initComplete;
        }

        private static string StartServer()
        {
            // Only the first call creates the server; later calls return the same server's URL.
            if (_server == null)
            {
                // Port 0 makes the system pick a free loopback port; the listener is stopped at
                // once so the server can bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                // The server loads its settings from the repository's data/settings.bin.
                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(RepositoryDirectory(), "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }

        private static string RepositoryDirectory()
        {
            // Walks up from the test binaries' folder to the first folder holding Sh.csproj.
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                directory = directory.Parent;
            // If no folder holds Sh.csproj, directory ends as null and reading FullName throws a
            // NullReferenceException.
            return directory.FullName;
        }
    }
}
