using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Stacking rule shared by object and unit buffs.
    /// </summary>
    public static class BattleAbilityBuffHelper
    {
        /// <summary>
        /// A buff stacks on one object up to its MultipleAmount (1 when unset) copies of the same
        /// ability, or of the same buff group when it has one; a further copy is not applied.
        /// </summary>
        public static bool ApplyBuff(BattleObject battleObject, BattleEffectAbility battleEffectAbility)
        {
            var ability = battleEffectAbility.AbilityData.Ability;
            var buffAbility = ability.GetExtension(BuffAbility.Ext);
            var maxAmount = buffAbility.HasMultipleAmount ? buffAbility.MultipleAmount : 1;

            var sameBuffs = battleObject.GetEffectAbilitiesByType(Ability.Types.Type.BUFF).Count(e =>
                e != battleEffectAbility && !e.Stopped && e.Applied &&
                (buffAbility.HasBuffGroupId
                    ? e.AbilityData.Ability.GetExtension(BuffAbility.Ext).BuffGroupId == buffAbility.BuffGroupId
                    : e.AbilityData.Ability.Id == ability.Id));

            return sameBuffs < maxAmount;
        }
    }
}
