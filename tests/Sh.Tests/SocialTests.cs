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
            Assert.Equal(new long[] { 502, 501 }, messages.Where(m => m.GetId() > 0).Select(m => m.GetId()).Take(2));
            Assert.Equal("second", ((ISimpleChatMessage) messages.First(m => m.GetId() == 502)).GetText());
            Assert.Contains(messages, m => m is WelcomeChatMessage);
            Assert.Equal(unread + 2, global.GetNewMessages().GetCount());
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
            Assert.False(Main.Instance.Session.ClanManager.IsPlayerInClan());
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

        private static bool StartGame()
        {
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation())
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                new GameObject("Main").AddComponent<Main>();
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
            if (_server == null)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
                while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                    directory = directory.Parent;
                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(directory.FullName, "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }
    }
}
