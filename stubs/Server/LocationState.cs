// Stand-in for the game's server (not the real product): the player's location (its rooms,
// obstacles and resources) and the location requests, answered from a small state of each player's location.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestBuyRoom = 5;
        private const int RequestUpgradeRoom = 6;
        private const int RequestInstantUpgradeRoom = 7;
        private const int RequestMoveUnitToRoom = 8;
        private const int RequestMoveUnitToBase = 9;
        private const int RequestSetUnitName = 10;
        private const int RequestCollectResources = 11;
        private const int RequestRemoveObstacle = 23;
        private const int RequestForceBuild = 24;
        private const int RequestForceRemoveObstacle = 25;
        private const int RequestRemovingObstacleComplete = 32;
        private const int RequestApplyEditorChanges = 28;
        private const int RequestRoomConstructed = 35;
        private const int RequestBuyResources = 44;
        private const int RequestBuyWorker = 79;
        private const int RequestCancelBuildRoom = 124;
        // Extension fields of the requests (BaseRequest)
        private const int ProcessRoomRequestField = 700;
        private const int BuyRoomRequestField = 701;
        private const int ForceEntryRequestField = 216;
        private const int RoomConstructedRequestField = 225;
        private const int ProcessObstacleRequestField = 215;
        private const int ApplyEditorChangesRequestField = 219;
        private const int BuyResourcesRequestField = 233;
        private const int BuyWorkerRequestField = 727;
        private const int SetUnitNameRequestField = 728;
        // The settings' worker prices: the sixth worker, the last, for 50 diamonds.
        private const int MaxWorkers = 6;
        private const int WorkerPriceDiamonds = 50;
        // Extensions of RoomEntry
        private const int TrainingRoomEntryField = 106;
        private const int SpellFactoryRoomEntryField = 105;
        // BaseResponse.Types.Type and its extension
        private const int ResponseRemoveObstacle = 10;
        private const int RemoveObstacleResponseField = 205;
        // RoomEntry.Types.BuildType
        private const int BuildConstruct = 0;
        private const int BuildUpgrade = 1;
        // ResourceType
        private const int LocationFood = 2;
        private const int LocationGold = 3;
        private const int LocationDiamond = 4;
        private const int NewUnitHealth = 100;
        // Reward.Types.Type
        private const int RewardResources = 1;
        // Its extension ResourcesReward (resources 1) on Reward
        private const int LocationResourcesRewardField = 100;

        /// <summary>
        /// Requests whose effect the client applies itself; the server only takes note:
        /// COLLECT_RESOURCES, MANAGE_BREEDERS_PAIR, DEPORTATION_UNIT, ACCEPT_EQUIPMENT_SLOT,
        /// BUY_SETTLER_STAR,
        /// CLIENT_STATISTICS, SET/UNLOCK_CUSTOMIZE_CASTLE_ITEM.
        /// </summary>
        private static readonly HashSet<int> AcknowledgedLocationRequests = new HashSet<int>
        {
            RequestCollectResources, 26, 45,
            80, 154, 260, 322, 323
        };

        private readonly Dictionary<int, PlayerLocation> _locations = new Dictionary<int, PlayerLocation>();

        /// <summary>
        /// The location's rooms (field 1 of Location), resources (3), obstacles (5), happiness (9)
        /// and safe deposit (12).
        /// </summary>
        private void AddLocationContent(Player player, WireWriter location)
        {
            PlayerLocation state = GetLocation(player);
            foreach (RoomState room in state.Rooms)
            {
                location.Message(1, room.ToEntry(state));
            }

            foreach (UnitState unit in state.Units)
            {
                Heal(state, unit, Now());
                location.Message(2, unit.ToEntry());
            }

            // ObstacleEntry: id 1, obstacle 2, x 3, y 4, removal start 5.
            foreach (ObstacleState obstacle in state.Obstacles)
            {
                WireWriter entry = new WireWriter().Int(1, obstacle.Id).Int(2, SettingsFile.StoneObstacleId).Int(3, obstacle.X).Int(4, obstacle.Y);
                if (obstacle.RemoveStart != null)
                {
                    entry.Int(5, obstacle.RemoveStart.Value);
                }
                location.Message(5, entry);
            }

            WireWriter resources = new WireWriter();
            foreach (KeyValuePair<int, int> value in state.Resources)
            {
                resources.Message(1, new WireWriter().Int(1, value.Key).Int(2, value.Value));
            }
            location.Message(3, resources);
            // Happiness 9 (value 1, update time 2) and the safe deposit 12 (nothing kept there yet).
            location.Message(9, new WireWriter().Int(1, state.Happiness).Int(2, Now()));
            location.Message(12, new WireWriter());
        }

        /// <summary>
        /// The answer to a location request (the request's effect kept in the player's state), or
        /// null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerLocation(Player player, int type, int number, WireMessage request)
        {
            PlayerLocation state = GetLocation(player);
            List<WireWriter> answer = AnswerBreeding(state, type, number, request) ?? AnswerUnits(state, type, number, request)
                    ?? AnswerSpellFactory(state, type, number, request) ?? AnswerRandomEvents(state, type, number, request)
                    ?? AnswerSpellUpgrade(state, type, number, request) ?? AnswerDefences(state, type, number, request);
            if (answer != null)
            {
                return answer;
            }
            switch (type)
            {
                case RequestBuyRoom:
                    WireMessage entry = request.GetMessage(BuyRoomRequestField).GetMessage(1);
                    RoomState bought = RoomState.FromEntry(entry);
                    // The room's shop good is paid in full (the stand-in's shop sells the living room).
                    int gold;
                    state.Resources.TryGetValue(LocationGold, out gold);
                    int price = RoomPriceGold(bought.RoomId);
                    if (gold < price)
                    {
                        return Fail(number, "not enough resources");
                    }
                    state.Add(LocationGold, -price);
                    bought.Build = BuildConstruct;
                    bought.BuildStart = Now();
                    state.Rooms.Add(bought);
                    break;
                case RequestUpgradeRoom:
                    RoomState upgraded = FindRoom(state, request, ProcessRoomRequestField);
                    if (upgraded == null || upgraded.Build != null || SettingsFile.FindRoom(upgraded.RoomId, upgraded.Grade + 1) == null)
                    {
                        return Fail(number, "room can't be upgraded");
                    }
                    state.Pay(SettingsFile.FindRoom(upgraded.RoomId, upgraded.Grade).UpgradePrice, 1);
                    upgraded.Build = BuildUpgrade;
                    upgraded.BuildStart = Now();
                    break;
                case RequestInstantUpgradeRoom:
                    RoomState instant = FindRoom(state, request, ProcessRoomRequestField);
                    if (instant == null || instant.Build != null || SettingsFile.FindRoom(instant.RoomId, instant.Grade + 1) == null)
                    {
                        return Fail(number, "room can't be upgraded");
                    }
                    instant.Grade++;
                    break;
                case RequestForceBuild:
                    WireMessage force = request.GetMessage(ForceEntryRequestField);
                    RoomState forced = state.Rooms.FirstOrDefault(room => room.Id == (int) force.GetInt(1));
                    if (forced == null || forced.Build == null)
                    {
                        return Fail(number, "no construction to speed up");
                    }
                    state.Add(LocationDiamond, -(int) force.GetInt(2));
                    forced.CompleteBuild();
                    break;
                case RequestRoomConstructed:
                    RoomState constructed = FindRoom(state, request, RoomConstructedRequestField);
                    if (constructed == null)
                    {
                        return Fail(number, "no construction to complete");
                    }
                    // The client reports a construction it finished, a forced one too (done already).
                    if (constructed.Build != null)
                    {
                        constructed.CompleteBuild();
                    }
                    break;
                case RequestCancelBuildRoom:
                    RoomState cancelled = FindRoom(state, request, ProcessRoomRequestField);
                    if (cancelled == null || cancelled.Build == null)
                    {
                        return Fail(number, "no construction to cancel");
                    }
                    if (cancelled.Build == BuildConstruct)
                    {
                        // Half of the room's shop price comes back.
                        state.Add(LocationGold, RoomPriceGold(cancelled.RoomId) / 2);
                        state.Rooms.Remove(cancelled);
                    }
                    else
                    {
                        // Half of the upgrade's price comes back.
                        state.Pay(SettingsFile.FindRoom(cancelled.RoomId, cancelled.Grade).UpgradePrice, -0.5);
                        cancelled.Build = null;
                    }
                    break;
                case RequestApplyEditorChanges:
                    // The editor sends the whole new layout; rooms keep their constructions.
                    List<RoomState> layout = new List<RoomState>();
                    foreach (WireMessage edited in request.GetMessage(ApplyEditorChangesRequestField).GetMessages(1))
                    {
                        RoomState room = RoomState.FromEntry(edited);
                        RoomState old = state.Rooms.FirstOrDefault(item => item.Id == room.Id);
                        if (old != null)
                        {
                            room.Build = old.Build;
                            room.BuildStart = old.BuildStart;
                        }
                        layout.Add(room);
                    }
                    state.Rooms.Clear();
                    state.Rooms.AddRange(layout);
                    break;
                case RequestSetUnitName:
                    // SetUnitNameRequest: unit 1, name 2.
                    WireMessage naming = request.GetMessage(SetUnitNameRequestField);
                    UnitState named = state.Units.FirstOrDefault(unit => unit.Id == (int) naming.GetInt(1));
                    if (named == null)
                    {
                        return Fail(number, "no such unit");
                    }
                    named.Name = naming.GetString(2);
                    break;
                case RequestBuyWorker:
                    // BuyWorkerRequest: the workers the player has before the purchase 1.
                    WireMessage buy = request.GetMessage(BuyWorkerRequestField);
                    if (buy == null || (int) buy.GetInt(1) != player.WorkersCount || player.WorkersCount >= MaxWorkers)
                    {
                        return Fail(number, "no worker to buy");
                    }
                    state.Add(LocationDiamond, -WorkerPriceDiamonds);
                    player.WorkersCount++;
                    break;
                case RequestBuyResources:
                    // BuyResourcesRequest: the resources 1 (values 1: type 1, value 2) and their price in diamonds 2.
                    WireMessage purchase = request.GetMessage(BuyResourcesRequestField);
                    int diamonds;
                    state.Resources.TryGetValue(LocationDiamond, out diamonds);
                    if (diamonds < (int) purchase.GetInt(2))
                    {
                        return Fail(number, "not enough resources");
                    }
                    state.Add(LocationDiamond, -(int) purchase.GetInt(2));
                    foreach (WireMessage value in purchase.GetMessage(1).GetMessages(1))
                    {
                        state.Add((int) value.GetInt(1), (int) value.GetInt(2));
                    }
                    break;
                case RequestRemoveObstacle:
                    ObstacleState removing = FindObstacle(state, request.GetMessage(ProcessObstacleRequestField));
                    if (removing == null || removing.RemoveStart != null)
                    {
                        return Fail(number, "no obstacle to remove");
                    }
                    state.Add(LocationGold, -SettingsFile.StoneRemoveGold);
                    removing.RemoveStart = Now();
                    // The reward the client gives when the removal ends.
                    return new List<WireWriter>
                    {
                        Header(ResponseRemoveObstacle, number).Message(RemoveObstacleResponseField, new WireWriter()
                                .Int(1, removing.Id)
                                .Message(2, new WireWriter().Int(1, RewardResources).Message(LocationResourcesRewardField, new WireWriter()
                                        .Message(1, new WireWriter()
                                                .Message(1, new WireWriter().Int(1, LocationGold).Int(2, SettingsFile.StoneRewardGold))))))
                    };
                case RequestRemovingObstacleComplete:
                case RequestForceRemoveObstacle:
                    WireMessage process = request.GetMessage(type == RequestForceRemoveObstacle ? ForceEntryRequestField : ProcessObstacleRequestField);
                    ObstacleState removed = FindObstacle(state, process);
                    if (removed == null || removed.RemoveStart == null)
                    {
                        return Fail(number, "no obstacle being removed");
                    }
                    if (type == RequestForceRemoveObstacle)
                    {
                        state.Add(LocationDiamond, -(int) process.GetInt(2));
                    }
                    state.Add(LocationGold, SettingsFile.StoneRewardGold);
                    state.Obstacles.Remove(removed);
                    break;
                default:
                    if (!AcknowledgedLocationRequests.Contains(type))
                    {
                        return null;
                    }
                    break;
            }

            return new List<WireWriter> { Header(ResponseStatus, number) };
        }

        private static int RoomPriceGold(int roomId)
        {
            return roomId == SettingsFile.LivingRoomId ? LivingRoomPriceGold : 0;
        }

        private List<WireWriter> Fail(int number, string text)
        {
            return new List<WireWriter> { Error(number, text) };
        }

        private static RoomState FindRoom(PlayerLocation state, WireMessage request, int field)
        {
            WireMessage process = request.GetMessage(field);
            int roomId = process == null ? 0 : (int) process.GetInt(1);
            return state.Rooms.FirstOrDefault(room => room.Id == roomId);
        }

        private static ObstacleState FindObstacle(PlayerLocation state, WireMessage process)
        {
            int obstacleId = process == null ? 0 : (int) process.GetInt(1);
            return state.Obstacles.FirstOrDefault(obstacle => obstacle.Id == obstacleId);
        }

        private PlayerLocation GetLocation(Player player)
        {
            PlayerLocation state;
            if (!_locations.TryGetValue(player.GameId, out state))
            {
                state = PlayerLocation.CreateNew(player.RegistrationTime);
                _locations[player.GameId] = state;
            }
            return state;
        }

        /// <summary>
        /// A new player's castle: the throne room with a living room and a storage above it, and a
        /// stone beside it to clear.
        /// </summary>
        private class PlayerLocation
        {
            public readonly List<RoomState> Rooms = new List<RoomState>();
            public readonly SortedDictionary<int, int> Resources = new SortedDictionary<int, int>();
            public readonly List<ObstacleState> Obstacles = new List<ObstacleState>();
            public readonly List<UnitState> Units = new List<UnitState>();
            public int Happiness = 50;
            // The arsenal's tower: its grade, running upgrade and subtype in use.
            public readonly DefenceState Tower = new DefenceState();
            // The spell factory: its queue (the head made from SpellStart), ready spells (spell,
            // amount) and battle slots (slot, spell).
            public readonly List<int> SpellQueue = new List<int>();
            public int SpellStart;
            public readonly SortedDictionary<int, int> ReadySpells = new SortedDictionary<int, int>();
            public readonly SortedDictionary<int, int> SpellSlots = new SortedDictionary<int, int>();
            // The fireball's grade and its running upgrade (from SpellUpgradeStart).
            public int FireballGrade = 1;
            public int? UpgradingSpell;
            public int SpellUpgradeStart;
            // The random event (its id) and the rooms still under it.
            public int EventId;
            public readonly List<int> EventRooms = new List<int>();

            public static PlayerLocation CreateNew(int time)
            {
                PlayerLocation location = new PlayerLocation();
                location.Rooms.Add(new RoomState(1, SettingsFile.ThroneRoomId, 1, 0, 0, time));
                location.Rooms.Add(new RoomState(2, SettingsFile.LivingRoomId, 1, 0, 1, time));
                location.Rooms.Add(new RoomState(3, SettingsFile.StorageId, 1, 0, 2, time));
                location.Rooms.Add(new RoomState(4, SettingsFile.HospitalId, 1, 0, 3, time));
                location.Rooms.Add(new RoomState(5, SettingsFile.TrainingRoomId, 1, 0, 4, time));
                location.Rooms.Add(new RoomState(6, SettingsFile.SpellFactoryId, 1, 0, 5, time));
                location.Rooms.Add(new RoomState(7, SettingsFile.ArsenalId, 1, -3, 0, time));
                location.Rooms.Add(new RoomState(14, ClanHallId, 1, -3, 1, time));
                location.Rooms.Add(new RoomState(15, SpellUpgradeRoomId, 1, -3, 4, time));
                location.Rooms.Add(new RoomState(16, SettingsFile.GemstoneRoomId, 1, 4, 1, time));
                location.Rooms.Add(new RoomState(17, SettingsFile.TrophyRoomId, 1, 4, 2, time));
                // A staircase beside each floor's room.
                for (int floor = 0; floor <= 5; floor++)
                {
                    location.Rooms.Add(new RoomState(8 + floor, SettingsFile.ElevatorId, 1, 3, floor, time));
                }
                location.Obstacles.Add(new ObstacleState { Id = 1, X = 4, Y = 0 });
                // Two workers: a man in the storage, a woman in the hospital.
                location.Units.Add(new UnitState { Id = 1, Sex = 1, Name = "Bran", RoomId = 3 });
                location.Units.Add(new UnitState { Id = 2, Sex = 2, Name = "Mira", RoomId = 4 });
                // A couple in the living room.
                location.Units.Add(new UnitState { Id = 3, Sex = 1, Name = "Tom", RoomId = 2 });
                location.Units.Add(new UnitState { Id = 4, Sex = 2, Name = "Ada", RoomId = 2 });
                // A wounded man in the storage, healing at the castle's rate.
                UnitState wounded = new UnitState { Id = 5, Sex = 1, Name = "Hal", RoomId = 3, Health = 40, HealTime = time };
                wounded.Stats[HealthStat] = 100;
                location.Units.Add(wounded);
                // A man in the arsenal, where the player's first random event starts.
                location.Units.Add(new UnitState { Id = 6, Sex = 1, Name = "Wyn", RoomId = 7 });
                location.EventId = 1;
                location.EventRooms.Add(7);
                // Two fighters in the barracks, the castle's squad.
                location.Rooms.Add(new RoomState(18, SettingsFile.BarracksId, 1, -6, 0, time));
                location.Units.Add(new UnitState { Id = 7, Sex = 1, Name = "Gar", RoomId = 18, Stats = { { HealthStat, 100 }, { FighterStat, 1 } } });
                location.Units.Add(new UnitState { Id = 8, Sex = 1, Name = "Rolf", RoomId = 18, Stats = { { HealthStat, 100 }, { FighterStat, 1 } } });
                location.Resources[LocationFood] = 1000;
                location.Resources[LocationGold] = 1000;
                location.Resources[LocationDiamond] = 100;
                // Every unit's base stats: the first fighter level of the settings and a full health.
                foreach (UnitState unit in location.Units)
                {
                    unit.Stats[FighterStat] = 1;
                    unit.Stats[HealthStat] = NewUnitHealth;
                }
                return location;
            }

            public void Add(int type, int value)
            {
                int current;
                Resources.TryGetValue(type, out current);
                Resources[type] = Math.Max(0, current + value);
            }

            public void AddReadySpell(int spell, int amount)
            {
                int ready;
                ReadySpells.TryGetValue(spell, out ready);
                ReadySpells[spell] = ready + amount;
                if (ReadySpells[spell] <= 0)
                {
                    ReadySpells.Remove(spell);
                }
            }

            /// <summary>
            /// Queued spells whose production time has passed are ready.
            /// </summary>
            public void CompleteSpells(int time)
            {
                while (SpellQueue.Count > 0 && SpellStart + FireballProductionTime <= time)
                {
                    AddReadySpell(SpellQueue[0], 1);
                    SpellQueue.RemoveAt(0);
                    SpellStart += FireballProductionTime;
                }
            }

            public void CompleteSpellUpgrade(int time)
            {
                if (UpgradingSpell != null && SpellUpgradeStart + FireballUpgradeTime <= time)
                {
                    FireballGrade++;
                    UpgradingSpell = null;
                }
            }

            /// <summary>
            /// Takes share times the price (a negative share gives it back).
            /// </summary>
            public void Pay(IEnumerable<KeyValuePair<int, int>> price, double share)
            {
                foreach (KeyValuePair<int, int> value in price)
                {
                    Add(value.Key, -(int) (value.Value * share));
                }
            }
        }

        private class ObstacleState
        {
            public int Id;
            public int X;
            public int Y;
            public int? RemoveStart;
        }

        private class UnitState
        {
            public int Id;
            public int Sex;
            public string Name;
            public int RoomId;
            public int? ChildStart;
            public int? CooldownStart;
            public int CooldownDuration;
            // Base stats (Sh.Settings.UnitStat, value); a wounded unit's health and its heal time.
            public readonly SortedDictionary<int, int> Stats = new SortedDictionary<int, int>();
            public int? Health;
            public int HealTime;
            // Its potential (Sh.Settings.GlobalSettings potentials: 1, 2, 3).
            public int Potential = 1;
            public int? TrainStart;
            public int TrainDuration;
            // The rune in its weapon (0: none).
            public int WeaponRune;
            // The equipment it wears.
            public readonly List<ItemState> Equipment = new List<ItemState>();

            /// <summary>
            /// UnitEntry (Location field 2): id 1, base stats 2 (UnitStatValue: stat 1, value 2), sex 3
            /// (1 male, 2 female), a child's state 4 (start 1, duration 2), accepted 5, working room 6,
            /// name 7, current stats 9, worn items 10, default items 11 (the default weapon), last heal time 13, potential
            /// 15, pregnancy cooldown 17 (start 1, duration 2).
            /// </summary>
            public WireWriter ToEntry()
            {
                WireWriter entry = new WireWriter().Int(1, Id);
                foreach (KeyValuePair<int, int> stat in Stats)
                {
                    entry.Message(2, new WireWriter().Int(1, stat.Key).Float(2, stat.Value));
                }
                entry.Int(3, Sex);
                if (ChildStart != null)
                {
                    entry.Message(4, new WireWriter().Int(1, ChildStart.Value).Int(2, ChildhoodTime));
                }
                entry.Bool(5, true);
                if (RoomId != 0)
                {
                    entry.Int(6, RoomId);
                }
                entry.String(7, Name);
                foreach (KeyValuePair<int, int> stat in Stats)
                {
                    entry.Message(9, new WireWriter().Int(1, stat.Key).Float(2, stat.Key == HealthStat && Health != null ? Health.Value : stat.Value));
                }
                if (WeaponRune != 0)
                {
                    // The weapon with its rune, worn (a slot: equipment 1 with rune 9 and its
                    // ApplyRuneResult 10, index 2, count 3).
                    entry.Message(10, new WireWriter().Message(1, DefaultWeapon().Int(9, WeaponRune).Message(10, FireRuneResult())).Int(2, 0).Int(3, 1));
                }
                // Its equipment slots 10 (UnitEquipmentSlot: equipment 1, index 2, count 3).
                foreach (ItemState item in Equipment)
                {
                    entry.Message(10, new WireWriter().Message(1, item.ToEntry()).Int(2, item.Index).Int(3, item.Count));
                }
                entry.Message(11, DefaultWeapon());
                if (Health != null)
                {
                    entry.Int(13, HealTime);
                }
                entry.Int(15, Potential);
                if (CooldownStart != null)
                {
                    entry.Message(17, new WireWriter().Int(1, CooldownStart.Value).Int(2, CooldownDuration));
                }
                return entry;
            }
        }

        private class RoomState
        {
            public readonly int Id;
            public readonly int RoomId;
            public int Grade;
            public int StackSize = 1;
            public readonly int X;
            public readonly int Y;
            public readonly int CreateTime;
            public int? Build;
            public int BuildStart;

            public RoomState(int id, int roomId, int grade, int x, int y, int createTime)
            {
                Id = id;
                RoomId = roomId;
                Grade = grade;
                X = x;
                Y = y;
                CreateTime = createTime;
            }

            public static RoomState FromEntry(WireMessage entry)
            {
                RoomState room = new RoomState((int) entry.GetInt(1), (int) entry.GetInt(2), (int) entry.GetInt(3),
                    (int) entry.GetInt(5), (int) entry.GetInt(6), (int) entry.GetInt(7));
                room.StackSize = (int) entry.GetInt(4, 1);
                return room;
            }

            public void CompleteBuild()
            {
                if (Build == BuildUpgrade)
                {
                    Grade++;
                }
                Build = null;
            }

            /// <summary>
            /// RoomEntry: id 1, room 2, grade 3, stack size 4, x 5, y 6, create time 7, build
            /// state 9 (its type 1 and built portion 2 from the build's start).
            /// </summary>
            public WireWriter ToEntry(PlayerLocation state)
            {
                WireWriter entry = new WireWriter()
                        .Int(1, Id)
                        .Int(2, RoomId)
                        .Int(3, Grade)
                        .Int(4, StackSize)
                        .Int(5, X)
                        .Int(6, Y)
                        .Int(7, CreateTime);
                if (RoomId == SettingsFile.TrainingRoomId)
                {
                    // The training room's state (TrainingRoomEntry, extension 106): the cycles of its
                    // units (UnitTrainState: unit 1, start 2, duration 3).
                    WireWriter training = new WireWriter();
                    foreach (UnitState unit in state.Units.Where(unit => unit.RoomId == Id && unit.TrainStart != null))
                    {
                        training.Message(1, new WireWriter().Int(1, unit.Id).Int(2, unit.TrainStart.Value).Int(3, unit.TrainDuration));
                    }
                    entry.Message(TrainingRoomEntryField, training);
                }
                if (RoomId == SettingsFile.SpellFactoryId)
                {
                    // The spell factory's state (SpellFactoryRoomEntry, extension 105).
                    entry.Message(SpellFactoryRoomEntryField, SpellFactoryEntry(state));
                }
                if (RoomId == SettingsFile.ArsenalId)
                {
                    entry.Message(ArsenalRoomEntryField, ArsenalEntry(state));
                }
                if (RoomId == SpellUpgradeRoomId)
                {
                    entry.Message(SpellUpgradeRoomEntryField, SpellUpgradeEntry(state));
                }
                if (RoomId == WorkshopId)
                {
                    // The workshop's state (WorkshopRoomEntry, extension 103): no craft kept here.
                    entry.Message(WorkshopRoomEntryField, new WireWriter());
                }
                if (Build != null)
                {
                    entry.Message(9, new WireWriter()
                            .Int(1, Build.Value)
                            .Message(2, new WireWriter().Int(1, BuildStart)));
                }
                return entry;
            }
        }
    }
}
