// Stand-in for the game's server (not the real product): the gemstones in the settings package, a
// new player's two gems in storage, and the gem requests (experience from gem dust, modification of
// two full gems into one of the next rarity, a gem set into or taken out of an item in storage),
// answered from each player's gems, items and resources.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperGemstones reads the gems at
        // tag 1210 = field 151 and the gem settings at tag 1234 = field 154.
        private const int GemstonesSection = 151;
        private const int GemstoneSettingsSection = 154;
        // BaseRequest.Types.Type, BaseResponse.Types.Type and the extension fields
        private const int RequestAddGemstoneExperience = 295;
        private const int RequestGemstoneModification = 296;
        private const int ResponseGemstoneModification = 212;
        private const int AddGemstoneExperienceRequestField = 985;
        private const int GemstoneModificationRequestField = 986;
        private const int GemstoneModificationResponseField = 981;
        private const int RequestInsertGemstone = 299;
        private const int RequestExtractGemstone = 300;
        private const int InsertGemstoneRequestField = 327;
        private const int ExtractGemstoneRequestField = 328;
        // ItemEntry type GEM_STONE_ITEM and its GemstoneItemEntry extension
        private const int GemstoneItem = 3;
        private const int GemstoneItemField = 104;
        private const int GemDustCommon = 11;
        // The stand-in's gems: a common ruby that modifies into an uncommon one, each with one level.
        public const int CommonRubyId = 1;
        public const int UncommonRubyId = 2;
        public const int RubyExperienceLimit = 100;
        public const int RubyModifyPriceGold = 100;
        public const int GemDustExperience = 10;
        // The stat a ruby adds to the item it is set in (the health stat of BattleSettings.cs).
        private const int RubyStat = 5;
        private const float RubyStatValue = 10f;
        private const int FirstGemstoneIndex = 1001;

        private readonly Dictionary<int, List<GemState>> _gemstones = new Dictionary<int, List<GemState>>();

        /// <summary>
        /// Sh.Settings.Gemstone: id 1, name 2, icon 3, rarity 4, levels 5 (level 1, the stat it adds 2
        /// (UnitStatValue: stat 1, value 2), experience limit 3),
        /// modify price 7, experience price 8, base modify chance 9; and GemstoneSettings: gem dust
        /// experience 1 (dust type 1, experience 2).
        /// </summary>
        public static void WriteGemstoneSettings(WireWriter package)
        {
            package.Message(GemstonesSection, Ruby(CommonRubyId, "LID.Gemstone.Ruby.Common", 0));
            package.Message(GemstonesSection, Ruby(UncommonRubyId, "LID.Gemstone.Ruby.Uncommon", 1));
            package.Message(GemstoneSettingsSection, new WireWriter()
                    .Message(1, new WireWriter().Int(1, GemDustCommon).Int(2, GemDustExperience)));
        }

        private static WireWriter Ruby(int id, string name, int rarity)
        {
            return new WireWriter()
                    .Int(1, id)
                    .String(2, name)
                    .String(3, "gemRuby" + (rarity + 1))
                    .Int(4, rarity)
                    .Message(5, new WireWriter().Int(1, 1).Message(2, new WireWriter().Int(1, RubyStat).Float(2, RubyStatValue)).Int(3, RubyExperienceLimit))
                    .Message(7, ItemsResources(LocationGold, RubyModifyPriceGold))
                    .Message(8, ItemsResources(LocationGold, 1))
                    .Float(9, 1f);
        }

        /// <summary>
        /// The player's loose gems as stored items of the location (field 4): id 1, index 2, count 3,
        /// item 4 (ItemEntry: id 1, type 2, GemstoneItemEntry 104 holding the GemstoneEntry: gem 1,
        /// experience 2); the craft pieces, chests and equipment follow them.
        /// </summary>
        private void AddGemstoneContent(Player player, WireWriter location)
        {
            foreach (GemState gem in GetGemstones(player))
            {
                location.Message(4, new WireWriter()
                        .Int(1, gem.Index)
                        .Int(2, gem.Index)
                        .Int(3, 1)
                        .Message(4, new WireWriter()
                                .Int(1, gem.GemstoneId)
                                .Int(2, GemstoneItem)
                                .Message(GemstoneItemField, new WireWriter().Message(1, gem.ToEntry()))));
            }
            AddCraftPieces(player, location);
            AddChests(player, location);
            AddStoredEquipment(player, location);
        }

        /// <summary>
        /// The answers to a gem request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerGemstones(Player player, int type, int number, WireMessage request)
        {
            List<GemState> gems = GetGemstones(player);
            PlayerLocation state = GetLocation(player);
            switch (type)
            {
                case RequestAddGemstoneExperience:
                {
                    WireMessage add = request.GetMessage(AddGemstoneExperienceRequestField);
                    GemState gem = FindGem(gems, add == null ? null : add.GetMessage(1));
                    if (gem == null)
                    {
                        return Fail(number, "no such gemstone");
                    }
                    // The dust (2) and the extra price (3) are Resources; common dust gives experience.
                    int experience = 0;
                    foreach (WireMessage value in Values(add.GetMessage(2)).Concat(Values(add.GetMessage(3))))
                    {
                        state.Add((int) value.GetInt(1), -(int) value.GetInt(2));
                        experience += value.GetInt(1) == GemDustCommon ? (int) value.GetInt(2) * GemDustExperience : 0;
                    }
                    gem.Experience = System.Math.Min(RubyExperienceLimit, gem.Experience + experience);
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                }
                case RequestGemstoneModification:
                {
                    WireMessage modify = request.GetMessage(GemstoneModificationRequestField);
                    GemState first = FindGem(gems, modify == null ? null : modify.GetMessage(1));
                    GemState second = modify == null ? null : gems.FirstOrDefault(g => g.Index == modify.GetInt(2));
                    if (first == null || second == null || first == second || first.GemstoneId != CommonRubyId ||
                        second.GemstoneId != CommonRubyId || first.Experience < RubyExperienceLimit || second.Experience < RubyExperienceLimit)
                    {
                        return Fail(number, "these gemstones can't be modified");
                    }
                    // The client took the price and the scroll (3) already; the chance is 1, so the
                    // kept gem always becomes the next rarity's and the other one is used up.
                    state.Add(LocationGold, -RubyModifyPriceGold);
                    if (modify.GetInt(3, -1) >= 0)
                    {
                        state.Add((int) modify.GetInt(3), -1);
                    }
                    gems.Remove(second);
                    first.GemstoneId = UncommonRubyId;
                    first.Experience = 0;
                    return new List<WireWriter>
                    {
                        Header(ResponseGemstoneModification, number)
                                .Message(GemstoneModificationResponseField, new WireWriter().Message(1, first.ToEntry()))
                    };
                }
                case RequestInsertGemstone:
                {
                    // InsertGemstoneRequest: the item's placement 1 (EquipmentPlacement: storage index
                    // 1) and the gems 2 (storage index 1, slot 2), each into a free slot of the item.
                    WireMessage insert = request.GetMessage(InsertGemstoneRequestField);
                    ItemState item = FindStoredItem(player, insert);
                    List<WireMessage> inserts = insert == null ? new List<WireMessage>() : insert.GetMessages(2);
                    if (item == null || inserts.Count == 0 || inserts.Any(g => gems.All(gem => gem.Index != g.GetInt(1))
                        || g.GetInt(2) < 0 || g.GetInt(2) >= item.GemSlots || item.Gems.ContainsKey((int) g.GetInt(2))))
                    {
                        return Fail(number, "no such gemstone or free gem slot");
                    }
                    // As the client does: the gems leave storage, then one item leaves its stack and
                    // comes back with them.
                    ItemState upgraded = TakeOneItem(player, item);
                    foreach (WireMessage g in inserts)
                    {
                        GemState gem = gems.First(other => other.Index == g.GetInt(1));
                        gems.Remove(gem);
                        upgraded.Gems[(int) g.GetInt(2)] = gem;
                    }
                    StoreEquipment(player, upgraded);
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                }
                case RequestExtractGemstone:
                {
                    // ExtractGemstoneRequest: the item's placement 1 and the slots 2 to empty.
                    WireMessage extract = request.GetMessage(ExtractGemstoneRequestField);
                    ItemState item = FindStoredItem(player, extract);
                    List<long> slots = extract == null ? new List<long>() : extract.GetInts(2);
                    if (item == null || slots.Count == 0 || slots.Any(slot => !item.Gems.ContainsKey((int) slot)))
                    {
                        return Fail(number, "no gemstone in these slots");
                    }
                    // As the client does: the gems go to storage first, then the item leaves its stack
                    // and comes back without them.
                    foreach (long slot in slots)
                    {
                        GemState gem = item.Gems[(int) slot];
                        gem.Index = NextStoredIndex(player);
                        gems.Add(gem);
                    }
                    ItemState extracted = TakeOneItem(player, item);
                    foreach (long slot in slots)
                    {
                        extracted.Gems.Remove((int) slot);
                    }
                    StoreEquipment(player, extracted);
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// The stored item that a request's placement (1: storage index 1) names, or null.
        /// </summary>
        private ItemState FindStoredItem(Player player, WireMessage request)
        {
            WireMessage placement = request == null ? null : request.GetMessage(1);
            return placement == null ? null : GetStoredEquipment(player).FirstOrDefault(i => i.Index == placement.GetInt(1, -1));
        }

        /// <summary>
        /// One item off its stack in storage, as a copy with its own gems.
        /// </summary>
        private ItemState TakeOneItem(Player player, ItemState item)
        {
            item.Count--;
            if (item.Count == 0)
            {
                GetStoredEquipment(player).Remove(item);
            }
            return new ItemState { EquipmentId = item.EquipmentId, TierId = item.TierId, Type = item.Type, GemSlots = item.GemSlots,
                    Gems = new SortedDictionary<int, GemState>(item.Gems) };
        }

        private static IEnumerable<WireMessage> Values(WireMessage resources)
        {
            return resources == null ? Enumerable.Empty<WireMessage>() : resources.GetMessages(1);
        }

        /// <summary>
        /// GemstonePlacement: a loose gem by its storage index (1); gems on items are not kept here.
        /// </summary>
        private static GemState FindGem(List<GemState> gems, WireMessage placement)
        {
            return placement == null ? null : gems.FirstOrDefault(g => g.Index == placement.GetInt(1, -1));
        }

        /// <summary>
        /// A new player has two full common rubies in storage.
        /// </summary>
        private List<GemState> GetGemstones(Player player)
        {
            List<GemState> gems;
            if (!_gemstones.TryGetValue(player.GameId, out gems))
            {
                gems = new List<GemState>
                {
                    new GemState { Index = FirstGemstoneIndex, GemstoneId = CommonRubyId, Experience = RubyExperienceLimit },
                    new GemState { Index = FirstGemstoneIndex + 1, GemstoneId = CommonRubyId, Experience = RubyExperienceLimit }
                };
                _gemstones[player.GameId] = gems;
            }
            return gems;
        }

        private class GemState
        {
            public int Index;
            public int GemstoneId;
            public int Experience;

            public WireWriter ToEntry()
            {
                return new WireWriter().Int(1, GemstoneId).Int(2, Experience);
            }
        }
    }
}
