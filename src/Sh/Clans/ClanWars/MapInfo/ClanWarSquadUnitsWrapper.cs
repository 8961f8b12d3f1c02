/*
 * Wraps squad units and computes their power from UnitsList on the first GetPower call, then
 * returns the cached value.
 */
using Sh.ServerInteraction;
using Sh.Units.Power;

namespace Sh.Clans.ClanWars.MapInfo
{
	public class ClanWarSquadUnitsWrapper
	{
		public readonly ClanWarSquadUnits Data;
		private int? _power;

		public ClanWarSquadUnitsWrapper(ClanWarSquadUnits units)
		{
			Data = units;
		}

		public int GetPower()
		{
			return _power ?? (_power = PowerHelper.FromSquad(Data.UnitsList)).Value;
		}
	}
}
