using System.Linq;

namespace BattleEmulation
{
    /// <summary>
    /// The player's (or, for refunds, the defender's) spell caster. It never picks an ability by
    /// itself: abilities are cast only through UseAbility, when the player's usage comes due.
    /// </summary>
    public class BattlePlayerObject : BattleObject
    {
        private BattleAbilityData _requestedAbility;
        private bool _refund;

        public BattlePlayerObject(BattleCalculator battleCalculator) : base(battleCalculator)
        {
        }

        /// <summary>
        /// A refund caster stands on the defender side, so positioned targets are mirrored.
        /// </summary>
        public void SetRefund()
        {
            _refund = true;
        }

        public void SetWave(int wave)
        {
            Wave = wave;
        }

        /// <summary>
        /// Casts the ability now if it has uses left, is off cooldown, no other cast is running and
        /// a target is found. Returns whether it was cast.
        /// </summary>
        public bool UseAbility(int objectAbilityId)
        {
            var abilityData = AbilitiesData.FirstOrDefault(a => a.ObjectAbilityId == objectAbilityId);
            if (abilityData == null || abilityData.UseCount <= 0 || AbilityInProgress() ||
                IsAbilityOnCooldown(objectAbilityId) || !InitAbilityTarget(abilityData, _refund))
            {
                return false;
            }

            _requestedAbility = abilityData;
            UseAbility();
            _requestedAbility = null;
            if (!_refund)
            {
                abilityData.UseCount--;
            }
            return true;
        }

        /// <summary>
        /// Uses left of the ability; 0 when the player doesn't have it.
        /// </summary>
        public int GetAbilitiesCount(int objectAbilityId)
        {
            var abilityData = AbilitiesData.FirstOrDefault(a => a.ObjectAbilityId == objectAbilityId);
            return abilityData == null ? 0 : abilityData.UseCount;
        }

        /// <summary>
        /// A dropped ability gives the player one more use of it.
        /// </summary>
        public void AddAbility(int objectAbilityId)
        {
            var abilityData = AbilitiesData.FirstOrDefault(a => a.ObjectAbilityId == objectAbilityId);
            if (abilityData != null && abilityData.UseCount < int.MaxValue)
            {
                abilityData.UseCount++;
            }
        }

        protected override void InitAbility()
        {
            _curAbility = _requestedAbility;
        }
    }
}
