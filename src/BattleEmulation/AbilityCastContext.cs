/*
 * Holds a damage multiplier and a disable reduction that cannot change after construction; Default
 * uses a multiplier of 1 and a reduction of 0.
 */
namespace BattleEmulation
{
	public class AbilityCastContext
	{
		public static readonly AbilityCastContext Default = new AbilityCastContext(1, 0);

		public AbilityCastContext(double damageMultiplier, double disableReduction)
		{
			DamageMultiplier = damageMultiplier;
			DisableReduction = disableReduction;
		}

		public double DamageMultiplier { get; private set; }
		public double DisableReduction { get; private set; }
	}
}
