/*
 * BattleAbility keeps the object, calculator and effect passed to Init, so Init must run before
 * Start, Process, Stop or Abort, which all use those fields. Stop and Abort both stop the effect
 * and report the ability's end through the calculator's battle events. BattleAbilityBuff applies a
 * buff in Process. Only when the buff takes hold does it apply the effect and let the calculator
 * check ON_ABILITY_USE activations, using the default cast context.
 */
namespace BattleEmulation
{
	public abstract class BattleAbility
	{
		protected BattleObject _battleObject;
		protected BattleCalculator _battleCalculator;
		protected BattleEffectAbility _battleEffectAbility;
		
		public virtual void Init(BattleObject battleObject, BattleCalculator battleCalculator, BattleEffectAbility battleEffectAbility)
		{
			_battleObject = battleObject;
			_battleCalculator = battleCalculator;
			_battleEffectAbility = battleEffectAbility;
		}
		
		public abstract bool Process();

		public virtual void Start()
		{
			// Only an owner that is a BattleUnit makes its attackers drop their targets; other
			// object kinds are left as they are.
			if (_battleEffectAbility.AbilityData.Ability.RemoveFromTargeting)
			{
				BattleUnit battleUnit = _battleObject as BattleUnit;
				if (battleUnit != null)
				{
					battleUnit.DropAttackersTargets();
				}
			}
		}

		public virtual void Stop()
		{
			_battleEffectAbility.Stop();
			_battleCalculator.BattleEvents.AbilityResultEnd(_battleObject.Id, _battleEffectAbility.AbilityData);
		}

		public virtual void Abort()
		{
			_battleEffectAbility.Stop();
			_battleCalculator.BattleEvents.AbilityResultEnd(_battleObject.Id, _battleEffectAbility.AbilityData);
		}
		
		public virtual bool ShouldStopOnZoneChange()
		{
			return false;
		}
	}

	public class BattleAbilityBuff : BattleAbility
	{
		public override bool Process()
		{
			bool isAbilityUsed = BattleAbilityBuffHelper.ApplyBuff(_battleObject, _battleEffectAbility);
			if (!isAbilityUsed)
				return false;
			
			_battleEffectAbility.Apply();
			
			_battleCalculator.CheckActivateAbilities(Sh.Settings.ActivateType.ON_ABILITY_USE, _battleEffectAbility.AbilityData, _battleEffectAbility.Caster, _battleObject, _battleEffectAbility.ResultValue, _battleEffectAbility.Targets, AbilityCastContext.Default);
			
			return true;
		}

		public override void Stop()
		{
			// An effect that is already stopped returns here, so its end time is not moved again
			// and the end event is not raised a second time.
			if (_battleEffectAbility.Stopped)
				return;
			
			// The end time is cut to the current battle time before the shared stop logic runs.
			_battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
			base.Stop();
		}
	}
}
