// Stand-in for the game's server (not the real product): the game's settings package in its
// plainest working form, written by `Server --write-settings <file>` (data/settings.bin).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    /// <summary>
    /// The settings package: top-level length-delimited fields, one run per section tag, each
    /// holding the messages the client's DataHelper reads from that tag. Sections are added by
    /// their writers in Build.
    /// </summary>
    public static class SettingsFile
    {
        public const int ThroneRoomId = 1;
        public const int LivingRoomId = 2;
        public const int StorageId = 3;
        public const int StoneObstacleId = 1;
        public const int StoneRemoveTime = 30;
        public const int StoneRemoveGold = 20;
        public const int StoneRewardGold = 50;

        // Settings sections (field numbers of the package)
        private const int RoomsSection = 1;
        private const int ObstaclesSection = 15;
        private const int ThroneRoomsSection = 14;
        private const int CustomizeCastleSection = 99;
        // Sh.Settings.Room.Types.Type
        private const int RoomThrone = 0;
        private const int RoomLivingRoom = 2;
        private const int RoomStorage = 4;
        // Extensions of Sh.Settings.Room
        private const int StorageArticleField = 102;
        private const int ThroneRoomArticleField = 103;
        private const int LivingRoomArticleField = 104;
        // ResourceType
        private const int Food = 2;
        private const int Gold = 3;

        private static readonly List<RoomSettings> Rooms = CreateRooms();

        public static byte[] Build()
        {
            WireWriter package = new WireWriter();
            foreach (RoomSettings room in Rooms)
            {
                package.Message(RoomsSection, room.ToMessage());
            }
            // Sh.Settings.ThroneRoomRestriction per throne level: id 1 (= level), level 2, the castle's
            // healing 3 (interval 1, value 2), and how many rooms of each kind and up to which
            // grade the level allows 4 (room 1, count 2, max grade 3).
            for (int level = 1; level <= 3; level++)
            {
                package.Message(ThroneRoomsSection, new WireWriter()
                        .Int(1, level)
                        .Int(2, level)
                        .Message(3, new WireWriter().Int(1, 60).Int(2, 5 * level))
                        .Message(4, new WireWriter().Int(1, ThroneRoomId).Int(2, 1).Int(3, Math.Min(level + 1, 3)))
                        .Message(4, new WireWriter().Int(1, LivingRoomId).Int(2, 1 + level).Int(3, 2))
                        .Message(4, new WireWriter().Int(1, StorageId).Int(2, level).Int(3, 2)));
            }
            // Sh.Settings.CustomizeCastleSettings: categories 1 (type 1, items 2), the throne grade
            // that opens customizing 4. Each category (CustomizeCastleType 1..7: flag, rooftop,
            // walls, windows, bridge, background, weather) has its default item 1 (id 1, flag type 4,
            // icon 5, mesh 6, texture 7, prefab 8, battle prefab 9, sounds 10..13).
            WireWriter customize = new WireWriter();
            for (int category = 1; category <= 7; category++)
            {
                string name = "customize_" + category + "_1";
                customize.Message(1, new WireWriter()
                        .Int(1, category)
                        .Message(2, new WireWriter()
                                .Int(1, 1)
                                .Int(4, 0)
                                .String(5, "icon_" + name)
                                .String(6, name)
                                .String(7, name)
                                .String(8, name)
                                .String(9, "battle_" + name)
                                .String(10, "Sound_" + name)
                                .String(11, "Sound_sky_" + name)
                                .String(12, "Sound_waterfall_" + name)
                                .String(13, "Sound_background_" + name)));
            }
            package.Message(CustomizeCastleSection, customize.Int(4, 2));
            // Sh.Settings.Obstacle: id 1, name 2, remove time 3, remove price 4.
            package.Message(ObstaclesSection, new WireWriter()
                    .Int(1, StoneObstacleId)
                    .String(2, "LID.Obstacle.Stone")
                    .Int(3, StoneRemoveTime)
                    .Message(4, Resources(Gold, StoneRemoveGold)));
            package.Message(GameServer.ClanSettingsSection, GameServer.ClanSettings());
            GameServer.WriteEventsSettings(package);
            GameServer.WriteItemsSettings(package);
            return package.ToArray();
        }

        public static RoomSettings FindRoom(int roomId, int grade)
        {
            return Rooms.FirstOrDefault(room => room.Id == roomId && room.Grade == grade);
        }

        /// <summary>
        /// The throne room (3 grades), a living room and a storage (2 grades each), one cell
        /// stack each; an upgrade from a grade costs that grade's price.
        /// </summary>
        private static List<RoomSettings> CreateRooms()
        {
            List<RoomSettings> rooms = new List<RoomSettings>();
            for (int grade = 1; grade <= 3; grade++)
            {
                rooms.Add(new RoomSettings(ThroneRoomId, RoomThrone, grade, "Throne", 0)
                {
                    Article = new WireWriter().Message(1, Resources(Food, 2000 * grade, Gold, 2000 * grade)),
                    ArticleField = ThroneRoomArticleField
                });
            }
            for (int grade = 1; grade <= 2; grade++)
            {
                rooms.Add(new RoomSettings(LivingRoomId, RoomLivingRoom, grade, "LivingRoom", 4)
                {
                    Article = new WireWriter(),
                    ArticleField = LivingRoomArticleField
                });
                rooms.Add(new RoomSettings(StorageId, RoomStorage, grade, "Storage", 2)
                {
                    Article = new WireWriter().Message(1, Resources(Food, 1000 * grade, Gold, 1000 * grade)).Int(2, 20 * grade),
                    ArticleField = StorageArticleField
                });
            }
            return rooms;
        }

        private static WireWriter Resources(params int[] typesAndValues)
        {
            WireWriter resources = new WireWriter();
            for (int i = 0; i < typesAndValues.Length; i += 2)
            {
                resources.Message(1, new WireWriter().Int(1, typesAndValues[i]).Int(2, typesAndValues[i + 1]));
            }
            return resources;
        }

        public class RoomSettings
        {
            public readonly int Id;
            public readonly int Type;
            public readonly int Grade;
            public readonly string Name;
            public readonly int MaxWorkers;
            public WireWriter Article;
            public int ArticleField;

            public RoomSettings(int id, int type, int grade, string name, int maxWorkers)
            {
                Id = id;
                Type = type;
                Grade = grade;
                Name = name;
                MaxWorkers = maxWorkers;
            }

            public KeyValuePair<int, int>[] UpgradePrice
            {
                get { return new[] { new KeyValuePair<int, int>(Gold, 100 * Grade), new KeyValuePair<int, int>(Food, 50 * Grade) }; }
            }

            /// <summary>
            /// Sh.Settings.Room: id 1, type 2, grade 3, stack size 4, name 5, upgrade price 6,
            /// max workers 7, cell size 8, build time 9, descriptions 10/11, prefab 12, icon 13,
            /// and the room kind's article as its extension.
            /// </summary>
            public WireWriter ToMessage()
            {
                WireWriter price = new WireWriter();
                foreach (KeyValuePair<int, int> value in UpgradePrice)
                {
                    price.Message(1, new WireWriter().Int(1, value.Key).Int(2, value.Value));
                }

                return new WireWriter()
                        .Int(1, Id)
                        .Int(2, Type)
                        .Int(3, Grade)
                        .Int(4, 1)
                        .String(5, "LID.Room." + Name)
                        .Message(6, price)
                        .Int(7, MaxWorkers)
                        .Int(8, 3)
                        .Int(9, 60 * Grade)
                        .String(10, "LID.Room." + Name + ".Description")
                        .String(11, "LID.Room." + Name + ".Short")
                        .String(12, Name + "_Room_" + Grade)
                        .String(13, "icon_room_" + Name.ToLower())
                        .Message(ArticleField, Article);
            }
        }
    }
}
