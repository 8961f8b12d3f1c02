/*
 * Turns raw replacements info into a built value of the same type.
 */
namespace Sh.UnityUI
{
    public interface IAbilityDescriptionReplacementsBuilder
    {
        AbilityDescriptionReplacementsInfo Build(AbilityDescriptionReplacementsInfo raw);
    }
}
