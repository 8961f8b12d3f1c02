using Sh.Settings;

/// <summary>
/// Looks up an ability's settings for the entry that names it.
/// </summary>
public interface IDataHelperAbility
{
    Ability GetAbilityByEntry(AbilityEntry abilityEntry);
}
