/*
 * Power calculator for a BattleUnit: its override hands the base calculator a data provider built
 * from that unit and the battle data.
 */
using Sh.ServerInteraction;

namespace Sh.Units.Power
{
	public class BattleUnitPowerCalculator : PowerCalculator
	{
		private readonly BattleUnit _unit;

		public BattleUnitPowerCalculator (BattleUnit unit, IBattleDataProvider provider) : base (provider)
		{
			_unit = unit;
		}

		protected override PowerDataProvider CreateDataProvider ()
		{
			return new BattleUnitPowerDataProvider (_unit, _battleDataProvider);
		}
	}
}
