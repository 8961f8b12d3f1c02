/*
 * Presents an arsenal defence type as an improvement item in offer UI. It holds the defence, its
 * current and offered levels and the room it belongs to. An old level exists only when the current
 * level is above zero, and the spell slot is never used. Ordering is handed to the defence type
 * button sorting.
 */
using System.Linq;
using Sh.UnityUI.Defence;
using Sh.Defence;
using UnityEngine;
using Sh.Offers.Logic;
using Sh.Settings;

namespace Sh.Rooms.Defence
{
    public class ArsenalImprovableContent : IImprovableByOfferRoomContent
    {
        private readonly int _newLevel;
        private readonly int _currentLevel;
        private readonly DefenceType _defence;
        private readonly ArsenalRoom _room;

        public ArsenalImprovableContent(DefenceType defence, int currentLevel, int newLevel, ArsenalRoom room)
        {
            _newLevel = newLevel;
            _currentLevel = currentLevel;
            _defence = defence;
            _room = room;
        }

        public int GetNewLevel()
        {
            return _newLevel;
        }

        public bool HasOldLevel()
        {
            return  _currentLevel > 0;
        }

        public int GetOldLevel()
        {
            return _currentLevel;
        }

        public bool ShouldUseSpellSlot()
        {
            return false;
        }

        /// <summary>
        /// Shows the player's selected subtype when the room has this defence and it is unlocked;
        /// otherwise it uses the first subtype listed in the defence data.
        /// </summary>
        public Sprite GetIconSprite()
        {
            string icon;
            var defence = _room.GetDefenceType(_defence.Id);
            if (defence != null && defence.IsUnlocked().Available) {
                icon = defence.GetSelectedSubtype().Data.Icon;
            } else {
                icon = DataHelper.DefenceData.GetSubtype(_defence.SubtypesList.FirstOrDefault()).Icon;
            }
            return Main.Instance.ResourcesManager.Icons.Get(icon);
        }

        /// <summary>
        /// Fits the Comparison delegate shape, ordering by defence and by whether each item already
        /// has a level.
        /// </summary>
        public static int Sort(ArsenalImprovableContent a, ArsenalImprovableContent b)
        {
            return DefenceUITypeButtons.Sort(a._defence, a.HasOldLevel(), b._defence, b.HasOldLevel());
        }
    }
}
