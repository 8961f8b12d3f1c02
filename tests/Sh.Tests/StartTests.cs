using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// The game's start through Main on the engine stand-in, against the server stand-in on
    /// 127.0.0.1. Main is one per process, so the tests share it and run in order.
    /// </summary>
    [Collection("PlayerLoop")]
    public class StartTests
    {
        private const float TimeoutSeconds = 30f;

        private static global::Server.GameServer _server;

        [Fact]
        public void GameStartsAndShowsTheMainScreen()
        {
            bool initComplete = StartGame(StartServer());

            Assert.True(initComplete);
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>());
            Assert.NotNull(Main.Instance.Session);
            Assert.Equal(Game.Id, Main.Instance.Session.Owner.Id);
            Assert.True(Game.IsOurNormalLocation());

            // The game keeps running frames with its location, and nothing has gone wrong.
            int frame = Time.frameCount;
            PlayerLoop.RunFrames(30);
            Assert.Equal(frame + 30, Time.frameCount);
            Assert.True(Game.Instance.IsAliveWithLocation());
            Assert.False(Main.Instance.GuiManager.HasDialog<SimpleDialog>());
        }

        [Fact]
        public void UnreachableServerShowsTheDisconnection()
        {
            string deadUrl = "http://127.0.0.1:" + FreePort() + "/";
            StartGame(StartServer());

            // The server moves the player to a node that does not answer.
            GameSettings.GameUrls.ChangeNode(new List<string> { deadUrl });
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            float deadline = Deadline();
            PlayerLoop.Run(() => Main.Instance.GuiManager.HasDialog<SimpleDialog>() || Time.realtimeSinceStartup > deadline);

            Assert.True(Main.Instance.GuiManager.HasDialog<SimpleDialog>());
            Assert.True(((DisconnectDisplay) Main.Instance.GuiManager.DisconnectDisplay).IsShown);
            Assert.False(ServerConnector.Instance.IsOnline());
        }

        [Fact]
        public void SettingsSectionsAreReadByTheirTags()
        {
            DefencesSettings defences = new DefencesSettings(new List<DefenceType> { new DefenceType(1, 7, "traps", "", null, new List<int> { 7, 9 }, null) }, null);
            byte[] package = Sections(Section(1146u, defences.ToByteArray()),
                Section(1154u, new DefenceSubtype(7, "spikes", "", "", default(DefenceSubtype.Types.GraphicsColor), 0, null, null).ToByteArray()),
                Section(1154u, new DefenceSubtype(9, "tar", "", "", default(DefenceSubtype.Types.GraphicsColor), 0, null, null).ToByteArray()));
            IMessageWrapper<DefencesSettings> settings = MessagesReaderFactory.CreateForMessage(DefencesSettings.DefaultInstance, 1146u);
            IMessagesDictionary<DefenceSubtype> subtypes = MessagesReaderFactory.CreateForRepeatedWithId(DefenceSubtype.DefaultInstance, 1154u);
            IMessagesCollection<DefenceSubtype> absent = MessagesReaderFactory.CreateForRepeated(DefenceSubtype.DefaultInstance, 1162u);

            LazyCodedInputStreamReader reader = new LazyCodedInputStreamReader(package);
            settings.SetDataReader(reader);
            subtypes.SetDataReader(reader);
            absent.SetDataReader(reader);

            Assert.Equal(new[] { 7, 9 }, settings.GetMessage().TypesList[0].SubtypesList);
            Assert.True(subtypes.TryGetValue(9, out DefenceSubtype tar));
            Assert.Equal("tar", tar.Name);
            Assert.False(subtypes.ContainsKey(8));
            Assert.Empty(absent.GetCollection());
        }

        /// <summary>
        /// A section of the settings package: its tag, its length, the message.
        /// </summary>
        private static byte[] Section(uint tag, byte[] bytes)
        {
            List<byte> section = new List<byte>();
            foreach (uint value in new[] { tag, (uint) bytes.Length })
            {
                for (uint v = value; ; v >>= 7)
                {
                    section.Add((byte) (v < 0x80 ? v : (v & 0x7F) | 0x80));
                    if (v < 0x80)
                    {
                        break;
                    }
                }
            }

            section.AddRange(bytes);
            return section.ToArray();
        }

        private static byte[] Sections(params byte[][] sections)
        {
            List<byte> package = new List<byte>();
            foreach (byte[] section in sections)
            {
                package.AddRange(section);
            }

            return package.ToArray();
        }

        /// <summary>
        /// Points the game at the url and runs frames until its start is complete; the first call
        /// creates the main scene as the host does, later ones reload.
        /// </summary>
        private static bool StartGame(string serverUrl)
        {
            bool initComplete = false;
            // The game's own way to a server node; it also keeps the url as the saved one.
            GameSettings.GameUrls.ChangeNode(new List<string> { serverUrl });
            if (Main.Instance == null)
            {
                UnityEngine.Resources.root = Path.Combine(RepositoryDirectory(), "data", "Resources");
                global::Start.Program.CreateMainScene();
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
            }
            else
            {
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }

            float deadline = Deadline();
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                _server = new global::Server.GameServer(FreePort(), File.ReadAllBytes(SettingsFile()));
                _server.Start();
            }

            return _server.Url;
        }

        private static float Deadline()
        {
            return Time.realtimeSinceStartup + TimeoutSeconds;
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The settings package that ships with the game's code.
        /// </summary>
        private static string SettingsFile()
        {
            return Path.Combine(RepositoryDirectory(), "data", "settings.bin");
        }

        /// <summary>
        /// The game's own files (settings, built-in resources) ship in the repository's data folder.
        /// </summary>
        private static string RepositoryDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
            {
                directory = directory.Parent;
            }

            return directory.FullName;
        }
    }
}
