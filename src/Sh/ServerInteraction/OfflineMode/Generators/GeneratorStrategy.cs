/*
 * How offline-mode generators pick a value: minimum, maximum or random.
 */
namespace Sh.ServerInteraction.OfflineMode.Generators
{
    public enum GeneratorStrategy
    {
        Min,
        Max,
        Random,
    }
}
