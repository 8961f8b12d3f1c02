/*
 * Interactive customization effects; a single fireworks interaction is defined.
 */
namespace Sh.Settings
{
    public enum CustomizeInteraction
    {
        CUSTOMIZE_INTERACTION_CH_NY_FIREWORKS = 1,
    }
}
