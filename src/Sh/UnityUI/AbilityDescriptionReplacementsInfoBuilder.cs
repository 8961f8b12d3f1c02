/*
 * Turns one ability entry and its settings into the values of its description's placeholders,
 * writing them into a replacements object that the caller passes in and gets back. A static table
 * maps ability types to readers of their extensions and must be filled by InitDescriptionsBuilders
 * first. Build adds the values from the settings, runs the reader for the ability's type, then
 * recurses into each sub-entry with the same replacements object.
 */
using System;
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Fills an ability description's placeholders ("{cooldown}", "{damage}", "{heal}", ...) from
    /// an ability entry: the values every ability has, then those of its type's extension, then
    /// those of its sub-abilities.
    /// </summary>
    public class AbilityDescriptionReplacementsInfoBuilder : IAbilityDescriptionReplacementsBuilder
    {
        /// <summary>
        /// Shared by every builder instance; Build only reads it, and a type missing here
        /// contributes no extension values.
        /// </summary>
        private static readonly Dictionary<Ability.Types.Type, Action<AbilityEntry, AbilityDescriptionReplacementsInfo>> _typeBuilders =
            new Dictionary<Ability.Types.Type, Action<AbilityEntry, AbilityDescriptionReplacementsInfo>>();

        private readonly AbilityEntry _entry;

        public AbilityDescriptionReplacementsInfoBuilder(AbilityEntry entry)
        {
            _entry = entry;
        }

        /// <summary>
        /// Call once before any description is built (the loading sequence does). Types without a
        /// builder get only the common values.
        /// </summary>
        public static void InitDescriptionsBuilders()
        {
            // Indexer assignment rather than Add, so a second call overwrites the same entries
            // instead of throwing on a duplicate key.
            _typeBuilders[Ability.Types.Type.CHANGE_HEALTH] = BuildChangeHealth;
            _typeBuilders[Ability.Types.Type.BUFF] = BuildBuff;
            _typeBuilders[Ability.Types.Type.REVIVE] = BuildRevive;
            _typeBuilders[Ability.Types.Type.DISABLE] = BuildDisable;
            _typeBuilders[Ability.Types.Type.SHIELD] = BuildShield;
            _typeBuilders[Ability.Types.Type.SILENCE] = BuildSilence;
        }

        public AbilityDescriptionReplacementsInfo Build(AbilityDescriptionReplacementsInfo replacements)
        {
            Ability ability = DataHelper.AbilityData.GetAbilityById(_entry.AbilityId);
            // An ability id the settings don't know adds nothing, and the replacements come back
            // as they were passed in.
            if (ability == null)
            {
                return replacements;
            }

            // Each of these four keys is added only when the settings define the value; the
            // numbers go through FormatFloat, so a cooldown of 3 reads "3" and 2.5 reads "2.5".
            if (ability.HasCooldown)
            {
                replacements.Add("{cooldown}", AbilityDescriptionFormatter.FormatFloat(ability.Cooldown));
            }
            if (ability.HasDuration)
            {
                replacements.Add("{duration}", AbilityDescriptionFormatter.FormatFloat(ability.Duration));
            }
            if (ability.HasArea)
            {
                replacements.Add("{area}", AbilityDescriptionFormatter.FormatFloat(ability.Area));
            }
            if (ability.HasDistance)
            {
                replacements.Add("{distance}", AbilityDescriptionFormatter.FormatFloat(ability.Distance));
            }
            // The entry's own chance overrides the settings' one, and the key is added in every
            // case: a chance of 0.3 becomes "30%".
            float useChance = _entry.HasUseChance ? _entry.UseChance : ability.UseChance;
            replacements.Add("{useChance}", AbilityDescriptionFormatter.FormatPercent(useChance));

            Action<AbilityEntry, AbilityDescriptionReplacementsInfo> typeBuilder;
            // The reader is chosen by the ability type in the settings, not by which extension the
            // entry carries; a reader whose extension is absent adds nothing.
            if (_typeBuilders.TryGetValue(ability.Type, out typeBuilder))
            {
                typeBuilder(_entry, replacements);
            }

            // Sub-abilities add their own values; a key used twice also gets its numbered variant
            // ("{damage:2}").
            foreach (AbilityEntry subEntry in _entry.SubAbilitiesList)
            {
                // Each sub-entry looks up its own ability and type and writes into the same
                // replacements object, so its keys join the parent's.
                new AbilityDescriptionReplacementsInfoBuilder(subEntry).Build(replacements);
            }
            return replacements;
        }

        private static string FormatModifier(ValueModifier modifier)
        {
            // Absolute is checked first, so a modifier with an absolute value shows as a whole
            // number; otherwise its relative share shows as a percentage, 0.25 giving "25%".
            return modifier.HasAbsolute
                ? AbilityDescriptionFormatter.FormatInt(modifier.Absolute)
                : AbilityDescriptionFormatter.FormatPercent(modifier.Relative);
        }

        private static void BuildChangeHealth(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var changeHealth = entry.GetExtension<ChangeHealthAbilityEntry>(ChangeHealthAbilityEntry.Ext);
            if (changeHealth == null)
            {
                return;
            }
            foreach (DamageValueModifier damage in changeHealth.DamageList)
            {
                // Each damage entry adds both the generic key and one named after its damage type,
                // so two damage entries add "{damage}" twice.
                replacements.Add("{damage}", FormatModifier(damage.DamageModifier));
                replacements.Add("{damage_" + damage.Type + "}", FormatModifier(damage.DamageModifier));
            }
            if (changeHealth.HasHeal)
            {
                replacements.Add("{heal}", FormatModifier(changeHealth.Heal));
            }
        }

        private static void BuildBuff(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var buff = entry.GetExtension<BuffAbilityEntry>(BuffAbilityEntry.Ext);
            if (buff == null)
            {
                return;
            }
            foreach (StatValueModifier stat in buff.StatsModifiersList)
            {
                // The key name tells the kind of modifier, so a description can ask for absolute
                // and relative stat bonuses separately.
                if (stat.StatModifier.HasAbsolute)
                {
                    replacements.Add("{statModifierAbsolute}", FormatModifier(stat.StatModifier));
                    replacements.Add("{statModifierAbsolute_" + stat.Type + "}", FormatModifier(stat.StatModifier));
                }
                else
                {
                    replacements.Add("{statModifierRelative}", FormatModifier(stat.StatModifier));
                    replacements.Add("{statModifierRelative_" + stat.Type + "}", FormatModifier(stat.StatModifier));
                }
            }
            if (buff.HasDamageMultiplier)
            {
                // Multipliers show as percentages: 1.5 reads "150%".
                replacements.Add("{damageMultiplier}", AbilityDescriptionFormatter.FormatPercent(buff.DamageMultiplier));
            }
            if (buff.HasCooldownMultiplier)
            {
                replacements.Add("{cooldownMultiplier}", AbilityDescriptionFormatter.FormatPercent(buff.CooldownMultiplier));
            }
        }

        private static void BuildRevive(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var revive = entry.GetExtension<ReviveAbilityEntry>(ReviveAbilityEntry.Ext);
            // Revive health is checked as a null field rather than through a Has flag; a missing
            // extension or a missing health leaves the key out.
            if (revive != null && revive.ReviveHealth != null)
            {
                replacements.Add("{reviveHealth}", FormatModifier(revive.ReviveHealth));
            }
        }

        private static void BuildDisable(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var disable = entry.GetExtension<DisableAbilityEntry>(DisableAbilityEntry.Ext);
            if (disable != null && disable.HasDisableDuration)
            {
                // Durations go through FormatFloat, so 2.0 reads "2".
                replacements.Add("{disableDuration}", AbilityDescriptionFormatter.FormatFloat(disable.DisableDuration));
            }
        }

        private static void BuildShield(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var shield = entry.GetExtension<ShieldAbilityEntry>(ShieldAbilityEntry.Ext);
            if (shield == null)
            {
                return;
            }
            foreach (DamageValueModifier absorb in shield.AbsorbDamageList)
            {
                // Shields add only the generic key, one per absorb entry, with no key per damage
                // type.
                replacements.Add("{absorbDamage}", FormatModifier(absorb.DamageModifier));
            }
        }

        private static void BuildSilence(AbilityEntry entry, AbilityDescriptionReplacementsInfo replacements)
        {
            var silence = entry.GetExtension<SilenceAbilityEntry>(SilenceAbilityEntry.Ext);
            if (silence != null && silence.HasSilenceDuration)
            {
                replacements.Add("{silenceDuration}", AbilityDescriptionFormatter.FormatFloat(silence.SilenceDuration));
            }
        }
    }
}
