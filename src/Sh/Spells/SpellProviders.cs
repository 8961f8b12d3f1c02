using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;

namespace Sh.Spells
{
    /// <summary>
    /// A spell made in the spell factories: its grade comes from the room that upgrades it, its
    /// count is what the factories hold ready.
    /// </summary>
    public class NormalSpellProvider : ISpellProvider
    {
        private readonly Settings.Spell _spell;

        public NormalSpellProvider(Settings.Spell spell)
        {
            _spell = spell;
        }

        public int GetId() { return _spell.Id; }
        public int GetAbilityId() { return _spell.AbilityId; }
        public string GetIcon() { return _spell.Icon; }
        public string GetNameLid() { return _spell.Name; }
        public string GetPurchaseDescriptionLid() { return "LID.SpellFactoryDialog.PurchaseDescription"; }

        public int GetGrade()
        {
            if (Game.Instance == null)
                return 1;
            RoomBase upgradeRoom = Game.Instance.Location.Rooms.FirstOrDefault(room => room.Room.Id == _spell.UpgradeRoomId);
            return upgradeRoom == null || upgradeRoom.GetSpellUpgradeFactory() == null
                ? 1
                : upgradeRoom.GetSpellUpgradeFactory().GetSpellGrade(_spell.Id);
        }

        public int GetTotalSpellsCount()
        {
            if (Game.Instance == null)
                return 0;
            return Game.Instance.Location.Rooms.Where(room => room.GetSpellFactory() != null)
                .Sum(room => room.GetSpellFactory().GetProducedSpellCount(_spell.Id));
        }

        /// <summary>
        /// Into the spell factory's ready spells, as the spells recovered after a battle go.
        /// </summary>
        public void AddToStorage(int count)
        {
            RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Settings.Room.Types.Type.SPELL_FACTORY);
            if (room == null || room.GetSpellFactory() == null)
            {
                Utils.Log.Logger.Error("NormalSpellProvider.AddToStorage: no spell factory for spell " + _spell.Id);
                return;
            }
            room.GetSpellFactory().AddSpellFromReward(_spell.Id, count);
        }
    }

    /// <summary>
    /// A spell won or bought in the portal; the portal keeps its count. Portal spells have one
    /// grade.
    /// </summary>
    public class PortalSpellProvider : ISpellProvider
    {
        private readonly Settings.PortalSpell _spell;

        public PortalSpellProvider(Settings.PortalSpell spell)
        {
            _spell = spell;
        }

        public int GetId() { return _spell.Id; }
        public int GetAbilityId() { return _spell.AbilityId; }
        public string GetIcon() { return _spell.Icon; }
        public string GetNameLid() { return _spell.Name; }
        public string GetPurchaseDescriptionLid() { return "LID.Portal.SpellPurchaseDescription"; }
        public int GetGrade() { return 1; }

        public int GetTotalSpellsCount()
        {
            return Main.Instance.Session.TravelMap == null ? 0 : Main.Instance.Session.TravelMap.Portal.GetPortalSpellCount(_spell.Id);
        }

        public void AddToStorage(int count)
        {
            if (Main.Instance.Session.TravelMap != null)
                Main.Instance.Session.TravelMap.Portal.AddPortalSpell(_spell.Id, count);
        }
    }

    /// <summary>
    /// A spell of the crusade; the active crusade keeps its count. Crusade spells have one grade.
    /// </summary>
    public class CrusadeSpellProvider : ISpellProvider
    {
        private readonly Settings.CrusadeSpell _spell;

        public CrusadeSpellProvider(Settings.CrusadeSpell spell)
        {
            _spell = spell;
        }

        public int GetId() { return _spell.Id; }
        public int GetAbilityId() { return _spell.AbilityId; }
        public string GetIcon() { return _spell.Icon; }
        public string GetNameLid() { return _spell.Name; }
        public string GetPurchaseDescriptionLid() { return "LID.Crusade.SpellPurchaseDescription"; }
        public int GetGrade() { return 1; }

        public int GetTotalSpellsCount()
        {
            return Main.Instance.Session.CrusadeManager.HasActive
                ? Main.Instance.Session.CrusadeManager.Active.Spells.GetTotalSpellsCount(_spell.Id)
                : 0;
        }

        /// <summary>
        /// The crusade's spells come with the crusade's state from the server; nothing is kept here.
        /// </summary>
        public void AddToStorage(int count)
        {
        }
    }

    /// <summary>
    /// The search key of DataHelperSpells' binary search: only its id counts.
    /// </summary>
    public class FakeSpellProvider : ISpellProvider
    {
        private int _id;

        public void SetId(int id) { _id = id; }

        public int GetId() { return _id; }
        public int GetAbilityId() { return 0; }
        public string GetIcon() { return string.Empty; }
        public string GetNameLid() { return string.Empty; }
        public string GetPurchaseDescriptionLid() { return string.Empty; }
        public int GetGrade() { return 0; }
        public int GetTotalSpellsCount() { return 0; }
        public void AddToStorage(int count) { }
    }

    /// <summary>
    /// Orders spell providers of every kind by spell id.
    /// </summary>
    public class SpellProviderComparer : IComparer<ISpellProvider>
    {
        public int Compare(ISpellProvider x, ISpellProvider y)
        {
            return x.GetId().CompareTo(y.GetId());
        }
    }
}
