/*
 * Fills an ability description's placeholder table with values derived from the caster's magic
 * power. The constructor looks up the ability settings once, using the entry's ability id. Build
 * then computes the magic bonus and adds it, signed and colored, under the placeholders that fit
 * the ability type: health change, buff or disable. Last, it picks the localization key for the
 * whole description. Build takes and returns the same replacements object, so it can be chained
 * with other builders.
 */
using System.Linq;
using UnityEngine;

namespace Sh.UnityUI
{
    public class AbilityDescriptionWithMagicPowerReplacementsInfoBuilder : IAbilityDescriptionReplacementsBuilder
    {

        /// <summary>
        /// Ability settings looked up from _abilityEntry's ability id. Their type and magic bonus
        /// modifier decide which placeholders Build fills.
        /// </summary>
        private readonly Settings.Ability _ability;
        private readonly Settings.AbilityEntry _abilityEntry;
        private readonly int _magicPower;
        private readonly string _color;
        /// <summary>
        /// Chooses between the ranged localization key, which also receives _color, and the plain
        /// one at the end of Build.
        /// </summary>
        private readonly bool _useRangedLid;


        public AbilityDescriptionWithMagicPowerReplacementsInfoBuilder(
            Settings.AbilityEntry abilityEntry,
            int magicPower,
            string color,
            bool useRangedLid)
        {
            _abilityEntry = abilityEntry;
            _ability = DataHelper
                .AbilityData
                .GetAbilityById(abilityEntry.AbilityId);
            _magicPower = magicPower;
            _color = color;
            _useRangedLid = useRangedLid;
        }

        public AbilityDescriptionReplacementsInfo Build(AbilityDescriptionReplacementsInfo replacements)
        {
            // A modifier of zero or below (up to float.Epsilon) means magic power does not scale
            // this ability. The incoming replacements are then returned without changes and
            // without a localization key.
            if (_ability.MagicBonusModifier <= float.Epsilon)
            {
                return replacements;
            }

            // The bonus is computed once, and its formatted text is reused for every placeholder
            // below, each shown with a leading sign in _color.
            var magicPowerBonus = BattleEmulation.BattleHelper.GetCalculatedMagicBonus(
                _ability,
                _magicPower);

            var magicPowerBonusString = AbilityDescriptionFormatter.FormatInt(magicPowerBonus);

            replacements.Add(
                "{reviveHealth}",
                GetBeautyValue(magicPowerBonusString));

            if (_ability.Type == Settings.Ability.Types.Type.CHANGE_HEALTH)
            {
                var changeHealthAE = _abilityEntry.GetExtension <Settings.ChangeHealthAbilityEntry>(
                    Settings.ChangeHealthAbilityEntry.Ext);

                replacements.Add(
                    "{magicalDamageAbsolute}",
                    GetBeautyValue(magicPowerBonusString));

                // The heal placeholder is filled only when the entry carries heal settings,
                // whether the heal is absolute or relative.
                if (changeHealthAE != null && changeHealthAE.HasHeal)
                {
                    if (changeHealthAE.Heal.HasAbsolute)
                    {
                        replacements.Add(
                            "{heal}",
                            GetBeautyValue(magicPowerBonusString));
                    }
                    else if (changeHealthAE.Heal.HasRelative)
                    {
                        replacements.Add(
                            "{heal}",
                            GetBeautyValue(magicPowerBonusString));
                    }
                }
            }

            if (_ability.Type == Settings.Ability.Types.Type.BUFF)
            {
                var buffAE = _abilityEntry.GetExtension<Settings.BuffAbilityEntry>(Settings.BuffAbilityEntry.Ext);

                if (buffAE != null)
                {
                    // True when any target setting aims at the parent ability's subjects. Only
                    // then are the summoned creature's buffed totals added.
                    var hasSummonTargetSettings = _ability.TargetSettingsList.Any(ts => {
                        return ts.Type == Settings.TargetType.PARENT_ABILITY_SUBJECTS;
                    });

                    foreach (var statValueModifier in buffAE.StatsModifiersList)
                    {
                        if (statValueModifier.StatModifier.HasAbsolute)
                        {
                            replacements.Add(
                                "{statModifierAbsolute}",
                                GetBeautyValue(magicPowerBonusString));
                            // Adds a per-stat key built from the enum name, such as
                            // {statModifierAbsolute_HEALTH}, next to the generic one.
                            replacements.Add(
                                "{statModifierAbsolute_" + statValueModifier.Type + "}",
                                GetBeautyValue(magicPowerBonusString));

                            if (hasSummonTargetSettings)
                            {
                                switch (statValueModifier.Type)
                                {
                                    case Settings.UnitStat.HEALTH:
                                        // Summon HP is the modifier's own absolute value plus the
                                        // bonus, rounded. For example, an absolute of 100 with a
                                        // bonus of 25 gives +125.
                                        var totalHp = Mathf.RoundToInt( (float)(
                                            statValueModifier.StatModifier.Absolute +
                                            magicPowerBonus
                                        ));
                                        var totalHpStr = AbilityDescriptionFormatter
                                            .FormatInt( totalHp );

                                        replacements.Add(
                                            "{summonCreatureHpBuffed}",
                                            GetBeautyValue(totalHpStr));
                                        break;
                                }
                            }
                        }
                    }

                    if (buffAE.HasDamageMultiplier)
                    {
                        // The sign follows the multiplier rather than the bonus. A negative
                        // multiplier shows the bonus as -N, while zero or positive shows +N.
                        var modificatorValueSign = System.Math.Sign(buffAE.DamageMultiplier) < 0
                            ? "-"
                            : "+";

                        replacements.Add(
                            "{damageMultiplier}",
                            GetBeautyValue(magicPowerBonusString, modificatorValueSign));

                        if (hasSummonTargetSettings)
                        {
                            replacements.Add(
                                "{summonCreatureDamageBuffed}",
                                GetBeautyValue(magicPowerBonusString));
                        }
                    }
                }
            }

            if (_ability.Type == Settings.Ability.Types.Type.DISABLE)
            {
                // The disable duration comes from the same bonus helper with an extra argument of
                // 1, and it is formatted as a float rather than an int.
                var durationResult = (float) BattleEmulation.BattleHelper
                    .GetCalculatedMagicBonus(
                        _ability,
                        _magicPower,
                        1);

                replacements.Add(
                    "{disableDuration}",
                    GetBeautyValue(AbilityDescriptionFormatter
                        .FormatFloat(durationResult)));
            }

            // Only the ranged key is given the color; the plain key is applied with false.
            if (_useRangedLid)
            {
                replacements.ApplyCustomLid(
                    "LID.ItemsInfo.MagicPowerBonus.Ranged",
                    _color);
            }
            else
            {
                replacements.ApplyCustomLid(
                    "LID.ItemsInfo.MagicPowerBonus",
                    false);
            }

            return replacements;
        }

        /// <summary>
        /// Prefixes the sign (plus by default) and wraps the result in the builder's color.
        /// </summary>
        private string GetBeautyValue(string uglyValue, string sign = "+")
        {
            return AbilityDescriptionFormatter.Colorize(sign + uglyValue, _color);
        }

    }
}
