/*
 * Holds a snapshot of a castle owner: id, name, rating, level and an optional clan. Load fills it
 * from a server Character and ClanInfo, and SetLevel and SetName change single fields afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.Player
{
    /// <summary>
    /// Информация о владельце замка.
    /// </summary>
    public class LocationOwner
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public int Rating { get; private set; }
        public int Level { get; private set; }
        [CanBeNull] public IClanData ClanDataFromLocationLoad { get; private set; }
        
        public void Load(Character data, [CanBeNull] ClanInfo clan)
        {
            Id = data.Id;
            Name = data.Name;
            Rating = data.Rating;
            Level = data.Level;
            // A null clan also clears clan data left from an earlier Load.
            ClanDataFromLocationLoad = clan == null ? null : new ClanData(clan);
        }

        public void SetLevel(int value)
        {
            Level = value;
        }

        public void SetName(string value)
        {
            Name = value;
        }
    }
}
