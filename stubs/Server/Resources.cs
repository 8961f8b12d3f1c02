// Stand-in for the game's server (not the real product): where the client takes its resources from,
// and the manifest of their sizes and versions. The files themselves are built into the client
// (data/Resources/Preload, listed in its builtin.txt with the same size and version).
using System;
using System.IO;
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
                + string.Concat(Array.ConvertAll(BlankBundles, bundle => bundle + " 0 1\n")));
        }

        /// <summary>
        /// Writes the built-in waypoints beside the settings file, as the engine's Resources folder
        /// holds them: Resources/Preload/&lt;name&gt;.&lt;version&gt;.bytes.
        /// </summary>
        public static void WriteWaypoints(string dataFolder)
        {
            string file = Path.Combine(dataFolder, "Resources", "Preload", WaypointsFile + "." + WaypointsVersion + ".bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, Waypoints());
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
            for (int id = 1; id <= SettingsFile.ElevatorId; id++)
            {
                for (int grade = 1; SettingsFile.FindRoom(id, grade) != null; grade++)
                {
                    SettingsFile.RoomSettings room = SettingsFile.FindRoom(id, grade);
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
