// Stand-in for the game's server (not the real product): the spell factory: the spell it makes, its
// production queue, its ready spells and the spells put in its battle slots; the spell upgrade room
// that raises the spell's grade.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // DataHelperSpells reads the spells at tag 450 = field 56.
        private const int SpellsSection = 56;
        public const int FireballSpellId = 1;
        public const int FireballProductionTime = 30;
        public const int FireballPriceGold = 50;
        private const int FireballAbilityId = 110;
        // The spell upgrade room (one grade) raises the fireball to grade 2.
        public const int SpellUpgradeRoomId = 11;
        private const int RoomSpellUpgradeFactory = 15;
        public const int FireballUpgradeTime = 60;
        public const int FireballUpgradePriceGold = 100;
        private const int RequestStartSpellUpgrade = 105;
        private const int RequestForceSpellUpgrade = 106;
        private const int ForceSpellUpgradeRequestField = 721;
        private const int SpellUpgradeRoomEntryField = 107;
        // BaseRequest.Types.Type and the requests' extension fields
        private const int RequestStartSpellProduction = 102;
        private const int RequestForceSpellProduction = 103;
        private const int RequestCancelSpellProduction = 104;
        private const int RequestPlaceSpellToSlot = 107;
        private const int RequestSwitchSpellSlots = 108;
        private const int RequestRemoveSpellFromSlot = 109;
        private const int StartSpellProductionRequestField = 720;
        private const int ForceSpellProductionRequestField = 263;
        private const int CancelSpellProductionRequestField = 264;
        private const int PlaceSpellToSlotRequestField = 265;
        private const int SwitchSpellSlotsRequestField = 266;
        private const int RemoveSpellFromSlotRequestField = 267;

        /// <summary>
        /// Sh.Settings.Spell: id 1, ability 2, icon 3, name 4, the factory room 5 and its grade 6 that
        /// make it, upgrade room 7, grades 8 (grade 1, upgrade room grade 2, production time 3, buy
        /// price 4, upgrade price 5, upgrade time 6), takes storage space 10.
        /// </summary>
        public static void WriteSpellSettings(WireWriter package)
        {
            package.Message(SpellsSection, new WireWriter()
                    .Int(1, FireballSpellId)
                    .Int(2, FireballAbilityId)
                    .String(3, "icon_spell_fireball")
                    .String(4, "LID.Spell.Fireball")
                    .Int(5, SettingsFile.SpellFactoryId)
                    .Int(6, 1)
                    .Int(7, SpellUpgradeRoomId)
                    .Message(8, new WireWriter()
                            .Int(1, 1)
                            .Int(3, FireballProductionTime)
                            .Message(4, new WireWriter().Message(1, new WireWriter().Int(1, LocationGold).Int(2, FireballPriceGold))))
                    .Message(8, new WireWriter()
                            .Int(1, 2)
                            .Int(2, 1)
                            .Int(3, FireballProductionTime)
                            .Message(4, new WireWriter().Message(1, new WireWriter().Int(1, LocationGold).Int(2, FireballPriceGold)))
                            .Message(5, new WireWriter().Message(1, new WireWriter().Int(1, LocationGold).Int(2, FireballUpgradePriceGold)))
                            .Int(6, FireballUpgradeTime))
                    .Bool(10, true));
        }

        /// <summary>
        /// The spell upgrade room (Sh.Settings.Room), written with the other rooms.
        /// </summary>
        public static SettingsFile.RoomSettings SpellUpgradeRoom()
        {
            return new SettingsFile.RoomSettings(SpellUpgradeRoomId, RoomSpellUpgradeFactory, 1, "SpellUpgradeFactory", 2);
        }

        /// <summary>
        /// START_SPELL_UPGRADE (room 1, spell 2) takes the next grade's price and starts it;
        /// FORCE_SPELL_UPGRADE (room 1, diamonds 2) finishes it for the diamonds. Null for other requests.
        /// </summary>
        private List<WireWriter> AnswerSpellUpgrade(PlayerLocation state, int type, int number, WireMessage request)
        {
            if (type != RequestStartSpellUpgrade && type != RequestForceSpellUpgrade)
            {
                return null;
            }
            WireMessage process = request.GetMessage(type == RequestStartSpellUpgrade ? StartSpellProductionRequestField : ForceSpellUpgradeRequestField);
            if (!state.Rooms.Any(room => room.Id == (int) process.GetInt(1) && room.RoomId == SpellUpgradeRoomId))
            {
                return Fail(number, "no such spell upgrade room");
            }
            state.CompleteSpellUpgrade(Now());
            if (type == RequestStartSpellUpgrade)
            {
                if ((int) process.GetInt(2) != FireballSpellId || state.UpgradingSpell != null || state.FireballGrade > 1
                        || state.Resources[LocationGold] < FireballUpgradePriceGold)
                {
                    return Fail(number, "can't upgrade this spell");
                }
                state.Add(LocationGold, -FireballUpgradePriceGold);
                state.UpgradingSpell = FireballSpellId;
                state.SpellUpgradeStart = Now();
            }
            else
            {
                if (state.UpgradingSpell == null)
                {
                    return Fail(number, "no spell upgrade to finish");
                }
                state.Add(LocationDiamond, -(int) process.GetInt(2));
                state.SpellUpgradeStart = Now() - FireballUpgradeTime;
                state.CompleteSpellUpgrade(Now());
            }
            return new List<WireWriter> { Header(ResponseStatus, number) };
        }

        /// <summary>
        /// SpellUpgradeFactoryRoomEntry: spell grades 1 (spell 1, grade 2), the running upgrade 2
        /// (spell 1, its portion 2: start 1, completed part 2).
        /// </summary>
        private static WireWriter SpellUpgradeEntry(PlayerLocation state)
        {
            state.CompleteSpellUpgrade(Now());
            WireWriter entry = new WireWriter().Message(1, new WireWriter().Int(1, FireballSpellId).Int(2, state.FireballGrade));
            if (state.UpgradingSpell != null)
            {
                entry.Message(2, new WireWriter().Int(1, state.UpgradingSpell.Value)
                        .Message(2, new WireWriter().Int(1, state.SpellUpgradeStart).Float(2, 0f)));
            }
            return entry;
        }

        /// <summary>
        /// START (room 1, spell 2) takes the spell's price and queues it; FORCE (room 1, index 2,
        /// diamonds 3) makes the queued spell ready for the diamonds; CANCEL (room 1, index 2) gives
        /// its price back; PLACE (room 1, spell 2, slot 3) puts a ready spell in a battle slot (its
        /// old spell back to the ready ones), SWITCH (room 1, from 2, to 3) swaps two slots, REMOVE
        /// (room 1, slot 2) takes one back. Null for other requests.
        /// </summary>
        private List<WireWriter> AnswerSpellFactory(PlayerLocation state, int type, int number, WireMessage request)
        {
            int field;
            switch (type)
            {
                case RequestStartSpellProduction: field = StartSpellProductionRequestField; break;
                case RequestForceSpellProduction: field = ForceSpellProductionRequestField; break;
                case RequestCancelSpellProduction: field = CancelSpellProductionRequestField; break;
                case RequestPlaceSpellToSlot: field = PlaceSpellToSlotRequestField; break;
                case RequestSwitchSpellSlots: field = SwitchSpellSlotsRequestField; break;
                case RequestRemoveSpellFromSlot: field = RemoveSpellFromSlotRequestField; break;
                default: return null;
            }

            WireMessage process = request.GetMessage(field);
            if (!state.Rooms.Any(room => room.Id == (int) process.GetInt(1) && room.RoomId == SettingsFile.SpellFactoryId))
            {
                return Fail(number, "no such spell factory");
            }
            state.CompleteSpells(Now());
            int index = (int) process.GetInt(2);
            switch (type)
            {
                case RequestStartSpellProduction:
                    if (index != FireballSpellId || state.Resources[LocationGold] < FireballPriceGold)
                    {
                        return Fail(number, "can't make this spell");
                    }
                    state.Add(LocationGold, -FireballPriceGold);
                    if (state.SpellQueue.Count == 0)
                    {
                        state.SpellStart = Now();
                    }
                    state.SpellQueue.Add(index);
                    break;
                case RequestForceSpellProduction:
                case RequestCancelSpellProduction:
                    if (index < 0 || index >= state.SpellQueue.Count)
                    {
                        return Fail(number, "no such spell in the queue");
                    }
                    if (type == RequestForceSpellProduction)
                    {
                        state.Add(LocationDiamond, -(int) process.GetInt(3));
                        state.AddReadySpell(state.SpellQueue[index], 1);
                    }
                    else
                    {
                        state.Add(LocationGold, FireballPriceGold);
                    }
                    state.SpellQueue.RemoveAt(index);
                    if (index == 0)
                    {
                        state.SpellStart = Now();
                    }
                    break;
                case RequestPlaceSpellToSlot:
                    // The client may have finished the spell a moment before the server.
                    int slot = (int) process.GetInt(3);
                    state.CompleteSpells(Now() + 1);
                    state.AddReadySpell(index, -1);
                    if (state.SpellSlots.ContainsKey(slot))
                    {
                        state.AddReadySpell(state.SpellSlots[slot], 1);
                    }
                    state.SpellSlots[slot] = index;
                    break;
                case RequestSwitchSpellSlots:
                    int to = (int) process.GetInt(3);
                    int from;
                    if (!state.SpellSlots.TryGetValue(index, out from))
                    {
                        return Fail(number, "no spell in the slot");
                    }
                    int other;
                    state.SpellSlots.Remove(index);
                    if (state.SpellSlots.TryGetValue(to, out other))
                    {
                        state.SpellSlots[index] = other;
                    }
                    state.SpellSlots[to] = from;
                    break;
                case RequestRemoveSpellFromSlot:
                    int removed;
                    if (!state.SpellSlots.TryGetValue(index, out removed))
                    {
                        return Fail(number, "no spell in the slot");
                    }
                    state.SpellSlots.Remove(index);
                    state.AddReadySpell(removed, 1);
                    break;
            }
            return new List<WireWriter> { Header(ResponseStatus, number) };
        }

        /// <summary>
        /// SpellFactoryRoomEntry: ready spells 1 (spell 1, amount 2), battle slots 2 (slot 1, spell 2),
        /// production 3 (queue 1, its head's portion 3: start 1, completed part 2).
        /// </summary>
        private static WireWriter SpellFactoryEntry(PlayerLocation state)
        {
            state.CompleteSpells(Now());
            WireWriter entry = new WireWriter();
            foreach (KeyValuePair<int, int> ready in state.ReadySpells)
            {
                entry.Message(1, new WireWriter().Int(1, ready.Key).Int(2, ready.Value));
            }
            foreach (KeyValuePair<int, int> slot in state.SpellSlots)
            {
                entry.Message(2, new WireWriter().Int(1, slot.Key).Int(2, slot.Value));
            }
            if (state.SpellQueue.Count > 0)
            {
                WireWriter production = new WireWriter();
                foreach (int spell in state.SpellQueue)
                {
                    production.Int(1, spell);
                }
                entry.Message(3, production.Message(3, new WireWriter().Int(1, state.SpellStart).Float(2, 0f)));
            }
            return entry;
        }
    }
}
