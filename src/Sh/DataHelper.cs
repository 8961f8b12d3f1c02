/*
 * Gives the rest of the client one static access point to game settings parsed from a single
 * binary blob. The static constructor registers protobuf extensions, creates readers for
 * individual settings messages and lists, and builds the feature helpers, passing shared ones such
 * as Spells or Diamonds into those that need them. It then uses reflection to collect every static
 * field that implements IDataHelperElement. LoadSettings takes the settings bytes, clears each
 * collected element, hands them all one shared reader, and then refreshes the throne,
 * location-bounds, convert-price, advertising and premium state derived from them. The remaining
 * methods are lookups over that data; when nothing matches, each returns null, a default instance
 * or a fallback value, or throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sh.Ad;
using Sh.ClientCore.Scripts.Data;
using Sh.Data;
using Sh.Location;
using Sh.Portal;
using Sh.Premium;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Spells;
using Sh.Units.Stats;
using UnityEngine;
using ClanWarsProto = Sh.Settings.ClanWars;
using Sh.Utils;
using Sh.Utils.Log;
using UnitStatValue = Sh.Units.Stats.UnitStatValue;

namespace Sh
{
    /// <summary>
    /// Static game data access class.
    /// </summary>
    public static class DataHelper
    {
        #region Private fields

        /// <summary>
        /// Filled only by AddAllDataHelperElements at the end of the static constructor.
        /// LoadSettings walks it in the order GetFields returned the fields, and reflection does
        /// not guarantee that order.
        /// </summary>
        private static List<IDataHelperElement> _elements;
        /// <summary>
        /// Three reader kinds appear here. Single-message wrappers expose GetMessage, repeated ones
        /// expose GetCollection, and the dictionary kind offers TryGetValue and GetValues keyed by
        /// each entry's id. Each is assigned once in the static constructor and is picked up for
        /// reloading if its declared type implements IDataHelperElement.
        /// </summary>
        private static readonly IMessageWrapper<GlobalSettings> GlobalSettingsData;
        private static readonly IMessagesCollection<Room> RoomsData;
        private static readonly IMessagesCollection<ResourceDescription> ResourcesData;
        private static readonly IMessageWrapper<UnitsSettings> UnitsData;
        private static readonly IMessagesCollection<DamageTypeDescription> DamageTypesData;
        private static readonly IMessagesCollection<RarityDescription> RarityDaya;
        private static readonly IMessagesCollection<WeaponAnimationData> WeaponAnimationsData;
        private static readonly IMessageWrapper<Happiness> HappinessData;
        private static readonly IMessagesDictionary<Wish> WishesData;
        private static readonly IMessagesDictionary<ThroneRoomRestriction> ThroneRoomsData;
        private static readonly IMessagesCollection<EquipmentSlotSettings> EquipmentSlotSettingsData;
        private static readonly IMessageWrapper<ConvertPrices> ConvertPricesData;
        private static readonly IMessagesCollection<BattleClass> BattleClassesData;
        private static readonly IMessageWrapper<AdminMessageSettings> AdminMessageSettingsData;
        private static readonly IMessagesDictionary<PremiumAccount> PremiumAccountData;
        private static readonly IMessageWrapper<SoundsSettings> SoundsSettingsData;
        private static readonly IMessageWrapper<Settings.Shop> ShopData;
        private static readonly IMessageWrapper<PlayerBackSettings> PlayerBackGroupData;
        private static readonly IMessagesDictionary<Settings.Lottery> LotteryData;
        private static readonly IMessageWrapper<PushNotificationSettings> PushNotificationSettingsData;
        private static readonly IMessagesDictionary<ClanGift> ClanGiftsData;
        private static readonly IMessageWrapper<Settings.LocationBounds> LocationBoundsData;

        #endregion

        #region Data helpers

        /// <summary>
        /// Feature helpers created once in the static constructor. Those whose declared type
        /// implements IDataHelperElement are cleared and given the new reader by LoadSettings,
        /// together with the private readers.
        /// </summary>
        public static readonly DataHelperAchievements Achievements;
        public static readonly DataHelperBattle BattleData;
        public static readonly DataHelperDefence DefenceData;
        public static readonly DataHelperAbility AbilityData;
        public static readonly DataHelperEquipment EquipmentData;
        public static readonly DataHelperStat StatData;
        public static readonly DataHelperSpells Spells;
        public static readonly DataHelperPortal Portal;
        public static readonly DataHelperClans Clans;
        public static readonly DataHelperClanWars ClanWars;
        public static readonly DataHelperLocales Locales;
        public static readonly DataHelperOffers Offers;
        public static readonly DataHelperShop Shop;
        public static readonly DataHelperAnimals Animals;
        public static readonly DataHelperAutoClicker AutoClicker;
        public static readonly DataHelperTourney Tourney;
        public static readonly DataHelperCrusade Crusade;
        public static readonly DataHelperCustomize CastleCustomize;
        public static readonly BattleDataProvider BattleDataProvider;
        public static readonly PremiumAccountHelper PremiumAccountHelper;
        public static readonly DataHelperTrophy Trophy;
        public static readonly DataHelperProfile Profile;
        public static readonly DataHelperMainStat MainStat;
        public static readonly DataHelperRefunds Refunds;
        public static readonly DataHelperGemstones Gemstones;
        public static readonly DataHelperBattleNavigations BattleNavigations;
        public static readonly DataHelperCaptcha CaptchaData;
        public static readonly DataHelperQuests Quests;
        public static readonly DataHelperLossRecovery LossRecovery;
        public static readonly DataHelperCommanderPath CommanderPath;
        public static readonly DataHelperPresent Presents;
        public static readonly DataHelperVoting Voting;
        public static readonly DataHelperRunes Runes;
        public static readonly DataHelperCollections Collections;
        public static readonly DataHelperSkeletonViewAdjustments SkeletonViews;
        public static readonly DataHelperRewardPacks RewardPacks;
        public static readonly DataHelperDiamonds Diamonds;
        public static readonly DataHelperChests Chests;
        public static readonly DataHelperObstacles Obstacles;

        // A location cell is 2 m wide and a floor 4 m high; the offsets reach a cell's middle.
        public const float COORD_SCALE_X = 2f;
        public const float COORD_SCALE_Y = 4f;
        public const float ROOM_WIDTH_OFFSET = 1f;
        public const float ROOM_HEIGHT_OFFSET = 2f;
        public static readonly DataHelperTravelMap TravelMap;
        public static readonly DataHelperLevel Levels;
        public static readonly DataHelperTutorial Tutorials;
        public static readonly DataHelperInvasions Invasions;
        public static readonly DataHelperCraft Craft;
        public static readonly DataHelperPvp Pvp;
        public static readonly DataHelperBreeding Breeding;
        public static readonly DataHelperTrainingAds TrainingAds;
        public static readonly DataHelperFakeSocialNetwork FakeSocialNetwork;
        public static readonly DataHelperGifts Gifts;
        public static readonly DataHelperPushNotification PushNotifications;
        public static readonly DataHelperRandomEvents RandomEvents;
        public static readonly DataHelperFestivals Festivals;
        public static readonly DataHelpeLongNews LongNews;
        public static readonly DataHelperStopServer StopServer;
        public static readonly DataHelperRewardVisualizers RewardVisualizers;
        public static readonly DataHelperAdvertising Advertising;

        #endregion

        #region Initialization

        /// <summary>
        /// Runs once, before the first use of any member. Steps run in a fixed order: extensions
        /// first, then readers, then helpers (some of which take readers or other helpers), and
        /// finally the reflection scan, which only sees fields that already hold values.
        /// </summary>
        static DataHelper()
        {
            // Registers extensions before any reader is created or any data is read, so extension
            // fields such as PremiumGood.Ext are known when settings are parsed.
            RegisterExtensions();

            // Each factory call pairs a message type's DefaultInstance with a fixed number. The
            // Create method chosen decides the reader kind: a single message, a list, or a list
            // keyed by id.
            ShopData = MessagesReaderFactory.CreateForMessage<Settings.Shop>(Settings.Shop.DefaultInstance, 18u);
            GlobalSettingsData = MessagesReaderFactory.CreateForMessage<Settings.GlobalSettings>(Settings.GlobalSettings.DefaultInstance, 26u);
            RoomsData = MessagesReaderFactory.CreateForRepeated<Settings.Room>(Settings.Room.DefaultInstance, 10u);
            ResourcesData = MessagesReaderFactory.CreateForRepeated<Settings.ResourceDescription>(Settings.ResourceDescription.DefaultInstance, 34u);
            UnitsData = MessagesReaderFactory.CreateForMessage<Settings.UnitsSettings>(Settings.UnitsSettings.DefaultInstance, 50u);
            DamageTypesData = MessagesReaderFactory.CreateForRepeated<Settings.DamageTypeDescription>(Settings.DamageTypeDescription.DefaultInstance, 90u);
            RarityDaya = MessagesReaderFactory.CreateForRepeated<Settings.RarityDescription>(Settings.RarityDescription.DefaultInstance, 82u);
            WeaponAnimationsData = MessagesReaderFactory.CreateForRepeated<Settings.WeaponAnimationData>(Settings.WeaponAnimationData.DefaultInstance, 138u);
            HappinessData = MessagesReaderFactory.CreateForMessage<Settings.Happiness>(Settings.Happiness.DefaultInstance, 146u);
            WishesData = MessagesReaderFactory.CreateForRepeatedWithId<Settings.Wish>(Settings.Wish.DefaultInstance, 194u);
            ThroneRoomsData = MessagesReaderFactory.CreateForRepeatedWithId<Settings.ThroneRoomRestriction>(Settings.ThroneRoomRestriction.DefaultInstance, 114u);
            EquipmentSlotSettingsData = MessagesReaderFactory.CreateForRepeated<Settings.EquipmentSlotSettings>(Settings.EquipmentSlotSettings.DefaultInstance, 370u);
            ConvertPricesData = MessagesReaderFactory.CreateForMessage<Settings.ConvertPrices>(Settings.ConvertPrices.DefaultInstance, 378u);
            BattleClassesData = MessagesReaderFactory.CreateForRepeated<Settings.BattleClass>(Settings.BattleClass.DefaultInstance, 458u);
            AdminMessageSettingsData = MessagesReaderFactory.CreateForMessage<Settings.AdminMessageSettings>(Settings.AdminMessageSettings.DefaultInstance, 482u);
            PremiumAccountData = MessagesReaderFactory.CreateForRepeatedWithId<Settings.PremiumAccount>(Settings.PremiumAccount.DefaultInstance, 530u);
            SoundsSettingsData = MessagesReaderFactory.CreateForMessage<Settings.SoundsSettings>(Settings.SoundsSettings.DefaultInstance, 538u);
            PlayerBackGroupData = MessagesReaderFactory.CreateForMessage<Settings.PlayerBackSettings>(Settings.PlayerBackSettings.DefaultInstance, 602u);
            LotteryData = MessagesReaderFactory.CreateForRepeatedWithId<Settings.Lottery>(Settings.Lottery.DefaultInstance, 826u);
            PushNotificationSettingsData = MessagesReaderFactory.CreateForMessage<Settings.PushNotificationSettings>(Settings.PushNotificationSettings.DefaultInstance, 834u);
            ClanGiftsData = MessagesReaderFactory.CreateForRepeatedWithId<Settings.ClanGift>(Settings.ClanGift.DefaultInstance, 866u);
            LocationBoundsData = MessagesReaderFactory.CreateForMessage<Settings.LocationBounds>(Settings.LocationBounds.DefaultInstance, 106u);

            // Creation order matters where a helper takes another as a constructor argument.
            // Spells must exist before Portal and Crusade, Gemstones and Runes before
            // BattleDataProvider, AbilityData before MainStat, and Diamonds before Festivals.
            // Passing one that is not yet assigned would hand over null.
            Achievements = new DataHelperAchievements();
            BattleData = new DataHelperBattle();
            Spells = new DataHelperSpells();
            DefenceData = new DataHelperDefence();
            AbilityData = new DataHelperAbility();
            EquipmentData = new DataHelperEquipment();
            StatData = new DataHelperStat();
            Portal = new DataHelperPortal(Spells);
            Clans = new DataHelperClans();
            ClanWars = new DataHelperClanWars();
            Locales = new DataHelperLocales();
            Offers = new DataHelperOffers();
            // Shop shares the ShopData reader with GetPremiumRealPurchases, so both see the same
            // loaded shop message.
            Shop = new DataHelperShop(ShopData);
            Animals = new DataHelperAnimals();
            AutoClicker = new DataHelperAutoClicker();
            Tourney = new DataHelperTourney();
            Crusade = new DataHelperCrusade(Spells);
            CastleCustomize = new DataHelperCustomize();
            Gemstones = new DataHelperGemstones();
            Runes = new DataHelperRunes();
            BattleDataProvider = new BattleDataProvider(BattleData, AbilityData, DefenceData, EquipmentData, StatData, Gemstones, Runes);
            PremiumAccountHelper = new PremiumAccountHelper();
            Trophy = new DataHelperTrophy();
            Profile = new DataHelperProfile();
            MainStat = new DataHelperMainStat(AbilityData);
            Refunds = new DataHelperRefunds();
            BattleNavigations = new DataHelperBattleNavigations();
            CaptchaData = new DataHelperCaptcha();
            Quests = new DataHelperQuests();
            LossRecovery = new DataHelperLossRecovery();
            CommanderPath = new DataHelperCommanderPath();
            Presents = new DataHelperPresent();
            Voting = new DataHelperVoting();
            Collections = new DataHelperCollections();
            SkeletonViews = new DataHelperSkeletonViewAdjustments();
            RewardPacks = new DataHelperRewardPacks();
            Diamonds = new DataHelperDiamonds();
            Chests = new DataHelperChests();
            Obstacles = new DataHelperObstacles();
            TravelMap = new DataHelperTravelMap();
            Levels = new DataHelperLevel();
            Tutorials = new DataHelperTutorial();
            Invasions = new DataHelperInvasions();
            Craft = new DataHelperCraft();
            Pvp = new DataHelperPvp();
            Breeding = new DataHelperBreeding();
            TrainingAds = new DataHelperTrainingAds();
            FakeSocialNetwork = new DataHelperFakeSocialNetwork();
            Gifts = new DataHelperGifts();
            PushNotifications = new DataHelperPushNotification();
            RandomEvents = new DataHelperRandomEvents();
            Festivals = new DataHelperFestivals(Diamonds);
            LongNews = new DataHelpeLongNews();
            StopServer = new DataHelperStopServer();
            RewardVisualizers = new DataHelperRewardVisualizers();
            Advertising = new DataHelperAdvertising();

            // Must stay last. Reflection reads current field values, so a field assigned after
            // this call would still be null here, would be dropped by the null check, and would
            // never receive data.
            AddAllDataHelperElements();
        }

        /// <summary>
        /// Every call registers into the same SharedProtoRegistry.instance, which is what lets
        /// GetExtension calls such as those in GetPremiumRealPurchases and IsEquipmentUnique
        /// resolve their extension fields.
        /// </summary>
        private static void RegisterExtensions()
        {
            Sh.Settings.Proto.Room.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Abilities.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Item.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Restriction.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Trigger.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.EquipmentParameters.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Shop.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Portal.RegisterAllExtensions(SharedProtoRegistry.instance);
            ClanWarsProto.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.ClanWars.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.BattleModifiers.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Festival.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.FestivalShop.RegisterAllExtensions(SharedProtoRegistry.instance);
        }

        private static void AddAllDataHelperElements()
        {
            _elements = new List<IDataHelperElement>();
            System.Type elementType = typeof(IDataHelperElement);
            // Static fields only, public and private alike, so the private readers above are found
            // along with the public helpers.
            FieldInfo[] fields = typeof(DataHelper).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            foreach (FieldInfo field in fields)
            {
                // The test uses the declared field type, not the runtime value. A field declared
                // with a type that does not implement the interface is skipped whatever object it
                // holds.
                if (elementType.IsAssignableFrom(field.FieldType))
                {
                    IDataHelperElement element = field.GetValue(null) as IDataHelperElement;
                    if (element != null)
                    {
                        _elements.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Call once settings bytes are available, and again to replace them. Every element is
        /// reset and then pointed at the same reader over the new bytes.
        /// </summary>
        public static void LoadSettings(byte[] data)
        {
            // One reader object is shared by all elements instead of each parsing the bytes
            // separately.
            LazyCodedInputStreamReader reader = new LazyCodedInputStreamReader(data);

            for (int i = 0; i < _elements.Count; i++)
            {
                // Clear comes before SetDataReader so nothing built from the previous bytes stays
                // cached next to the new reader.
                _elements[i].Clear();
                _elements[i].SetDataReader(reader);
            }

            // These initializers read through ThroneRoomsData, LocationBoundsData and Advertising,
            // so they must run after the loop has given every element the new reader.
            ThroneRoomSettings.Init(ThroneRoomsData.GetValues());
            LocationBoundsMap.Initialize(LocationBoundsData.GetMessage());
            MoneyUtils.ResetConvertPrices();
            AdSettings.Init(Advertising.GetClientAdvertisings());

            // The premium account is refreshed only when the shop has a premium good. Otherwise
            // PremiumAccountHelper keeps whatever data it already held.
            if (Shop.GetPremiumShopGoodEntity() != null)
            {
                PremiumAccountHelper.SetData(GetPremiumAccount(Shop.GetPremiumShopGoodEntity().GetPremiumId()));
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Reads through the wrapper on every access instead of caching, so after LoadSettings it
        /// reflects the new bytes. Many methods below use it repeatedly.
        /// </summary>
        public static Settings.GlobalSettings GlobalSettings => GlobalSettingsData.GetMessage();

        #endregion

        #region Rooms

        /// <summary>
        /// Returns the highest-grade entry sharing the room's Id and StackSize, or null if none
        /// match. Because the comparison is strict, the first entry wins on equal grades. Example:
        /// entries with grades 1, 2 and 3 for the same id and size give the grade 3 entry.
        /// </summary>
        public static Room GetRoomMaxGrade(Room room)
        {
            IList<Room> rooms = RoomsData.GetCollection();
            Room max = null;

            foreach (Room r in rooms)
            {
                if (r.Id == room.Id && r.StackSize == room.StackSize)
                {
                    if (max == null || max.Grade < r.Grade)
                    {
                        max = r;
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// Linear scan for an exact id, grade and stack-size match. A miss is logged as an error
        /// and returns null, so callers testing whether a room exists should use HasRoom instead.
        /// </summary>
        public static Room GetRoom(int id, int grade, int size)
        {
            IList<Room> rooms = RoomsData.GetCollection();

            for (int i = 0; i < rooms.Count; i++)
            {
                Room r = rooms[i];
                if (r.Id == id && r.Grade == grade && r.StackSize == size)
                {
                    return r;
                }
            }

            Logger.Error("No room " + id + " " + grade + " " + size);

            return null;
        }

        /// <summary>
        /// Returns the first entry with the id in collection order, whatever its grade or size. It
        /// logs an error and returns null when there is none.
        /// </summary>
        public static Room GetRoomAnySizeAndGrade(int id)
        {
            foreach (Room room in RoomsData.GetCollection())
            {
                if (room.Id == id)
                {
                    return room;
                }
            }

            Logger.Error("No room " + id);

            return null;
        }

        /// <summary>
        /// Same match as GetRoom but without logging, so it suits existence checks.
        /// </summary>
        public static bool HasRoom(int id, int grade, int size)
        {
            foreach (Room room in RoomsData.GetCollection())
            {
                if (room.Id == id && room.Grade == grade && room.StackSize == size)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A room can be unstacked only if its stack size is above 1, it is neither barracks nor
        /// throne, and a size-1 entry exists with the same id and grade. Example: a stack of 3 at
        /// grade 2 needs an entry with that id, grade 2 and size 1.
        /// </summary>
        public static bool HasRoomProtoForUnstack(Room roomProto)
        {
            if (roomProto.StackSize <= 1
                || roomProto.Type == Room.Types.Type.BARRACKS
                || roomProto.Type == Room.Types.Type.THRONE)
            {
                return false;
            }

            return HasRoom(roomProto.Id, roomProto.Grade, 1);
        }

        /// <summary>
        /// Only the next grade at the same stack size counts, so a gap in grades reads as no next
        /// grade.
        /// </summary>
        public static bool HasNextGrade(Room roomProto)
        {
            return HasRoom(roomProto.Id, roomProto.Grade + 1, roomProto.StackSize);
        }

        public static IList<Room> GetAllRooms()
        {
            return RoomsData.GetCollection();
        }

        #endregion

        #region Resources

        public static IList<ResourceDescription> GetAllResourcesDescription()
        {
            return ResourcesData.GetCollection();
        }

        /// <summary>
        /// A miss logs an error and returns DefaultInstance, never null.
        /// </summary>
        public static ResourceDescription GetResourceDescription(ResourceType resourceType)
        {
            foreach (ResourceDescription description in ResourcesData.GetCollection())
            {
                if (description.Type == resourceType)
                {
                    return description;
                }
            }

            Logger.Error("No resource description for " + resourceType);

            return ResourceDescription.DefaultInstance;
        }

        /// <summary>
        /// Unlike GetResourceDescription, First throws InvalidOperationException when no
        /// description has the type. A description without a rarity gives null.
        /// </summary>
        public static Rarity? GetResourceRarity(ResourceType resourceType)
        {
            ResourceDescription description = DataHelper.ResourcesData.GetCollection().First(r => r.Type == resourceType);
            return description.HasRarity ? description.Rarity : null as Rarity?;
        }
        #endregion

        #region Player

        public static UnitsSettings GetUnitsSettings()
        {
            return UnitsData.GetMessage();
        }

        /// <summary>
        /// An unknown id falls back, with a warning, to the first generated unit instead of null.
        /// </summary>
        public static GeneratedUnit GetGeneratedUnit(int id)
        {
            foreach (GeneratedUnit unit in UnitsData.GetMessage().GeneratedUnitsList)
            {
                if (unit.Id == id)
                {
                    return unit;
                }
            }

            Logger.Warning("no default unit, return first element");
            return UnitsData.GetMessage().GeneratedUnitsList[0];
        }

        #endregion

        #region Battle extensions

        /// <summary>
        /// A miss logs an error and returns DefaultInstance.
        /// </summary>
        public static DamageTypeDescription GetDamageTypeDescription(DamageType damageType)
        {
            foreach (DamageTypeDescription description in DamageTypesData.GetCollection())
            {
                if (description.DamageType == damageType)
                {
                    return description;
                }
            }

            Logger.Error("No damage type description found for " + damageType);

            return DamageTypeDescription.DefaultInstance;
        }

        /// <summary>
        /// A miss logs an error and returns DefaultInstance.
        /// </summary>
        public static RarityDescription GetRarityDescription(Rarity rarirty)
        {
            foreach (RarityDescription description in RarityDaya.GetCollection())
            {
                if (description.Rarity == rarirty)
                {
                    return description;
                }
            }

            Logger.Error("No rarity description for " + rarirty);

            return RarityDescription.DefaultInstance;
        }

        /// <summary>
        /// Depends on the live game having a location loaded, because the throne grade is read from
        /// Sh.Game.Instance. The map used is the one LoadSettings initialized.
        /// </summary>
        public static LocationBounds GetLocationBounds()
        {
            int grade = Sh.Game.Instance.Location.Rooms.GetThroneRoomGrade();
            return LocationBoundsMap.GetBoundsByThroneGrade(grade);
        }

        #endregion

        /// <summary>
        /// Matching is an exact string comparison on the suffix. A miss logs an error and returns
        /// DefaultInstance.
        /// </summary>
        public static Settings.WeaponAnimationData GetWeaponAnimationData(string weaponSuffix)
        {
            foreach (Settings.WeaponAnimationData data in WeaponAnimationsData.GetCollection())
            {
                if (data.WeaponAnimation == weaponSuffix)
                {
                    return data;
                }
            }

            Logger.Error("No weapon animation data found for '" + weaponSuffix + "'");

            return Settings.WeaponAnimationData.DefaultInstance;
        }

        public static Happiness GetHappiness()
        {
            return HappinessData.GetMessage();
        }

        public static MobSettings GetMobSettings(int id)
        {
            return BattleDataProvider.GetMobSettings(id);
        }

        public static SummonedMobSettings GetSummonedMobSettings(int id)
        {
            return BattleDataProvider.GetSummonedMobSettings(id);
        }

        /// <summary>
        /// A missing id returns null silently, without logging.
        /// </summary>
        public static Wish GetWish(int id)
        {
            if (!WishesData.TryGetValue(id, out Wish result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Unlike the other keyed lookups, a missing throne level throws ArgumentException instead
        /// of returning null.
        /// </summary>
        public static Settings.TimeInterval GetCastleHealSettings(int throneLevel)
        {
            if (!ThroneRoomsData.TryGetValue(throneLevel, out ThroneRoomRestriction result))
            {
                throw new System.ArgumentException("throneLevel");
            }

            return result.HealSettings;
        }

        /// <summary>
        /// Linear scan of the global potentials list. A miss logs an error and returns null;
        /// HasPotential checks silently.
        /// </summary>
        public static Potential GetPotential(int id)
        {
            foreach (Potential p in GlobalSettings.PotentialsList)
            {
                if (p.Id == id)
                {
                    return p;
                }
            }
            
            Logger.Error($"potential with id {id} not found!");
            return null;
        }

        public static bool HasPotential(int id)
        {
            return GlobalSettings.PotentialsList.Any(potential => potential.Id == id);
        }

        /// <summary>
        /// True only when the room has a build state, the threshold setting is present, and the
        /// seconds left are at or under it. Example: with a threshold of 60, 45 seconds left gives
        /// true and 61 gives false.
        /// </summary>
        public static bool IsForceBuildForFree(RoomBase room)
        {
            BuildStateHolder stateHolder = room.GetBuildState();
            return stateHolder != null && GlobalSettings.HasBuildTimeRestForFreeForce
                && stateHolder.SecondsLeft() <= GlobalSettings.BuildTimeRestForFreeForce;
        }

        /// <summary>
        /// Fixed value, not read from settings.
        /// </summary>
        public static int GetRatingLength()
        {
            return 100;
        }

        /// <summary>
        /// Walks grades upward from the given room and returns the first grade whose MaxWorkers
        /// reaches slotNumber. Example: grades 1 to 3 with MaxWorkers 2, 4 and 6 and slot 3 from
        /// grade 1 gives grade 2. Slot 7 climbs until the grade equals the max and returns 3, even
        /// though 6 is below 7. A missing intermediate grade makes GetRoom return null, which ends
        /// the loop at the max grade.
        /// </summary>
        public static int GetBarrackLevelForSlot(int slotNumber, Room room)
        {
            Room maxRoom = GetRoomMaxGrade(room);

            Room cur = room;
            while (cur != null && cur.Grade < maxRoom.Grade)
            {
                if (cur.MaxWorkers < slotNumber)
                {
                    cur = GetRoom(cur.Id, cur.Grade + 1, cur.StackSize);
                }
                else
                {
                    return cur.Grade;
                }
            }

            return maxRoom.Grade;
        }

        /// <summary>
        /// One more than the highest CurrentWorkersCount in the price list; an empty list gives 1.
        /// Example: entries for counts 1 to 4 give 5.
        /// </summary>
        public static int GetMaxPossibleWorkersCount()
        {
            int max = 0;
            foreach (var workerPrice in GlobalSettings.WorkerDiamondPricesList)
            {
                if (max < workerPrice.CurrentWorkersCount)
                {
                    max = workerPrice.CurrentWorkersCount;
                }
            }

            return max + 1;
        }

        /// <summary>
        /// Needs an exact match on the current count. Example: with entries for counts 1 to 4, a
        /// count of 5 finds none, logs an error and returns a price of 0.
        /// </summary>
        public static int GetPriceForBuyWorker(int locationWorkersCount)
        {
            foreach (var workerPrice in GlobalSettings.WorkerDiamondPricesList)
            {
                if (workerPrice.CurrentWorkersCount == locationWorkersCount)
                {
                    return workerPrice.NewWorkerPrice;
                }
            }

            Logger.Error("can't find settings for buying worker with count " + locationWorkersCount);
            return 0;
        }

        public static IList<EquipmentSlotSettings> GetAccessoriesSettings()
        {
            return EquipmentSlotSettingsData.GetCollection();
        }

        public static Settings.ConvertPrices GetConvertPricesSettings()
        {
            return ConvertPricesData.GetMessage();
        }

        /// <summary>
        /// Falls back to 7 seconds when either the idle settings or their DisableFunSeconds field
        /// is absent.
        /// </summary>
        public static float GetDisableFunAnimationSeconds()
        {
            return GlobalSettings.HasUnitsIdleSettings && GlobalSettings.UnitsIdleSettings.HasDisableFunSeconds ?
                GlobalSettings.UnitsIdleSettings.DisableFunSeconds :
                7f;
        }

        /// <summary>
        /// Picks a new random value on every call, between the configured Min and Max when the
        /// range is present, otherwise between 3 and 7 seconds.
        /// </summary>
        public static float GetIdleAnimationSeconds()
        {
            return GlobalSettings.HasUnitsIdleSettings && GlobalSettings.UnitsIdleSettings.HasIdleSecondsRange ?
                UnityEngine.Random.Range(
                    GlobalSettings.UnitsIdleSettings.IdleSecondsRange.Min,
                    GlobalSettings.UnitsIdleSettings.IdleSecondsRange.Max) :
                UnityEngine.Random.Range(3f, 7f);
        }

        /// <summary>
        /// Unlike most lookups here, a missing class throws instead of returning a default.
        /// </summary>
        public static BattleClass GetBattleClass(BattleClassType classType)
        {
            foreach (BattleClass battleClasssetup in BattleClassesData.GetCollection())
            {
                if (battleClasssetup.Type == classType)
                {
                    return battleClasssetup;
                }
            }

            throw new System.Exception("can't find BattleClass by Type " + classType);
        }

        public static AdminMessageSettings GetAdminMessageSettings()
        {
            return AdminMessageSettingsData.GetMessage();
        }

        /// <summary>
        /// A miss logs a warning with how many premiums exist and the first one's id, then an
        /// error, and returns DefaultInstance instead of null.
        /// </summary>
        public static Settings.PremiumAccount GetPremiumAccount(int premiumId)
        {
            if (!PremiumAccountData.TryGetValue(premiumId, out PremiumAccount value))
            {
                Logger.WarningFormat(
                    "DataHelper.GetPremiumAccount no data for id {0} (has {1} premiums with {2} first)",
                    premiumId,
                    PremiumAccountData.GetValues().Count,
                    PremiumAccountData.GetValues().Count > 0 ? PremiumAccountData.GetValues()[0].Id.ToString() : "null");

                Logger.Error("DataHelper.GetPremiumAccount no premium for id");
                value = Settings.PremiumAccount.DefaultInstance;
            }

            return value;
        }

        public static SoundsSettings GetSoundsSettings()
        {
            return SoundsSettingsData.GetMessage();
        }

        /// <summary>
        /// Each premium good adds two purchases, small and large. Distinct then drops repeats as
        /// far as RealPurchase's equality defines them.
        /// </summary>
        public static IEnumerable<RealPurchase> GetPremiumRealPurchases()
        {
            List<RealPurchase> purchases = new List<RealPurchase>();

            foreach (Settings.ShopGood shopGood in ShopData.GetMessage().GoodsList)
            {
                if (shopGood.Type == Settings.ShopGood.Types.Type.PREMIUM_GOOD)
                {
                    Settings.PremiumGood good = shopGood.GetExtension(Settings.PremiumGood.Ext);
                    purchases.Add(new RealPurchase(good.SmallPremium.RealPurchase));
                    purchases.Add(new RealPurchase(good.LargePremium.RealPurchase));
                }
            }

            return purchases.Distinct();
        }

        public static IEnumerable<RealPurchase> GetFestivalShopPurhases()
        {
            return Festivals.GetFestivalShopPurhases();
        }
        /// <summary>
        /// Both a missing settings message and a missing group return DefaultInstance after logging
        /// an error. When several groups share the id, the first one is used.
        /// </summary>
        public static NewsMessage GetPlayerBackGroupSettings(int groupId)
        {
            if (PlayerBackGroupData.GetMessage() == null)
            {
                Logger.Error("DataHelper.GetPlayerBackGroupSettings no player back settings");
                return NewsMessage.DefaultInstance;
            }

            PlayerBackGroup group = PlayerBackGroupData.GetMessage().GroupsList.FirstOrDefault(playerBackGroup => playerBackGroup.Id == groupId);
            if (group == null)
            {
                Logger.Error("DataHelper.GetPlayerBackGroupSettings no player back group for " + groupId);
                return NewsMessage.DefaultInstance;
            }

            return group.NewsMessage;
        }

        /// <summary>
        /// True if any ability parameter's ability has a unique group id. The loop does not stop at
        /// the first hit, so every ability parameter is still resolved through AbilityData.
        /// </summary>
        public static bool IsEquipmentUnique(IList<ParameterEntry> parameters)
        {
            bool isUnique = false;
            foreach (var parameter in parameters)
            {
                if (parameter.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    AbilityEntry entry = parameter.GetExtension(AbilityParameterEntry.Ext).AbilityEntry;
                    Ability ability = AbilityData.GetAbilityByEntry(entry);
                    if (ability.HasUniqueGroupId)
                    {
                        isUnique = true;
                    }
                }
            }

            return isUnique;
        }

        /// <summary>
        /// A stat is visible only if the stats contain it and, for production stats, the owner's
        /// matching resource is available in the location.
        /// </summary>
        public static bool IsVisibleStat(UnitStats stats, UnitStat stat, ILocationResourcesContext locationResources)
        {
            if (!stats.Contains(stat))
            {
                return false;
            }

            if (UnitStats.IsProduction(stat)
                && !locationResources.IsOwnerResourceAvailable(UnitStats.GetSuitableResourceType(stat)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps the helper's sort order and only drops stats that IsVisibleStat rejects.
        /// </summary>
        public static IList<UnitStatValue> GetSortedClassesValues(UnitStats stats,
                                                                  ILocationResourcesContext locationResources)
        {
            List<UnitStatValue> result = new List<UnitStatValue>();
            UnitStatsHelper helper = new UnitStatsHelper(stats);

            foreach (UnitStatValue sv in helper.GetSortedClassesBaseValues())
            {
                if (!IsVisibleStat(stats, sv.GetStat(), locationResources))
                {
                    continue;
                }

                result.Add(sv);
            }

            return result;
        }

        /// <summary>
        /// A missing id returns null silently.
        /// </summary>
        public static Settings.Lottery GetLottery(int id)
        {
            if (!LotteryData.TryGetValue(id, out Settings.Lottery value))
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// A property despite its Get prefix; it reads the current push settings message on every
        /// access.
        /// </summary>
        public static PushNotificationSettings GetPushNotificationSettings => PushNotificationSettingsData.GetMessage();

        /// <summary>
        /// A missing id returns null silently.
        /// </summary>
        public static ClanGift GetClanGift(int clanGiftId)
        {
            if (!ClanGiftsData.TryGetValue(clanGiftId, out ClanGift value))
            {
                return null;
            }

            return value;
        }
    }
}
