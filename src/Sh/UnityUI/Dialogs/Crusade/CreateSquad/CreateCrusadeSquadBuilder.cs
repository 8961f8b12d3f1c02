using System.Collections.Generic;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
    /// <summary>
    /// The squad a crusade starts with, filled in by the squad dialog's pages: unit ids in slot
    /// order and the spells' ids.
    /// </summary>
    public class CreateCrusadeSquadBuilder
    {
        public List<int> Units { get; set; } = new List<int>();

        public List<int> Spells { get; private set; } = new List<int>();

        public void SetSpells(List<int> spells)
        {
            Spells = spells;
        }
    }
}
