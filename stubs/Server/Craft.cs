// Stand-in for the game's server (not the real product): the workshop, its craft rules, the craft
// pieces and the crafted sword in the settings package; a new player's workshop and iron pieces;
// the craft requests (start, collect), answered from each player's pieces, resources and craft;
// the crafted item is kept in the player's storage.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperCraft reads the craft pieces at
        // tag 1218 = field 152 and the craft settings at tag 1242 = field 155; DataHelperEquipment
        // the equipment at tag 1186 = field 148.
        private const int CraftPiecesSection = 152;
        private const int CraftSettingsSection = 155;
        private const int EquipmentSection = 148;
        // BaseRequest.Types.Type, BaseResponse.Types.Type and the extension fields
        private const int RequestStartCraft = 96;
        private const int RequestCompleteCraft = 97;
        private const int ResponseFinishCraft = 209;
        private const int StartCraftRequestField = 146;
        private const int CompleteCraftRequestField = 147;
        private const int CompleteCraftResponseField = 145;
        private const int WorkshopRoomEntryField = 103;
        // Room.Types.Type WORKSHOP, ItemEntry type CRAFT_PIECE_ITEM and its CraftPieceEntry
        // extension, Reward type EQUIPMENT_REWARD and its EquipmentReward extension, Rarity UNCOMMON,
        // EquipmentType WEAPON_EQUIPMENT
        private const int RoomWorkshop = 8;
        private const int CraftPieceItem = 2;
        private const int CraftPieceItemField = 103;
        private const int RewardEquipment = 2;
        private const int EquipmentRewardField = 101;
        private const int RarityUncommon = 1;
        private const int SwordEquipmentType = 1;
        // The stand-in's workshop: one grade, crafting an uncommon sword from two iron pieces and
        // gold in two seconds; a new player has it beside the storage, with three iron pieces.
        public const int WorkshopId = 9;
        public const int WorkshopRoomEntryId = 50;
        public const int IronPieceId = 1;
        public const int IronPiecesOfNewPlayer = 3;
        public const int SwordCraftElementId = 1;
        public const int SwordCraftPieces = 2;
        public const int SwordCraftGold = 100;
        public const int SwordCraftSeconds = 2;
        public const int CraftedSwordId = 101;
        public const int CraftedSwordGemSlots = 1;
        // The sword is of the default weapon's tier (Equipment.cs): a settings section's entries
        // must stand together, so the tiers are written in one place.
        private const int CraftedSwordTierId = DefaultWeaponTierId;
        private const int IronPiecesIndex = 2001;

        private readonly Dictionary<int, CraftState> _crafts = new Dictionary<int, CraftState>();

        /// <summary>
        /// The workshop room (Sh.Settings.Room), written with the other rooms.
        /// </summary>
        public static SettingsFile.RoomSettings WorkshopRoom()
        {
            return new SettingsFile.RoomSettings(WorkshopId, RoomWorkshop, 1, "Workshop", 2);
        }

        /// <summary>
        /// The iron piece (CraftPiece: id 1, name 4, short description 5, icon 7, rarity 8, shown in
        /// the craft dialog 9, how to get it 10, small icon 11), the craft settings
        /// (CraftSettings: workshop rules 1: room 1, grade 2, rules 3: element groups 1 (elements 1:
        /// id 1, rarity 2, resources 3, pieces 4 (piece 1, count 2), duration 5, fighter value 6 (min
        /// 1, max 2), icon 7; icon 2, description 3), header 2, complete icon 3) and the sword it makes
        /// (Equipment: id 1, type 2, rarity 3, tier tag 4).
        /// </summary>
        public static void WriteCraftSettings(WireWriter package)
        {
            package.Message(CraftPiecesSection, new WireWriter()
                    .Int(1, IronPieceId)
                    .String(4, "LID.CraftPiece.Iron")
                    .String(5, "LID.CraftPiece.Iron.Short")
                    .String(7, "craftPieceIron")
                    .Int(8, 0)
                    .Bool(9, true)
                    .String(10, "LID.CraftPiece.Iron.HowToGet")
                    .String(11, "craftPieceIronSmall"));
            WireWriter sword = new WireWriter()
                    .Int(1, SwordCraftElementId)
                    .Int(2, RarityUncommon)
                    .Message(3, ItemsResources(LocationGold, SwordCraftGold))
                    .Message(4, new WireWriter().Int(1, IronPieceId).Int(2, SwordCraftPieces))
                    .Int(5, SwordCraftSeconds)
                    .Message(6, new WireWriter().Int(1, 1).Int(2, 10))
                    .String(7, "icon_sword");
            package.Message(CraftSettingsSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, WorkshopId)
                            .Int(2, 1)
                            .Message(3, new WireWriter()
                                    .Message(1, new WireWriter()
                                            .Message(1, sword)
                                            .String(2, "craftGroupSwords")
                                            .String(3, "LID.Craft.Group.Swords"))
                                    .String(2, "LID.Workshop.Header")
                                    .String(3, "craftComplete"))));
            package.Message(EquipmentSection, new WireWriter()
                    .Int(1, CraftedSwordId)
                    .Int(2, SwordEquipmentType)
                    .Int(3, RarityUncommon)
                    .String(4, DefaultWeaponTierTag));
            package.Message(EquipmentSection, DefaultWeaponEquipment());
        }

        /// <summary>
        /// A new player's workshop: in the location's rooms from the first location on.
        /// </summary>
        private void AddCraftContent(Player player, WireWriter location)
        {
            GetCraft(player);
        }

        /// <summary>
        /// The player's iron pieces as a stored item of the location (field 4: id 1, index 2, count
        /// 3, item 4: id 1, type 2, CraftPieceEntry 103: piece 1), written beside the other stored
        /// items (the client keeps only the last run of a repeated field).
        /// </summary>
        private void AddCraftPieces(Player player, WireWriter location)
        {
            CraftState craft = GetCraft(player);
            if (craft.Pieces > 0)
            {
                location.Message(4, new WireWriter()
                        .Int(1, IronPiecesIndex)
                        .Int(2, IronPiecesIndex)
                        .Int(3, craft.Pieces)
                        .Message(4, new WireWriter()
                                .Int(1, IronPieceId)
                                .Int(2, CraftPieceItem)
                                .Message(CraftPieceItemField, new WireWriter().Int(1, IronPieceId))));
            }
        }

        /// <summary>
        /// The answers to a craft request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerCraft(Player player, int type, int number, WireMessage request)
        {
            CraftState craft = GetCraft(player);
            PlayerLocation state = GetLocation(player);
            switch (type)
            {
                case RequestStartCraft:
                {
                    WireMessage start = request.GetMessage(StartCraftRequestField);
                    int gold;
                    state.Resources.TryGetValue(LocationGold, out gold);
                    if (start == null || start.GetInt(1) != WorkshopRoomEntryId || start.GetInt(2) != SwordCraftElementId
                        || craft.Start != null || craft.Pieces < SwordCraftPieces || gold < SwordCraftGold)
                    {
                        return Fail(number, "this craft can't start");
                    }
                    craft.Pieces -= SwordCraftPieces;
                    state.Add(LocationGold, -SwordCraftGold);
                    craft.Start = Now();
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                }
                case RequestCompleteCraft:
                {
                    // Finished when its time is up (a second's leeway for the clocks), or for its
                    // price in diamonds.
                    WireMessage complete = request.GetMessage(CompleteCraftRequestField);
                    int price = complete == null ? 0 : (int) complete.GetInt(2);
                    if (complete == null || craft.Start == null || price <= 0 && Now() < craft.Start + SwordCraftSeconds - 1)
                    {
                        return Fail(number, "no craft to complete");
                    }
                    state.Add(LocationDiamond, -price);
                    craft.Start = null;
                    ItemState sword = new ItemState { EquipmentId = CraftedSwordId, TierId = CraftedSwordTierId, Type = SwordEquipmentType, GemSlots = CraftedSwordGemSlots };
                    StoreEquipment(player, sword);
                    WireWriter equipment = sword.ToEntry();
                    return new List<WireWriter>
                    {
                        Header(ResponseFinishCraft, number).Message(CompleteCraftResponseField, new WireWriter()
                                .Message(1, new WireWriter().Int(1, RewardEquipment).Message(EquipmentRewardField, new WireWriter().Message(1, equipment))))
                    };
                }
                default:
                    return AnswerEquipment(player, type, number, request);
            }
        }

        private CraftState GetCraft(Player player)
        {
            CraftState craft;
            if (!_crafts.TryGetValue(player.GameId, out craft))
            {
                craft = new CraftState { Pieces = IronPiecesOfNewPlayer };
                _crafts[player.GameId] = craft;
                GetLocation(player).Rooms.Add(new RoomState(WorkshopRoomEntryId, WorkshopId, 1, -3, 2, player.RegistrationTime));
            }
            return craft;
        }

        private class CraftState
        {
            public int Pieces;
            public int? Start;
        }
    }
}
