/*
 * Loads the bundled waypoint data once and maps each room's graphics name to its set of paths. The
 * binary starts with an Int32 room count, and each room then has a one-byte name length, an ASCII
 * name and a block read by Paths.Deserialize. If the data is missing or unreadable, the local
 * resource is deleted and a reload dialog is shown. The loaded flag stays false in that case, so
 * the next lookup runs Init again.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sh.UI;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Rooms
{
    public class PathsContainer
    {
        private const string WaypointsPath = "assets/waypoints/waypoints.bytes";

        private bool _initialized = false;

        /// <summary>
        /// A later entry with the same room name overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<string, Paths> _roomToPaths = new Dictionary<string, Paths>();

        public void Init()
        {
            var data = Main.Instance.ResourcesManager.GetLocal<byte[]>(WaypointsPath);

            if (data == null)
            {
                ErrorHandler.LogError($"Failed to getLocal {WaypointsPath}", Statistics.ClientErrorType.FailedToLoadResource);

                Main.Instance.ResourcesManager.Delete(WaypointsPath);

                ShowResourceLoadError();

                return;
            }

            try
            {
                var br = new BinaryReader(new MemoryStream(data), Encoding.ASCII);
                var numOfLocations = br.ReadInt32();
                for (var k = 0; k < numOfLocations; k++)
                {
                    // The one-byte length limits room names to 255 characters.
                    var roomNameLength = br.ReadByte();
                    var roomName = Encoding.ASCII.GetString(br.ReadBytes(roomNameLength));
                    var paths = new Paths();
                    paths.Deserialize(br);
                    _roomToPaths[roomName] = paths;
                }
            }
            catch (System.Exception ex)
            {
                ErrorHandler.LogError($"Failed to parse {WaypointsPath} exception {ex}", Statistics.ClientErrorType.FailedToLoadResource);

                // Rooms parsed before the failure stay in the dictionary even though loading is
                // not marked as done.
                Main.Instance.ResourcesManager.Delete(WaypointsPath);

                ShowResourceLoadError();

                return;
            }

            _initialized = true;
        }

        private static void ShowResourceLoadError()
        {
            GuiFactory.ShowResourceLoadError(
               "LID.FacebookLogoutDialog.Title",
               "LID.Errors.DefaultDescription",
               "LID.Common.Reload",
               () =>
               {
                   Main.Instance.SceneController.Reload(ReloadReason.FromError);
               });
        }

        public Paths GetForRoom(RoomBase room)
        {
            return GetForRoom(GraphicUtils.GetRoomGraphicsName(room.Room));
        }

        public Paths GetForRoom(Settings.Room roomProto)
        {
            return GetForRoom(GraphicUtils.GetRoomGraphicsName(roomProto));
        }

        public Paths GetForRoom(string roomName)
        {
            if (!_initialized)
            {
                Init();
            }
            // An unknown room name gives null, so callers must handle a room with no waypoints.
            return !_roomToPaths.ContainsKey(roomName) ? null : _roomToPaths[roomName];
        }
    }
}
