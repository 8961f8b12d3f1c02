/*
 * Returns recovered spells to the location's spell factory. The dialog lists each spell with a
 * known prototype and its count. Apply fills the factory's free slots first and hands any
 * remainder to the factory as a reward. Nothing is applied outside our normal location, and a
 * missing room or factory is logged.
 */
using System.Collections.Generic;

using Sh.Rooms;
using Sh.Rooms.SpellFactory;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class SpellsRecoveryElement : ILossRecoveryElement
    {
        private readonly IList<RecoveredSpell> _spells;
        
        public SpellsRecoveryElement(IList<RecoveredSpell> spells)
        {
            _spells = spells;
        }

        public void ShowInDialog(ILossRecoveryNotificationView dialog)
        {
            foreach (RecoveredSpell spell in _spells)
            {
                Spell prototype = DataHelper.Spells.GetSpell(spell.Id);

                if (prototype == null)
                {
                    // Unknown spells are hidden from the dialog but are still given in Apply.
                    continue;
                }
                
                dialog.AddSpell(prototype.Icon, spell.Count);
            }
        }
        
        public void Apply()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            
            RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.SPELL_FACTORY);

            if (room == null)
            {
                Logger.Error("SpellsRecoveryElement.Apply: room == null");
                return;
            }

            SpellFactoryRoom spellFactory = room.GetSpellFactory();
            
            if (spellFactory == null)
            {
                Logger.Error("SpellsRecoveryElement.Apply: spellFactory == null");
                return;
            }

            foreach (RecoveredSpell spell in _spells)
            {
                int count = spell.Count;
                // Example: a count of 5 with 2 free slots puts 2 into slots and passes the
                // remaining 3 to AddSpellFromReward. Free slots are rechecked on every loop, so
                // slots filled by one spell are gone for the next.
                while (spellFactory.HasFreeSlots() && count > 0)
                {
                    spellFactory.AddSpellToFreeSlot(spell.Id);
                    --count;
                }

                if (count > 0)
                {
                    spellFactory.AddSpellFromReward(spell.Id, count);
                }
            }
        }
    }
}
