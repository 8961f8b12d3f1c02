using Sh.Settings;
using AbilitySourceType = Sh.ServerInteraction.BattleObject.Types.AbilitySourceType;

namespace BattleEmulation
{
    /// <summary>
    /// One ability of a battle object: its object ability id, the entry that tunes it, the ability
    /// settings, and how many uses are left.
    /// </summary>
    public class BattleAbilityData
    {
        public BattleAbilityData(int objectAbilityId, int? parentAbilityId, int abilityInstanceId,
            AbilityEntry abilityEntry, Ability ability, AbilitySourceType sourceType, int useCount)
        {
            ObjectAbilityId = objectAbilityId;
            ParentAbilityId = parentAbilityId;
            AbilityInstanceId = abilityInstanceId;
            AbilityEntry = abilityEntry;
            Ability = ability;
            SourceType = sourceType;
            UseCount = useCount;
        }

        public int ObjectAbilityId { get; private set; }
        public int? ParentAbilityId { get; private set; }
        public int AbilityInstanceId { get; private set; }
        public AbilityEntry AbilityEntry { get; set; }
        public Ability Ability { get; private set; }
        public AbilitySourceType SourceType { get; private set; }
        public int UseCount { get; set; }

        public BattleAbilityData Clone()
        {
            return (BattleAbilityData) MemberwiseClone();
        }
    }
}
