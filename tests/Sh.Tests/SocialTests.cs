using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.UnityUI;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// Clans and chat through the game's own code, on the engine stand-in with the game started
    /// against the server stand-in (the settings come from data/settings.bin).
    /// </summary>
    [Collection("PlayerLoop")]
    public class SocialTests
    {
        private static global::Server.GameServer _server;

        // ---- jobs ----

        [Fact]
        public void GlobalChatMessageIsReceivedNewestFirstUnderTheWelcome()
        {
            Assert.True(StartGame());
            BaseChatController global = Main.Instance.Session.Chat.GetMutableChatController(ChatType.GLOBAL);
            int unread = global.GetNewMessages().GetCount();

            global.ProcessNewMessages(new List<ChatMsg> { SystemMessage(501, 100, "first"), SystemMessage(502, 200, "second") });

            IList<IChatMessage> messages = Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList();
            Assert.Equal(new long[] { 502, 501 }, messages.Select(m => m.GetId()).Where(id => id == 501 || id == 502));
            Assert.Equal("second", ((ISimpleChatMessage) messages.First(m => m.GetId() == 502)).GetText());
            Assert.Contains(messages, m => m is WelcomeChatMessage);
            Assert.Equal(unread + 2, global.GetNewMessages().GetCount());
        }

        [Fact]
        public void GlobalChatMessageSentComesBackFromTheServerWithItsAuthor()
        {
            Assert.True(StartGame());
            string text = "hello " + Guid.NewGuid().ToString("N");

            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.GLOBAL));
            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));

            IChatMessage sent = Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .First(m => m is ISimpleChatMessage && ((ISimpleChatMessage) m).GetText() == text);
            Assert.True(sent.GetAuthor().IsSessionOwner());
        }

        [Fact]
        public void ResourcesSharedThroughTheShareDialogReachTheGlobalChat()
        {
            Assert.True(StartGame());
            int count = 1000 + new System.Random().Next(1000);
            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialog>();
            dialog.Init(new Sh.UnityUI.Dialogs.ShareToChat.ShareResourceController(Sh.Settings.ResourceType.GOLD, count,
                Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialogButtons.All));

            dialog.OnShareToGlobalClick();

            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.GLOBAL).AsList()
                .OfType<IResourceChatMessage>().Any(m => m.GetCount() == count && m.GetResourceType() == Sh.Settings.ResourceType.GOLD)));
        }

        [Fact]
        public void ClanCreatedOnTheServerBecomesThePlayersClanAndASecondIsRefused()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            if (clans.IsPlayerInClan())
            {
                clans.LeaveClan();
            }
            var results = new List<ClanOperationResult.Types.Type>();
            var info = new ClanInfo(0, "Wolves", 0, ClanInvitePolicy.OPEN, new ClanInfo.Types.ClanEmblem(1, 1, 2, 1), "pack", 0, null, 1, null,
                new List<ClanInfo.Types.RoleAlias>());

            Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => results.Add(result.Result));
            Assert.True(RunUntil(() => results.Count == 1));

            Assert.Equal(ClanOperationResult.Types.Type.SUCCESS, results[0]);
            Assert.True(clans.IsPlayerInClan());
            Assert.Equal("Wolves", clans.GetPlayerClan().Name);
            Assert.True(clans.GetPlayerClan().Id > 0);

            Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => results.Add(result.Result));
            Assert.True(RunUntil(() => results.Count == 2));
            Assert.Equal(ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN, results[1]);
        }

        [Fact]
        public void PlayersClanIsFoundBySearchShowsItsMembersAndIsLeft()
        {
            Assert.True(StartGame());
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            Assert.True(EnsureInClan("Ravens"));
            string name = clans.GetPlayerClan().Name;

            List<Sh.Clans.IClanData> found = null;
            Action<IEnumerable<Sh.Clans.IClanData>> onFound = result => found = result.ToList();
            clans.EventDispatcher.ClanSearchResult += onFound;
            clans.RequestSearch(name);
            Assert.True(RunUntil(() => found != null));
            clans.EventDispatcher.ClanSearchResult -= onFound;
            Assert.Contains(found, clan => clan.Name == name);

            Sh.Clans.IClanDataFull info = null;
            Action<Sh.Clans.IClanDataFull> onInfo = clan => info = clan;
            clans.EventDispatcher.ClanDataChanged += onInfo;
            clans.RequestClanInfo(found.First(clan => clan.Name == name).Id);
            Assert.True(RunUntil(() => info != null));
            clans.EventDispatcher.ClanDataChanged -= onInfo;
            Assert.True(info.ContainsMember(Game.Id));

            int entersOrLeaves = 0;
            Action onEntersOrLeaves = () => entersOrLeaves++;
            clans.EventDispatcher.PlayerEntersOrLeavesClan += onEntersOrLeaves;
            clans.LeaveClan();
            Assert.False(clans.IsPlayerInClan());
            Assert.True(RunUntil(() => entersOrLeaves == 2));
            clans.EventDispatcher.PlayerEntersOrLeavesClan -= onEntersOrLeaves;
            Assert.False(clans.IsPlayerInClan());
        }

        [Fact]
        public void ClanChatMessageSentComesBackAsAClanEvent()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Owls"));
            string text = "clan " + Guid.NewGuid().ToString("N");

            Assert.True(Main.Instance.Session.Chat.TrySendSimpleChatMessage(text, ChatType.CLAN));

            Assert.True(RunUntil(() => Main.Instance.Session.Chat.GetMessages(ChatType.CLAN).AsList()
                .OfType<ISimpleChatMessage>().Any(m => m.GetText() == text)));
        }

        [Fact]
        public void ClansTopOfTheWorldListsThePlayersClan()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Foxes"));
            int clanId = Main.Instance.Session.ClanManager.GetPlayerClan().Id;
            ClansTopResponse top = null;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.OnRatingTopProcess onTop = response => top = response;
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onRatingTopProcess += onTop;

            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.GetRating(Scripts.ServerInteraction.Commands.ClansTopRatingCommand.globalLocaleId);
            bool answered = RunUntil(() => top != null);
            Scripts.ServerInteraction.Commands.ClansTopRatingCommand.onRatingTopProcess -= onTop;

            Assert.True(answered);
            var container = new RatingTopClanContainer(top.Locale, top.EntriesList);
            Assert.Contains(container.GetRatingEntriesList(), entry => entry.GetId() == clanId);
        }

        [Fact]
        public void MemberPromotedFromTheTooltipTakesTheNewRoleFromTheServer()
        {
            Assert.True(StartGame());
            Assert.True(EnsureInClan("Bears"));
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            int memberId = JoinAsAnotherPlayer(clans.GetPlayerClan().Id);
            clans.RequestClanInfo(clans.GetPlayerClan().Id);
            Assert.True(RunUntil(() => clans.GetPlayerClan().ContainsMember(memberId)));

            var promote = new Sh.UnityUI.CharacterTooltipButtonLogic.ChangeRole(
                new TooltipCharacterInfoClanMember(clans.GetPlayerClan().GetMember(memberId)), true);
            Assert.Equal(Sh.UnityUI.CharacterTooltipButtonLogic.CharacterTooltipButtonState.Enabled, promote.GetState());
            promote.PerformClick();

            Assert.True(RunUntil(() => clans.GetPlayerClan().GetMember(memberId).Role.Role == ClanMemberRole.OFFICER));
        }

        [Fact]
        public void WarMapOfAWarTheServerDoesNotKnowGoesBackToTheLocation()
        {
            Assert.True(StartGame());

            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(987654));
            Assert.IsType<Sh.LocationState.MainStateClanWarMap>(Game.Instance.Location.GetState());

            Assert.True(RunUntil(() => Game.Instance.Location.GetState() is Sh.LocationState.MainStateDefault));
        }

        [Fact]
        public void ClanCreationChecksTheNameAndHasAPrice()
        {
            Assert.True(StartGame());
            int min = DataHelper.Clans.NameLength.Min;
            int max = DataHelper.Clans.NameLength.Max;

            Assert.False(DataHelper.Clans.IsValidName(""));
            Assert.False(DataHelper.Clans.IsValidName(null));
            Assert.True(DataHelper.Clans.IsValidName(new string('a', min)));
            Assert.True(DataHelper.Clans.IsValidName(new string('a', max)));
            Assert.False(DataHelper.Clans.IsValidName(new string('a', max + 1)));
            Assert.NotEmpty(DataHelper.Clans.GetCreateClanPrice());
        }

        [Fact]
        public void ClanWarMapPointsTakeTheServerStateAndThenTheirSquads()
        {
            Assert.True(StartGame());
            var points = new List<ClanWarPoint>
            {
                new ClanWarPoint(1, "LID.Point1", "point1", 30, 3, null, new List<Sh.Settings.BattleModifier>(), new ClanWarPointBattleState(5, true)),
                new ClanWarPoint(2, "LID.Point2", "point2", 50, 2, null, new List<Sh.Settings.BattleModifier>(), new ClanWarPointBattleState(0, false))
            };
            var clansInPoints = new ClanSquadsInfo(new List<ClansInPoint> { new ClansInPoint(1, new List<int> { 5, 6 }) }, new List<ClanSquadsCount>());
            var state = new ClanWarState(77, points, new List<ClanInfo>(), null,
                new ClanWarState.Types.BattleState(new List<ClanWarSquad>(), new List<ClanWarBattle>(), clansInPoints), null);
            var map = new Sh.Clans.ClanWars.MapInfo.ClanWarMapInfo(77);

            map.InitFinished(state);

            Assert.True(map.IsLoaded());
            Sh.Clans.ClanWars.ClanWarPointInfo point = map.Points[1];
            Assert.Equal(3, point.MaxSlotsCount);
            Assert.Equal(30, point.ActivityResource);
            Assert.True(point.HasClanInBattle(6));
            Assert.False(map.Points[2].HasClanInBattle(6));
            Assert.True(map.IsBattlesInPointFinished(1));
            Assert.False(map.IsBattlesInPointFinished(2));

            bool received = false;
            point.SquadsReceived += () => received = true;
            Assert.True(point.IsSquadsDirty);
            var squad = new ClanWarSquadUnits(Character.DefaultInstance, 0, new List<UnitEntry>());
            map.UpdateUnits(1, new List<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan>
            {
                new ClanWarSquadUnitsInPointResponse.Types.SquadsForClan(6, new List<ClanWarSquadUnits> { squad })
            });
            Assert.True(received);
            Assert.False(point.IsSquadsDirty);
            Assert.Single(point.GetUnitsForClan(6));
            Assert.Empty(point.GetUnitsForClan(5));
        }

        // ---- rules ----

        [Fact]
        public void ChatContainerKeepsNewestFirstAndDropsRepeatedIds()
        {
            ChatMessagesContainer container = new ChatMessagesContainer(ChatMessageFilterAlwaysTrue.Instance);

            container.AddRange(new List<IChatMessage> { WarningChatMessage.CreateWarningChatMessage(1, 10, "a"), WarningChatMessage.CreateWarningChatMessage(2, 10, "b") });
            container.AddRange(new List<IChatMessage> { WarningChatMessage.CreateWarningChatMessage(2, 30, "again"), WarningChatMessage.CreateWarningChatMessage(3, 5, "c") });

            Assert.Equal(new long[] { 2, 1, 3 }, container.AsList().Select(m => m.GetId()));
            Assert.Equal("b", ((ISimpleChatMessage) container[0]).GetText());
        }

        [Fact]
        public void SendCooldownHoldsUpToItsEndSecond()
        {
            int now = GameTime.ServerTime;
            CooldownProvider cooldown = new CooldownProvider(ChatType.GLOBAL, 0);
            cooldown.TryCreateLocalReplayCooldownStatus();
            Assert.False(cooldown.IsUnderCooldown());

            cooldown.UpdateReplayStatus(new MsgCooldownStatus(now + 10, ChatType.GLOBAL, 10));
            Assert.True(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now + 10);
            Assert.True(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now + 11);
            Assert.False(cooldown.IsUnderCooldown());
            GameTime.UpdateServerTime(now);
        }

        // ---- helpers ----

        private static ChatMsg SystemMessage(long id, int time, string text)
        {
            ChatMsgBody body = new ChatMsgBody(ChatMsgBody.Types.Type.SYSTEM_MSG);
            body.SetExtension(SystemMsgBody.Ext, new SystemMsgBody(text));
            ChatMsgAuthor author = new ChatMsgAuthor(ChatMsgAuthor.Types.Type.SERVER);
            author.SetExtension(SystemChatMsgAuthor.Ext, new SystemChatMsgAuthor("server"));
            return new ChatMsg(id, time, body, author);
        }

        private static bool EnsureInClan(string name)
        {
            Sh.Clans.ClanManager clans = Main.Instance.Session.ClanManager;
            if (!clans.IsPlayerInClan())
            {
                var info = new ClanInfo(0, name, 0, ClanInvitePolicy.OPEN, new ClanInfo.Types.ClanEmblem(1, 1, 2, 1), name, 0, null, 1, null,
                    new List<ClanInfo.Types.RoleAlias>());
                Sh.ServerInteraction.Commands.ClanCommands.SendCreate(info, result => { });
            }
            return RunUntil(() => clans.IsPlayerInClan());
        }

        /// <summary>
        /// Another player (own device) authorizes on the server stand-in and joins the clan; gives its game id.
        /// </summary>
        private static int JoinAsAnotherPlayer(int clanId)
        {
            var http = new System.Net.Http.HttpClient();
            Func<global::Server.WireWriter, global::Server.WireMessage> post = request => global::Server.WireMessage.Parse(http
                .PostAsync(GameSettings.GameUrls.ServerUrl, new System.Net.Http.ByteArrayContent(request.ToArray())).Result.Content.ReadAsByteArrayAsync().Result);
            global::Server.WireMessage authorization = post(new global::Server.WireWriter().Int(1, 3).Int(2, 1)
                .Message(101, new global::Server.WireWriter().String(1, Guid.NewGuid().ToString("N")))).GetMessages(1)[1].GetMessage(101);
            post(new global::Server.WireWriter().Int(1, (int) BaseRequest.Types.Type.JOIN_CLAN).Int(2, 2).String(3, authorization.GetString(2))
                .Message(900, new global::Server.WireWriter().Int(1, clanId)));
            return (int) authorization.GetInt(1);
        }

        private static bool RunUntil(Func<bool> done)
        {
            float deadline = Time.realtimeSinceStartup + 10f;
            PlayerLoop.Run(() => done() || Time.realtimeSinceStartup > deadline);
            return done();
        }

        private static bool StartGame()
        {
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation())
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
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

        private static string RepositoryDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                directory = directory.Parent;
            return directory.FullName;
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(RepositoryDirectory(), "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }
    }
}
