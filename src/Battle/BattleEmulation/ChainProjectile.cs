/*
 * A projectile that, on hitting, casts its ability's sub-abilities on the target with this hop's
 * damage multiplier and disable reduction, then may launch a follow-up projectile toward the
 * nearest eligible unit around that target. Each hop hands the next one its charge index plus one
 * and its exception list with the new target added, so a chain's per-hop values and excluded units
 * build up hop by hop. The chain ends when the charge index reaches MaxTargetCount - 1 or when no
 * candidate is left in range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Sh.Settings;

namespace Battle.BattleEmulation {
	public class ChainProjectile: SimpleBattleProjectileBase {
		/// <summary>
		/// Taken from this hop's target at construction; ricochet candidates must be on this side.
		/// </summary>
		private readonly Sh.ServerInteraction.BattleObject.Types.Side _targetSide;
		private readonly int _maxChargeIndex;
		private readonly double _ricochetDistance;
		private readonly IList<double> _damageReduction;
		private readonly IList<double> _disableReduction;

		private readonly List<BattleUnit> _targetExceptions = new List<BattleUnit>();

		private double _damageReductionMultiplier = 1d;
		private double _disableReductionSeconds;

		private int _chargeIndex;

		public ChainProjectile(BattleObject sourceObject,  BattleObject emitterObject, BattleUnit targetUnit, 
			BattleAbilityData abilityData, BattleCalculator battleCalculator) 
			: base(sourceObject, emitterObject, targetUnit, abilityData, battleCalculator) {

			_targetSide = TargetUnit.Side;
			var chainAbility = abilityData.Ability.GetExtension<ChainProjectileAbility>(ChainProjectileAbility.Ext);
			var chargedEntry = abilityData.AbilityEntry.GetExtension<ChainProjectileAbilityEntry>(ChainProjectileAbilityEntry.Ext);
			_damageReduction = chargedEntry.DamageReductionList.Select(f => (double)f).ToList();
			_disableReduction = chargedEntry.DisableReductionList.Select(f => (double)f).ToList();
			
			_ricochetDistance = chainAbility.HasRicochetDistance ? chainAbility.RicochetDistance : abilityData.Ability.Distance;
			// Charge indexes count hops from 0, so MaxTargetCount 3 allows indexes 0, 1 and 2,
			// which is three hits.
			_maxChargeIndex = chainAbility.MaxTargetCount - 1;
			_projectileSpeed = chainAbility.ProjectileSpeed;
		}

		/// <summary>
		/// Index 0 or below means full damage and no disable reduction. Otherwise the values come
		/// from the lists at position index - 1.
		/// </summary>
		private void SetChargeIndex(int index) {
			_chargeIndex = index;

			if (_chargeIndex <= 0) {
				_damageReductionMultiplier = 1d;
				_disableReductionSeconds = 0d;
				return;
			}

			_damageReductionMultiplier = GetChargeParameter(_damageReduction, 1d);
			_disableReductionSeconds = GetChargeParameter(_disableReduction, 0d);
		}

		private T GetChargeParameter<T>(IList<T> parameterList, T defaultValue) {
			if (parameterList == null || parameterList.Count == 0)
				return defaultValue;

			var index = _chargeIndex - 1;

			// Past the list's end the last entry is reused: with damage reductions [0.8, 0.6] and
			// charge index 3, index 2 >= Count 2 gives 0.6.
			return parameterList.Count <= index ? parameterList.Last() : parameterList[index];	
		}

		/// <summary>
		/// Duplicates are ignored, so copying a list into a projectile that already holds some of
		/// its units is harmless.
		/// </summary>
		public void AddTargetExeption(BattleUnit unit) {
			if (_targetExceptions.Contains(unit))
				return;

			_targetExceptions.Add(unit);
		}

		protected override void ProcessHit() {
			// A projectile whose SetChargeIndex was never called still carries the field defaults,
			// multiplier 1 and 0 seconds.
			var context = new AbilityCastContext(_damageReductionMultiplier, _disableReductionSeconds);
			SourceObject.CheckSubAbilities(AbilityData, 0, TargetUnit, true, new List<int>{TargetUnit.Id}, context);

			if (_chargeIndex >= _maxChargeIndex)
				return;

			// Candidates are sorted by squared distance from the target, which orders them the
			// same as true distance without a square root.
			var units = _battleCalculator.GetUnitsInCircle(TargetUnit.CurPos, _ricochetDistance)
							.Where(u => u.Side == _targetSide && 
					                    u.IsAlive() && 
					                    !u.IsTeleport() &&
					                    !_targetExceptions.Contains(u))
					        .OrderBy(u => (u.CurPos - TargetUnit.CurPos).sqrMagnitude)
					        .ToList();

			if (units.Count == 0) {
				return;
			}

			var chainUnit = units[0];

			var projectile = BattleProjectileFactory.CreateChainProjectile(
				_battleCalculator, SourceObject, TargetUnit, chainUnit, AbilityData
			);
			// Set after creation so the new projectile's multiplier and disable seconds match its
			// hop.
			projectile.SetChargeIndex(_chargeIndex + 1);

			foreach (var unit in _targetExceptions) {
				projectile.AddTargetExeption(unit);
			}

			projectile.AddTargetExeption(chainUnit);
		}
	}
}
