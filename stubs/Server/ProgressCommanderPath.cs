// Stand-in for the game's server (not the real product): the commander path festival (a path of
// two slots bought for gold in turn, each giving diamonds, and a collection set), its settings and its slot purchases,
// answered from the slots each player bought.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type, BaseResponse.Types.Type and their extension fields
        private const int RequestUnlockCommanderPathSlot = 335;
        private const int ResponseCommanderPathUnlockResult = 193;
        private const int UnlockCommanderPathSlotRequestField = 148;
        private const int CommanderPathUnlockResponseField = 147;
        // Settings section (field number of the package: DataHelper reads tag 1170), the
        // FestivalContentType values and the commander path's festival content and state extension
        private const int CommanderPathsSection = 146;
        private const int PathFestivalContentCommanderPath = 6;
        private const int PathFestivalContentCurrencyDrop = 2;
        private const int CommanderPathContentField = 105;
        private const int PathGold = 3;

        // The festival runs a week from the player's registration; the currency drop stops an hour
        // before its end.
        public const int CommanderPathFestivalId = 11;
        public const int CommanderPathId = 1;
        private const int CommanderPathSeconds = 7 * 24 * 3600;
        // Slot id to its gold price, diamonds and the slot that must be bought first (0: none).
        private static readonly Dictionary<int, int[]> CommanderPathSlots = new Dictionary<int, int[]>
        {
            { 1, new[] { 100, 5, 0 } },
            { 2, new[] { 200, 15, 1 } },
        };

        private readonly Dictionary<int, HashSet<int>> _commanderPathSlots = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// A slot open to buy (its parent bought) and paid in gold gives its diamonds.
        /// </summary>
        private WireWriter UnlockCommanderPathSlot(Player player, int number, WireMessage request)
        {
            int slot = request != null ? (int) request.GetInt(2) : 0;
            HashSet<int> bought = CommanderPathSlotsOf(player);
            int[] settings;
            int gold;
            GetLocation(player).Resources.TryGetValue(PathGold, out gold);
            if (!CommanderPathSlots.TryGetValue(slot, out settings) || bought.Contains(slot)
                || (settings[2] != 0 && !bought.Contains(settings[2])) || gold < settings[0])
            {
                return Error(number, "commander path slot " + slot + " can not be bought");
            }

            bought.Add(slot);
            GetLocation(player).Add(PathGold, -settings[0]);
            GetLocation(player).Add(ResourceDiamond, settings[1]);
            return Header(ResponseCommanderPathUnlockResult, number).Message(CommanderPathUnlockResponseField, new WireWriter()
                    .Int(1, CommanderPathId)
                    .Int(2, slot)
                    .Message(3, DiamondsReward(settings[1])));
        }

        private HashSet<int> CommanderPathSlotsOf(Player player)
        {
            HashSet<int> bought;
            if (!_commanderPathSlots.TryGetValue(player.GameId, out bought))
            {
                bought = new HashSet<int>();
                _commanderPathSlots[player.GameId] = bought;
            }

            return bought;
        }

        /// <summary>
        /// The festival's entry in the festivals state (id 1, content states 2, start 3, end 4): the
        /// path's state (FestivalCommanderPathState: path 1, bought slots 2 with their rewards) and
        /// the collection's.
        /// </summary>
        private WireWriter CommanderPathFestival(Player player)
        {
            WireWriter state = new WireWriter().Int(1, CommanderPathId);
            foreach (int slot in CommanderPathSlotsOf(player))
            {
                state.Message(2, new WireWriter().Int(1, slot).Message(2, DiamondsReward(CommanderPathSlots[slot][1])));
            }

            return new WireWriter()
                    .Int(1, CommanderPathFestivalId)
                    .Message(2, new WireWriter().Int(1, PathFestivalContentCommanderPath).Message(CommanderPathContentField, state))
                    .Message(2, CollectionContentState(player))
                    .Int(3, player.RegistrationTime)
                    .Int(4, player.RegistrationTime + CommanderPathSeconds);
        }

        /// <summary>
        /// Sh.Settings.Festival: id 1, contents 3 (id 1, type 2, switch off before the end 3, the
        /// path's id in 105; the collection). The festivals section is one run: the events part writes it.
        /// </summary>
        private static WireWriter CommanderPathFestivalSettings()
        {
            return new WireWriter()
                    .Int(1, CommanderPathFestivalId)
                    .Message(3, new WireWriter().Int(1, 1).Int(2, PathFestivalContentCommanderPath)
                            .Message(CommanderPathContentField, new WireWriter().Int(1, CommanderPathId)))
                    .Message(3, new WireWriter().Int(1, 2).Int(2, PathFestivalContentCurrencyDrop).Int(3, 3600))
                    .Message(3, CollectionFestivalContent(3));
        }

        /// <summary>
        /// Sh.Settings.CommanderPathSettings: id 1, nodes 2 (id 1, unlocked by 2), contents by
        /// throne level 3 (level 1, contents 2: node 1, reward 5, price 6), title 5, event resource 9.
        /// </summary>
        private static void WriteCommanderPathSettings(WireWriter package)
        {
            WireWriter path = new WireWriter().Int(1, CommanderPathId);
            foreach (KeyValuePair<int, int[]> slot in CommanderPathSlots)
            {
                WireWriter node = new WireWriter().Int(1, slot.Key);
                path.Message(2, slot.Value[2] != 0 ? node.Int(2, slot.Value[2]) : node);
            }
            for (int level = 1; level <= 3; level++)
            {
                WireWriter contents = new WireWriter().Int(1, level);
                foreach (KeyValuePair<int, int[]> slot in CommanderPathSlots)
                {
                    contents.Message(2, new WireWriter()
                            .Int(1, slot.Key)
                            .Message(5, new WireWriter().Message(1, DiamondsReward(slot.Value[1])))
                            .Message(6, new WireWriter().Message(1, new WireWriter().Int(1, PathGold).Int(2, slot.Value[0]))));
                }
                path.Message(3, contents);
            }
            package.Message(CommanderPathsSection, path.String(5, "LID.CommanderPath.Title").Int(9, PathGold));
        }
    }
}
