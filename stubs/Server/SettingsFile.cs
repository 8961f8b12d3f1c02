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
        public const int HospitalId = 4;
        public const int TrainingRoomId = 5;
        public const int SpellFactoryId = 6;
        public const int ArsenalId = 7;
        public const int DefenceTypeId = 1;
        public const int ElevatorId = 8;
        public const int BarracksId = 16;
        public const int GemstoneRoomId = 17;
        public const int TrophyRoomId = 18;
        public const int StoneObstacleId = 1;
        public const int StoneRemoveTime = 30;
        public const int StoneRemoveGold = 20;
        public const int StoneRewardGold = 50;

        // Settings sections (field numbers of the package)
        private const int RoomsSection = 1;
        private const int ObstaclesSection = 15;
        private const int ThroneRoomsSection = 14;
        private const int CustomizeCastleSection = 99;
        private const int ConvertPricesSection = 47;
        private const int LevelsSection = 35;
        private const int LocationBoundsSection = 13;
        private const int HappinessSection = 18;
        private const int ResourcesSection = 4;
        private const int GlobalSettingsSection = 3;
        private const int DefencesSection = 143;
        // Sh.Settings.Room.Types.Type
        private const int RoomThrone = 0;
        private const int RoomLivingRoom = 2;
        private const int RoomStorage = 4;
        private const int RoomTraining = 5;
        private const int RoomHospital = 7;
        private const int RoomSpellFactory = 14;
        private const int RoomArsenal = 9;
        private const int RoomElevator = 1;
        private const int RoomBarracks = 6;
        private const int RoomGemstone = 16;
        private const int RoomTrophy = 17;
        private const int SpellFactoryArticleField = 105;
        private const int TrainingRoomArticleField = 100;
        // Extensions of Sh.Settings.Room
        private const int StorageArticleField = 102;
        private const int ThroneRoomArticleField = 103;
        private const int LivingRoomArticleField = 104;
        // ResourceType
        private const int Food = 2;
        private const int Gold = 3;
        private const int Diamond = 4;
        private const int TourneyTicket = 9;
        private const int TourneyBadge = 10;
        private const int CrusadeCoin = 23;

        internal static readonly List<RoomSettings> Rooms = CreateRooms();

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
                        .Message(3, new WireWriter().Int(1, HealInterval).Int(2, CastleHeal(level)))
                        .Message(4, new WireWriter().Int(1, ThroneRoomId).Int(2, 1).Int(3, Math.Min(level + 1, 3)))
                        .Message(4, new WireWriter().Int(1, LivingRoomId).Int(2, 1 + level).Int(3, 2))
                        .Message(4, new WireWriter().Int(1, StorageId).Int(2, level).Int(3, 2))
                        .Message(4, new WireWriter().Int(1, HospitalId).Int(2, 1).Int(3, 2))
                        .Message(4, new WireWriter().Int(1, TrainingRoomId).Int(2, 1).Int(3, 2))
                        .Message(4, new WireWriter().Int(1, SpellFactoryId).Int(2, 1).Int(3, 2)));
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
            // Sh.Settings.ConvertPrices: the diamonds that finish a process by the seconds left
            // (process time costs 1: the default process 1 with its breakpoints 3, each value 1 =
            // seconds and cost 2) and that buy resources (resource costs 2), scaled for each resource
            // that can be bought (convert coefficients 3: type 1, coefficient 2, function 3: 1 by the
            // resource costs, 2 linear per piece).
            package.Message(ConvertPricesSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, 0)
                            .Message(3, new WireWriter().Int(1, 60).Int(2, 1))
                            .Message(3, new WireWriter().Int(1, 3600).Int(2, 20))
                            .Message(3, new WireWriter().Int(1, 86400).Int(2, 200)))
                    .Message(2, new WireWriter().Int(1, 100).Int(2, 1))
                    .Message(2, new WireWriter().Int(1, 10000).Int(2, 50))
                    .Message(3, new WireWriter().Int(1, Food).Float(2, 1f).Int(3, 1))
                    .Message(3, new WireWriter().Int(1, Gold).Float(2, 1f).Int(3, 1))
                    .Message(3, new WireWriter().Int(1, TourneyTicket).Float(2, 10f).Int(3, 2)));
            // Sh.Settings.Level: the player's levels (level 1, experience that reaches it 2).
            int[] experience = { 0, 100, 300, 600, 1000 };
            for (int level = 1; level <= experience.Length; level++)
            {
                package.Message(LevelsSection, new WireWriter().Int(1, level).Int(2, experience[level - 1]));
            }
            // Sh.Settings.GlobalSettings: room production interval 1, build time cut per worker 3,
            // unit potentials 4 (id 1, train cap 2, diamond cost 3), worker prices 9 (workers 1,
            // price 2), units' idling 10 (fun pause 1, idle seconds 2), premium 18 (throne grade that
            // shows it 1), chat lengths 25/26.
            package.Message(GlobalSettingsSection, new WireWriter()
                    .Int(1, 60)
                    .Float(3, 0.1f)
                    .Message(4, new WireWriter().Int(1, 1).Int(2, 10).Int(3, 0))
                    .Message(4, new WireWriter().Int(1, 2).Int(2, 20).Int(3, 10))
                    .Message(4, new WireWriter().Int(1, 3).Int(2, 30).Int(3, 20))
                    .Message(9, new WireWriter().Int(1, 5).Int(2, 50))
                    .Message(9, new WireWriter().Int(1, 6).Int(2, 100))
                    .Message(10, new WireWriter().Float(1, 10f).Message(2, new WireWriter().Float(1, 1f).Float(2, 3f)))
                    .Message(18, new WireWriter().Int(1, 3))
                    .Int(25, 200)
                    .Int(26, 300)
                    .Message(GameServer.RateMeDialogSettingsField, GameServer.RateMeDialogSettings()));
            // Sh.Settings.ResourceDescription of every resource type (1 to 26): type 1, name 2,
            // description 3, icon 4, unlimited 5 (a storage-free resource: all but food and gold).
            foreach (int type in System.Linq.Enumerable.Range(1, 26))
            {
                package.Message(ResourcesSection, new WireWriter()
                        .Int(1, type)
                        .String(2, "LID.Resource." + type)
                        .String(3, "LID.Resource." + type + ".Description")
                        .String(4, "icon_resource_" + type)
                        .Bool(5, type != Food && type != Gold));
            }
            // Sh.Settings.LocationBounds: the castle's cells (top min x 1, bottom min x 2, min y 3)
            // and how far it may grow at each throne grade 4 (grade 1, max x 2, max y 3).
            WireWriter bounds = new WireWriter().Int(1, -6).Int(2, -6).Int(3, 0);
            for (int grade = 1; grade <= 3; grade++)
            {
                bounds.Message(4, new WireWriter().Int(1, grade).Int(2, 6 + 3 * grade).Int(3, 4 + 2 * grade));
            }
            package.Message(LocationBoundsSection, bounds);
            // Sh.Settings.Happiness: one scale grade 1 (icon 1, min 2, max 3), by throne level 2
            // (level 1, online decrease 3: every time 1 seconds by value 2), min 3 and max 4.
            WireWriter happiness = new WireWriter()
                    .Message(1, new WireWriter().String(1, "icon_happiness").Int(2, 0).Int(3, 100));
            for (int level = 1; level <= 3; level++)
            {
                happiness.Message(2, new WireWriter().Int(1, level).Message(3, new WireWriter().Int(1, 3600).Int(2, 1)));
            }
            package.Message(HappinessSection, happiness.Int(3, 0).Int(4, 100));
            // Sh.Settings.Obstacle: id 1, name 2, remove time 3, remove price 4.
            package.Message(ObstaclesSection, new WireWriter()
                    .Int(1, StoneObstacleId)
                    .String(2, "LID.Obstacle.Stone")
                    .Int(3, StoneRemoveTime)
                    .Message(4, Resources(Gold, StoneRemoveGold)));
            // Sh.Settings.DefencesSettings: one defence type 1 (id 1, grades 2: grade 1, arsenal grade 2,
            // upgrade price 3 and time 4; default subtype 3, subtypes 4, name 5) and its subtype 2 (id 1,
            // name 2, icon 3, grades 5, graphics 6); grade 3 needs the arsenal's grade 2.
            WireWriter defences = new WireWriter(), tower = new WireWriter().Int(1, DefenceTypeId).Int(3, 1).Int(4, 1).String(5, "LID.Defence.Tower");
            WireWriter towerSubtype = new WireWriter().Int(1, 1).String(2, "LID.Defence.Tower.Archer").String(3, "icon_tower").String(6, "tower");
            for (int grade = 1; grade <= 3; grade++)
            {
                tower.Message(2, new WireWriter().Int(1, grade).Int(2, grade < 3 ? 1 : 2).Message(3, Resources(Gold, GameServer.TowerUpgradeGold(grade))).Int(4, GameServer.TowerUpgradeTime(grade)));
                towerSubtype.Message(5, new WireWriter().Int(1, grade));
            }
            package.Message(DefencesSection, defences.Message(1, tower).Message(2, towerSubtype));
            package.Message(GameServer.ClanSettingsSection, GameServer.ClanSettings());
            package.Message(GameServer.ClanEmblemsSection, GameServer.ClanEmblems());
            package.Message(GameServer.ClanWarsSection, GameServer.ClanWarsSettings());
            GameServer.WriteLocaleSettings(package);
            GameServer.WriteClanGiftSettings(package);
            GameServer.WriteEventsSettings(package);
            GameServer.WriteItemsSettings(package);
            GameServer.WriteGemstoneSettings(package);
            GameServer.WriteTrophySettings(package);
            GameServer.WriteOfferSettings(package);
            GameServer.WriteRefundSettings(package);
            GameServer.WriteCraftSettings(package);
            GameServer.WriteCoreSettings(package);
            GameServer.WriteBattleSettings(package);
            GameServer.WriteUnitSettings(package);
            GameServer.WriteSpellSettings(package);
            GameServer.WriteProgressSettings(package);
            GameServer.WriteTravelZoneSettings(package);
            GameServer.WriteScreensSettings(package);
            GameServer.WriteRandomEventSettings(package);
            GameServer.WriteRuneSettings(package);
            return package.ToArray();
        }

        /// <summary>
        /// Health a wounded unit gets back each HealInterval seconds: in the castle by the throne's
        /// level, in the hospital by its grade.
        /// </summary>
        public const int HealInterval = 60;

        public static int CastleHeal(int throneLevel)
        {
            return 5 * throneLevel;
        }

        public static int HospitalHeal(int grade)
        {
            return 10 * grade;
        }

        /// <summary>
        /// The training room's cycle for the stat's value (its article's durations), 0 at its cap.
        /// </summary>
        public static int TrainDuration(int grade, int value)
        {
            return value < 10 ? 60 / grade : value < 100 ? 600 / grade : 0;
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
            // The staircase, one cell wide: the only way between floors.
            rooms.Add(new RoomSettings(ElevatorId, RoomElevator, 1, "Elevator", 0) { Cells = 1 });
            for (int grade = 1; grade <= 3; grade++)
            {
                rooms.Add(new RoomSettings(ThroneRoomId, RoomThrone, grade, "Throne", 0)
                {
                    // The throne keeps what no storage takes: the events' currencies too.
                    Article = new WireWriter().Message(1, Resources(Food, 2000 * grade, Gold, 2000 * grade,
                            TourneyTicket, 1000, TourneyBadge, 100000, CrusadeCoin, 100000)),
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
                rooms.Add(new RoomSettings(HospitalId, RoomHospital, grade, "Hospital", 2)
                {
                    Heal = new WireWriter().Int(1, HealInterval).Int(2, HospitalHeal(grade))
                });
                // Training the fighter stat: up to 10 in a minute, up to 100 in ten minutes.
                rooms.Add(new RoomSettings(TrainingRoomId, RoomTraining, grade, "Training", 2)
                {
                    Article = new WireWriter().Int(1, 1)
                            .Message(2, new WireWriter().Int(1, 10).Int(2, 60 / grade))
                            .Message(2, new WireWriter().Int(1, 100).Int(2, 600 / grade)),
                    ArticleField = TrainingRoomArticleField
                });
                // Room for 20 spells, 3 of them in the battle slots.
                rooms.Add(new RoomSettings(SpellFactoryId, RoomSpellFactory, grade, "SpellFactory", 2)
                {
                    Article = new WireWriter().Int(1, 10 + 10 * grade).Int(2, 2 + grade),
                    ArticleField = SpellFactoryArticleField
                });
                rooms.Add(new RoomSettings(ArsenalId, RoomArsenal, grade, "Arsenal", 2));
                // The squad that defends the castle and goes to the crusade, tourney and clan war.
                rooms.Add(new RoomSettings(BarracksId, RoomBarracks, grade, "Barracks", 2 + grade));
                rooms.Add(new RoomSettings(StorageId, RoomStorage, grade, "Storage", 2)
                {
                    Article = new WireWriter().Message(1, Resources(Food, 1000 * grade, Gold, 1000 * grade)).Int(2, 20 * grade),
                    ArticleField = StorageArticleField
                });
            }
            rooms.AddRange(GameServer.ClanHallRooms());
            rooms.Add(GameServer.WorkshopRoom());
            rooms.Add(GameServer.SpellUpgradeRoom());
            // The gemstone room (gems upgraded, modified and set in equipment) and the trophy room.
            rooms.Add(new RoomSettings(GemstoneRoomId, RoomGemstone, 1, "GemstoneRoom", 2));
            rooms.Add(new RoomSettings(TrophyRoomId, RoomTrophy, 1, "TrophyRoom", 0));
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
            public WireWriter Heal;
            public int Cells = 3;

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
            /// max workers 7, cell size 8, build time 9, descriptions 10/11, prefab 12, icon 13, sounds 14/15,
            /// and the room kind's article as its extension.
            /// </summary>
            public WireWriter ToMessage()
            {
                WireWriter price = new WireWriter();
                foreach (KeyValuePair<int, int> value in UpgradePrice)
                {
                    price.Message(1, new WireWriter().Int(1, value.Key).Int(2, value.Value));
                }

                WireWriter room = new WireWriter()
                        .Int(1, Id)
                        .Int(2, Type)
                        .Int(3, Grade)
                        .Int(4, 1)
                        .String(5, "LID.Room." + Name)
                        .Message(6, price)
                        .Int(7, MaxWorkers)
                        .Int(8, Cells)
                        .Int(9, 60 * Grade)
                        .String(10, "LID.Room." + Name + ".Description")
                        .String(11, "LID.Room." + Name + ".Short")
                        .String(12, Name + "_Room_" + Grade)
                        .String(13, "icon_room_" + Name.ToLower())
                        .String(14, "Sound_zoom_" + Name)
                        .String(15, "Sound_select_" + Name);
                if (Heal != null)
                {
                    room.Message(16, Heal);
                }
                if (Article != null)
                {
                    room.Message(ArticleField, Article);
                }
                return room;
            }
        }
    }
}
