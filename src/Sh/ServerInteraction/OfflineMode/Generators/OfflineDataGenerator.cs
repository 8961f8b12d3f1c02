/*
 * Builds offline, client-side equipment and ability entries from static game data, settling each
 * configured random range into a concrete value. Equipment creation picks a tier when none is
 * given, rolls unit-stat restrictions and stat or ability parameters, and rebuilds the entry.
 * Ability generation recurses through sub-abilities with the same grade and strategy, then looks
 * up a per-type filler in a shared dictionary that attaches the type-specific entry extension.
 * InitAbilitiesGeneration must run before abilities are generated; otherwise the lookup finds
 * nothing and entries are returned without their type extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;
using Sh.Settings;
using Log = Sh.Utils.Log;
using UnityEngine;

namespace Sh.ServerInteraction.OfflineMode.Generators {
	/// <summary>
	/// Chooses how a random range is settled. The value is passed through to OfflineRangeGenerator.
	/// InvertStrategy swaps Min and Max and leaves Random unchanged.
	/// </summary>
	public enum GeneratorStrategy {
		Min,
		Max,
		Random
	}

	public static class OfflineDataGenerator {
		/// <summary>
		/// Maps each ability type to the routine that fills its entry extension. It is shared
		/// static state, filled only by InitAbilitiesGeneration and read by GenerateAbilityEntry.
		/// </summary>
		private static Dictionary<Ability.Types.Type, Action<Ability, AbilityEntry, int, GeneratorStrategy>> _abilitiesGeneration = new Dictionary<Ability.Types.Type, Action<Ability, AbilityEntry, int, GeneratorStrategy>>();

		public static void InitAbilitiesGeneration () {
			// Every value of the ability type enum is visited. Each known type gets a filler, and
			// an unknown type is only logged, so it stays absent from the dictionary. Calling this
			// again reassigns the same keys.
			List<Ability.Types.Type> types = Enum.GetValues(typeof(Ability.Types.Type)).Cast<Ability.Types.Type>().ToList();
			foreach (Ability.Types.Type type in types) {
				switch (type) {
					case Ability.Types.Type.DEFAULT_ATTACK:
						_abilitiesGeneration[type] = GenerateDefaultAttackAbility;
						break;
					case Ability.Types.Type.CHANGE_HEALTH:
						_abilitiesGeneration[type] = GenerateChangeHealthAbility;
						break;
					case Ability.Types.Type.BUFF:
						_abilitiesGeneration[type] = GenerateBuffAbility;
						break;
					case Ability.Types.Type.REVIVE:
						_abilitiesGeneration[type] = GenerateReviveAbility;
						break;
					case Ability.Types.Type.DISABLE:
						_abilitiesGeneration[type] = GenerateDisableAbility;
						break;
					case Ability.Types.Type.SUMMON:
						_abilitiesGeneration[type] = GenerateSummonAbility;
						break;
					case Ability.Types.Type.SHIELD:
						_abilitiesGeneration[type] = GenerateShieldAbility;
						break;
					case Ability.Types.Type.EMPTY:
						// EMPTY abilities carry no type-specific data, so the entry gets no
						// extension.
						_abilitiesGeneration[type] = (ability, abilityEntry, grade, strategy) => {};
						break;
					case Ability.Types.Type.TELEPORT:
						_abilitiesGeneration[type] = GenerateTeleportAbility;
						break;
					case Ability.Types.Type.CHANGE_ATTACK_TARGET:
						_abilitiesGeneration[type] = GenerateChangeAttackAbility;
						break;
					case Ability.Types.Type.STOP_EFFECTS:
						_abilitiesGeneration[type] = (ability, abilityEntry, grade, strategy) => {};
						break;
					case Ability.Types.Type.REFUND_SPELL:
						// REFUND_SPELL is registered, but generating it only logs an error and
						// adds no extension.
						_abilitiesGeneration[type] = (ability, abilityEntry, grade, strategy) => {
							Log.Logger.Error("not implemented!");
						};
						break;
					case Ability.Types.Type.SILENCE:
						_abilitiesGeneration[type] = GenerateSilenceAbility;
						break;
					case Ability.Types.Type.CHAIN_PROJECTILE:
						_abilitiesGeneration[type] = GenerateChainProjectileAbility;
						break;
					case Ability.Types.Type.INVERT_UNIT_SIDE:
						_abilitiesGeneration[type] = GenerateInvertUnitSideAbility;
						break;
					case Ability.Types.Type.SUBABILITY_WAVES:
						_abilitiesGeneration[type] = (ability, abilityEntry, grade, strategy) => {};
						break;
					case Ability.Types.Type.FATAL_BONDS:
						_abilitiesGeneration[type] = GenerateFatalBondsAbility;
						break;
					case Ability.Types.Type.REVIVE_BAN:
						_abilitiesGeneration[type] = (ability, abilityEntry, grade, strategy) => {
							Log.Logger.Error("not implemented!");
						};
						break;
					case Ability.Types.Type.SUBABILITY_CUSTOM_APPLY:
						_abilitiesGeneration[type] = GenerateSubabilityCustomApplyAbility;
						break;
					case Ability.Types.Type.INSTANT_COOLDOWN_SHIFT:
						_abilitiesGeneration[type] = GenerateInstantCooldownShiftAbility;
						break;
					default:
						Log.Logger.Error("OfflineDataGenerator.InitAbilitiesGeneration can't find generation rule for ability type " + type);
						break;
				}
			}
		}

		/// <summary>
		/// A tierId of -1 means "pick one": a tier is drawn uniformly from those sharing the
		/// equipment's TierTag. The tier list must be non-empty, since Random.Range(0, 0) returns 0
		/// and indexing would fail.
		/// </summary>
		public static EquipmentEntry CreateEquipmentEntry (int equipmentId, int tierId = -1) {
			Equipment equipment = DataHelper.EquipmentData.GetEquipment(equipmentId);
			if (tierId == -1) {
				List<EquipmentTier> tiers = DataHelper.EquipmentData.GetTiers(equipment.TierTag);
				tierId = tiers[UnityEngine.Random.Range(0, tiers.Count)].Id;
			}

			// Only the equipment and tier ids are set here. The remaining fields are rebuilt from
			// the equipment data in CreateEquipmentEntryByEquipment.
			return CreateEquipmentEntryByEquipment(equipment, new EquipmentEntry(equipmentId, tierId, null, null, null, null, null, null, null));
		}

		/// <summary>
		/// Same flow as CreateEquipmentEntry, but the equipment definition comes from
		/// GetDefaultEquipment.
		/// </summary>
		public static EquipmentEntry CreateDefaultEquipmentEntry (int equipmentId, int tierId = -1) {
			Equipment equipment = DataHelper.EquipmentData.GetDefaultEquipment(equipmentId);
			if (tierId == -1) {
				List<EquipmentTier> tiers = DataHelper.EquipmentData.GetTiers(equipment.TierTag);
				tierId = tiers[UnityEngine.Random.Range(0, tiers.Count)].Id;
			}

			return CreateEquipmentEntryByEquipment(equipment, new EquipmentEntry(equipmentId, tierId, null, null, null, null, null, null, null));
		}

		/// <summary>
		/// Produces a new entry that keeps the builder's ids and optional fields and replaces
		/// restrictions and parameters with rolled copies. Empty collections become null, except
		/// parameters, which is always a list, possibly an empty one.
		/// </summary>
		private static EquipmentEntry CreateEquipmentEntryByEquipment (Equipment equipment, EquipmentEntry entryBuilder) {
			List<Restriction> restrictions = new List<Restriction>();
			foreach (Restriction resource in equipment.RestrictionsList) {
				// Only unit-stat restrictions are rolled. Every other restriction is passed
				// through as the same object.
				restrictions.Add(GenerateRestriction(resource));
			}

			List<ParameterEntry> parameters = new List<ParameterEntry>();
			if (equipment.Parameters != null) {
				foreach (ParameterEntry parameterEntry in equipment.Parameters.BaseList) {
					// Parameters of other types are reused unchanged. The two branches below
					// replace this reference only when something is rolled.
					ParameterEntry genParameterEntry = parameterEntry;
					if (parameterEntry.Type == ParameterEntry.Types.Type.STAT_PARAMETER) {
						genParameterEntry = new ParameterEntry(ParameterEntry.Types.Type.STAT_PARAMETER, parameterEntry.Id);
						StatParameterEntry statParameterEntry = parameterEntry.GetExtension<StatParameterEntry>(StatParameterEntry.Ext);
						// Starts as a copy carrying the original stat extension. It is overwritten
						// only when a random range exists without a fixed value.
						genParameterEntry.SetExtension(StatParameterEntry.Ext, statParameterEntry);

						// Replacing values
						
						// Absolute for default unique parameters
						if (statParameterEntry.StatsModifier.StatModifier.HasAbsoluteRandom && !statParameterEntry.StatsModifier.StatModifier.HasAbsolute) {
							// Unity's integer Random.Range excludes its maximum, so a range of
							// 5..10 yields 5 to 9.
							int statModifierValue = UnityEngine.Random.Range(statParameterEntry.StatsModifier.StatModifier.AbsoluteRandom.Min, statParameterEntry.StatsModifier.StatModifier.AbsoluteRandom.Max);
							genParameterEntry.SetExtension(StatParameterEntry.Ext, new StatParameterEntry(new StatValueModifier(statParameterEntry.StatsModifier.Type, new ValueModifier(statModifierValue, null, null, null, null))));
						}

						// Relative for set unique parameters
						if (statParameterEntry.StatsModifier.StatModifier.HasRelativeRandom && !statParameterEntry.StatsModifier.StatModifier.HasRelative) {
							float statModifierValue = UnityEngine.Random.Range(statParameterEntry.StatsModifier.StatModifier.RelativeRandom.ValueRange.Min, statParameterEntry.StatsModifier.StatModifier.RelativeRandom.ValueRange.Max);
							// The float Random.Range includes both ends. If both absolute and
							// relative random ranges are set without fixed values, this assignment
							// replaces the absolute one set just above, and only the relative
							// value is kept.
							genParameterEntry.SetExtension(StatParameterEntry.Ext, new StatParameterEntry(new StatValueModifier(statParameterEntry.StatsModifier.Type, new ValueModifier(null, statModifierValue, null, null, null))));
						}
					}

					if (parameterEntry.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER) {
						AbilityParameterEntry abilityParameterEntry = parameterEntry.GetExtension<AbilityParameterEntry>(AbilityParameterEntry.Ext);
						if (!abilityParameterEntry.HasAbilityEntry && abilityParameterEntry.HasAbilityEntryRandom) {
							genParameterEntry = new ParameterEntry(ParameterEntry.Types.Type.ABILITY_PARAMETER, parameterEntry.Id);
							// An ability is rolled only when no fixed entry exists. The grade
							// comes from the random description, and the strategy is always Random
							// here. The ability id must resolve in AbilityData.
							genParameterEntry.SetExtension(AbilityParameterEntry.Ext, new AbilityParameterEntry(GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(abilityParameterEntry.AbilityEntryRandom.Id), abilityParameterEntry.AbilityEntryRandom.Grade, GeneratorStrategy.Random), null));
						}
					}

					parameters.Add(genParameterEntry);
				}
			}

			// Optional builder fields are copied only when present, so an unset field stays unset
			// instead of becoming a default value.
			return new EquipmentEntry(
				entryBuilder.EquipmentId,
				entryBuilder.TierId,
				restrictions.Count > 0 ? restrictions : null,
				parameters,
				entryBuilder.HasViewId ? entryBuilder.ViewId : (int?)null,
				entryBuilder.GemstonesList.Count > 0 ? entryBuilder.GemstonesList : null,
				entryBuilder.GemstoneSlotsList.Count > 0 ? entryBuilder.GemstoneSlotsList : null,
				entryBuilder.HasRuneId ? entryBuilder.RuneId : (int?)null,
				!entryBuilder.ApplyRuneResultsNullOrEmpty ? entryBuilder.ApplyRuneResultsList : null
			);
		}

		/// <summary>
		/// Sums all weights and draws an integer in [0, sum). It then walks the list, subtracting
		/// each weight from a running total, while a counter that starts at the last index drops by
		/// one for each item that does not match the draw. The counter is returned once the draw
		/// falls inside the current item's band.
		/// </summary>
		private static int GetWeightParameterIndex (List<ExtraParameter> parameters) {
			int weightsSum = 0;
			foreach (ExtraParameter param in parameters) {
				weightsSum += param.Weight;
			}

			int rand = UnityEngine.Random.Range(0, weightsSum);

			int tmpSum = weightsSum;
			int i = parameters.Count - 1;
			foreach (ExtraParameter param in parameters) {
				tmpSum -= param.Weight;
				if (rand > tmpSum && rand <= tmpSum + param.Weight) {
					break;
				}

				i--;
			}

			return i;
		}

		/// <summary>
		/// Restrictions other than UNIT_STAT are returned as-is. A unit-stat restriction is rebuilt
		/// with a rolled RequiredValue and keeps its random range and optional flags.
		/// </summary>
		private static Restriction GenerateRestriction (Restriction restriction) {
			if (restriction.Type != Restriction.Types.Type.UNIT_STAT) {
				return restriction;
			}

			Restriction genRestriction = new Restriction(restriction.Type, restriction.HasNegate ? restriction.Negate : (bool?)null, restriction.ShortDescription, restriction.Description);
			UnitStatRestriction statRestriction = restriction.GetExtension<UnitStatRestriction>(UnitStatRestriction.Ext);
			// The required value is drawn with UnityEngine.Random.Range between
			// RequiredValueRandom's Min and Max, ignoring the generator strategy. The source range
			// is stored alongside the rolled value.
			genRestriction.SetExtension(UnitStatRestriction.Ext, new UnitStatRestriction(statRestriction.Stat, UnityEngine.Random.Range(statRestriction.RequiredValueRandom.Min, statRestriction.RequiredValueRandom.Max), statRestriction.RequiredValueRandom, statRestriction.HasWithModifiers ? statRestriction.WithModifiers : (bool?)null));

			return genRestriction;
		}

		/// <summary>
		/// Public wrapper that keeps the stat type and settles the inner ValueModifier with the
		/// given strategy.
		/// </summary>
		public static StatValueModifier FinalizeStateValueModifier (StatValueModifier source, GeneratorStrategy strategy) {
			return new StatValueModifier(source.Type, FinalizeValueModifier(source.StatModifier, strategy));
		}

		private static DamageValueModifier FinalizeDamageValueModifier (DamageValueModifier source, GeneratorStrategy strategy) {
			return new DamageValueModifier(source.Type, FinalizeValueModifier(source.DamageModifier, strategy));
		}

		/// <summary>
		/// A random range always takes priority over a fixed value of the same kind. A fixed value
		/// is copied only when no range exists, and a field with neither stays null. Both random
		/// ranges are carried into the result, so the settled modifier still records where its
		/// numbers came from.
		/// </summary>
		private static ValueModifier FinalizeValueModifier (ValueModifier source, GeneratorStrategy strategy) {
			return new ValueModifier(
				source.HasAbsoluteRandom ? OfflineRangeGenerator.IntRangeToInt(source.AbsoluteRandom, strategy) : (source.HasAbsolute ? source.Absolute : (int?)null),
				source.HasRelativeRandom ? OfflineRangeGenerator.FloatRandomToFloat(source.RelativeRandom, strategy) : (source.HasRelative ? source.Relative : (float?)null),
				source.AbsoluteRandom,
				source.HasDepended ? source.Depended : (bool?)null,
				source.RelativeRandom
			);
		}

		/// <summary>
		/// For example, Max becomes Min and Min becomes Max, while Random is returned unchanged.
		/// </summary>
		private static GeneratorStrategy InvertStrategy (GeneratorStrategy strategy) {
			return strategy == GeneratorStrategy.Max ? GeneratorStrategy.Min : (strategy == GeneratorStrategy.Min ? GeneratorStrategy.Max : strategy);
		}

		/// <summary>
		/// Builds sub-ability entries first and recurses with the same grade and strategy. A
		/// sub-ability id missing from AbilityData is logged and skipped, and the rest are still
		/// generated. Then the use chance is settled, and the registered filler attaches the
		/// type-specific extension.
		/// </summary>
		public static AbilityEntry GenerateAbilityEntry (Ability ability, int grade, GeneratorStrategy strategy = GeneratorStrategy.Random) {
			List<AbilityEntry> subAbilities = null;

			if (!ability.SubAbilitiesNullOrEmpty) {
				subAbilities = new List<AbilityEntry>();
				foreach (int abilityId in ability.SubAbilitiesList) {
					Ability subAbility = DataHelper.AbilityData.GetAbilityById(abilityId);
					if (subAbility != null) {
						subAbilities.Add(GenerateAbilityEntry(subAbility, grade, strategy));
					} else {
						Log.Logger.Error($"OfflineDataGenerator GenerateAbilityEntry no subability {abilityId}");
					}
				}
			}

			// A fixed UseChance is used unless a variable range is defined, in which case the
			// range is settled with the caller's strategy.
			float useChance = !ability.HasVariableUseChance ? ability.UseChance : OfflineRangeGenerator.FloatRandomToFloat(ability.VariableUseChance, strategy);

			AbilityEntry abilityEntry = new AbilityEntry(ability.Id, subAbilities, useChance);

			// The ContainsKey check means an ability type without a registered filler, including
			// every type before InitAbilitiesGeneration has run, gets an entry with no extension.
			if (_abilitiesGeneration.ContainsKey(ability.Type)) {
				_abilitiesGeneration[ability.Type](ability, abilityEntry, grade, strategy);
			}

			return abilityEntry;
		}

		private static void GenerateDefaultAttackAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			DefaultAttackAbility defaultAttackAbility = ability.GetExtension<DefaultAttackAbility>(DefaultAttackAbility.Ext);
			// Grades are 1-based and clamped into the list. With 3 grades, grade 5 maps to index
			// 2, and grade 0 or below maps to index 0. The damage grade list needs at least one
			// entry, because there is no emptiness check here.
			VariableDamageGroup gradeDamage = defaultAttackAbility.DamageGradesList[Math.Max(0, Math.Min(grade - 1, defaultAttackAbility.DamageGradesList.Count - 1))];
			List<VariableDamage> resultDamageVariable = null;
			if (!gradeDamage.DamageNullOrEmpty) {
				resultDamageVariable = new List<VariableDamage>();
				foreach (VariableDamage variableDamage in gradeDamage.DamageList) {
					// Settles a random range into a concrete range rather than a single number. An
					// entry without a random range keeps its fixed ValueRange.
					resultDamageVariable.Add(new VariableDamage(variableDamage.Type, !variableDamage.HasValueRangeRandom ? variableDamage.ValueRange : OfflineRangeGenerator.IntRangeRandomToIntRange(variableDamage.ValueRangeRandom, strategy), null));
				}
			}

			abilityEntryBuilder.SetExtension(DefaultAttackAbilityEntry.Ext, new DefaultAttackAbilityEntry(resultDamageVariable, null));
		}

		/// <summary>
		/// Each optional part is generated only when its grade list is non-empty and is otherwise
		/// left null in the resulting extension. Every part uses the same clamped grade index.
		/// </summary>
		private static void GenerateChangeHealthAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			ChangeHealthAbility changeHealthAbility = ability.GetExtension<ChangeHealthAbility>(ChangeHealthAbility.Ext);
			List<DamageValueModifier> resultDamageModifier = null;
			if (!changeHealthAbility.DamageGradesNullOrEmpty) {
				resultDamageModifier = new List<DamageValueModifier>();
				DamageValueModifierGroup gradeDamage = changeHealthAbility.DamageGradesList[Math.Max(0, Math.Min(grade - 1, changeHealthAbility.DamageGradesList.Count - 1))];
				foreach (DamageValueModifier variableDamage in gradeDamage.DamageModifiersList) {
					resultDamageModifier.Add(FinalizeDamageValueModifier(variableDamage, strategy));
				}
			}

			ValueModifier resultHealModifier = null;
			if (!changeHealthAbility.HealGradesNullOrEmpty) {
				ValueModifier gradeHeal = changeHealthAbility.HealGradesList[Math.Max(0, Math.Min(grade - 1, changeHealthAbility.HealGradesList.Count - 1))];
				resultHealModifier = FinalizeValueModifier(gradeHeal, strategy);
			}

			ValueModifierRange resultTargetHealthDependedDamageBonus = null;
			if (!changeHealthAbility.TargetHealthDependedDamageBonusGradesNullOrEmpty) {
				ValueModifierRange gradeTargetHealthDependedDamageBonus = changeHealthAbility.TargetHealthDependedDamageBonusGradesList[Math.Max(0, Math.Min(grade - 1, changeHealthAbility.TargetHealthDependedDamageBonusGradesList.Count - 1))];
				// The minimum and maximum bonus modifiers are settled independently, each with the
				// same strategy.
				resultTargetHealthDependedDamageBonus = new ValueModifierRange(FinalizeValueModifier(gradeTargetHealthDependedDamageBonus.Min, strategy), FinalizeValueModifier(gradeTargetHealthDependedDamageBonus.Max, strategy));
			}

			abilityEntryBuilder.SetExtension(ChangeHealthAbilityEntry.Ext, new ChangeHealthAbilityEntry(resultDamageModifier, resultHealModifier, null, resultTargetHealthDependedDamageBonus));
		}

		/// <summary>
		/// Every buff component is optional and picked by the same clamped grade index. Absent
		/// components stay null in BuffAbilityEntry.
		/// </summary>
		private static void GenerateBuffAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			BuffAbility buffAbility = ability.GetExtension<BuffAbility>(BuffAbility.Ext);
			List<StatValueModifier> resultStatsModifier = null;
			if (!buffAbility.StatsModifierGradesNullOrEmpty) {
				resultStatsModifier = new List<StatValueModifier>();
				StatValueModifierGroup gradeStats = buffAbility.StatsModifierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.StatsModifierGradesList.Count - 1))];
				foreach (StatValueModifier variableDamage in gradeStats.StatModifiersList) {
					// A stat modifier whose relative range tops out below 1 gets the inverted
					// strategy. For example, 0.7–0.9 with strategy Max is settled using Min. The
					// loop variable holds a stat modifier despite its name.
					resultStatsModifier.Add(FinalizeStateValueModifier(variableDamage, variableDamage.StatModifier.HasRelativeRandom && variableDamage.StatModifier.RelativeRandom.ValueRange.Max < 1f ? InvertStrategy(strategy) : strategy));
				}
			}

			float? resultDamageMultiplier = null;
			if (!buffAbility.DamageMultiplierGradesNullOrEmpty) {
				FloatRandom gradeDamage = buffAbility.DamageMultiplierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.DamageMultiplierGradesList.Count - 1))];
				resultDamageMultiplier = OfflineRangeGenerator.FloatRandomToFloat(gradeDamage, strategy);
			}

			float? resultCooldownMultiplier = null;
			if (!buffAbility.CooldownMultiplierGradesNullOrEmpty) {
				FloatRandom gradeCooldown = buffAbility.CooldownMultiplierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.CooldownMultiplierGradesList.Count - 1))];
				resultCooldownMultiplier = OfflineRangeGenerator.FloatRandomToFloat(gradeCooldown, strategy);
			}

			float? resultChangeHealthMultiplier = null;
			if (!buffAbility.ChangeHealthMultiplierGradesNullOrEmpty) {
				FloatRandom gradeChangeHealth = buffAbility.ChangeHealthMultiplierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.ChangeHealthMultiplierGradesList.Count - 1))];
				// Logic for decreasing positive value range and increasing negative value range. If we will generate 0~-0.1, minimal value will be 0
				bool isNegative = gradeChangeHealth.ValueRange.Min <= 0f && gradeChangeHealth.ValueRange.Max <= 0f;
				resultChangeHealthMultiplier = OfflineRangeGenerator.FloatRandomToFloat(gradeChangeHealth, isNegative ? InvertStrategy(strategy) : strategy);
			}

			HuntersMarkDamageModifiers resultHuntersMarkModifiers = null;
			if (!buffAbility.HuntersMarkGradesNullOrEmpty) {
				HuntersMarkDamageModifiers gradeHuntersMarkModifiers = buffAbility.HuntersMarkGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.HuntersMarkGradesList.Count - 1))];
				resultHuntersMarkModifiers = new HuntersMarkDamageModifiers(FinalizeValueModifier(gradeHuntersMarkModifiers.Source, strategy), FinalizeValueModifier(gradeHuntersMarkModifiers.Others, strategy));
			}

			ValueModifierRange resultTargetHealthDependedDamageBonus = null;
			if (!buffAbility.TargetHealthDependedDamageBonusGradesNullOrEmpty) {
				ValueModifierRange gradeTargetHealthDependedDamageBonus = buffAbility.TargetHealthDependedDamageBonusGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.TargetHealthDependedDamageBonusGradesList.Count - 1))];
				// The minimum and maximum modifiers are settled independently with the same
				// strategy.
				resultTargetHealthDependedDamageBonus = new ValueModifierRange(FinalizeValueModifier(gradeTargetHealthDependedDamageBonus.Min, strategy), FinalizeValueModifier(gradeTargetHealthDependedDamageBonus.Max, strategy));;
			}

			float? resultAttackCooldownMultiplier = null;
			if (!buffAbility.AttackCooldownMultiplierGradesNullOrEmpty) {
				FloatRandom gradeAttackCooldown = buffAbility.AttackCooldownMultiplierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.AttackCooldownMultiplierGradesList.Count - 1))];
				resultAttackCooldownMultiplier = OfflineRangeGenerator.FloatRandomToFloat(gradeAttackCooldown, strategy);
			}

			float? resultCritMultiplierBonus = null;
			if (!buffAbility.CritMultiplierBonusGradesNullOrEmpty) {
				FloatRandom gradeCritMultiplierBonus = buffAbility.CritMultiplierBonusGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.CritMultiplierBonusGradesList.Count - 1))];
				resultCritMultiplierBonus = OfflineRangeGenerator.FloatRandomToFloat(gradeCritMultiplierBonus, strategy);
			}

			ValueModifier resultDamageModifiers = null;
			if (!buffAbility.DamageModifierGradesNullOrEmpty) {
				ValueModifier gradeDamageModifier = buffAbility.DamageModifierGradesList[Math.Max(0, Math.Min(grade - 1, buffAbility.DamageModifierGradesList.Count - 1))];
				resultDamageModifiers = FinalizeValueModifier(gradeDamageModifier, strategy);
			}

			abilityEntryBuilder.SetExtension(BuffAbilityEntry.Ext, new BuffAbilityEntry(resultStatsModifier, resultDamageMultiplier, resultCooldownMultiplier, resultChangeHealthMultiplier, resultHuntersMarkModifiers, resultTargetHealthDependedDamageBonus, resultAttackCooldownMultiplier, resultCritMultiplierBonus, resultDamageModifiers));
		}

		/// <summary>
		/// The revive health modifier is settled only when grades exist. Otherwise the extension is
		/// still attached with a null value.
		/// </summary>
		private static void GenerateReviveAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			ReviveAbility reviveAbility = ability.GetExtension<ReviveAbility>(ReviveAbility.Ext);
			ValueModifier resultReviveHealth = null;
			if (!reviveAbility.ReviveHealthGradesNullOrEmpty) {
				ValueModifier gradeReviveHealth = reviveAbility.ReviveHealthGradesList[Math.Max(0, Math.Min(grade - 1, reviveAbility.ReviveHealthGradesList.Count - 1))];
				resultReviveHealth = FinalizeValueModifier(gradeReviveHealth, strategy);
			}
			abilityEntryBuilder.SetExtension(ReviveAbilityEntry.Ext, new ReviveAbilityEntry(resultReviveHealth));
		}

		private static void GenerateDisableAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			DisableAbility disableAbility = ability.GetExtension<DisableAbility>(DisableAbility.Ext);
			float resultDuration = 0f;
			if (!disableAbility.DisableDurationGradesNullOrEmpty) {
				FloatRandom gradeDuration = disableAbility.DisableDurationGradesList[Math.Max(0, Math.Min(grade - 1, disableAbility.DisableDurationGradesList.Count - 1))];
				// This call omits the strategy argument, so the caller's strategy has no effect on
				// the duration. With no grades, the duration is 0.
				resultDuration = OfflineRangeGenerator.FloatRandomToFloat(gradeDuration);
			}
			abilityEntryBuilder.SetExtension(DisableAbilityEntry.Ext, new DisableAbilityEntry(resultDuration));
		}

		private static void GenerateSummonAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			SummonAbility summonAbility = ability.GetExtension<SummonAbility>(SummonAbility.Ext);
			// Needs at least one summon grade, because there is no emptiness check. Nothing is
			// rolled here.
			SummonGroup gradeSummonGroup = summonAbility.SummonGradesList[Math.Max(0, Math.Min(grade - 1, summonAbility.SummonGradesList.Count - 1))];
			List<SummonInfo> resultSummons = new List<SummonInfo>();

			foreach (SummonInfo summonInfo in gradeSummonGroup.SummonsList) {
				// The ability's grade replaces the summon's stored grade, and optional fields stay
				// unset when the source leaves them unset.
				resultSummons.Add(new SummonInfo(summonInfo.MobId, grade, summonInfo.HasMobCount ? summonInfo.MobCount : (int?)null, summonInfo.HasMobLifetime ? summonInfo.MobLifetime : (float?)null, summonInfo.HasHealable ? summonInfo.Healable : (bool?)null, summonInfo.HasSelectWeight ? summonInfo.SelectWeight : (int?)null));
			}

			abilityEntryBuilder.SetExtension(SummonAbilityEntry.Ext, new SummonAbilityEntry(resultSummons));
		}

		private static void GenerateShieldAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			ShieldAbility shieldAbility = ability.GetExtension<ShieldAbility>(ShieldAbility.Ext);
			// Needs at least one absorb grade. Each damage modifier in that grade is settled with
			// the caller's strategy.
			DamageValueModifierGroup gradeShield = shieldAbility.AbsorbDamageGradesList[Math.Max(0, Math.Min(grade - 1, shieldAbility.AbsorbDamageGradesList.Count - 1))];
			List<DamageValueModifier> resultAbsorbDamage = new List<DamageValueModifier>();
			foreach (DamageValueModifier damageValueModifier in gradeShield.DamageModifiersList) {
				resultAbsorbDamage.Add(FinalizeDamageValueModifier(damageValueModifier, strategy));
			}
			abilityEntryBuilder.SetExtension(ShieldAbilityEntry.Ext, new ShieldAbilityEntry(resultAbsorbDamage));
		}

		private static void GenerateTeleportAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			TeleportAbility teleportAbility = ability.GetExtension<TeleportAbility>(TeleportAbility.Ext);
			// A single return duration is settled from the clamped grade's range. The list needs
			// at least one entry.
			FloatRandom gradeReturnDuration = teleportAbility.ReturnDurationGradesList[Math.Max(0, Math.Min(grade - 1, teleportAbility.ReturnDurationGradesList.Count - 1))];
			abilityEntryBuilder.SetExtension(TeleportAbilityEntry.Ext, new TeleportAbilityEntry(OfflineRangeGenerator.FloatRandomToFloat(gradeReturnDuration, strategy)));
		}

		private static void GenerateChangeAttackAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			ChangeAttackTargetAbility changeAttackAbility = ability.GetExtension<ChangeAttackTargetAbility>(ChangeAttackTargetAbility.Ext);
			// Same pattern as teleport: one duration is settled from the clamped grade with the
			// caller's strategy.
			FloatRandom gradeReturnDuration = changeAttackAbility.ChangeTargetDurationGradesList[Math.Max(0, Math.Min(grade - 1, changeAttackAbility.ChangeTargetDurationGradesList.Count - 1))];
			float resultChangeTargetDuration = OfflineRangeGenerator.FloatRandomToFloat(gradeReturnDuration, strategy);
			abilityEntryBuilder.SetExtension(ChangeAttackTargetAbilityEntry.Ext, new ChangeAttackTargetAbilityEntry(resultChangeTargetDuration));
		}

		private static void GenerateInvertUnitSideAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			InvertUnitSideAbility invertUnitSideAbility = ability.GetExtension<InvertUnitSideAbility>(InvertUnitSideAbility.Ext);
			// The control duration is settled from the clamped grade with the caller's strategy.
			// The grade list needs at least one entry.
			FloatRandom gradeControlDuration = invertUnitSideAbility.ControlDurationGradesList[Math.Max(0, Math.Min(grade - 1, invertUnitSideAbility.ControlDurationGradesList.Count - 1))];
			float resultControlDuration = OfflineRangeGenerator.FloatRandomToFloat(gradeControlDuration, strategy);
			abilityEntryBuilder.SetExtension(InvertUnitSideAbilityEntry.Ext, new InvertUnitSideAbilityEntry(resultControlDuration));
		}

		/// <summary>
		/// The reduction value lists are taken as-is from the clamped grade, with no rolling, so
		/// the strategy plays no part. A missing or empty grade list leaves that side null.
		/// </summary>
		private static void GenerateChainProjectileAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			ChainProjectileAbility chainProjectileAbility = ability.GetExtension<ChainProjectileAbility>(ChainProjectileAbility.Ext);
			IList<float> damageReductions = null;
			if (chainProjectileAbility.DamageReductionGradesList != null && chainProjectileAbility.DamageReductionGradesList.Count > 0) {
				int damageReductionGradeIndex = Math.Max(0, Math.Min(grade - 1, chainProjectileAbility.DamageReductionGradesList.Count - 1));
				damageReductions = chainProjectileAbility.DamageReductionGradesList[damageReductionGradeIndex].ValuesList;
			}

			IList<float> disableReductions = null;
			if (chainProjectileAbility.DisableReductionGradesList != null && chainProjectileAbility.DisableReductionGradesList.Count > 0) {
				int disableReductionGradeIndex = Math.Max(0, Math.Min(grade - 1, chainProjectileAbility.DisableReductionGradesList.Count - 1));
				disableReductions = chainProjectileAbility.DisableReductionGradesList[disableReductionGradeIndex].ValuesList;
			}
			
			ChainProjectileAbilityEntry chainProjectileAbilityEntry = new ChainProjectileAbilityEntry(damageReductions, disableReductions);
			abilityEntryBuilder.SetExtension(ChainProjectileAbilityEntry.Ext, chainProjectileAbilityEntry);
		}

		private static void GenerateSilenceAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			SilenceAbility silenceAbility = ability.GetExtension<SilenceAbility>(SilenceAbility.Ext);
			// One silence duration is settled from the clamped grade's range with the caller's
			// strategy.
			FloatRandom gradeSilenceDuration = silenceAbility.SilenceDurationGradesList[Math.Max(0, Math.Min(grade - 1, silenceAbility.SilenceDurationGradesList.Count - 1))];
			abilityEntryBuilder.SetExtension(SilenceAbilityEntry.Ext, new SilenceAbilityEntry(OfflineRangeGenerator.FloatRandomToFloat(gradeSilenceDuration, strategy)));
		}

		private static void GenerateSubabilityCustomApplyAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			SubabilityCustomApplyAbility subabilityCustomApplyAbility = ability.GetExtension<SubabilityCustomApplyAbility>(SubabilityCustomApplyAbility.Ext);
			// Durations are plain floats per grade, so nothing is rolled and the strategy is
			// ignored.
			float gradeDuration = subabilityCustomApplyAbility.DurationGradesList[Math.Max(0, Math.Min(grade - 1, subabilityCustomApplyAbility.DurationGradesList.Count - 1))];
			abilityEntryBuilder.SetExtension(SubabilityCustomApplyAbilityEntry.Ext, new SubabilityCustomApplyAbilityEntry(gradeDuration));
		}

		private static void GenerateFatalBondsAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			FatalBondsAbility fatalBondsAbility = ability.GetExtension<FatalBondsAbility>(FatalBondsAbility.Ext);
			// Duration and value are indexed separately, so grade lists of different lengths each
			// clamp to their own last entry.
			float gradeDuration = fatalBondsAbility.DurationGradesList[Math.Max(0, Math.Min(grade - 1, fatalBondsAbility.DurationGradesList.Count - 1))];
			float gradeValue = fatalBondsAbility.ValueGradesList[Math.Max(0, Math.Min(grade - 1, fatalBondsAbility.ValueGradesList.Count - 1))];
			abilityEntryBuilder.SetExtension(FatalBondsAbilityEntry.Ext, new FatalBondsAbilityEntry(gradeDuration, gradeValue));
		}

		private static void GenerateInstantCooldownShiftAbility (Ability ability, AbilityEntry abilityEntryBuilder, int grade, GeneratorStrategy strategy) {
			InstantCooldownShiftAbility instantCooldownShiftAbility = ability.GetExtension<InstantCooldownShiftAbility>(InstantCooldownShiftAbility.Ext);
			// The cooldown shift range is stored unsettled as the second constructor argument, and
			// the first argument is left null, so no value is rolled here.
			FloatRandom gradeCooldownShift = instantCooldownShiftAbility.CooldownShiftGradesList[Math.Max(0, Math.Min(grade - 1, instantCooldownShiftAbility.CooldownShiftGradesList.Count - 1))];
			
			abilityEntryBuilder.SetExtension(InstantCooldownShiftAbilityEntry.Ext, new InstantCooldownShiftAbilityEntry(null, gradeCooldownShift));
		}
	}
}
