// Stand-in for the game's server (not the real product): where the client takes its resources from,
// and the manifest of their sizes and versions. The files themselves are built into the client
// (data/Resources/Preload, listed in its builtin.txt with the same size and version).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Server
{
    public partial class GameServer
    {
        private const int ResponseClientVersionControl = 192;
        // Extension of BaseResponse: ClientVersionInfoResponse (info 1: resources url 1)
        private const int ClientVersionInfoResponseField = 117;
        private const string ResourcesPath = "resources/";
        private const string WaypointsFile = "assets/waypoints/waypoints.bytes";
        private const int WaypointsVersion = 1;
        // The bad-words filter's list (BadWordsFilter reads it): bad words by language, and good words that hold one.
        private const string BadWordsFile = "localization/badWords.bytes";
        private const string BadWords = "{\"badWords\": {\"en\": [\"fuck\", \"shit\", \"cunt\", \"bitch\"]}, \"goodWords\": [\"scunthorpe\"]}";
        // The localization (LocalizationInitializer reads it): the languages, the lids, and a locale's
        // strings a line a lid; English and a second locale, German.
        private const string LanguagesFile = "localization/languages.json";
        private const string LidsFile = "localization/localization.lid";
        private const string Languages = "[{\"name\": \"English\", \"nativeName\": \"English\", \"locale\": \"en\", \"order\": 0},"
            + " {\"name\": \"German\", \"nativeName\": \"Deutsch\", \"locale\": \"de\", \"order\": 1}]";
        private static readonly string[] Lids = { "LID.Ok", "LID.Common.Reload", "LID.Common.NotImplemented", "LID.Errors.Game",
            "LID.Errors.DefaultDescription", "LID.Errors.ConnectionError", "LID.Errors.ServerError", "LID.Errors.DataError",
            "LID.Errors.ContentError", "LID.Errors.FileSystemError", "LID.Errors.NoNetwork.Caption", "LID.Errors.NoNetwork.Description",
            "LID.Errors.OfferApplyFailed", "LID.Errors.TourneyBattleError", "LID.Maintenance.Description", "LID.Ability.Fireball" };
        private static readonly string[] English = { "OK", "Reload", "Not available yet", "Something went wrong",
            "The game ran into an error and has to reload.", "Cannot reach the game server.", "The game server could not carry out the request.",
            "The game data is damaged.", "The game content could not be loaded.", "The game could not read or write its files.", "No connection",
            "Check your internet connection and try again.", "The offer could not be applied.", "The tourney battle could not be started.",
            "The game is under maintenance. Please come back later.", "Hurls a fireball that deals {damage} damage." };
        private static readonly string[] German = { "OK", "Neu laden", "Noch nicht verfügbar", "Etwas ist schiefgelaufen",
            "Das Spiel hatte einen Fehler und muss neu laden.", "Der Spielserver ist nicht erreichbar.", "Der Spielserver konnte die Anfrage nicht ausführen.",
            "Die Spieldaten sind beschädigt.", "Der Spielinhalt konnte nicht geladen werden.", "Das Spiel konnte seine Dateien nicht lesen oder schreiben.",
            "Keine Verbindung", "Prüfe deine Internetverbindung und versuche es erneut.", "Das Angebot konnte nicht angewendet werden.",
            "Der Turnierkampf konnte nicht gestartet werden.", "Das Spiel wird gewartet. Bitte komm später wieder.",
            "Schleudert einen Feuerball, der {damage} Schaden zufügt." };
        // Asset bundles the client ships blank (empty files; the engine stand-in reads any bytes as a blank bundle).
        private static readonly string[] BlankBundles = { "assets/effects/battleeffects_standalone.unity3d", "assets/battlefields/battle_background_01_high_standalone.unity3d",
            "assets/battlefields/battle_background_11_high_standalone.unity3d", "assets/chests/standalone/chest_common_standalone.unity3d",
            "assets/chests/standalone/chest_wooden_01_standalone.unity3d" };

        /// <summary>
        /// CLIENT_VERSION_CONTROL, sent with the authorization: the resources are at this server; the
        /// dynamic settings 2 show the chests' drop chances.
        /// </summary>
        private WireWriter ClientVersion()
        {
            return Header(ResponseClientVersionControl, 0).Message(ClientVersionInfoResponseField, new WireWriter()
                    .Message(1, new WireWriter().String(1, Url + ResourcesPath).String(2, "{\"SHOW_DROP_CHANCES\": true}")));
        }

        /// <summary>
        /// GET resources/ResourcesManifest_*.txt: "Version: 1", then "name size version" a file.
        /// </summary>
        private static byte[] ResourcesManifest()
        {
            return Encoding.UTF8.GetBytes("Version: 1\n" + WaypointsFile + " " + Waypoints().Length + " " + WaypointsVersion + "\n"
                + string.Concat(Array.ConvertAll(BlankBundles, bundle => bundle + " 0 1\n"))
                + BadWordsFile + " " + Encoding.UTF8.GetByteCount(BadWords) + " 1\n"
                + string.Concat(LocalizationFiles().Select(file => file.Key + " " + Encoding.UTF8.GetByteCount(file.Value) + " 1\n")));
        }

        /// <summary>
        /// The localization files by name: the languages, the lids and each locale's strings.
        /// </summary>
        private static Dictionary<string, string> LocalizationFiles()
        {
            return new Dictionary<string, string>
            {
                { LanguagesFile, Languages },
                { LidsFile, string.Concat(Lids.Select(line => line + "\n")) },
                { "localization/localization_English.lid", string.Concat(English.Select(line => line + "\n")) },
                { "localization/localization_German.lid", string.Concat(German.Select(line => line + "\n")) }
            };
        }

        /// <summary>
        /// Writes the built-in waypoints, bad words and localization beside the settings file, as the engine's Resources
        /// folder holds them: Resources/Preload/&lt;name&gt;.&lt;version&gt;.bytes.
        /// </summary>
        public static void WriteWaypoints(string dataFolder)
        {
            string file = Path.Combine(dataFolder, "Resources", "Preload", WaypointsFile + "." + WaypointsVersion + ".bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, Waypoints());
            File.WriteAllText(Path.Combine(dataFolder, "Resources", "Preload", BadWordsFile + ".1.bytes"), BadWords);
            foreach (KeyValuePair<string, string> localization in LocalizationFiles())
            {
                File.WriteAllText(Path.Combine(dataFolder, "Resources", "Preload", localization.Key + ".1.txt"), localization.Value);
            }
        }

        /// <summary>
        /// The waypoints file PathsContainer reads: a location count (Int32), then a room graphics
        /// name (length byte, ASCII) and its paths: a path count byte, each path a point count byte
        /// and points (flags byte: 4 = end point; x, y, z floats; an end point's animation names,
        /// direction byte and target). Every room prefab gets one path a worker (at least two), from
        /// the room's door line (z = 1) in its middle to a spot along its floor.
        /// </summary>
        private static byte[] Waypoints()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
            int count = 0;
            writer.Write(0);
            foreach (SettingsFile.RoomSettings room in SettingsFile.Rooms)
            {
                int grade = room.Grade;
                string[] animations = room.Name == "LivingRoom" ? new[] { "idle", "flirt", "kiss" } : new[] { "idle" };
                int paths = Math.Max(2, room.MaxWorkers);
                WriteAscii(writer, room.Name + "_Room_" + grade);
                writer.Write((byte) paths);
                for (int path = 0; path < paths; path++)
                {
                    writer.Write((byte) 2);
                    writer.Write((byte) 0);
                    writer.Write(3f); writer.Write(0.2f); writer.Write(1f);
                    writer.Write((byte) 4);
                    writer.Write(1f + 4f * path / (paths - 1)); writer.Write(0.2f); writer.Write(0.5f);
                    writer.Write((byte) animations.Length);
                    foreach (string animation in animations)
                    {
                        WriteAscii(writer, animation);
                    }
                    writer.Write((byte) (path % 2));
                    writer.Write((byte) 0);
                }
                count++;
            }
            writer.Flush();
            stream.Position = 0;
            writer.Write(count);
            writer.Flush();
            return stream.ToArray();
        }

        private static void WriteAscii(BinaryWriter writer, string text)
        {
            writer.Write((byte) text.Length);
            writer.Write(Encoding.ASCII.GetBytes(text));
        }
    }
}
