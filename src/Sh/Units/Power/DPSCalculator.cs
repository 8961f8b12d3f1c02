/*
 * Estimates damage per second for each damage type. Each constructor fixes the attack ability, the
 * weapon ability, magic and fighter values and a list of flat damage modifiers, picking the attack
 * through InitWeapon or an ability list and taking modifiers from equipment. GetDPS then gets
 * per-type ranges from GetDamagesByTypes, adds a fighter-level bonus for default-item attacks, and
 * divides each average by the weapon's attack period.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units.Power
{
	public class DPSCalculator
	{
		private readonly IBattleDataProvider _dataProvider;

		private readonly IList <EquipmentEntry> _equipments;
		private readonly IList <EquipmentEntry> _defaultItems;

		private readonly double _magic;
		/// <summary>
		/// Holds the base FIGHTER value, not the current one, and is used only to look up the
		/// default-attack bonus.
		/// </summary>
		private readonly int _fighter;
		private readonly IList <VariableDamage> _damageModifiers;

		private Ability _weaponAbility;
		private DefaultAttackAbilityEntry _attackAbility;
		/// <summary>
		/// True when the chosen attack came from a default item rather than equipment; only then
		/// does GetDPS add the fighter-level bonus.
		/// </summary>
		private bool _isDefaultAttack;

		public DPSCalculator (Unit unit, IBattleDataProvider dataProvider, bool withoutEquipments = false)
		{
			_dataProvider = dataProvider;
			_defaultItems = unit.GetDefaultEquipmentContainer().Select(item => item.EquipmentEntry).ToList();
			// With withoutEquipments set, the equipment list is empty, so no equipment attack and
			// no equipment damage modifier is counted.
			_equipments = withoutEquipments==false? unit.GetEquipmentContainer().Select(item => item.EquipmentEntry).ToList() : new List<EquipmentEntry>();

			var unitStats =  withoutEquipments==false?  unit.GetStats() : unit.GetStats().Clone(false);
			_magic =  unitStats.GetCurrent (UnitStat.MAGIC).AsFloat();
			_fighter = unitStats.GetBase(UnitStat.FIGHTER).ExactInt();

			// The list must exist before InitDamageModifiers runs, because that method appends to
			// it.
			_damageModifiers = new List <VariableDamage> ();

			InitWeapon ();
			InitDamageModifiers ();
		}

		public DPSCalculator (UnitStats unitStats, IList <EquipmentEntry> defaultItems, IList<AbilityEntry> abilities, IBattleDataProvider dataProvider)
		{
			_dataProvider = dataProvider;
			_defaultItems = defaultItems;
			// With no equipment, InitDamageModifiers adds nothing and the modifier list stays
			// empty.
			_equipments = new List <EquipmentEntry> ();

			var clonedUnitStats = unitStats.Clone(false);
			_magic =  clonedUnitStats.GetCurrent (UnitStat.MAGIC).AsFloat();
			_fighter = clonedUnitStats.GetBase(UnitStat.FIGHTER).ExactInt();
			_damageModifiers = new List <VariableDamage> ();

			// Takes the last ability in the list whose type is DEFAULT_ATTACK. On this path
			// _isDefaultAttack stays false, so no fighter bonus is added.
			var attackAbility = abilities.LastOrDefault(a => _dataProvider.AbilityData.GetAbilityById(a.AbilityId).Type == Ability.Types.Type.DEFAULT_ATTACK);
			if (attackAbility!=null)
			{
				_attackAbility  = attackAbility.GetExtension<DefaultAttackAbilityEntry>(DefaultAttackAbilityEntry.Ext);
				_weaponAbility = _dataProvider.AbilityData.GetAbilityById(attackAbility.AbilityId);
			} else
			{
				// Without such an ability, InitWeapon can only find an attack in the default
				// items, since the equipment list is empty.
				InitWeapon();
			}
			InitDamageModifiers ();
		}

		public DPSCalculator (AbilityEntry attackAbility, IBattleDataProvider dataProvider, int fighter, double magic, IList <VariableDamage> damageModifiers)
		{
			// All values are passed in directly: _defaultItems stays unset, neither InitWeapon nor
			// InitDamageModifiers runs, and _isDefaultAttack stays false.
			_dataProvider = dataProvider;
			_attackAbility  = attackAbility.GetExtension<DefaultAttackAbilityEntry>(DefaultAttackAbilityEntry.Ext);
			_weaponAbility = _dataProvider.AbilityData.GetAbilityById(attackAbility.AbilityId);
			_equipments = new List <EquipmentEntry> ();
			_fighter = fighter;
			_magic = magic;
			_damageModifiers = damageModifiers;
		}

		protected void InitWeapon ()
		{
			Ability weaponAbility = null;
			DefaultAttackAbilityEntry attackAbility = null;

			// A default item counts only if it has a default attack entry. The break leaves only
			// the parameter loop, so a later qualifying item replaces an earlier one.
			foreach (var defaultItem in _defaultItems)
			{
				var defaultAtckAbility = _dataProvider.AbilityData.GetDefaultAttackAbilityEntry(defaultItem);
				if (defaultAtckAbility == null)
				{
					continue;
				}

				foreach (var parameter in defaultItem.ParametersList)
				{
					if (parameter.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
					{
						var abilityParameter = parameter.GetExtension<AbilityParameterEntry>(AbilityParameterEntry.Ext);
						var ability = _dataProvider.AbilityData.GetAbilityById (abilityParameter.AbilityEntry.AbilityId);
						if (ability.Type != Ability.Types.Type.DEFAULT_ATTACK) continue;
						weaponAbility = ability;
						attackAbility = _dataProvider.AbilityData.GetDefaultAttackAbilityEntry(defaultItem);
						_isDefaultAttack = true;
						break;
					}
				}
			}

			// This loop runs after the default items, so any equipment with a DEFAULT_ATTACK
			// ability parameter overrides them and clears _isDefaultAttack. The last such
			// equipment wins.
			foreach (var equipment in _equipments)
			{
				foreach (var parameter in equipment.ParametersList)
				{
					if (parameter.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
					{
						var abilityParameter = parameter.GetExtension<AbilityParameterEntry>(AbilityParameterEntry.Ext);
						var ability = _dataProvider.AbilityData.GetAbilityById (abilityParameter.AbilityEntry.AbilityId);
						if (ability.Type != Ability.Types.Type.DEFAULT_ATTACK) continue;
						weaponAbility = ability;
						attackAbility = _dataProvider.AbilityData.GetDefaultAttackAbilityEntry(equipment);
						_isDefaultAttack = false;
						break;
					}
				}
			}

			// If nothing qualified, both fields end up null.
			_attackAbility = attackAbility;
			_weaponAbility = weaponAbility;
		}

		private void InitDamageModifiers ()
		{
			foreach (var equipment in _equipments)
			{
				// Modifiers come from each equipment's full parameters, which include gemstone
				// data, and they keep equipment order.
				var fullParameters = DataHelperEquipment.GetFullEquipmentParameters (equipment, _dataProvider.GemstonesData);
				var modifiers = DataHelperEquipment.GetAdditionalDamages (fullParameters);
				foreach (var modifier in modifiers)
				{
					_damageModifiers.Add (modifier);
				}
			}
		}

		private IDictionary <DamageType, VariableDamage> GetDamagesByTypes ()
		{
			IDictionary <DamageType, VariableDamage> damagesByTypes = new Dictionary <DamageType, VariableDamage> ();

			// Add throws if the attack lists the same damage type twice.
			foreach (var damage in _attackAbility.DamageList)
			{
				damagesByTypes.Add (damage.Type, damage);
			}

			foreach (var modifier in _damageModifiers)
			{
				VariableDamage attackAbilityDamage;
				// A modifier only raises a type the attack already deals; a modifier of any other
				// type is dropped. For example, FIRE 10-20 with a FIRE 2-5 modifier becomes 12-25
				// and keeps the attack's ValueRangeRandom.
				if (damagesByTypes.TryGetValue (modifier.Type, out attackAbilityDamage))
				{
					var newValueRange = new IntRange(attackAbilityDamage.ValueRange.Min  + modifier.ValueRange.Min, attackAbilityDamage.ValueRange.Max + modifier.ValueRange.Max);
					damagesByTypes[modifier.Type] = new VariableDamage(modifier.Type, newValueRange, attackAbilityDamage.ValueRangeRandom);
				}
			}

			VariableDamage magicDamage;
			if (damagesByTypes.TryGetValue (DamageType.MAGICAL, out magicDamage))
			{
				// The same magic bonus is added to both ends of the range, after the modifiers, so
				// the MAGICAL min and max shift equally.
				var magicHit = BattleEmulation.BattleHelper.GetCalculatedMagicBonus (_weaponAbility, _magic);

				var newValueRange = new IntRange(magicDamage.ValueRange.Min + magicHit, magicDamage.ValueRange.Max + magicHit);

				damagesByTypes [DamageType.MAGICAL] = new VariableDamage (DamageType.MAGICAL, newValueRange, magicDamage.ValueRangeRandom);
			}

			return damagesByTypes;
		}

		public Dictionary<DamageType, int> GetDPS ()
		{
			var dps = new Dictionary<DamageType, int>();

			var damagesByTypes = GetDamagesByTypes();

			foreach (KeyValuePair<DamageType, VariableDamage> entry in damagesByTypes)
			{
				IntRange damageValueRange = entry.Value.ValueRange;
				IntRange modifiedDamage = damageValueRange;
				if (_isDefaultAttack)
				{
					// The fighter-level bonus is added to every damage type's range, not once
					// overall.
					modifiedDamage = GetDamageFromDefaultAttack(damageValueRange);
				}
				var avarageDamage = (modifiedDamage.Max + modifiedDamage.Min) / 2f;
				// Types whose average is about zero, such as a 0-0 range, get no entry in the
				// result.
				if (Math.Abs(avarageDamage) < 0.0001f) continue;

				var weaponAttackPeriod = _dataProvider.AbilityData.GetAttackAbilityPeriod (_weaponAbility);
				// For example, a 10-20 range averages 15. With an attack period of 1.5 that gives
				// 10 per second. Math.Round's default rounds a .5 result to the even integer.
				var singleDps = avarageDamage / weaponAttackPeriod;

				dps.Add (entry.Key, (int)Math.Round(singleDps));
			}

			return dps;
		}

		private IntRange GetDamageFromDefaultAttack(IntRange damage)
		{
			var additionalDamage = _dataProvider.StatData.GetDamageForFighterLevel(_fighter);
			return new IntRange(damage.Min + additionalDamage.Min, damage.Max + additionalDamage.Max);
		}
	}
}
