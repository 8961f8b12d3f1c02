/*
 * Fills the base power data fields straight from a BattleUnit: its default items, each slot's
 * equipment in slot order, and stats built with stat and gemstone data.
 */
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units.Power
{
	public class BattleUnitPowerDataProvider : PowerDataProvider
	{
		public BattleUnitPowerDataProvider (BattleUnit unit, IBattleDataProvider dataProvider) : base (dataProvider)
		{
			_defaultItems = unit.DefaultItemsList;
			_equipments = unit.SlotsList.Select (item => item.Equipment).ToList ();
			_stats = UnitStats.CreateFromBattleUnit (unit, dataProvider.StatData, dataProvider.GemstonesData);
		}
	}
}
