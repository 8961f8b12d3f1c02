/*
 * Hands out two ability description factories, a default one and a mercenary one.
 */
namespace Sh.UI
{
    public interface IAbilityDescriptionFactoryContainer
    {
        IAbilityDescriptionFactory GetDefaultFactory();
        IAbilityDescriptionFactory GetMercenaryFactory();
    }
}
