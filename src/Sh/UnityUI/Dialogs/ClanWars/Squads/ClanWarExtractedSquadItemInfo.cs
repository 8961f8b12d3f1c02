/*
 * Holds the data for one extracted-squad carousel entry. The player and unit list are read from
 * the wrapped squad once, at construction, while the wrapper computes power on each GetPower call.
 * The click action and placement flag are stored as given.
 */
using Sh.Clans.ClanWars.MapInfo;
using Sh.ServerInteraction;

using System;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarExtractedSquadItemInfo
    {
        public readonly UnitsPool Pool;
        readonly ClanWarSquadUnitsWrapper _data;

        public ClanWarExtractedSquadItemInfo(ClanWarSquadUnitsWrapper data, Action<ClanWarExtractedSquadItemInfo> clickAction, bool canPlace, UnitsPool pool)
        {
            _data = data;
            Player = _data.Data.Player;
            Units = _data.Data.UnitsList;
            OnPlaceClickAction = clickAction;
            CanPlace = canPlace;
            Pool = pool;
        }

        public Character Player { get; private set; }
        public System.Collections.Generic.IList<UnitEntry> Units { get; private set; }
        public Action<ClanWarExtractedSquadItemInfo> OnPlaceClickAction { get; private set; }
        public bool CanPlace { get; private set; }

        public int GetPower()
        {
            return _data.GetPower();
        }
    }
}
