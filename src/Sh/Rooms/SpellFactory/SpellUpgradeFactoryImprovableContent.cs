/*
 * Describes one spell's grade jump offered for the upgrade room. It reports the current and new
 * grades, always says it has an old level and uses a spell slot, and loads its icon from the
 * shared icon store. Ordering is left to the upgrade dialog's spell sort.
 */
using Sh.Offers.Logic;
using Sh.Settings;
using Sh.UnityUI.Dialogs.SpellFactories;
using UnityEngine;

namespace Sh.Rooms.SpellFactory
{
    public class SpellUpgradeFactoryImprovableContent : IImprovableByOfferRoomContent
    {
        private readonly int _newLevel;
        private readonly int _currentLevel;
        private readonly Settings.Spell _spell;
        
        public SpellUpgradeFactoryImprovableContent(Settings.Spell spell, int currentLevel, int newLevel)
        {
            _spell = spell;
            _newLevel = newLevel;
            _currentLevel = currentLevel;
        }

        public int GetNewLevel()
        {
            return _newLevel;
        }

        public bool HasOldLevel()
        {
            return true;
        }

        public int GetOldLevel()
        {
            return _currentLevel;
        }

        public bool ShouldUseSpellSlot()
        {
            return true;
        }

        public Sprite GetIconSprite()
        {
            return Main.Instance.ResourcesManager.Icons.Get(_spell.Icon);
        }
        
        /// <summary>
        /// Compares only the wrapped spells through the dialog's ordering. GetContentImproves uses
        /// it as the comparison for List.Sort.
        /// </summary>
        public static int Sort (SpellUpgradeFactoryImprovableContent a, SpellUpgradeFactoryImprovableContent b)
        {
            return SpellUpgradeFactoryDialog.SortSpells(a._spell, b._spell);
        }
    }
}
